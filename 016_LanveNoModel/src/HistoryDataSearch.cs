/*
 * Carries the criteria for a history-data query: menu and logic-equipment keys, an optional signal
 * number and a signal name, a start and end time, and a display mode. Every property is plain
 * storage with no checks.
 */
namespace LanveNo.Model
{
    public class HistoryDataSearch
    {
        private System.Guid _MenuID;

        public System.Guid MenuID
        {
            set { _MenuID = value; }
            get { return _MenuID; }
        }

        private System.Guid _LogicEquipId;

        public System.Guid LogicEquipId
        {
            get { return _LogicEquipId; }
            set { _LogicEquipId = value; }
        }

        /// <summary>
        /// The signal number is nullable, unlike the Guid keys above, so a search can leave it
        /// unset.
        /// </summary>
        private int? _LogicSignalID;

        public int? LogicSignalID
        {
            set { _LogicSignalID = value; }
            get { return _LogicSignalID; }
        }

        private string _SignalName;

        public string SignalName
        {
            set { _SignalName = value; }
            get { return _SignalName; }
        }

        /// <summary>
        /// StartTime and EndTime are not checked against each other, so an EndTime earlier than
        /// StartTime is accepted as given.
        /// </summary>
        private System.DateTime _StartTime;
        /// <summary>
        /// 开始时间。
        /// </summary>
        public System.DateTime StartTime
        {
            set { _StartTime = value; }
            get { return _StartTime; }
        }
        private System.DateTime _EndTime;
        /// <summary>
        /// 结束时间。
        /// </summary>
        public System.DateTime EndTime
        {
            set { _EndTime = value; }
            get { return _EndTime; }
        }

        /// <summary>
        /// 显示类型
        /// 0-图表 1- 数据
        /// </summary>
        private int _ShowType;

        /// <summary>
        /// 显示类型
        /// 0-图表 1- 数据
        /// </summary>
        public int ShowType
        {
            // Any int is accepted, and values other than the two listed in the comment above are
            // stored unchanged.
            set { _ShowType = value; }
            get { return _ShowType; }
        }
    }
}
