/*
 * Pairs a work order state code with its display name. The code is kept as a string, like
 * MainWorkOrderInfo.State, rather than the int used in WorkOrderInfo.
 */
namespace LanveNo.Model
{ 
	/// <summary>
	/// 工单状态表
	/// </summary>
	public class WorkOrderState
    {
        private string _State;
        /// <summary>
        /// 工单状态
        /// </summary>
        public string State
        {
            get { return _State; }
            set { _State = value; }
        }
        private string _StateName;
        /// <summary>
        /// 工单状态名称
        /// </summary>
        public string StateName
        {
            get { return _StateName; }
            set { _StateName = value; }
        }        
	}  
}
