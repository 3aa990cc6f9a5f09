/*
 * Extends OperateOrderInfo with the ID of the user who allots the order, and inherits the order,
 * handler, note and reason fields.
 */
using System; 

namespace LanveNo.Model
{ 
	/// <summary>
	/// 用于执行工单,扩展
	/// </summary>
	public class OperateOrderInfoEx  : OperateOrderInfo
	{
        private Guid _AllotUserID;
        /// <summary>
        /// 分配人ID
        /// </summary>
        public Guid AllotUserID
        {
            get { return _AllotUserID; }
            set { _AllotUserID = value; }
        }
	}  
}
