/*
 * Holds filter and paging inputs for querying history duty records. The start and end times are
 * plain strings, so nothing here parses them or checks their order. PageIndex and PageSize read 0
 * until set.
 */
namespace LanveNo.Model
{
    /// <summary>
    /// 历史接班信息查询类
    /// </summary>
    public class SearchDuty
    {
        /// <summary>
        /// The key is a string, not a Guid, so any text is accepted.
        /// </summary>
        private string _ProjectAreaId;
        /// <summary>
        /// 项目负责人ID
        /// </summary>
        public string ProjectAreaId
        {
            get { return _ProjectAreaId; }
            set { _ProjectAreaId = value; }
        }

        private string _StartTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }

        private string _EndTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }

        /// <summary>
        /// 分页查询启始下标
        /// </summary>
        private int _pageindex;

        public int PageIndex
        {
            get { return _pageindex; }
            set { _pageindex = value; }
        }
        /// <summary>
        /// 页面大小
        /// </summary>
        private int _pagesize;

        public int PageSize
        {
            get { return _pagesize; }
            set { _pagesize = value; }
        }
    }
}
