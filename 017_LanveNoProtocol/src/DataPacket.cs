using System;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 数据报文
    /// </summary>
    public class DataPacket : BasePacket
    {

        #region 成员变量

        /// <summary>
        /// This marks a data packet, but the field is not readonly, so assigning it replaces the
        /// marker for that instance.
        /// </summary>
        public string Flag = "Data";

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Time;

        /// <summary>
        /// 设备的唯一编号
        /// </summary>
        public string EquipmentId;

        /// <summary>
        /// 信号的唯一编号
        /// </summary>
        public string SignalId;

        /// <summary>
        /// 数值
        /// </summary>
        public string Value;

        /// <summary>
        /// 原信号值
        /// </summary>
        public string OriginalValue;

        #endregion
    }
}
