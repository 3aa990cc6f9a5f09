/*
 * Serializable log entry that records, for a communication resource and a piece of equipment, an
 * int number, a time, an alarm flag and an alarm type.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// CommunicationLog 实体类
    /// </summary>
    [Serializable]
    public class CommunicationLog
    {
        #region Model
        private int _no = 0;
        /// <summary>
        /// No initializer, unlike the DateTime.Now used in AlarmLog, so an unset Time is
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _time;
        private string _commresourceid;
        private string _equipmentid;
        /// <summary>
        /// _alarm starts false and _alarmtype 0 by the language defaults.
        /// </summary>
        private bool _alarm;
        private int _alarmtype;
        #endregion Model

        #region Model
        public int No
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
        public bool Alarm
        {
            set { _alarm = value; }
            get { return _alarm; }
        }
        public int AlarmType
        {
            set { _alarmtype = value; }
            get { return _alarmtype; }
        }
        #endregion Model
    }
}
