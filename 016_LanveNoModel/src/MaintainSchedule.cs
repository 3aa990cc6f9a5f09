/*
 * Holds one maintenance schedule row: a key, name and type code, a validity flag, the target logic
 * equipment, the maintenance type and level, optional begin and end times, content text, the
 * maintainers' IDs as one string, and creation and last-update audit fields. Every property is
 * plain storage with no validation.
 */
using System;
namespace LanveNo.Model
{
	/// <summary>
	/// 保养计划表的实体类
	/// </summary>    
    public class MaintainSchedule
	{
        public MaintainSchedule()
		{}
		#region Model
		private System.Guid _scheduleid;
		private string _schedulename;
		/// <summary>
		/// ScheduleType starts at 0, the value that MaintainScheduleSearch's comment describes as a
		/// maintenance plan.
		/// </summary>
		private int _scheduletype=0;
		/// <summary>
		/// IsValid starts as false, so a new schedule is marked invalid until a caller sets it.
		/// </summary>
		private bool _isvalid;
		private System.Guid _logicequipid;
		private System.Guid _maintaintypeid;
		private System.Guid _maintainlevelid;
		/// <summary>
		/// BeginTime and EndTime are nullable and are not checked against each other.
		/// </summary>
		private System.Nullable<System.DateTime> _begintime;
		private System.Nullable<System.DateTime> _endtime;
		private string _content;
		/// <summary>
		/// Several maintainer IDs are held in one string, and no separator is defined or parsed
		/// here.
		/// </summary>
		private string _maintainuserids;
		/// <summary>
		/// CreateTime is stamped from the local clock when the object is built, unless a caller
		/// overwrites it.
		/// </summary>
		private System.DateTime _createtime=System.DateTime.Now;
		private System.Guid _createuserid;
		/// <summary>
		/// LastUpdateTime is nullable while LastUpdateUserID is a non-nullable Guid, so a record
		/// that was never updated has a null time but a default Guid user.
		/// </summary>
		private System.Nullable<System.DateTime> _lastupdatetime;
		private System.Guid _lastupdateuserid;
		public System.Guid ScheduleID
		{
			set{ _scheduleid=value;}
			get{return _scheduleid;}
		}
		public string ScheduleName
		{
			set{ _schedulename=value;}
			get{return _schedulename;}
		}
        public int ScheduleType
		{
			set{ _scheduletype=value;}
			get{return _scheduletype;}
		}
		public bool IsValid
		{
			set{ _isvalid=value;}
			get{return _isvalid;}
		}
        public System.Guid LogicEquipID
		{
			set{ _logicequipid=value;}
			get{return _logicequipid;}
		}
		public System.Guid MaintainTypeID
		{
			set{ _maintaintypeid=value;}
			get{return _maintaintypeid;}
		}
		public System.Guid MaintainLevelID
		{
			set{ _maintainlevelid=value;}
			get{return _maintainlevelid;}
		}
		public System.Nullable<System.DateTime> BeginTime
		{
			set{ _begintime=value;}
			get{return _begintime;}
		}
		public System.Nullable<System.DateTime> EndTime
		{
			set{ _endtime=value;}
			get{return _endtime;}
		}
		public string Content
		{
			set{ _content=value;}
			get{return _content;}
		}
		public string MaintainUserIDs
		{
			set{ _maintainuserids=value;}
			get{return _maintainuserids;}
		}
		public System.DateTime CreateTime
		{
			set{ _createtime=value;}
            get { return _createtime; }
		}
		public System.Guid CreateUserID
		{
			set{ _createuserid=value;}
			get{return _createuserid;}
		}
		public System.Nullable<System.DateTime> LastUpdateTime
		{
			set{ _lastupdatetime=value;}
			get{return _lastupdatetime;}
		}
		public System.Guid LastUpdateUserID
		{
			set{ _lastupdateuserid=value;}
			get{return _lastupdateuserid;}
		}
		#endregion Model

	}
}
