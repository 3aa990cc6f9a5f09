/*
 * Business-layer class for logic equipment records in which each method forwards to one
 * data-access object, except GetModelList, which converts the first table of a filtered DataSet
 * into models through DataTableToList. Besides single-record operations, it exposes
 * equipment-archive operations on Sl_EquipmentOper. It also has Add and Update overloads that take
 * the equipment's list of LogicSignal entries along with the model. Callers receive the data
 * layer's results and exceptions as they are.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
using LanveNo.DAL;
namespace LanveNo.BLL
{
	/// <summary>
	/// SL_LogicEquipment
	/// </summary>
	public class SL_LogicEquipment
	{
		/// <summary>
		/// Shared by all methods of this instance; no other state is held.
		/// </summary>
		private readonly LanveNo.DAL.SL_LogicEquipment dal=new LanveNo.DAL.SL_LogicEquipment();
		public SL_LogicEquipment()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid LogicEquipID)
		{
			return dal.Exists(LogicEquipID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public Guid  Add(LanveNo.Model.SL_LogicEquipment model)
		{
			// Returns the Guid that the data layer yields for the new record, whereas the
			// parameter class's Add returns only a success flag.
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.SL_LogicEquipment model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid LogicEquipID)
		{
			
			return dal.Delete(LogicEquipID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string LogicEquipIDlist )
		{
			return dal.DeleteList(LogicEquipIDlist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SL_LogicEquipment GetModel(Guid LogicEquipID)
		{
			
			return dal.GetModel(LogicEquipID);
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
		public List<LanveNo.Model.SL_LogicEquipment> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table is read; any further tables are ignored.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.SL_LogicEquipment> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.SL_LogicEquipment> modelList = new List<LanveNo.Model.SL_LogicEquipment>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				LanveNo.Model.SL_LogicEquipment model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Null results from the row converter are dropped, so the list length can be
					// below the row count.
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
        /// Archive operations take an Sl_EquipmentOper rather than the plain equipment model and
        /// report success as a bool from the data layer.
        /// </summary>
        public bool AddEquipmentArchives(Sl_EquipmentOper info)
        {
            return dal.AddEquipmentArchives(info);
        }
        public bool EditEquipmentArchives(Sl_EquipmentOper info)
        {
            return dal.EditEquipmentArchives(info);
        }
        public bool DelEquipmentArchives(Guid LogicEquipmentID)
        {
            return dal.DelEquipmentArchives(LogicEquipmentID);
        }
		#endregion  ExtensionMethod
        #region 批量操作
        /// <summary>
        /// 设备管理中单个设备增加的基本操作，作为内部方法调用
        /// </summary>
        /// <param name="model">逻辑设备</param>
        /// <param name="signal">逻辑信号</param>
        public void Add(Model.SL_LogicEquipment model, List<LogicSignal> signal)
        {
            // Returns nothing, unlike the single-argument Add, which returns the new Guid; the
            // model and its signals go to the data layer in one call.
            dal.Add(model, signal);
        }

        /// <summary>
        /// 设备管理中单个设备修改的基本操作，调用之前先删根据逻辑设备id删除信号 删除成功之后再调用此方法
        /// </summary>
        /// <param name="model">逻辑设备</param>
        /// <param name="signal">逻辑信号</param>
        public void Update(Model.SL_LogicEquipment model, List<LogicSignal> signal)
        {
            // Unlike the single-argument Update, this overload gives no success flag back to the
            // caller.
            dal.Update(model, signal);
        }
        #endregion
	}
}
