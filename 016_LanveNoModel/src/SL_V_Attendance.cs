/*
 * Holds one attendance entry shaped for display: record ID and time, attendance name, the type as
 * both an integer and a name, project menu and city as both IDs and names, the user name and an
 * LBS station string. Unlike SL_AttendanceSeach, the project menu and city IDs here are
 * non-nullable Guids, so unset values read as Guid.Empty rather than null. All fields are declared
 * together at the top, and each property only reads or writes one of them.
 */
using System;

namespace LanveNo.Model
{
    public class SL_V_Attendance
    {
        private Guid _id;
        /// <summary>
        /// Not nullable, so an entry whose time was never assigned reads DateTime.MinValue rather
        /// than null.
        /// </summary>
        private DateTime _attendancetime;
        private string _attendancename;
        private string _menuname;
        private string _cityname;
        private Guid _projectmenuid;
        private Guid _cityid;
        private string _username;
        private string _AttendanceTypeName;
        /// <summary>
        /// The integer type and its display name are separate fields. Setting one does not update
        /// the other, so they can disagree.
        /// </summary>
        private int _AttendanceType;
        /// <summary>
        /// A plain string; no station format is parsed or checked here.
        /// </summary>
        private string _LBSStation;

        public string LBSStation
        {
            get { return _LBSStation; }
            set { _LBSStation = value; }
        }

        public int AttendanceType
        {
            get { return _AttendanceType; }
            set { _AttendanceType = value; }
        }
        public string AttendanceTypeName
        {
            get { return _AttendanceTypeName; }
            set { _AttendanceTypeName = value; }
        }

        /// <summary>
        /// ID列的属性
        /// </summary>
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// AttendanceTime列的属性
        /// </summary>
        public DateTime AttendanceTime
        {
            get { return _attendancetime; }
            set { _attendancetime = value; }
        }
        /// <summary>
        /// AttendanceName列的属性
        /// </summary>
        public string AttendanceName
        {
            get { return _attendancename; }
            set { _attendancename = value; }
        }
        /// <summary>
        /// MenuName列的属性
        /// </summary>
        public string MenuName
        {
            get { return _menuname; }
            set { _menuname = value; }
        }
        /// <summary>
        /// CityName列的属性
        /// </summary>
        public string CityName
        {
            get { return _cityname; }
            set { _cityname = value; }
        }
        /// <summary>
        /// ProjectMenuID列的属性
        /// </summary>
        public Guid ProjectMenuID
        {
            get { return _projectmenuid; }
            set { _projectmenuid = value; }
        }
        /// <summary>
        /// CityID列的属性
        /// </summary>
        public Guid CityID
        {
            get { return _cityid; }
            set { _cityid = value; }
        }
        /// <summary>
        /// UserName列的属性
        /// </summary>
        public string UserName
        {
            get { return _username; }
            set { _username = value; }
        }
    }
}
