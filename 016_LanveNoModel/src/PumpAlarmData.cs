/*
 * Records one pump-station alarm occurrence and how far its handling has gone. PumpAlarmDataSearch
 * adds a station Guid and paging. PAID is a nullable int, the same type as PumpAlarm.ID, so a
 * record may have no linked setting. Power readings come in pairs, an O-prefixed value beside a
 * plain one, for active and reactive power, while head and pressure readings are strings. Handling
 * is tracked by two nullable int step fields plus start time, end time and remark.
 */
using System;

namespace LanveNo.Model
{
	/// <summary>
	/// 抽水站报警记录表
	/// </summary>
    [Serializable]
	public class PumpAlarmData
	{

		/// <summary>
		/// The record number is a plain int and reads 0 until set, unlike the nullable fields
		/// below.
		/// </summary>
		private int _no;
		public int No
		{
			get{ return _no; }
			set{ _no = value; }
		}

		private int? _paid;
		/// <summary>
		/// 报警设置ID
		/// </summary>
		public int? PAID
		{
			get{ return _paid; }
			set{ _paid = value; }
		}

		/// <summary>
		/// The type is a nullable int code, and its values are not defined in this class.
		/// </summary>
		private int? _value;
		/// <summary>
		/// 报警类型
		/// </summary>
		public int? Value
		{
			get{ return _value; }
			set{ _value = value; }
		}

		private DateTime? _addtime;
		/// <summary>
		/// 报警时间
		/// </summary>
		public DateTime? AddTime
		{
			get{ return _addtime; }
			set{ _addtime = value; }
		}

		/// <summary>
		/// This O-prefixed decimal pairs with ValueElecU below. Both are nullable, and nothing here
		/// relates one to the other.
		/// </summary>
		private decimal? _ovalueelecu;
		/// <summary>
		/// 时开机有功功率
		/// </summary>
		public decimal? OValueElecU
		{
			get{ return _ovalueelecu; }
			set{ _ovalueelecu = value; }
		}

		private decimal? _valueelecu;
		/// <summary>
		/// 开机有功功率
		/// </summary>
		public decimal? ValueElecU
		{
			get{ return _valueelecu; }
			set{ _valueelecu = value; }
		}

		private decimal? _ovalueelecun;
		/// <summary>
		/// 时未开机无功
		/// </summary>
		public decimal? OValueElecUn
		{
			get{ return _ovalueelecun; }
			set{ _ovalueelecun = value; }
		}

		private decimal? _valueelecun;
		/// <summary>
		/// 未开机无功
		/// </summary>
		public decimal? ValueElecUn
		{
			get{ return _valueelecun; }
			set{ _valueelecun = value; }
		}

		/// <summary>
		/// The head value is a string, as is the pressure value at the end of the class, so neither
		/// is compared as a number here.
		/// </summary>
		private string _valuewater;
		/// <summary>
		/// 扬程
		/// </summary>
		public string ValueWater
		{
			get{ return _valuewater; }
			set{ _valuewater = value; }
		}

		private int? _isalarm;
		/// <summary>
		/// 是否报警
		/// </summary>
		public int? IsAlarm
		{
			get{ return _isalarm; }
			set{ _isalarm = value; }
		}

		private DateTime? _lastupdatetime;
		/// <summary>
		/// 最后更新时间
		/// </summary>
		public DateTime? LastUpdateTime
		{
			get{ return _lastupdatetime; }
			set{ _lastupdatetime = value; }
		}

		/// <summary>
		/// Step0 and Step1 are separate nullable ints rather than a single state, so any
		/// combination can be stored, including both null.
		/// </summary>
		private int? _step0;
		/// <summary>
		/// 未处理
		/// </summary>
		public int? Step0
		{
			get{ return _step0; }
			set{ _step0 = value; }
		}

		private int? _step1;
		/// <summary>
		/// 处理中
		/// </summary>
		public int? Step1
		{
			get{ return _step1; }
			set{ _step1 = value; }
		}

		/// <summary>
		/// The start and end times are nullable and not ordered against each other here.
		/// </summary>
		private DateTime? _startTime;
		/// <summary>
		/// 状态修改时间
		/// </summary>
		public DateTime? StartTime
		{
			get{ return _startTime; }
			set{ _startTime = value; }
		}

		private DateTime? _endTime;
		/// <summary>
		/// 处理完毕时间
		/// </summary>
		public DateTime? EndTime
		{
			get{ return _endTime; }
			set{ _endTime = value; }
		}

		private string _stepRemark;
		/// <summary>
		/// 处理备注
		/// </summary>
		public string StepRemark
		{
			get{ return _stepRemark; }
			set{ _stepRemark = value; }
		}


        private string _valuewaterpress;
        /// <summary>
        /// 压力值
        /// </summary>
        public string ValueWaterPress
        {
            get { return _valuewaterpress; }
            set { _valuewaterpress = value; }
        }
	}

    public class PumpAlarmDataSearch : PumpAlarmData
    {
        /// <summary>
        /// MenuID exists only on the search type, so a stored alarm record itself carries no
        /// station Guid.
        /// </summary>
        private Guid _menuid;
        /// <summary>
        /// 测站信ID
        /// </summary>
        public Guid MenuID
        {
            get { return _menuid; }
            set { _menuid = value; }
        }

        /// <summary>
        /// Both paging values default to 0 and accept any int.
        /// </summary>
        private int _pageindex = 0;
        /// <summary>
        /// 页码
        /// </summary>
        public int PageIndex
        {
            get { return _pageindex; }
            set { _pageindex = value; }
        }

        private int _pagesize = 0;
        /// <summary>
        /// 页面条数
        /// </summary>
        public int PageSize
        {
            get { return _pagesize; }
            set { _pagesize = value; }
        }
    }
}
