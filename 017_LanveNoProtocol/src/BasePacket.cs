namespace LanveNo.Protocol
{
    /// <summary>
    /// 报文基类
    /// </summary>
    public class BasePacket
    {
    }
}
