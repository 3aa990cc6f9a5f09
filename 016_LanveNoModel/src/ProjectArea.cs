/*
 * Holds one project area: its ID, its name, the Guid of the person in charge, a remark and a
 * creation time. The leader link is a non-nullable Guid, so an area without a leader reads as
 * Guid.Empty rather than null. CreateTime is filled from the local clock when the object is built
 * and keeps that value unless a stored one replaces it.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 工程区线
    /// 
    [Serializable]
    public class ProjectArea
    {
        private Guid _areaid;
        ///<summary>
        ///区域ID
        ///</summary>
        public Guid AreaID
        {
            get { return _areaid; }
            set { _areaid = value; }
        }
        private string _areaname;
        ///<summary>
        ///区域名称
        ///</summary>
        public string AreaName
        {
            get { return _areaname; }
            set { _areaname = value; }
        }
        private Guid _leaderid;
        ///<summary>
        ///区域负责人ID
        ///</summary>
        public Guid LeaderID
        {
            get { return _leaderid; }
            set { _leaderid = value; }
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
        private DateTime _createtime = DateTime.Now;
        ///<summary>
        ///创建时间
        ///</summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
    }
}
