/*
 * Links one report entry to one role by their Guid IDs. Many such rows can map reports to roles in
 * both directions. SaveReportRightModule carries a list of these links for a single report, and
 * nothing here prevents duplicate pairs.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 报告权限
    /// 
    [Serializable]
    public class ReportRecordRole
    {
        private System.Guid _id;
        ///<summary>
        ///唯一标识
        ///</summary>
        public System.Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }
        private System.Guid _reprotrecordid;
        ///<summary>
        ///报告ID
        ///</summary>
        public System.Guid ReprotRecordID
        {
            get { return _reprotrecordid; }
            set { _reprotrecordid = value; }
        }
        private System.Guid _roleid;
        ///<summary>
        ///角色ID
        ///</summary>
        public System.Guid RoleID
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
    }
}
