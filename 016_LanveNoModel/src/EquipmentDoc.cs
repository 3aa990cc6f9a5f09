/*
 * Metadata for a stored equipment document: ID, name and type code, optional links to an equipment
 * type, a fault type and a source menu, brand and model text, a handling method, the storage path,
 * a remark, and create/update audit fields. The optional links, the audit users and the update
 * time are nullable, so a document can be filed without them, while DocID and CreateTime are value
 * types. CreateTime is stamped at construction, whereas LastUpdateTime and LastUpdateUserID stay
 * null until a caller sets them.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 设备资料信息
    /// </summary>
    public class EquipmentDoc
    {
        private Guid _docid;
        private string _docname;
        /// <summary>
        /// No initializer, so a new document gets type 0, the first code listed in the DocType doc.
        /// </summary>
        private int _doctype;
        private Guid? _equiptypeid;
        /// <summary>
        /// Nullable, so a document not linked to any fault type reads null rather than Guid.Empty;
        /// the three optional links are independent of each other.
        /// </summary>
        private Guid? _faulttypeid;
        private string _brand;
        private string _modelnumber;
        private Guid? _sourcemeunid;
        private string _processmethod;
        /// <summary>
        /// A path string stored as given; nothing here checks that a file exists at it or
        /// normalizes its separators.
        /// </summary>
        private string _docpath;
        private string _remark;
        /// <summary>
        /// Local DateTime.Now per instance; a record read back from storage must assign CreateTime
        /// to keep its saved value.
        /// </summary>
        private DateTime _createtime = DateTime.Now;
        private Guid? _createuserid;
        private DateTime? _lastupdatetime;
        private Guid? _lastupdateuserid;

        /// <summary>
        /// 资料ID
        /// </summary>
        public Guid DocID
        {
            get { return _docid; }
            set { _docid = value; }
        }

        /// <summary>
        /// 资料名称
        /// </summary>
        public string DocName
        {
            get { return _docname; }
            set { _docname = value; }
        }

        /// <summary>
        /// 资料类型(0-其他资料,1-标准图,2-厂商手册,3-故障处理文档,4-作业流程文档)
        /// </summary>
        public int DocType
        {
            get { return _doctype; }
            set { _doctype = value; }
        }

        /// <summary>
        /// 设备类型ID
        /// </summary>
        public Guid? EquipTypeID
        {
            get { return _equiptypeid; }
            set { _equiptypeid = value; }
        }

        /// <summary>
        /// 故障类型ID(原故障管理模块,现更变为异常信息类型2012.06.26)
        /// </summary>
        public Guid? FaultTypeID
        {
            get { return _faulttypeid; }
            set { _faulttypeid = value; }
        }

        /// <summary>
        /// 厂商
        /// </summary>
        public string Brand
        {
            get { return _brand; }
            set { _brand = value; }
        }

        /// <summary>
        /// 型号
        /// </summary>
        public string ModelNumber
        {
            get { return _modelnumber; }
            set { _modelnumber = value; }
        }

        /// <summary>
        /// 所属菜单ID
        /// </summary>
        public Guid? SourceMeunID
        {
            get { return _sourcemeunid; }
            set { _sourcemeunid = value; }
        }

        /// <summary>
        /// 处理方法
        /// </summary>
        public string ProcessMethod
        {
            get { return _processmethod; }
            set { _processmethod = value; }
        }

        /// <summary>
        /// 资料路径
        /// </summary>
        public string DocPath
        {
            get { return _docpath; }
            set { _docpath = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }

        /// <summary>
        /// 创建用户ID
        /// </summary>
        public Guid? CreateUserID
        {
            get { return _createuserid; }
            set { _createuserid = value; }
        }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime? LastUpdateTime
        {
            get { return _lastupdatetime; }
            set { _lastupdatetime = value; }
        }

        /// <summary>
        /// 最后修改用户ID
        /// </summary>
        public Guid? LastUpdateUserID
        {
            get { return _lastupdateuserid; }
            set { _lastupdateuserid = value; }
        }
    }
}
