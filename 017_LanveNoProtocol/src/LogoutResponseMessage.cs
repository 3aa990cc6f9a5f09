using System.Runtime.Serialization;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 登出返回消息
    /// </summary>
    [DataContract]
    public class LogoutResponseMessage : BaseResponseMessage
    {
    }
}
