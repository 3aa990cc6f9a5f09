/*
 * Business-layer class for logic-equipment parameter records that passes each call to a single
 * data-access object and returns its result unchanged. The model-list methods are the exception:
 * GetModelList fetches a filtered DataSet and hands its first table to DataTableToList, which
 * converts it row by row through the data layer's DataRowToModel. Condition, ordering and paging
 * strings go to the data layer exactly as given.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
using LanveNo.DAL;
namespace LanveNo.BLL
{
	/// <summary>
	/// SL_LogicEquipParamter
	/// </summary>
	public class SL_LogicEquipParamter
	{
		/// <summary>
		/// Created with the business object and used by every method; the class keeps no other
		/// state.
		/// </summary>
		private readonly LanveNo.DAL.SL_LogicEquipParamter dal=new LanveNo.DAL.SL_LogicEquipParamter();
		public SL_LogicEquipParamter()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid ID)
		{
			return dal.Exists(ID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.SL_LogicEquipParamter model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.SL_LogicEquipParamter model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid ID)
		{
			
			return dal.Delete(ID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IDlist )
		{
			return dal.DeleteList(IDlist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SL_LogicEquipParamter GetModel(Guid ID)
		{
			
			return dal.GetModel(ID);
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
		public List<LanveNo.Model.SL_LogicEquipParamter> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the returned set is converted; any other tables are ignored.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.SL_LogicEquipParamter> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.SL_LogicEquipParamter> modelList = new List<LanveNo.Model.SL_LogicEquipParamter>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				LanveNo.Model.SL_LogicEquipParamter model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows the data layer maps to null are skipped, so the list can be shorter
					// than the table; an empty table yields an empty list, never null.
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
			// Reuses GetList with an empty condition string instead of running a separate query.
			return GetList("");
		}

		/// <summary>
		/// 获取记录总数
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

		#endregion  BasicMethod
		#region  ExtensionMethod
        /// <summary>
        /// 根据逻辑ID返回相关逻辑设备参数表的数据
        /// </summary>
        /// <param name="LogicID">逻辑设备ID</param>
        /// <returns></returns>
        public DataSet GetParaByLogicID(Guid LogicID)
        {
            // Selects by the owning logic equipment's ID instead of by a condition string built by
            // the caller.
            return dal.GetParaByLogicID(LogicID);
        }
		#endregion  ExtensionMethod
	}
}
