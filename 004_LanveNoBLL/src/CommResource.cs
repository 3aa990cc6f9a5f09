/*
 * Hands communication-resource operations to one data-access instance and returns its results
 * unchanged. GetAllList queries with an empty filter. GetModelList runs the filtered query and
 * converts each row of the first table into a model.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace LanveNo.BLL
{
	/// <summary>
	/// 通信资源(采集器)
	/// </summary>
	public class CommResource
	{
		private readonly LanveNo.DAL.CommResource dal = new LanveNo.DAL.CommResource();
		public CommResource()
		{}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.CommResource model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.CommResource model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string Id)
		{
			return dal.Delete(Id);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.CommResource GetModel(string Id)
		{
			return dal.GetModel(Id);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得全部数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return dal.GetList("");
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.CommResource> GetModelList(string strWhere)
		{
			List<LanveNo.Model.CommResource> modelList = new List<LanveNo.Model.CommResource>();
			// A query with no rows yields an empty list; DataRowToModel builds each model.
			foreach (DataRow row in dal.GetList(strWhere).Tables[0].Rows)
				modelList.Add(dal.DataRowToModel(row));
			return modelList;
		}
	}
}
