/*
 * Business-layer access to alarm levels: GetModelList passes its filter to the data-access
 * AlarmLevel and turns each row of the returned first table into a model.
 */
using System.Data;
using System.Collections.Generic;
namespace LanveNo.BLL
{
	/// <summary>
	/// 报警级别
	/// </summary>
	public class AlarmLevel
	{
		private readonly LanveNo.DAL.AlarmLevel dal = new LanveNo.DAL.AlarmLevel();
		public AlarmLevel()
		{}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.AlarmLevel> GetModelList(string strWhere)
		{
			List<LanveNo.Model.AlarmLevel> modelList = new List<LanveNo.Model.AlarmLevel>();
			foreach (DataRow row in dal.GetList(strWhere).Tables[0].Rows)
				modelList.Add(dal.DataRowToModel(row));
			return modelList;
		}
	}
}
