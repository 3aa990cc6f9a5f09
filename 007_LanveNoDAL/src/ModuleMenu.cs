/*
 * Maintains the ModuleMenu table, a tree of menus linked by MenuParentID, together with the cached
 * columns CityID and ProjectMenuID. These hold each menu's nearest city menu (NodeType 1) or
 * project menu (NodeType 2), counting the menu itself. CRUD and list queries send SQL through
 * DbHelperSQL or TableQuery, and the save and delete paths also create or remove page and
 * thumbnail files through one shared ResourceFile instance. Add, AddEx and Update never write
 * CityID, ProjectMenuID or AreaID. The cached columns are recomputed only by
 * UpdateCityIDAndProjectID and its ByParentID form, through UpdateTree and Nearest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:ModuleMenu（菜单树）。NodeType 1 为城市菜单，2 为工程菜单；CityID、ProjectMenuID 记着
	/// 菜单自身或最近上级中的城市菜单、工程菜单，AreaID 为工程所属区域。
	/// </summary>
	public class ModuleMenu
	{
		/// <summary>
		/// These are exactly the columns that the insert writes, in the order of its values list,
		/// and that DataRowToModel reads. The cached tree columns are left out, so saving a model
		/// never overwrites them.
		/// </summary>
		private const string Columns = "MenuID,MenuParentID,MenuName,ModuleName,MapResourceID,ResourceID,ThumbnailResID,TemplateID,LogicEquipID,IsControlZoom,Remark,CreateDate,ProjectCode,NodeType,ProjectUserID";
		/// <summary>
		/// List queries add the cached CityID, ProjectMenuID and AreaID columns to the saved ones.
		/// </summary>
		private const string ListColumns = Columns + ",ProjectMenuID,CityID,AreaID";
		/// <summary>
		/// The same set as ListColumns, prefixed with the alias m for queries that join ModuleMenu
		/// to another table.
		/// </summary>
		private const string MenuColumns = "m.MenuID,m.MenuParentID,m.MenuName,m.ModuleName,m.MapResourceID,m.ResourceID,m.ThumbnailResID,m.TemplateID,m.LogicEquipID,m.IsControlZoom,m.Remark,m.CreateDate,m.ProjectCode,m.NodeType,m.ProjectUserID,m.ProjectMenuID,m.CityID,m.AreaID";
		/// <summary>
		/// NodeType values: Nearest treats any other value as neither a city nor a project.
		/// </summary>
		private const int CityNode = 1, ProjectNode = 2;
		/// <summary>
		/// One accessor shared by all methods of an instance. It saves page and thumbnail files and
		/// deletes them when CheckReference returns false.
		/// </summary>
		private readonly ResourceFile resource = new ResourceFile();
		public ModuleMenu()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid MenuID)
		{
			return DbHelperSQL.Exists("select count(1) from [ModuleMenu] where MenuID=@MenuID", Id("@MenuID", MenuID));
		}
		/// <summary>
		/// 以新的MenuID增加一条数据，返回MenuID
		/// </summary>
		public string Add(LanveNo.Model.ModuleMenu model)
		{
			// The new Guid is written into the caller's model before the insert, so the caller
			// holds the id even though AddEx reports no result.
			model.MenuID = Guid.NewGuid();
			AddEx(model);
			return model.MenuID.ToString();
		}
		/// <summary>
		/// 以给定的MenuID增加一条数据
		/// </summary>
		public void AddEx(LanveNo.Model.ModuleMenu model)
		{
			DbHelperSQL.ExecuteSql("insert into [ModuleMenu](" + Columns + ") values (@MenuID,@MenuParentID,@MenuName,@ModuleName,@MapResourceID,@ResourceID,@ThumbnailResID,@TemplateID,@LogicEquipID,@IsControlZoom,@Remark,@CreateDate,@ProjectCode,@NodeType,@ProjectUserID)", Parameters(model));
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.ModuleMenu model)
		{
			// MenuID only selects the row. CityID, ProjectMenuID and AreaID are absent from the
			// set list, so they keep their stored values.
			return DbHelperSQL.ExecuteSql("update [ModuleMenu] set MenuParentID=@MenuParentID,MenuName=@MenuName,ModuleName=@ModuleName,MapResourceID=@MapResourceID,ResourceID=@ResourceID,ThumbnailResID=@ThumbnailResID,TemplateID=@TemplateID,LogicEquipID=@LogicEquipID,IsControlZoom=@IsControlZoom,Remark=@Remark,CreateDate=@CreateDate,ProjectCode=@ProjectCode,NodeType=@NodeType,ProjectUserID=@ProjectUserID where MenuID=@MenuID", Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除菜单及其不再被引用的页面、缩略图资源文件
		/// </summary>
		public bool Delete(Guid MenuID, Guid resourceID, Guid thumbnailResID)
		{
			// The menu row goes first. If no row matched, the files are left alone and false is
			// returned.
			if (DbHelperSQL.ExecuteSql("delete from [ModuleMenu] where MenuID=@MenuID", Id("@MenuID", MenuID)) == 0)
				return false;
			// Empty ids are skipped. The check runs after the menu row is gone, so this menu's own
			// row is no longer in ModuleMenu when CheckReference looks, and a file is deleted only
			// when CheckReference returns false.
			foreach (Guid id in new[] { resourceID, thumbnailResID })
				if (id != Guid.Empty && !resource.CheckReference(id))
					resource.Delete(id);
			return true;
		}
		/// <summary>
		/// 删除全部数据
		/// </summary>
		public void Delete()
		{
			DbHelperSQL.Delete("ModuleMenu");
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string MenuIDlist)
		{
			SqlParameter[] ps;
			// TableQuery.In builds the in-clause from the id list and hands back, through ps, the
			// parameters that the clause uses.
			return DbHelperSQL.ExecuteSql("delete from [ModuleMenu] where " + TableQuery.In("MenuID", MenuIDlist, out ps), ps) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.ModuleMenu GetModel(Guid MenuID)
		{
			DataSet ds = DbHelperSQL.Query("select " + Columns + " from [ModuleMenu] where MenuID=@MenuID", Id("@MenuID", MenuID));
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return GetList(ListColumns, strWhere);
		}
		/// <summary>
		/// 获得数据列表的指定列
		/// </summary>
		public DataSet GetList(string Fields, string strWhere)
		{
			string strSql = "select " + Fields + " from [ModuleMenu] ";
			// strWhere is appended as given, and a blank string selects every menu.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return TableQuery.Top("[ModuleMenu]", ListColumns, Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 几个模块（按模块名称）的菜单
		/// </summary>
		public DataSet GetList(string[] arr)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			// Each module name gets its own parameter, so for arr = {"A","B"} the clause becomes
			// ModuleName in (@ModuleName0,@ModuleName1).
			for (int i = 0; i < arr.Length; i++)
				parameters.Add(new SqlParameter("@ModuleName" + i, SqlDbType.NVarChar, 100) { Value = arr[i] });
			// An empty array would produce "in ()", so the always-false condition 1=0 returns an
			// empty table with the usual columns instead.
			if (parameters.Count == 0)
				return GetList("1=0");
			return DbHelperSQL.Query("select " + ListColumns + " from [ModuleMenu] where ModuleName in (" + string.Join(",", parameters.ConvertAll(p => p.ParameterName)) + ") order by ModuleName,MenuName", parameters.ToArray());
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("[ModuleMenu]", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return TableQuery.Page("[ModuleMenu]", "MenuID desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 保存菜单及其页面、缩略图资源文件（为null的不动）；MenuID为空或不存在时新增，返回MenuID
		/// </summary>
		public string SaveModuleMenuAndResoures(LanveNo.Model.ModuleMenu modulemenu, LanveNo.Model.ResourceFile ctrlFile, LanveNo.Model.ResourceFile thumbnailFile)
		{
			// Files are saved before the menu row, so the ids returned by resource.Save are in the
			// model when it is written. A null file leaves the model's current id unchanged.
			if (ctrlFile != null)
				modulemenu.ResourceID = resource.Save(ctrlFile);
			if (thumbnailFile != null)
				modulemenu.ThumbnailResID = resource.Save(thumbnailFile);
			// An empty MenuID means a new menu, and Add generates its id.
			if (modulemenu.MenuID == Guid.Empty)
				return Add(modulemenu);
			// A MenuID that matches no row is inserted with that same id through AddEx, so an id
			// chosen by the caller is kept.
			if (!Update(modulemenu))
				AddEx(modulemenu);
			return modulemenu.MenuID.ToString();
		}
		/// <summary>
		/// 某模块的菜单，带该语言的模块名称
		/// </summary>
		public DataSet GetListByModuleName(string moduleName, string language)
		{
			// The left join keeps menus with no caption in that language; for those, ModuleCaption
			// is NULL.
			return DbHelperSQL.Query("select " + MenuColumns + ",l.ModuleCaption from [ModuleMenu] m left join [ModuleLang] l on l.ModuleName=m.ModuleName and l.Language=@Language where m.ModuleName=@ModuleName order by m.MenuName",
				new SqlParameter("@Language", SqlDbType.NVarChar, 20) { Value = language }, new SqlParameter("@ModuleName", SqlDbType.NVarChar, 100) { Value = moduleName });
		}
		/// <summary>
		/// 某菜单的下级菜单，带该语言的模块名称
		/// </summary>
		public DataSet GetListByMenuParentID(Guid MenuParentID, string language)
		{
			// MenuParentID is a text column, so the Guid is bound as its default ToString text:
			// lowercase hex with hyphens.
			return DbHelperSQL.Query("select " + MenuColumns + ",l.ModuleCaption from [ModuleMenu] m left join [ModuleLang] l on l.ModuleName=m.ModuleName and l.Language=@Language where m.MenuParentID=@MenuParentID order by m.MenuName",
				new SqlParameter("@Language", SqlDbType.NVarChar, 20) { Value = language }, new SqlParameter("@MenuParentID", SqlDbType.NVarChar, 50) { Value = MenuParentID.ToString() });
		}
		/// <summary>
		/// 某模块的菜单
		/// </summary>
		public DataSet GetListByModule(string moduleName)
		{
			return DbHelperSQL.Query("select " + ListColumns + " from [ModuleMenu] where ModuleName=@ModuleName order by MenuName",
				new SqlParameter("@ModuleName", SqlDbType.NVarChar, 100) { Value = moduleName });
		}
		/// <summary>
		/// 按MenuID列表（如 'id1','id2'）得到菜单
		/// </summary>
		public DataSet GetModuleMenuByIDs(string moduleMenuIDs)
		{
			// The text is placed inside the in-list as given, so every id must already be quoted,
			// as in 'id1','id2'.
			return GetList("MenuID in (" + moduleMenuIDs + ")");
		}
		/// <summary>
		/// 按工程编号更新菜单名称
		/// </summary>
		public void UpdateNameByProjectCode(List<LanveNo.Model.ModuleMenu> ModuleLst)
		{
			// Runs one update per item. Every menu that shares the item's ProjectCode takes its
			// name, and an empty list does nothing.
			foreach (LanveNo.Model.ModuleMenu item in ModuleLst)
				DbHelperSQL.ExecuteSql("update [ModuleMenu] set MenuName=@MenuName where ProjectCode=@ProjectCode",
					new SqlParameter("@MenuName", SqlDbType.NVarChar, 100) { Value = item.MenuName }, new SqlParameter("@ProjectCode", SqlDbType.NVarChar, 50) { Value = item.ProjectCode });
		}
		/// <summary>
		/// 带工程编号的工程菜单（下层服务器）
		/// </summary>
		public DataSet GetServerProject()
		{
			// The <> '' test drops project menus with an empty ProjectCode and, by SQL NULL rules,
			// those with a NULL one too.
			return DbHelperSQL.Query("select " + ListColumns + " from [ModuleMenu] where NodeType=@NodeType and ProjectCode<>'' order by MenuName", Node(ProjectNode));
		}
		/// <summary>
		/// 工程编号对应的MenuID，没有时为空串
		/// </summary>
		public string GetModuleMenuIDByProjectCode(string projectCode)
		{
			object obj = DbHelperSQL.GetSingle("select MenuID from [ModuleMenu] where ProjectCode=@ProjectCode", new SqlParameter("@ProjectCode", SqlDbType.NVarChar, 50) { Value = projectCode });
			// A null result from GetSingle becomes an empty string; any other result becomes the
			// MenuID's text.
			return obj == null ? string.Empty : obj.ToString();
		}
		/// <summary>
		/// 工程编号是否已被其他菜单使用
		/// </summary>
		public bool CheckProjectCode(string MenuID, string ProjectCode, out string ExistMessage)
		{
			Guid id;
			// A MenuID that doesn't parse leaves id as Guid.Empty, so every menu using the code
			// counts as a conflict. This covers a menu that has not been saved yet.
			Guid.TryParse(MenuID, out id);
			DataSet ds = DbHelperSQL.Query("select MenuName from [ModuleMenu] where ProjectCode=@ProjectCode and MenuID<>@MenuID",
				new SqlParameter("@ProjectCode", SqlDbType.NVarChar, 50) { Value = ProjectCode }, Id("@MenuID", id));
			// Only the first conflicting menu is named in the message, and the message is empty
			// when the code is free.
			ExistMessage = ds.Tables[0].Rows.Count > 0 ? string.Format("工程编号“{0}”已被菜单“{1}”使用！", ProjectCode, ds.Tables[0].Rows[0]["MenuName"]) : string.Empty;
			return ds.Tables[0].Rows.Count > 0;
		}
		/// <summary>
		/// 某类型的菜单（MenuID、MenuName 及所属城市名称 CityName）
		/// </summary>
		public DataSet SL_GetModuleMenuData(int NodeType)
		{
			// The self-join on CityID supplies the name of each menu's cached city. CityName is
			// NULL when CityID is unset or points to no row.
			return DbHelperSQL.Query("select m.MenuID,m.MenuName,c.MenuName as CityName from [ModuleMenu] m left join [ModuleMenu] c on c.MenuID=m.CityID where m.NodeType=@NodeType order by m.MenuName", Node(NodeType));
		}
		/// <summary>
		/// 城市下的工程菜单（MenuID、MenuName、CityName）
		/// </summary>
		public DataSet GetProjectDataByCityID(Guid CityMenuID)
		{
			return DbHelperSQL.Query("select m.MenuID,m.MenuName,c.MenuName as CityName from [ModuleMenu] m left join [ModuleMenu] c on c.MenuID=m.CityID where m.NodeType=@NodeType and m.CityID=@CityID order by m.MenuName",
				Node(ProjectNode), Id("@CityID", CityMenuID));
		}
		/// <summary>
		/// 城市下某区域的工程菜单（MenuID、MenuName、CityName）
		/// </summary>
		public DataSet GetProjectDataByCityIDAndAreaID(Guid cityID, Guid areaID)
		{
			return DbHelperSQL.Query("select m.MenuID,m.MenuName,c.MenuName as CityName from [ModuleMenu] m left join [ModuleMenu] c on c.MenuID=m.CityID where m.NodeType=@NodeType and m.CityID=@CityID and m.AreaID=@AreaID order by m.MenuName",
				Node(ProjectNode), Id("@CityID", cityID), Id("@AreaID", areaID));
		}
		/// <summary>
		/// 某层级（NodeType）的菜单
		/// </summary>
		public DataSet GetProjectMenuDataByLevel(int Level)
		{
			return DbHelperSQL.Query("select " + ListColumns + " from [ModuleMenu] where NodeType=@NodeType order by MenuName", Node(Level));
		}
		/// <summary>
		/// 菜单（及其下属城市、工程菜单）下的逻辑设备，带菜单名称
		/// </summary>
		public DataSet GetLogicEquipDataByMenuID(Guid MenuID)
		{
			// Matches the menu itself plus every menu whose cached ProjectMenuID or CityID equals
			// it. Descendants with stale cached values are therefore not found.
			return DbHelperSQL.Query("select l.*,m.MenuName from [LogicEquipment] l inner join [ModuleMenu] m on m.MenuID=l.MenuID where m.MenuID=@MenuID or m.ProjectMenuID=@MenuID or m.CityID=@MenuID",
				Id("@MenuID", MenuID));
		}
		/// <summary>
		/// 某区域的工程菜单
		/// </summary>
		public DataSet GetSelectModluleMenu(Guid AreaId)
		{
			return DbHelperSQL.Query("select " + ListColumns + " from [ModuleMenu] where NodeType=@NodeType and AreaID=@AreaID order by MenuName", Node(ProjectNode), Id("@AreaID", AreaId));
		}
		/// <summary>
		/// 设置城市cityID下区域areaID的工程：projectIDs（MenuID列表，如 'id1','id2'）归入该区域，该城市其他工程移出；返回归入的个数
		/// </summary>
		public int BatchUpdateProjectArea(string cityID, string areaID, string projectIDs)
		{
			// Both updates reuse these three parameters. new Guid throws on text that doesn't
			// parse, before any row changes.
			SqlParameter[] parameters = { Node(ProjectNode), Id("@CityID", new Guid(cityID)), Id("@AreaID", new Guid(areaID)) };
			// First every project of this city currently in the area is taken out of it, and then
			// the listed ones are put back. A project missing from projectIDs therefore ends up
			// with AreaID NULL.
			DbHelperSQL.ExecuteSql("update [ModuleMenu] set AreaID=null where NodeType=@NodeType and CityID=@CityID and AreaID=@AreaID", parameters);
			// A blank list only empties the area and reports 0.
			if (string.IsNullOrWhiteSpace(projectIDs))
				return 0;
			// projectIDs must hold quoted ids. Only listed menus that are project menus of this
			// city change, so the count covers just those.
			return DbHelperSQL.ExecuteSql("update [ModuleMenu] set AreaID=@AreaID where NodeType=@NodeType and CityID=@CityID and MenuID in (" + projectIDs + ")", parameters);
		}
		/// <summary>
		/// 城市菜单（CityID、CityName）
		/// </summary>
		public DataSet GetAllCityData()
		{
			return DbHelperSQL.Query("select MenuID as CityID,MenuName as CityName from [ModuleMenu] where NodeType=@NodeType order by MenuName", Node(CityNode));
		}
		/// <summary>
		/// 城市下的菜单树
		/// </summary>
		public DataSet GetProjectData(Guid CityID)
		{
			return DbHelperSQL.Query("select " + ListColumns + " from [ModuleMenu] where CityID=@CityID order by MenuName", Id("@CityID", CityID));
		}
		/// <summary>
		/// 全部菜单，带缩略图内容ThumbnailContent
		/// </summary>
		public DataSet GetModuleMenuDataForEBA3()
		{
			// ThumbnailContent is NULL for menus that have no thumbnail or whose file row is
			// missing.
			return DbHelperSQL.Query("select " + MenuColumns + ",r.ResourceContent as ThumbnailContent from [ModuleMenu] m left join [ResourceFile] r on r.ResourceID=m.ThumbnailResID order by m.MenuName");
		}
		/// <summary>
		/// 某工程（工程菜单ID）下的菜单，带缩略图内容ThumbnailContent
		/// </summary>
		public DataSet GetModuleMenuDataForEBA3ByProID(string ProjectID)
		{
			return DbHelperSQL.Query("select " + MenuColumns + ",r.ResourceContent as ThumbnailContent from [ModuleMenu] m left join [ResourceFile] r on r.ResourceID=m.ThumbnailResID where m.ProjectMenuID=@ProjectMenuID order by m.MenuName",
				new SqlParameter("@ProjectMenuID", SqlDbType.NVarChar, 50) { Value = ProjectID });
		}
		/// <summary>
		/// 重算菜单及其全部下级菜单的CityID、ProjectMenuID
		/// </summary>
		public void UpdateCityIDAndProjectID(Guid menuID)
		{
			// Recomputes the root's own CityID and ProjectMenuID as well as those of every
			// descendant.
			UpdateTree(menuID, true);
		}
		/// <summary>
		/// 重算某菜单全部下级菜单的CityID、ProjectMenuID
		/// </summary>
		public void UpdateCityIDAndProjectIDByParentID(Guid parentID)
		{
			// The parent row itself keeps its stored values.
			UpdateTree(parentID, false);
		}
		/// <summary>
		/// Loads every menu once, indexing rows by MenuID and child lists by parent. It then walks
		/// breadth-first from rootID and rewrites CityID and ProjectMenuID wherever Nearest's
		/// answer differs from the stored value. Example: city C holds project P, which holds page
		/// X. Called for P with includeRoot true, it sets P to city C and project P, and X to city
		/// C and project P.
		/// </summary>
		private void UpdateTree(Guid rootID, bool includeRoot)
		{
			Dictionary<Guid, DataRow> rows = new Dictionary<Guid, DataRow>();
			Dictionary<Guid, List<Guid>> children = new Dictionary<Guid, List<Guid>>();
			foreach (DataRow row in DbHelperSQL.Query("select MenuID,MenuParentID,NodeType,CityID,ProjectMenuID from [ModuleMenu]").Tables[0].Rows)
			{
				Guid id = new Guid(row["MenuID"].ToString()), parent;
				rows[id] = row;
				// A MenuParentID that isn't a Guid, such as an empty one on a top-level menu,
				// gives the row no parent entry.
				if (Guid.TryParse(row["MenuParentID"].ToString(), out parent))
				{
					if (!children.ContainsKey(parent))
						children[parent] = new List<Guid>();
					children[parent].Add(id);
				}
			}
			HashSet<Guid> seen = new HashSet<Guid>();
			Queue<Guid> queue = new Queue<Guid>();
			queue.Enqueue(rootID);
			while (queue.Count > 0)
			{
				Guid id = queue.Dequeue();
				// seen stops the walk from looping forever if MenuParentID values form a cycle.
				if (!seen.Add(id))
					continue;
				// Ids without a row are skipped, but their children are still queued.
				if (rows.ContainsKey(id) && (includeRoot || id != rootID))
				{
					Guid? city = Nearest(rows, id, CityNode), project = Nearest(rows, id, ProjectNode);
					// Values are compared as text. A null Guid? and a DBNull column both give an
					// empty string, so unchanged rows cause no write.
					if (rows[id]["CityID"].ToString() != city.ToString() || rows[id]["ProjectMenuID"].ToString() != project.ToString())
						DbHelperSQL.ExecuteSql("update [ModuleMenu] set CityID=@CityID,ProjectMenuID=@ProjectMenuID where MenuID=@MenuID",
							Id("@CityID", city), Id("@ProjectMenuID", project), Id("@MenuID", id));
				}
				// Sibling order doesn't matter, because Nearest reads stored parents and types,
				// never the CityID and ProjectMenuID values being rewritten.
				if (children.ContainsKey(id))
					children[id].ForEach(queue.Enqueue);
			}
		}
		/// <summary>
		/// 菜单自身或最近的上级中某类型的菜单
		/// </summary>
		private static Guid? Nearest(Dictionary<Guid, DataRow> rows, Guid id, int nodeType)
		{
			// Climbs from id through MenuParentID, starting with the menu itself, and returns the
			// first id whose NodeType equals nodeType. It returns null at a top-level menu, at an
			// unknown or unparsable parent id, or when an id repeats.
			HashSet<Guid> seen = new HashSet<Guid>();
			while (seen.Add(id) && rows.ContainsKey(id))
			{
				// NodeType is compared as text, so a NULL NodeType matches no type.
				if (rows[id]["NodeType"].ToString() == nodeType.ToString())
					return id;
				if (!Guid.TryParse(rows[id]["MenuParentID"].ToString(), out id))
					break;
			}
			return null;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.ModuleMenu DataRowToModel(DataRow row)
		{
			LanveNo.Model.ModuleMenu model = new LanveNo.Model.ModuleMenu();
			if (row != null)
			{
				// Blank Guid, number and date columns leave the model's defaults. new Guid,
				// int.Parse and DateTime.Parse throw on other text they cannot parse.
				if (row["MenuID"].ToString() != "")
					model.MenuID = new Guid(row["MenuID"].ToString());
				model.MenuParentID = row["MenuParentID"].ToString();
				model.MenuName = row["MenuName"].ToString();
				model.ModuleName = row["ModuleName"].ToString();
				if (row["MapResourceID"].ToString() != "")
					model.MapResourceID = new Guid(row["MapResourceID"].ToString());
				if (row["ResourceID"].ToString() != "")
					model.ResourceID = new Guid(row["ResourceID"].ToString());
				if (row["ThumbnailResID"].ToString() != "")
					model.ThumbnailResID = new Guid(row["ThumbnailResID"].ToString());
				if (row["TemplateID"].ToString() != "")
					model.TemplateID = new Guid(row["TemplateID"].ToString());
				model.LogicEquipID = row["LogicEquipID"].ToString();
				if (row["IsControlZoom"].ToString() != "")
					model.IsControlZoom = row["IsControlZoom"].ToString() == "1" || row["IsControlZoom"].ToString().ToLower() == "true";
				model.Remark = row["Remark"].ToString();
				if (row["CreateDate"].ToString() != "")
					model.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
				model.ProjectCode = row["ProjectCode"].ToString();
				if (row["NodeType"].ToString() != "")
					model.NodeType = int.Parse(row["NodeType"].ToString());
				if (row["ProjectUserID"].ToString() != "")
					model.ProjectUserID = new Guid(row["ProjectUserID"].ToString());
			}
			return model;
		}
		/// <summary>
		/// Binds a nullable Guid as uniqueidentifier; plain Guid arguments convert to Guid?
		/// implicitly.
		/// </summary>
		private static SqlParameter Id(string name, Guid? value)
		{
			return new SqlParameter(name, SqlDbType.UniqueIdentifier, 16) { Value = value };
		}
		private static SqlParameter Node(int nodeType)
		{
			return new SqlParameter("@NodeType", SqlDbType.Int, 4) { Value = nodeType };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.ModuleMenu model)
		{
			// Add, AddEx and Update all share this array. SqlClient matches parameters by name, so
			// the update ignores the ones it doesn't use.
			return new SqlParameter[] {
				Id("@MenuID", model.MenuID),
				new SqlParameter("@MenuParentID", SqlDbType.NVarChar, 50) { Value = model.MenuParentID },
				new SqlParameter("@MenuName", SqlDbType.NVarChar, 100) { Value = model.MenuName },
				new SqlParameter("@ModuleName", SqlDbType.NVarChar, 100) { Value = model.ModuleName },
				Id("@MapResourceID", model.MapResourceID),
				Id("@ResourceID", model.ResourceID),
				Id("@ThumbnailResID", model.ThumbnailResID),
				Id("@TemplateID", model.TemplateID),
				new SqlParameter("@LogicEquipID", SqlDbType.NVarChar, 50) { Value = model.LogicEquipID },
				new SqlParameter("@IsControlZoom", SqlDbType.Bit, 1) { Value = model.IsControlZoom },
				new SqlParameter("@Remark", SqlDbType.NVarChar, 500) { Value = model.Remark },
				new SqlParameter("@CreateDate", SqlDbType.DateTime) { Value = model.CreateDate },
				new SqlParameter("@ProjectCode", SqlDbType.NVarChar, 50) { Value = model.ProjectCode },
				new SqlParameter("@NodeType", SqlDbType.Int, 4) { Value = model.NodeType },
				Id("@ProjectUserID", model.ProjectUserID)
			};
		}
	}
}
