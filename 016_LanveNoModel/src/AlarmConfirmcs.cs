/*
 * Holds one alarm confirmation: the alarm reason, how it was handled, the alarm item, the alarm
 * time and a Guid number. Each property only reads and writes its own private field, and nothing
 * is checked or computed.
 */
using System;


namespace LanveNo.Model
{
    public class AlarmConfirmcs
    {
        private string _AlarmReason;
        private string _DealReason;
        private string _AlarmName;
        /// <summary>
        /// The time is kept as text, so no parsing or format check happens here.
        /// </summary>
        private string _AlarmTime;
        /// <summary>
        /// Guid is a value type, so this is never null, even when it has not been set.
        /// </summary>
        private Guid _No;
        /// <summary>
        /// 报警原因
        /// </summary>
        public string AlarmReason
        {
            get { return _AlarmReason; }
            set { _AlarmReason = value; }
        }
        /// <summary>
        /// 处理情况
        /// </summary>
        public string DealReason
        {
            get { return _DealReason; }
            set { _DealReason = value; }
        }
        /// <summary>
        /// 报警项
        /// </summary>
        public string AlarmName
        {
            get { return _AlarmName; }
            set { _AlarmName = value; }
        }
        /// <summary>
        /// 报警时间
        /// </summary>
        public string AlarmTime
        {
            get { return _AlarmTime; }
            set { _AlarmTime = value; }
        }
        /// <summary>
        /// 编号
        /// </summary>
        public Guid No
        {
            get { return _No; }
            set { _No = value; }
        }
    }
}
