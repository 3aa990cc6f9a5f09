/*
 * Entry in a dictionary hierarchy: an item with ID, name and remark points to its parent by Pid
 * and carries the parent's name in PName. It also records who added it and who last updated it,
 * both by Guid and by display name, plus the times of those actions and two editing flags. Names
 * such as PName, AddUserName and UpdateUserName sit beside the IDs, and nothing here keeps them in
 * step, so code that changes an ID must set the matching name itself.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// CustomDictionary 实体类
    /// </summary>
    public class CustomDictionary
    {
        private Guid _dictionaryid;
        private string _dictionaryname;
        private string _remark;
        /// <summary>
        /// A non-nullable Guid, so an entry with no parent can only show that through Guid.Empty or
        /// some other agreed value.
        /// </summary>
        private Guid _pid;
        private string _PName;

        private Guid _adduserid;
        private string _AddUserName;
        private string _UpdateUserName;
        /// <summary>
        /// AddTime takes local DateTime.Now at construction, while UpdateTime is nullable and stays
        /// null until set.
        /// </summary>
        private DateTime _addtime = DateTime.Now;
        /// <summary>
        /// Non-nullable, so an entry that was never updated still reports Guid.Empty here.
        /// </summary>
        private Guid _updateuserid;
        private DateTime? _updatetime;
        /// <summary>
        /// A text label kept apart from the bool _isupdate; setting one does not change the other.
        /// </summary>
        private string _IsUpdateName;
        private bool _isupdate = false;

        /// <summary>
        /// Three-state: null, true or false, so an unset default flag reads null rather than false.
        /// </summary>
        private bool? _isDefault;

        /// <summary>
        /// 上级是否允许修改下级。
        /// </summary>
        public string IsUpdateName
        {
            set { _IsUpdateName = value; }
            get { return _IsUpdateName; }
        }

        /// <summary>
        /// 字典ID
        /// </summary>
        public Guid DictionaryID
        {
            set { _dictionaryid = value; }
            get { return _dictionaryid; }
        }

        /// <summary>
        /// 字典名称
        /// </summary>
        public string DictionaryName
        {
            set { _dictionaryname = value; }
            get { return _dictionaryname; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

        /// <summary>
        /// 父级ID
        /// </summary>
        public Guid Pid
        {
            set { _pid = value; }
            get { return _pid; }
        }

        /// <summary>
        /// 父级名称
        /// </summary>
        public string PName
        {
            set { _PName = value; }
            get { return _PName; }
        }

        /// <summary>
        /// 录入者ID
        /// </summary>
        public Guid AddUserID
        {
            set { _adduserid = value; }
            get { return _adduserid; }
        }

        /// <summary>
        /// 录入者
        /// </summary>
        public string AddUserName
        {
            set { _AddUserName = value; }
            get { return _AddUserName; }
        }

        /// <summary>
        /// 修改者
        /// </summary>
        public string UpdateUserName
        {
            set { _UpdateUserName = value; }
            get { return _UpdateUserName; }
        }

        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime AddTime
        {
            set { _addtime = value; }
            get { return _addtime; }
        }

        /// <summary>
        /// 修改人ID
        /// </summary>
        public Guid UpdateUserID
        {
            set { _updateuserid = value; }
            get { return _updateuserid; }
        }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? UpdateTime
        {
            set { _updatetime = value; }
            get { return _updatetime; }
        }

        /// <summary>
        /// 是否允许编辑
        /// </summary>
        public bool IsUpdate
        {
            set { _isupdate = value; }
            get { return _isupdate; }
        }

        /// <summary>
        /// 是否是默认值。
        /// </summary>
        public bool? IsDefault { get => _isDefault; set => _isDefault = value; }
    }
}
