/*
 * Carries what is needed to act on a work order: which order it is, who handles it, the handling
 * note and a reason. OperateOrderInfoEx derives from this class, so code that accepts this type
 * can also receive the extended one with its extra allotting-user ID.
 */
using System; 

namespace LanveNo.Model
{ 
	/// <summary>
	/// 用于执行工单
	/// </summary>
	public class OperateOrderInfo
    {
        private Guid _OrderID;
        /// <summary>
        /// 工单ID
        /// </summary>
        public Guid OrderID
        {
            get { return _OrderID; }
            set { _OrderID = value; }
        }
        private Guid _HandleUserID;
        /// <summary>
        /// 执行人ID
        /// </summary>
        public Guid HandleUserID
        {
            get { return _HandleUserID; }
            set { _HandleUserID = value; }
        }
        private string _HandleNote;
        /// <summary>
        /// 处理过程,签收暨开始
        /// </summary>
        public string HandleNote
        {
            get { return _HandleNote; }
            set { _HandleNote = value; }
        }
        /// <summary>
        /// Reason is independent of HandleNote and may be left null while the note is set, or the
        /// other way round.
        /// </summary>
        private string _Reason;
        /// <summary>
        /// 原因
        /// </summary>
        public string Reason
        {
            get { return _Reason; }
            set { _Reason = value; }
        }
	}  
}
