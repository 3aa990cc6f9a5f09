/*
 * Reads and writes rows of the UserGroup table through DbHelperSQL. Add and Update share one typed
 * parameter set built by Parameters and Id. Add fills in a GroupID when the model has none, and
 * SyncAdd picks Update or Add after asking Exists. The search count and the paged search both get
 * their where text and parameters from SearchWhere, so they filter the same way. DataRowToModel
 * turns a result row back into the model and leaves empty columns at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
using LanveNo.Model;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:UserGroup
	/// </summary>
	public class UserGroup
	{
		public UserGroup()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid GroupID)
		{
			// The id is bound as a uniqueidentifier, and the answer comes from DbHelperSQL.Exists
			// on the count(1) query.
			return DbHelperSQL.Exists("select count(1) from [UserGroup] where GroupID=@GroupID", Id(GroupID));
		}
		/// <summary>
		/// 是否已有该名称的其他用户组（No为空时不排除任何组）
		/// </summary>
		public bool GetGroupNameExist(string LevelName, string No)
		{
			// The name parameter is built once and used by whichever of the two queries runs.
			SqlParameter name = new SqlParameter("@GroupName", SqlDbType.NVarChar, 100) { Value = LevelName };
			// With no No, every group counts, which fits checking a name before a group is
			// created. With a No, that group is excluded, so keeping a group's current name is not
			// reported as taken.
			if (string.IsNullOrEmpty(No))
				return DbHelperSQL.Exists("select count(1) from [UserGroup] where GroupName=@GroupName", name);
			// new Guid(No) throws FormatException when No is not GUID text.
			return DbHelperSQL.Exists("select count(1) from [UserGroup] where GroupName=@GroupName and GroupID<>@GroupID", name, Id(new Guid(No)));
		}
		/// <summary>
		/// 增加一条数据（未给GroupID时生成一个，写回model）
		/// </summary>
		public bool Add(LanveNo.Model.UserGroup model)
		{
			// Guid.Empty means no id yet. The new id is written back to the model, so the caller
			// can read it after the insert.
			if (model.GroupID == Guid.Empty)
				model.GroupID = Guid.NewGuid();
			string strSql = "insert into [UserGroup](GroupID,GroupName,LoginPageID,IsStop,Remark,SyncID,GroupType) values (@GroupID,@GroupName,@LoginPageID,@IsStop,@Remark,@SyncID,@GroupType)";
			// The same Parameters array serves Update, so the @-names in both statements must
			// match it.
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 同步写入服务器的用户组：已有则更新
		/// </summary>
		public void SyncAdd(LanveNo.Model.UserGroup model)
		{
			// The return values of Update and Add are not passed back to the caller.
			if (Exists(model.GroupID))
				Update(model);
			else
				Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.UserGroup model)
		{
			// GroupID appears only in the where clause, so the id itself never changes. The result
			// is false when no row has that id.
			string strSql = "update [UserGroup] set GroupName=@GroupName,LoginPageID=@LoginPageID,IsStop=@IsStop,Remark=@Remark,SyncID=@SyncID,GroupType=@GroupType where GroupID=@GroupID";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 更新停用状态，ID为一个用户组ID或ID列表（'a','b'）
		/// </summary>
		public bool UpdateStop(UpdateStop info)
		{
			// Success means User.UpdateStop, given this table and key column, reported more than
			// zero rows.
			return User.UpdateStop("UserGroup", "GroupID", info) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid GroupID)
		{
			return DbHelperSQL.ExecuteSql("delete from [UserGroup] where GroupID=@GroupID", Id(GroupID)) > 0;
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string GroupIDlist)
		{
			SqlParameter[] ps;
			// TableQuery.In returns the condition text and hands its parameters back through ps,
			// which go into the same ExecuteSql call.
			return DbHelperSQL.ExecuteSql("delete from [UserGroup] where " + TableQuery.In("GroupID", GroupIDlist, out ps), ps) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.UserGroup GetModel(Guid GroupID)
		{
			DataSet ds = DbHelperSQL.Query("select GroupID,GroupName,LoginPageID,IsStop,Remark,SyncID,GroupType from [UserGroup] where GroupID=@GroupID", Id(GroupID));
			// Only the first row is used, and the result is null when no group has the id.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select GroupID,GroupName,LoginPageID,IsStop,Remark,SyncID,GroupType from [UserGroup] ";
			// strWhere is appended as SQL text. A blank string lists all groups, and a null one
			// throws on Trim.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return TableQuery.Top("[UserGroup]", "GroupID,GroupName,LoginPageID,IsStop,Remark,SyncID,GroupType", Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("[UserGroup]", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return TableQuery.Page("[UserGroup]", "GroupID desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 按条件分页获取用户组（PageIndex从0开始，PageSize为0时不分页）
		/// </summary>
		public DataSet GetPagedUserGroupData(UserGroupSearch info)
		{
			List<SqlParameter> parameters;
			// ROW_NUMBER ordered by GroupName numbers the filtered rows from 1, so pages follow
			// name order.
			string strSql = "select * from (select ROW_NUMBER() OVER (order by GroupName) as RowNumber, T.* from [UserGroup] T" + SearchWhere(info, out parameters) + ") TT";
			// A PageSize of 0 or less returns every matching row.
			if (info.PageSize > 0)
			{
				strSql += " where TT.RowNumber > @Start and TT.RowNumber <= @End";
				// For example, PageIndex 2 and PageSize 10 give @Start 20 and @End 30, which
				// selects rows 21 through 30.
				parameters.Add(new SqlParameter("@Start", SqlDbType.Int) { Value = info.PageIndex * info.PageSize });
				parameters.Add(new SqlParameter("@End", SqlDbType.Int) { Value = (info.PageIndex + 1) * info.PageSize });
			}
			// The outer order by is needed because the subquery's row order does not carry into
			// the result.
			return DbHelperSQL.Query(strSql + " order by TT.RowNumber", parameters.ToArray());
		}
		/// <summary>
		/// 按条件的用户组数目
		/// </summary>
		public int GetUserGroupDataCount(UserGroupSearch info)
		{
			List<SqlParameter> parameters;
			// It uses the same SearchWhere as GetPagedUserGroupData, so the total matches the
			// pages.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from [UserGroup]" + SearchWhere(info, out parameters), parameters.ToArray()));
		}
		/// <summary>
		/// 查询条件：组名模糊匹配；IsStop_1不为0时按IsStop筛选
		/// </summary>
		private static string SearchWhere(UserGroupSearch info, out List<SqlParameter> parameters)
		{
			// Starting from "where 1=1" lets each filter be appended as " and ..." without
			// tracking which filter comes first.
			parameters = new List<SqlParameter>();
			string where = " where 1=1";
			if (!string.IsNullOrEmpty(info.GroupName))
			{
				where += " and GroupName like @GroupName";
				// The name is wrapped in %, so it matches anywhere in GroupName.
				parameters.Add(new SqlParameter("@GroupName", SqlDbType.NVarChar, 100) { Value = "%" + info.GroupName + "%" });
			}
			// IsStop_1 is a switch: when it is 0, IsStop is ignored and both stopped and active
			// groups match.
			if (info.IsStop_1 != 0)
			{
				where += " and IsStop=@IsStop";
				parameters.Add(new SqlParameter("@IsStop", SqlDbType.Bit, 1) { Value = info.IsStop });
			}
			return where;
		}
		/// <summary>
		/// 用户所在用户组的登录页面（菜单ID），没有时为空串
		/// </summary>
		public string GetUserMeunIDByUserID(string UserID)
		{
			object obj = DbHelperSQL.GetSingle("select g.LoginPageID from [UserGroup] g inner join [User] u on u.GroupID=g.GroupID where u.UserID=@UserID",
				new SqlParameter("@UserID", SqlDbType.NVarChar, 50) { Value = UserID });
			// A null result becomes an empty string. A DBNull LoginPageID also gives an empty
			// string through ToString.
			return obj == null ? "" : obj.ToString();
		}
		/// <summary>
		/// 某城市的用户所在的用户组（同步用）
		/// </summary>
		public DataSet GetServerGroup(string SyncCity)
		{
			// The IN subquery returns each group with at least one user in the given CityID, and
			// lists each group once.
			return DbHelperSQL.Query("select GroupID,GroupName,LoginPageID,IsStop,Remark,SyncID,GroupType from [UserGroup] where GroupID in (select GroupID from [User] where CityID=@CityID)",
				new SqlParameter("@CityID", SqlDbType.NVarChar, 50) { Value = SyncCity });
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.UserGroup DataRowToModel(DataRow row)
		{
			LanveNo.Model.UserGroup model = new LanveNo.Model.UserGroup();
			// A null row yields a model with default values rather than an exception.
			if (row != null)
			{
				// DBNull columns read as empty strings here, and such columns leave the model's
				// defaults in place.
				if (row["GroupID"].ToString() != "")
					model.GroupID = new Guid(row["GroupID"].ToString());
				model.GroupName = row["GroupName"].ToString();
				if (row["LoginPageID"].ToString() != "")
					model.LoginPageID = new Guid(row["LoginPageID"].ToString());
				// Both "1" and "True" count as set, so the flag reads correctly whether the column
				// arrives as a bool or a number.
				model.IsStop = row["IsStop"].ToString() == "1" || row["IsStop"].ToString().ToLower() == "true";
				model.Remark = row["Remark"].ToString();
				model.SyncID = row["SyncID"].ToString();
				if (row["GroupType"].ToString() != "")
					model.GroupType = int.Parse(row["GroupType"].ToString());
			}
			return model;
		}
		private static SqlParameter Id(Guid GroupID)
		{
			return new SqlParameter("@GroupID", SqlDbType.UniqueIdentifier, 16) { Value = GroupID };
		}
		/// <summary>
		/// The seven names match the @-names in both the insert and the update statements.
		/// </summary>
		private static SqlParameter[] Parameters(LanveNo.Model.UserGroup model)
		{
			return new SqlParameter[] {
				Id(model.GroupID),
				new SqlParameter("@GroupName", SqlDbType.NVarChar, 100) { Value = model.GroupName },
				new SqlParameter("@LoginPageID", SqlDbType.UniqueIdentifier, 16) { Value = model.LoginPageID },
				new SqlParameter("@IsStop", SqlDbType.Bit, 1) { Value = model.IsStop },
				new SqlParameter("@Remark", SqlDbType.NVarChar, 500) { Value = model.Remark },
				new SqlParameter("@SyncID", SqlDbType.NVarChar, 50) { Value = model.SyncID },
				new SqlParameter("@GroupType", SqlDbType.Int, 4) { Value = model.GroupType }
			};
		}
	}
}
