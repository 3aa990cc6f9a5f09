/*
 * Manages document records in EquipmentDocLog, keyed by a Guid DocID that Add generates. One
 * shared field list drives the insert column list and every select. Top-N, count and paged queries
 * are handed to TableQuery along with the table name. DataRowToModel turns rows back into models,
 * using ToGuid for the Guid columns, and Parameters builds the typed parameters shared by Add and
 * Update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:EquipmentDocLog
	/// </summary>
	public class EquipmentDocLog
	{
		/// <summary>
		/// Insert pairs columns with values by position, so the order of names here must match the
		/// values list in Add. DataRowToModel reads each of these names from the selected row.
		/// </summary>
		private const string Fields = "DocID,DocName,DocType,EquipTypeID,FaultTypeID,Brand,ModelNumber,SourceMeunID,ProcessMethod,DocPath,Remark,CreateTime,CreateUserID,LastUpdateTime,LastUpdateUserID";
		public EquipmentDocLog()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid DocID)
		{
			// The key parameter comes from Id, so every lookup by DocID uses the same
			// UniqueIdentifier type.
			return DbHelperSQL.Exists("select count(1) from [EquipmentDocLog] where DocID=@DocID", Id(DocID));
		}
		/// <summary>
		/// 增加一条数据，返回新记录的DocID
		/// </summary>
		public Guid Add(LanveNo.Model.EquipmentDocLog model)
		{
			// The new Guid is written into the caller's model before the insert. The model keeps
			// it even when the insert fails and Add returns Guid.Empty.
			model.DocID = Guid.NewGuid();
			string strSql = "insert into [EquipmentDocLog](" + Fields + ") values (@DocID,@DocName,@DocType,@EquipTypeID,@FaultTypeID,@Brand,@ModelNumber,@SourceMeunID,@ProcessMethod,@DocPath,@Remark,@CreateTime,@CreateUserID,@LastUpdateTime,@LastUpdateUserID)";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0 ? model.DocID : Guid.Empty;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.EquipmentDocLog model)
		{
			// Every column except DocID is overwritten, including CreateTime and CreateUserID. To
			// keep the creation data, the caller must pass a model loaded from the row, not a
			// partly filled one.
			string strSql = "update [EquipmentDocLog] set DocName=@DocName,DocType=@DocType,EquipTypeID=@EquipTypeID,FaultTypeID=@FaultTypeID,Brand=@Brand,ModelNumber=@ModelNumber,SourceMeunID=@SourceMeunID,ProcessMethod=@ProcessMethod,DocPath=@DocPath,Remark=@Remark,CreateTime=@CreateTime,CreateUserID=@CreateUserID,LastUpdateTime=@LastUpdateTime,LastUpdateUserID=@LastUpdateUserID where DocID=@DocID";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid DocID)
		{
			return DbHelperSQL.ExecuteSql("delete from [EquipmentDocLog] where DocID=@DocID", Id(DocID)) > 0;
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string DocIDlist)
		{
			SqlParameter[] ps;
			// C# evaluates arguments left to right, so TableQuery.In fills ps while building the
			// where text, before ps is passed to ExecuteSql. How DocIDlist is split is left to In.
			return DbHelperSQL.ExecuteSql("delete from [EquipmentDocLog] where " + TableQuery.In("DocID", DocIDlist, out ps), ps) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.EquipmentDocLog GetModel(Guid DocID)
		{
			// Using Fields keeps this select in step with the insert and with DataRowToModel.
			DataSet ds = DbHelperSQL.Query("select " + Fields + " from [EquipmentDocLog] where DocID=@DocID", Id(DocID));
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select " + Fields + " from [EquipmentDocLog] ";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			// Table name, field list, row count, filter and filedOrder are passed to
			// TableQuery.Top unchanged.
			return TableQuery.Top("[EquipmentDocLog]", Fields, Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			// The count is produced by TableQuery.Count from the table name and the raw filter.
			return TableQuery.Count("[EquipmentDocLog]", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			// The text DocID desc is handed to TableQuery.Page alongside the caller's filter,
			// orderby and row range.
			return TableQuery.Page("[EquipmentDocLog]", "DocID desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.EquipmentDocLog DataRowToModel(DataRow row)
		{
			LanveNo.Model.EquipmentDocLog model = new LanveNo.Model.EquipmentDocLog();
			if (row != null)
			{
				// A NULL DocID maps to Guid.Empty, while the other Guid columns can stay null
				// through ToGuid.
				model.DocID = ToGuid(row["DocID"]) ?? Guid.Empty;
				// Columns are read without a null test. DBNull gives an empty string, so NULL text
				// columns become empty strings.
				model.DocName = row["DocName"].ToString();
				// DocType, CreateTime and LastUpdateTime are parsed only when their text is
				// non-empty. int.Parse and DateTime.Parse throw on text they cannot read.
				if (row["DocType"].ToString() != "")
					model.DocType = int.Parse(row["DocType"].ToString());
				model.EquipTypeID = ToGuid(row["EquipTypeID"]);
				model.FaultTypeID = ToGuid(row["FaultTypeID"]);
				model.Brand = row["Brand"].ToString();
				model.ModelNumber = row["ModelNumber"].ToString();
				model.SourceMeunID = ToGuid(row["SourceMeunID"]);
				model.ProcessMethod = row["ProcessMethod"].ToString();
				model.DocPath = row["DocPath"].ToString();
				model.Remark = row["Remark"].ToString();
				if (row["CreateTime"].ToString() != "")
					model.CreateTime = DateTime.Parse(row["CreateTime"].ToString());
				model.CreateUserID = ToGuid(row["CreateUserID"]);
				if (row["LastUpdateTime"].ToString() != "")
					model.LastUpdateTime = DateTime.Parse(row["LastUpdateTime"].ToString());
				model.LastUpdateUserID = ToGuid(row["LastUpdateUserID"]);
			}
			return model;
		}
		private static Guid? ToGuid(object value)
		{
			// Empty text stands for NULL and gives null. Any other text must be a Guid string, or
			// the Guid constructor throws FormatException. For example, a NULL FaultTypeID column
			// leaves the model's FaultTypeID null.
			return value == null || value.ToString() == "" ? (Guid?)null : new Guid(value.ToString());
		}
		private static SqlParameter Id(Guid DocID)
		{
			// A new parameter is made for each call, since one SqlParameter cannot sit in two
			// commands' collections at once.
			return new SqlParameter("@DocID", SqlDbType.UniqueIdentifier, 16) { Value = DocID };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.EquipmentDocLog model)
		{
			// Parameters bind by name, so their order here does not matter. DocID comes from Id,
			// so its type matches the key lookups.
			return new SqlParameter[] {
				Id(model.DocID),
				new SqlParameter("@DocName", SqlDbType.NVarChar, 200) { Value = model.DocName },
				new SqlParameter("@DocType", SqlDbType.Int, 4) { Value = model.DocType },
				new SqlParameter("@EquipTypeID", SqlDbType.UniqueIdentifier, 16) { Value = model.EquipTypeID },
				new SqlParameter("@FaultTypeID", SqlDbType.UniqueIdentifier, 16) { Value = model.FaultTypeID },
				new SqlParameter("@Brand", SqlDbType.NVarChar, 100) { Value = model.Brand },
				new SqlParameter("@ModelNumber", SqlDbType.NVarChar, 100) { Value = model.ModelNumber },
				new SqlParameter("@SourceMeunID", SqlDbType.UniqueIdentifier, 16) { Value = model.SourceMeunID },
				new SqlParameter("@ProcessMethod", SqlDbType.NVarChar, 2000) { Value = model.ProcessMethod },
				new SqlParameter("@DocPath", SqlDbType.NVarChar, 500) { Value = model.DocPath },
				new SqlParameter("@Remark", SqlDbType.NVarChar, 500) { Value = model.Remark },
				new SqlParameter("@CreateTime", SqlDbType.DateTime) { Value = model.CreateTime },
				new SqlParameter("@CreateUserID", SqlDbType.UniqueIdentifier, 16) { Value = model.CreateUserID },
				new SqlParameter("@LastUpdateTime", SqlDbType.DateTime) { Value = model.LastUpdateTime },
				new SqlParameter("@LastUpdateUserID", SqlDbType.UniqueIdentifier, 16) { Value = model.LastUpdateUserID }
			};
		}
	}
}
