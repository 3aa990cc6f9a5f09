/*
 * Query parameters for an alarm search: a menu Guid, a logical equipment Guid, an optional logical
 * signal ID, a time window, a state filter and paging values. All members are plain get/set pairs;
 * no check keeps StartAlarmTime before EndAlarmTime or keeps PageIndex and PageSize positive.
 */
using System;
namespace LanveNo.Model
{
    /// <summary>
    /// 查询告警信息
    /// </summary>
    public class AlarmSearch
    {
        private Guid _MenuID;
        private Guid _LogicEquipID;
        /// <summary>
        /// Nullable, so null can stand for no signal filter, while any int, including 0, is a real
        /// value.
        /// </summary>
        private int? _LogicSignalID;
        private DateTime _StartAlarmTime;
        private DateTime _EndAlarmTime;
        /// <summary>
        /// Starts at 0, the value the AlarmState doc gives for all states, so an untouched search
        /// carries that value.
        /// </summary>
        private int _AlarmState = 0;
        /// <summary>
        /// Both paging fields start at 0 with no initializer; whether PageIndex counts from 0 or 1
        /// is not fixed here.
        /// </summary>
        private int _PageIndex;
        private int _PageSize;

        public Guid MenuID
        {
            set { _MenuID = value; }
            get { return _MenuID; }
        }

        /// <summary>
        /// 逻辑设备ID
        /// </summary>
        public Guid LogicEquipID
        {
            set { _LogicEquipID = value; }
            get { return _LogicEquipID; }
        }

        /// <summary>
        /// 逻辑信号ID
        /// </summary>
        public int? LogicSignalID
        {
            set { _LogicSignalID = value; }
            get { return _LogicSignalID; }
        }

        /// <summary>
        /// 告警开始时间
        /// </summary>
        public DateTime StartAlarmTime
        {
            set { _StartAlarmTime = value; }
            get { return _StartAlarmTime; }
        }

        /// <summary>
        /// 告警结束时间
        /// </summary>
        public DateTime EndAlarmTime
        {
            set { _EndAlarmTime = value; }
            get { return _EndAlarmTime; }
        }

        /// <summary>
        /// 告警状态(0-全部,1-未处理,2-已处理)
        /// </summary>
        public int AlarmState
        {
            set { _AlarmState = value; }
            get { return _AlarmState; }
        }

        /// <summary>
        /// 当前页
        /// </summary>
        public int PageIndex
        {
            get => _PageIndex;
            set => _PageIndex = value;
        }

        /// <summary>
        /// 分页大小
        /// </summary>
        public int PageSize
        {
            get => _PageSize;
            set => _PageSize = value;
        }
    }
}
