/*
 * Holds one post record as a serializable plain entity. Each public property reads and writes its
 * own private field with no validation, so any value, including null for the nullable ones, is
 * kept exactly as given.
 */
using System;
namespace LanveNo.Model
{
	/// <summary>
	/// SS_PostRecords:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class SS_PostRecords
	{
		public SS_PostRecords()
		{}
		#region Model
		/// <summary>
		/// TID, IsPost, PostTime and Counts start as null, while UserID and ProjectID start as
		/// Guid.Empty until they are assigned.
		/// </summary>
		private int _id;
		private Guid _userid;
		private Guid _projectid;
		private int? _tid;
		private int? _ispost;
		private DateTime? _posttime;
		private int? _counts;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 发短信人编号
		/// </summary>
		public Guid UserID
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		/// <summary>
		/// 项目编号
		/// </summary>
		public Guid ProjectID
		{
			set{ _projectid=value;}
			get{return _projectid;}
		}
		/// <summary>
		/// 短信模板
		/// </summary>
		public int? TID
		{
			set{ _tid=value;}
			get{return _tid;}
		}
		public int? IsPost
		{
			set{ _ispost=value;}
			get{return _ispost;}
		}
		public DateTime? PostTime
		{
			set{ _posttime=value;}
			get{return _posttime;}
		}
		public int? Counts
		{
			set{ _counts=value;}
			get{return _counts;}
		}
		#endregion Model

	}
}
