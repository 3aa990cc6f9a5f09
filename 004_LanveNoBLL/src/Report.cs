using System;
using System.Collections;
using System.Data;
namespace LanveNo.BLL
{
	/// <summary>
	/// 报表
	/// </summary>
	public class Report
	{
		private readonly LanveNo.DAL.Report dal = new LanveNo.DAL.Report();
		public Report()
		{}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public Guid Add(LanveNo.Model.Report model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.Report model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid ReportID)
		{
			return dal.Delete(ReportID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Report GetModel(Guid ReportID)
		{
			return dal.GetModel(ReportID);
		}
		/// <summary>
		/// 报表列表
		/// </summary>
		public DataSet GetListEx(string strWhere)
		{
			return dal.GetListEx(strWhere);
		}
		/// <summary>
		/// 电力报表的条件
		/// </summary>
		public DataSet GetElectricConditionData()
		{
			return dal.GetElectricConditionData();
		}
		/// <summary>
		/// 执行报表的查询语句
		/// </summary>
		public DataSet GetReqortData(string sql, Hashtable paramters)
		{
			return dal.GetReqortData(sql, paramters);
		}
	}
}
