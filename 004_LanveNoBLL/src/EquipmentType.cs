/*
 * Business-layer access to equipment types, which are keyed by a Dll string: Add and Update take a
 * model, Delete and GetModel take the Dll key, and GetModelList converts each row of the filtered
 * query's first table into a model.
 */
using System.Data;
using System.Collections.Generic;
namespace LanveNo.BLL
{
	/// <summary>
	/// 设备类型(按插件名)
	/// </summary>
	public class EquipmentType
	{
		private readonly LanveNo.DAL.EquipmentType dal = new LanveNo.DAL.EquipmentType();
		public EquipmentType()
		{}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.EquipmentType model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.EquipmentType model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string Dll)
		{
			return dal.Delete(Dll);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.EquipmentType GetModel(string Dll)
		{
			return dal.GetModel(Dll);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.EquipmentType> GetModelList(string strWhere)
		{
			List<LanveNo.Model.EquipmentType> modelList = new List<LanveNo.Model.EquipmentType>();
			// A query with no rows yields an empty list.
			foreach (DataRow row in dal.GetList(strWhere).Tables[0].Rows)
				modelList.Add(dal.DataRowToModel(row));
			return modelList;
		}
	}
}
