/*
 * Collects the criteria for searching published notices: screen name and content text, a
 * publish-time range, and a page index and page size. All properties are plain storage, and
 * nothing checks the order of the range or the paging values.
 */
namespace LanveNo.Model
{
	/// <summary>
	/// 发布信息的查询实体类。
	/// </summary>
	public class InformationSearch
	{
        public InformationSearch()
		{}
        #region Model
        private string _ScreenName;
        /// <summary>
        /// 屏幕名称。
        /// </summary>
        public string ScreenName
        {
            set { _ScreenName = value; }
            get { return _ScreenName; }
        }
        private string _PublishingContent;
        /// <summary>
        /// 发布内容名称。
        /// </summary>
        public string PublishingContent
        {
            set { _PublishingContent = value; }
            get { return _PublishingContent; }
        }
        /// <summary>
        /// Both time bounds are non-nullable DateTime, so an unset bound reads as
        /// DateTime.MinValue, and there is no null to mark a bound as absent.
        /// </summary>
        private System.DateTime _PublishingTimeStar;
        /// <summary>
        /// 发布开始时间。
        /// </summary>
        public System.DateTime PublishingTimeStar
        {
            set { _PublishingTimeStar = value; }
            get { return _PublishingTimeStar; }
        }
        private System.DateTime _PublishingTimeEnd;
        /// <summary>
        /// 发布结束时间。
        /// </summary>
        public System.DateTime PublishingTimeEnd
        {
            set { _PublishingTimeEnd = value; }
            get { return _PublishingTimeEnd; }
        }

        /// <summary>
        /// PageIndex and PageSize both start at 0. Nothing here fixes whether the index counts from
        /// 0 or 1, and a PageSize of 0 or below is accepted.
        /// </summary>
        private int _PageIndex;
        /// <summary>
        /// 当前页索引
        /// </summary>
        public int PageIndex
        {
            set { _PageIndex = value; }
            get { return _PageIndex; }
        }

        private int _PageSize;
        /// <summary>
        /// 每页记录数
        /// </summary>
        public int PageSize
        {
            set { _PageSize = value; }
            get { return _PageSize; }
        }
        #endregion Model
	}
}
