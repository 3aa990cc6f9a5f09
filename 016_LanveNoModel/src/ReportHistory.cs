/*
 * Records one generated report instance: its name, the period it covers as text, a status flag, a
 * remark, the address to open it, the generation time, and the ID of the report definition it came
 * from. Flag and AddTimes are nullable, so a row can exist before a report has been generated.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 报告生成历史表
    /// 
    [Serializable]
    public class ReportHistory
    {
        private Guid _reporhistorytid;
        ///<summary>
        ///ID
        ///</summary>
        public Guid ReporHistorytID
        {
            get { return _reporhistorytid; }
            set { _reporhistorytid = value; }
        }
        private string _reportname;
        ///<summary>
        ///报告名称
        ///</summary>
        public string ReportName
        {
            get { return _reportname; }
            set { _reportname = value; }
        }
        /// <summary>
        /// Text, not a DateTime, so periods cannot be sorted or compared by time without parsing.
        /// </summary>
        private string _abouttimes;
        ///<summary>
        ///所属时间
        ///</summary>
        public string AboutTimes
        {
            get { return _abouttimes; }
            set { _abouttimes = value; }
        }
        /// <summary>
        /// The comment above lists codes 0, 1 and 2. Null is a further state they do not cover, and
        /// the setter accepts any int.
        /// </summary>
        private int? _flag;
        ///<summary>
        ///0：未生成，1：已生成，2：无权限
        ///</summary>
        public int? Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        private string _remark;
        ///<summary>
        ///备注
        ///</summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        private string _url;
        ///<summary>
        ///报告访问路径
        ///</summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        private DateTime? _addtimes;
        ///<summary>
        ///生成时间
        ///</summary>
        public DateTime? AddTimes
        {
            get { return _addtimes; }
            set { _addtimes = value; }
        }
        private Guid _reportid;
        ///<summary>
        ///报告ID
        ///</summary>
        public Guid ReportID
        {
            get { return _reportid; }
            set { _reportid = value; }
        }

    }
}
