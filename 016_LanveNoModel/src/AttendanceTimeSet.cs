/*
 * Serializable check-in time window, keyed by a Guid and tied to a city Guid, with start and
 * finish times and an optional overtime allowance in minutes.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// AttendanceTimeSet 实体类
    /// </summary>
    [Serializable]
    public class AttendanceTimeSet
    {
        private Guid _id;
        /// <summary>
        /// Full DateTime values hold the start and finish; nothing here keeps FinshWorkTime after
        /// StrartWorkTime.
        /// </summary>
        private DateTime _strartworktime;
        private DateTime _finshworktime;
        private Guid _cityid;
        /// <summary>
        /// Nullable, so null differs from 0 minutes: 15 and 0 are both explicit allowances, while
        /// null means none was set.
        /// </summary>
        private int? _timeout;

        /// <summary>
        /// 签到点时限ID
        /// </summary>
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StrartWorkTime
        {
            get { return _strartworktime; }
            set { _strartworktime = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime FinshWorkTime
        {
            get { return _finshworktime; }
            set { _finshworktime = value; }
        }

        /// <summary>
        /// 城市ID
        /// </summary>
        public Guid CityID
        {
            get { return _cityid; }
            set { _cityid = value; }
        }

        /// <summary>
        /// 超时签到时长(分钟)
        /// </summary>
        public int? TimeOut
        {
            get { return _timeout; }
            set { _timeout = value; }
        }
    }
}
