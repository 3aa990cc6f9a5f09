/*
 * Wraps a control packet with an integer index in a packet type of its own; both are plain get/set
 * properties with no checks, so Packet may be null.
 */
namespace LanveNo.Protocol
{
    /// <summary>
    /// 带唯一标记的遥控报文
    /// </summary>
    public class ControlPacketEx : BasePacket
    {
        #region 成员变量

        private int m_Index;

        private ControlPacket m_Packet;

        #endregion

        #region 属性

        /// <summary>
        /// 索引
        /// </summary>
        public int Index
        {
            get => m_Index;
            set => m_Index = value;
        }

        /// <summary>
        /// 数据包
        /// </summary>
        public ControlPacket Packet
        {
            get => m_Packet;
            set => m_Packet = value;
        }

        #endregion
    }
}
