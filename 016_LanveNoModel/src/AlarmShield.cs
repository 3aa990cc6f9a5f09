/*
 * Serializable record that ties a shielded alarm to its communication resource, equipment and
 * signal IDs, with its type, alarm time, a text LoginTime and a creation time set when the object
 * is built.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// AlarmShield 实体类
    /// </summary>
    [Serializable]
    public class AlarmShield
    {
        #region Model
        private Guid _no;
        private string _commresourceid;
        private string _equipmentid;
        private string _signalid;
        /// <summary>
        /// No initializer, so until set AlarmTime is DateTime.MinValue, unlike CreateTime, which
        /// takes the clock at construction.
        /// </summary>
        private DateTime _alarmtime;
        private int _alarmtype = 0;
        private DateTime _createtime = DateTime.Now;
        /// <summary>
        /// Held as a string, so any time format passes through unchecked and no DateTime arithmetic
        /// is possible without parsing it first.
        /// </summary>
        private string _LoginTime;
        /// <summary>
        /// 时间
        /// </summary>
        public string LoginTime
        {
            set { _LoginTime = value; }
            get { return _LoginTime; }
        }
        
        public Guid No
        {
            set { _no = value; }
            get { return _no; }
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
        /// <summary>
        /// 告警时间
        /// </summary>
        public DateTime AlarmTime
        {
            set { _alarmtime = value; }
            get { return _alarmtime; }
        }
        public DateTime CreateTime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        #endregion Model

    }
}
