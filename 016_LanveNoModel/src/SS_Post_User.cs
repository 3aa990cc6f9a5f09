/*
 * Holds a serializable row that pairs a TID with a PostToUserID, a ProjectID and a LastUpdateTime.
 * Its properties store values in their private fields unchecked.
 */
using System;
namespace LanveNo.Model
{
	/// <summary>
	/// SS_Post_User:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class SS_Post_User
	{
		public SS_Post_User()
		{}
		#region Model
		private int _id;
		/// <summary>
		/// TID and LastUpdateTime start as null. An unset PostToUserID or ProjectID reads as
		/// Guid.Empty, so it cannot be told apart from an explicitly empty Guid.
		/// </summary>
		private int? _tid;
		private Guid _posttouserid;
		private Guid _projectid;
		private DateTime? _lastupdatetime;
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 短信模板
		/// </summary>
		public int? TID
		{
			set{ _tid=value;}
			get{return _tid;}
		}
		/// <summary>
		/// 接受人编号
		/// </summary>
		public Guid PostToUserID
		{
			set{ _posttouserid=value;}
			get{return _posttouserid;}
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
		/// 修改时间
		/// </summary>
		public DateTime? LastUpdateTime
		{
			set{ _lastupdatetime=value;}
			get{return _lastupdatetime;}
		}
		#endregion Model

	}
}
