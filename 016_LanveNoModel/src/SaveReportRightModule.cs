/*
 * Bundles a report ID with the list of role links to save for it. The list starts empty so callers
 * can add to it at once, though the setter can still replace it with null.
 */
using System;
using System.Collections.Generic;

namespace LanveNo.Model
{
    /// 
    /// 保存报告权限实体
    /// 
    public class SaveReportRightModule
    {
        private Guid _ReportRecordID;

        public Guid ReportRecordID
        {
            get { return _ReportRecordID; }
            set { _ReportRecordID = value; }
        }

        private List<ReportRecordRole> _RoleModuleList = new List<ReportRecordRole>();

        public List<ReportRecordRole> RoleModuleList
        {
            get { return _RoleModuleList; }
            set { _RoleModuleList = value; }
        }
    }
}
