/*
 * Carries a repair request as it is submitted: the equipment, an optional fault type, the fault
 * photo, a description and the creating user. Each of these five properties also appears on
 * SL_WorkOrder with the same name and type. The class has no logic of its own.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 报修申请
    /// </summary>
    public class ApplyWorkOrder
    {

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
        /// This is nullable, so a request may name no fault type, while the equipment and creator
        /// Guids always hold a value.
        /// </summary>
        private Guid? _faulttypeid;
        /// <summary>
        /// 故障类型
        /// </summary>
        public Guid? FaultTypeID
        {
            get { return _faulttypeid; }
            set { _faulttypeid = value; }
        }

        /// <summary>
        /// The photo is a string, and whatever form the caller gives is kept as it is.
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

        private string _faultdesc;
        /// <summary>
        /// 故障情况描述
        /// </summary>
        public string FaultDesc
        {
            get { return _faultdesc; }
            set { _faultdesc = value; }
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

    }
}
