/*
 * Describes one serializable user group: its key, name, login page key, stop flag, remark, sync
 * value and group type, each held as a plain property.
 */
using System;

namespace LanveNo.Model
{
    [Serializable]
    public class UserGroup
    {
        private Guid _groupid;
        /// <summary>
        /// 编号
        /// </summary>
        public Guid GroupID
        {
            get { return _groupid; }
            set { _groupid = value; }
        }
        private string _groupname;
        /// <summary>
        /// 组名
        /// </summary>
        public string GroupName
        {
            get { return _groupname; }
            set { _groupname = value; }
        }
        /// <summary>
        /// LoginPageID is not nullable, so a group with no page reads Guid.Empty.
        /// </summary>
        private Guid _loginpageid;
        /// <summary>
        /// 登录页面
        /// </summary>
        public Guid LoginPageID
        {
            get { return _loginpageid; }
            set { _loginpageid = value; }
        }
        /// <summary>
        /// A new group starts with IsStop false.
        /// </summary>
        private bool _isstop = false;
        /// <summary>
        /// 是否停用
        /// </summary>
        public bool IsStop
        {
            get { return _isstop; }
            set { _isstop = value; }
        }
        private string _remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        private string _syncid;
        /// <summary>
        /// 同步ID
        /// </summary>
        public string SyncID
        {
            get { return _syncid; }
            set { _syncid = value; }
        }
        /// <summary>
        /// GroupType starts at 0 explicitly, and its values are not defined here.
        /// </summary>
        private int _grouptype = 0;
        /// <summary>
        /// 用户组类型
        /// </summary>
        public int GroupType
        {
            get { return _grouptype; }
            set { _grouptype = value; }
        }

    }
}
