/*
 * Adds a serialized error code and message to response messages.
 */
using System.Runtime.Serialization;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 应答报文基类
    /// </summary>
    [DataContract]
    public class BaseResponseMessage : BaseMessage
    {
        /// <summary>
        /// 错误码(SysErrorCode)，0为无错误
        /// </summary>
        [DataMember]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Text that WCFBaseClient.Check passes into the CustomException it throws.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
