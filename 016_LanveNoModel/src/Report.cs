/*
 * Defines a report and the query conditions for electricity reports. Report bundles a code and
 * name, a parameter string, the SQL text for its data, the owning menu, the template file as bytes
 * and a logic equipment ID. Its Times setter is the only member with logic: it trims one trailing
 * comma. ElectricCondition carries an equipment ID as a string, a date range, report SQL, three
 * integer time points and a Times string, all stored as given.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 报表类
    /// 
    [Serializable]
    public class Report
    {
        private Guid _reportid;
        ///<summary>
        ///报告ID
        ///</summary>
        public Guid ReportID
        {
            get { return _reportid; }
            set { _reportid = value; }
        }
        private string _reportcode;
        ///<summary>
        ///编码
        ///</summary>
        public string ReportCode
        {
            get { return _reportcode; }
            set { _reportcode = value; }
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
        private string _paramters;
        ///<summary>
        ///参数
        ///</summary>
        public string Paramters
        {
            get { return _paramters; }
            set { _paramters = value; }
        }
        private string _sql;
        ///<summary>
        ///报告所需SQL
        ///</summary>
        public string SQL
        {
            get { return _sql; }
            set { _sql = value; }
        }
        private Guid _menuid;
        ///<summary>
        ///菜单ID
        ///</summary>
        public Guid MenuID
        {
            get { return _menuid; }
            set { _menuid = value; }
        }
        /// <summary>
        /// Null until loaded. The setter keeps the array reference it receives rather than a copy.
        /// </summary>
        private byte[] _reportfile;
        ///<summary>
        ///报告模板
        ///</summary>
        public byte[] ReportFile
        {
            get { return _reportfile; }
            set { _reportfile = value; }
        }
        private DateTime _createdate = DateTime.Now;
        ///<summary>
        ///创建时间
        ///</summary>
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }
        /// <summary>
        /// A Guid here, while ElectricCondition and ModuleMenu hold the same kind of ID as a
        /// string.
        /// </summary>
        private Guid _logicequipid;
        ///<summary>
        ///逻辑设备ID
        ///</summary>
        public Guid LogicEquipID
        {
            get { return _logicequipid; }
            set { _logicequipid = value; }
        }
        /// <summary>
        /// The setter drops one trailing comma, so a list built by appending "item," for each entry
        /// is stored without the final separator.
        /// </summary>
        private string _times;
        ///<summary>
        ///报告类型
        ///</summary>
        public string Times
        {
            get { return _times; }
            set 
            {
                // This holds only when the last comma sits at the final index. For "day,week,",
                // LastIndexOf gives 8 and Length is 9, so the value is trimmed to "day,week". Only
                // one comma is removed, so "a,," becomes "a,", and a lone "," becomes an empty
                // string. Null and empty are stored unchanged. A string with no comma gives -1 + 1
                // = 0, which could only match Length 0, and that case is already excluded.
                if (value != null && value != string.Empty && (value.Length == value.LastIndexOf(',') + 1))
                {
                    string s = value;
                    s = s.Substring(0, s.Length - 1);
                    _times = s;
                }
                else
                    _times = value; 
            }
        }
    }

    public class ElectricCondition
    {
        private string _LogicEquipID;

        public string LogicEquipID
        {
            get { return _LogicEquipID; }
            set { _LogicEquipID = value; }
        }
        private DateTime _StartDate;

        public DateTime StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }
        private DateTime _EndDate;

        public DateTime EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }
        private string _ReportSQL;

        public string ReportSQL
        {
            get { return _ReportSQL; }
            set { _ReportSQL = value; }
        }
        /// <summary>
        /// StartTime, MiddleTime and EndTime are ints with no range check, so any limits on them
        /// depend on the callers.
        /// </summary>
        private int _StartTime;

        public int StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        private int _MiddleTime;

        public int MiddleTime
        {
            get { return _MiddleTime; }
            set { _MiddleTime = value; }
        }
        private int _EndTime;

        public int EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
        private string _Times;

        public string Times
        {
            get { return _Times; }
            set { _Times = value; }
        }
    }
}
