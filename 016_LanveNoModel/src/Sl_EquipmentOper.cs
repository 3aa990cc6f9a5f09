/*
 * Bundles one SL_LogicEquipment with a list of SL_LogicEquipParamter entries, so they can be
 * passed around as one object.
 */
using System.Collections.Generic;

namespace LanveNo.Model
{
    public class Sl_EquipmentOper
    {
        private SL_LogicEquipment _LogicEquipment;
        /// <summary>
        /// 逻辑设备
        /// </summary>
        public SL_LogicEquipment LogicEquipment
        {
            get { return _LogicEquipment; }
            set { _LogicEquipment = value; }
        }

        /// <summary>
        /// The list starts as null, not empty, so a caller must assign a list before adding to it.
        /// </summary>
        private List<SL_LogicEquipParamter> _LogicEquipParamters;

        public List<SL_LogicEquipParamter> LogicEquipParamters
        {
            get { return _LogicEquipParamters; }
            set { _LogicEquipParamters = value; }
        }
    }
}
