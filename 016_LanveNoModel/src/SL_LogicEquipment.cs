/*
 * Holds one logic equipment record as a set of independent get/set properties: identity and code,
 * data type, owning menu, alarm settings, specification and model, install and use details,
 * supplier and maintenance contacts, photo path, use state and audit fields. SL_V_LogicEquipment
 * repeats these fields and adds display names, and Sl_EquipmentOper pairs an instance of this
 * class with its parameter list. Only DataType and CreateDate have explicit starting values. No
 * property validates or depends on another, so properties can be assigned in any order with the
 * same result.
 */
using System;

namespace LanveNo.Model
{
    public class SL_LogicEquipment
    {
        /// <summary>
        /// A non-nullable Guid that reads Guid.Empty until assigned; nothing in this class
        /// generates a new ID.
        /// </summary>
        private Guid _logicequipid;
        /// <summary>
        /// LogicEquipID列的属性
        /// </summary>
        public Guid LogicEquipID
        {
            get { return _logicequipid; }
            set { _logicequipid = value; }
        }
        private string _equipcode;
        /// <summary>
        /// Code列的属性
        /// </summary>
        public string EquipCode
        {
            get { return _equipcode; }
            set { _equipcode = value; }
        }
        private string _logicname;
        /// <summary>
        /// Name列的属性
        /// </summary>
        public string LogicName
        {
            get { return _logicname; }
            set { _logicname = value; }
        }
        /// <summary>
        /// The explicit 0 is the same value an int field gets by default, so removing the
        /// initializer changes nothing.
        /// </summary>
        private int _datatype = 0;
        /// <summary>
        /// DataType列的属性
        /// </summary>
        public int DataType
        {
            get { return _datatype; }
            set { _datatype = value; }
        }
        private Guid _menuid;
        /// <summary>
        /// MenuID列的属性
        /// </summary>
        public Guid MenuID
        {
            get { return _menuid; }
            set { _menuid = value; }
        }
        private string _remark;
        /// <summary>
        /// Remark列的属性
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// Set to the local clock time when the object is constructed. An instance built and then
        /// filled from stored data keeps its construction time unless CreateDate is assigned.
        /// SL_V_LogicEquipment has no such initializer, so the two classes differ when left unset.
        /// </summary>
        private DateTime _createdate = DateTime.Now;
        /// <summary>
        /// CreateDate列的属性
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }
        /// <summary>
        /// Kept as a string rather than a DateTime, so no date or time format is enforced when it
        /// is assigned.
        /// </summary>
        private string _alarmtime;
        /// <summary>
        /// AlarmTime列的属性
        /// </summary>
        public string AlarmTime
        {
            get { return _alarmtime; }
            set { _alarmtime = value; }
        }
        /// <summary>
        /// A nullable Guid despite the "No" in its name, so it holds an identifier rather than a
        /// count. It is null until set.
        /// </summary>
        private Guid? _alarmgroupno;
        /// <summary>
        /// AlarmGroupNo列的属性
        /// </summary>
        public Guid? AlarmGroupNo
        {
            get { return _alarmgroupno; }
            set { _alarmgroupno = value; }
        }
        private string _specification;
        /// <summary>
        /// Specification列的属性
        /// </summary>
        public string Specification
        {
            get { return _specification; }
            set { _specification = value; }
        }
        private string _modelnumber;
        /// <summary>
        /// ModelNumber列的属性
        /// </summary>
        public string ModelNumber
        {
            get { return _modelnumber; }
            set { _modelnumber = value; }
        }
        private Guid? _equiptypeid;
        /// <summary>
        /// EquipTypeID列的属性
        /// </summary>
        public Guid? EquipTypeID
        {
            get { return _equiptypeid; }
            set { _equiptypeid = value; }
        }
        private string _manufacturer;
        /// <summary>
        /// Manufacturer列的属性
        /// </summary>
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }
        private string _installer;
        /// <summary>
        /// Installer列的属性
        /// </summary>
        public string Installer
        {
            get { return _installer; }
            set { _installer = value; }
        }
        /// <summary>
        /// The install date and the used date are nullable and may be left empty independently of
        /// each other.
        /// </summary>
        private DateTime? _installdate;
        /// <summary>
        /// InstallDate列的属性
        /// </summary>
        public DateTime? InstallDate
        {
            get { return _installdate; }
            set { _installdate = value; }
        }
        private string _installsite;
        /// <summary>
        /// InstallSite列的属性
        /// </summary>
        public string InstallSite
        {
            get { return _installsite; }
            set { _installsite = value; }
        }
        private DateTime? _useddate;
        /// <summary>
        /// UsedDate列的属性
        /// </summary>
        public DateTime? UsedDate
        {
            get { return _useddate; }
            set { _useddate = value; }
        }
        /// <summary>
        /// Stored separately from UsedDate. Nothing here derives UsedYear from UsedDate or checks
        /// that the two agree.
        /// </summary>
        private int? _usedyear;
        /// <summary>
        /// UsedYear列的属性
        /// </summary>
        public int? UsedYear
        {
            get { return _usedyear; }
            set { _usedyear = value; }
        }
        private string _supplier;
        /// <summary>
        /// Supplier列的属性
        /// </summary>
        public string Supplier
        {
            get { return _supplier; }
            set { _supplier = value; }
        }
        private string _suppliercontact;
        /// <summary>
        /// SupplierContact列的属性
        /// </summary>
        public string SupplierContact
        {
            get { return _suppliercontact; }
            set { _suppliercontact = value; }
        }
        private string _suppliertel;
        /// <summary>
        /// SupplierTel列的属性
        /// </summary>
        public string SupplierTel
        {
            get { return _suppliertel; }
            set { _suppliertel = value; }
        }
        private string _maintaindept;
        /// <summary>
        /// MaintainDept列的属性
        /// </summary>
        public string MaintainDept
        {
            get { return _maintaindept; }
            set { _maintaindept = value; }
        }
        /// <summary>
        /// A string, unlike CreateUserID and LastUpdateUserID, which are Guids. Comparing or
        /// copying it against user Guids therefore needs an explicit conversion.
        /// </summary>
        private string _maintainerid;
        /// <summary>
        /// MaintainerID列的属性
        /// </summary>
        public string MaintainerID
        {
            get { return _maintainerid; }
            set { _maintainerid = value; }
        }
        private string _equipphotoPath;
        /// <summary>
        /// EquipPhotoPath列的属性
        /// </summary>
        public string EquipPhotoPath
        {
            get { return _equipphotoPath; }
            set { _equipphotoPath = value; }
        }
        private Guid? _usestateid;
        /// <summary>
        /// UseStateID列的属性
        /// </summary>
        public Guid? UseStateID
        {
            get { return _usestateid; }
            set { _usestateid = value; }
        }
        private string _brand;
        /// <summary>
        /// Brand列的属性
        /// </summary>
        public string Brand
        {
            get { return _brand; }
            set { _brand = value; }
        }
        /// <summary>
        /// A non-nullable Guid here that reads Guid.Empty until set, while SL_V_LogicEquipment
        /// declares the same property as Guid?.
        /// </summary>
        private Guid _createuserid;
        /// <summary>
        /// CreateUserID列的属性
        /// </summary>
        public Guid CreateUserID
        {
            get { return _createuserid; }
            set { _createuserid = value; }
        }
        /// <summary>
        /// Both audit fields for the last update are nullable, so a record that was never updated
        /// can leave them null.
        /// </summary>
        private DateTime? _lastupdatetime;
        /// <summary>
        /// LastUpdateTime列的属性
        /// </summary>
        public DateTime? LastUpdateTime
        {
            get { return _lastupdatetime; }
            set { _lastupdatetime = value; }
        }
        private Guid? _lastupdateuserid;
        /// <summary>
        /// LastUpdateUserID列的属性
        /// </summary>
        public Guid? LastUpdateUserID
        {
            get { return _lastupdateuserid; }
            set { _lastupdateuserid = value; }
        }

    }
}
