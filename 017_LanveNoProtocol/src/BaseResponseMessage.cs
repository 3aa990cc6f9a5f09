using System.Runtime.Serialization;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 应答报文基类
    /// </summary>
    [DataContract]
    public class BaseResponseMessage : BaseMessage
    {
    }
}
