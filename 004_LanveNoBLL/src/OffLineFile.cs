/*
 * Business-layer front for offline file records keyed by the Guid FileID, forwarding each call to
 * one LanveNo.DAL.OffLineFile instance. GetModelList turns the first table of GetList's DataSet
 * into models through DataTableToList, which drops rows the data layer maps to null.
 * GetOfflinePackageData passes a file type to the data layer's package query.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.BLL
{
	/// <summary>
	/// 业务逻辑类TB_OffLineFile 的摘要说明。
	/// </summary>
	public class OffLineFile
	{
		/// <summary>
		/// The one data-access object used by every method.
		/// </summary>
		private readonly LanveNo.DAL.OffLineFile dal=new LanveNo.DAL.OffLineFile();
		public OffLineFile()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid FileID)
		{
			return dal.Exists(FileID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public Guid Add(LanveNo.Model.OffLineFile model)
		{
			// Returns the Guid the data layer gives for the new record, where other classes here
			// return a bool or an int.
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.OffLineFile model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid FileID)
		{
			
			return dal.Delete(FileID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string FileIDlist )
		{
			// FileIDlist is one string passed on unchanged; its format is whatever the data
			// layer's DeleteList expects.
			return dal.DeleteList(FileIDlist );
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.OffLineFile GetModel(Guid FileID)
		{			
			return dal.GetModel(FileID);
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
		public List<LanveNo.Model.OffLineFile> GetModelList(string strWhere)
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
		public List<LanveNo.Model.OffLineFile> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.OffLineFile> modelList = new List<LanveNo.Model.OffLineFile>();
			int rowsCount = dt.Rows.Count;
			// An empty table returns an empty list, not null.
			if (rowsCount > 0)
			{
				LanveNo.Model.OffLineFile model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Mapping is done by the data layer, and a null result is skipped, so the list
					// can be shorter than the table.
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
			// Calls GetList with an empty filter; what that returns is decided by the data layer.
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
        /// 获取脱机包数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetOfflinePackageData(int FileType)
        {
            // FileType is passed through as an int; which values are meaningful is decided by the
            // data layer.
            return dal.GetOfflinePackageData(FileType);

        }


    }
}
