/*
 * Holds one user's answer to one question within a topic. It has int topic and question IDs, a
 * user Guid, answer and remark strings, and an optional score.
 */
using System;

namespace LanveNo.Model
{
    [Serializable]
	public class SS_User_Topic_Qustion
	{

		private int _id;
		public int ID
		{
			get{ return _id; }
			set{ _id = value; }
		}

		private int _tid;
		/// <summary>
		/// 题目ID
		/// </summary>
		public int TID
		{
			get{ return _tid; }
			set{ _tid = value; }
		}

		private int _qid;
		/// <summary>
		/// 问题ID
		/// </summary>
		public int QID
		{
			get{ return _qid; }
			set{ _qid = value; }
		}

		private Guid _userid;
		public Guid UserID
		{
			get{ return _userid; }
			set{ _userid = value; }
		}

		private string _answer;
		/// <summary>
		/// 回答
		/// </summary>
		public string Answer
		{
			get{ return _answer; }
			set{ _answer = value; }
		}

		private string _remarik;
		/// <summary>
		/// 备注
		/// </summary>
		public string Remarik
		{
			get{ return _remarik; }
			set{ _remarik = value; }
		}

		/// <summary>
		/// The score is a decimal here, while SS_Answers.score is an int?, so only this type can
		/// store fractional scores.
		/// </summary>
		private decimal? _score;
		/// <summary>
		/// 评分
		/// </summary>
		public decimal? Score
		{
			get{ return _score; }
			set{ _score = value; }
		}


    }
}
