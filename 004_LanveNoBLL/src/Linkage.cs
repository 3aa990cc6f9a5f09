namespace LanveNo.BLL
{
	/// <summary>
	/// 联动/定时脚本
	/// </summary>
	public class Linkage
	{
		private readonly LanveNo.DAL.Linkage dal = new LanveNo.DAL.Linkage();
		public Linkage()
		{}
		/// <summary>
		/// 增加一条数据，返回新的No
		/// </summary>
		public int Add(LanveNo.Model.Linkage model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.Linkage model)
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
		/// 获得数据列表
		/// </summary>
		public System.Data.DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Linkage GetModel(int No)
		{
			return dal.GetModel(No);
		}
	}
}
