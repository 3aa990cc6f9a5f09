/*
 * Describes a check-in point: its Guid ID and name, an optional project menu link, a stop flag, a
 * remark, audit fields, and a location given as latitude and longitude text plus an effective
 * range. CreateTime takes the clock at construction, while the creator and the last-update fields
 * are nullable and stay null until a caller fills them. The coordinates are strings, so comparing
 * them with the numeric EffecTiveRange needs them parsed first.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 签到点信息
    /// </summary>
    public class Attendance
    {
        private Guid _attendanceid;

        private string _attendancename;
        /// <summary>
        /// Nullable, so a point not linked to a project menu reads null rather than Guid.Empty.
        /// </summary>
        private Guid? _projectmenuid;
        /// <summary>
        /// A new point starts as not stopped.
        /// </summary>
        private bool _isstop = false;

        private string _remark;
        /// <summary>
        /// Stamped with local DateTime.Now per instance; assigning CreateTime later replaces it.
        /// </summary>
        private DateTime _createtime = DateTime.Now;
        private Guid? _createuserid;
        private DateTime? _lastupdatetime;
        private Guid? _lastupdateuserid;

        private string _latitude;
        private string _longitude;
        /// <summary>
        /// A double with no initializer, so it starts at 0.0; the unit is not fixed by this class.
        /// </summary>
        private double _effectiverange;

        /// <summary>
        /// 签到点ID
        /// </summary>
        public Guid AttendanceID
        {
            get { return _attendanceid; }
            set { _attendanceid = value; }
        }

        /// <summary>
        /// 签到点名称
        /// </summary>
        public string AttendanceName
        {
            get { return _attendancename; }
            set { _attendancename = value; }
        }

        /// <summary>
        /// 所属项目菜单ID
        /// </summary>
        public Guid? ProjectMenuID
        {
            get { return _projectmenuid; }
            set { _projectmenuid = value; }
        }

        public bool IsStop
        {
            get { return _isstop; }
            set { _isstop = value; }
        }
        
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }

        /// <summary>
        /// 创建用户ID
        /// </summary>
        public Guid? CreateUserID
        {
            get { return _createuserid; }
            set { _createuserid = value; }
        }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime? LastUpdateTime
        {
            get { return _lastupdatetime; }
            set { _lastupdatetime = value; }
        }

        /// <summary>
        /// 最后修改用户ID
        /// </summary>
        public Guid? LastUpdateUserID
        {
            get { return _lastupdateuserid; }
            set { _lastupdateuserid = value; }
        }

        /// <summary>
        /// 纬度
        /// </summary>
        public string Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        /// <summary>
        /// 经度
        /// </summary>
        public string Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }

        /// <summary>
        /// 有效范围
        /// </summary>
        public double EffecTiveRange
        {
            get => _effectiverange;
            set => _effectiverange = value;
        }
    }
}
