/*
 * Defines a data-contract request message that adds one serialized token string to the version and
 * language it inherits from the base message.
 */
using System.Runtime.Serialization;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 客户端会话请求
    /// </summary>
    [DataContract]
    public class AliveRequestMessage : BaseMessage
    {
        private string tokenID;

        /// <summary>
        /// 报文唯一标识
        /// </summary>
        [DataMember]
        public string TokenID
        {
            get => tokenID;
            set => tokenID = value;
        }
    }
}
