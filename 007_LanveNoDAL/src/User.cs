/*
 * Accesses the User table, keyed by a GUID UserID, and queries its joins to UserGroup, Role,
 * RoleModule and ProjectArea through DbHelperSQL. Add and Update stamp RowVersion with the current
 * time and send the full Fields column set built by Parameters; AddEx and SyncAdd wrap them with
 * existence checks. Single rows go through First and DataRowToModel, where ToGuid turns empty
 * columns into null. GetPagedUserData and GetUserDataCount share SearchWhere, so a page and its
 * total filter the same way. The static UpdateStop takes a table and an ID column, so it is not
 * tied to User.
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
	/// 数据访问类:User
	/// </summary>
	public class User
	{
		/// <summary>
		/// The column list shared by the insert, every full-row select and DataRowToModel. Its
		/// order must match the VALUES placeholders in Add.
		/// </summary>
		private const string Fields = "UserID,AreaID,GroupID,RoleID,Name,UserName,PasswordHash,PasswordSalt,UserType,Email,Tel,Mobile,IsStop,Addr,Remark,CreateTime,SyncID,RowVersion,FirstProfessionalID,AssistantProfessionalID,CityID,ProjectID";
		public User()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid UserID)
		{
			return DbHelperSQL.Exists("select count(1) from [User] where UserID=@UserID", Id("@UserID", UserID));
		}
		/// <summary>
		/// 增加一条数据（未给UserID时生成一个，写回model）
		/// </summary>
		public bool Add(LanveNo.Model.User model)
		{
			// A UserID the caller gave is kept; SyncAdd relies on this to insert a user under its
			// existing ID.
			if (model.UserID == Guid.Empty)
				model.UserID = Guid.NewGuid();
			// RowVersion is written back to the model, so after the call the caller holds the
			// stamp that was stored.
			model.RowVersion = DateTime.Now;
			string strSql = "insert into [User](" + Fields + ") values (@UserID,@AreaID,@GroupID,@RoleID,@Name,@UserName,@PasswordHash,@PasswordSalt,@UserType,@Email,@Tel,@Mobile,@IsStop,@Addr,@Remark,@CreateTime,@SyncID,@RowVersion,@FirstProfessionalID,@AssistantProfessionalID,@CityID,@ProjectID)";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 添加用户：-1 没有该单位（用户组），-2 登录名重复，否则为写入的行数
		/// </summary>
		public int AddEx(LanveNo.Model.User model)
		{
			// The group check runs before the user-name check, so a missing group returns -1 even
			// when the name is also taken.
			if (!DbHelperSQL.Exists("select count(1) from [UserGroup] where GroupID=@GroupID", Id("@GroupID", model.GroupID)))
				return -1;
			// A UserName that is already taken returns -2 before any insert is tried.
			if (DbHelperSQL.Exists("select count(1) from [User] where UserName=@UserName", Text("@UserName", model.UserName)))
				return -2;
			// Returns 1 on success and 0 when Add wrote nothing.
			return Add(model) ? 1 : 0;
		}
		/// <summary>
		/// 同步写入服务器的用户：已有则更新
		/// </summary>
		public void SyncAdd(LanveNo.Model.User model)
		{
			// Add keeps the non-empty UserID, so a user not yet present is inserted under the same
			// ID.
			if (Exists(model.UserID))
				Update(model);
			else
				Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.User model)
		{
			// Every column except UserID is overwritten with the model's values as they are,
			// including fields the caller left unset.
			model.RowVersion = DateTime.Now;
			string strSql = "update [User] set AreaID=@AreaID,GroupID=@GroupID,RoleID=@RoleID,Name=@Name,UserName=@UserName,PasswordHash=@PasswordHash,PasswordSalt=@PasswordSalt,UserType=@UserType,Email=@Email,Tel=@Tel,Mobile=@Mobile,IsStop=@IsStop,Addr=@Addr,Remark=@Remark,CreateTime=@CreateTime,SyncID=@SyncID,RowVersion=@RowVersion,FirstProfessionalID=@FirstProfessionalID,AssistantProfessionalID=@AssistantProfessionalID,CityID=@CityID,ProjectID=@ProjectID where UserID=@UserID";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 批量更新停用状态，ID为一个用户ID或ID列表（'a','b'）
		/// </summary>
		public bool UpdateStop(UpdateStop info)
		{
			// Returns true when at least one row changed.
			return UpdateStop("User", "UserID", info) > 0;
		}
		/// <summary>
		/// 重置密码
		/// </summary>
		public bool ResetPass(ResetPass info)
		{
			// All three values, UserID included, are sent as NVarChar(200) text, and SQL Server
			// converts the UserID text for the comparison.
			return DbHelperSQL.ExecuteSql("update [User] set PasswordHash=@PasswordHash,PasswordSalt=@PasswordSalt where UserID=@UserID",
				Text("@PasswordHash", info.PasswordHash), Text("@PasswordSalt", info.PasswordSalt), Text("@UserID", info.UserID)) > 0;
		}
		/// <summary>
		/// 把SelLst中的用户移到ColumnName列（GroupID、RoleID、AreaID）的值ColumnValue
		/// </summary>
		public bool MoveUserTo(SeeUser MoveUser)
		{
			// A null or empty list returns false without running any update.
			if (MoveUser.SelLst == null || MoveUser.SelLst.Count == 0)
				return false;
			List<SqlParameter> parameters = new List<SqlParameter> { Text("@ColumnValue", MoveUser.ColumnValue) };
			List<string> names = new List<string>();
			foreach (string id in MoveUser.SelLst)
			{
				// Each ID gets its own parameter: a list of "a","b" gives "UserID in (@U0,@U1)",
				// with @ColumnValue first in the parameter list.
				names.Add("@U" + names.Count);
				parameters.Add(Text(names[names.Count - 1], id));
			}
			// ColumnName goes into the SQL text in brackets, while the value and the IDs are
			// parameters. ColumnValue is sent as text whatever column is named.
			return DbHelperSQL.ExecuteSql("update [User] set [" + MoveUser.ColumnName + "]=@ColumnValue where UserID in (" + string.Join(",", names) + ")", parameters.ToArray()) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid UserID)
		{
			return DbHelperSQL.ExecuteSql("delete from [User] where UserID=@UserID", Id("@UserID", UserID)) > 0;
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string UserIDlist)
		{
			SqlParameter[] ps;
			return DbHelperSQL.ExecuteSql("delete from [User] where " + TableQuery.In("UserID", UserIDlist, out ps), ps) > 0;
		}
		/// <summary>
		/// 删除全部数据
		/// </summary>
		public void Delete()
		{
			DbHelperSQL.Delete("User");
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.User GetModel(Guid UserID)
		{
			// Mapped through First, so no match returns null.
			return First(DbHelperSQL.Query("select " + Fields + " from [User] where UserID=@UserID", Id("@UserID", UserID)));
		}
		/// <summary>
		/// 按姓名得到一个对象实体
		/// </summary>
		public LanveNo.Model.User GetModel(string Name)
		{
			// If several users share the Name, only the first returned row is mapped.
			return First(DbHelperSQL.Query("select " + Fields + " from [User] where Name=@Name", Text("@Name", Name)));
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select " + Fields + " from [User] ";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return TableQuery.Top("[User]", Fields, Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("[User]", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			// A blank orderby falls back to "UserID desc".
			return TableQuery.Page("[User]", "UserID desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 按条件分页获取用户（PageIndex从0开始，PageSize为0时不分页），带用户组名和角色名
		/// </summary>
		public DataSet GetPagedUserData(UserSearch info)
		{
			List<SqlParameter> parameters;
			// Rows are filtered and then numbered by UserName. The left joins keep users with no
			// group or role, giving a null GroupName or RoleName.
			string strSql = "select * from (select ROW_NUMBER() OVER (order by u.UserName) as RowNumber, u.*, g.GroupName, r.RoleName from [User] u left join [UserGroup] g on g.GroupID=u.GroupID left join [Role] r on r.RoleID=u.RoleID" + SearchWhere(info, out parameters) + ") TT";
			if (info.PageSize > 0)
			{
				strSql += " where TT.RowNumber > @Start and TT.RowNumber <= @End";
				// PageIndex is 0-based and @Start is exclusive: PageIndex 2 with PageSize 20 keeps
				// rows 41 to 60. A PageSize of zero or less returns every match.
				parameters.Add(new SqlParameter("@Start", SqlDbType.Int) { Value = info.PageIndex * info.PageSize });
				parameters.Add(new SqlParameter("@End", SqlDbType.Int) { Value = (info.PageIndex + 1) * info.PageSize });
			}
			return DbHelperSQL.Query(strSql + " order by TT.RowNumber", parameters.ToArray());
		}
		/// <summary>
		/// 按条件的用户数目
		/// </summary>
		public int GetUserDataCount(UserSearch info)
		{
			List<SqlParameter> parameters;
			// No joins are needed because SearchWhere refers only to u columns, so the total
			// matches the paged list.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from [User] u" + SearchWhere(info, out parameters), parameters.ToArray()));
		}
		/// <summary>
		/// 查询条件：姓名、登录名模糊匹配，用户组、角色；IsStop_1不为0时按IsStop筛选
		/// </summary>
		private static string SearchWhere(UserSearch info, out List<SqlParameter> parameters)
		{
			parameters = new List<SqlParameter>();
			string where = " where 1=1";
			if (!string.IsNullOrEmpty(info.Name))
			{
				where += " and u.Name like @Name";
				// The value is wrapped in % for a contains match, so any % or _ the user types
				// also acts as a LIKE wildcard.
				parameters.Add(Text("@Name", "%" + info.Name + "%"));
			}
			if (!string.IsNullOrEmpty(info.UserName))
			{
				where += " and u.UserName like @UserName";
				parameters.Add(Text("@UserName", "%" + info.UserName + "%"));
			}
			if (info.GroupID != Guid.Empty)
			{
				where += " and u.GroupID=@GroupID";
				parameters.Add(Id("@GroupID", info.GroupID));
			}
			if (info.RoleID != Guid.Empty)
			{
				where += " and u.RoleID=@RoleID";
				parameters.Add(Id("@RoleID", info.RoleID));
			}
			// IsStop_1 only turns the filter on; the value compared is IsStop.
			if (info.IsStop_1 != 0)
			{
				where += " and u.IsStop=@IsStop";
				parameters.Add(new SqlParameter("@IsStop", SqlDbType.Bit, 1) { Value = info.IsStop });
			}
			return where;
		}
		/// <summary>
		/// 用户角色有权限的模块
		/// </summary>
		public DataSet GetUserModuleInfo(SUser userInfo)
		{
			// The inner join returns nothing for a user without RoleModule rows. UserID is sent as
			// text.
			return DbHelperSQL.Query("select rm.ModuleName from [RoleModule] rm inner join [User] u on u.RoleID=rm.RoleID where u.UserID=@UserID order by rm.ModuleName", Text("@UserID", userInfo.UserID));
		}
		/// <summary>
		/// 用户的角色与权限（每个模块一行）
		/// </summary>
		public DataSet GetUserRoleRightData(Guid userid)
		{
			// The inner join to Role drops users without a role. The left join to RoleModule gives
			// one row with a null ModuleName for a role that has no modules.
			return DbHelperSQL.Query("select u.UserID,r.RoleID,r.RoleName,r.IsControl,r.IsSetup,rm.ModuleName from [User] u inner join [Role] r on r.RoleID=u.RoleID left join [RoleModule] rm on rm.RoleID=r.RoleID where u.UserID=@UserID", Id("@UserID", userid));
		}
		/// <summary>
		/// ColumnName列（GroupID、RoleID）为ColumnValue的用户，带用户组名和角色名
		/// </summary>
		public DataSet GetUserByRoleAndGroup(SeeUser SeeUserData)
		{
			// ColumnName is placed in brackets in the SQL text; ColumnValue is sent as a text
			// parameter.
			return DbHelperSQL.Query("select u.UserID,u.Name,u.UserName,u.GroupID,g.GroupName,u.RoleID,r.RoleName from [User] u left join [UserGroup] g on g.GroupID=u.GroupID left join [Role] r on r.RoleID=u.RoleID where u.[" + SeeUserData.ColumnName + "]=@ColumnValue order by u.UserName",
				Text("@ColumnValue", SeeUserData.ColumnValue));
		}
		/// <summary>
		/// 用户组全部用户的手机和邮箱
		/// </summary>
		public DataSet GetUserMobilesAndEmailByGroupID(string ID)
		{
			// ID is sent as text and compared with GroupID.
			return DbHelperSQL.Query("select Mobile,Email from [User] where GroupID=@ID order by UserName", Text("@ID", ID));
		}
		/// <summary>
		/// 一个用户的手机和邮箱
		/// </summary>
		public DataSet GetUserMobilesAndEmailByUserID(string ID)
		{
			return DbHelperSQL.Query("select Mobile,Email from [User] where UserID=@ID", Text("@ID", ID));
		}
		/// <summary>
		/// 数据库连接串
		/// </summary>
		public string GetDbConnection()
		{
			// This method and GetClientDbConnection both return the same DbHelperSQL field.
			return DbHelperSQL.connectionString;
		}
		/// <summary>
		/// 客户端使用的数据库连接串（同一数据库）
		/// </summary>
		public string GetClientDbConnection()
		{
			return DbHelperSQL.connectionString;
		}
		/// <summary>
		/// 某城市的用户（同步用）
		/// </summary>
		public DataSet GetServerUser(string SyncCity)
		{
			// SyncCity is sent as text for the CityID comparison.
			return DbHelperSQL.Query("select " + Fields + " from [User] where CityID=@CityID", Text("@CityID", SyncCity));
		}
		/// <summary>
		/// 全部用户（表0）和全部用户组（表1）
		/// </summary>
		public DataSet GetUserAndUserGroup()
		{
			// Two statements in one batch fill two tables: users in Tables[0] and groups in
			// Tables[1].
			return DbHelperSQL.Query("select " + Fields + " from [User] order by UserName;select GroupID,GroupName,LoginPageID,IsStop,Remark,SyncID,GroupType from [UserGroup] order by GroupName");
		}
		/// <summary>
		/// 全部用户
		/// </summary>
		public DataSet GetAllUser()
		{
			return DbHelperSQL.Query("select " + Fields + " from [User] order by UserName");
		}
		/// <summary>
		/// 城市的用户，给出UserType时只取该类型
		/// </summary>
		public DataSet GetUserDataByCityID(UserQuery Query)
		{
			// A null or empty UserType means every user type in the city.
			if (string.IsNullOrEmpty(Query.UserType))
				return DbHelperSQL.Query("select " + Fields + " from [User] where CityID=@CityID order by UserName", Id("@CityID", Query.CityID));
			return DbHelperSQL.Query("select " + Fields + " from [User] where CityID=@CityID and UserType=@UserType order by UserName", Id("@CityID", Query.CityID), Text("@UserType", Query.UserType));
		}
		/// <summary>
		/// 区域下的用户
		/// </summary>
		public DataSet GetUserDataByAreaID(Guid AreaID)
		{
			return DbHelperSQL.Query("select " + Fields + " from [User] where AreaID=@AreaID order by UserName", Id("@AreaID", AreaID));
		}
		/// <summary>
		/// 工程中各区域的负责人
		/// </summary>
		public DataSet GetProjectAreaLeaderData(Guid ProjectID)
		{
			// Filters on the leader's ProjectID, not the area's. The Guid is sent as hyphenated
			// text, the same way Parameters writes ProjectID as NVarChar.
			return DbHelperSQL.Query("select a.AreaID,a.AreaName,u.UserID,u.Name,u.UserName,u.Mobile,u.Email from [ProjectArea] a inner join [User] u on u.UserID=a.LeaderID where u.ProjectID=@ProjectID order by a.AreaName",
				Text("@ProjectID", ProjectID.ToString()));
		}
		/// <summary>
		/// 工程中不属于任何区域的用户
		/// </summary>
		public DataSet GetProjectCommonUserData(Guid ProjectID)
		{
			// A user counts as having no area when AreaID is NULL or equals Guid.Empty.
			return DbHelperSQL.Query("select " + Fields + " from [User] where ProjectID=@ProjectID and (AreaID is null or AreaID=@NoArea) order by UserName",
				Text("@ProjectID", ProjectID.ToString()), Id("@NoArea", Guid.Empty));
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.User DataRowToModel(DataRow row)
		{
			LanveNo.Model.User model = new LanveNo.Model.User();
			if (row != null)
			{
				// The four main IDs fall back to Guid.Empty when empty; the professional and city
				// IDs below stay null.
				model.UserID = ToGuid(row["UserID"]) ?? Guid.Empty;
				model.AreaID = ToGuid(row["AreaID"]) ?? Guid.Empty;
				model.GroupID = ToGuid(row["GroupID"]) ?? Guid.Empty;
				model.RoleID = ToGuid(row["RoleID"]) ?? Guid.Empty;
				model.Name = row["Name"].ToString();
				model.UserName = row["UserName"].ToString();
				model.PasswordHash = row["PasswordHash"].ToString();
				model.PasswordSalt = row["PasswordSalt"].ToString();
				if (row["UserType"].ToString() != "")
					model.UserType = int.Parse(row["UserType"].ToString());
				model.Email = row["Email"].ToString();
				model.Tel = row["Tel"].ToString();
				model.Mobile = row["Mobile"].ToString();
				// "1" or a case-insensitive "true" counts as stopped; NULL reads as empty and
				// gives false.
				model.IsStop = row["IsStop"].ToString() == "1" || row["IsStop"].ToString().ToLower() == "true";
				model.Addr = row["Addr"].ToString();
				model.Remark = row["Remark"].ToString();
				if (row["CreateTime"].ToString() != "")
					model.CreateTime = DateTime.Parse(row["CreateTime"].ToString());
				model.SyncID = row["SyncID"].ToString();
				if (row["RowVersion"].ToString() != "")
					model.RowVersion = DateTime.Parse(row["RowVersion"].ToString());
				model.FirstProfessionalID = ToGuid(row["FirstProfessionalID"]);
				model.AssistantProfessionalID = ToGuid(row["AssistantProfessionalID"]);
				model.CityID = ToGuid(row["CityID"]);
				model.ProjectID = row["ProjectID"].ToString();
			}
			return model;
		}
		/// <summary>
		/// Returns null when the first table has no rows; otherwise only the first row is mapped.
		/// </summary>
		private LanveNo.Model.User First(DataSet ds)
		{
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		private static Guid? ToGuid(object value)
		{
			// DBNull's ToString is empty, so NULL columns become null; text that is not a GUID
			// throws FormatException.
			return value == null || value.ToString() == "" ? (Guid?)null : new Guid(value.ToString());
		}
		private static SqlParameter Id(string name, Guid value)
		{
			return new SqlParameter(name, SqlDbType.UniqueIdentifier, 16) { Value = value };
		}
		private static SqlParameter Text(string name, string value)
		{
			// Every text parameter made here is NVarChar(200), whatever the column.
			return new SqlParameter(name, SqlDbType.NVarChar, 200) { Value = value };
		}
		/// <summary>
		/// 更新表的停用状态：一个Guid作参数，其他按现成的ID列表原样拼接
		/// </summary>
		internal static int UpdateStop(string table, string idColumn, UpdateStop info)
		{
			// Any non-zero IsStop means stopped.
			SqlParameter isStop = new SqlParameter("@IsStop", SqlDbType.Bit, 1) { Value = info.IsStop != 0 };
			// A boxed Guid is sent as a parameter. Any other ID is placed into the IN list as its
			// text, for example "'a','b'".
			if (info.ID is Guid)
				return DbHelperSQL.ExecuteSql("update [" + table + "] set IsStop=@IsStop where " + idColumn + "=@ID", isStop, Id("@ID", (Guid)info.ID));
			return DbHelperSQL.ExecuteSql("update [" + table + "] set IsStop=@IsStop where " + idColumn + " in (" + info.ID + ")", isStop);
		}
		private static SqlParameter[] Parameters(LanveNo.Model.User model)
		{
			// Twenty-two parameters, one per Fields column. Update uses all of them, with @UserID
			// in its WHERE clause.
			return new SqlParameter[] {
				Id("@UserID", model.UserID),
				Id("@AreaID", model.AreaID),
				Id("@GroupID", model.GroupID),
				Id("@RoleID", model.RoleID),
				new SqlParameter("@Name", SqlDbType.NVarChar, 50) { Value = model.Name },
				new SqlParameter("@UserName", SqlDbType.NVarChar, 50) { Value = model.UserName },
				new SqlParameter("@PasswordHash", SqlDbType.NVarChar, 200) { Value = model.PasswordHash },
				new SqlParameter("@PasswordSalt", SqlDbType.NVarChar, 200) { Value = model.PasswordSalt },
				new SqlParameter("@UserType", SqlDbType.Int, 4) { Value = model.UserType },
				new SqlParameter("@Email", SqlDbType.NVarChar, 100) { Value = model.Email },
				new SqlParameter("@Tel", SqlDbType.NVarChar, 50) { Value = model.Tel },
				new SqlParameter("@Mobile", SqlDbType.NVarChar, 50) { Value = model.Mobile },
				new SqlParameter("@IsStop", SqlDbType.Bit, 1) { Value = model.IsStop },
				new SqlParameter("@Addr", SqlDbType.NVarChar, 200) { Value = model.Addr },
				new SqlParameter("@Remark", SqlDbType.NVarChar, 500) { Value = model.Remark },
				new SqlParameter("@CreateTime", SqlDbType.DateTime) { Value = model.CreateTime },
				new SqlParameter("@SyncID", SqlDbType.NVarChar, 50) { Value = model.SyncID },
				new SqlParameter("@RowVersion", SqlDbType.DateTime) { Value = model.RowVersion },
				new SqlParameter("@FirstProfessionalID", SqlDbType.UniqueIdentifier, 16) { Value = model.FirstProfessionalID },
				new SqlParameter("@AssistantProfessionalID", SqlDbType.UniqueIdentifier, 16) { Value = model.AssistantProfessionalID },
				new SqlParameter("@CityID", SqlDbType.UniqueIdentifier, 16) { Value = model.CityID },
				new SqlParameter("@ProjectID", SqlDbType.NVarChar, 50) { Value = model.ProjectID }
			};
		}
	}
}
