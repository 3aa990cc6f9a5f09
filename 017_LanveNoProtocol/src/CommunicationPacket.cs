using System;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 通讯报文   
    /// </summary>
    public class CommunicationPacket : BasePacket
    {
        #region 成员变量

        /// <summary>
        /// 数据报文标记 
        /// </summary>
        public readonly string Flag = "Communication";

        /// <summary>
        /// 发生时间
        /// </summary>
        public DateTime Time;

        /// <summary>
        /// 设备的唯一编号
        /// </summary>
        public string EquipmentId;

        /// <summary>
        /// 发生的状态值  true为中断,false为通讯正常
        /// </summary>
        public bool Value = false;

        /// <summary>
        /// 是否是第一次数据报文
        /// </summary>
        public bool IsFirst = false;

        /// <summary>
        /// 是否是重复报文
        /// </summary>
        public bool IsRepeated = false;
        #endregion
    }
}
