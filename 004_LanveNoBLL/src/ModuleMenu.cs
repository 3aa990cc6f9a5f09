/*
 * Business-layer front for menu records keyed by MenuID, forwarding to one LanveNo.DAL.ModuleMenu
 * instance. Unlike most classes here, several writes run follow-up steps. Add,
 * SaveModuleMenuAndResoures and Copy call UpdateCityIDAndProjectID with the new menu's ID, and
 * Update also refreshes from the new parent when the parent changes. Delete and Copy first read
 * the stored menu so its linked resource IDs can be passed on, or its files loaded through the
 * business ResourceFile class. Model lists come from DataTableToList applied to the first table of
 * a DataSet.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.BLL
{
	/// <summary>
	/// 业务逻辑类ModuleMenu 的摘要说明。
	/// </summary>
	public class ModuleMenu
	{
		/// <summary>
		/// Shared by every method, including the multi-step writes.
		/// </summary>
		private readonly LanveNo.DAL.ModuleMenu dal=new LanveNo.DAL.ModuleMenu();
		public ModuleMenu()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid MenuID)
		{
			return dal.Exists(MenuID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public string Add(LanveNo.Model.ModuleMenu model)
		{
            // dal.Add returns the new ID as a string, and new Guid throws a FormatException if
            // that text is not in Guid form. UpdateCityIDAndProjectID runs only after the insert,
            // because it needs the ID that Add returns.
            string menuID = dal.Add(model);
            dal.UpdateCityIDAndProjectID(new Guid(menuID));
            return menuID;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.ModuleMenu model)
		{
            // The stored row is read before the update so that its old MenuParentID can be
            // compared with the new one afterwards.
            LanveNo.Model.ModuleMenu m = dal.GetModel(model.MenuID);
            bool val = dal.Update(model);
            if (val)
            {
                // The city and project IDs are refreshed only when the update reports success.
                dal.UpdateCityIDAndProjectID(model.MenuID);
                // The extra refresh from the parent runs only when the parent changed and the new
                // parent is not blank. Moving a menu from parent A to parent B refreshes from B;
                // keeping A, or clearing the parent, does not.
                if (m.MenuParentID != model.MenuParentID && !string.IsNullOrWhiteSpace(model.MenuParentID))
                {
                    // MenuParentID is a string, so it is converted to a Guid here; text that is
                    // not a Guid makes the constructor throw.
                    dal.UpdateCityIDAndProjectIDByParentID(new Guid(model.MenuParentID));
                }
            }
            return val;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid MenuID)
		{
            // The menu is read first so its resource IDs can go along with the delete. A missing
            // menu returns false without calling the data layer.
            LanveNo.Model.ModuleMenu model = GetModel(MenuID);
            if (model == null) return false;
            // Null resource IDs are sent as Guid.Empty; a menu with no thumbnail, for example,
            // passes Guid.Empty as the third argument.
            return dal.Delete(MenuID, model.ResourceID ?? Guid.Empty, model.ThumbnailResID ?? Guid.Empty);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string MenuIDlist )
		{
			return dal.DeleteList(MenuIDlist );
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.ModuleMenu GetModel(Guid MenuID)
		{
			return dal.GetModel(MenuID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string Fields,string strWhere)
		{
			// Fields chooses the columns and strWhere the filter; both are passed on unchanged.
			return dal.GetList(Fields,strWhere);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.ModuleMenu> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table is converted.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 将数据表转换成实体类
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public List<LanveNo.Model.ModuleMenu> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.ModuleMenu> modelList = new List<LanveNo.Model.ModuleMenu>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				LanveNo.Model.ModuleMenu model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows the data layer maps to null are skipped, so the list can be shorter
					// than the table.
					model = dal.DataRowToModel(dt.Rows[n]);
					if (model != null)
					{
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string[] arr)
		{
			// Takes a string array whose meaning is decided by the data layer.
			return dal.GetList(arr);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

		/// <summary>
		/// 获得记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return dal.GetRecordCount(strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
		}



		/// <summary>
		/// 删除
		/// </summary>
		public void Delete()
		{
			dal.Delete();
		}


		/// <summary>
		/// 自动添加带有Id的记录
		/// </summary>
		public void AddEx(LanveNo.Model.ModuleMenu model)
		{
			// Unlike Add and SaveModuleMenuAndResoures, this returns nothing and does not call
			// UpdateCityIDAndProjectID.
			dal.AddEx(model);
		}

        #endregion  BasicMethod
        #region 业务逻辑函数
        /// <summary>
        /// 保存菜单以及对应的图片文件
        /// </summary>
        public string SaveModuleMenuAndResoures(LanveNo.Model.ModuleMenu modulemenu, LanveNo.Model.ResourceFile ctrlFile, LanveNo.Model.ResourceFile thumbnailFile)
        {
            // The menu and its two resource files are saved in one data-layer call, which returns
            // the new menu ID as a string.
            string menuID = dal.SaveModuleMenuAndResoures(modulemenu, ctrlFile, thumbnailFile);

            // The city and project IDs are refreshed after the save, as in Add.
            dal.UpdateCityIDAndProjectID(new Guid(menuID));
            return menuID;
        }     
        /// <summary>
        /// 根据模块名称得到菜单属性
        /// </summary>
        public DataSet GetListByModuleName(string moduleName, string language)
        {
            return dal.GetListByModuleName(moduleName, language);
        }
        /// <summary>
        /// 根据父菜单ID得到菜单属性
        /// </summary>
        public DataSet GetListByMenuParentID(Guid MenuParentID, string language)
        {
            return dal.GetListByMenuParentID(MenuParentID, language);
        }
        /// <summary>
        /// 根据模块名称得到菜单属性
        /// </summary>
        public DataSet GetListByModule(string moduleName)
        {
            return dal.GetListByModule(moduleName);
        }
        /// <summary>
        /// 根据模块名称得到菜单属性列表
        /// </summary>
        public List<LanveNo.Model.ModuleMenu> GetModelListByModule(string moduleName)
        {
            DataSet ds = dal.GetListByModule(moduleName);
            // Converts the module query's first table with the same DataTableToList.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 根据模块菜单ID得到菜单属性列表
        /// </summary>
        public List<LanveNo.Model.ModuleMenu> GetModuleMenuByIDs(string moduleMenuIDs)
        {
            // moduleMenuIDs is one string passed on as is; its separator format is set by the data
            // layer.
            DataSet ds = dal.GetModuleMenuByIDs(moduleMenuIDs);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 复制对象进行新建
        /// </summary>
	    public string Copy(Guid MenuID,string MenuParentID,string NewMenuName)
        {
            // Copy reads the source menu from the store and then edits that model into the new
            // record.
            LanveNo.Model.ModuleMenu model=GetModel(MenuID);
            // A missing source menu returns an empty string instead of a new ID.
            if (model == null)
                return string.Empty;
            ResourceFile resourceFile=new ResourceFile();
            LanveNo.Model.ResourceFile thumbnailFile = null; //新菜单图标文件
            // The thumbnail file is loaded through the business ResourceFile class. The menu's
            // link to it is cleared and the file's own ID set to Guid.Empty before both go to the
            // save, so neither keeps the source's ID.
            if (model.ThumbnailResID != null && model.ThumbnailResID != Guid.Empty)
            {
                thumbnailFile = resourceFile.GetModel(model.ThumbnailResID.Value);
                model.ThumbnailResID = null;
                thumbnailFile.ResourceID = Guid.Empty;
            }
            LanveNo.Model.ResourceFile ctrlFile = null; //新菜单模块文件
            // The module file goes through the same steps as the thumbnail above.
            if (model.ResourceID != null && model.ResourceID!=Guid.Empty)
            {
                ctrlFile = resourceFile.GetModel(model.ResourceID.Value);
                model.ResourceID = null;
                ctrlFile.ResourceID = Guid.Empty;
            }
            // MenuID is reset to Guid.Empty so the saved row does not reuse the source's ID; the
            // parent and name come from the arguments.
            model.MenuID=Guid.Empty;
            model.MenuParentID=MenuParentID;
            model.MenuName = NewMenuName;
           
            string newMenuID= dal.SaveModuleMenuAndResoures(model, ctrlFile, thumbnailFile);
            // As in Add, the city and project IDs are refreshed for the newly created menu.
            dal.UpdateCityIDAndProjectID(new Guid(newMenuID));
            return newMenuID;

        }
   		/// <summary>
		/// 更新菜单点工程编码
		/// </summary>
		public void UpdateNameByProjectCode(List<LanveNo.Model.ModuleMenu> ModuleLst)
		{
			dal.UpdateNameByProjectCode(ModuleLst);
		}

        /// <summary>
        /// 获取服务器中所有下层工程菜单
        /// </summary>
        public DataSet GetServerProject()
        {
            return dal.GetServerProject();
        }

        /// <summary>
        /// 获取菜单点工程编码
        /// </summary>
        public string GetModuleMenuIDByProjectCode(string projectCode)
        {
            return dal.GetModuleMenuIDByProjectCode(projectCode);
        }

        /// <summary>
        /// 班次查找工程工程编号是否存在
        /// </summary>
        public bool CheckProjectCode(string MenuID, string ProjectCode, out string ExistMessage)
        {
           // ExistMessage is filled by the data layer's out argument, and its bool is returned
           // unchanged.
           return dal.CheckProjectCode(MenuID, ProjectCode, out ExistMessage);
        }
        /// <summary>
        /// 得到电子地图的菜单信息
        /// </summary>
        public DataSet SL_GetModuleMenuData(int NodeType)
        {
            return dal.SL_GetModuleMenuData(NodeType);
        }
        /// <summary>
        /// 根据城市编号来查询工程数据
        /// </summary>
        public DataSet GetProjectDataByCityID(Guid CityMenuID)
        {
            return dal.GetProjectDataByCityID(CityMenuID);
        }
        /// <summary>
        /// 根据城市编号、地域编号来来查询工程数据
        /// </summary>
        public DataSet GetProjectDataByCityIDAndAreaID(string[] arr)
        {
            // arr must hold at least two Guid strings, passed in order as the city ID and then the
            // area ID. Fewer elements throw IndexOutOfRangeException, and text that is not a Guid
            // throws FormatException.
            return dal.GetProjectDataByCityIDAndAreaID(new Guid(arr[0]),new Guid(arr[1]));
        }
        /// <summary>
        /// 根据层级来查询电子地图菜单
        /// </summary>
        public DataSet GetProjectMenuDataByLevel(int Level)
        {
            return dal.GetProjectMenuDataByLevel(Level);
        }

        /// <summary>
        /// 得到电子地图菜单下的所有逻辑设备
        /// </summary>
        /// <param name="MenuID"></param>
        /// <returns></returns>
        public DataSet GetLogicEquipDataByMenuID(Guid MenuID)
        {
            return dal.GetLogicEquipDataByMenuID(MenuID);
        }

        /// <summary>
        /// 得到工程配置信息
        /// </summary>
        public DataSet GetSelectModluleMenu(Guid AreaId)
        {
            return dal.GetSelectModluleMenu(AreaId);
        }

        /// <summary>
        /// 批量更新工程的地域归属
        /// </summary>
        public int BatchUpdateProjectArea(string[] arr)
        {
            // Only the first three elements of arr are used, passed in order as strings; fewer
            // than three throw IndexOutOfRangeException. The data layer's int is returned.
            return dal.BatchUpdateProjectArea(arr[0], arr[1], arr[2]);
        }
        /// <summary>
        /// 得到所有城市数据
        /// </summary>
        public DataSet GetAllCityData()
        {
            return dal.GetAllCityData();
        }
        /// <summary>
        /// 查询菜单树
        /// </summary>
        public DataSet GetProjectData(Guid CityID)
        {
            // CityID is passed as a Guid; the shape of the returned tree data is set by the data
            // layer.
            return dal.GetProjectData(CityID);
        }

         /// <summary>
        /// 得到EBA3数据
        /// </summary>
        public DataSet GetModuleMenuDataForEBA3()
        {
            return dal.GetModuleMenuDataForEBA3();
        }
        /// <summary>
        /// 查询带图片资源的菜单根据加密的工程ID
        /// </summary>
        /// <param name="ProjectID"></param>
        /// <returns></returns>
        public DataSet GetModuleMenuDataForEBA3ByProID(string ProjectID)
        {
            return dal.GetModuleMenuDataForEBA3ByProID(ProjectID);
        }
        #endregion
	}
}
