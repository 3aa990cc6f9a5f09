/*
 * Topic record with an int ID, a name and a remark, added, published and expiry times, an author
 * Guid, nullable type and send codes, user and project ID lists held as strings, and email
 * content. The nullable time and code fields let a topic exist before it is published, sent or
 * given an expiry, while ID and Author are value types with explicit defaults.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 实体类SS_Topic 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class SS_Topic
    {
        #region Model
        /// <summary>
        /// Starts at 0, so a new topic reads ID 0 until one is assigned.
        /// </summary>
        private int _id = 0;
        private string _topicname;
        private string _remark;
        private DateTime? _addtime;
        private DateTime? _publishtime;
        /// <summary>
        /// Initialised to Guid.Empty, which is also the type's default, so an unset author reads
        /// Guid.Empty.
        /// </summary>
        private Guid _author = Guid.Empty;
        private int? _type;
        /// <summary>
        /// An int? rather than a bool, so it can hold null, 0, 1 or any other number; the meanings
        /// are not defined in this class.
        /// </summary>
        private int? _issend;
        /// <summary>
        /// UserIds and ProjectIds are single strings, so several IDs must share one text value; the
        /// separator is not fixed here.
        /// </summary>
        private string _userids;
        private string _projectids;
        private string _emailcontent;
        private DateTime? _expiredtime;
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// TopicName
        /// </summary>
        public string TopicName
        {
            set { _topicname = value; }
            get { return _topicname; }
        }
        /// <summary>
        /// Remark
        /// </summary>
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        /// <summary>
        /// AddTime
        /// </summary>
        public DateTime? AddTime
        {
            set { _addtime = value; }
            get { return _addtime; }
        }
        /// <summary>
        /// PublishTime
        /// </summary>
        public DateTime? PublishTime
        {
            set { _publishtime = value; }
            get { return _publishtime; }
        }
        /// <summary>
        /// Author
        /// </summary>
        public Guid Author
        {
            set { _author = value; }
            get { return _author; }
        }
        /// <summary>
        /// Type
        /// </summary>
        public int? Type
        {
            set { _type = value; }
            get { return _type; }
        }
        /// <summary>
        /// IsSend
        /// </summary>
        public int? IsSend
        {
            set { _issend = value; }
            get { return _issend; }
        }
        /// <summary>
        /// UserIds
        /// </summary>
        public string UserIds
        {
            set { _userids = value; }
            get { return _userids; }
        }
        /// <summary>
        /// ProjectIds
        /// </summary>
        public string ProjectIds
        {
            set { _projectids = value; }
            get { return _projectids; }
        }

        /// <summary>
        /// EmailContent
        /// </summary>
        public string EmailContent
        {
            set { _emailcontent = value; }
            get { return _emailcontent; }
        }
        /// <summary>
        /// ExpiredTime
        /// </summary>
        public DateTime? ExpiredTime
        {
            set { _expiredtime = value; }
            get { return _expiredtime; }
        }
        #endregion Model


    }
}
