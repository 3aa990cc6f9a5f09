/*
 * Holds one work order as shown when orders are viewed. It covers identity and number, the logic
 * name it belongs to, type and state, the maintenance quality-check flag and result, menu and city
 * names, the pre-repair photo, the fault description and the creation time. Every property just
 * stores and returns its private field; no value is checked or derived.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 用于查看工单
    /// </summary>
    public class MainWorkOrderInfo
    {
        private Guid _OrderID;
        /// <summary>
        /// 工单ID
        /// </summary>
        public Guid OrderID
        {
            get { return _OrderID; }
            set { _OrderID = value; }
        }
        /// <summary>
        /// LogicEquipID is a non-nullable Guid, so it always carries a value. QueryMainWorkOrder
        /// holds the same ID as Guid? and may leave it null.
        /// </summary>
        private Guid _LogicEquipID;
        /// <summary>
        /// 逻辑名ID，即运维项目ID
        /// </summary>
        public Guid LogicEquipID
        {
            get { return _LogicEquipID; }
            set { _LogicEquipID = value; }
        }

        private string _LogicName;
        /// <summary>
        /// 逻辑名，即运维项目名
        /// </summary>
        public string LogicName
        {
            get { return _LogicName; }
            set { _LogicName = value; }
        }
        private string _OrderNumber;
        /// <summary>
        /// 工单号
        /// </summary>
        public string OrderNumber
        {
            get { return _OrderNumber; }
            set { _OrderNumber = value; }
        }
        private string _OrderName;
        /// <summary>
        /// 工单名
        /// </summary>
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
        /// The order type is kept as a string here, while MaintenanceQuery and QueryMainWorkOrder
        /// hold it as an int. Comparing against a query's value needs a conversion, for example int
        /// 2 against the string "2".
        /// </summary>
        public string OrderTypeID
        {
            get { return _OrderTypeID; }
            set { _OrderTypeID = value; }
        }
        /// <summary>
        /// State is a string in this class but an int in WorkOrderInfo and DetailOrderInfo, so the
        /// two cannot be exchanged without parsing.
        /// </summary>
        private string _State;
        /// <summary>
        /// 工单状态
        /// </summary>
        public string State
        {
            get { return _State; }
            set { _State = value; }
        }
        /// <summary>
        /// 保养工单是否质检checktypeid=2
        /// </summary>
        private bool _IsCheck;
        /// <summary>
        /// IsCheck is false when never assigned, which cannot be told apart from an order
        /// explicitly marked as not checked.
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
        /// <summary>
        /// CheckResult is nullable, so besides the two documented results it can hold null, a third
        /// state a plain int could not express.
        /// </summary>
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
        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime _CreateTime;
        /// <summary>
        /// CreateTime is a non-nullable DateTime, so an instance whose creation time is never set
        /// reports DateTime.MinValue.
        /// </summary>
        public DateTime CreateTime
        {
            get { return _CreateTime; }
            set { _CreateTime = value; }
        }  
    }
}
