/*
 * Holds one archived sample of a signal: a record number, the archive time, equipment and signal
 * identifiers as strings, and both a stored value and an original value as text. The class is
 * marked Serializable, and its properties are plain storage.
 */
namespace LanveNo.Model
{
	/// <summary>
	/// 历史数据的实体类。
	/// </summary>
    [System.Serializable]
	public  class HistoryData
	{
        public HistoryData()
		{}
		#region Model
		private long _no;
		/// <summary>
		/// Time is a non-nullable DateTime, so an unset time reads as DateTime.MinValue.
		/// </summary>
		private System.DateTime _time;
		private string _equipmentid;
		private string _signalid;
		private string _value;
        /// <summary>
        /// Value and OriginalValue are kept apart, and neither is derived from the other; both are
        /// strings, so numeric readings must be parsed by the caller.
        /// </summary>
        private string _originalvalue;
		/// <summary>
		/// 主键编号。
		/// </summary>
		public long No
		{
			set{ _no=value;}
			get{return _no;}
		}
		/// <summary>
		/// 归档时间。
		/// </summary>
		public System.DateTime Time
		{
			set{ _time=value;}
			get{return _time;}
		}
		/// <summary>
		/// 逻辑设备编号。
		/// </summary>
		public string EquipmentId
		{
			set{ _equipmentid=value;}
			get{return _equipmentid;}
		}
		/// <summary>
		/// 信号编号。
		/// </summary>
		public string SignalId
		{
			set{ _signalid=value;}
			get{return _signalid;}
		}
		/// <summary>
		/// 数值。
		/// </summary>
		public string Value
		{
			set{ _value=value;}
			get{return _value;}
		}

        /// <summary>
        /// 原始值。
        /// </summary>
        public string OriginalValue
        {
            set { _originalvalue = value; }
            get { return _originalvalue; }
        }
		#endregion Model
	}
}
