/*
 * Holds the conditions for querying work orders by state: the handling user, an optional project
 * ID, and optional planned start and end times.
 */
using System; 

namespace LanveNo.Model
{ 
	/// <summary>
	/// 用于查询工单-条件查询状态
	/// </summary>
	public class WorkOrderQueryInfo
    {
        /// <summary>
        /// HandleUserID is a non-nullable Guid and always holds a value, whereas the project ID and
        /// both times can be left null.
        /// </summary>
        private Guid _HandleUserID;
        /// <summary>
        /// 执行人ID
        /// </summary>
        public Guid HandleUserID
        {
            get { return _HandleUserID; }
            set { _HandleUserID = value; }
        }
        /// <summary>
        /// 项目名ID
        /// </summary>
        private Guid? _ProjectID;
        public Guid? ProjectID
        {
            get { return _ProjectID; }
            set { _ProjectID = value; }
        }
        /// <summary>
        /// 计划工单开始时间
        /// </summary>
        private DateTime? _StartTime;
        /// <summary>
        /// No check ties StartTime to EndTime, so either bound may be given alone or in any order.
        /// </summary>
        public DateTime? StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        /// <summary>
        /// 计划工单结束时间
        /// </summary>
        private DateTime? _EndTime;
        public DateTime? EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
    }  
}
