namespace LanveNo.Protocol
{
    /// <summary>
    /// 控制返回报文
    /// </summary>
    public class ReplyPacket : BasePacket
    {
        #region 成员变量

        /// <summary>
        /// 返回错误代码
        /// </summary>
        public int ErrorCode;

        /// <summary>
        /// 数据报文标记 
        /// </summary>
        public readonly string Flag = "Reply";

        #endregion
    }
}
