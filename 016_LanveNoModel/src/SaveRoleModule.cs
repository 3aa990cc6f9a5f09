/*
 * Pairs a role ID with the module grants to save for that role. The list starts empty, so items
 * can be added without a null check.
 */
using System;
using System.Collections.Generic;

namespace LanveNo.Model
{
    /// 
    /// 保存角色模块
    /// 
   public  class SaveRoleModule
    {
        private Guid _RoleID;

        public Guid RoleID
        {
            get { return _RoleID; }
            set { _RoleID = value; }
        }

        private List<RoleModule> _RoleModuleList = new List<RoleModule>();

        public List<RoleModule> RoleModuleList
        {
            get { return _RoleModuleList; }
            set { _RoleModuleList = value; }
        }
    }
}
