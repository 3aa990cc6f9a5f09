/*
 * Holds the read-side form of a logic equipment record: every field of SL_LogicEquipment plus the
 * city name, menu name and the names of the users who created, maintain and last updated it. When
 * copying between the two classes, watch two differences: CreateUserID is Guid? here but Guid
 * there, and CreateDate has no initializer here, so it reads DateTime.MinValue until assigned.
 * Backing fields are declared as a block at the top, and each property just reads or writes its
 * field.
 */
using System;

namespace LanveNo.Model
{
    public class SL_V_LogicEquipment
    {
        /// <summary>
        /// Reads Guid.Empty until assigned; nothing here creates an ID.
        /// </summary>
        private Guid _logicequipid;
        private string _equipcode;
        private string _logicname;
        /// <summary>
        /// Defaults to 0, which matches the explicit initial value in SL_LogicEquipment, so both
        /// classes start with the same DataType.
        /// </summary>
        private int _datatype;
        private Guid _menuid;
        private string _remark;
        /// <summary>
        /// No initializer, unlike SL_LogicEquipment, where the constructor stamps DateTime.Now. An
        /// unfilled view object therefore shows DateTime.MinValue.
        /// </summary>
        private DateTime _createdate;
        /// <summary>
        /// A string, as in SL_LogicEquipment, so no time format is checked.
        /// </summary>
        private string _alarmtime;
        private Guid? _alarmgroupno;
        private string _specification;
        private string _modelnumber;
        private Guid? _equiptypeid;
        private string _manufacturer;
        private string _installer;
        private DateTime? _installdate;
        private string _installsite;
        /// <summary>
        /// UsedDate and UsedYear are independent; UsedYear is not computed from UsedDate.
        /// </summary>
        private DateTime? _useddate;
        private int? _usedyear;
        private string _supplier;
        private string _suppliercontact;
        private string _suppliertel;
        private string _maintaindept;
        /// <summary>
        /// MaintainerID is a string and sits beside the separate MaintainerName field further down.
        /// Nothing ties the name to the ID, so changing one leaves the other stale.
        /// </summary>
        private string _maintainerid;
        private string _equipphotopath;
        private Guid? _usestateid;
        private string _brand;
        /// <summary>
        /// Nullable here but non-nullable in SL_LogicEquipment. Copying this into that class needs
        /// a decision for null, because reading .Value of a null Guid? throws
        /// InvalidOperationException.
        /// </summary>
        private Guid? _createuserid;
        private DateTime? _lastupdatetime;
        private Guid? _lastupdateuserid;
        /// <summary>
        /// These four name fields exist only in this class. They hold text beside the matching IDs,
        /// and no code here looks them up or keeps them in step with those IDs.
        /// </summary>
        private string _menuname;
        private string _createusername;
        private string _maintainername;
        private string _lastupdateusername;

        /// <summary>
        /// Declared apart from the block above but used the same way. It holds the city name as
        /// text, and this class has no city ID.
        /// </summary>
        private string _CityName;
        /// <summary>
        /// 所属城市
        /// </summary>
        public string CityName
        {
            get { return _CityName; }
            set { _CityName = value; }
        }



        /// <summary>
        /// LogicEquipID列的属性
        /// </summary>
        public Guid LogicEquipID
        {
            get { return _logicequipid; }
            set { _logicequipid = value; }
        }

        /// <summary>
        /// Code列的属性
        /// </summary>
        public string EquipCode
        {
            get { return _equipcode; }
            set { _equipcode = value; }
        }

        /// <summary>
        /// Name列的属性
        /// </summary>
        public string LogicName
        {
            get { return _logicname; }
            set { _logicname = value; }
        }

        /// <summary>
        /// DataType列的属性
        /// </summary>
        public int DataType
        {
            get { return _datatype; }
            set { _datatype = value; }
        }

        /// <summary>
        /// MenuID列的属性
        /// </summary>
        public Guid MenuID
        {
            get { return _menuid; }
            set { _menuid = value; }
        }

        /// <summary>
        /// Remark列的属性
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// CreateDate列的属性
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }

        /// <summary>
        /// AlarmTime列的属性
        /// </summary>
        public string AlarmTime
        {
            get { return _alarmtime; }
            set { _alarmtime = value; }
        }

