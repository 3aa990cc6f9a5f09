/*
 * Serializable record of one alarm event, keyed by a Guid and tied to a communication resource,
 * equipment and signal by string IDs. It carries the alarm's type, state, on/off flag, reading and
 * text, plus who handled it, why and when. The handling fields are strings or nullable, so a fresh
 * instance leaves them null while Time is already stamped.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// AlarmLog 实体类
    /// </summary>
    [Serializable]
    public class AlarmLog
    {
        #region Model
        private Guid _no;
        /// <summary>
        /// Set to local DateTime.Now when the object is built, so an unassigned Time reads as the
        /// moment of creation rather than DateTime.MinValue.
        /// </summary>
        private DateTime _time = DateTime.Now;
        private string _commresourceid;
        private string _equipmentid;
        private string _signalid;
        private int _alarmtype = 0;
        /// <summary>
        /// No initializer, unlike _alarmtype, but as an int it still starts at 0.
        /// </summary>
        private int _alarmstate;
        private bool _alarm;
        /// <summary>
        /// Kept as a string; no parsing or unit handling happens here.
        /// </summary>
        private string _value;
        /// <summary>
        /// Nullable, so a log with no level assigned reads null, distinct from level 0.
        /// </summary>
        private int? _level;
        private string _content;
        private string _dealreason;
        private string _dealname;
        /// <summary>
        /// Null until assigned; DealTime.HasValue shows whether a handling time was recorded.
        /// </summary>
        private DateTime? _dealtime;
        private string _alarmreason;
        public Guid No
        {
            set { _no = value; }
            get { return _no; }
        }
        public DateTime Time
        {
            set { _time = value; }
            get { return _time; }
        }
        public string CommResourceId
        {
            set { _commresourceid = value; }
            get { return _commresourceid; }
        }
        public string EquipmentId
        {
            set { _equipmentid = value; }
            get { return _equipmentid; }
        }
        public string SignalId
        {
            set { _signalid = value; }
            get { return _signalid; }
        }
        /// <summary>
        /// 告警类型
        /// </summary>
        public int AlarmType
        {
            set { _alarmtype = value; }
            get { return _alarmtype; }
        }
        public int AlarmState
        {
            set { _alarmstate = value; }
            get { return _alarmstate; }
        }
        public bool Alarm
        {
            set { _alarm = value; }
            get { return _alarm; }
        }
        public string Value
        {
            set { _value = value; }
            get { return _value; }
        }
        public int? Level
        {
            set { _level = value; }
            get { return _level; }
        }
        public string Content
        {
            set { _content = value; }
            get { return _content; }
        }
        public string DealReason
        {
            set { _dealreason = value; }
            get { return _dealreason; }
        }
        public string DealName
        {
            set { _dealname = value; }
            get { return _dealname; }
        }
        public DateTime? DealTime
        {
            set { _dealtime = value; }
            get { return _dealtime; }
        }
        /// <summary>
        /// 告警原因
        /// </summary>
        public string AlarmReason
        {
            set { _alarmreason = value; }
            get { return _alarmreason; }
        }
        #endregion Model
    }
}
