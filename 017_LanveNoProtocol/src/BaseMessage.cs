/*
 * Defines the data-contract base for messages: each new instance gets a version parsed from a
 * shared static string, and may also carry a language string.
 */
using System.Runtime.Serialization;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 报文基类
    /// </summary>
    [DataContract]
    public class BaseMessage
    {
        /// <summary>
        /// Public and not readonly, so changing it changes the version of every message built
        /// afterwards; System.Version throws on a malformed string.
        /// </summary>
        public static string MessageVersion = "1.0.0.0";

        public BaseMessage()
        {
            this.Version = new System.Version(MessageVersion);
        }

        private System.Version version;

        /// <summary>
        /// 版本号
        /// </summary>
        [DataMember]
        public System.Version Version
        {
            get => version;
            set => version = value;
        }

        private string language;

        /// <summary>
        /// 语言类型
        /// </summary>
        [DataMember]
        public string Language
        {
            get => language;
            set => language = value;
        }
    }
}
