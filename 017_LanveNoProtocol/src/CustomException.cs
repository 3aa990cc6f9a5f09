/*
 * Defines a serializable exception that carries an error code. Its message is either passed in
 * directly or looked up in the resource table under the error code's name for a given culture,
 * optionally filled in with format arguments.
 */
using System;
using System.Globalization;

namespace LanveNo.Protocol
{
    [Serializable]
    public class CustomException : Exception
    {
        /// <summary>
        /// 错误枚举
        /// </summary>
        private SysErrorCode m_ErrorCode;

        public SysErrorCode ErrorCode
        {
            get => m_ErrorCode;
            set => m_ErrorCode = value;
        }

        public CustomException(SysErrorCode errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public CustomException(SysErrorCode errorCode, CultureInfo Culture) : base(
            ResourcesManager.GetString(errorCode.ToString(), Culture))
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// string.Format throws if the looked-up text is null or names more placeholders than args
        /// supplies.
        /// </summary>
        public CustomException(SysErrorCode errorCode, CultureInfo Culture, params object[] args) : base(
            string.Format(ResourcesManager.GetString(errorCode.ToString(), Culture), args))
        {
            ErrorCode = errorCode;
        }
    }
}
