/*
 * Reads and writes Equipment rows, each tied to a communication resource by CommResourceId and
 * identified by a string Id. The two Exists overloads test address uniqueness within one resource:
 * one for a new row, and one that leaves out the row being edited. Lists are taken by resource, by
 * the IOServerNo of the owning resource through a join, or by a raw filter; both resource-based
 * lists are sorted by name. Add and Update share one parameter builder, and Delete removes the
 * device's signals before the device.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:Equipment
	/// </summary>
	public class Equipment
	{
		public Equipment()
		{}
		/// <summary>
		/// 同一通信资源下是否已有该地址的设备
		/// </summary>
		public bool Exists(string CommResourceId, string Address)
		{
			// Meant for use before Add. Any row with the same resource and address counts, so a
			// caller that checks first keeps addresses unique within one resource.
			return DbHelperSQL.Exists("select count(1) from [Equipment] where CommResourceId=@CommResourceId and Address=@Address",
				new SqlParameter("@CommResourceId", SqlDbType.NVarChar, 50) { Value = CommResourceId },
				new SqlParameter("@Address", SqlDbType.NVarChar, 50) { Value = Address });
		}
		/// <summary>
		/// 同一通信资源下是否已有该地址的其他设备
		/// </summary>
		public bool Exists(string Id, string CommResourceId, string Address)
		{
			// Meant for use before Update. Id<>@Id leaves out the row being edited, so saving a
			// device with an unchanged address is not seen as a clash with itself.
			return DbHelperSQL.Exists("select count(1) from [Equipment] where Id<>@Id and CommResourceId=@CommResourceId and Address=@Address",
				new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = Id },
				new SqlParameter("@CommResourceId", SqlDbType.NVarChar, 50) { Value = CommResourceId },
				new SqlParameter("@Address", SqlDbType.NVarChar, 50) { Value = Address });
		}
		/// <summary>
		/// 通信资源下的设备列表
		/// </summary>
		public DataSet GetListByCommResource(string CommResourceId)
		{
			return DbHelperSQL.Query("select Id,CommResourceId,Name,Enable,Dll,Address,CommDelay from [Equipment] where CommResourceId=@CommResourceId order by Name",
				new SqlParameter("@CommResourceId", SqlDbType.NVarChar, 50) { Value = CommResourceId });
		}
		/// <summary>
		/// 某采集服务（通信资源的IOServerNo）下的设备列表
		/// </summary>
		public DataSet GetListByIOServer(int IOServerNo)
		{
			// The inner join drops equipment whose CommResourceId matches no CommResource row. The
			// e. prefixes make only Equipment fields come back.
			return DbHelperSQL.Query("select e.Id,e.CommResourceId,e.Name,e.Enable,e.Dll,e.Address,e.CommDelay from [Equipment] e inner join [CommResource] c on c.Id=e.CommResourceId where c.IOServerNo=@IOServerNo order by e.Name",
				new SqlParameter("@IOServerNo", SqlDbType.Int, 4) { Value = IOServerNo });
		}
		/// <summary>
		/// 通信资源下的设备个数
		/// </summary>
		public int GetCountByCommResource(string CommResourceId)
		{
			// count(1) returns one row even when nothing matches, which gives 0. Convert.ToInt32
			// turns that returned object into an int.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from [Equipment] where CommResourceId=@CommResourceId",
				new SqlParameter("@CommResourceId", SqlDbType.NVarChar, 50) { Value = CommResourceId }));
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.Equipment model)
		{
			string strSql = "insert into [Equipment](Id,CommResourceId,Name,Enable,Dll,Address,CommDelay) values (@Id,@CommResourceId,@Name,@Enable,@Dll,@Address,@CommDelay)";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.Equipment model)
		{
			// CommResourceId is in the set list, so Update can move a device to another resource.
			// Id serves only as the key.
			string strSql = "update [Equipment] set CommResourceId=@CommResourceId,Name=@Name,Enable=@Enable,Dll=@Dll,Address=@Address,CommDelay=@CommDelay where Id=@Id";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据，连同设备下的信号
		/// </summary>
		public bool Delete(string Id)
		{
			// Signals are deleted first, in the same batch, so none remain that point to the
			// removed device.
			return DbHelperSQL.ExecuteSql("delete from [Signal] where EquipmentId=@Id;delete from [Equipment] where Id=@Id", new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = Id }) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Equipment GetModel(string Id)
		{
			DataSet ds = DbHelperSQL.Query("select Id,CommResourceId,Name,Enable,Dll,Address,CommDelay from [Equipment] where Id=@Id", new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = Id });
			// Only the first row is mapped, and an unknown Id gives null.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select Id,CommResourceId,Name,Enable,Dll,Address,CommDelay from [Equipment] ";
			// An empty or whitespace strWhere lists every row, and a null one throws at Trim.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Equipment DataRowToModel(DataRow row)
		{
			// NULL handling matches the other mappers. An empty Enable or CommDelay keeps the
			// model default, while NULL text columns become empty strings.
			LanveNo.Model.Equipment model = new LanveNo.Model.Equipment();
			if (row != null)
			{
				if (row["Id"] != null)
					model.Id = row["Id"].ToString();
				if (row["CommResourceId"] != null)
					model.CommResourceId = row["CommResourceId"].ToString();
				if (row["Name"] != null)
					model.Name = row["Name"].ToString();
				if (row["Enable"] != null && row["Enable"].ToString() != "")
					model.Enable = row["Enable"].ToString() == "1" || row["Enable"].ToString().ToLower() == "true";
				if (row["Dll"] != null)
					model.Dll = row["Dll"].ToString();
				if (row["Address"] != null)
					model.Address = row["Address"].ToString();
				if (row["CommDelay"] != null && row["CommDelay"].ToString() != "")
					model.CommDelay = int.Parse(row["CommDelay"].ToString());
			}
			return model;
		}
		private static SqlParameter[] Parameters(LanveNo.Model.Equipment model)
		{
			return new SqlParameter[] {
				new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = model.Id },
				new SqlParameter("@CommResourceId", SqlDbType.NVarChar, 50) { Value = model.CommResourceId },
				new SqlParameter("@Name", SqlDbType.NVarChar, 100) { Value = model.Name },
				new SqlParameter("@Enable", SqlDbType.Bit, 1) { Value = model.Enable },
				new SqlParameter("@Dll", SqlDbType.NVarChar, 200) { Value = model.Dll },
				new SqlParameter("@Address", SqlDbType.NVarChar, 50) { Value = model.Address },
				new SqlParameter("@CommDelay", SqlDbType.Int, 4) { Value = model.CommDelay }
			};
		}
	}
}
