namespace LanveNo.Protocol
{
    /// <summary>
    /// 遥控报文
    /// </summary>
    public class ControlPacket : BasePacket
    {
        #region 成员变量

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName;

        /// <summary>
        /// 密码
        /// </summary>
        public string Password;

        /// <summary>
        /// 数据报文标记 
        /// </summary>
        public readonly string Flag = "Control";

        /// <summary>
        /// 设备的唯一编号
        /// </summary>
        public string EquipmentId;

        /// <summary>
        /// 信号的唯一编号
        /// </summary>
        public string SignalId;

        /// <summary>
        /// 需要控制设备的值
        /// </summary>
        public string Value;

        #endregion
    }
}
