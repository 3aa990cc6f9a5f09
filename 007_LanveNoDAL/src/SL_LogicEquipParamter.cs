/*
 * Data access for logic-equipment parameter rows, each keyed by a Guid ID and linked to a logic
 * equipment through LogicEquipID. Single-row calls bind the Key parameter, and writes bind the
 * full set from Parameters. The top, count and paging calls pass the table name, and for top the
 * column list, to TableQuery. GetParaByLogicID returns one equipment's parameters sorted by
 * ParamterType and then ParamterName. SL_LogicEquipment calls Add here when it rewrites an
 * equipment's parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:SL_LogicEquipParamter (逻辑设备参数)
	/// </summary>
	public class SL_LogicEquipParamter
	{
		/// <summary>
		/// Column order matches the values clause in Add and is also the select list for GetModel,
		/// GetList and GetParaByLogicID.
		/// </summary>
		private const string Fields = "ID,LogicEquipID,ParamterName,ParamterValue,Unit,Remark,ParamterType";
		public SL_LogicEquipParamter()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid ID)
		{
			return DbHelperSQL.Exists("select count(1) from SL_LogicEquipParamter where ID=@ID", Key(ID));
		}
		/// <summary>
		/// 增加一条数据；ID为空时生成并写回model
		/// </summary>
		public bool Add(LanveNo.Model.SL_LogicEquipParamter model)
		{
			// The new ID is written back into the caller's model, so the caller can use it after
			// the insert.
			if (model.ID == Guid.Empty)
				model.ID = Guid.NewGuid();
			return DbHelperSQL.ExecuteSql("insert into SL_LogicEquipParamter(" + Fields + ") values (@ID,@LogicEquipID,@ParamterName,@ParamterValue,@Unit,@Remark,@ParamterType)", Parameters(model)) > 0;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.SL_LogicEquipParamter model)
		{
			return DbHelperSQL.ExecuteSql("update SL_LogicEquipParamter set LogicEquipID=@LogicEquipID,ParamterName=@ParamterName,ParamterValue=@ParamterValue,Unit=@Unit,Remark=@Remark,ParamterType=@ParamterType where ID=@ID", Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid ID)
		{
			return DbHelperSQL.ExecuteSql("delete from SL_LogicEquipParamter where ID=@ID", Key(ID)) > 0;
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IDlist)
		{
			SqlParameter[] ps;
			// TableQuery.In returns the where fragment and, through ps, the parameters it
			// references. The fragment and ps must come from the same call.
			return DbHelperSQL.ExecuteSql("delete from SL_LogicEquipParamter where " + TableQuery.In("ID", IDlist, out ps), ps) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SL_LogicEquipParamter GetModel(Guid ID)
		{
			DataSet ds = DbHelperSQL.Query("select " + Fields + " from SL_LogicEquipParamter where ID=@ID", Key(ID));
			// Returns null when no row has this ID.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select " + Fields + " from SL_LogicEquipParamter ";
			// strWhere is raw SQL text and must not be null. Blank means all rows.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			// Top, strWhere and filedOrder are passed unchanged to TableQuery.Top along with
			// Fields.
			return TableQuery.Top("SL_LogicEquipParamter", Fields, Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("SL_LogicEquipParamter", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			// "ID desc" is passed to TableQuery.Page together with the caller's orderby; how the
			// two are combined is decided there.
			return TableQuery.Page("SL_LogicEquipParamter", "ID desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 逻辑设备的参数
		/// </summary>
		public DataSet GetParaByLogicID(Guid LogicID)
		{
			return DbHelperSQL.Query("select " + Fields + " from SL_LogicEquipParamter where LogicEquipID=@LogicEquipID order by ParamterType,ParamterName",
				new SqlParameter("@LogicEquipID", SqlDbType.UniqueIdentifier, 16) { Value = LogicID });
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SL_LogicEquipParamter DataRowToModel(DataRow row)
		{
			LanveNo.Model.SL_LogicEquipParamter model = new LanveNo.Model.SL_LogicEquipParamter();
			if (row != null)
			{
				// The empty-string test catches NULL, which reads as DBNull. A NULL key leaves ID
				// at Guid.Empty, and text that is not a Guid makes the constructor throw.
				if (row["ID"] != null && row["ID"].ToString() != "")
					model.ID = new Guid(row["ID"].ToString());
				if (row["LogicEquipID"] != null && row["LogicEquipID"].ToString() != "")
					model.LogicEquipID = new Guid(row["LogicEquipID"].ToString());
				// Text columns are copied even when NULL, because DBNull.ToString gives "". A NULL
				// name therefore becomes an empty string, not null.
				if (row["ParamterName"] != null)
					model.ParamterName = row["ParamterName"].ToString();
				if (row["ParamterValue"] != null)
					model.ParamterValue = row["ParamterValue"].ToString();
				if (row["Unit"] != null)
					model.Unit = row["Unit"].ToString();
				if (row["Remark"] != null)
					model.Remark = row["Remark"].ToString();
				// A NULL type leaves the int at its default of 0.
				if (row["ParamterType"] != null && row["ParamterType"].ToString() != "")
					model.ParamterType = int.Parse(row["ParamterType"].ToString());
			}
			return model;
		}
		private static SqlParameter Key(Guid ID)
		{
			// The shared @ID parameter is used for the key in Exists, Delete, GetModel and
			// Parameters.
			return new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16) { Value = ID };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.SL_LogicEquipParamter model)
		{
			// @ID comes from Key, so inserts and keyed updates bind the same way.
			return new SqlParameter[] {
				Key(model.ID),
				new SqlParameter("@LogicEquipID", SqlDbType.UniqueIdentifier, 16) { Value = model.LogicEquipID },
				new SqlParameter("@ParamterName", SqlDbType.NVarChar, 100) { Value = model.ParamterName },
				new SqlParameter("@ParamterValue", SqlDbType.NVarChar, 500) { Value = model.ParamterValue },
				new SqlParameter("@Unit", SqlDbType.NVarChar, 50) { Value = model.Unit },
				new SqlParameter("@Remark", SqlDbType.NVarChar, 500) { Value = model.Remark },
				new SqlParameter("@ParamterType", SqlDbType.Int, 4) { Value = model.ParamterType }
			};
		}
	}
}
