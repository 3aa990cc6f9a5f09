/*
 * Business-layer front for logic equipment records and their signals. Almost every method forwards
 * its arguments to one LanveNo.DAL.LogicEquipment instance and returns that result. Add and Update
 * send the equipment together with its list of LogicSignal models in a single call, so both are
 * written by the same data-layer method. Model lists are built by DataTableToList from the first
 * table of a DataSet. GetPumpLogicEquipmentByProjectID is the only method that builds its own
 * filter text before calling the data layer.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.BLL
{
	/// <summary>
	/// 业务逻辑类LogicEquipment 的摘要说明。
	/// </summary>
	public class LogicEquipment
	{
		/// <summary>
		/// The one data-access object shared by every method in this class.
		/// </summary>
		private readonly LanveNo.DAL.LogicEquipment dal=new LanveNo.DAL.LogicEquipment();
		public LogicEquipment()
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
		public void Add(LanveNo.Model.LogicEquipment model,List<LanveNo.Model.LogicSignal> signal)
		{
			// The equipment and its signals go to the data layer together. No result is returned,
			// so callers get no success flag from this method.
			dal.Add(model,signal);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(LanveNo.Model.LogicEquipment model,List<LanveNo.Model.LogicSignal> signal)
		{
			// Update works like Add: the equipment and its full signal list are handed over in one
			// call, with no return value.
			dal.Update(model,signal);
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
		public LanveNo.Model.LogicEquipment GetModel(Guid LogicEquipID)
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
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string Fields, string strWhere)
		{
			// Fields and strWhere are both passed on unchanged, so the caller chooses the columns
			// as well as the filter.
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
        public List<LanveNo.Model.LogicEquipment> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the DataSet is converted; any further tables are ignored.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将数据表转换成实体类
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<LanveNo.Model.LogicEquipment> DataTableToList(DataTable dt)
        {
            List<LanveNo.Model.LogicEquipment> modelList = new List<LanveNo.Model.LogicEquipment>();
            int rowsCount = dt.Rows.Count;
            // An empty table returns an empty list, not null.
            if (rowsCount > 0)
            {
                LanveNo.Model.LogicEquipment model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Each row is mapped by the data layer's DataRowToModel, and a null result is
                    // skipped below, so the list can be shorter than the table.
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
			// Calls the one-argument GetList with an empty filter; what rows that yields is
			// decided by the data layer.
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
		#endregion  BasicMethod
        #region 业务逻辑函数
		/// <summary>
		/// 得到逻辑设备数据
		/// </summary>
		public DataSet GetDetailData(string LogicEquipID)
		{
			// LogicEquipID is a string here, while Exists, Delete and GetModel take a Guid; the
			// text is forwarded as is.
			return dal.GetDetailData(LogicEquipID);
		}
        /// <summary>
        /// 得到逻辑信号
        /// </summary>
        public DataSet GetSignalData(string LogicEquipID)
        {
            return dal.GetSignalData(LogicEquipID);
        }
        /// <summary>
        /// 得到所有信号
        /// </summary>
        public DataSet GetSignalAllData()
        {
            return dal.GetSignalAllData();
        }
        /// <summary>
        /// 判断信号是否已经被使用
        /// </summary>
        /// <param name="LogicEquipID"></param>
        /// <param name="SignalId"></param>
        /// <param name="EquipmentId"></param>
        /// <param name="CommResourceId"></param>
        public bool IsUsedSignal(string LogicEquipID, string SignalId, string EquipmentId, string CommResourceId, out string ExistName)
        {
            ExistName = string.Empty;
            // The signal is identified by SignalId, EquipmentId and CommResourceId together, with
            // LogicEquipID also passed along. ExistName reaches the caller through the data
            // layer's out argument.
            return dal.IsUsedSignal(LogicEquipID, SignalId, EquipmentId, CommResourceId, out ExistName);
        }
        /// <summary>
        /// 得到所有逻辑设备信息
        /// </summary>
        public DataSet GetLogicEquipData()
        {
            return dal.GetLogicEquipData();
        }

        /// <summary>
        /// 得到所点击的菜单下的换入设备
        /// </summary>
        public DataSet GetLogicEquipDataByElect(Guid MenuID)
        {
            return dal.GetLogicEquipDataByElect(MenuID);
        }
        /// <summary>
        /// 得到该信号所附属的报警组
        /// </summary>
        public DataSet GetLogicSignalAlarmGroup(string SignalId, string EquipmentId, string CommResourceId)
        {
            // Takes the same three-part signal identity as IsUsedSignal, but without a logic
            // equipment ID.
            return dal.GetLogicSignalAlarmGroup(SignalId, EquipmentId, CommResourceId);
        }
        /// <summary>
        /// 更新菜单ID
        /// </summary>
        public void UpdateMenuID(string LogicEquipID, string MenuID)
        {
            // Both IDs are passed as strings, and there is no return value to report whether a row
            // changed.
            dal.UpdateMenuID(LogicEquipID, MenuID);
        }
        /// <summary>
        /// 得到电子地图逻辑设备数据
        /// </summary>
        public DataSet SL_GetLogicEquipmentData(LanveNo.Model.SL_V_LogicEquipment info)
        {
            // The whole SL_V_LogicEquipment model is handed to the data layer as the query input.
            return dal.SL_GetLogicEquipmentData(info);
        }
        /// <summary>
        /// 通过逻辑设备ID得到工程ID（相对的ModuleMenu表中的终端ID，而Logicequipment ID等于ModuleMenu中的ResourceID）
        /// </summary>
        public Guid GetProjectIDByLogicID(Guid LogicID)
        {
            return dal.GetProjectIDByLogicID(LogicID);
        }
        /// <summary>
        /// 获取脱机工程数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetLogicEquipOfflineData()
        {
            return dal.GetLogicEquipOfflineData();
        }

        /// <summary>
        /// 得到逻辑设备下的信号数据
        /// </summary>
        public DataSet GetLogicEquipSignalInfo(LanveNo.Model.QuerySignalInfo signal)
        {
            return dal.GetLogicEquipSignalInfo(signal);
        }
        /// <summary>
        /// 得到逻辑信号信息
        /// </summary>
        public DataSet GetLogicEquipInfoByLogicEquipID(Guid LogicEquipID)
        {
            return dal.GetLogicEquipInfoByLogicEquipID(LogicEquipID);
        }

        /// <summary>
        /// 得到工程和泵站相关的逻辑设备数据
        /// </summary>
        public List<LanveNo.Model.LogicEquipment> GetPumpLogicEquipmentByProjectID(Guid ProjectID)
        {
            // The filter keeps rows where the database function dbo.GetProjectMenuID, applied to
            // MenuID, equals ProjectID as text, and DataType is 0. The Guid is written in its
            // default 36-character hyphenated form inside quotes.
            string strWHere = " dbo.GetProjectMenuID(MenuID) = '" + ProjectID + "' and DataType=0 ";

            // Here the data layer returns the model list directly, so DataTableToList is not
            // involved.
            return dal.GetLogicEquipmentByStr(strWHere);
        }
        #endregion
	}
}
