using System;

namespace LanveNo.Model
{
	/// <summary>
	/// 问题表
	/// </summary>
    [Serializable]
	public class SS_Qusetion
	{

		private int _id;
		/// <summary>
		/// 问卷问题表
		/// </summary>
		public int ID
		{
			get{ return _id; }
			set{ _id = value; }
		}

		/// <summary>
		/// An int key matching the TID of SS_Answers and SS_User_Topic_Qustion, not name text.
		/// </summary>
		private int? _tid;
		/// <summary>
		/// 题目名
		/// </summary>
		public int? TID
		{
			get{ return _tid; }
			set{ _tid = value; }
		}

		private string _qname;
		/// <summary>
		/// 问题名
		/// </summary>
		public string QName
		{
			get{ return _qname; }
			set{ _qname = value; }
		}

		private int? _type;
		/// <summary>
		/// 类型（0 评分 1/开放问题/ 2/单选/3 多选/ 4/工作内容 )
		/// </summary>
		public int? Type
		{
			get{ return _type; }
			set{ _type = value; }
		}

		/// <summary>
		/// Choice questions can hold at most four options, AnswerA through AnswerD.
		/// </summary>
		private string _answera;
		/// <summary>
		/// 答案A
		/// </summary>
		public string AnswerA
		{
			get{ return _answera; }
			set{ _answera = value; }
		}

		private string _answerb;
		/// <summary>
		/// 答案B
		/// </summary>
		public string AnswerB
		{
			get{ return _answerb; }
			set{ _answerb = value; }
		}

		private string _answerc;
		/// <summary>
		/// 答案C
		/// </summary>
		public string AnswerC
		{
			get{ return _answerc; }
			set{ _answerc = value; }
		}

		private string _answerd;
		/// <summary>
		/// 答案D
		/// </summary>
		public string AnswerD
		{
			get{ return _answerd; }
			set{ _answerd = value; }
		}

		private int? _qindex;
		/// <summary>
		/// 问题序号
		/// </summary>
		public int? QIndex
		{
			get{ return _qindex; }
			set{ _qindex = value; }
		}

        private string _result;

        public string Result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// 是否为必答题
        /// </summary>
        private int? _isrequired;
        /// <summary>
        /// An int rather than a bool, so null is a third state next to the set values.
        /// </summary>
        public int? IsRequired
        {
            get { return _isrequired; }
            set { _isrequired = value; }
        }
	}

    /// <summary>
    /// Paging here uses public fields, unlike the property-based paging on the other search types.
    /// Both default to 0.
    /// </summary>
    public class QusetionSearch : SS_Qusetion
    {
        public int PageSize = 0;
        public int PageIndex = 0;
 }
}
