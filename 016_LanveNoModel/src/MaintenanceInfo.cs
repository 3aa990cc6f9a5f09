/*
 * Gathers the details of one maintenance work order. It covers the order ID and number, project
 * and logic names, install site, fault type name, photos before and after repair, fault
 * description, execution time, handler note, handling record and creation time. Apart from the
 * order ID, related entities are carried as text names rather than IDs. Each property is a direct
 * get/set over its own field, with no validation.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 维保详情
    /// </summary>
    public class MaintenanceInfo
    {
        private Guid _OrderID;
        /// <summary>
        /// 维保工单ID
        /// </summary>
        public Guid OrderID
        {
            get { return _OrderID; }
            set { _OrderID = value; }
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

        /// <summary>
        /// The property keeps the spelling ProcjectName, which QueryMainWorkOrder and
        /// WorkOrderCheckQuery share, so any mapping by property name must use this exact spelling.
        /// </summary>
        private string _ProcjectName;
        /// <summary>
        /// 项目名
        /// </summary>
        public string ProcjectName
        {
            get { return _ProcjectName; }
            set { _ProcjectName = value; }
        }

        private string _LogicName;
        /// <summary>
        /// 逻辑名
        /// </summary>
        public string LogicName
        {
            get { return _LogicName; }
            set { _LogicName = value; }
        }

        private string _InstallSite;
        /// <summary>
        /// 安装地点
        /// </summary>
        public string InstallSite
        {
            get { return _InstallSite; }
            set { _InstallSite = value; }
        }

        private string _FaultTypeName;
        /// <summary>
        /// 故障类型名
        /// </summary>
        public string FaultTypeName
        {
            get { return _FaultTypeName; }
            set { _FaultTypeName = value; }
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

        /// <summary>
        /// The before and after photos are two separate strings, so an order may carry one without
        /// the other; neither is checked for emptiness.
        /// </summary>
        private string _RepairPhoto;
        /// <summary>
        /// 维修后相片
        /// </summary>
        public string RepairPhoto
        {
            get { return _RepairPhoto; }
            set { _RepairPhoto = value; }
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
        /// HandleTime and CreateTime are non-nullable, so when unassigned they read
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _HandleTime;
        /// <summary>
        /// 执行时间
        /// </summary>
        public DateTime HandleTime
        {
            get { return _HandleTime; }
            set { _HandleTime = value; }
        }

        private string _HandleNote;
        /// <summary>
        /// 处理人附言
        /// </summary>
        public string HandleNote
        {
            get { return _HandleNote; }
            set { _HandleNote = value; }
        }

        /// <summary>
        /// Reason is kept separate from HandleNote, so the two texts are stored and read
        /// independently, and either may be null.
        /// </summary>
        private string _Reason;
        /// <summary>
        /// 处理记录
        /// </summary>
        public string Reason
        {
            get { return _Reason; }
            set { _Reason = value; }
        }

        private DateTime _CreateTime;
        /// <summary>
        /// 工单创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _CreateTime; }
            set { _CreateTime = value; }
        }
    }
}
