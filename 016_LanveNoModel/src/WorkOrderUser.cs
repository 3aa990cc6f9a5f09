/*
 * Pairs a handling user Guid with a project Guid and an equipment type Guid, plus a remark and a
 * creation time taken from the local clock at construction. WorkOrderUserQuery extends it with
 * page index, page size and an area Guid, and both classes are marked [Serializable]. Every ID on
 * the base class is a non-nullable Guid, so a query object always has values for them, whether or
 * not they were set.
 */
using System;

namespace LanveNo.Model
{
    [Serializable]
    public class WorkOrderUser
    {

        private Guid _id;
        /// <summary>
        /// ID
        /// </summary>
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }


        private Guid _projectid;
        /// <summary>
        /// 项目ID
        /// </summary>
        public Guid ProjectID
        {
            get { return _projectid; }
            set { _projectid = value; }
        }

        private Guid _equiptypeid;
        /// <summary>
        /// 设备类型ID
        /// </summary>
        public Guid EquipTypeID
        {
            get { return _equiptypeid; }
            set { _equiptypeid = value; }
        }

        /// <summary>
        /// The handling user is a plain Guid, so it is never null, and nothing here checks that it
        /// names an existing user.
        /// </summary>
        private Guid _handleuserid;
        /// <summary>
        /// 处理人员
        /// </summary>
        public Guid HandleUserID
        {
            get { return _handleuserid; }
            set { _handleuserid = value; }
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
        /// This is set from DateTime.Now, in local time, at construction, and the setter replaces
        /// it.
        /// </summary>
        private DateTime _createtime = DateTime.Now;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
       

    }

    [Serializable]
    public class WorkOrderUserQuery : WorkOrderUser
    {
        /// <summary>
        /// Both paging values start at 0 and accept any int, with no check here.
        /// </summary>
        private int _pageindex = 0;
        /// <summary>
        /// 页码
        /// </summary>
        public int PageIndex
        {
            get { return _pageindex; }
            set { _pageindex = value; }
        }

        private int _pagesize = 0;
        /// <summary>
        /// 页面条数
        /// </summary>
        public int PageSize
        {
            get { return _pagesize; }
            set { _pagesize = value; }
        }

        /// <summary>
        /// The area starts as Guid.Empty and exists only on the query type, not on WorkOrderUser
        /// itself.
        /// </summary>
        private Guid _areaid = Guid.Empty;
        /// <summary>
        /// 区域ID
        /// </summary>
        public Guid AreaId
        {
            get { return _areaid; }
            set { _areaid = value; }
        }
    }
}
