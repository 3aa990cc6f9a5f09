/*
 * Holds one evaluation of a work order. It has its own Guid, the Guid of the order it refers to,
 * the evaluating user, three optional int ratings (overall score, timeliness and completion), a
 * suggestion text and a creation time. The order Guid is the only tie to a work order; no
 * SL_WorkOrder object is referenced.
 */
using System;

namespace LanveNo.Model
{
	/// <summary>
	/// 报修任务单评价
	/// </summary>
    [Serializable]
	public class WorkOrderEvaluation
	{


        private Guid _evaluationid;
        /// <summary>
        /// 评价ID
        /// </summary>
        public Guid EvaluationID
        {
            get { return _evaluationid; }
            set { _evaluationid = value; }
        }

        /// <summary>
        /// This is a plain Guid, so it always has a value, and nothing here checks that it matches
        /// an existing order.
        /// </summary>
        private Guid _orderid;
        /// <summary>
        /// 工单ID
        /// </summary>
        public Guid OrderID
        {
            get { return _orderid; }
            set { _orderid = value; }
        }

        private Guid userId;
        /// <summary>
        /// 评价人ID
        /// </summary>
        public Guid UserID
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// The ratings are nullable ints, and no range is enforced, so any int or null can be
        /// stored.
        /// </summary>
        private int? _score;
        /// <summary>
        /// 评分
        /// </summary>
        public int? Score
        {
            get { return _score; }
            set { _score = value; }
        }

        private int? _timeliness;
        /// <summary>
        /// 及时性
        /// </summary>
        public int? Timeliness
        {
            get { return _timeliness; }
            set { _timeliness = value; }
        }

        private int? _completeeffect;
        /// <summary>
        /// 完成情况
        /// </summary>
        public int? CompleteEffect
        {
            get { return _completeeffect; }
            set { _completeeffect = value; }
        }

        private string _remark;
        /// <summary>
        /// 建议
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// This is set from System.DateTime.Now, in local time, when the object is constructed, not
        /// when it is saved. Setting the property replaces that value.
        /// </summary>
        private DateTime _createtime = System.DateTime.Now;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }

    }
}
