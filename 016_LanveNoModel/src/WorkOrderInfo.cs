/*
 * Holds the full details of one work order. It covers identity, fault type, the logic name with
 * its ID, install site, number, name, type and state, the maintenance quality-check flag, result
 * and assigned checkers, menu and city names, the pre-repair photo, fault description, creation
 * and allotment times, and a viewing flag. It repeats most fields of MainWorkOrderInfo without
 * inheriting from it. Every property is a plain get/set over its own field.
 */
using System; 

namespace LanveNo.Model
{ 
	/// <summary>
	/// 工单详情
	/// </summary>
	public class WorkOrderInfo
    {
        private Guid _OrderID;
        /// <summary>
        /// 工单
        /// </summary>
        public Guid OrderID
        {
            get { return _OrderID; }
            set { _OrderID = value; }
        }
        /// <summary>
        /// FaultTypeID is nullable and FaultTypeName is a separate string, so an order may carry
        /// one without the other; nothing ties them together.
        /// </summary>
        private Guid? _FaultTypeID;
        /// <summary>
        /// 故障类型ID
        /// </summary>
        public Guid? FaultTypeID
        {
            get { return _FaultTypeID; }
            set { _FaultTypeID = value; }
        }
        private string _FaultTypeName;
        /// <summary>
        /// 故障类型名称
        /// </summary>
        public string FaultTypeName
        {
            get { return _FaultTypeName; }
            set { _FaultTypeName = value; }
        }

        private Guid _LogicEquipID;
        /// <summary>
        /// 逻辑名ID，即运维项目ID
        /// </summary>
        public Guid LogicEquipID
        {
            get { return _LogicEquipID; }
            set { _LogicEquipID = value; }
        }
        /// <summary>
        /// 逻辑名，即运维项目名
        /// </summary>
        private string _LogicName;
        public string LogicName
        {
            get { return _LogicName; }
            set { _LogicName = value; }
        }
        /// <summary>
        /// 安装地点
        /// </summary>
        private string _InstallSite;
        public string InstallSite
        {
            get { return _InstallSite; }
            set { _InstallSite = value; }
        }
        /// <summary>
        /// 工单号
        /// </summary>
        private string _OrderNumber;
        public string OrderNumber
        {
            get { return _OrderNumber; }
            set { _OrderNumber = value; }
        }
        /// <summary>
        /// 工单名
        /// </summary>
        private string _OrderName;
        public string OrderName
        {
            get { return _OrderName; }
            set { _OrderName = value; }
        }
        /// <summary>
        /// 工单类型，1维修，2保养
        /// </summary>
        private string _OrderTypeID;
        /// <summary>
        /// The order type is a string although State below is an int. QueryMainWorkOrder holds both
        /// as int?, so filter values need converting before they can be compared with the order
        /// type.
        /// </summary>
        public string OrderTypeID
        {
            get { return _OrderTypeID; }
            set { _OrderTypeID = value; }
        }
        /// <summary>
        /// 工单状态
        /// </summary>
        private int _State;
        /// <summary>
        /// State is an int here but a string in MainWorkOrderInfo, so copying between the two
        /// classes needs a conversion in each direction.
        /// </summary>
        public int State
        {
            get { return _State; }
            set { _State = value; }
        }
        /// <summary>
        /// 保养工单是否质检checktypeid=2
        /// </summary>
        private bool _IsCheck;
        /// <summary>
        /// IsCheck and CheckResult are set independently, so nothing prevents a result being
        /// present while IsCheck is false.
        /// </summary>
        public bool IsCheck
        {
            get { return _IsCheck; }
            set { _IsCheck = value; }
        }
        /// <summary>
        /// 保养工单质检结果，0 不合格，1 合格
        /// </summary>
        private int? _CheckResult;
        public int? CheckResult
        {
            get { return _CheckResult; }
            set { _CheckResult = value; }
        }
        private string _MenuName;
        /// <summary>
        /// MenuName
        /// </summary>
        public string MenuName
        {
            get { return _MenuName; }
            set { _MenuName = value; }
        }
        /// <summary>
        /// CityName
        /// </summary>
        private string _CityName;
        public string CityName
        {
            get { return _CityName; }
            set { _CityName = value; }
        }
        private string _NoRepairPhoto;
        /// <summary>
        /// 未修前局部照片
        /// </summary>
        public string NoRepairPhoto
        {
            get { return _NoRepairPhoto; }
            set { _NoRepairPhoto = value; }
        }
        private string _FaultDesc;
        /// <summary>
        /// 故障表象描述
        /// </summary>
        public string FaultDesc
        {
            get { return _FaultDesc; }
            set { _FaultDesc = value; }
        }
        private DateTime _CreateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _CreateTime; }
            set { _CreateTime = value; }
        }
        /// <summary>
        /// AllotTime is nullable while CreateTime is not, so an unset allotment time reads null,
        /// whereas an unset CreateTime reads DateTime.MinValue.
        /// </summary>
        private DateTime? _AllotTime;
        /// <summary>
        /// 派发时间
        /// </summary>
        public DateTime? AllotTime
        {
            get { return _AllotTime; }
            set { _AllotTime = value; }
        }
        /// <summary>
        /// All checker IDs share one string rather than a collection, and no separator or format is
        /// enforced here. WorkOrderCheckQuery filters by a single Guid instead.
        /// </summary>
        private string _CheckUserIDs;
        /// 保养工单分配质检人员ID
        public string CheckUserIDs
        {
            get { return _CheckUserIDs; }
            set { _CheckUserIDs = value; }
        } 
        /// <summary>
        /// 工单查看权限，true查看灰化，false查看不灰化
        /// </summary>
        private bool _IsVeiw;
        /// <summary>
        /// IsVeiw is false when never assigned, so an instance that is not explicitly set gives the
        /// non-greyed view described above.
        /// </summary>
        public bool IsVeiw
        {
            get { return _IsVeiw; }
            set { _IsVeiw = value; }
        }
    }  
}
