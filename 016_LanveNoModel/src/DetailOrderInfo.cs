/*
 * Holds one entry in a work order's trail: when it was handled, by whom, the state it reached and
 * the note logged. Each property stores and returns its own private field with no checks.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 工单轨迹
    /// </summary>
    public class DetailOrderInfo
    {
        private DateTime _HandleTime;
        /// <summary>
        /// 处理时间
        /// </summary>
        public DateTime HandleTime
        {
            get { return _HandleTime; }
            set { _HandleTime = value; }
        }

        private string _HandleUser;
        /// <summary>
        /// 处理人
        /// </summary>
        public string HandleUser
        {
            get { return _HandleUser; }
            set { _HandleUser = value; }
        }

        /// <summary>
        /// State is an int here, but MainWorkOrderInfo and WorkOrderState hold state as a string,
        /// so matching the two needs a conversion.
        /// </summary>
        private int _State;
        /// <summary>
        /// 状态
        /// </summary>
        public int State
        {
            get { return _State; }
            set { _State = value; }
        }

        private string _HandleNote;
        /// <summary>
        /// 日志
        /// </summary>
        public string HandleNote
        {
            get { return _HandleNote; }
            set { _HandleNote = value; }
        }
    }
}
