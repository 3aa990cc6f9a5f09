using System.Runtime.Serialization;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 服务端会话应答
    /// </summary>
    [DataContract]
    public class AliveResponseMessage : BaseResponseMessage
    {
    }
}
