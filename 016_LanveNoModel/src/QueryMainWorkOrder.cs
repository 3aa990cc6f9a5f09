/*
 * Holds the filters for a work order query: state, project name, time window, logic equipment ID
 * and order type. Every filter except the project name is nullable, so a caller can leave any of
 * them unset, distinct from 0 or a real date.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 工单查询条件实体
    /// </summary>
    public class QueryMainWorkOrder
    {
        private int? _State;
        /// 工单状态
        public int? State
        {
            get { return _State; }
            set { _State = value; }
        }
        private string _ProcjectName;
        /// 项目名
        public string ProcjectName
        {
            get { return _ProcjectName; }
            set { _ProcjectName = value; }
        }
        /// <summary>
        /// StartTime and EndTime are independent, and nothing here checks that the start comes
        /// before the end.
        /// </summary>
        private DateTime? _StartTime;
        /// 开始时间
        public DateTime? StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        private DateTime? _EndTime;
        /// 结束时间
        public DateTime? EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
        /// 逻辑名ID，即运维项目ID
        private Guid? _LogicEquipID;
        public Guid? LogicEquipID
        {
            get { return _LogicEquipID; }
            set { _LogicEquipID = value; }
        }
        /// 工单类型，1维修，2保养
        private int? _OrderTypeID;
        /// <summary>
        /// The order type is an int? here, whereas MainWorkOrderInfo and WorkOrderInfo hold it as a
        /// string.
        /// </summary>
        public int? OrderTypeID
        {
            get { return _OrderTypeID; }
            set { _OrderTypeID = value; }
        }
    }
}
