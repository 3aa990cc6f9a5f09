/*
 * Maps each communication protocol to its numeric code, stepping by ten from 10 to 40.
 */
namespace LanveNo.IOServerDll
{
    /// <summary>
    /// 通信资源的通讯协议(CommResource.Protocal)，与配置工具写入的值一致；TCP由IsTcpServer区分客户端与服务端
    /// </summary>
    public enum CommProtocol
    {
        SerialPortProtocol = 10,
        TCPIPProtocol = 20,
        UDPProtocol = 30,
        OPCProtocol = 40
    }
}
