/*
 * Business-layer wrapper over the data-layer alarm group; GetAllList passes an empty filter to
 * GetList.
 */
using System.Data;
namespace LanveNo.BLL
{
	/// <summary>
	/// 报警组
	/// </summary>
	public class AlarmGroup
	{
		private readonly LanveNo.DAL.AlarmGroup dal = new LanveNo.DAL.AlarmGroup();
		public AlarmGroup()
		{}
		/// <summary>
		/// 获得全部数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return dal.GetList("");
		}
	}
}
