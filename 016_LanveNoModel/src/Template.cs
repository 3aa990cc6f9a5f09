/*
 * Describes one display template by its key, its name, a base map resource, a page resource and an
 * optional thumbnail resource, plus a zoom-control flag, a remark and a creation time. The class
 * is Serializable, and its members are plain properties with no validation.
 */
using System;

namespace LanveNo.Model
{
    [Serializable]
    public class Template
    {
        private Guid _templateid;
        /// <summary>
        /// 编号
        /// </summary>
        public Guid TemplateID
        {
            get { return _templateid; }
            set { _templateid = value; }
        }
        private string _templatename;
        /// <summary>
        /// 模板名
        /// </summary>
        public string TemplateName
        {
            get { return _templatename; }
            set { _templatename = value; }
        }
        /// <summary>
        /// MapResourceID and ResourceID are non-nullable Guids that read Guid.Empty when unset,
        /// while ThumbnailResID is nullable, so a template can have no thumbnail.
        /// </summary>
        private Guid _mapresourceid;
        /// <summary>
        /// 地图底图
        /// </summary>
        public Guid MapResourceID
        {
            get { return _mapresourceid; }
            set { _mapresourceid = value; }
        }
        private Guid _resourceid;
        /// <summary>
        /// 模板页面
        /// </summary>
        public Guid ResourceID
        {
            get { return _resourceid; }
            set { _resourceid = value; }
        }
        private Guid? _thumbnailresid = null;
        /// <summary>
        /// 模板页面缩略图
        /// </summary>
        public Guid? ThumbnailResID
        {
            get { return _thumbnailresid; }
            set { _thumbnailresid = value; }
        }
        /// <summary>
        /// The zoom flag starts false until the caller sets it.
        /// </summary>
        private bool _iscontrolzoom = false;
        /// <summary>
        /// 是否控制地图的缩放
        /// </summary>
        public bool IsControlZoom
        {
            get { return _iscontrolzoom; }
            set { _iscontrolzoom = value; }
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
        /// The initializer stamps DateTime.Now when the object is constructed, unless CreateDate is
        /// assigned later.
        /// </summary>
        private DateTime _createdate = DateTime.Now;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }
    }
}
