using System;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 报表参数对象.
    /// </summary>
    public class CommunicationReportInfo
    {
        #region 成员变量

        /// <summary>
        /// 日期
        /// </summary>
        private DateTime m_SelectedDate;

        #endregion

        #region 属性

        /// <summary>
        /// 日期
        /// </summary>
        public DateTime SelectedDate { get => m_SelectedDate; set => m_SelectedDate = value; }

        #endregion
    }
}
