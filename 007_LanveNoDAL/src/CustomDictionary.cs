/*
 * Lists CustomDictionary rows with an optional SQL where filter, always sorted by DictionaryName;
 * the order by is appended after the filter, so strWhere must not carry its own ordering.
 */
using System.Data;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:CustomDictionary (自定义字典，Pid为上级字典)
	/// </summary>
	public class CustomDictionary
	{
		public CustomDictionary()
		{}
		/// <summary>
		/// 获得数据列表(按名称排序)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select DictionaryID,DictionaryName,Remark,Pid,AddUserID,AddTime,UpdateUserID,UpdateTime,IsUpdate,IsDefault from CustomDictionary ";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql + " order by DictionaryName");
		}
	}
}
