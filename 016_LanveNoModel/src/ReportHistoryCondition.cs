/*
 * Carries the filter for looking up report history: a start date, an end date and a menu Guid. All
 * three are value types, so unset members read as DateTime.MinValue and Guid.Empty, and nothing
 * here checks that the start comes before the end.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 查询报告历史记录实体
    /// 
    public class ReportHistoryCondition
    {
        private DateTime _startdate;
        ///<summary>
        ///开始时间
        ///</summary>
        public DateTime StartDate
        {
            get { return _startdate; }
            set { _startdate = value; }
        }
        private DateTime _enddate;
        ///<summary>
        ///结束时间
        ///</summary>
        public DateTime EndDate
        {
            get { return _enddate; }
            set { _enddate = value; }
        }
        private Guid _menuid;
        ///<summary>
        ///报告ID
        ///</summary>
        public Guid MenuID
        {
            get { return _menuid; }
            set { _menuid = value; }
        }
    }
}
