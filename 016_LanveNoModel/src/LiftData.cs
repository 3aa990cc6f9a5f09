/*
 * Records a lift's collected status. It holds a key, a numeric lift type and number, the running
 * status, fault time and description, the floor, the collection time, site and location text, run
 * and door status text, and the city name. It is marked Serializable and holds plain storage.
 * LiftType starts at 0, and LatelyUpdatedTime is stamped from the local clock when the object is
 * built. LiftDataSearch extends it with paging.
 */
namespace LanveNo.Model
{
	/// <summary>
	/// 设备实体类。
	/// </summary>
    [System.Serializable]
    public class LiftData
	{
        public LiftData()
		{}
		#region Model
		private System.Guid _liftid;
		/// <summary>
		/// LiftType is a plain int, so values outside those listed in its comment are stored
		/// unchanged.
		/// </summary>
		private int _lifttype=0;
		private string _liftno;
		private string _status;
		/// <summary>
		/// FaultDate is nullable so a lift with no reported fault can hold null. MalfunctionDesc is
		/// set separately and is not tied to it.
		/// </summary>
		private System.Nullable<System.DateTime> _faultdate;
		private string _malfunctiondesc;
		/// <summary>
		/// FloorCode and ElevatorLayer both carry floor text in separate fields, and nothing keeps
		/// them in step.
		/// </summary>
		private string _floorcode;
		/// <summary>
		/// This is set from DateTime.Now in local time when the object is constructed, not when
		/// data is collected. For example, an object built at 10:00:00 and filled at 10:00:05 keeps
		/// 10:00:00 unless this property is set.
		/// </summary>
		private System.DateTime _latelyupdatedtime=System.DateTime.Now;
		private string _elevatordomain;
		private string _elevatorsite;
		private string _elevatorno;
		private string _elevatorlayer;
		private string _elevatorstation;
		private string _runstatusdesc;
		private string _doorstatusdesc;
        /// <summary>
        /// The city is stored by name as text, not by key.
        /// </summary>
        private string _cityname;
		/// <summary>
		/// 主键编号。
		/// </summary>
		public System.Guid LiftID
		{
			set{ _liftid=value;}
			get{return _liftid;}
		}
		/// <summary>
		/// 设备型号：
		/// 0-联迪
		/// 1-奋达
		/// 2-易泰
		/// 3-申菱
		/// </summary>
		public int LiftType
		{
			set{ _lifttype=value;}
			get{return _lifttype;}
		}
		/// <summary>
		/// 设备编号。
		/// </summary>
		public string LiftNo
		{
			set{ _liftno=value;}
			get{return _liftno;}
		}
		/// <summary>
		/// 电梯运行状态。
		/// </summary>
		public string Status
		{
			set{ _status=value;}
			get{return _status;}
		}
		/// <summary>
		/// 报故障的时间。
		/// </summary>
		public System.Nullable<System.DateTime> FaultDate
		{
			set{ _faultdate=value;}
			get{return _faultdate;}
		}
		/// <summary>
		/// 描述故障的详细情况。
		/// </summary>
		public string MalfunctionDesc
		{
			set{ _malfunctiondesc=value;}
			get{return _malfunctiondesc;}
		}
		/// <summary>
		/// 电梯所在楼层。
		/// </summary>
		public string FloorCode
		{
			set{ _floorcode=value;}
			get{return _floorcode;}
		}
		/// <summary>
		/// 采集时间。
		/// </summary>
		public System.DateTime LatelyUpdatedTime
		{
			set{ _latelyupdatedtime=value;}
			get{return _latelyupdatedtime;}
		}
		/// <summary>
		/// 电梯领域描述。
		/// </summary>
		public string ElevatorDomain
		{
			set{ _elevatordomain=value;}
			get{return _elevatordomain;}
		}
		/// <summary>
		/// 电梯所属楼栋物业。
		/// </summary>
		public string ElevatorSite
		{
			set{ _elevatorsite=value;}
			get{return _elevatorsite;}
		}
		/// <summary>
		/// 电梯梯号。
		/// </summary>
		public string ElevatorNo
		{
			set{ _elevatorno=value;}
			get{return _elevatorno;}
		}
		/// <summary>
		/// 电梯所在楼层。
		/// </summary>
		public string ElevatorLayer
		{
			set{ _elevatorlayer=value;}
			get{return _elevatorlayer;}
		}
		/// <summary>
		/// 电梯所在站。
		/// </summary>
		public string ElevatorStation
		{
			set{ _elevatorstation=value;}
			get{return _elevatorstation;}
		}
		/// <summary>
		/// 运行状态描述。
		/// </summary>
		public string RunStatusDesc
		{
			set{ _runstatusdesc=value;}
			get{return _runstatusdesc;}
		}
		/// <summary>
		/// 门状态。
		/// </summary>
		public string DoorStatusDesc
		{
			set{ _doorstatusdesc=value;}
			get{return _doorstatusdesc;}
		}

        /// <summary>
        /// 所属城市
        /// </summary>
        public string CityName
        {
            set { _cityname = value; }
            get { return _cityname; }
        }
		#endregion Model

	}
}
