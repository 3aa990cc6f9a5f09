/*
 * Holds a count of quality-check work orders together with the project identifier it belongs to.
 * Both values are plain get/set properties with no validation.
 */
namespace LanveNo.Model
{
    /// <summary>
    /// 质检工单
    /// </summary>
    public class CheckWorkOrder
    {
        /// <summary>
        /// ProjectID
        /// </summary>
        private string _ProjectID;
        public string ProjectID
        {
            get { return _ProjectID; }
            set { _ProjectID = value; }
        }

        /// <summary>
        /// 工单个数
        /// </summary>
        private int _Count;
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }
	}  
}
