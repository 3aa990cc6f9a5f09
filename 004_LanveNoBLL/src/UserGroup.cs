/*
 * Exposes user groups, keyed by a Guid GroupID, by forwarding calls to one LanveNo.DAL.UserGroup
 * instance. Beyond the basic record methods it offers paged search with a matching count, a bulk
 * status update, a menu lookup by user, a name check and server sync. GetModelList is the only
 * member that combines calls, running GetList and then DataTableToList.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.BLL
{
    /// <summary>
    /// 用户组
    /// </summary>
    public class UserGroup
    {
        /// <summary>
        /// One data-layer object per UserGroup instance, shared by all its methods.
        /// </summary>
        private readonly LanveNo.DAL.UserGroup dal = new LanveNo.DAL.UserGroup();
        public UserGroup()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(Guid GroupID)
        {
            return dal.Exists(GroupID);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(LanveNo.Model.UserGroup model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(LanveNo.Model.UserGroup model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(Guid GroupID)
        {

            return dal.Delete(GroupID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string GroupIDlist)
        {
            return dal.DeleteList(GroupIDlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public LanveNo.Model.UserGroup GetModel(Guid GroupID)
        {

            return dal.GetModel(GroupID);
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<LanveNo.Model.UserGroup> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the DataSet is converted, so that table must exist.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<LanveNo.Model.UserGroup> DataTableToList(DataTable dt)
        {
            List<LanveNo.Model.UserGroup> modelList = new List<LanveNo.Model.UserGroup>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                LanveNo.Model.UserGroup model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // Rows mapped to null by dal.DataRowToModel are left out; with no rows the
                    // result is an empty list.
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            // Calls this class's GetList(string), so it follows the same dal.GetList path as a
            // filtered call.
            return GetList("");
        }

        /// <summary>
        /// 总记录条数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }
        /// <summary>
        ///  分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="info">搜索条件</param>
        /// <returns>结果数据DataSet</returns>
        public DataSet GetPagedUserGroupData(UserGroupSearch info)
        {
            return dal.GetPagedUserGroupData(info);
        }

        /// <summary>
        /// 用户组数目
        /// </summary>
        public int GetUserGroupDataCount(UserGroupSearch info)
        {
            // Built from the same UserGroupSearch as GetPagedUserGroupData, so the count and the
            // page share their conditions.
            return dal.GetUserGroupDataCount(info);
        }

        /// <summary>
        /// 更新用户组状态
        /// </summary>
        public bool UpdateStop(UpdateStop info)
        {
            // Takes the same UpdateStop argument type that User.UpdateStop uses.
            return dal.UpdateStop(info);
        }

        public string GetUserMeunIDByUserID(string UserID)
        {
            // UserID is a string here, unlike the Guid keys used elsewhere in this class. The
            // result string is passed back as the data layer returns it.
            return dal.GetUserMeunIDByUserID(UserID);
        }

        /// <summary>
        /// 获取服务器的用户组
        /// </summary>
        public DataSet GetServerGroup(string SyncCity)
        {
            return dal.GetServerGroup(SyncCity);
        }

        /// <summary>
        /// 同步添加
        /// </summary>
        public void SyncAdd(LanveNo.Model.UserGroup userGroup)
        {
            // Returns void, so a caller gets no success flag from this layer.
            dal.SyncAdd(userGroup);
        }

        /// <summary>
        /// 判断用户单位是否存在
        /// </summary>
        public bool GetGroupNameExist(string LevelName, string No)
        {
            // Both strings are passed through in order, and the bool comes straight from the data
            // layer.
            return dal.GetGroupNameExist(LevelName,No);
        }
        #endregion  BasicMethod
    }
}
