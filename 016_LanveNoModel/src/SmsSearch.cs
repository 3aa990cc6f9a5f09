/*
 * Holds filter and paging inputs for searching received SMS records: a phone number, content text
 * and a time window. StartTime and EndTime are not nullable, so an unset window reads
 * DateTime.MinValue for both ends.
 */
using System;


namespace LanveNo.Model
{
    /// <summary>
    /// 短信接收数据查询
    /// </summary>
    public class SmsSearch
    {
        /// <summary>
        /// When not set this reads 0, which is below the stated first page of 1.
        /// </summary>
        private int _pageindex;
        /// <summary>
        /// 分页查询启始下标(从1开始)
        /// </summary>
        public int PageIndex
        {
            get { return _pageindex; }
            set { _pageindex = value; }
        }
        private int _pagesize;
        /// <summary>
        /// 页面大小
        /// </summary>
        public int PageSize
        {
            get { return _pagesize; }
            set { _pagesize = value; }
        }
        private string _receiveno;
        /// <summary>
        /// 发送短信的手机号
        /// </summary>
        public string ReceiveNo
        {
            get { return _receiveno; }
            set { _receiveno = value; }
        }
        /// <summary>
        /// The content filter is plain text, and this class does not define how it is matched.
        /// </summary>
        private string _smscontent;
        /// <summary>
        /// 发送的短信
        /// </summary>
        public string SMSContent
        {
            get { return _smscontent; }
            set { _smscontent = value; }
        }
        /// <summary>
        /// Nothing here checks that StartTime is not after EndTime.
        /// </summary>
        private DateTime _starttime;
        /// <summary>
        /// 搜索短信时间（起始）
        /// </summary>
        public DateTime StartTime
        {
            get { return _starttime; }
            set { _starttime = value; }
        }
        private DateTime _endtime;
        /// <summary>
        /// 搜索短信时间（终止）
        /// </summary>
        public DateTime EndTime
        {
            get { return _endtime; }
            set { _endtime = value; }
        }
    }
}
