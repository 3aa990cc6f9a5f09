/*
 * Holds flat work-order view rows and the query object used to filter and page them. Each value
 * sits in a private backing field behind a plain get/set property that does no checking or
 * conversion. SL_V_WorkOrder puts order, equipment, location, handler, check and timing values on
 * one record. SL_V_WorkOrderSearch inherits all of them and adds a handler key, a time range and
 * paging values, so one search instance can carry any inherited field as a filter. Callers fill
 * and read these objects; nothing here runs a query.
 */
using System;


namespace LanveNo.Model
{
    /// <summary>
    /// 派单视图模型
    /// </summary>
    public class SL_V_WorkOrder
    {
        private string _ordernumber;
        /// <summary>
        /// 工单号
        /// </summary>
        public string OrderNumber
        {
            get { return _ordernumber; }
            set { _ordernumber = value; }
        }

        private string _ordername;
        /// <summary>
        /// 工单名称
        /// </summary>
        public string OrderName
        {
            get { return _ordername; }
            set { _ordername = value; }
        }


        /// <summary>
        /// The order category is a string key, while the severity, emergency, fault and maintenance
        /// categories below are nullable Guids that read null until set.
        /// </summary>
        private string _ordertypeid;
        /// <summary>
        /// 工单类别
        /// </summary>
        public string OrderTypeID
        {
            get { return _ordertypeid; }
            set { _ordertypeid = value; }
        }


        /// <summary>
        /// State is text in this view but an int in SL_WorkDetail, so moving a state between the
        /// two types needs a conversion.
        /// </summary>
        private string _state;
        /// <summary>
        /// 工单状态
        /// </summary>
        public string State
        {
            get { return _state; }
            set { _state = value; }
        }

        private Guid? _seriouslevelid;
        /// <summary>
        /// 工单重要程度（故障严重等级）
        /// </summary>
        public Guid? SeriousLevelID
        {
            get { return _seriouslevelid; }
            set { _seriouslevelid = value; }
        }


        private Guid? _emergencytypeid;
        /// <summary>
        /// 工单紧急等级
        /// </summary>
        public Guid? EmergencyTypeID
        {
            get { return _emergencytypeid; }
            set { _emergencytypeid = value; }
        }


        private Guid? _faulttypeid;
        /// <summary>
        /// 故障类别
        /// </summary>
        public Guid? FaultTypeID
        {
            get { return _faulttypeid; }
            set { _faulttypeid = value; }
        }


        private Guid? _maintaintypeid;
        /// <summary>
        /// 维护类别
        /// </summary>
        public Guid? MaintainTypeID
        {
            get { return _maintaintypeid; }
            set { _maintaintypeid = value; }
        }

        private Guid? _maintainlevelid;
        /// <summary>
        /// 维护等级
        /// </summary>
        public Guid? MaintainLevelID
        {
            get { return _maintainlevelid; }
            set { _maintainlevelid = value; }
        }


        private string _remark;
        /// <summary>
        /// 工单备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// CreateTime has no initializer and is not nullable, so an instance that is never assigned
        /// one reports DateTime.MinValue, not null.
        /// </summary>
        private DateTime _createtime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
        /// <summary>
        /// The creator key is nullable, unlike OrderID, so a row can exist without a creator value.
        /// </summary>
        private Guid? _createuserid;
        public Guid? CreateUserID
        {
            get { return _createuserid; }
            set { _createuserid = value; }
        }

        /// <summary>
        /// The equipment code, logical name, type, use state and remark sit on the same record as
        /// the order fields, so one object carries both order and device details.
        /// </summary>
        private string _equipcode;
        public string EquipCode
        {
            get { return _equipcode; }
            set { _equipcode = value; }
        }

        private string _logicname;
        public string LogicName
        {
            get { return _logicname; }
            set { _logicname = value; }
        }

        private Guid? _equiptypeid;
        public Guid? EquipTypeID
        {
            get { return _equiptypeid; }
            set { _equiptypeid = value; }
        }

