/*
 * Describes a timed task: an integer ID, a name, a numeric type, a text time expression, a begin
 * time, an optional execution time, a linkage ID and a remark. Unlike most types here, CreateDate
 * has no initialiser, so an unset value reads as DateTime.MinValue rather than the construction
 * time. Nothing here parses TimeTag or checks it against ScheduleType.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 定时任务
    /// 
    [Serializable]
    public class Schedule
    {
        private int _scheduleid;
        ///<summary>
        ///定时任务ID
        ///</summary>
        public int ScheduleID
        {
            get { return _scheduleid; }
            set { _scheduleid = value; }
        }
        private string _schedulename;
        ///<summary>
        ///定时任务名称
        ///</summary>
        public string ScheduleName
        {
            get { return _schedulename; }
            set { _schedulename = value; }
        }
        private int _scheduletype;
        ///<summary>
        ///定时任务类型
        ///</summary>
        public int ScheduleType
        {
            get { return _scheduletype; }
            set { _scheduletype = value; }
        }
        /// <summary>
        /// Free text, so its format is an agreement with whatever code reads it.
        /// </summary>
        private string _timetag;
        ///<summary>
        ///定时时间表示
        ///</summary>
        public string TimeTag
        {
            get { return _timetag; }
            set { _timetag = value; }
        }
        private DateTime _begintime;
        ///<summary>
        ///开始时间
        ///</summary>
        public DateTime BeginTime
        {
            get { return _begintime; }
            set { _begintime = value; }
        }
        /// <summary>
        /// Nullable: null means no execution time has been recorded.
        /// </summary>
        private DateTime? _executetime;
        ///<summary>
        ///执行时间
        ///</summary>
        public DateTime? ExecuteTime
        {
            get { return _executetime; }
            set { _executetime = value; }
        }
        /// <summary>
        /// An int like ScheduleID, not a Guid. An unset link reads as 0.
        /// </summary>
        private int _linkageid;
        ///<summary>
        ///联动ID
        ///</summary>
        public int LinkageID
        {
            get { return _linkageid; }
            set { _linkageid = value; }
        }
        private string _remark;
        ///<summary>
        ///备注
        ///</summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        private DateTime _createdate;
        ///<summary>
        ///创建时间
        ///</summary>
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }
       
    }
}
