/*
 * Keeps linkage rows, each with a name, a numeric type, a script and a creation date, numbered by
 * a database-generated No. Add inserts the row and reads back its new number in one batch, while
 * Update, Delete and GetModel address a row by No. Lists are ordered by No, and DataRowToModel
 * parses No, type and date from their text form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:Linkage (联动/定时脚本)
	/// </summary>
	public class Linkage
	{
		public Linkage()
		{}
		/// <summary>
		/// 增加一条数据，返回新的No
		/// </summary>
		public int Add(LanveNo.Model.Linkage model)
		{
			// select @@IDENTITY returns the last identity value created in this session, so
			// GetSingle receives the new No. A null result gives 0. The @No parameter from
			// Parameters is sent but is not used by the insert.
			object obj = DbHelperSQL.GetSingle("insert into Linkage(LinkageName,LinkageType,Script,CreateDate) values (@LinkageName,@LinkageType,@Script,@CreateDate);select @@IDENTITY", Parameters(model));
			return obj == null ? 0 : Convert.ToInt32(obj);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.Linkage model)
		{
			// CreateDate is overwritten too, so a caller keeps the original date only by passing
			// it back.
			return DbHelperSQL.ExecuteSql("update Linkage set LinkageName=@LinkageName,LinkageType=@LinkageType,Script=@Script,CreateDate=@CreateDate where No=@No", Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int No)
		{
			return DbHelperSQL.ExecuteSql("delete from Linkage where No=@No", new SqlParameter("@No", SqlDbType.Int, 4) { Value = No }) > 0;
		}
		/// <summary>
		/// 获得数据列表(按编号排序)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select No,LinkageName,LinkageType,Script,CreateDate from Linkage ";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			// order by is appended after the optional filter, so strWhere must not contain its own
			// ordering.
			return DbHelperSQL.Query(strSql + " order by No");
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Linkage GetModel(int No)
		{
			DataSet ds = DbHelperSQL.Query("select No,LinkageName,LinkageType,Script,CreateDate from Linkage where No=@No", new SqlParameter("@No", SqlDbType.Int, 4) { Value = No });
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Linkage DataRowToModel(DataRow row)
		{
			LanveNo.Model.Linkage model = new LanveNo.Model.Linkage();
			if (row != null)
			{
				// No, LinkageType and CreateDate are parsed only when their text is non-empty.
				// int.Parse and DateTime.Parse throw on text they cannot read.
				if (row["No"] != null && row["No"].ToString() != "")
					model.No = int.Parse(row["No"].ToString());
				if (row["LinkageName"] != null)
					model.LinkageName = row["LinkageName"].ToString();
				if (row["LinkageType"] != null && row["LinkageType"].ToString() != "")
					model.LinkageType = int.Parse(row["LinkageType"].ToString());
				if (row["Script"] != null)
					model.Script = row["Script"].ToString();
				if (row["CreateDate"] != null && row["CreateDate"].ToString() != "")
					model.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
			}
			return model;
		}
		private static SqlParameter[] Parameters(LanveNo.Model.Linkage model)
		{
			// @No serves the where clause of Update and is ignored by Add.
			return new SqlParameter[] {
				new SqlParameter("@No", SqlDbType.Int, 4) { Value = model.No },
				new SqlParameter("@LinkageName", SqlDbType.NVarChar, 100) { Value = model.LinkageName },
				new SqlParameter("@LinkageType", SqlDbType.Int, 4) { Value = model.LinkageType },
				new SqlParameter("@Script", SqlDbType.NText) { Value = model.Script },
				new SqlParameter("@CreateDate", SqlDbType.DateTime, 8) { Value = model.CreateDate }
			};
		}
	}
}
