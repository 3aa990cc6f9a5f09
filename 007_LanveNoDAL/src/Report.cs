/*
 * Keeps report definitions in the Report table, each holding a stored query, a parameter text,
 * links to a menu and a logic device, and a binary report file. Add, Update, Delete and GetModel
 * work through the ReportID parameter made by Key. GetListEx lists reports without the query text
 * and file bytes. GetReqortData runs a given statement, turning each Hashtable entry into a
 * parameter named after its key.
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
	/// 数据访问类:Report (报表：查询语句[SQL]与压缩的报表文件)
	/// </summary>
	public class Report
	{
		/// <summary>
		/// Both the insert's column list and GetModel's select use this string, so the values list
		/// in Add must keep this order.
		/// </summary>
		private const string Fields = "ReportID,ReportCode,ReportName,Paramters,[SQL],MenuID,ReportFile,CreateDate,LogicEquipID,Times";
		public Report()
		{}
		/// <summary>
		/// 增加一条数据；ReportID为空时生成并写回model
		/// </summary>
		public Guid Add(LanveNo.Model.Report model)
		{
			// A ReportID supplied by the caller is kept, so a report can be stored under a known
			// id. An empty one is generated and written back to the model.
			if (model.ReportID == Guid.Empty)
				model.ReportID = Guid.NewGuid();
			string strSql = "insert into Report(" + Fields + ") values (@ReportID,@ReportCode,@ReportName,@Paramters,@SQL,@MenuID,@ReportFile,@CreateDate,@LogicEquipID,@Times)";
			// Guid.Empty means that the insert affected no rows.
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0 ? model.ReportID : Guid.Empty;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.Report model)
		{
			// CreateDate is absent from the set list, so an update keeps the stored creation time
			// even though Parameters still binds it.
			string strSql = "update Report set ReportCode=@ReportCode,ReportName=@ReportName,Paramters=@Paramters,[SQL]=@SQL,MenuID=@MenuID,ReportFile=@ReportFile,LogicEquipID=@LogicEquipID,Times=@Times where ReportID=@ReportID";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid ReportID)
		{
			return DbHelperSQL.ExecuteSql("delete from Report where ReportID=@ReportID", Key(ReportID)) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Report GetModel(Guid ReportID)
		{
			DataSet ds = DbHelperSQL.Query("select " + Fields + " from Report where ReportID=@ReportID", Key(ReportID));
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 报表列表(不含报表文件和查询语句，按名称排序)
		/// </summary>
		public DataSet GetListEx(string strWhere)
		{
			string strSql = "select ReportID,ReportCode,ReportName,Paramters,MenuID,CreateDate,LogicEquipID,Times from Report ";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			// Results are always sorted by ReportName, so strWhere may hold only a condition and
			// not its own order by.
			return DbHelperSQL.Query(strSql + " order by ReportName");
		}
		/// <summary>
		/// 电力报表(ReportCode含Electric)的条件：逻辑设备、查询语句、时段
		/// </summary>
		public DataSet GetElectricConditionData()
		{
			// The pattern matches Electric anywhere in ReportCode. The SQL column is returned
			// under the name ReportSQL.
			return DbHelperSQL.Query("select ReportID,LogicEquipID,[SQL] AS ReportSQL,Times from Report where ReportCode like @ReportCode",
				new SqlParameter("@ReportCode", SqlDbType.NVarChar, 50) { Value = "%Electric%" });
		}
		/// <summary>
		/// 执行报表的查询语句，每项参数按 @键名 传入
		/// </summary>
		public DataSet GetReqortData(string sql, Hashtable paramters)
		{
			List<SqlParameter> list = new List<SqlParameter>();
			// A null Hashtable runs the statement without parameters. Each key gets an @ prefix,
			// so key Start with value 5 binds @Start = 5, and SqlParameter infers the type from
			// the value.
			foreach (DictionaryEntry item in paramters ?? new Hashtable())
				list.Add(new SqlParameter("@" + item.Key, item.Value));
			return DbHelperSQL.Query(sql, list.ToArray());
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Report DataRowToModel(DataRow row)
		{
			LanveNo.Model.Report model = new LanveNo.Model.Report();
			if (row != null)
			{
				// Blank Guid and date columns keep the model's defaults. ReportFile is cast to
				// byte[] only when it isn't DBNull.
				if (row["ReportID"] != null && row["ReportID"].ToString() != "")
					model.ReportID = new Guid(row["ReportID"].ToString());
				if (row["ReportCode"] != null)
					model.ReportCode = row["ReportCode"].ToString();
				if (row["ReportName"] != null)
					model.ReportName = row["ReportName"].ToString();
				if (row["Paramters"] != null)
					model.Paramters = row["Paramters"].ToString();
				if (row["SQL"] != null)
					model.SQL = row["SQL"].ToString();
				if (row["MenuID"] != null && row["MenuID"].ToString() != "")
					model.MenuID = new Guid(row["MenuID"].ToString());
				if (row["ReportFile"] != null && row["ReportFile"] != DBNull.Value)
					model.ReportFile = (byte[])row["ReportFile"];
				if (row["CreateDate"] != null && row["CreateDate"].ToString() != "")
					model.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
				if (row["LogicEquipID"] != null && row["LogicEquipID"].ToString() != "")
					model.LogicEquipID = new Guid(row["LogicEquipID"].ToString());
				if (row["Times"] != null)
					model.Times = row["Times"].ToString();
			}
			return model;
		}
		private static SqlParameter Key(Guid ReportID)
		{
			return new SqlParameter("@ReportID", SqlDbType.UniqueIdentifier, 16) { Value = ReportID };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.Report model)
		{
			// The query text is bound as NText and the file as VarBinary, with no size given here.
			return new SqlParameter[] {
				Key(model.ReportID),
				new SqlParameter("@ReportCode", SqlDbType.NVarChar, 50) { Value = model.ReportCode },
				new SqlParameter("@ReportName", SqlDbType.NVarChar, 200) { Value = model.ReportName },
				new SqlParameter("@Paramters", SqlDbType.NVarChar, 1000) { Value = model.Paramters },
				new SqlParameter("@SQL", SqlDbType.NText) { Value = model.SQL },
				new SqlParameter("@MenuID", SqlDbType.UniqueIdentifier, 16) { Value = model.MenuID },
				new SqlParameter("@ReportFile", SqlDbType.VarBinary) { Value = model.ReportFile },
				new SqlParameter("@CreateDate", SqlDbType.DateTime, 8) { Value = model.CreateDate },
				new SqlParameter("@LogicEquipID", SqlDbType.UniqueIdentifier, 16) { Value = model.LogicEquipID },
				new SqlParameter("@Times", SqlDbType.NVarChar, 200) { Value = model.Times }
			};
		}
	}
}
