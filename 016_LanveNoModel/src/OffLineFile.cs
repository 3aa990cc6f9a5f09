/*
 * Describes map files offered for offline download, and the flattened package view handed out for
 * them. OffLineFile is the stored record: a file path, its size in bytes, a hash string used as
 * its version, a creation time taken when the object is built, and an optional last-download time.
 * The nullable MenuID ties a city map to its city menu, and FileType separates the national map
 * (0) from city maps (1). OfflinePackage combines one such file with its city's ID and name in a
 * single object.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 离线下载资源文件
    /// 
    public class OffLineFile
    {
        private Guid _fileid;
        ///<summary>
        ///资源文件ID
        ///</summary>
        public Guid FileID
        {
            get { return _fileid; }
            set { _fileid = value; }
        }
        /// <summary>
        /// Can stay null for a file that is tied to no city menu.
        /// </summary>
        private Guid? _menuid;
        /// <summary>
        /// 菜单ID，用来关联该资源文件所属的城市
        /// </summary>
        public Guid? MenuID
        {
            get { return _menuid; }
            set { _menuid = value; }
        }
        /// <summary>
        /// Defaults to 0, the national map, when never set. The setter accepts any int.
        /// </summary>
        private int _filetype = 0;
        /// <summary>
        /// 0：全国地图，1：城市地图
        /// </summary>
        public int FileType
        {
            get { return _filetype; }
            set { _filetype = value; }
        }
        private string _filepath;
        ///<summary>
        ///资源文件名称
        ///</summary>
        public string FilePath
        {
            get { return _filepath; }
            set { _filepath = value; }
        }
        /// <summary>
        /// A long, so sizes above the int limit of about 2 GB still fit.
        /// </summary>
        private long _filesize;
        /// <summary>
        /// 文件大小。单位：字节
        /// </summary>
        public long FileSize
        {
            get { return _filesize; }
            set { _filesize = value; }
        }
        /// <summary>
        /// A hash string rather than a counter, so versions have no order. Two versions can only be
        /// compared as equal or different.
        /// </summary>
        private string _version;
        ///<summary>
        ///版本号(MD5散列值)
        ///</summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// Taken from the local clock at construction unless overwritten.
        /// </summary>
        private DateTime _createtime = DateTime.Now;
        ///<summary>
        ///下载开始时间
        ///</summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
        /// <summary>
        /// Nullable, so a record with no download yet can leave it unset, unlike CreateTime, which
        /// always has a value.
        /// </summary>
        private DateTime? _lastupdatetime;
        ///<summary>
        ///最近下载时间
        ///</summary>
        public DateTime? LastUpdateTime
        {
            get { return _lastupdatetime; }
            set { _lastupdatetime = value; }
        }
    }
    /// 
    /// 离线下载包
    /// 
    public class OfflinePackage
    {
        /// <summary>
        /// FileType has no initialiser here but still starts at 0, like OffLineFile's. CityID is a
        /// plain Guid, so a file with no city reads as Guid.Empty rather than null.
        /// </summary>
        private Guid _FileID;

        public Guid FileID
        {
            get { return _FileID; }
            set { _FileID = value; }
        }
        private int _FileType;

        public int FileType
        {
            get { return _FileType; }
            set { _FileType = value; }
        }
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
        private string _FilePath;

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        private string _Version;

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }
        private DateTime? _LastUpdateTime;

        public DateTime? LastUpdateTime
        {
            get { return _LastUpdateTime; }
            set { _LastUpdateTime = value; }
        }
    }

}
