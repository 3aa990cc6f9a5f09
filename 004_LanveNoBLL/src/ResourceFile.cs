using System;
using System.Data;
namespace LanveNo.BLL
{
	/// <summary>
	/// 资源文件（底图、页面、缩略图等，内容多为加密的7z压缩包）
	/// </summary>
	public class ResourceFile
	{
		private readonly LanveNo.DAL.ResourceFile dal = new LanveNo.DAL.ResourceFile();
		public ResourceFile()
		{}
		/// <summary>
		/// 增加一条数据，返回ResourceID
		/// </summary>
		public Guid Add(LanveNo.Model.ResourceFile model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.ResourceFile model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid ResourceID)
		{
			return dal.Delete(ResourceID);
		}
		/// <summary>
		/// 是否还被菜单或模板引用
		/// </summary>
		public bool CheckReference(Guid ResourceID)
		{
			return dal.CheckReference(ResourceID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.ResourceFile GetModel(Guid ResourceID)
		{
			return dal.GetModel(ResourceID);
		}
		/// <summary>
		/// 获得数据列表（不含文件内容）
		/// </summary>
		public DataSet GetListEx(string strWhere)
		{
			return dal.GetListEx(strWhere);
		}
	}
}
