/*
 * Business-layer access to equipment, passing each call to one data-access Equipment and returning
 * its result unchanged. Besides add, update, delete, lookup and list queries, it checks addresses
 * for duplicates within a communication resource and counts or lists the equipment under one
 * resource or one IOServer number. The list methods that return models run the matching DAL query
 * and convert each row of the first table with DataRowToModel.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace LanveNo.BLL
{
	/// <summary>
	/// 设备
	/// </summary>
	public class Equipment
	{
		private readonly LanveNo.DAL.Equipment dal = new LanveNo.DAL.Equipment();
		public Equipment()
		{}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.Equipment model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.Equipment model)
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
		public LanveNo.Model.Equipment GetModel(string Id)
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
		/// 同一通信资源下是否已有该地址的设备
		/// </summary>
		public bool Exists(string CommResourceId, string Address)
		{
			// Passes both keys to the DAL, which decides what counts as a duplicate address.
			return dal.Exists(CommResourceId, Address);
		}
		/// <summary>
		/// 同一通信资源下是否已有该地址的其他设备
		/// </summary>
		public bool Exists(string Id, string CommResourceId, string Address)
		{
			// Same check, with the record's own Id also passed to the DAL.
			return dal.Exists(Id, CommResourceId, Address);
		}
		/// <summary>
		/// 通信资源下的设备列表
		/// </summary>
		public DataSet GetListByCommResource(string CommResourceId)
		{
			return dal.GetListByCommResource(CommResourceId);
		}
		/// <summary>
		/// 通信资源下的设备个数
		/// </summary>
		public int GetCountByCommResource(string CommResourceId)
		{
			return dal.GetCountByCommResource(CommResourceId);
		}
		/// <summary>
		/// 通信资源下的设备
		/// </summary>
		public List<LanveNo.Model.Equipment> GetModelListByCommResource(string CommResourceId)
		{
			List<LanveNo.Model.Equipment> modelList = new List<LanveNo.Model.Equipment>();
			// Uses the same query as GetListByCommResource; a resource without equipment yields an
			// empty list.
			foreach (DataRow row in dal.GetListByCommResource(CommResourceId).Tables[0].Rows)
				modelList.Add(dal.DataRowToModel(row));
			return modelList;
		}
		/// <summary>
		/// 某采集服务下的设备
		/// </summary>
		public List<LanveNo.Model.Equipment> GetModelListByIOServer(int IOServerNo)
		{
			List<LanveNo.Model.Equipment> modelList = new List<LanveNo.Model.Equipment>();
			// The rows come from the DAL's IOServer query, and the conversion matches the other
			// list methods.
			foreach (DataRow row in dal.GetListByIOServer(IOServerNo).Tables[0].Rows)
				modelList.Add(dal.DataRowToModel(row));
			return modelList;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.Equipment> GetModelList(string strWhere)
		{
			List<LanveNo.Model.Equipment> modelList = new List<LanveNo.Model.Equipment>();
			foreach (DataRow row in dal.GetList(strWhere).Tables[0].Rows)
				modelList.Add(dal.DataRowToModel(row));
			return modelList;
		}
	}
}
