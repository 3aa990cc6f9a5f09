/*
 * Represents a user role with a name, two permission flags, a disabled flag and a remark.
 * IsControl and IsSetup default to false like any bool field, and IsStop is set to false
 * explicitly. A newly built role is therefore active but grants neither permission. RoleModule and
 * ReportRecordRole refer to a role by RoleID, and RoleSearch extends it with paging and filter
 * fields.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 角色
    /// 
    [Serializable]
    public class Role
    {
        private Guid _roleid;
        /// 
        /// 角色ID
        /// 
        public Guid RoleID
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
        private string _rolename;
        /// 
        /// 角色名称
        /// 
        public string RoleName
        {
            get { return _rolename; }
            set { _rolename = value; }
        }
        private bool _iscontrol;
        /// 
        /// 控制权限
        /// 
        public bool IsControl
        {
            get { return _iscontrol; }
            set { _iscontrol = value; }
        }
        private bool _issetup;
        /// 
        /// 系统设置权限
        /// 
        public bool IsSetup
        {
            get { return _issetup; }
            set { _issetup = value; }
        }
        private bool _isstop = false;
        /// 
        /// 是否停用
        /// 
        public bool IsStop
        {
            get { return _isstop; }
            set { _isstop = value; }
        }
        private string _remark;
        /// 
        /// 备注
        /// 
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
    }

}
