/*
 * Carries a repair work order through its life. It holds the order's number, name, type and state;
 * the equipment and an optional schedule link; fault and maintenance classifications; fault and
 * repair descriptions and photos; effort figures; repair and acceptance flags; review results with
 * lists of review entries to keep or delete; follow-up visit details; and audit fields. Each
 * property only reads and writes its own backing field. Most classification IDs are nullable
 * Guids, but OrderTypeID and State are strings. CreateTime takes the local clock when the object
 * is constructed.
 */
using System;
using System.Collections.Generic;

namespace LanveNo.Model
{
	/// <summary>
	/// 报修任务单
	/// </summary>
	public class SL_WorkOrder
	{



		/// <summary>
		/// The ID is a Guid value type, so it is never null, and nothing here generates a new one.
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
       
		private string _ordernumber;
		/// <summary>
		/// 工单编号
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
		/// The type and state are free strings, not Guids or enums, and no set of allowed values is
		/// enforced here.
		/// </summary>
		private string _ordertypeid;
		/// <summary>
		/// 工单类型ID
		/// </summary>
		public string OrderTypeID
		{
			get { return _ordertypeid; }
			set { _ordertypeid = value; }
		}

		private string _state;
		/// <summary>
		/// 状态
		/// </summary>
		public string State
		{
			get { return _state; }
			set { _state = value; }
		}


		private Guid _logicequipid;
		/// <summary>
		/// 设备ID
		/// </summary>
		public Guid LogicEquipID
		{
			get { return _logicequipid; }
			set { _logicequipid = value; }
		}

        /// <summary>
        /// 调度单ID
        /// </summary>
        private Guid? _ScheduleID;
        /// <summary>
        /// This is nullable, so an order can exist with no schedule link.
        /// </summary>
        public Guid? ScheduleID
        {
            get { return _ScheduleID; }
            set { _ScheduleID = value; }
        }

		/// <summary>
		/// The severity, urgency, fault, maintenance type and maintenance level IDs are all
		/// nullable, so any of them may be left unset.
		/// </summary>
		private Guid? _seriouslevelid;
		/// <summary>
		/// 严重程度ID
		/// </summary>
		public Guid? SeriousLevelID
		{
			get { return _seriouslevelid; }
			set { _seriouslevelid = value; }
		}

		private Guid? _emergencytypeid;
		/// <summary>
		/// 紧急程度ID
		/// </summary>
		public Guid? EmergencyTypeID
		{
			get { return _emergencytypeid; }
			set { _emergencytypeid = value; }
		}

		private Guid? _faulttypeid;
		/// <summary>
		/// 故障类型
		/// </summary>
		public Guid? FaultTypeID
		{
			get { return _faulttypeid; }
			set { _faulttypeid = value; }
		}

		private Guid? _maintaintypeid;
		/// <summary>
		/// 维修类型
		/// </summary>
		public Guid? MaintainTypeID
		{
			get { return _maintaintypeid; }
			set { _maintaintypeid = value; }
		}

		private Guid? _maintainlevelid;
		/// <summary>
		/// 维修等级
		/// </summary>
		public Guid? MaintainLevelID
		{
			get { return _maintainlevelid; }
			set { _maintainlevelid = value; }
		}

