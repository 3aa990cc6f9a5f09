/*
 * Defines the shared message shape for the service's custom protocol: a token, a message ID, a
 * timestamp, a message code and a JSON string body. Each is a [DataMember] property over a private
 * field, so DataContractSerializer writes them under the property names.
 */
using System;
using System.Runtime.Serialization;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 采用的统一的消息格式
    /// 用来实现服务的自定义协议
    /// </summary>
    [DataContract]
    public class CustomMessage : BaseMessage
    {
        private string tokenIDField;
        private string msgIDField;
        /// <summary>
        /// DateTime is a value type, so an unset time stays DateTime.MinValue instead of null.
        /// </summary>
        private DateTime msgTimeField;
        private string msgCodeField;
        private string jsonDataField;
        /// <summary>
        /// 用户ID
        /// </summary>
        [DataMember]
        public string TokenID { get => tokenIDField; set => tokenIDField = value; }
        /// <summary>
        /// 消息ID    
        /// </summary>
        [DataMember]
        public string MsgID { get => msgIDField; set => msgIDField = value; }
        /// <summary>
        /// 消息时间
        /// </summary>
        [DataMember]
        public DateTime MsgTime { get => msgTimeField; set => msgTimeField = value; }
        /// <summary>
        ///  消息类型
        /// </summary>
        [DataMember]
        public string MsgCode { get => msgCodeField; set => msgCodeField = value; }
        /// <summary>
        /// Json 消息体
        /// </summary>
        [DataMember]
        public string JsonData { get => jsonDataField; set => jsonDataField = value; }
    }
}
