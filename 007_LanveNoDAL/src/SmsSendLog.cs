/*
 * Reads and writes the SmsSendLog table through DbHelperSQL and TableQuery, mapping rows to and
 * from LanveNo.Model.SmsSendLog. Single-record calls share the Id helper for the @ID parameter.
 * Add and Update share one parameter array built by Parameters. The filtered search and its count
 * both build their WHERE clause with SearchWhere, so a page and its total always cover the same
 * rows. DataRowToModel turns a result row back into a model.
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
	/// 数据访问类:SmsSendLog
	/// </summary>
	public class SmsSendLog
	{
		public SmsSendLog()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			return DbHelperSQL.Exists("select count(1) from [SmsSendLog] where ID=@ID", Id(ID));
		}
		/// <summary>
		/// 增加一条数据，返回新记录的ID
		/// </summary>
		public int Add(LanveNo.Model.SmsSendLog model)
		{
			// The batch inserts the row and then selects @@IDENTITY, which becomes the returned
			// ID. The @ID parameter from Parameters is supplied but not used by this statement.
			string strSql = "insert into [SmsSendLog](AlarmNo,ReceiveNo,SMSContent,MsgID,SendState,AlarmTime,CreateDate) values (@AlarmNo,@ReceiveNo,@SMSContent,@MsgID,@SendState,@AlarmTime,@CreateDate);select @@IDENTITY";
			return Convert.ToInt32(DbHelperSQL.GetSingle(strSql, Parameters(model)));
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.SmsSendLog model)
		{
			string strSql = "update [SmsSendLog] set AlarmNo=@AlarmNo,ReceiveNo=@ReceiveNo,SMSContent=@SMSContent,MsgID=@MsgID,SendState=@SendState,AlarmTime=@AlarmTime,CreateDate=@CreateDate where ID=@ID";
			// Returns false when no row has model.ID, because then no row is affected.
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int ID)
		{
			return DbHelperSQL.ExecuteSql("delete from [SmsSendLog] where ID=@ID", Id(ID)) > 0;
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IDlist)
		{
			SqlParameter[] ps;
			// TableQuery.In returns the ID clause text and fills ps with the matching parameters,
			// which are passed to the same call.
			return DbHelperSQL.ExecuteSql("delete from [SmsSendLog] where " + TableQuery.In("ID", IDlist, out ps), ps) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SmsSendLog GetModel(int ID)
		{
			DataSet ds = DbHelperSQL.Query("select ID,AlarmNo,ReceiveNo,SMSContent,MsgID,SendState,AlarmTime,CreateDate from [SmsSendLog] where ID=@ID", Id(ID));
			// Returns null when no row matches; otherwise the first row is mapped.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select ID,AlarmNo,ReceiveNo,SMSContent,MsgID,SendState,AlarmTime,CreateDate from [SmsSendLog] ";
			// strWhere is appended as SQL text as given. Pass an empty string for no filter, since
			// calling Trim on null throws.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return TableQuery.Top("[SmsSendLog]", "ID,AlarmNo,ReceiveNo,SMSContent,MsgID,SendState,AlarmTime,CreateDate", Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("[SmsSendLog]", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return TableQuery.Page("[SmsSendLog]", "ID desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 按条件分页查询短信记录，新的在前（PageIndex从1开始，PageSize为0时不分页）
		/// </summary>
		public DataSet GetSmsDataBySearch(SmsSearch info)
		{
			List<SqlParameter> parameters;
			// Row numbers are assigned after filtering, newest CreateDate first. ID breaks ties so
			// that rows with equal CreateDate keep a fixed order from page to page.
			string strSql = "select * from (select ROW_NUMBER() OVER (order by CreateDate desc, ID desc) as RowNumber, T.* from [SmsSendLog] T" + SearchWhere(info, out parameters) + ") TT";
			if (info.PageSize > 0)
			{
				strSql += " where TT.RowNumber between @Start and @End";
				// Both bounds are inclusive. For example, PageIndex 3 with PageSize 20 gives Start
				// 41 and End 60.
				parameters.Add(new SqlParameter("@Start", SqlDbType.Int) { Value = (info.PageIndex - 1) * info.PageSize + 1 });
				parameters.Add(new SqlParameter("@End", SqlDbType.Int) { Value = info.PageIndex * info.PageSize });
			}
			// Ordering by RowNumber keeps results newest first. When PageSize is 0 or less, every
			// filtered row is returned.
			return DbHelperSQL.Query(strSql + " order by TT.RowNumber", parameters.ToArray());
		}
		/// <summary>
		/// 按条件的短信记录数
		/// </summary>
		public int GetSmsDataBySearchCount(SmsSearch info)
		{
			List<SqlParameter> parameters;
			// Applies the same SearchWhere as GetSmsDataBySearch, so this count is the total that
			// the search pages through.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from [SmsSendLog]" + SearchWhere(info, out parameters), parameters.ToArray()));
		}
		/// <summary>
		/// 查询条件：手机号、内容模糊匹配，发送时间范围（未给的边界不限）
		/// </summary>
		private static string SearchWhere(SmsSearch info, out List<SqlParameter> parameters)
		{
			parameters = new List<SqlParameter>();
			// The constant true condition lets each optional filter start with " and ", whichever
			// filters are present.
			string where = " where 1=1";
			if (!string.IsNullOrEmpty(info.ReceiveNo))
			{
				where += " and ReceiveNo like @ReceiveNo";
				// Wrapping the value in % makes this a substring match. For example, "138" matches
				// any ReceiveNo that contains 138.
				parameters.Add(new SqlParameter("@ReceiveNo", SqlDbType.NVarChar, 50) { Value = "%" + info.ReceiveNo + "%" });
			}
			if (!string.IsNullOrEmpty(info.SMSContent))
			{
				where += " and SMSContent like @SMSContent";
				parameters.Add(new SqlParameter("@SMSContent", SqlDbType.NVarChar, 1000) { Value = "%" + info.SMSContent + "%" });
			}
			// DateTime.MinValue means no bound was given. Given bounds are inclusive on
			// CreateDate.
			if (info.StartTime != DateTime.MinValue)
			{
				where += " and CreateDate>=@StartTime";
				parameters.Add(new SqlParameter("@StartTime", SqlDbType.DateTime) { Value = info.StartTime });
			}
			if (info.EndTime != DateTime.MinValue)
			{
				where += " and CreateDate<=@EndTime";
				parameters.Add(new SqlParameter("@EndTime", SqlDbType.DateTime) { Value = info.EndTime });
			}
			return where;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SmsSendLog DataRowToModel(DataRow row)
		{
			LanveNo.Model.SmsSendLog model = new LanveNo.Model.SmsSendLog();
			// A null row yields a default-valued model rather than null.
			if (row != null)
			{
				// DBNull converts to "", so null columns are skipped and the model keeps its
				// default value.
				if (row["ID"].ToString() != "")
					model.ID = int.Parse(row["ID"].ToString());
				if (row["AlarmNo"].ToString() != "")
					model.AlarmNo = new Guid(row["AlarmNo"].ToString());
				// String columns are copied directly, so a DBNull value becomes an empty string.
				model.ReceiveNo = row["ReceiveNo"].ToString();
				model.SMSContent = row["SMSContent"].ToString();
				model.MsgID = row["MsgID"].ToString();
				model.SendState = row["SendState"].ToString();
				if (row["AlarmTime"].ToString() != "")
					model.AlarmTime = DateTime.Parse(row["AlarmTime"].ToString());
				if (row["CreateDate"].ToString() != "")
					model.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
			}
			return model;
		}
		private static SqlParameter Id(int ID)
		{
			return new SqlParameter("@ID", SqlDbType.Int, 4) { Value = ID };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.SmsSendLog model)
		{
			// Add and Update both use this array, so each parameter name must match a placeholder
			// in their SQL.
			return new SqlParameter[] {
				Id(model.ID),
				new SqlParameter("@AlarmNo", SqlDbType.UniqueIdentifier, 16) { Value = model.AlarmNo },
				new SqlParameter("@ReceiveNo", SqlDbType.NVarChar, 50) { Value = model.ReceiveNo },
				new SqlParameter("@SMSContent", SqlDbType.NVarChar, 1000) { Value = model.SMSContent },
				new SqlParameter("@MsgID", SqlDbType.NVarChar, 100) { Value = model.MsgID },
				new SqlParameter("@SendState", SqlDbType.NVarChar, 50) { Value = model.SendState },
				new SqlParameter("@AlarmTime", SqlDbType.DateTime) { Value = model.AlarmTime },
				new SqlParameter("@CreateDate", SqlDbType.DateTime) { Value = model.CreateDate }
			};
		}
	}
}
