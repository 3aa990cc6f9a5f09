/*
 * One attendance record: which check-in point (AttendanceID), which user, when, the type code, the
 * LBS base station, and latitude and longitude text. The IDs and the time are non-nullable value
 * types, so an unassigned record reads Guid.Empty and DateTime.MinValue rather than null.
 */
using System;


namespace LanveNo.Model
{
    /// <summary>
    /// 考勤记录
    /// </summary>
    public class AttendanceLog
    {
        private Guid _id;

        private Guid _attendanceid;
        private DateTime _attendancetime;
        private Guid _attendanceuserid;
        /// <summary>
        /// Starts at 0, which lies outside the 1 and 2 values the AttendanceType doc lists, so a
        /// record whose type was never set stays distinguishable.
        /// </summary>
        private int _attendancetype = 0;
        /// <summary>
        /// Station and coordinates are plain strings; none are parsed or checked here.
        /// </summary>
        private string _lbsstation;

        private string _latitude;
        private string _longitude;

        /// <summary>
        /// 考勤记录ID
        /// </summary>
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 签到点ID
        /// </summary>
        public Guid AttendanceID
        {
            get { return _attendanceid; }
            set { _attendanceid = value; }
        }

        /// <summary>
        /// 签到时间
        /// </summary>
        public DateTime AttendanceTime
        {
            get { return _attendancetime; }
            set { _attendancetime = value; }
        }

        /// <summary>
        /// 登录用户ID
        /// </summary>
        public Guid AttendanceUserID
        {
            get { return _attendanceuserid; }
            set { _attendanceuserid = value; }
        }

        /// <summary>
        /// 考勤记录类型(1-到岗,2-离岗)
        /// </summary>
        public int AttendanceType
        {
            get { return _attendancetype; }
            set { _attendancetype = value; }
        }

        /// <summary>
        /// LBS定位基站
        /// </summary>
        public string LBSStation
        {
            get { return _lbsstation; }
            set { _lbsstation = value; }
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
    }
}
