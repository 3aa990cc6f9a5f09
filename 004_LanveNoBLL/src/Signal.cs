/*
 * Business-layer class for signal records that forwards nearly every call to one data-access
 * object and returns its result unchanged. Signals can be addressed in three ways: by the numeric
 * No, by the string pair of signal Id and equipment Id, or through a logic signal or logic
 * equipment ID. Beyond CRUD, it offers lookups by equipment, counts, searches by name, and
 * last-value updates. List-to-model conversion goes through DataTableToList, which both
 * GetModelList and GetModelListByEquipment apply to the first table of their DataSet.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
using LanveNo.DAL;
namespace LanveNo.BLL
{
	/// <summary>
	/// Signal
	/// </summary>
	public class Signal
	{
		/// <summary>
		/// Single data-access instance used by every method; the class keeps no other state.
		/// </summary>
		private readonly LanveNo.DAL.Signal dal=new LanveNo.DAL.Signal();
		public Signal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string Id, string EquipmentId)
		{
			// Existence is checked on the pair of signal Id and EquipmentId, not on Id alone.
			return dal.Exists(Id, EquipmentId);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(LanveNo.Model.Signal model)
		{
			// Returns an int from the data layer, the same type that Delete(int) and GetModel(int)
			// use as the No key.
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.Signal model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int No)
		{
			return dal.Delete(No);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string Id, string EquipmentId)
		{
			// Second delete path, keyed by the string pair instead of the numeric No.
			return dal.Delete(Id, EquipmentId);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string Nolist )
		{
			return dal.DeleteList(Nolist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Signal GetModel(int No)
		{
			return dal.GetModel(No);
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
		public List<LanveNo.Model.Signal> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.Signal> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.Signal> modelList = new List<LanveNo.Model.Signal>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				LanveNo.Model.Signal model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows the data layer turns into null are left out; an empty table gives an
					// empty list.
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
		/// 清空数据表
		/// </summary>
		public void Delete()
		{
			// Overload choice matters here: Delete(), Delete(int), Delete(Guid) and Delete(string,
			// string) act on very different sets of rows.
			dal.Delete();
		}

		/// <summary>
		/// 根据同步标识删除数据
		/// </summary>
		public void Delete(Guid SyncGUID)
		{
			dal.Delete(SyncGUID);
		}

		public int AddEx(LanveNo.Model.Signal model)
		{
			// Second insert path alongside Add; both return an int from the data layer.
			return dal.AddEx(model);
		}

		/// <summary>
		/// 根据设备ID和信号ID得到一个对象实体
		/// </summary>
		public LanveNo.Model.Signal GetModel(string equipmentId, string signalId)
		{
			// The argument order is equipment first, then signal, which is the reverse of Exists
			// and Delete(string, string).
			return dal.GetModel(equipmentId, signalId);
		}

		/// <summary>
		/// 根据设备ID获得信号列表
		/// </summary>
		public DataSet GetListByEquipment(string equipmentId)
		{
			return dal.GetListByEquipment(equipmentId);
		}

		/// <summary>
		/// 根据设备ID获得信号实体列表
		/// </summary>
		public List<LanveNo.Model.Signal> GetModelListByEquipment(string equipmentId)
		{
			DataSet ds = dal.GetListByEquipment(equipmentId);
			// Same conversion as GetModelList, but the rows come from the equipment lookup instead
			// of a condition string.
			return DataTableToList(ds.Tables[0]);
		}

		public int GetCountByCommResource(string commResourceId)
		{
			return dal.GetCountByCommResource(commResourceId);
		}

		public int GetCountByEquipment(string equipmentId)
		{
			return dal.GetCountByEquipment(equipmentId);
		}

		public DataSet GetSignalAll()
		{
			return dal.GetSignalAll();
		}

		public DataSet GetSignalData(string EquipmentID, string SignalID)
		{
			return dal.GetSignalData(EquipmentID, SignalID);
		}

		public DataSet GetSignalDataByLogicEquipID(string LogicEquipID)
		{
			return dal.GetSignalDataByLogicEquipID(LogicEquipID);
		}

		public DataSet GetSignalDataByNo(string No)
		{
			return dal.GetSignalDataByNo(No);
		}

		public DataSet SearchSignalData(string EquipmentName, string SignalName)
		{
			DataSet ds = dal.SearchSignalData(EquipmentName, SignalName);
			return ds;
		}

		public DataSet GetSignalDatEx(string EquipmentId, string SignalId)
		{
			DataSet ds = dal.GetSignalDatEx(EquipmentId, SignalId);
			return ds;
		}

		public DataSet SignalDataByName(string EquipmentName, string SignalName)
		{
			DataSet ds = dal.SignalDataByName(EquipmentName, SignalName);
			return ds;
		}

		public void UpdateLastValue(string EquipmentId, string SignalId, string LastValue)
		{
			// UpdateLastValue and UpdateLastValueTime each make a separate data-layer call; the
			// SQL-building pair below handles both fields together.
			dal.UpdateLastValue(EquipmentId, SignalId, LastValue);
		}

		public void UpdateLastValueTime(string EquipmentId, string SignalId, DateTime LastValueTime)
		{
			dal.UpdateLastValueTime(EquipmentId, SignalId, LastValueTime);
		}

		public string GetUpdateLastValueAndLastValueTimeSQL(string EquipmentId, string SignalId, string LastValue, DateTime? LastValueTime)
		{
			// Builds and returns SQL text rather than writing anything; LastValueTime is nullable
			// and is passed through as is.
			return dal.GetUpdateLastValueAndLastValueTimeSQL(EquipmentId, SignalId, LastValue, LastValueTime);
		}

		public void UpdateLastValueAndLastValueTime(string strsql)
		{
			// Executes whatever SQL string it is given through the data layer, such as text built
			// by GetUpdateLastValueAndLastValueTimeSQL.
			dal.UpdateLastValueAndLastValueTime(strsql);
		}

		public DataSet GetSignalBasicInfo()
		{
			return dal.GetSignalBasicInfo();
		}

		public DataSet GetLogicSignalData(Guid LogicEquipID)
		{
			return dal.GetLogicSignalData(LogicEquipID);
		}

		public DataSet GetLogicSignalDataForTurnON(Guid LogicEquipID)
		{
			// Takes the same key as GetLogicSignalData but runs a separate data-layer query.
			return dal.GetLogicSignalDataForTurnON(LogicEquipID);
		}

		public LanveNo.Model.LogicSignal getLogicSignalModel(string LogicEquipId, string SignalId)
		{
			// Returns a LogicSignal model rather than a Signal, keyed by logic equipment ID and
			// signal ID as strings.
			return dal.getLogicSignalModel(LogicEquipId, SignalId);
		}

		public string GetSignalID(LanveNo.Model.SignalSearch info)
		{
			// Resolves a SignalSearch to a signal ID string.
			return dal.GetSignalID(info);
		}

		public LanveNo.Model.Signal GetModelByLogicSignalID(int LogicSignalID)
		{
			// Looks up the Signal behind a numeric logic signal ID.
			return dal.GetModelByLogicSignalID(LogicSignalID);
		}

		public DataSet GetSignalConfig()
		{
			return dal.GetSignalConfig();
		}
		#endregion  ExtensionMethod
	}
}
