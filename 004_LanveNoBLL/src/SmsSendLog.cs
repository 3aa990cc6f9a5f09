/*
 * Business-layer class for SMS send-log records in which each method passes its arguments to one
 * data-access object and returns the result. The exception is GetModelList, which builds model
 * objects from the first table of a filtered DataSet through DataTableToList. The search pair at
 * the end returns the matching rows and their count for the same SmsSearch criteria.
 */
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
using LanveNo.DAL;
namespace LanveNo.BLL
{
	/// <summary>
	/// SmsSendLog
	/// </summary>
	public class SmsSendLog
	{
		/// <summary>
		/// The only state; it is created with the object and used by every method.
		/// </summary>
		private readonly LanveNo.DAL.SmsSendLog dal=new LanveNo.DAL.SmsSendLog();
		public SmsSendLog()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			return dal.Exists(ID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(LanveNo.Model.SmsSendLog model)
		{
			// Returns the int the data layer gives back for the inserted record; Exists, Delete
			// and GetModel also take an int ID.
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.SmsSendLog model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int ID)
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
		public LanveNo.Model.SmsSendLog GetModel(int ID)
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
		public List<LanveNo.Model.SmsSendLog> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.SmsSendLog> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.SmsSendLog> modelList = new List<LanveNo.Model.SmsSendLog>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				LanveNo.Model.SmsSendLog model;
				for (int n = 0; n < rowsCount; n++)
				{
					// A null from the row converter skips that row; a table with no rows gives an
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
			// Follows the same query path as GetList, with an empty condition string.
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
        /// 获得短信告警流水表的数据
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public DataSet GetSmsDataBySearch(SmsSearch info)
        {
            // The DataSet is returned as received; nothing is filtered or converted here.
            DataSet ds = dal.GetSmsDataBySearch(info);
            return ds;
        }

        /// <summary>
        /// 获得短信告警流水表的数量
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int GetSmsDataBySearchCount(SmsSearch info)
        {
            // Takes the same SmsSearch as GetSmsDataBySearch, so a caller can pass one object to
            // both and get the rows and their total.
            int rows = dal.GetSmsDataBySearchCount(info);
            return rows;
        }
        #endregion
	}
}
