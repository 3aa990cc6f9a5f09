/*
 * Business-layer front for per-language module rows, keyed by the pair ModuleName and Language,
 * that forwards each call to one LanveNo.DAL.ModuleLang instance. GetModelList maps the first
 * table of GetList's DataSet through DataTableToList. That method relies on the data layer's row
 * mapper and drops rows it maps to null.
 */
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.BLL
{
	/// <summary>
	/// 业务逻辑类ModuleLang 的摘要说明。
	/// </summary>
	public class ModuleLang
	{
		/// <summary>
		/// The single data-access object every method uses.
		/// </summary>
		private readonly LanveNo.DAL.ModuleLang dal=new LanveNo.DAL.ModuleLang();
		public ModuleLang()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string ModuleName,string Language)
		{
			// A row is identified by both values together, so Exists, Delete and GetModel each
			// need ModuleName and Language.
			return dal.Exists(ModuleName,Language);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.ModuleLang model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.ModuleLang model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string ModuleName,string Language)
		{			
			return dal.Delete(ModuleName,Language);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.ModuleLang GetModel(string ModuleName,string Language)
		{			
			return dal.GetModel(ModuleName,Language);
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
		public List<LanveNo.Model.ModuleLang> GetModelList(string strWhere)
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
		public List<LanveNo.Model.ModuleLang> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.ModuleLang> modelList = new List<LanveNo.Model.ModuleLang>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				LanveNo.Model.ModuleLang model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows the data layer maps to null are skipped, so the count can be lower than
					// dt.Rows.Count.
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
			// Passes an empty filter to GetList; its effect is decided by the data layer.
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
			// This parameterless overload is separate from the two-key Delete and forwards to the
			// data layer's parameterless Delete.
			dal.Delete();
		}


		#endregion  BasicMethod
	}
}