		/// <summary>
		/// This is nullable, so an order may carry no expected completion time.
		/// </summary>
		private DateTime? _repair;
		/// <summary>
		/// 期望完成时间
		/// </summary>
		public DateTime? Repair
		{
			get { return _repair; }
			set { _repair = value; }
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
		/// Photos are strings, and whatever form the caller supplies is kept as it is.
		/// </summary>
		private string _norepairphoto;
		/// <summary>
		/// 故障详图
		/// </summary>
		public string NoRepairPhoto
		{
			get { return _norepairphoto; }
			set { _norepairphoto = value; }
		}

		private string _repairphoto;
		/// <summary>
		/// 维修详图
		/// </summary>
		public string RepairPhoto
		{
			get { return _repairphoto; }
			set { _repairphoto = value; }
		}

		private string _faultdesc;
		/// <summary>
		/// 故障情况描述
		/// </summary>
		public string FaultDesc
		{
			get { return _faultdesc; }
			set { _faultdesc = value; }
		}

		private string _repairdesc;
		/// <summary>
		/// 维修情况描述
		/// </summary>
		public string RepairDesc
		{
			get { return _repairdesc; }
			set { _repairdesc = value; }
		}

		private string _solutiondesc;
		/// <summary>
		/// 解决方案描述
		/// </summary>
		public string SolutionDesc
		{
			get { return _solutiondesc; }
			set { _solutiondesc = value; }
		}

		/// <summary>
		/// The material count and the planned and actual hours are nullable ints, so "unknown"
		/// stays distinct from 0, and only whole units fit.
		/// </summary>
		private int? _materialnum;
		/// <summary>
		/// 耗材数量
		/// </summary>
		public int? MaterialNum
		{
			get { return _materialnum; }
			set { _materialnum = value; }
		}

		private int? _planrepairtime;
		/// <summary>
		/// 预计维修工时
		/// </summary>
		public int? PlanRepairTime
		{
			get { return _planrepairtime; }
			set { _planrepairtime = value; }
		}

		private int? _repairtime;
		/// <summary>
		/// 实际维修工时
		/// </summary>
		public int? RepairTime
		{
			get { return _repairtime; }
			set { _repairtime = value; }
		}

		/// <summary>
		/// A bool defaults to false, so a new order reads as not repaired and, below, not accepted,
		/// until set.
		/// </summary>
		private bool _isrepair;
		/// <summary>
		/// 是否修复
		/// </summary>
		public bool IsRepair
		{
			get { return _isrepair; }
			set { _isrepair = value; }
		}

		private bool _ischeck;
		/// <summary>
		/// 是否验收
		/// </summary>
		public bool IsCheck
		{
			get { return _ischeck; }
			set { _ischeck = value; }
		}

		private string _acceptance;
		/// <summary>
		/// 客户验收
		/// </summary>
		public string Acceptance
		{
			get { return _acceptance; }
			set { _acceptance = value; }
		}

		/// <summary>
		/// The review result is a nullable int code, and its values are not defined here.
		/// </summary>
		private int? _checkresult;
		/// <summary>
		/// 复核结果
		/// </summary>
		public int? CheckResult
		{
			get { return _checkresult; }
			set { _checkresult = value; }
		}



        /// <summary>
        /// 复核记录
        /// </summary>
        private List<WorkOrderCheck> _checklist;
        /// <summary>
        /// This has no initializer, so it is null until assigned. Code that reads it has to handle
        /// null and not just an empty list.
        /// </summary>
        public List<WorkOrderCheck> CheckList
        {
            get { return _checklist; }
            set { _checklist = value; }
        }


        /// <summary>
        /// 需要删除的复核记录
        /// </summary>
        private List<WorkOrderCheck> _deletechecklist;
        /// <summary>
        /// Entries to remove are carried apart from CheckList. This list is also null until
        /// assigned, and nothing here keeps the two lists disjoint.
        /// </summary>
        public List<WorkOrderCheck> DeleteCheckList
        {
            get { return _deletechecklist; }
            set { _deletechecklist = value; }
        }

		/// <summary>
		/// The visit type and visit result are nullable int codes. Visitor below is a string, not a
		/// user Guid like the audit fields.
		/// </summary>
		private int? _visittype;
		/// <summary>
		/// 回访类型
		/// </summary>
		public int? VisitType
		{
			get { return _visittype; }
			set { _visittype = value; }
		}

		private string _visitor;
		/// <summary>
		/// 回访人
		/// </summary>
		public string Visitor
		{
			get { return _visitor; }
			set { _visitor = value; }
		}

		private DateTime? _visitortime;
		/// <summary>
		/// 回访时间
		/// </summary>
		public DateTime? VisitorTime
		{
			get { return _visitortime; }
			set { _visitortime = value; }
		}

		private int? _visitresult;
		/// <summary>
		/// 回访结果
		/// </summary>
		public int? VisitResult
		{
			get { return _visitresult; }
			set { _visitresult = value; }
		}

		private string _visitremark;
		/// <summary>
		/// 回访备注
		/// </summary>
		public string VisitRemark
		{
			get { return _visitremark; }
			set { _visitremark = value; }
		}

		/// <summary>
		/// This is set from DateTime.Now, in local time, when the object is constructed, not when
		/// it is saved. Setting the property replaces that value.
		/// </summary>
		private DateTime _createtime = DateTime.Now;
		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime CreateTime
		{
			get { return _createtime; }
			set { _createtime = value; }
		}

		private Guid _createuserid;
		/// <summary>
		/// 创建人
		/// </summary>
		public Guid CreateUserID
		{
			get { return _createuserid; }
			set { _createuserid = value; }
		}

		/// <summary>
		/// The last update time is nullable, but the updater ID is a plain Guid. So an order that
		/// was never updated has a null time but still a non-null user Guid.
		/// </summary>
		private DateTime? _lastupdatetime;
		/// <summary>
		/// 最后更新时间
		/// </summary>
		public DateTime? LastUpdateTime
		{
			get { return _lastupdatetime; }
			set { _lastupdatetime = value; }
		}

		private Guid _lastupdateuserid;
		/// <summary>
		/// 最后更新人
		/// </summary>
		public Guid LastUpdateUserID
		{
			get { return _lastupdateuserid; }
			set { _lastupdateuserid = value; }
		}

        /// <summary>
        /// 工单来源类型：
        /// 空-需求工单
        /// 1-报警工单
        /// 2-告警工单
        /// </summary>
        private int? _ordersourcetype;
        /// <summary>
        /// Any int is accepted here; nothing limits it to the values listed above.
        /// </summary>
        public int? OrderSourceType
        {
            get { return _ordersourcetype; }
            set { _ordersourcetype = value; }
        }


        /// <summary>
        /// 报警记录
        /// </summary>
        private Guid? _alarmlogid;
        /// <summary>
        /// This is nullable, and nothing here ties whether it is present to OrderSourceType.
        /// </summary>
        public Guid? AlarmLogID
        {
            get { return _alarmlogid; }
            set { _alarmlogid = value; }
        }

    }


}
