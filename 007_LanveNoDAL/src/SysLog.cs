/*
 * Reads and writes rows of the SysLog table, and the SysLogConfig table, through DbHelperSQL.
 * Writes build their parameters from a model through Parameters and Id. Single-row reads turn the
 * first DataRow into a model with DataRowToModel. Top-N, count, paging and multi-ID delete are
 * handed to TableQuery along with the table name and column list. The two search methods share one
 * WHERE builder, so the paged list and its count filter the same way. The class has no fields, so
 * instances carry no state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:SysLog
	/// </summary>
	public class SysLog
	{
		public SysLog()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid No)
		{
			// Id builds the @No parameter used here, in Delete and GetModel, and as the first
			// insert parameter.
			return DbHelperSQL.Exists("select count(1) from [SysLog] where No=@No", Id(No));
		}
		/// <summary>
		/// 增加一条数据，返回新记录的No
		/// </summary>
		public Guid Add(LanveNo.Model.SysLog model)
		{
			// Any No the caller set is overwritten, and the new GUID is written back into the
			// model before the insert runs.
			model.No = Guid.NewGuid();
			// If ExecuteSql gives zero or less, the result is Guid.Empty instead of the new No.
			return DbHelperSQL.ExecuteSql(Insert, Parameters(model)) > 0 ? model.No : Guid.Empty;
		}
		/// <summary>
		/// 增加一条数据，返回记录的LogID
		/// </summary>
		public long AddEx(LanveNo.Model.SysLog model)
		{
			model.No = Guid.NewGuid();
			// Both statements run as one batch, so SQL Server's @@IDENTITY yields the identity
			// value this insert generated in the same session. The GUID No is only left in the
			// model.
			return Convert.ToInt64(DbHelperSQL.GetSingle(Insert + ";select @@IDENTITY", Parameters(model)));
		}
		/// <summary>
		/// Shared by Add and AddEx; its @-names must match the names Parameters builds.
		/// </summary>
		private const string Insert = "insert into [SysLog](No,[Time],UserID,Content,OperType,HostName,ClientIP,AppType) values (@No,@Time,@UserID,@Content,@OperType,@HostName,@ClientIP,@AppType)";
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid No)
		{
			return DbHelperSQL.ExecuteSql("delete from [SysLog] where No=@No", Id(No)) > 0;
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string Nolist)
		{
			SqlParameter[] ps;
			// TableQuery.In turns a list such as 'a','b' into "No in (@In0,@In1)" and fills ps
			// with one parameter per item.
			return DbHelperSQL.ExecuteSql("delete from [SysLog] where " + TableQuery.In("No", Nolist, out ps), ps) > 0;
		}
		/// <summary>
		/// 清空数据表
		/// </summary>
		public void Delete()
		{
			DbHelperSQL.Delete("SysLog");
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SysLog GetModel(Guid No)
		{
			DataSet ds = DbHelperSQL.Query("select No,[Time],UserID,Content,OperType,HostName,ClientIP,AppType from [SysLog] where No=@No", Id(No));
			// Only the first row is mapped; no match returns null.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select No,[Time],UserID,Content,OperType,HostName,ClientIP,AppType from [SysLog] ";
			// strWhere must not be null because Trim is called on it. A blank or whitespace value
			// means no WHERE clause; any other text is appended unchanged.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			// A Top of zero or less returns all rows. filedOrder sets the row numbering and must
			// not be empty.
			return TableQuery.Top("[SysLog]", "No,[Time],UserID,Content,OperType,HostName,ClientIP,AppType", Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("[SysLog]", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			// "No desc" is used when orderby is blank; startIndex and endIndex are 1-based and
			// inclusive.
			return TableQuery.Page("[SysLog]", "No desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 按条件分页查询日志，新的在前，带用户姓名（PageIndex从1开始，PageSize为0时不分页）
		/// </summary>
		public DataSet GetSysLogBySearch(LanveNo.Model.SysLogSearch info)
		{
			List<SqlParameter> parameters;
			// Rows are filtered first and then numbered newest first. The left join keeps logs
			// whose UserID has no User row; those rows get a null UserName.
			string strSql = "select * from (select ROW_NUMBER() OVER (order by l.[Time] desc) as RowNumber, l.No,l.[Time],l.UserID,u.Name as UserName,l.Content,l.OperType,l.HostName,l.ClientIP,l.AppType from [SysLog] l left join [User] u on u.UserID=l.UserID" + SearchWhere(info, out parameters) + ") TT";
			// A PageSize of zero or less skips the row-number filter and returns every matching
			// row.
			if (info.PageSize > 0)
			{
				strSql += " where TT.RowNumber between @Start and @End";
				// PageIndex is 1-based: PageIndex 2 with PageSize 20 gives @Start 21 and @End 40,
				// both inclusive.
				parameters.Add(new SqlParameter("@Start", SqlDbType.Int) { Value = (info.PageIndex - 1) * info.PageSize + 1 });
				parameters.Add(new SqlParameter("@End", SqlDbType.Int) { Value = info.PageIndex * info.PageSize });
			}
			// The outer ORDER BY is needed because numbering rows inside the derived table does
			// not by itself fix the order of the result.
			return DbHelperSQL.Query(strSql + " order by TT.RowNumber", parameters.ToArray());
		}
		/// <summary>
		/// 按条件的日志条数
		/// </summary>
		public int GetSysLogBySearchCount(LanveNo.Model.SysLogSearch info)
		{
			List<SqlParameter> parameters;
			// Uses the same SearchWhere as GetSysLogBySearch, so the count matches the paged list.
			// The alias l is required because the conditions refer to l columns.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from [SysLog] l" + SearchWhere(info, out parameters), parameters.ToArray()));
		}
		/// <summary>
		/// 查询条件：用户、操作类别（非0时），时间范围（未给的边界不限）
		/// </summary>
		private static string SearchWhere(LanveNo.Model.SysLogSearch info, out List<SqlParameter> parameters)
		{
			parameters = new List<SqlParameter>();
			// Starting from 1=1 lets every optional condition be appended with " and"; with no
			// filter set, the clause matches all rows.
			string where = " where 1=1";
			// Guid.Empty, zero and DateTime.MinValue each mean "not filtered" for their field.
			if (info.UserID != Guid.Empty)
			{
				where += " and l.UserID=@UserID";
				parameters.Add(new SqlParameter("@UserID", SqlDbType.UniqueIdentifier, 16) { Value = info.UserID });
			}
			if (info.OperType != 0)
			{
				where += " and l.OperType=@OperType";
				parameters.Add(new SqlParameter("@OperType", SqlDbType.Int, 4) { Value = info.OperType });
			}
			if (info.StarTime != DateTime.MinValue)
			{
				where += " and l.[Time]>=@StarTime";
				parameters.Add(new SqlParameter("@StarTime", SqlDbType.DateTime) { Value = info.StarTime });
			}
			// Both time bounds are inclusive, and giving only one leaves the other side open.
			if (info.EndTime != DateTime.MinValue)
			{
				where += " and l.[Time]<=@EndTime";
				parameters.Add(new SqlParameter("@EndTime", SqlDbType.DateTime) { Value = info.EndTime });
			}
			return where;
		}
		/// <summary>
		/// 方法的操作日志格式（SysLogConfig中该方法的各行）
		/// </summary>
		public DataSet GetLogConfg(string methodName)
		{
			// Returns every SysLogConfig row for the method name, one per configured format, in no
			// set order.
			return DbHelperSQL.Query("select OperType,LogFormat,ParamterValues,LogSql,SQLParamter from [SysLogConfig] where MethodName=@MethodName",
				new SqlParameter("@MethodName", SqlDbType.NVarChar, 100) { Value = methodName });
		}
		/// <summary>
		/// 执行日志格式配置的SQL，Hashtable的每项为一个参数（键为参数名，可不带@）
		/// </summary>
		public DataSet GetLogSqlData(string logSql, Hashtable h)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			foreach (DictionaryEntry item in h)
			{
				string name = item.Key.ToString();
				// A key of "UserID" becomes "@UserID", and "@UserID" is kept as it is. The SQL
				// type is inferred from the value. Parameters are matched by name, so Hashtable
				// order does not matter.
				parameters.Add(new SqlParameter(name.StartsWith("@") ? name : "@" + name, item.Value));
			}
			// logSql is run exactly as given; an empty Hashtable sends no parameters.
			return DbHelperSQL.Query(logSql, parameters.ToArray());
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SysLog DataRowToModel(DataRow row)
		{
			LanveNo.Model.SysLog model = new LanveNo.Model.SysLog();
			// A null row yields an empty model rather than null.
			if (row != null)
			{
				// A NULL column reads as DBNull, whose ToString is empty, so these checks keep the
				// model's defaults instead of trying to parse.
				if (row["No"].ToString() != "")
					model.No = new Guid(row["No"].ToString());
				if (row["Time"].ToString() != "")
					model.Time = DateTime.Parse(row["Time"].ToString());
				if (row["UserID"].ToString() != "")
					model.UserID = new Guid(row["UserID"].ToString());
				model.Content = row["Content"].ToString();
				if (row["OperType"].ToString() != "")
					model.OperType = int.Parse(row["OperType"].ToString());
				model.HostName = row["HostName"].ToString();
				model.ClientIP = row["ClientIP"].ToString();
				if (row["AppType"].ToString() != "")
					model.AppType = int.Parse(row["AppType"].ToString());
			}
			return model;
		}
		/// <summary>
		/// Builds a new parameter on each call, because one SqlParameter object cannot belong to
		/// two command parameter collections at once.
		/// </summary>
		private static SqlParameter Id(Guid No)
		{
			return new SqlParameter("@No", SqlDbType.UniqueIdentifier, 16) { Value = No };
		}
		/// <summary>
		/// Builds fresh parameters on each call; the names must match the placeholders in Insert.
		/// </summary>
		private static SqlParameter[] Parameters(LanveNo.Model.SysLog model)
		{
			return new SqlParameter[] {
				Id(model.No),
				new SqlParameter("@Time", SqlDbType.DateTime) { Value = model.Time },
				new SqlParameter("@UserID", SqlDbType.UniqueIdentifier, 16) { Value = model.UserID },
				new SqlParameter("@Content", SqlDbType.NVarChar, 2000) { Value = model.Content },
				new SqlParameter("@OperType", SqlDbType.Int, 4) { Value = model.OperType },
				new SqlParameter("@HostName", SqlDbType.NVarChar, 100) { Value = model.HostName },
				new SqlParameter("@ClientIP", SqlDbType.NVarChar, 50) { Value = model.ClientIP },
				new SqlParameter("@AppType", SqlDbType.Int, 4) { Value = model.AppType }
			};
		}
	}
}
