/*
 * Has the same shape as HistoryData minus OriginalValue: a record number, an archive time,
 * equipment and signal identifiers, and a text value, for rows of the statistics history table.
 * The class is marked Serializable, and its properties are plain storage.
 */
namespace LanveNo.Model
{
    /// <summary>
    /// 季度那张的stat历史表的实体类。
    /// </summary>
    [System.Serializable]
    public class HistoryDataStat
    {
        /// <summary>
        /// The empty constructor leaves No at 0, Time at DateTime.MinValue and the strings at null
        /// until they are set.
        /// </summary>
        public HistoryDataStat()
        {
        }

        #region Model
        private long _no;
        private System.DateTime _time;
        private string _equipmentid;
        private string _signalid;
        /// <summary>
        /// The value is kept as text, so the caller converts it before any arithmetic.
        /// </summary>
        private string _value;

        /// <summary>
        /// 主键编号。
        /// </summary>
        public long No
        {
            set { _no = value; }
            get { return _no; }
        }
        /// <summary>
        /// 归档时间。
        /// </summary>
        public System.DateTime Time
        {
            set { _time = value; }
            get { return _time; }
        }
        /// <summary>
        /// 逻辑设备编号。
        /// </summary>
        public string EquipmentId
        {
            set { _equipmentid = value; }
            get { return _equipmentid; }
        }
        /// <summary>
        /// 信号编号。
        /// </summary>
        public string SignalId
        {
            set { _signalid = value; }
            get { return _signalid; }
        }
        /// <summary>
        /// 数值。
        /// </summary>
        public string Value
        {
            set { _value = value; }
            get { return _value; }
        }
        #endregion Model
    }
}
