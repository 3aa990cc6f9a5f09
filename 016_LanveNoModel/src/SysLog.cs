/*
 * Holds one system log entry: who acted, when, what was done, and from which host and client
 * address. It is Serializable and has no initializers, so No and UserID read Guid.Empty and Time
 * reads DateTime.MinValue until they are assigned.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 系统日志
    /// </summary>
    [Serializable]
    public class SysLog
    {
        private Guid _no;
        /// <summary>
        /// 编号
        /// </summary>
        public Guid No
        {
            get { return _no; }
            set { _no = value; }
        }
        private DateTime _time;
        /// <summary>
        /// 日志时间
        /// </summary>
        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }
        private Guid _userid;
        /// <summary>
        /// 操作用户
        /// </summary>
        public Guid UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }
        private string _content;
        /// <summary>
        /// 日志内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
        /// <summary>
        /// OperType and AppType are ints that read 0 when not set, and this class does not define
        /// what their values mean.
        /// </summary>
        private int _opertype;
        /// <summary>
        /// 操作类别
        /// </summary>
        public int OperType
        {
            get { return _opertype; }
            set { _opertype = value; }
        }


        private string _hostname;
        /// <summary>
        /// 主机名
        /// </summary>
        public string HostName
        {
            get { return _hostname; }
            set { _hostname = value; }
        }

        /// <summary>
        /// The client address is kept as text with no format check.
        /// </summary>
        private string _clientip;
        /// <summary>
        /// 客户端IP
        /// </summary>
        public string ClientIP
        {
            get { return _clientip; }
            set { _clientip = value; }
        }

        private int _apptype;
        /// <summary>
        /// 应用类型
        /// </summary>
        public int AppType
        {
            get { return _apptype; }
            set { _apptype = value; }
        }
    }
}
