/*
 * Forwards every call for equipment document log records to one LanveNo.DAL.EquipmentDocLog
 * instance, keyed by a Guid DocID, and Add hands back the Guid that the data layer returns. Its
 * only logic of its own turns the first table of a DataSet into model objects, which GetModelList
 * does by running GetList and then DataTableToList.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.BLL
{
	/// <summary>
	/// 设备单据日志
	/// </summary>
	public class EquipmentDocLog
	{
		/// <summary>
		/// Created with each instance of this class and shared by all its methods; the class holds
		/// no other state.
		/// </summary>
		private readonly LanveNo.DAL.EquipmentDocLog dal=new LanveNo.DAL.EquipmentDocLog();
		public EquipmentDocLog()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid DocID)
		{
			return dal.Exists(DocID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public Guid Add(LanveNo.Model.EquipmentDocLog model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.EquipmentDocLog model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid DocID)
		{
			
			return dal.Delete(DocID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string DocIDlist )
		{
			return dal.DeleteList(DocIDlist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.EquipmentDocLog GetModel(Guid DocID)
		{
			
			return dal.GetModel(DocID);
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
		public List<LanveNo.Model.EquipmentDocLog> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Expects dal.GetList to return a DataSet with at least one table; only Tables[0] is
			// converted.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.EquipmentDocLog> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.EquipmentDocLog> modelList = new List<LanveNo.Model.EquipmentDocLog>();
			int rowsCount = dt.Rows.Count;
			// With zero rows the loop is skipped and an empty list, not null, is returned.
			if (rowsCount > 0)
			{
				LanveNo.Model.EquipmentDocLog model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = dal.DataRowToModel(dt.Rows[n]);
					// Rows that dal.DataRowToModel maps to null are dropped, so the list can be
					// shorter than the table: 5 rows with one null mapping give 4 models.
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
			// Goes through this class's own GetList(string), so it reaches dal.GetList by the same
			// path as a filtered call.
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

		#endregion  BasicMethod
	}
}
