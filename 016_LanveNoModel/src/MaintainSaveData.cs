/*
 * Bundles one maintenance schedule with its list of checked project rows. Project starts as an
 * empty list, so items can be added at once, while Maintain starts as null. The setter can replace
 * the list, including with null.
 */
using System.Collections.Generic;
namespace LanveNo.Model
{
    /// <summary>
    /// 保养保存数据实体类    
    /// </summary>    
    public class MaintainSaveData
    {
        private MaintainSchedule _Maintain;
        public MaintainSchedule Maintain
        {
            get { return _Maintain; }
            set { _Maintain = value; }
        }
        private List<MaintainProjectCheck> _Project = new List<MaintainProjectCheck>();
        /// <summary>
        /// 保养工程
        /// </summary>
        public List<MaintainProjectCheck> Project
        {
            get { return _Project; }
            set { _Project = value; }
        }
    }
}
