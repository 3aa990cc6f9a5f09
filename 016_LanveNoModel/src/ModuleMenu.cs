/*
 * Plain data holders for menu nodes, cities and projects, passed between layers with no behaviour
 * of their own. ModuleMenu describes one menu node. It points to its parent by a string ID and
 * links optional map, model, thumbnail and report-template resources through nullable Guids. It
 * also stamps its creation time when the object is built. ModuleMenuEx adds the raw thumbnail
 * bytes to the same fields, so one object can carry a node and its picture together. CityInfo and
 * ProjectInfo are bare ID and name pairs.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 菜单模块
    /// 

    [Serializable]
    public class ModuleMenu
    {
        /// <summary>
        /// Guid is a value type, so a menu built without setting this keeps Guid.Empty as its ID.
        /// </summary>
        private Guid _menuid;
        /// 
        /// 菜单ID
        /// 
        public Guid MenuID
        {
            get { return _menuid; }
            set { _menuid = value; }
        }

        /// <summary>
        /// Held as a string while MenuID is a Guid, so linking a child to its parent means
        /// comparing the parent's Guid in text form.
        /// </summary>
        private string _menuparentid;
        ///<summary>
        ///父菜单ID
        ///</summary>
        public string MenuParentID
        {
            get { return _menuparentid; }
            set { _menuparentid = value; }
        }
        private string _menuname;
        ///<summary>
        ///菜单显示名称
        ///</summary>
        public string MenuName
        {
            get { return _menuname; }
            set { _menuname = value; }
        }
        private string _modulename;
        ///<summary>
        ///菜单模块名称
        ///</summary>
        public string ModuleName
        {
            get { return _modulename; }
            set { _modulename = value; }
        }
        /// <summary>
        /// The four resource links start as null. A menu with no map, model, thumbnail or template
        /// can therefore be told apart from one that points at Guid.Empty.
        /// </summary>
        private Guid? _mapresourceid = null;
        ///<summary>
        ///地图资源ID
        ///</summary>
        public Guid? MapResourceID
        {
            get { return _mapresourceid; }
            set { _mapresourceid = value; }
        }
        private Guid? _resourceid = null;
        ///<summary>
        ///模型资源ID
        ///</summary>
        public Guid? ResourceID
        {
            get { return _resourceid; }
            set { _resourceid = value; }
        }
        private Guid? _thumbnailresid = null;
        ///<summary>
        ///缩略图资源ID
        ///</summary>
        public Guid? ThumbnailResID
        {
            get { return _thumbnailresid; }
            set { _thumbnailresid = value; }
        }
        private Guid? _templateid = null;
        ///<summary>
        ///报告模板ID
        ///</summary>
        public Guid? TemplateID
        {
            get { return _templateid; }
            set { _templateid = value; }
        }
        /// <summary>
        /// Stored as a string here, whereas Report keeps its logic equipment ID as a Guid.
        /// </summary>
        private string _logicequipid;
        ///<summary>
        ///关联逻辑设备ID
        ///</summary>
        public string LogicEquipID
        {
            get { return _logicequipid; }
            set { _logicequipid = value; }
        }
        private bool _iscontrolzoom = false;
        ///<summary>
        ///是否控制图层缩放
        ///</summary>
        public bool IsControlZoom
        {
            get { return _iscontrolzoom; }
            set { _iscontrolzoom = value; }
        }
        private string _remark;
        ///<summary>
        ///备注
        ///</summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// Filled from the local clock when the object is built, so a new menu has a creation time
        /// even if the caller never sets it. A value read from storage replaces it through the
        /// setter.
        /// </summary>
        private DateTime _createdate = DateTime.Now;
        ///<summary>
        ///创建时间
        ///</summary>
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }
        private string _projectcode;
        ///<summary>
        ///工程名称
        ///</summary>
        public string ProjectCode
        {
            get { return _projectcode; }
            set { _projectcode = value; }
        }

        /// <summary>
        /// Plain int with no range check, and no meaning for each value is fixed in this type. New
        /// nodes start at 0.
        /// </summary>
        private int _NodeType = 0;
        /// <summary>
        /// 菜单类型
        /// </summary>
        public int NodeType
        {
            get { return this._NodeType; }
            set { this._NodeType = value; }
        }

        /// <summary>
        /// Nullable, so a menu with no person assigned leaves this null instead of Guid.Empty.
        /// </summary>
        private Guid? _ProjectUserID;
        /// <summary>
        /// 项目对应的人员ID
        /// </summary>
        public Guid? ProjectUserID
        {
            get { return _ProjectUserID; }
            set { _ProjectUserID = value; }
        }
    }
    /// <summary>
    /// Adds the thumbnail's bytes to a menu so both travel together. It has no Serializable
    /// attribute of its own, and that attribute is not inherited by derived classes.
    /// </summary>
    public class ModuleMenuEx : ModuleMenu
    {
        /// <summary>
        /// Null until set. The setter keeps the array reference it is given, so later changes to
        /// the caller's array show through here.
        /// </summary>
        private byte[] _ThumbnailContent;
        public byte[] ThumbnailContent
        {
            get { return _ThumbnailContent; }
            set { _ThumbnailContent = value; }
        }
    }

    /// 
    /// 城市代码
    /// 
    public class CityInfo
    {
        /// <summary>
        /// The same ID and name pairing that OfflinePackage repeats as CityID and CityName.
        /// </summary>
        private Guid _CityID;

        public Guid CityID
        {
            get { return _CityID; }
            set { _CityID = value; }
        }
        private string _CityName;

        public string CityName
        {
            get { return _CityName; }
            set { _CityName = value; }
        }
    }

    /// 
    /// 工程信息
    /// 
    public class ProjectInfo
    {
        /// <summary>
        /// A Guid ID, whereas ModuleMenu ties itself to a project through the string ProjectCode.
        /// </summary>
        private Guid _ProjectID;

        public Guid ProjectID
        {
            get { return _ProjectID; }
            set { _ProjectID = value; }
        }
        private string _ProjectName;

        public string ProjectName
        {
            get { return _ProjectName; }
            set { _ProjectName = value; }
        }
    }
}
