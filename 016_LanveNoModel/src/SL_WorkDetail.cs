/*
 * Holds work-order detail records and the types built on them. SL_WorkDetail is one handling entry
 * for an order; SL_WorkDetailEx adds a redirect flag, and SL_WorkHandleDetail adds display names
 * for the users and the state. WorkOrderDistribute bundles a list of extended details with a list
 * of WorkOrderCheck entries, so one object can carry several dispatch and check items together.
 * SL_WorkLogicEquipment and LogicEquipmentInfo describe logical equipment, and the second holds a
 * subset of the first's fields. Every member is a plain property over a private field, with no
 * validation.
 */
using System;
using System.Collections.Generic;


namespace LanveNo.Model
{
    /// <summary>
    /// 工单详情表
    /// </summary>
    public class SL_WorkDetail
    {
        private Guid _id;
        /// <summary>
        /// 主键ID
        /// </summary>
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// OrderID links a detail to its order by key; as a non-nullable Guid it reads Guid.Empty
        /// until set.
        /// </summary>
        private Guid _orderid;
        /// <summary>
        /// 工单ID
        /// </summary>
        public Guid OrderID
        {
            get { return _orderid; }
            set { _orderid = value; }
        }
        /// <summary>
        /// State is an int here, unlike the string State on SL_V_WorkOrder.
        /// </summary>
        private int _state;
        /// <summary>
        /// 工单状态
        /// </summary>
        public int State
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// AllotUserID and HandleUserID are not nullable, so a detail always carries a Guid for
        /// both, which is Guid.Empty when nobody is assigned.
        /// </summary>
        private Guid _allotuserid;
        /// <summary>
        /// 派发用户
        /// </summary>
        public Guid AllotUserID
        {
            get { return _allotuserid; }
            set { _allotuserid = value; }
        }
        private Guid _handleuserid;
        /// <summary>
        /// 处理用户
        /// </summary>
        public Guid HandleUserID
        {
            get { return _handleuserid; }
            set { _handleuserid = value; }
        }
        /// <summary>
        /// HandleTime is nullable, so null means the entry has no handling time yet; the user keys
        /// above cannot express absence the same way.
        /// </summary>
        private DateTime? _handletime;
        /// <summary>
        /// 处理时间
        /// </summary>
        public DateTime? HandleTime
        {
            get { return _handletime; }
            set { _handletime = value; }
        }
        private string _handlenote;
        /// <summary>
        /// 备注信息
        /// </summary>
        public string HandleNote
        {
            get { return _handlenote; }
            set { _handlenote = value; }
        }
        /// <summary>
        /// 工单关闭理由
        /// </summary>
        private string _reason;

        public string Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }
    }
    /// <summary>
    /// 扩展工单详情类
    /// </summary>
    public class SL_WorkDetailEx : SL_WorkDetail
    {
        /// <summary>
        /// A new instance reads false until the caller sets it.
        /// </summary>
        private bool _IsChangeWork;
        /// <summary>
        /// 是否调转工单
        /// </summary>
        public bool IsChangeWork
        {
            get { return _IsChangeWork; }
            set { _IsChangeWork = value; }
        }
    }
    /// <summary>
    /// 工单审核的类
    /// </summary>
    public class WorkOrderCheck
    {
        private Guid _OrderID;

        public Guid OrderID
        {
            get { return _OrderID; }
            set { _OrderID = value; }
        }

        private Guid _CheckUserID;

        public Guid CheckUserID
        {
            get { return _CheckUserID; }
            set { _CheckUserID = value; }
        }
    }
    /// <summary>
    /// 批量工单派发
    /// </summary>
    public class WorkOrderDistribute
    {
        /// <summary>
        /// Both lists are created when the object is constructed, so a new instance starts with two
        /// empty lists rather than null; a setter can still replace a list with any value,
        /// including null.
        /// </summary>
        private List<SL_WorkDetailEx> _DetailList = new List<SL_WorkDetailEx>();
        /// <summary>
        /// 派发列表
        /// </summary>
        public List<SL_WorkDetailEx> DetailList
        {
            get { return _DetailList; }
            set { _DetailList = value; }
        }
        private List<WorkOrderCheck> _CheckList = new List<WorkOrderCheck>();
        /// <summary>
        /// 审核列表
        /// </summary>
        public List<WorkOrderCheck> CheckList
        {
            get { return _CheckList; }
            set { _CheckList = value; }
        }
    }

    /// <summary>
    /// 工作详情扩展类
    /// </summary>
    public class SL_WorkHandleDetail : SL_WorkDetail
    {
        /// <summary>
        /// The names sit beside the inherited user keys, and nothing here keeps each name matched
        /// to its key.
        /// </summary>
        private string _AllotUserName;
        /// <summary>
        /// 派发者
        /// </summary>
        public string AllotUserName
        {
            get { return _AllotUserName; }
            set { _AllotUserName = value; }
        }
        private string _HandleUserName;
        /// <summary>
        /// 执行者
        /// </summary>
        public string HandleUserName
        {
            get { return _HandleUserName; }
            set { _HandleUserName = value; }
        }
        /// <summary>
        /// StateName is a text form beside the inherited int State, and the two are set
        /// independently.
        /// </summary>
        private string _StateName;
        /// <summary>
        /// 状态描述
        /// </summary>
        public string StateName
        {
            get { return _StateName; }
            set { _StateName = value; }
        }
    }
    /// <summary>
    /// 逻辑设备
    /// </summary>
    public class SL_WorkLogicEquipment
    {
        private Guid _LogicEquipID;
        public Guid LogicEquipID
        {
            get { return _LogicEquipID; }
            set { _LogicEquipID = value; }
        }

        private string _LogicName;
        public string LogicName
        {
            get { return _LogicName; }
            set { _LogicName = value; }
        }

        private string _EquipCode;
        public string EquipCode
        {
            get { return _EquipCode; }
            set { _EquipCode = value; }
        }

        /// <summary>
        /// EquipType is text while EquipTypeID below is the Guid key; both are present and set
        /// separately.
        /// </summary>
        private string _EquipType;
        public string EquipType
        {
            get { return _EquipType; }
            set { _EquipType = value; }
        }

        private string _InstallSite;
        public string InstallSite
        {
            get { return _InstallSite; }
            set { _InstallSite = value; }
        }
        private Guid _EquipTypeID;
        public Guid EquipTypeID
        {
            get { return _EquipTypeID; }
            set { _EquipTypeID = value; }
        }
    }

    /// <summary>
    /// 逻辑设备信息
    /// </summary>
    public class LogicEquipmentInfo
    {
        /// <summary>
        /// Carries the same key, name, code and type key as SL_WorkLogicEquipment, without the type
        /// text or the install site.
        /// </summary>
        private Guid _LogicEquipID;
        public Guid LogicEquipID
        {
            get { return _LogicEquipID; }
            set { _LogicEquipID = value; }
        }

        private string _LogicName;
        public string LogicName
        {
            get { return _LogicName; }
            set { _LogicName = value; }
        }

        private string _EquipCode;
        public string EquipCode
        {
            get { return _EquipCode; }
            set { _EquipCode = value; }
        }
        private Guid _EquipTypeID;
        public Guid EquipTypeID
        {
            get { return _EquipTypeID; }
            set { _EquipTypeID = value; }
        }
    }
}
