/*
 * Holds one row of a read-only view of equipment that has gone offline. The row joins
 * logic-equipment identity, project and city keys, model and installation details, supplier
 * contacts and maintenance contacts into one flat object. Every member is a private field behind a
 * plain get/set property, so nothing is validated, converted or computed, and whatever a caller
 * assigns is returned unchanged.
 */
namespace LanveNo.Model
{
	/// <summary>
	/// 脱网设备试图的实体类
	/// </summary>    
    public class EquipOffline
	{
        /// <summary>
        /// The empty constructor leaves every field at its type default, so an instance is built
        /// with new and then filled through the property setters.
        /// </summary>
        public EquipOffline()
		{}
		#region Model
		/// <summary>
		/// The non-nullable Guid keys start at default(Guid) rather than null, so a null check
		/// cannot tell whether the equipment, project or city key was ever set.
		/// </summary>
		private System.Guid _logicequipid;
		private string _equipcode;
		private string _logicname;
		private string _projectname;
		private System.Guid _projectid;
		private System.Guid _cityid;
		private string _remark;
		private string _specification;
		private string _modelnumber;
		/// <summary>
		/// The equipment type and use state are nullable Guids, unlike the project and city keys,
		/// so they can hold null when a row carries no value for them.
		/// </summary>
		private System.Nullable<System.Guid> _equiptypeid;
		private string _manufacturer;
		private string _installer;
		/// <summary>
		/// InstallDate and UsedDate are nullable, and UsedYear is stored on its own rather than
		/// derived from UsedDate, so nothing here keeps the two consistent.
		/// </summary>
		private System.Nullable<System.DateTime> _installdate;
		private string _installsite;
		private System.Nullable<System.DateTime> _useddate;
		private System.Nullable<int> _usedyear;
		private string _supplier;
		private string _suppliercontact;
		private string _suppliertel;
		private string _maintaindept;
		/// <summary>
		/// MaintainerID is a string while the other keys in this class are Guids, so it is stored
		/// and compared as text.
		/// </summary>
		private string _maintainerid;
		private string _maintainername;
		/// <summary>
		/// The photo path is kept exactly as assigned; nothing here checks its format or whether
		/// the file exists.
		/// </summary>
		private string _equipphotopath;
		private System.Nullable<System.Guid> _usestateid;
		private string _brand;
        public System.Guid LogicEquipID
		{
			set{ _logicequipid=value;}
			get{return _logicequipid;}
		}
        public string EquipCode
		{
			set{ _equipcode=value;}
			get{return _equipcode;}
		}
        public string LogicName
		{
			set{ _logicname=value;}
			get{return _logicname;}
		}
        public string ProjectName
		{
			set{ _projectname=value;}
			get{return _projectname;}
		}
        public System.Guid ProjectID
		{
			set{ _projectid=value;}
			get{return _projectid;}
		}
        public System.Guid CityID
		{
			set{ _cityid=value;}
			get{return _cityid;}
		}
        public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
        public string Specification
		{
			set{ _specification=value;}
			get{return _specification;}
		}
        public string ModelNumber
		{
			set{ _modelnumber=value;}
			get{return _modelnumber;}
		}
        public System.Nullable<System.Guid> EquipTypeID
		{
			set{ _equiptypeid=value;}
			get{return _equiptypeid;}
		}
        public string Manufacturer
		{
			set{ _manufacturer=value;}
			get{return _manufacturer;}
		}
        public string Installer
		{
			set{ _installer=value;}
			get{return _installer;}
		}
        public System.Nullable<System.DateTime> InstallDate
		{
			set{ _installdate=value;}
			get{return _installdate;}
		}
        public string InstallSite
		{
			set{ _installsite=value;}
			get{return _installsite;}
		}
        public System.Nullable<System.DateTime> UsedDate
		{
			set{ _useddate=value;}
			get{return _useddate;}
		}
        public System.Nullable<int> UsedYear
		{
			set{ _usedyear=value;}
			get{return _usedyear;}
		}
        public string Supplier
		{
			set{ _supplier=value;}
			get{return _supplier;}
		}
        public string SupplierContact
		{
			set{ _suppliercontact=value;}
			get{return _suppliercontact;}
		}
        public string SupplierTel
		{
			set{ _suppliertel=value;}
			get{return _suppliertel;}
		}
        public string MaintainDept
		{
			set{ _maintaindept=value;}
			get{return _maintaindept;}
		}
        public string MaintainerID
		{
			set{ _maintainerid=value;}
			get{return _maintainerid;}
		}
        public string MaintainerName
		{
			set{ _maintainername=value;}
			get{return _maintainername;}
		}
        public string EquipPhotoPath
		{
			set{ _equipphotopath=value;}
			get{return _equipphotopath;}
		}
        public System.Nullable<System.Guid> UseStateID
		{
			set{ _usestateid=value;}
			get{return _usestateid;}
		}
        public string Brand
		{
			set{ _brand=value;}
			get{return _brand;}
		}
		#endregion Model

	}
}
