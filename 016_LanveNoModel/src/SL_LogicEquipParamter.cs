/*
 * Carries one named parameter of a logic equipment record: its own ID, the LogicEquipID it belongs
 * to, a name, a string value, a unit, a remark and an integer type. Sl_EquipmentOper groups a list
 * of these with one SL_LogicEquipment. Nothing in either class checks that a parameter's
 * LogicEquipID matches the equipment it is grouped with.
 */
using System;

namespace LanveNo.Model
{
    public class SL_LogicEquipParamter
    {
         private Guid _id;
        /// <summary>
        /// ID列的属性
        /// </summary>
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }
        private Guid _logicequipid;
        /// <summary>
        /// LogicEquipID列的属性
        /// </summary>
        public Guid LogicEquipID
        {
            get { return _logicequipid; }
            set { _logicequipid = value; }
        }
        private string _paramtername;
        /// <summary>
        /// ParamterName列的属性
        /// </summary>
        public string ParamterName
        {
            get { return _paramtername; }
            set { _paramtername = value; }
        }
        /// <summary>
        /// The value is kept as a string whatever ParamterType holds, so any numeric use means the
        /// caller has to parse it.
        /// </summary>
        private string _paramtervalue;
        /// <summary>
        /// ParamterValue列的属性
        /// </summary>
        public string ParamterValue
        {
            get { return _paramtervalue; }
            set { _paramtervalue = value; }
        }
        private string _unit;
        /// <summary>
        /// Unit列的属性
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        private string _remark;
        /// <summary>
        /// Remark列的属性
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// A plain int that reads 0 until set. No range is checked, and the meaning of each number
        /// is not defined in this class.
        /// </summary>
        private int _paramtertype;
        /// <summary>
        /// ParamterType列的属性
        /// </summary>
        public int ParamterType
        {
            get { return _paramtertype; }
            set { _paramtertype = value; }
        }

    }
}
