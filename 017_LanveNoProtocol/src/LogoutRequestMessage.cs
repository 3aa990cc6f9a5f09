/*
 * Logout request that identifies the session by a token string alone.
 */
using System.Runtime.Serialization;


namespace LanveNo.Protocol
{
    /// <summary>
    /// 登出请求消息
    /// </summary>
    [DataContract]
    public class LogoutRequestMessage : BaseMessage
    {
        /// <summary>
        /// This derives from BaseMessage, not CustomMessage, so it declares its own TokenID.
        /// </summary>
        private string tokenIDField;

        /// <summary>
        /// 用户Token
        /// </summary>
        [DataMember]
        public string TokenID { get => tokenIDField; set => tokenIDField = value; }
    }
}
