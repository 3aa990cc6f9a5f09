/*
 * Exposes user records, keyed by a Guid UserID, by forwarding almost every call to one
 * LanveNo.DAL.User instance. That instance also supplies the DataSet queries for paging, role and
 * group lookups, area and project staff, and server sync. GetMobilesAndEmail is the one method
 * with real logic: it picks a group-based or user-based query and joins the non-blank Mobile and
 * Email values of the result into two comma-separated strings. GetModelList runs GetList and then
 * DataTableToList to turn the first table into models.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
using System.Text;
namespace LanveNo.BLL
{
    /// <summary>
    /// 用户
    /// </summary>
    public class User
    {
        private readonly LanveNo.DAL.User dal = new LanveNo.DAL.User();

        /// <summary>
        /// 用户 默认构造函数
        /// </summary>
        public User()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(Guid UserID)
        {
            return dal.Exists(UserID);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(LanveNo.Model.User model)
        {
            // Returns the data layer's bool. AddUser below makes the same dal.Add call, while
            // AddEx returns an int code instead.
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(LanveNo.Model.User model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(Guid UserID)
        {

            return dal.Delete(UserID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string UserIDlist)
        {
            return dal.DeleteList(UserIDlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public LanveNo.Model.User GetModel(Guid UserID)
        {

            return dal.GetModel(UserID);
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
        public List<LanveNo.Model.User> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Relies on the DataSet having at least one table; only Tables[0] is read.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<LanveNo.Model.User> DataTableToList(DataTable dt)
        {
            List<LanveNo.Model.User> modelList = new List<LanveNo.Model.User>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                LanveNo.Model.User model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // Null models from dal.DataRowToModel are skipped, and an empty table gives an
                    // empty list rather than null.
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
        /// 获取用户数据,分页获取用户数据
        /// </summary>
        /// <param name="info">搜索条件</param>
        /// <returns>结果数据DataSet</returns>
        public DataSet GetPagedUserData(UserSearch info)
        {
            return dal.GetPagedUserData(info);
        }

        /// <summary>
        /// 用户数目
        /// </summary>
        /// <param name="info">搜索条件</param>
        public int GetUserDataCount(UserSearch info)
        {
            // Takes the same UserSearch as GetPagedUserData, so a caller can get one page and the
            // total count from one set of conditions.
            return dal.GetUserDataCount(info);
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="userInfo">添加的用户信息</param>
        /// <returns>是否添加成功</returns>
        public bool AddUser(LanveNo.Model.User userInfo)
        {
            // The result of dal.Add is passed on to the caller.
            return dal.Add(userInfo);
        }

        /// <summary>
        /// 获取用户有权限的菜单
        /// </summary>
        public DataSet GetUserModuleInfo(SUser userInfo)
        {
            return dal.GetUserModuleInfo(userInfo);
        }

        /// <summary>
        /// 通过姓名来获取用户模型
        /// </summary>
        public LanveNo.Model.User GetModel(string Name)
        {

            // This overload is chosen when a string is passed; the Guid overload above is used for
            // a UserID.
            return dal.GetModel(Name);
        }

        public void Delete()
        {
            // No key is passed, so what this parameterless Delete removes is decided in the data
            // layer.
            dal.Delete();
        }

        /// <summary>
        /// 添加用户，返回新增用户的CityID 或-1 ,-2（-1没有该单位，-2 名称重复） 
        /// </summary>
        public int AddEx(LanveNo.Model.User model)
        {
            return dal.AddEx(model);
        }

        /// <summary>
        /// 根据角色和单位获取用户
        /// </summary>
        public DataSet GetUserByRoleAndGroup(SeeUser SeeUserData)
        {
            return dal.GetUserByRoleAndGroup(SeeUserData);
        }

        /// <summary>
        /// 批量更新用户状态
        /// </summary>
        public bool UpdateStop(UpdateStop info)
        {
            return dal.UpdateStop(info);
        }

        /// <summary>
        /// Builds comma-separated mobile and email lists for one user or for a whole group. ID is
        /// passed as a string and is read as a group ID when isGroup is true, otherwise as a user
        /// ID.
        /// </summary>
        public void GetMobilesAndEmail(string ID, bool isGroup, out string Mobiles, out string Emails)
        {
            // Both outputs start empty, so a null DataSet from either query leaves the caller with
            // empty strings rather than null.
            Mobiles = string.Empty;
            Emails = string.Empty;
            DataTable dt = null;
            DataSet ds;
            if (isGroup)
            {
                ds = dal.GetUserMobilesAndEmailByGroupID(ID);
                if (ds != null)
                    dt = ds.Tables[0];
            }
            else
            {
                ds = dal.GetUserMobilesAndEmailByUserID(ID);
                if (ds != null)
                    dt = ds.Tables[0];
            }
            if (dt != null)
            {
                StringBuilder sm = new StringBuilder();
                StringBuilder sl = new StringBuilder();

                foreach (DataRow dr in dt.Rows)
                {
                    // ToString on a DBNull column gives an empty string, which the whitespace
                    // checks below drop along with blank values.
                    string Mobile = dr["Mobile"].ToString();
                    string Email = dr["Email"].ToString();
                    if (!string.IsNullOrWhiteSpace(Mobile))
                        sm.Append(Mobile + ",");
                    if (!string.IsNullOrWhiteSpace(Email))
                        sl.Append(Email + ",");
                }
                // Every kept value was appended with a trailing comma, so the last character is
                // cut off. Rows (m1, e1), (blank, e2) and (m3, blank) give Mobiles m1,m3 and
                // Emails e1,e2.
                if (sm.Length > 0)
                    sm.Remove(sm.Length - 1, 1);
                Mobiles = sm.ToString();
                if (sl.Length > 0)
                    sl.Remove(sl.Length - 1, 1);
                Emails = sl.ToString();
            }
        }

        /// <summary>
        /// 移动用户
        /// </summary>
        public bool MoveUserTo(SeeUser MoveUser)
        {
            // Takes the same SeeUser type that GetUserByRoleAndGroup uses.
            return dal.MoveUserTo(MoveUser);
        }

        /// <summary>
        /// 重置密码
        /// </summary>
        public bool ResetPass(ResetPass info)
        {
            return dal.ResetPass(info);
        }

        public string GetDbConnection()
        {
            return dal.GetDbConnection();
        }

        public string GetClientDbConnection()
        {
            return dal.GetClientDbConnection();
        }

        public DataSet GetUserRoleRightData(Guid userid)
        {
            return dal.GetUserRoleRightData(userid);
        }

        /// <summary>
        /// 获取服务器的用户
        /// </summary>
        public DataSet GetServerUser(string SyncCity)
        {
            return dal.GetServerUser(SyncCity);
        }

        public void SyncAdd(LanveNo.Model.User user)
        {
            // Returns nothing, so this layer reports no success or failure for a synced user.
            dal.SyncAdd(user);
        }

        /// <summary>
        /// 获取全部用户和用户组
        /// </summary>
        public DataSet GetUserAndUserGroup()
        {
            return dal.GetUserAndUserGroup();
        }

        /// <summary>
        /// 获取全部用户
        /// </summary>
        public DataSet GetAllUser()
        {
            return dal.GetAllUser();
        }
        /// <summary>
        /// 根据权限获取用户（注：省级按照城市获取、企业按照单位获取）
        /// </summary>
        public DataSet GetUserDataByCityID(UserQuery Query)
        {
            return dal.GetUserDataByCityID(Query);
        }

        /// <summary>
        /// 获取区域下人员（有权限按照区域分派工单）
        /// </summary>
        public DataSet GetUserDataByAreaID(Guid AreaID)
        {
            return dal.GetUserDataByAreaID(AreaID);
        }

        /// <summary>
        /// 获取工程中区域的负责人员
        /// </summary>
        public DataSet GetProjectAreaLeaderData(Guid ProjectID)
        {
            return dal.GetProjectAreaLeaderData(ProjectID);
        }

        /// <summary>
        /// 获取工程中公共人员
        /// </summary>
        public DataSet GetProjectCommonUserData(Guid ProjectID)
        {
            return dal.GetProjectCommonUserData(ProjectID);
        }
        #endregion  BasicMethod
    }
}
