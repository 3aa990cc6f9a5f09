/*
 * Describes one document operation record. It covers the document's identity, name, type and path,
 * and the equipment type, fault type, brand and model it applies to. It also holds a source menu,
 * a processing method, a remark, and audit fields for creation and last update. All properties
 * pass straight through to private fields. The only built-in behaviour is the creation-time
 * default, which is set when an instance is constructed.
 */
using System; 

namespace LanveNo.Model
{ 
	/// <summary>
	///文档操作记录表的扩展类-文档操作记录
	/// </summary>
	public  class EquipmentDocLog 
    {
		/// <summary>
		/// The empty constructor leaves every field at its type default except _createtime, whose
		/// initializer runs as part of construction.
		/// </summary>
		public EquipmentDocLog()
        { }
        #region Model
        /// <summary>
        /// _docid is a non-nullable Guid and so always holds a value. The related IDs below are
        /// Guid? and can be left null.
        /// </summary>
        private Guid _docid;
        private string _docname;
        /// <summary>
        /// _doctype is a plain int with no range check, so any value is accepted, including 0 when
        /// it is never set.
        /// </summary>
        private int _doctype;
        private Guid? _equiptypeid;
        private Guid? _faulttypeid;
        private string _brand;
        private string _modelnumber;
        private Guid? _sourcemeunid;
        private string _processmethod;
        private string _docpath;
        private string _remark;
        /// <summary>
        /// This is set to DateTime.Now, local clock time, when the object is constructed. An object
        /// built now and stored later therefore records its construction time unless CreateTime is
        /// assigned explicitly.
        /// </summary>
        private DateTime _createtime = DateTime.Now;
        private Guid? _createuserid;
        /// <summary>
        /// Unlike the creation time, this field is nullable and starts as null, so an unset value
        /// stays distinct from any real time.
        /// </summary>
        private DateTime? _lastupdatetime;
        private Guid? _lastupdateuserid;
        /// <summary>
        ///文档ID
        /// </summary>
        public Guid DocID
        {
            set { _docid = value; }
            get { return _docid; }
        }
        /// <summary>
        ///文档名称
        /// </summary>
        public string DocName
        {
            set { _docname = value; }
            get { return _docname; }
        }
        /// <summary>
        ///文档类型
        /// </summary>
        public int DocType
        {
            set { _doctype = value; }
            get { return _doctype; }
        }
        /// <summary>
        ///设备类型ID
        /// </summary>
        public Guid? EquipTypeID
        {
            set { _equiptypeid = value; }
            get { return _equiptypeid; }
        }
        /// <summary>
        ///故障类型ID
        /// </summary>
        public Guid? FaultTypeID
        {
            set { _faulttypeid = value; }
            get { return _faulttypeid; }
        }
        /// <summary>
        ///品牌
        /// </summary>
        public string Brand
        {
            set { _brand = value; }
            get { return _brand; }
        }
        /// <summary>
        ///型号
        /// </summary>
        public string ModelNumber
        {
            set { _modelnumber = value; }
            get { return _modelnumber; }
        }
        /// <summary>
        ///来源菜单ID
        /// </summary>
        public Guid? SourceMeunID
        {
            set { _sourcemeunid = value; }
            get { return _sourcemeunid; }
        }

        /// <summary>
        ///处理方法
        /// </summary>
        public string ProcessMethod
        {
            set { _processmethod = value; }
            get { return _processmethod; }
        }
        /// <summary>
        ///文档路径
        /// </summary>
        public string DocPath
        {
            set { _docpath = value; }
            get { return _docpath; }
        }
        /// <summary>
        ///备注
        /// </summary>
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        /// <summary>
        ///创建时间
        /// </summary>
        public DateTime CreateTime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        /// <summary>
        ///创建人
        /// </summary>
        public Guid? CreateUserID
        {
            set { _createuserid = value; }
            get { return _createuserid; }
        }
        /// <summary>
        ///最后修改时间
        /// </summary>
        public DateTime? LastUpdateTime
        {
            set { _lastupdatetime = value; }
            get { return _lastupdatetime; }
        }
        /// <summary>
        ///最后修改人
        /// </summary>
        public Guid? LastUpdateUserID
        {
            set { _lastupdateuserid = value; }
            get { return _lastupdateuserid; }
        }
        #endregion Model
    }
}
