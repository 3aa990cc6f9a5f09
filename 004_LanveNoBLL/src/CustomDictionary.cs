/*
 * Exposes the data layer's custom-dictionary query and returns its DataSet for the given filter
 * unchanged.
 */
using System.Data;
namespace LanveNo.BLL
{
	/// <summary>
	/// 自定义字典
	/// </summary>
	public class CustomDictionary
	{
		private readonly LanveNo.DAL.CustomDictionary dal = new LanveNo.DAL.CustomDictionary();
		public CustomDictionary()
		{}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
	}
}
