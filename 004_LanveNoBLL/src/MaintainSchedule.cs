/*
 * Business-layer front for maintenance schedule records, forwarding each call to a single
 * LanveNo.DAL.MaintainSchedule instance. The standard record operations use the Guid ScheduleID as
 * key. GetModelList turns the first table of GetList's DataSet into models through
 * DataTableToList. The remaining methods hand searches, imports, plan saves and the per-row
 * CreateWordBySchedule call straight to the data layer and return its result.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.BLL
{
	public class MaintainSchedule
	{
		/// <summary>
		/// The only state in the class; every method goes through this data-access object.
		/// </summary>
		private readonly LanveNo.DAL.MaintainSchedule dal=new LanveNo.DAL.MaintainSchedule();
		public MaintainSchedule()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid ScheduleID)
		{
			return dal.Exists(ScheduleID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.MaintainSchedule model)
		{
			// Returns the data layer's bool, whereas LinkageId's Add returns an int.
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.MaintainSchedule model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid ScheduleID)
		{
			return dal.Delete(ScheduleID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string ScheduleIDlist )
		{
			// ScheduleIDlist is a single string passed on unchanged; how it is split is left to
			// the data layer.
			return dal.DeleteList(ScheduleIDlist );
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.MaintainSchedule GetModel(Guid ScheduleID)
		{
			return dal.GetModel(ScheduleID);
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
		public List<LanveNo.Model.MaintainSchedule> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the DataSet is converted.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 将数据表转换成实体类
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public List<LanveNo.Model.MaintainSchedule> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.MaintainSchedule> modelList = new List<LanveNo.Model.MaintainSchedule>();
			int rowsCount = dt.Rows.Count;
			// An empty table yields an empty list rather than null.
			if (rowsCount > 0)
			{
				LanveNo.Model.MaintainSchedule model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows the data layer maps to null are skipped, so the list can hold fewer
					// models than the table has rows.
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
			// Passes an empty filter to GetList; what that selects is decided by the data layer.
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

        /// <summary>
        /// 获取保养数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetMaintainScheduleData(LanveNo.Model.MaintainScheduleSearch info)
        {
            // The search criteria travel as one MaintainScheduleSearch model rather than a filter
            // string.
            return dal.GetMaintainScheduleData(info);
        }

        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public bool MaintenPlanImport(DataSet ds)
        {
            // The whole DataSet is passed in one call; which tables and columns it must contain is
            // set by the data layer.
            return dal.MaintenPlanImport(ds);
        }
        /// <summary>
        /// 获取保养计划的保养项目列表
        /// </summary>
        /// <param name="MaintainID"></param>
        /// <returns></returns>
        public List<LanveNo.Model.MaintainProjectCheck> GetMaintainProjectModel(Guid MaintainID)
        {
            return dal.GetMaintainProjectModel(MaintainID);
        }
        /// <summary>
        /// 保存保养计划
        /// </summary>
        /// <param name="SaveData"></param>
        /// <returns></returns>
        public bool SaveMaintenPlan(LanveNo.Model.MaintainSaveData SaveData)
        {
            // All the plan data goes in as one MaintainSaveData object, and the data layer's bool
            // is returned.
            return dal.SaveMaintenPlan(SaveData);
        }

        /// <summary>
        /// 查询保养计划通知
        /// </summary>
        /// <returns></returns>
        public DataSet GetMaintainSchedule()
        {
            // Takes no arguments, so which schedules are selected is fixed inside the data layer.
            return dal.GetMaintainSchedule();
           
        }

        /// <summary>
        /// 创建保养计划表格
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public bool CreateWordBySchedule(DataRow dr)
        {
            // Works on a single DataRow and returns the data layer's bool.
            return dal.CreateWordBySchedule(dr);
        }

    }

   
}
