/*
 * Holds the filters for querying maintenance orders for quality checks. The handling user and
 * project name are text, and the checking user is given by ID.
 */
using System; 
namespace LanveNo.Model
{ 
	/// <summary>
	/// 保养工单质检暨查询条件
	/// </summary>
	public class WorkOrderCheckQuery
    {
        private string _HandleUser;        
        /// <summary>
        /// 工单执行人
        /// </summary>
        public string HandleUser
        {
            get { return _HandleUser; }
            set { _HandleUser = value; }
        }

        private string _ProcjectName;
        /// <summary>
        /// 项目名
        /// </summary>
        public string ProcjectName
        {
            get { return _ProcjectName; }
            set { _ProcjectName = value; }
        }

        /// <summary>
        /// CheckUserID is a single nullable Guid, while WorkOrderInfo keeps its assigned checkers
        /// together in one string, CheckUserIDs, so the two are not directly comparable.
        /// </summary>
        private Guid? _CheckUserID;
        /// <summary>
        /// 质检人员ID
        /// </summary>
        public Guid? CheckUserID
        {
            get { return _CheckUserID; }
            set { _CheckUserID = value; }
        }
    }  
}
