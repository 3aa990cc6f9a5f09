/*
 * Business-layer wrapper for LinkageId records. Every method forwards its arguments to one
 * instance of LanveNo.DAL.LinkageId and returns that result unchanged, except the list methods.
 * GetModelList and GetModelListByLinkageNo fetch a DataSet and pass its first table through
 * DataTableToList, which asks the data layer to map each row. The data-access object is the only
 * state, so the methods can be called in any order.
 */
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.BLL
{
	/// <summary>
	/// 业务逻辑类LinkageId 的摘要说明。
	/// </summary>
	public class LinkageId
	{
		/// <summary>
		/// Created once per business object and used by every method; the class keeps no other
		/// state.
		/// </summary>
		private readonly LanveNo.DAL.LinkageId dal=new LanveNo.DAL.LinkageId();
		public LinkageId()
		{}
		#region  BasicMethod
        /// <summary>
        /// 取最大编号
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int No)
        {
            return dal.Exists(No);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(LanveNo.Model.LinkageId model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(LanveNo.Model.LinkageId model)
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
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string Nolist )
        {
            // Nolist is passed on as a single string; its format is whatever the data layer's
            // DeleteList expects.
            return dal.DeleteList(Nolist );
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public LanveNo.Model.LinkageId GetModel(int No)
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
        public List<LanveNo.Model.LinkageId> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the returned DataSet is read; indexing Tables[0] throws if
            // the DataSet holds no tables.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将数据表转换成实体类
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<LanveNo.Model.LinkageId> DataTableToList(DataTable dt)
        {
            List<LanveNo.Model.LinkageId> modelList = new List<LanveNo.Model.LinkageId>();
            int rowsCount = dt.Rows.Count;
            // An empty table skips the loop and returns an empty list, never null.
            if (rowsCount > 0)
            {
                LanveNo.Model.LinkageId model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Row mapping is left to the data layer, so this class does not depend on
                    // column names.
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // Rows the mapper turns into null are dropped, so the list can be shorter than
                    // the table; three rows with one unmappable row give two models.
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
            // Passes an empty filter to the one-argument GetList; how an empty filter is applied
            // is decided by the data layer.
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



        /// <summary>
        /// 删除
        /// </summary>
        public void Delete()
        {
            // This parameterless overload is separate from Delete(int No) and forwards to the data
            // layer's parameterless Delete.
            dal.Delete();
        }
        #endregion  BasicMethod
        #region 业务逻辑函数
        /// <summary>
        /// 自动添加表中的编号
        /// </summary>
        public int AddEx(LanveNo.Model.LinkageId model)
        {
            // Returns whatever int the data layer's AddEx produces, in the same way as Add.
            return dal.AddEx(model);
        }
        /// <summary>
        /// 根据联动编号获得数据列表
        /// </summary>
        public DataSet GetListByLinkageNo(int linkageNo)
        {
            return dal.GetListByLinkageNo(linkageNo);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<LanveNo.Model.LinkageId> GetModelListByLinkageNo(int linkageNo)
        {
            DataSet ds = dal.GetListByLinkageNo(linkageNo);
            // Uses the same DataTableToList as GetModelList, so rows mapped to null are skipped in
            // the same way.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 根据联动编号删除数据
        /// </summary>
        public bool DeleteByLinkageNo(int linkageNo)
        {

            return dal.DeleteByLinkageNo(linkageNo);
        }
        #endregion

	}
}
