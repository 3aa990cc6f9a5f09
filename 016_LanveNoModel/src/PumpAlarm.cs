/*
 * Describes one pump-station alarm setting, and through PumpAlarmSearch, the same fields plus
 * paging. The running-state equipment for state, active power and head is referenced by Guid. The
 * not-running equipment, including pressure, is referenced by string. Deviations and the upper and
 * lower head and pressure limits are nullable numbers, so an unset value stays null rather than
 * becoming zero. No property validates its input or relates it to another.
 */
using System;






namespace LanveNo.Model
{
	/// <summary>
	/// 抽水站报警设置
	/// </summary>
    [Serializable]
	public class PumpAlarm
	{

		private int _id;
		/// <summary>
		/// ID
		/// </summary>
		public int ID
		{
			get{ return _id; }
			set{ _id = value; }
		}

		private string _title;
		/// <summary>
		/// 名称
		/// </summary>
		public string Title
		{
			get{ return _title; }
			set{ _title = value; }
		}

		private DateTime? _addtime;
		/// <summary>
		/// 添加时间
		/// </summary>
		public DateTime? AddTime
		{
			get{ return _addtime; }
			set{ _addtime = value; }
		}

		private DateTime? _startdate;
		/// <summary>
		/// 启用时间
		/// </summary>
		public DateTime? StartDate
		{
			get{ return _startdate; }
			set{ _startdate = value; }
		}

		private Guid _menuid;
		/// <summary>
		/// 测站ID
		/// </summary>
		public Guid MenuID
		{
			get{ return _menuid; }
			set{ _menuid = value; }
		}

		/// <summary>
		/// The period is held as a string, so any numeric use needs a conversion outside this
		/// class, and no range is checked.
		/// </summary>
		private string _cycle;
		/// <summary>
		/// 报警周期（小时）
		/// </summary>
		public string Cycle
		{
			get{ return _cycle; }
			set{ _cycle = value; }
		}

		private string _alarmtype;
		/// <summary>
		/// 报警方式
		/// </summary>
		public string AlarmType
		{
			get{ return _alarmtype; }
			set{ _alarmtype = value; }
		}

		/// <summary>
		/// The running-state references (state, active power and head) are Guid values and never
		/// null. This is unlike the SID references below, which are strings.
		/// </summary>
		private Guid _eidrunningstate;
		/// <summary>
		/// 开机状态
		/// </summary>
		public Guid EIDRunningState
		{
			get{ return _eidrunningstate; }
			set{ _eidrunningstate = value; }
		}

		private Guid _eidueleccost;
		/// <summary>
		/// 开机有功功率
		/// </summary>
		public Guid EIDUElecCost
		{
			get{ return _eidueleccost; }
			set{ _eidueleccost = value; }
			}

		private Guid _eidwaterline;
		/// <summary>
		/// 开机扬程
		/// </summary>
		public Guid EIDWaterLine
		{
			get{ return _eidwaterline; }
			set{ _eidwaterline = value; }
		}

		/// <summary>
		/// The not-running references are strings: they may be null or empty, and nothing here
		/// checks that they hold an identifier.
		/// </summary>
		private string _sidrunningstate;
		/// <summary>
		/// 未开机信号设备ID
		/// </summary>
		public string SIDRunningState
		{
			get{ return _sidrunningstate; }
			set{ _sidrunningstate = value; }
		}

		private string _siduneleccost;
		/// <summary>
		/// 未开机无功功率数据设备ID
		/// </summary>
		public string SIDUNElecCost
		{
			get{ return _siduneleccost; }
			set{ _siduneleccost = value; }
		}

		private string _sidueleccost;
		/// <summary>
		/// 未开机有功功率数据设备ID
		/// </summary>
		public string SIDUElecCost
		{
			get{ return _sidueleccost; }
			set{ _sidueleccost = value; }
		}

		private string _sidwaterline;
		/// <summary>
		/// 未开机扬程数据设备ID
		/// </summary>
		public string SIDWaterLine
		{
			get{ return _sidwaterline; }
			set{ _sidwaterline = value; }
		}

