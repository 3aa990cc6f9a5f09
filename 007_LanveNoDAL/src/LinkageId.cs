/*
 * Manages the rows that link a linkage to the equipment and signal triggering it, each numbered by
 * an identity No. Add takes a generated number, AddEx can insert a chosen one, and GetMaxId
 * reports the highest number in use. Single rows are reached by No and groups by LinkageNo. The
 * Key and LinkageNo helpers build a fresh parameter for each command.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:LinkageId (联动的触发信号)
	/// </summary>
	public class LinkageId
	{
		public LinkageId()
		{}
		/// <summary>
		/// 最大编号，没有数据时为0
		/// </summary>
		public int GetMaxId()
		{
			// COALESCE turns the NULL that max gives over an empty table into 0. For example, rows
			// 3 and 7 give 7, and no rows give 0.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select COALESCE(max(No),0) from LinkageId"));
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int No)
		{
			// Key builds the same @No parameter used by GetModel and Delete.
			return DbHelperSQL.Exists("select count(1) from LinkageId where No=@No", Key(No));
		}
		/// <summary>
		/// 增加一条数据，返回新的No
		/// </summary>
		public int Add(LanveNo.Model.LinkageId model)
		{
			// This uses the same insert-then-@@IDENTITY batch as Linkage.Add, and a null result
			// gives 0.
			object obj = DbHelperSQL.GetSingle("insert into LinkageId(LinkageNo,EquipmentId,SignalId) values (@LinkageNo,@EquipmentId,@SignalId);select @@IDENTITY", Parameters(model));
			return obj == null ? 0 : Convert.ToInt32(obj);
		}
		/// <summary>
		/// 增加一条数据，保留model.No(大于0时)，否则同Add；返回No
		/// </summary>
		public int AddEx(LanveNo.Model.LinkageId model)
		{
			// A zero or negative No means no number was chosen, so Add lets the database pick one.
			// For example, No = 0 returns the generated number, while No = 12 inserts row 12 and
			// returns 12, or 0 if nothing was written.
			if (model.No <= 0)
				return Add(model);
			// No is listed explicitly. On SqlClient, the ON and OFF switches wrap this insert in
			// the same batch, so explicit identity writes are enabled only around it.
			string strSql = "insert into LinkageId(No,LinkageNo,EquipmentId,SignalId) values (@No,@LinkageNo,@EquipmentId,@SignalId)";
			// SQL Server needs IDENTITY_INSERT to write the identity column; MariaDB takes the value as it is
			if (DbHelperSQL.providerName == "System.Data.SqlClient")
				strSql = "SET IDENTITY_INSERT LinkageId ON;" + strSql + ";SET IDENTITY_INSERT LinkageId OFF";
			// The chosen No is returned on success rather than read back from the database.
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0 ? model.No : 0;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.LinkageId model)
		{
			return DbHelperSQL.ExecuteSql("update LinkageId set LinkageNo=@LinkageNo,EquipmentId=@EquipmentId,SignalId=@SignalId where No=@No", Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int No)
		{
			return DbHelperSQL.ExecuteSql("delete from LinkageId where No=@No", Key(No)) > 0;
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string Nolist)
		{
			SqlParameter[] ps;
			// Arguments are evaluated left to right, so TableQuery.In fills ps before ps is passed
			// to ExecuteSql.
			return DbHelperSQL.ExecuteSql("delete from LinkageId where " + TableQuery.In("No", Nolist, out ps), ps) > 0;
		}
		/// <summary>
		/// 删除全部数据
		/// </summary>
		public void Delete()
		{
			// Every row of the table is removed through DbHelperSQL.Delete, and nothing is
			// returned.
			DbHelperSQL.Delete("LinkageId");
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.LinkageId GetModel(int No)
		{
			DataSet ds = DbHelperSQL.Query("select No,LinkageNo,EquipmentId,SignalId from LinkageId where No=@No", Key(No));
			// Only the first row is mapped, and an unknown No gives null.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select No,LinkageNo,EquipmentId,SignalId from LinkageId ";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			// The field list matches the select used by GetList and GetModel.
			return TableQuery.Top("LinkageId", "No,LinkageNo,EquipmentId,SignalId", Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("LinkageId", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			// The text No desc is handed to TableQuery.Page with the caller's filter, ordering and
			// row range.
			return TableQuery.Page("LinkageId", "No desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 联动的触发信号
		/// </summary>
		public DataSet GetListByLinkageNo(int linkageNo)
		{
			// All trigger rows of one linkage are returned, ordered by No.
			return DbHelperSQL.Query("select No,LinkageNo,EquipmentId,SignalId from LinkageId where LinkageNo=@LinkageNo order by No", LinkageNo(linkageNo));
		}
		/// <summary>
		/// 删除联动的全部触发信号
		/// </summary>
		public bool DeleteByLinkageNo(int linkageNo)
		{
			// A linkage with no trigger rows matches nothing, so the result is false even though
			// the call ran.
			return DbHelperSQL.ExecuteSql("delete from LinkageId where LinkageNo=@LinkageNo", LinkageNo(linkageNo)) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.LinkageId DataRowToModel(DataRow row)
		{
			LanveNo.Model.LinkageId model = new LanveNo.Model.LinkageId();
			if (row != null)
			{
				// No and LinkageNo are parsed only when non-empty, and int.Parse throws on
				// non-numeric text.
				if (row["No"] != null && row["No"].ToString() != "")
					model.No = int.Parse(row["No"].ToString());
				if (row["LinkageNo"] != null && row["LinkageNo"].ToString() != "")
					model.LinkageNo = int.Parse(row["LinkageNo"].ToString());
				if (row["EquipmentId"] != null)
					model.EquipmentId = row["EquipmentId"].ToString();
				if (row["SignalId"] != null)
					model.SignalId = row["SignalId"].ToString();
			}
			return model;
		}
		private static SqlParameter Key(int No)
		{
			// A fresh parameter is made on each call, because one SqlParameter can belong to only
			// one collection at a time. Parameters reuses both Key and LinkageNo.
			return new SqlParameter("@No", SqlDbType.Int, 4) { Value = No };
		}
		private static SqlParameter LinkageNo(int linkageNo)
		{
			return new SqlParameter("@LinkageNo", SqlDbType.Int, 4) { Value = linkageNo };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.LinkageId model)
		{
			return new SqlParameter[] {
				Key(model.No),
				LinkageNo(model.LinkageNo),
				new SqlParameter("@EquipmentId", SqlDbType.NVarChar, 50) { Value = model.EquipmentId },
				new SqlParameter("@SignalId", SqlDbType.NVarChar, 50) { Value = model.SignalId }
			};
		}
	}
}
