using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.BLL
{
	/// <summary>
	/// 巡线模板
	/// </summary>
	public class Template
	{
		/// <summary>
		/// Each instance owns its own data-layer object.
		/// </summary>
		private readonly LanveNo.DAL.Template dal=new LanveNo.DAL.Template();

        /// <summary>
        /// 巡线模板 默认构造函数
        /// </summary>
		public Template()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
        /// <param name="TemplateID">巡线模板ID</param>
		public bool Exists(Guid TemplateID)
		{
			return dal.Exists(TemplateID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public Guid Add(LanveNo.Model.Template model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.Template model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid TemplateID)
		{
			// The record is loaded first because the delete also needs its ResourceID and
			// ThumbnailResID to remove the linked resources.
			var model = this.GetModel(TemplateID);
			// ThumbnailResID is nullable; a template without a thumbnail passes Guid.Empty.
			if (model != null) return dal.Delete(TemplateID, model.ResourceID, model.ThumbnailResID ?? Guid.Empty);
			// An unknown TemplateID returns false without touching the data layer.
			return false;
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string TemplateIDlist )
		{
			return dal.DeleteList(TemplateIDlist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Template GetModel(Guid TemplateID)
		{
			
			return dal.GetModel(TemplateID);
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
		public List<LanveNo.Model.Template> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.Template> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.Template> modelList = new List<LanveNo.Model.Template>();
			int rowsCount = dt.Rows.Count;
			// An empty table gives an empty list; rows the data layer maps to null are skipped.
			if (rowsCount > 0)
			{
				LanveNo.Model.Template model;
				for (int n = 0; n < rowsCount; n++)
				{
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
		public DataSet GetAllList()
		{
			return GetList("");
		}

		/// <summary>
		/// 总记录条数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return dal.GetRecordCount(strWhere);
		}
		/// <summary>
		///  分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return dal.GetListByPage(strWhere,orderby,startIndex,endIndex);
		}

        /// <summary>
        /// 新增巡线模板信息
        /// </summary>
        /// <param name="template">巡线模板</param>
        /// <param name="ctrlFile">控制文件</param>
        /// <param name="thumbnailFile">缩略图</param>
        /// <returns>新增巡线模板信息</returns>
        public Guid SaveTemplateAndResoures(LanveNo.Model.Template template, Model.ResourceFile ctrlFile, Model.ResourceFile thumbnailFile)
        {
            // The template, its control file and its thumbnail go to the data layer together in
            // one call; the returned Guid comes from there.
            return dal.SaveTemplateAndResoures(template, ctrlFile, thumbnailFile);
        }

        #endregion  BasicMethod
    }
}
