/*
 * Stores one survey answer row. It holds the answer sheet ID, the answering user, the answer text,
 * an optional score, a remark, three optional timestamps (creation, answering and sending), and
 * the topic and project it belongs to. AnswerSearch is a separate type, not a subclass. Its topic,
 * user and project values are nullable, and it adds page index and page size, both starting at 0.
 */
using System;




namespace LanveNo.Model
{
	/// <summary>
	/// 答案表
	/// </summary>
	public class SS_Answers
	{

		private int _sid;
		/// <summary>
		/// 答卷ID
		/// </summary>
		public int SID
		{
			get{ return _sid; }
			set{ _sid = value; }
		}

		/// <summary>
		/// The responder and, below, the project are Guid value types and never null, unlike the
		/// nullable ones in AnswerSearch.
		/// </summary>
		private Guid _repeater;
		/// <summary>
		/// 回答人
		/// </summary>
		public Guid Repeater
		{
			get{ return _repeater; }
			set{ _repeater = value; }
		}

		private string _answer;
		/// <summary>
		/// 问题
		/// </summary>
		public string Answer
		{
			get{ return _answer; }
			set{ _answer = value; }
		}

		/// <summary>
		/// The score is nullable, so an unscored answer stays null rather than 0. Unlike every
		/// other property here, its name is lowercase.
		/// </summary>
		private int? _score;
		/// <summary>
		/// 评分
		/// </summary>
		public int? score
		{
			get{ return _score; }
			set{ _score = value; }
		}

		private string _remark;
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			get{ return _remark; }
			set{ _remark = value; }
		}

		private DateTime? _addtime;
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime? AddTime
		{
			get{ return _addtime; }
			set{ _addtime = value; }
		}

		private DateTime? _repeattime;
		/// <summary>
		/// 回答时间
		/// </summary>
		public DateTime? RepeatTime
		{
			get{ return _repeattime; }
			set{ _repeattime = value; }
		}

		private DateTime? _sendtime;
		/// <summary>
		/// 发送时间
		/// </summary>
		public DateTime? SendTime
		{
			get{ return _sendtime; }
			set{ _sendtime = value; }
		}

		/// <summary>
		/// TID is an int? here, while AnswerSearch.TopicID is a long?. A search value above
		/// int.MaxValue (2147483647) therefore cannot equal any TID this class can hold.
		/// </summary>
		private int? _tid;
		/// <summary>
		/// 题目ID
		/// </summary>
		public int? TID
		{
			get{ return _tid; }
			set{ _tid = value; }
		}

		private Guid _projectid;
		/// <summary>
		/// 项目ID
		/// </summary>
		public Guid ProjectID
		{
			get{ return _projectid; }
			set{ _projectid = value; }
		}


    }

    /// <summary>
    /// This class inherits nothing from SS_Answers, so only the five values below exist on a search
    /// object.
    /// </summary>
    public class AnswerSearch
    {
        /// <summary>
        /// 题目ID
        /// </summary>
        private long? _topicid;
        public long? TopicID
        {
            get { return _topicid; }
            set { _topicid = value; }
        }

        /// <summary>
        /// 回答人ID
        /// </summary>
        private Guid? _userid;
        public Guid? UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }

        /// <summary>
        /// 项目ID
        /// </summary>
        private Guid? _projectid;
        public Guid? ProjectID
        {
            get { return _projectid; }
            set { _projectid = value; }
        }

        /// <summary>
        /// 页码
        /// </summary>
        private int _pageindex = 0;
        /// <summary>
        /// Both paging values start at 0 and accept any int, with no check here.
        /// </summary>
        public int PageIndex
        {
            get { return _pageindex; }
            set { _pageindex = value; }
        }

        /// <summary>
        /// 每页条数
        /// </summary>
        private int _pagesize = 0;
        public int PageSize
        {
            get { return _pagesize; }
            set { _pagesize = value; }
        }
    }
}
