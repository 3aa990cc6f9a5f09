/*
 * Grants one role access to one module, which is named by a string rather than an ID.
 * SaveRoleModule collects these grants for a role, and ModuleMenu also holds a ModuleName string.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 角色模块权限
    /// 
    [Serializable]
    public class RoleModule
    {
        private Guid _id;
        /// 
        /// 唯一标识
        /// 
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }
        private Guid _roleid;
        /// 
        /// 角色ID
        /// 
        public Guid RoleID
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
        private string _modulename;
        /// 
        /// 权限模块
        /// 
        public string ModuleName
        {
            get { return _modulename; }
            set { _modulename = value; }
        }
    }

}
