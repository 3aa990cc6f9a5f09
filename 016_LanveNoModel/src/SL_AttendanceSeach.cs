/*
 * Holds the filter values for an attendance search: a person's name, a start and end time, and
 * optional project-menu and city identifiers. Each property reads and writes its own field without
 * checks, so nothing here makes sure the start time comes before the end time.
 */
using System;

namespace LanveNo.Model
{
    public class SL_AttendanceSeach
    {
        private DateTime _AttendancetimeStar;
        private DateTime _AttendancetimeEnd;
        /// <summary>
        /// These two are nullable, so they stay null until assigned. The two DateTime fields above
        /// are not nullable and read as DateTime.MinValue when never set.
        /// </summary>
        private Guid? _Projectmenuid;
        private Guid? _Cityid;

        /// <summary>
        /// 人员名称
        /// </summary>
        public string UserName { get; set; }

        public DateTime AttendancetimeStar
        {
            get { return _AttendancetimeStar; }
            set { _AttendancetimeStar = value; }
        }

        public DateTime AttendancetimeEnd
        {
            get { return _AttendancetimeEnd; }
            set { _AttendancetimeEnd = value; }
        }

        /// <summary>
        /// Projectmenuid列的属性
        /// </summary>
        public Guid? ProjectMenuID
        {
            get { return _Projectmenuid; }
            set { _Projectmenuid = value; }
        }

        /// <summary>
        /// Cityid列的属性
        /// </summary>
        public Guid? CityId
        {
            get { return _Cityid; }
            set { _Cityid = value; }
        }

    }
}
