/*
 * Maintains rows of the SysParamter table, keyed by the string ParamterCode, through DbHelperSQL.
 * Add and Update share the same parameter set from Parameters, and GetModel maps the first
 * matching row with DataRowToModel. Top-N, count, paging and multi-code delete are delegated to
 * TableQuery. UpdateSysParamters writes many values by code in one call, and DBConnectTest checks
 * the database by running a trivial query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:SysParamter
	/// </summary>
	public class SysParamter
	{
		public SysParamter()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string ParamterCode)
		{
			// ParamterCode is sent as NVarChar(50), the same size used everywhere else in this
			// class.
			return DbHelperSQL.Exists("select count(1) from [SysParamter] where ParamterCode=@ParamterCode",
				new SqlParameter("@ParamterCode", SqlDbType.NVarChar, 50) { Value = ParamterCode });
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string ParamterCodelist)
		{
			SqlParameter[] ps;
			// The codes are split on commas and trimmed of spaces and single quotes; each becomes
			// an @In parameter.
			return DbHelperSQL.ExecuteSql("delete from [SysParamter] where " + TableQuery.In("ParamterCode", ParamterCodelist, out ps), ps) > 0;
		}
		/// <summary>
		/// 删除全部数据
		/// </summary>
		public void Delete()
		{
			DbHelperSQL.Delete("SysParamter");
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return TableQuery.Top("[SysParamter]", "ParamterCode,ParamterName,ParamterValue,ValueType,CheckRegx,ParamterType,Remark,CreateDate", Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("[SysParamter]", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			// A blank orderby falls back to "ParamterCode desc"; the indexes are 1-based and
			// inclusive.
			return TableQuery.Page("[SysParamter]", "ParamterCode desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 测试数据库连接
		/// </summary>
		public bool DBConnectTest()
		{
			try
			{
				// The returned value is ignored; only whether the query throws matters.
				DbHelperSQL.GetSingle("select 1");
				return true;
			}
			catch
			{
				// Any exception is reported as false, not only a connection failure.
				return false;
			}
		}
		/// <summary>
		/// 按参数编码更新多个参数值，全部成功时返回true
		/// </summary>
		public bool UpdateSysParamters(System.Collections.Hashtable ht)
		{
			// Starts as true, so an empty Hashtable returns true.
			bool result = true;
			foreach (System.Collections.DictionaryEntry item in ht)
			{
				// The non-short-circuit &= runs every update even after one matches no row. Each
				// update is its own statement, so earlier ones stay written if a later one fails.
				// Non-null values are converted with ToString.
				result &= DbHelperSQL.ExecuteSql("update [SysParamter] set ParamterValue=@ParamterValue where ParamterCode=@ParamterCode",
					new SqlParameter("@ParamterValue", SqlDbType.NVarChar, 1000) { Value = item.Value == null ? null : item.Value.ToString() },
					new SqlParameter("@ParamterCode", SqlDbType.NVarChar, 50) { Value = item.Key.ToString() }) > 0;
			}
			return result;
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.SysParamter model)
		{
			string strSql = "insert into [SysParamter](ParamterCode,ParamterName,ParamterValue,ValueType,CheckRegx,ParamterType,Remark,CreateDate) values (@ParamterCode,@ParamterName,@ParamterValue,@ValueType,@CheckRegx,@ParamterType,@Remark,@CreateDate)";
			// ParamterCode comes from the caller; nothing is generated here.
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.SysParamter model)
		{
			string strSql = "update [SysParamter] set ParamterName=@ParamterName,ParamterValue=@ParamterValue,ValueType=@ValueType,CheckRegx=@CheckRegx,ParamterType=@ParamterType,Remark=@Remark,CreateDate=@CreateDate where ParamterCode=@ParamterCode";
			// ParamterCode appears only in the WHERE clause, so Update cannot rename a code.
			// Returns false when no row has that code.
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string ParamterCode)
		{
			return DbHelperSQL.ExecuteSql("delete from [SysParamter] where ParamterCode=@ParamterCode", new SqlParameter("@ParamterCode", SqlDbType.NVarChar, 50) { Value = ParamterCode }) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SysParamter GetModel(string ParamterCode)
		{
			DataSet ds = DbHelperSQL.Query("select ParamterCode,ParamterName,ParamterValue,ValueType,CheckRegx,ParamterType,Remark,CreateDate from [SysParamter] where ParamterCode=@ParamterCode", new SqlParameter("@ParamterCode", SqlDbType.NVarChar, 50) { Value = ParamterCode });
			// Returns null when no row has the code.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select ParamterCode,ParamterName,ParamterValue,ValueType,CheckRegx,ParamterType,Remark,CreateDate from [SysParamter] ";
			// strWhere must not be null; a blank value means no filter.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SysParamter DataRowToModel(DataRow row)
		{
			LanveNo.Model.SysParamter model = new LanveNo.Model.SysParamter();
			if (row != null)
			{
				// The DataRow indexer returns DBNull rather than null for a NULL column, so these
				// tests pass and a NULL text column becomes an empty string.
				if (row["ParamterCode"] != null)
					model.ParamterCode = row["ParamterCode"].ToString();
				if (row["ParamterName"] != null)
					model.ParamterName = row["ParamterName"].ToString();
				if (row["ParamterValue"] != null)
					model.ParamterValue = row["ParamterValue"].ToString();
				// The extra empty-string test keeps int.Parse and DateTime.Parse away from NULL
				// columns.
				if (row["ValueType"] != null && row["ValueType"].ToString() != "")
					model.ValueType = int.Parse(row["ValueType"].ToString());
				if (row["CheckRegx"] != null)
					model.CheckRegx = row["CheckRegx"].ToString();
				if (row["ParamterType"] != null && row["ParamterType"].ToString() != "")
					model.ParamterType = int.Parse(row["ParamterType"].ToString());
				if (row["Remark"] != null)
					model.Remark = row["Remark"].ToString();
				if (row["CreateDate"] != null && row["CreateDate"].ToString() != "")
					model.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
			}
			return model;
		}
		private static SqlParameter[] Parameters(LanveNo.Model.SysParamter model)
		{
			// Shared by Add and Update. Update uses every one of these names, including
			// @ParamterCode in its WHERE clause.
			return new SqlParameter[] {
				new SqlParameter("@ParamterCode", SqlDbType.NVarChar, 50) { Value = model.ParamterCode },
				new SqlParameter("@ParamterName", SqlDbType.NVarChar, 100) { Value = model.ParamterName },
				new SqlParameter("@ParamterValue", SqlDbType.NVarChar, 1000) { Value = model.ParamterValue },
				new SqlParameter("@ValueType", SqlDbType.Int, 4) { Value = model.ValueType },
				new SqlParameter("@CheckRegx", SqlDbType.NVarChar, 200) { Value = model.CheckRegx },
				new SqlParameter("@ParamterType", SqlDbType.Int, 4) { Value = model.ParamterType },
				new SqlParameter("@Remark", SqlDbType.NVarChar, 500) { Value = model.Remark },
				new SqlParameter("@CreateDate", SqlDbType.DateTime, 8) { Value = model.CreateDate }
			};
		}
	}
}
