/*
 * Error result contract that adds an integer code and a message to CustomMessage. Both are
 * DataMember properties over private fields, so an unset code serializes as 0 and the message as
 * null.
 */
using System.Runtime.Serialization;

namespace LanveNo.Protocol
{
    [DataContract]
    public class ResponseMessage : CustomMessage
    {
        private int mErrorCode;
        private string mErrorMessage;

        [DataMember]
        public int ErrorCode
        {
            get { return mErrorCode; }
            set { mErrorCode = value; }
        }

        [DataMember]
        public string ErrorMessage
        {
            get { return mErrorMessage; }
            set { mErrorMessage = value; }
        }

    }
}
