/*
 * Manages module records keyed by ModuleName, with per-language captions held in ModuleLang.
 * Writes that take a language array go through a private ModuleLang instance. Add inserts the
 * captions only when the module insert affected a row, and Update overwrites the module, deletes
 * all its caption rows, then re-adds the given ones. Reads join Module with ModuleLang to give one
 * caption per language. DataRowToModel maps a Module row, casting icon columns to byte arrays.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:Module（模块，各语言名称在ModuleLang）
	/// </summary>
	public class Module
	{
		/// <summary>
		/// The order matches the values list in Add. DataRowToModel reads every one of these
		/// columns, so rows passed to it need them all.
		/// </summary>
		private const string Fields = "ModuleName,ModuleType,Enabled,ShowIndex,ViewModelType,ViewType,WinSmallIcon,WinLargeIcon,WinBackground,IPadSmallIcon,IPadLargeIcon,CreateDate,IconSize";
		/// <summary>
		/// Used to insert caption rows in the two-argument Add and in Update; one instance serves
		/// the whole object.
		/// </summary>
		private readonly ModuleLang lang = new ModuleLang();
		public Module()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string ModuleName)
		{
			return DbHelperSQL.Exists("select count(1) from [Module] where ModuleName=@ModuleName", Name(ModuleName));
		}
		/// <summary>
		/// 增加一条数据（未给创建时间时取当前时间）
		/// </summary>
		public bool Add(LanveNo.Model.Module model)
		{
			// DateTime.MinValue is the value of an unset DateTime, so it is read as "no date
			// given".
			if (model.CreateDate == DateTime.MinValue)
				model.CreateDate = DateTime.Now;
			return DbHelperSQL.ExecuteSql("insert into [Module](" + Fields + ") values (@ModuleName,@ModuleType,@Enabled,@ShowIndex,@ViewModelType,@ViewType,@WinSmallIcon,@WinLargeIcon,@WinBackground,@IPadSmallIcon,@IPadLargeIcon,@CreateDate,@IconSize)", Parameters(model)) > 0;
		}
		/// <summary>
		/// 增加模块及其各语言名称
		/// </summary>
		public void Add(LanveNo.Model.Module model, LanveNo.Model.ModuleLang[] langs)
		{
			// Captions are written only when the module row was inserted. langs must not be null,
			// and each item is added as given, so its ModuleName should name this module.
			if (Add(model))
				foreach (LanveNo.Model.ModuleLang item in langs)
					lang.Add(item);
		}
		/// <summary>
		/// 更新模块（创建时间不变），其各语言名称换为langs
		/// </summary>
		public void Update(LanveNo.Model.Module model, LanveNo.Model.ModuleLang[] langs)
		{
			// CreateDate is not in the set list, so the original creation time is kept. The
			// captions are replaced whatever row count this update returns.
			DbHelperSQL.ExecuteSql("update [Module] set ModuleType=@ModuleType,Enabled=@Enabled,ShowIndex=@ShowIndex,ViewModelType=@ViewModelType,ViewType=@ViewType,WinSmallIcon=@WinSmallIcon,WinLargeIcon=@WinLargeIcon,WinBackground=@WinBackground,IPadSmallIcon=@IPadSmallIcon,IPadLargeIcon=@IPadLargeIcon,IconSize=@IconSize where ModuleName=@ModuleName", Parameters(model));
			DbHelperSQL.ExecuteSql("delete from [ModuleLang] where ModuleName=@ModuleName", Name(model.ModuleName));
			foreach (LanveNo.Model.ModuleLang item in langs)
				lang.Add(item);
		}
		/// <summary>
		/// 删除模块及其各语言名称
		/// </summary>
		public bool Delete(string ModuleName)
		{
			// Captions are deleted before the module. Only the module delete's count decides the
			// result.
			DbHelperSQL.ExecuteSql("delete from [ModuleLang] where ModuleName=@ModuleName", Name(ModuleName));
			return DbHelperSQL.ExecuteSql("delete from [Module] where ModuleName=@ModuleName", Name(ModuleName)) > 0;
		}
		/// <summary>
		/// 删除全部数据
		/// </summary>
		public void Delete()
		{
			DbHelperSQL.Delete("Module");
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Module GetModel(string ModuleName)
		{
			DataSet ds = DbHelperSQL.Query("select " + Fields + " from [Module] where ModuleName=@ModuleName", Name(ModuleName));
			// Returns null when no row has this name.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 按模块名称得到一个对象实体
		/// </summary>
		public LanveNo.Model.Module GetModelByName(string ModuleName)
		{
			// ModuleName is the key, so this is the same lookup as GetModel.
			return GetModel(ModuleName);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select " + Fields + " from [Module] ";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return TableQuery.Top("[Module]", Fields, Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 某类型的模块
		/// </summary>
		public DataSet GetListByType(int moduleType)
		{
			return DbHelperSQL.Query("select " + Fields + " from [Module] where ModuleType=@ModuleType order by ShowIndex",
				new SqlParameter("@ModuleType", SqlDbType.Int, 4) { Value = moduleType });
		}
		/// <summary>
		/// 模块及其某语言的名称；ModuleTypes为逗号分隔的类型列表，为空时取全部类型
		/// </summary>
		public DataSet GetModuleData(string Language, string ModuleTypes)
		{
			// The language is part of the join condition, not the where clause. Every module is
			// therefore listed, with null ModuleCaption and Language when it has no caption in
			// that language.
			string strSql = "select m.ModuleName,l.ModuleCaption,m.ModuleType,l.Language,m.Enabled,m.ShowIndex,m.ViewModelType,m.ViewType,m.WinSmallIcon,m.WinLargeIcon,m.WinBackground,m.IconSize"
				+ " from [Module] m left join [ModuleLang] l on l.ModuleName=m.ModuleName and l.Language=@Language";
			// ModuleTypes is placed into the IN list as written: for example, "1,3" gives "in
			// (1,3)". Blank or whitespace means all types.
			if (!string.IsNullOrWhiteSpace(ModuleTypes))
				strSql += " where m.ModuleType in (" + ModuleTypes + ")";
			// Sorted by ShowIndex, with ties broken by name.
			return DbHelperSQL.Query(strSql + " order by m.ShowIndex,m.ModuleName",
				new SqlParameter("@Language", SqlDbType.NVarChar, 20) { Value = Language });
		}
		/// <summary>
		/// 一个模块在各语言下的数据，每种语言一行
		/// </summary>
		public DataSet GetModuleDataByName(string moduleName)
		{
			// Inner join: a module with no caption rows yields no rows at all; otherwise there is
			// one row per language.
			return DbHelperSQL.Query("select m.ModuleName,l.ModuleCaption,m.ModuleType,l.Language,m.Enabled,m.ShowIndex,m.ViewModelType,m.ViewType,m.WinSmallIcon,m.WinLargeIcon,m.WinBackground,m.IconSize"
				+ " from [Module] m inner join [ModuleLang] l on l.ModuleName=m.ModuleName where m.ModuleName=@ModuleName", Name(moduleName));
		}
		/// <summary>
		/// 启用的模块
		/// </summary>
		public DataSet GetPageModuleData()
		{
			return DbHelperSQL.Query("select " + Fields + " from [Module] where Enabled=@Enabled order by ShowIndex",
				new SqlParameter("@Enabled", SqlDbType.Bit, 1) { Value = true });
		}
		/// <summary>
		/// 启用的模块个数
		/// </summary>
		public int GetModuleDataCount()
		{
			// Uses the same Enabled filter as GetPageModuleData, so the count agrees with that
			// list; Convert.ToInt32 turns a null result into 0.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from [Module] where Enabled=@Enabled",
				new SqlParameter("@Enabled", SqlDbType.Bit, 1) { Value = true }));
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Module DataRowToModel(DataRow row)
		{
			LanveNo.Model.Module model = new LanveNo.Model.Module();
			// A null row yields a default model.
			if (row != null)
			{
				// Columns are not null-checked: DBNull gives "" from ToString, so the empty tests
				// stand in for null checks, and a column missing from the table throws.
				model.ModuleName = row["ModuleName"].ToString();
				if (row["ModuleType"].ToString() != "")
					model.ModuleType = int.Parse(row["ModuleType"].ToString());
				// Accepts "1" or "true" in any case; an empty value leaves the default.
				if (row["Enabled"].ToString() != "")
					model.Enabled = row["Enabled"].ToString() == "1" || row["Enabled"].ToString().ToLower() == "true";
				if (row["ShowIndex"].ToString() != "")
					model.ShowIndex = int.Parse(row["ShowIndex"].ToString());
				model.ViewModelType = row["ViewModelType"].ToString();
				model.ViewType = row["ViewType"].ToString();
				// ToString on a byte array gives its type name and on DBNull gives "", so only
				// DBNull is skipped before the cast.
				if (row["WinSmallIcon"].ToString() != "")
					model.WinSmallIcon = (byte[])row["WinSmallIcon"];
				if (row["WinLargeIcon"].ToString() != "")
					model.WinLargeIcon = (byte[])row["WinLargeIcon"];
				model.WinBackground = row["WinBackground"].ToString();
				if (row["IPadSmallIcon"].ToString() != "")
					model.IPadSmallIcon = (byte[])row["IPadSmallIcon"];
				if (row["IPadLargeIcon"].ToString() != "")
					model.IPadLargeIcon = (byte[])row["IPadLargeIcon"];
				if (row["CreateDate"].ToString() != "")
					model.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
				if (row["IconSize"].ToString() != "")
					model.IconSize = int.Parse(row["IconSize"].ToString());
			}
			return model;
		}
		private static SqlParameter Name(string ModuleName)
		{
			return new SqlParameter("@ModuleName", SqlDbType.NVarChar, 100) { Value = ModuleName };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.Module model)
		{
			return new SqlParameter[] {
				Name(model.ModuleName),
				new SqlParameter("@ModuleType", SqlDbType.Int, 4) { Value = model.ModuleType },
				new SqlParameter("@Enabled", SqlDbType.Bit, 1) { Value = model.Enabled },
				new SqlParameter("@ShowIndex", SqlDbType.Int, 4) { Value = model.ShowIndex },
				new SqlParameter("@ViewModelType", SqlDbType.NVarChar, 200) { Value = model.ViewModelType },
				new SqlParameter("@ViewType", SqlDbType.NVarChar, 200) { Value = model.ViewType },
				new SqlParameter("@WinSmallIcon", SqlDbType.Image) { Value = model.WinSmallIcon },
				new SqlParameter("@WinLargeIcon", SqlDbType.Image) { Value = model.WinLargeIcon },
				new SqlParameter("@WinBackground", SqlDbType.NVarChar, 50) { Value = model.WinBackground },
				new SqlParameter("@IPadSmallIcon", SqlDbType.Image) { Value = model.IPadSmallIcon },
				new SqlParameter("@IPadLargeIcon", SqlDbType.Image) { Value = model.IPadLargeIcon },
				new SqlParameter("@CreateDate", SqlDbType.DateTime) { Value = model.CreateDate },
				new SqlParameter("@IconSize", SqlDbType.Int, 4) { Value = model.IconSize }
			};
		}
	}
}
