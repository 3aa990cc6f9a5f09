/*
 * Builds the list queries the table classes share: top-N, row count, a page by row number, and a
 * parameterised IN list. Each caller passes its bracketed table name, plus a column list for Top,
 * so only these pieces of the SQL differ. Row numbers come from ROW_NUMBER() over a derived table
 * aliased T inside TT, and row limits are sent as parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 各表相同的列表查询：前几行、记录总数、分页（行号用参数）
	/// </summary>
	internal static class TableQuery
	{
		/// <summary>
		/// 获得前几行数据 (Top&lt;=0: 全部)
		/// </summary>
		public static DataSet Top(string table, string fields, int Top, string strWhere, string filedOrder)
		{
			// The OVER clause needs an ORDER BY, so filedOrder must not be blank. Numbering
			// happens after the WHERE filter.
			string strSql = "select " + fields + " from (select ROW_NUMBER() OVER (order by " + filedOrder + ") as RowNumber, T.* from " + table + " T";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			strSql += ") TT";
			if (Top > 0)
				strSql += " where TT.RowNumber <= @Top";
			// @Top is always sent, even when Top is zero or less and the SQL text has no @Top.
			return DbHelperSQL.Query(strSql + " order by TT.RowNumber", new SqlParameter("@Top", SqlDbType.Int, 4) { Value = Top });
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public static int Count(string table, string strWhere)
		{
			string strSql = "select count(1) from " + table;
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return Convert.ToInt32(DbHelperSQL.GetSingle(strSql));
		}
		/// <summary>
		/// 分页获取数据列表 (startIndex、endIndex 从1起，含两端；行号列名 rowColumn)
		/// </summary>
		public static DataSet Page(string table, string defaultOrder, string strWhere, string orderby, int startIndex, int endIndex, string rowColumn = "Row")
		{
			// "T." is put in front of the chosen order text, so that text must start with a column
			// of the table. A blank orderby uses defaultOrder. startIndex 11 and endIndex 20 give
			// rows 11 to 20.
			string strSql = "select * from (select ROW_NUMBER() OVER (order by T." + (orderby.Trim() != "" ? orderby : defaultOrder) + ") as " + rowColumn + ", T.* from " + table + " T";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql + ") TT where TT." + rowColumn + " between @Start and @End",
				new SqlParameter("@Start", SqlDbType.Int, 4) { Value = startIndex }, new SqlParameter("@End", SqlDbType.Int, 4) { Value = endIndex });
		}
		/// <summary>
		/// "column in (@In0,@In1…)"：逗号分隔的ID列表（ID可带单引号，如 'id1','id2'）每项一个参数
		/// </summary>
		public static string In(string column, string list, out SqlParameter[] parameters)
		{
			// An empty list still yields one item, giving "column in (@In0)" with an empty value.
			string[] ids = list.Split(',');
			parameters = new SqlParameter[ids.Length];
			for (int i = 0; i < ids.Length; i++)
			{
				// " 'a'" trims to "a": spaces are removed first, then single quotes at either end.
				parameters[i] = new SqlParameter("@In" + i, SqlDbType.NVarChar, 100) { Value = ids[i].Trim().Trim('\'') };
				ids[i] = "@In" + i;
			}
			return column + " in (" + string.Join(",", ids) + ")";
		}
	}
}