        /// <summary>
        /// AlarmGroupNo列的属性
        /// </summary>
        public Guid? AlarmGroupNo
        {
            get { return _alarmgroupno; }
            set { _alarmgroupno = value; }
        }

        /// <summary>
        /// Specification列的属性
        /// </summary>
        public string Specification
        {
            get { return _specification; }
            set { _specification = value; }
        }

        /// <summary>
        /// ModelNumber列的属性
        /// </summary>
        public string ModelNumber
        {
            get { return _modelnumber; }
            set { _modelnumber = value; }
        }

        /// <summary>
        /// EquipTypeID列的属性
        /// </summary>
        public Guid? EquipTypeID
        {
            get { return _equiptypeid; }
            set { _equiptypeid = value; }
        }

        /// <summary>
        /// Manufacturer列的属性
        /// </summary>
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        /// <summary>
        /// Installer列的属性
        /// </summary>
        public string Installer
        {
            get { return _installer; }
            set { _installer = value; }
        }

        /// <summary>
        /// InstallDate列的属性
        /// </summary>
        public DateTime? InstallDate
        {
            get { return _installdate; }
            set { _installdate = value; }
        }

        /// <summary>
        /// InstallSite列的属性
        /// </summary>
        public string InstallSite
        {
            get { return _installsite; }
            set { _installsite = value; }
        }

        /// <summary>
        /// UsedDate列的属性
        /// </summary>
        public DateTime? UsedDate
        {
            get { return _useddate; }
            set { _useddate = value; }
        }

        /// <summary>
        /// UsedYear列的属性
        /// </summary>
        public int? UsedYear
        {
            get { return _usedyear; }
            set { _usedyear = value; }
        }

        /// <summary>
        /// Supplier列的属性
        /// </summary>
        public string Supplier
        {
            get { return _supplier; }
            set { _supplier = value; }
        }

        /// <summary>
        /// SupplierContact列的属性
        /// </summary>
        public string SupplierContact
        {
            get { return _suppliercontact; }
            set { _suppliercontact = value; }
        }

        /// <summary>
        /// SupplierTel列的属性
        /// </summary>
        public string SupplierTel
        {
            get { return _suppliertel; }
            set { _suppliertel = value; }
        }

        /// <summary>
        /// MaintainDept列的属性
        /// </summary>
        public string MaintainDept
        {
            get { return _maintaindept; }
            set { _maintaindept = value; }
        }

        /// <summary>
        /// MaintainerID列的属性
        /// </summary>
        public string MaintainerID
        {
            get { return _maintainerid; }
            set { _maintainerid = value; }
        }

        /// <summary>
        /// EquipPhotoPath列的属性
        /// </summary>
        public string EquipPhotoPath
        {
            get { return _equipphotopath; }
            set { _equipphotopath = value; }
        }

        /// <summary>
        /// UseStateID列的属性
        /// </summary>
        public Guid? UseStateID
        {
            get { return _usestateid; }
            set { _usestateid = value; }
        }

        /// <summary>
        /// Brand列的属性
        /// </summary>
        public string Brand
        {
            get { return _brand; }
            set { _brand = value; }
        }

        /// <summary>
        /// CreateUserID列的属性
        /// </summary>
        public Guid? CreateUserID
        {
            get { return _createuserid; }
            set { _createuserid = value; }
        }

        /// <summary>
        /// LastUpdateTime列的属性
        /// </summary>
        public DateTime? LastUpdateTime
        {
            get { return _lastupdatetime; }
            set { _lastupdatetime = value; }
        }

        /// <summary>
        /// LastUpdateUserID列的属性
        /// </summary>
        public Guid? LastUpdateUserID
        {
            get { return _lastupdateuserid; }
            set { _lastupdateuserid = value; }
        }
        /// <summary>
        /// 所处菜单名
        /// </summary>
        public string MenuName
        {
            get { return _menuname; }
            set { _menuname = value; }
        }
        /// <summary>
        /// 创建人名
        /// </summary>
        public string CreateUserName
        {
            get { return _createusername; }
            set { _createusername = value; }
        }
        /// <summary>
        /// 维护人名
        /// </summary>
        public string MaintainerName
        {
            get { return _maintainername; }
            set { _maintainername = value; }
        }
        /// <summary>
        /// 最后更新人名
        /// </summary>
        public string LastUpdateUserName
        {
            get { return _lastupdateusername; }
            set { _lastupdateusername = value; }
        }

    }
}
