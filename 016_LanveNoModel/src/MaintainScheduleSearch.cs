/*
 * Gathers the criteria for searching maintenance schedules by name, schedule type and content
 * text; every property is plain storage.
 */
namespace LanveNo.Model
{
    /// <summary>
    /// 保养计划查询实体类    
    /// </summary>    
    public class MaintainScheduleSearch
    {
        #region Model
        private string _Schedulename;
        /// <summary>
        /// 保养计划的名称
        /// </summary>
        public string Schedulename
        {
            set { _Schedulename = value; }
            get { return _Schedulename; }
        }
        /// <summary>
        /// The schedule type is nullable here, unlike MaintainSchedule's int, so a search can leave
        /// it unset. Note that Schedulename and Scheduletype differ in letter case from
        /// MaintainSchedule's ScheduleName and ScheduleType.
        /// </summary>
        private int? _Scheduletype;
        /// <summary>
        /// 计划类型，0为保养计划
        /// </summary>
        public int? Scheduletype
        {
            set { _Scheduletype = value; }
            get { return _Scheduletype; }
        }
        private string _Content;
        /// <summary>
        /// 保养内容
        /// </summary>
        public string Content
        {
            set { _Content = value; }
            get { return _Content; }
        }
        #endregion Model
    }
}
