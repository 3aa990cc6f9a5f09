/*
 * Holds one user account: area, group and role keys, login and contact details, a stored password
 * hash and salt, status and sync values, and professional, city and project links. The core keys
 * are non-nullable Guids, while the professional and city keys are nullable and ProjectID is a
 * string. Only CreateTime and IsStop have initializers; every other member starts at its type
 * default, with no validation anywhere.
 */
using System;

namespace LanveNo.Model
{
    public class User
    {
        /// <summary>
        /// 专业信息
        /// </summary>
        private System.Guid _areaId;
        /// <summary>
        /// AreaID is a non-nullable Guid here, while SmartUserEx carries a nullable AreaID, so a
        /// missing area shows up here as Guid.Empty.
        /// </summary>
        public System.Guid AreaID
        {
            get { return _areaId; }
            set { _areaId = value; }
        }

        /// <summary>
        /// UserID reads Guid.Empty until it is assigned.
        /// </summary>
        private Guid _userid;
        /// <summary>
        /// 编号
        /// </summary>
        public Guid UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }
        private Guid _groupid;
        /// <summary>
        /// 用户组
        /// </summary>
        public Guid GroupID
        {
            get { return _groupid; }
            set { _groupid = value; }
        }
        private Guid _roleid;
        /// <summary>
        /// 角色
        /// </summary>
        public Guid RoleID
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
        private string _name;
        /// <summary>
        /// 用户姓名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _username;
        /// <summary>
        /// 登录名
        /// </summary>
        public string UserName
        {
            get { return _username; }
            set { _username = value; }
        }
        /// <summary>
        /// The hash and the salt are kept as two separate strings, and this class neither computes
        /// nor compares them.
        /// </summary>
        private string _passwordhash;
        /// <summary>
        /// 密码HASH
        /// </summary>
        public string PasswordHash
        {
            get { return _passwordhash; }
            set { _passwordhash = value; }
        }
        private string _passwordsalt;
        /// <summary>
        /// 密码盐值
        /// </summary>
        public string PasswordSalt
        {
            get { return _passwordsalt; }
            set { _passwordsalt = value; }
        }
        /// <summary>
        /// UserType is an int here but a string in UserQuery, so passing it between the two types
        /// needs a conversion.
        /// </summary>
        private int _usertype;
        /// <summary>
        /// 用户类型
        /// </summary>
        public int UserType
        {
            get { return _usertype; }
            set { _usertype = value; }
        }
        private string _email;
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        private string _tel;
        /// <summary>
        /// 固定电话
        /// </summary>
        public string Tel
        {
            get { return _tel; }
            set { _tel = value; }
        }
        private string _mobile;
        /// <summary>
        /// 移动电话
        /// </summary>
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }
        /// <summary>
        /// A new user starts with IsStop false unless the caller sets it.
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
        private string _addr;
        /// <summary>
        /// 地址
        /// </summary>
        public string Addr
        {
            get { return _addr; }
            set { _addr = value; }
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
        /// <summary>
        /// The initializer stamps the local DateTime.Now when the object is constructed, unless
        /// CreateTime is assigned.
        /// </summary>
        private DateTime _createtime = DateTime.Now;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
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
        /// RowVersion has no initializer, so it reads DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime _rowversion;
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime RowVersion
        {
            get { return _rowversion; }
            set { _rowversion = value; }
        }

        /// <summary>
        /// 一专业ID
        /// </summary>
        public Guid? FirstProfessionalID { get; set; }
        /// <summary>
        /// 二专业ID
        /// </summary>
        public Guid? AssistantProfessionalID { get; set; }

        /// <summary>
        /// FirstProfessional and AssistantProfessional are text fields beside the nullable keys
        /// FirstProfessionalID and AssistantProfessionalID, and nothing keeps each name matched to
        /// its key.
        /// </summary>
        private string _firstprofessional;

        public string FirstProfessional
        {
            get { return _firstprofessional; }
            set { _firstprofessional = value; }
        }
        private string _assistantprofessional;

        public string AssistantProfessional
        {
            get { return _assistantprofessional; }
            set { _assistantprofessional = value; }
        }

        /// <summary>
        /// 城市ID编号
        /// </summary>
        public Guid? CityID { get; set; }
        /// <summary>
        /// 项目ID编号
        /// </summary>
        public string ProjectID { get; set; }
    }
}
