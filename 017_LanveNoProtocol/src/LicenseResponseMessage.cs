/*
 * Reply to a license request. It extends BaseResponseMessage with a public key and a license key,
 * both plain strings.
 */
using System.Runtime.Serialization;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 获取许可返回消息类
    /// </summary>
    [DataContract]
    public class LicenseResponseMessage : BaseResponseMessage
    {
        private string publicKeyField;
        /// <summary>
        /// Both keys stay null until assigned.
        /// </summary>
        private string licenseKeyField;
        /// <summary>
        /// 公钥
        /// </summary>
        [DataMember]
        public string PublicKey { get => publicKeyField; set => publicKeyField = value; }
        /// <summary>
        /// 密钥
        /// </summary>
        [DataMember]
        public string LicenseKey { get => licenseKeyField; set => licenseKeyField = value; }
    }
}