        /// <summary>
        /// 未开机压力数据设备ID
        /// </summary>
        private string _sidwaterpress;
        /// <summary>
        /// Pressure has a not-running reference next to the head reference, but the running-state
        /// Guids above include no pressure reference.
        /// </summary>
        public string SIDWaterPress
        {
            get { return _sidwaterpress; }
            set { _sidwaterpress = value; }
        }
		private string _sidwaterlinetype;
		/// <summary>
		/// 未开机压力或扬程
		/// </summary>
		public string SIDWaterLineType
		{
			get{ return _sidwaterlinetype; }
			set{ _sidwaterlinetype = value; }
		}

		/// <summary>
		/// The running-state deviation is an int, while the power deviations that follow are
		/// decimals. All of them are nullable, so "not set" and zero stay distinct.
		/// </summary>
		private int? _rangerunningstate;
		/// <summary>
		/// 开关机偏差开机状态
		/// </summary>
		public int? RangeRunningState
		{
			get{ return _rangerunningstate; }
			set{ _rangerunningstate = value; }
		}

		private decimal? _rangeueleccost;
		/// <summary>
		/// 开关机偏差开机有功功率
		/// </summary>
		public decimal? RangeUElecCost
		{
			get{ return _rangeueleccost; }
			set{ _rangeueleccost = value; }
		}

		private decimal? _rangeuneleccost;
		/// <summary>
		/// 开关机偏差未开机无功
		/// </summary>
		public decimal? RangeUNElecCost
		{
			get{ return _rangeuneleccost; }
			set{ _rangeuneleccost = value; }
		}

		/// <summary>
		/// Unlike the other deviations, the head deviation is a string, so it is not compared as a
		/// number here.
		/// </summary>
		private string _rangewaterline;
		/// <summary>
		/// 开关机偏差扬程
		/// </summary>
		public string RangeWaterLine
		{
			get{ return _rangewaterline; }
			set{ _rangewaterline = value; }
		}

		/// <summary>
		/// The warning setting and alarm state are nullable int codes rather than bools, and their
		/// values are not defined in this class.
		/// </summary>
		private int? _earlywarning;
		/// <summary>
		/// 预警设置
		/// </summary>
		public int? Earlywarning
		{
			get{ return _earlywarning; }
			set{ _earlywarning = value; }
		}

		private int? _isalarm;
		/// <summary>
		/// 报警状态
		/// </summary>
		public int? IsAlarm
		{
			get{ return _isalarm; }
			set{ _isalarm = value; }
		}

		/// <summary>
		/// These are the upper and lower head limits. Either may be null, and nothing here requires
		/// the lower to be at most the upper.
		/// </summary>
		private decimal? _waterlinemax;
		/// <summary>
		/// 最大上扬程
		/// </summary>
		public decimal? WaterLineMax
		{
			get{ return _waterlinemax; }
			set{ _waterlinemax = value; }
		}

		private decimal? _waterlinemin;
		/// <summary>
		/// 最大下扬程
		/// </summary>
		public decimal? WaterLineMin
		{
			get{ return _waterlinemin; }
			set{ _waterlinemin = value; }
		}


        /// <summary>
        /// The pressure limits are decimals, while the not-running pressure reference above is a
        /// string. These limits are also not ordered against each other.
        /// </summary>
        private decimal? _waterpressmax;
        /// <summary>
        /// 最大上限压力
        /// </summary>
        public decimal? WaterPressMax
        {
            get { return _waterpressmax; }
            set { _waterpressmax = value; }
        }

        private decimal? _waterpressmin;
        /// <summary>
        /// 最大下限压力
        /// </summary>
        public decimal? WaterPressMin
        {
            get { return _waterpressmin; }
            set { _waterpressmin = value; }
        }
	}

    /// <summary>
    /// Inherits every setting field and adds paging, so a single object holds both.
    /// </summary>
    public class PumpAlarmSearch : PumpAlarm
    {
        /// <summary>
        /// Both paging values start at 0 and accept any int, including negatives, with no check
        /// here.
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
