/*
 * Stores equipment types keyed by the plugin name Dll, each with a display name and a template
 * text. Add, Update, Delete and GetModel all find a row by Dll, and DataRowToModel reads the three
 * columns back into a model.
 */
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:EquipmentType (设备类型，以插件名Dll为键)
	/// </summary>
	public class EquipmentType
	{
		public EquipmentType()
		{}
		/// <summary>
		/// 增加一条数据(Dll已存在时抛出异常)
		/// </summary>
		public bool Add(LanveNo.Model.EquipmentType model)
		{
			return DbHelperSQL.ExecuteSql("insert into EquipmentType(Dll,Name,Template) values (@Dll,@Name,@Template)", Parameters(model)) > 0;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.EquipmentType model)
		{
			// Dll is only the key here, so Update cannot change it. A different Dll needs Delete
			// and then Add.
			return DbHelperSQL.ExecuteSql("update EquipmentType set Name=@Name,Template=@Template where Dll=@Dll", Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string Dll)
		{
			// The Dll parameter uses the same size, 200, as in Parameters, so key lookups and
			// writes agree.
			return DbHelperSQL.ExecuteSql("delete from EquipmentType where Dll=@Dll", new SqlParameter("@Dll", SqlDbType.NVarChar, 200) { Value = Dll }) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.EquipmentType GetModel(string Dll)
		{
			DataSet ds = DbHelperSQL.Query("select Dll,Name,Template from EquipmentType where Dll=@Dll", new SqlParameter("@Dll", SqlDbType.NVarChar, 200) { Value = Dll });
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表(按名称排序)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select Dll,Name,Template from EquipmentType ";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			// order by is appended after the optional filter, so strWhere must not add its own
			// ordering.
			return DbHelperSQL.Query(strSql + " order by Name");
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.EquipmentType DataRowToModel(DataRow row)
		{
			LanveNo.Model.EquipmentType model = new LanveNo.Model.EquipmentType();
			if (row != null)
			{
				if (row["Dll"] != null)
					model.Dll = row["Dll"].ToString();
				if (row["Name"] != null)
					model.Name = row["Name"].ToString();
				// Template text is copied as stored, and a NULL becomes an empty string.
				if (row["Template"] != null)
					model.Template = row["Template"].ToString();
			}
			return model;
		}
		private static SqlParameter[] Parameters(LanveNo.Model.EquipmentType model)
		{
			// Template is sent as NText with no size, so long template text is passed whole.
			return new SqlParameter[] {
				new SqlParameter("@Dll", SqlDbType.NVarChar, 200) { Value = model.Dll },
				new SqlParameter("@Name", SqlDbType.NVarChar, 100) { Value = model.Name },
				new SqlParameter("@Template", SqlDbType.NText) { Value = model.Template }
			};
		}
	}
}
