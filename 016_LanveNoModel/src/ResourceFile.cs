/*
 * Describes one stored resource, such as a map, model, video or PDF, with its name, numeric type,
 * path and, optionally, its raw content. IsZip marks content compressed on the server side, and
 * MaximalZoom applies to WMTS maps. LastUpdateTime stays null until set, while CreateDate is taken
 * from the local clock when the object is built.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 资源文件
    /// 
    [Serializable]
    public class ResourceFile
    {
        private Guid _resourceid;
        ///<summary>
        ///地图ID
        ///</summary>
        public Guid ResourceID
        {
            get { return _resourceid; }
            set { _resourceid = value; }
        }
        private string _resourcename;
        ///<summary>
        ///地图名称
        ///</summary>
        public string ResourceName
        {
            get { return _resourcename; }
            set { _resourcename = value; }
        }
        /// <summary>
        /// Defaults to 0, so a resource whose type is never set counts as type 0. The setter
        /// accepts any int, including values outside 0 to 9.
        /// </summary>
        private int _resourcetype = 0;
        ///<summary>
        ///地图类型。0：谷歌地图，1：WMTS地图，2：图片地图，3：FBX模型，4：动画模型，5：3DS模型，6：视频文件(mp4、flv格式)，7：3D普通模型(带贴图)，8：PDF报告，9：离线视频(streamingAssets)
        ///</summary>
        public int ResourceType
        {
            get { return _resourcetype; }
            set { _resourcetype = value; }
        }
        private string _resourcepath;
        ///<summary>
        ///地图路径
        ///</summary>
        public string ResourcePath
        {
            get { return _resourcepath; }
            set { _resourcepath = value; }
        }
        /// <summary>
        /// Can be null when only the path is carried. The setter stores the given array reference
        /// without copying it.
        /// </summary>
        private byte[] _resourcecontent;
        ///<summary>
        ///资源文件
        ///</summary>
        public byte[] ResourceContent
        {
            get { return _resourcecontent; }
            set { _resourcecontent = value; }
        }
        private bool _iszip = false;
        /// 
        /// 是否在服务端压缩
        /// 
        public bool IsZip
        {
            get { return _iszip; }
            set { _iszip = value; }
        }

        /// <summary>
        /// A nullable decimal, so resources other than WMTS maps can leave it null.
        /// </summary>
        private decimal? _maximalzoom;
        ///<summary>
        ///WMTS地图最大缩放级别
        ///</summary>
        public decimal? MaximalZoom
        {
            get { return _maximalzoom; }
            set { _maximalzoom = value; }
        }
        private DateTime? _lastupdatetime;
        ///<summary>
        ///修改时间
        ///</summary>
        public DateTime? LastUpdateTime
        {
            get { return _lastupdatetime; }
            set { _lastupdatetime = value; }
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
        private DateTime _createdate = DateTime.Now;
        ///<summary>
        ///创建时间
        ///</summary>
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }
    }
}
