/*
 * Defines the data contracts for a login exchange: a request carrying the client application,
 * machine and credential details, and a response carrying a token and user identifiers. Each
 * property carries DataMember and only reads or writes a private field. So the serializer works
 * through the properties, not the fields, and nothing is validated: null and empty strings pass
 * through unchanged. Unset ints default to 0 and the bool to false.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using LanveNo.Model;

namespace LanveNo.Protocol
{
    /// <summary>
    /// The DataMember attributes set no Name or Order. DataContractSerializer therefore writes each
    /// property under its own name, in alphabetical order after the base class's members. Renaming
    /// a property changes the wire contract.
    /// </summary>
    [DataContract]
    public class LoginRequestMessage : BaseMessage
    {
        /// <summary>
        /// This field is never serialized directly. An unset AppType goes out as 0.
        /// </summary>
        private int mAppType;
        private string mAppName;
        private string mMachineName;
        private string mMachineCode;
        /// <summary>
        /// Stays false unless the sender sets IsAdUser.
        /// </summary>
        private bool mIsAdUser;
        private string mLoginName;
        /// <summary>
        /// Holds whatever string the caller assigns; this class applies no transformation to it.
        /// </summary>
        private string mPassword;
        private string mClientIP;
        private string mClientVersion;
        private string mDeviceToken;
        private string mTag;

        [DataMember]
        public int AppType
        {
            get { return mAppType; }
            set { mAppType = value; }
        }

        [DataMember]
        public string AppName
        {
            get { return mAppName; }
            set { mAppName = value; }
        }

        [DataMember]
        public string MachineName
        {
            get { return mMachineName; }
            set { mMachineName = value; }
        }

        [DataMember]
        public string MachineCode
        {
            get { return mMachineCode; }
            set { mMachineCode = value; }
        }

        [DataMember]
        public bool IsAdUser
        {
            get { return mIsAdUser; }
            set { mIsAdUser = value; }
        }

        [DataMember]
        public string LoginName
        {
            get { return mLoginName; }
            set { mLoginName = value; }
        }

        [DataMember]
        public string Password
        {
            get { return mPassword; }
            set { mPassword = value; }
        }

        [DataMember]
        public string ClientIP
        {
            get { return mClientIP; }
            set { mClientIP = value; }
        }

        [DataMember]
        public string ClientVersion
        {
            get { return mClientVersion; }
            set { mClientVersion = value; }
        }

        [DataMember]
        public string DeviceToken
        {
            get { return mDeviceToken; }
            set { mDeviceToken = value; }
        }

        [DataMember]
        public string Tag
        {
            get { return mTag; }
            set { mTag = value; }
        }

     
    }

    /// <summary>
    /// Nothing in this class fills the members in. Any left unset serialize as null for the strings
    /// and 0 for UserType.
    /// </summary>
    [DataContract]
    public class LoginResponseMessage : BaseResponseMessage
    {
        private string mTokenID;
        private string mUserID;
        private string mUserName;
        private string mCityID;
        private string mUserGroupID;
        private string mProjectID;
        private int mUserType;
        /// <summary>
        /// TokenID and the other IDs are typed as strings, so their format is never checked here.
        /// </summary>
        [DataMember]
        public string TokenID
        {
            get { return mTokenID; }
            set { mTokenID = value; }
        }

        [DataMember]
        public string UserID
        {
            get { return mUserID; }
            set { mUserID = value; }
        }

        [DataMember]
        public string UserName
        {
            get { return mUserName; }
            set { mUserName = value; }
        }

        [DataMember]
        public string CityID
        {
            get { return mCityID; }
            set { mCityID = value; }
        }

        [DataMember]
        public string UserGroupID
        {
            get { return mUserGroupID; }
            set { mUserGroupID = value; }
        }

        [DataMember]
        public string ProjectID
        {
            get { return mProjectID; }
            set { mProjectID = value; }
        }

        [DataMember]
        public int UserType
        {
            get { return mUserType; }
            set { mUserType = value; }
        }
    }
}