        private Guid? _usestateid;
        public Guid? UseStateID
        {
            get { return _usestateid; }
            set { _usestateid = value; }
        }
        private string _equiremark;
        public string EquiRemark
        {
            get { return _equiremark; }
            set { _equiremark = value; }
        }
        /// <summary>
        /// Each name and its matching nullable key (MenuID, CityID) are independent fields, and
        /// nothing here keeps them in step.
        /// </summary>
        private string _menuname;
        public string MenuName
        {
            get { return _menuname; }
            set { _menuname = value; }
        }
        private string _cityname;
        public string CityName
        {
            get { return _cityname; }
            set { _cityname = value; }
        }
        private Guid? _menuid;
        public Guid? MenuID
        {
            get { return _menuid; }
            set { _menuid = value; }
        }
        private Guid? _cityid;
        public Guid? CityID
        {
            get { return _cityid; }
            set { _cityid = value; }
        }



        /// <summary>
        /// 处理人名
        /// </summary>
        private string _HandleUserName;
        public string HandleUserName
        {
            get { return _HandleUserName; }
            set { _HandleUserName = value; }
        }

        /// <summary>
        /// The handler key is a string here but a Guid in SL_WorkDetail, so a value must be
        /// formatted or parsed when it moves between them.
        /// </summary>
        private string _HandleUserID;
        public string HandleUserID
        {
            get { return _HandleUserID; }
            set { _HandleUserID = value; }
        }

        /// <summary>
        /// OrderID is a non-nullable Guid, so an unset instance holds Guid.Empty.
        /// </summary>
        private Guid _OrderID;
        /// <summary>
        /// 主键ID
        /// </summary>
        public Guid OrderID
        {
            get { return _OrderID; }
            set { _OrderID = value; }
        }
        /// <summary>
        /// 故障描述
        /// </summary>
        private string _faultdesc;

        public string FaultDesc
        {
            get { return _faultdesc; }
            set { _faultdesc = value; }
        }
        /// <summary>
        /// 工单的完成时间
        /// </summary>
        private DateTime? _WorkFinishTime;

        /// <summary>
        /// The property is named FinishTime but reads and writes _WorkFinishTime; null means no
        /// finish time has been recorded.
        /// </summary>
        public DateTime? FinishTime
        {
            get { return _WorkFinishTime; }
            set { _WorkFinishTime = value; }
        }
        /// <summary>
        /// IsCheckName is a string, not a bool, so it holds whatever text the caller sets.
        /// </summary>
        private string _IsCheckName;

        public string IsCheckName
        {
            get { return _IsCheckName; }
            set { _IsCheckName = value; }
        }

        private string _CheckUserName;

        public string CheckUserName
        {
            get { return _CheckUserName; }
            set { _CheckUserName = value; }
        }

        /// <summary>
        /// A nullable count lets a caller tell a value that was never supplied (null) from an
        /// actual zero.
        /// </summary>
        private int? _TimeOutCount;

        public int? TimeOutCount
        {
            get { return _TimeOutCount; }
            set { _TimeOutCount = value; }
        }
    }

    /// <summary>
    /// 工单视图查询类
    /// </summary>
    public class SL_V_WorkOrderSearch : SL_V_WorkOrder
    {
        /// <summary>
        /// The search-only handler key is a nullable Guid that lives beside the inherited string
        /// HandleUserID; the two are separate fields.
        /// </summary>
        private Guid? _HandleUser;
        public Guid? HandleUser
        {
            get { return _HandleUser; }
            set { _HandleUser = value; }
        }

        /// <summary>
        /// TimeStar and TimeEnd are not nullable, so an unset range reads DateTime.MinValue for
        /// both, and nothing here checks that the start is not after the end.
        /// </summary>
        private DateTime _TimeStar;
        public DateTime TimeStar
        {
            get { return _TimeStar; }
            set { _TimeStar = value; }
        }

        private DateTime _TimeEnd;
        public DateTime TimeEnd
        {
            get { return _TimeEnd; }
            set { _TimeEnd = value; }
        }

        /// <summary>
        /// 分页查询启始下标
        /// </summary>
        private int _pageindex;

        /// <summary>
        /// PageIndex and PageSize read 0 when not set, and no range is enforced, so zero or
        /// negative values pass through unchanged.
        /// </summary>
        public int PageIndex
        {
            get { return _pageindex; }
            set { _pageindex = value; }
        }
        /// <summary>
        /// 页面大小
        /// </summary>
        private int _pagesize;

        public int PageSize
        {
            get { return _pagesize; }
            set { _pagesize = value; }
        }
    }
}
