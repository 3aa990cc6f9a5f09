/*
 * Carries the two filter values for a maintenance query: the project ID and the order type. Both
 * are non-nullable, so each always holds a value, and an unset type reads as 0.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 维保查询条件实体
    /// </summary>
    public class MaintenanceQuery
    {
        private Guid _LogicEquipID;
        /// <summary>
        /// 运维项目ID
        /// </summary>
        public Guid LogicEquipID
        {
            get { return _LogicEquipID; }
            set { _LogicEquipID = value; }
        }

        private int _OrderTypeID;
        /// <summary>
        /// 工单类型，1维修，2保养
        /// </summary>
        public int OrderTypeID
        {
            get { return _OrderTypeID; }
            set { _OrderTypeID = value; }
        }
    }
}
