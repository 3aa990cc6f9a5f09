/*
 * Holds filter and paging inputs for searching system logs. Every member is non-nullable, so an
 * unset filter reads Guid.Empty, 0 or DateTime.MinValue, and this class alone cannot tell a filter
 * left out from one set to those values.
 */
using System;


namespace LanveNo.Model
{
    /// <summary>
    /// 系统日志查询
    /// </summary>
    [Serializable]
    public class SysLogSearch
    {
        private Guid _userid;
        /// <summary>
        /// 编号
        /// </summary>
        public Guid UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }
        private int _opertype;
        /// <summary>
        /// 操作类别
        /// </summary>
        public int OperType
        {
            get { return _opertype; }
            set { _opertype = value; }
        }
        /// <summary>
        /// Nothing here checks that StarTime comes before EndTime.
        /// </summary>
        private DateTime _StarTime;
        /// <summary>
        /// 开始搜索时间
        /// </summary>
        public DateTime StarTime
        {
            get { return _StarTime; }
            set { _StarTime = value; }
        }
        private DateTime _EndTime;
        /// <summary>
        /// 结束搜索时间
        /// </summary>
        public DateTime EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
        /// <summary>
        /// 分页查询启始下标
        /// </summary>
        private int _pageindex;

        /// <summary>
        /// PageIndex and PageSize read 0 when not set, and no range is enforced.
        /// </summary>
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
