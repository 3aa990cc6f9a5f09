/*
 * Serializable record of an incident under a project: its Guid ID and ProjectID, a state code,
 * when it happened, its type, scope, description and cause, who handled it and when, and who
 * entered it and when. Among the value-type members only HandleTime is nullable, so an unset
 * handler reads Guid.Empty and an unset CreateTime reads DateTime.MinValue.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// Emergency 实体类
    /// </summary>
    [Serializable]
    public class Emergency
    {
        private Guid _id;
        private Guid _projectid;
        /// <summary>
        /// Starts at 0, the first state in the State doc, so a new incident begins in that state.
        /// </summary>
        private int _state = 0;
        private DateTime _occurrencetime;
        /// <summary>
        /// No initializer, so it starts at 0; the meanings of the type numbers are not defined in
        /// this class.
        /// </summary>
        private int _emergencytype;
        private string _influencerange;
        private string _description;
        private string _reason;
        /// <summary>
        /// Non-nullable, so an incident that has not been handled still reads Guid.Empty here,
        /// while HandleTime reads null.
        /// </summary>
        private Guid _handleuserid;
        private DateTime? _handletime;
        /// <summary>
        /// Unlike several other classes here, CreateTime has no DateTime.Now initializer and must
        /// be set by the caller.
        /// </summary>
        private DateTime _createtime;
        private Guid _createuserid;

        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public Guid ProjectID
        {
            get { return _projectid; }
            set { _projectid = value; }
        }

        /// <summary>
        /// 状态(0-进行中,1-已处理)
        /// </summary>
        public int State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// 突发时间
        /// </summary>
        public DateTime OccurrenceTime
        {
            get { return _occurrencetime; }
            set { _occurrencetime = value; }
        }

        /// <summary>
        /// 突发事件类型
        /// </summary>
        public int EmergencyType
        {
            get { return _emergencytype; }
            set { _emergencytype = value; }
        }

        /// <summary>
        /// 影响范围
        /// </summary>
        public string InfluenceRange
        {
            get { return _influencerange; }
            set { _influencerange = value; }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// 原因
        /// </summary>
        public string Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        /// <summary>
        /// 处理者
        /// </summary>
        public Guid HandleUserID
        {
            get { return _handleuserid; }
            set { _handleuserid = value; }
        }

        /// <summary>
        /// 处理时间
        /// </summary>
        public DateTime? HandleTime
        {
            get { return _handletime; }
            set { _handletime = value; }
        }

        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }

        /// <summary>
        /// 录入者
        /// </summary>
        public Guid CreateUserID
        {
            get { return _createuserid; }
            set { _createuserid = value; }
        }

    }
}
