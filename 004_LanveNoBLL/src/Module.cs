/*
 * Business-layer front for module records keyed by ModuleName, forwarding to one
 * LanveNo.DAL.Module instance. Unlike the other business classes here, its DataTableToList maps
 * rows itself, reading columns by name and converting text, numbers, dates, flags and image bytes
 * into a Module model. The Add and Update overloads that take a ModuleLang array pass the module
 * and its per-language rows to the data layer together. GetModelList and GetModelListByType both
 * run the first table of their DataSet through this mapper.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.BLL
{
	/// <summary>
	/// 业务逻辑类Module 的摘要说明。
	/// </summary>
	public class Module
	{
		/// <summary>
		/// The one data-access object used by every method.
		/// </summary>
		private readonly LanveNo.DAL.Module dal=new LanveNo.DAL.Module();
		public Module()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string ModuleName)
		{
			return dal.Exists(ModuleName);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.Module model)
		{
			return dal.Add(model);
		}
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(LanveNo.Model.Module model, LanveNo.Model.ModuleLang[] langs)
        {
            // The module and its language rows go to the data layer in one call with no return
            // value, unlike the single-argument Add.
            dal.Add(model, langs);
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public void Update(LanveNo.Model.Module model, LanveNo.Model.ModuleLang[] langs)
		{
            dal.Update(model, langs);
		}
        /// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string ModuleName)
		{
			return dal.Delete(ModuleName);
		}

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public LanveNo.Model.Module GetModelByName(string ModuleName)
        {
            // Both this method and GetModel take a ModuleName but call different data-layer
            // methods; how their results differ is decided there.
            return dal.GetModelByName(ModuleName);
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Module GetModel(string ModuleName)
		{
			return dal.GetModel(ModuleName);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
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
		public List<LanveNo.Model.Module> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 将数据表转换成实体类
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public List<LanveNo.Model.Module> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.Module> modelList = new List<LanveNo.Model.Module>();
			int rowsCount = dt.Rows.Count;
			// An empty table skips the loop and returns an empty list.
			if (rowsCount > 0)
			{
				LanveNo.Model.Module model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new LanveNo.Model.Module();
					// ToString on a DBNull value gives an empty string, so a null ModuleName
					// becomes "" instead of throwing.
					model.ModuleName=dt.Rows[n]["ModuleName"].ToString();
					// ModuleType has no empty check, so a null or non-numeric value makes
					// int.Parse throw and stops the whole conversion.
					model.ModuleType=int.Parse(dt.Rows[n]["ModuleType"].ToString());
					// The empty-string test filters out DBNull, whose ToString is empty. A byte
					// array's ToString is the non-empty type name, so real image data passes on to
					// the byte[] cast.
					if(dt.Rows[n]["IPadSmallIcon"].ToString()!="")
					{
						model.IPadSmallIcon=(byte[])dt.Rows[n]["IPadSmallIcon"];
					}
					if(dt.Rows[n]["IPadLargeIcon"].ToString()!="")
					{
						model.IPadLargeIcon=(byte[])dt.Rows[n]["IPadLargeIcon"];
					}
					if(dt.Rows[n]["CreateDate"].ToString()!="")
					{
						// DateTime.Parse reads the value's text form using the current culture.
						model.CreateDate=DateTime.Parse(dt.Rows[n]["CreateDate"].ToString());
					}
					if(dt.Rows[n]["Enabled"].ToString()!="")
					{
						// Enabled becomes true for "1" or for "true" in any letter case, such as
						// "True" from a bit column. Any other non-empty text, such as "0", gives
						// false, and an empty value leaves the model's default.
						if((dt.Rows[n]["Enabled"].ToString()=="1")||(dt.Rows[n]["Enabled"].ToString().ToLower()=="true"))
						{
							model.Enabled=true;
						}
						else
						{
							model.Enabled=false;
						}
					}
					if(dt.Rows[n]["ShowIndex"].ToString()!="")
					{
						// ShowIndex is parsed only when it has a value; an empty value leaves the
						// model's default.
						model.ShowIndex=int.Parse(dt.Rows[n]["ShowIndex"].ToString());
					}
					// These string columns are copied without checks; a null value becomes an
					// empty string.
					model.ViewModelType=dt.Rows[n]["ViewModelType"].ToString();
					model.ViewType=dt.Rows[n]["ViewType"].ToString();
					if(dt.Rows[n]["WinSmallIcon"].ToString()!="")
					{
						model.WinSmallIcon=(byte[])dt.Rows[n]["WinSmallIcon"];
					}
					if(dt.Rows[n]["WinLargeIcon"].ToString()!="")
					{
						model.WinLargeIcon=(byte[])dt.Rows[n]["WinLargeIcon"];
					}
					model.WinBackground=dt.Rows[n]["WinBackground"].ToString();
					// Every row is added, because this mapper never produces null.
					modelList.Add(model);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Calls GetList with an empty filter and leaves its meaning to the data layer.
			return GetList("");
		}
		#endregion  BasicMethod
        #region 业务逻辑
        /// <summary>
        /// 得到模块的数据
        /// </summary>
        public DataSet GetModuleData(string Language, string ModuleTypes)
        {
            return dal.GetModuleData(Language, ModuleTypes);
        }  
        /// <summary>
        /// 删除Module全部数据
        /// </summary>
        public void Delete()
        {
            // This parameterless Delete is separate from Delete(string ModuleName) and forwards to
            // the data layer's parameterless Delete.
            dal.Delete();
        }
        #endregion
        /// <summary>
        /// 根据type字段查询
        /// </summary>
        public DataSet GetListByType(int moduleType)
        {
            return dal.GetListByType(moduleType);
        }
        /// <summary>
        /// 根据模块名字查询信息
        /// </summary>
        public DataSet GetModuleDataByName(string moduleName)
        {
            return dal.GetModuleDataByName(moduleName);
        }
        /// <summary>
        /// 根据type字段查询
        /// </summary>
        public List<LanveNo.Model.Module> GetModelListByType(int moduleType)
        {
            DataSet ds = dal.GetListByType(moduleType);
            // Runs the type query's first table through the same hand-written mapper as
            // GetModelList.
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获取分布系统数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetPageModuleData()
        {
            return dal.GetPageModuleData();
        }

        /// <summary>
        /// 获取模块列表总数
        /// </summary>
        /// <returns></returns>
        public int GetModuleDataCount()
        {
            return dal.GetModuleDataCount();
        }
    }
}
