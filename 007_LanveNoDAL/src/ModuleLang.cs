/*
 * Reads and writes the ModuleLang table, where a module name plus a language identify one row
 * holding that module's caption in that language. Each method builds one SQL statement and passes
 * it to DbHelperSQL or TableQuery. The single-row methods bind the composite key through Key,
 * while Add and Update bind all three columns through Parameters. GetModel maps the first returned
 * row with DataRowToModel and returns null when nothing matches.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:ModuleLang（模块的各语言名称）
	/// </summary>
	public class ModuleLang
	{
		public ModuleLang()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string ModuleName, string Language)
		{
			// Both key columns must match. Key supplies them as NVarChar parameters of the same
			// sizes that Parameters uses.
			return DbHelperSQL.Exists("select count(1) from [ModuleLang] where ModuleName=@ModuleName and Language=@Language", Key(ModuleName, Language));
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.ModuleLang model)
		{
			// Returns true only when the insert reports at least one affected row.
			return DbHelperSQL.ExecuteSql("insert into [ModuleLang](ModuleName,Language,ModuleCaption) values (@ModuleName,@Language,@ModuleCaption)", Parameters(model)) > 0;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.ModuleLang model)
		{
			// Only the caption changes. The model's ModuleName and Language are used to find the
			// row, so a model whose pair matches no row updates nothing and returns false.
			return DbHelperSQL.ExecuteSql("update [ModuleLang] set ModuleCaption=@ModuleCaption where ModuleName=@ModuleName and Language=@Language", Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string ModuleName, string Language)
		{
			return DbHelperSQL.ExecuteSql("delete from [ModuleLang] where ModuleName=@ModuleName and Language=@Language", Key(ModuleName, Language)) > 0;
		}
		/// <summary>
		/// 删除全部数据
		/// </summary>
		public void Delete()
		{
			DbHelperSQL.Delete("ModuleLang");
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.ModuleLang GetModel(string ModuleName, string Language)
		{
			DataSet ds = DbHelperSQL.Query("select ModuleName,Language,ModuleCaption from [ModuleLang] where ModuleName=@ModuleName and Language=@Language", Key(ModuleName, Language));
			// Only the first row of the result is mapped, and null means that no row has this name
			// and language.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select ModuleName,Language,ModuleCaption from [ModuleLang] ";
			// strWhere is appended after "where" exactly as given, and an empty or whitespace-only
			// string lists every row. A null string throws on Trim.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return TableQuery.Top("[ModuleLang]", "ModuleName,Language,ModuleCaption", Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("[ModuleLang]", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return TableQuery.Page("[ModuleLang]", "ModuleName desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.ModuleLang DataRowToModel(DataRow row)
		{
			LanveNo.Model.ModuleLang model = new LanveNo.Model.ModuleLang();
			// A null row yields an empty model rather than null. Each column is copied with
			// ToString, so a database NULL becomes an empty string.
			if (row != null)
			{
				model.ModuleName = row["ModuleName"].ToString();
				model.Language = row["Language"].ToString();
				model.ModuleCaption = row["ModuleCaption"].ToString();
			}
			return model;
		}
		/// <summary>
		/// Exists, Delete and GetModel share this key builder, so they bind the key exactly as Add
		/// and Update do: NVarChar(100) for the name and NVarChar(20) for the language.
		/// </summary>
		private static SqlParameter[] Key(string ModuleName, string Language)
		{
			return new SqlParameter[] {
				new SqlParameter("@ModuleName", SqlDbType.NVarChar, 100) { Value = ModuleName },
				new SqlParameter("@Language", SqlDbType.NVarChar, 20) { Value = Language }
			};
		}
		private static SqlParameter[] Parameters(LanveNo.Model.ModuleLang model)
		{
			return new SqlParameter[] {
				new SqlParameter("@ModuleName", SqlDbType.NVarChar, 100) { Value = model.ModuleName },
				new SqlParameter("@Language", SqlDbType.NVarChar, 20) { Value = model.Language },
				new SqlParameter("@ModuleCaption", SqlDbType.NVarChar, 100) { Value = model.ModuleCaption }
			};
		}
	}
}
