/*
 * Request a client sends to obtain a license. It describes the application by a numeric type and a
 * name, and the machine by a name and a code. These four [DataMember] properties are added to
 * whatever BaseMessage contributes.
 */
using System.Runtime.Serialization;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 获取许可请求消息类
    /// </summary>
    [DataContract]
    public class LicenseRequestMessage : BaseMessage
    {
        /// <summary>
        /// An int, so it serializes as 0 when never assigned.
        /// </summary>
        private int appTypeField;
        private string appNameField;
        private string machineNameField;
        private string machineCodeField;
        /// <summary>
        /// 应用程序类型
        /// </summary>
        [DataMember]
        public int AppType { get => appTypeField; set => appTypeField = value; }
        /// <summary>
        /// 应用程序名
        /// </summary>
        [DataMember]
        public string AppName { get => appNameField; set => appNameField = value; }
        /// <summary>
        /// 机器名
        /// </summary>
        [DataMember]
        public string MachineName { get => machineNameField; set => machineNameField = value; }
        /// <summary>
        /// 机器码
        /// </summary>
        [DataMember]
        public string MachineCode { get => machineCodeField; set => machineCodeField = value; }

        /// <summary>
        /// Adds nothing beyond the base constructor.
        /// </summary>
        public LicenseRequestMessage() : base()
        {
        }
    }
}
