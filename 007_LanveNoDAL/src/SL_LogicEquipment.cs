/*
 * Reads and writes logic-equipment archive rows in the LogicEquipment table, and ties them to
 * their signals and parameters. Add and Update change only the row. Their overloads that take a
 * signal list call LogicEquipment.SaveSignals after the row write succeeds. AddEquipmentArchives
 * and EditEquipmentArchives do the same for parameters: SaveParamters deletes the equipment's
 * SL_LogicEquipParamter rows and inserts the given ones under the equipment's key. Delete,
 * DeleteList, GetRecordCount and GetListByPage pass the work to a new LogicEquipment instance.
 * DataRowToModel maps NULL to null for nullable fields and keeps defaults for the others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:SL_LogicEquipment (逻辑设备档案，与LogicEquipment同表)
	/// </summary>
	public class SL_LogicEquipment
	{
		/// <summary>
		/// Add builds its values list from this text, so every name here needs a parameter of the
		/// same name in Parameters. GetModel and GetList select it as well.
		/// </summary>
		private const string Fields = "LogicEquipID,EquipCode,LogicName,DataType,MenuID,Remark,CreateDate,AlarmTime,AlarmGroupNo,Specification,ModelNumber,EquipTypeID,Manufacturer,Installer,InstallDate,InstallSite,UsedDate,UsedYear,Supplier,SupplierContact,SupplierTel,MaintainDept,MaintainerID,EquipPhotoPath,UseStateID,Brand,CreateUserID,LastUpdateTime,LastUpdateUserID";
		public SL_LogicEquipment()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid LogicEquipID)
		{
			return DbHelperSQL.Exists("select count(1) from LogicEquipment where LogicEquipID=@LogicEquipID", Key(LogicEquipID));
		}
		/// <summary>
		/// 增加一条数据；LogicEquipID为空时生成并写回model
		/// </summary>
		public Guid Add(LanveNo.Model.SL_LogicEquipment model)
		{
			// The generated key is written into the caller's model, which the signal and parameter
			// helpers then read.
			if (model.LogicEquipID == Guid.Empty)
				model.LogicEquipID = Guid.NewGuid();
			// Adding "@" at the start and after each comma turns the column list into the values
			// list; for example, "A,B" becomes "@A,@B".
			string strSql = "insert into LogicEquipment(" + Fields + ") values (@" + Fields.Replace(",", ",@") + ")";
			// Returns the key when a row was inserted, otherwise Guid.Empty.
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0 ? model.LogicEquipID : Guid.Empty;
		}
		/// <summary>
		/// 增加逻辑设备及其信号
		/// </summary>
		public void Add(LanveNo.Model.SL_LogicEquipment model, List<LanveNo.Model.LogicSignal> signal)
		{
			// Signals are saved only after the insert returns a non-empty key, so LogicEquipID is
			// already set when SaveSignals reads it.
			if (Add(model) != Guid.Empty)
				LogicEquipment.SaveSignals(model.LogicEquipID, signal);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.SL_LogicEquipment model)
		{
			// CreateDate and CreateUserID are left out of the set list, so an update keeps the
			// creator values. Parameters still binds them, and the statement does not use them.
			string strSql = "update LogicEquipment set EquipCode=@EquipCode,LogicName=@LogicName,DataType=@DataType,MenuID=@MenuID,Remark=@Remark,AlarmTime=@AlarmTime,AlarmGroupNo=@AlarmGroupNo,Specification=@Specification,ModelNumber=@ModelNumber,EquipTypeID=@EquipTypeID,Manufacturer=@Manufacturer,Installer=@Installer,InstallDate=@InstallDate,InstallSite=@InstallSite,UsedDate=@UsedDate,UsedYear=@UsedYear,Supplier=@Supplier,SupplierContact=@SupplierContact,SupplierTel=@SupplierTel,MaintainDept=@MaintainDept,MaintainerID=@MaintainerID,EquipPhotoPath=@EquipPhotoPath,UseStateID=@UseStateID,Brand=@Brand,LastUpdateTime=@LastUpdateTime,LastUpdateUserID=@LastUpdateUserID where LogicEquipID=@LogicEquipID";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 更新逻辑设备，其信号换成给出的信号
		/// </summary>
		public void Update(LanveNo.Model.SL_LogicEquipment model, List<LanveNo.Model.LogicSignal> signal)
		{
			// Signals are saved only when the update matched a row.
			if (Update(model))
				LogicEquipment.SaveSignals(model.LogicEquipID, signal);
		}
		/// <summary>
		/// 删除一条数据(连同逻辑信号和参数)
		/// </summary>
		public bool Delete(Guid LogicEquipID)
		{
			// The delete runs through a new LogicEquipment instance, not through SQL in this
			// class.
			return new LogicEquipment().Delete(LogicEquipID);
		}
		/// <summary>
		/// 批量删除数据(连同逻辑信号和参数)
		/// </summary>
		public bool DeleteList(string LogicEquipIDlist)
		{
			return new LogicEquipment().DeleteList(LogicEquipIDlist);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SL_LogicEquipment GetModel(Guid LogicEquipID)
		{
			DataSet ds = DbHelperSQL.Query("select " + Fields + " from LogicEquipment where LogicEquipID=@LogicEquipID", Key(LogicEquipID));
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select " + Fields + " from LogicEquipment ";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			// TableQuery.Top reads the LogicEquipment table with this class's Fields list.
			return TableQuery.Top("LogicEquipment", Fields, Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			// The count comes from LogicEquipment, which works on the same table.
			return new LogicEquipment().GetRecordCount(strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return new LogicEquipment().GetListByPage(strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 增加设备档案：设备及其参数
		/// </summary>
		public bool AddEquipmentArchives(LanveNo.Model.Sl_EquipmentOper info)
		{
			// When the insert fails, no parameter rows are touched and the method returns false.
			if (Add(info.LogicEquipment) == Guid.Empty)
				return false;
			// Add has already filled an empty key, so SaveParamters reads the final LogicEquipID
			// from the same model.
			SaveParamters(info);
			return true;
		}
		/// <summary>
		/// 修改设备档案：更新设备，其参数换成给出的参数
		/// </summary>
		public bool EditEquipmentArchives(LanveNo.Model.Sl_EquipmentOper info)
		{
			// An update that matches no row returns false and leaves the existing parameters
			// unchanged.
			if (!Update(info.LogicEquipment))
				return false;
			SaveParamters(info);
			return true;
		}
		/// <summary>
		/// 删除设备档案
		/// </summary>
		public bool DelEquipmentArchives(Guid LogicEquipmentID)
		{
			return Delete(LogicEquipmentID);
		}
		/// <summary>
		/// Replaces rather than merges: it deletes all parameter rows of the equipment, then
		/// inserts each given item, and a null list just clears them. The delete and every insert
		/// are separate calls, so an insert that throws leaves the earlier inserts in place and the
		/// later items unwritten.
		/// </summary>
		private static void SaveParamters(LanveNo.Model.Sl_EquipmentOper info)
		{
			DbHelperSQL.ExecuteSql("delete from SL_LogicEquipParamter where LogicEquipID=@LogicEquipID", Key(info.LogicEquipment.LogicEquipID));
			SL_LogicEquipParamter dal = new SL_LogicEquipParamter();
			foreach (LanveNo.Model.SL_LogicEquipParamter item in info.LogicEquipParamters ?? new List<LanveNo.Model.SL_LogicEquipParamter>())
			{
				// Each item is re-pointed at this equipment. SL_LogicEquipParamter.Add also gives
				// an item a new ID when its ID is empty, and writes it back into the caller's
				// item.
				item.LogicEquipID = info.LogicEquipment.LogicEquipID;
				dal.Add(item);
			}
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SL_LogicEquipment DataRowToModel(DataRow row)
		{
			LanveNo.Model.SL_LogicEquipment model = new LanveNo.Model.SL_LogicEquipment();
			if (row != null)
			{
				// Keys the model requires fall back to Guid.Empty when NULL. Optional keys such as
				// AlarmGroupNo keep the null from ToGuid.
				model.LogicEquipID = ToGuid(row["LogicEquipID"]) ?? Guid.Empty;
				model.EquipCode = ToText(row["EquipCode"]);
				model.LogicName = ToText(row["LogicName"]);
				// A NULL DataType leaves the default. Other text must parse as an int, or
				// int.Parse throws.
				if (row["DataType"].ToString() != "")
					model.DataType = int.Parse(row["DataType"].ToString());
				model.MenuID = ToGuid(row["MenuID"]) ?? Guid.Empty;
				model.Remark = ToText(row["Remark"]);
				// When the column is NULL, CreateDate keeps whatever value the new model already
				// holds.
				model.CreateDate = ToDate(row["CreateDate"]) ?? model.CreateDate;
				model.AlarmTime = ToText(row["AlarmTime"]);
				model.AlarmGroupNo = ToGuid(row["AlarmGroupNo"]);
				model.Specification = ToText(row["Specification"]);
				model.ModelNumber = ToText(row["ModelNumber"]);
				model.EquipTypeID = ToGuid(row["EquipTypeID"]);
				model.Manufacturer = ToText(row["Manufacturer"]);
				model.Installer = ToText(row["Installer"]);
				model.InstallDate = ToDate(row["InstallDate"]);
				model.InstallSite = ToText(row["InstallSite"]);
				model.UsedDate = ToDate(row["UsedDate"]);
				if (row["UsedYear"].ToString() != "")
					model.UsedYear = int.Parse(row["UsedYear"].ToString());
				model.Supplier = ToText(row["Supplier"]);
				model.SupplierContact = ToText(row["SupplierContact"]);
				model.SupplierTel = ToText(row["SupplierTel"]);
				model.MaintainDept = ToText(row["MaintainDept"]);
				model.MaintainerID = ToText(row["MaintainerID"]);
				model.EquipPhotoPath = ToText(row["EquipPhotoPath"]);
				model.UseStateID = ToGuid(row["UseStateID"]);
				model.Brand = ToText(row["Brand"]);
				model.CreateUserID = ToGuid(row["CreateUserID"]) ?? Guid.Empty;
				model.LastUpdateTime = ToDate(row["LastUpdateTime"]);
				model.LastUpdateUserID = ToGuid(row["LastUpdateUserID"]);
			}
			return model;
		}
		private static string ToText(object value)
		{
			// NULL becomes null here, unlike the bare ToString calls in the other data classes,
			// which turn NULL into "".
			return value == DBNull.Value ? null : value.ToString();
		}
		private static Guid? ToGuid(object value)
		{
			// DBNull converts to "", which gives null. Any other text must parse as a Guid, or the
			// constructor throws FormatException.
			return value.ToString() == "" ? (Guid?)null : new Guid(value.ToString());
		}
		private static DateTime? ToDate(object value)
		{
			// NULL gives null. Otherwise the value's text is parsed back with DateTime.Parse.
			return value.ToString() == "" ? (DateTime?)null : DateTime.Parse(value.ToString());
		}
		private static SqlParameter Key(Guid LogicEquipID)
		{
			return new SqlParameter("@LogicEquipID", SqlDbType.UniqueIdentifier, 16) { Value = LogicEquipID };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.SL_LogicEquipment model)
		{
			// There is one parameter per name in Fields, with the same name, so the values list
			// that Add builds finds each one.
			return new SqlParameter[] {
				Key(model.LogicEquipID),
				new SqlParameter("@EquipCode", SqlDbType.NVarChar, 50) { Value = model.EquipCode },
				new SqlParameter("@LogicName", SqlDbType.NVarChar, 100) { Value = model.LogicName },
				new SqlParameter("@DataType", SqlDbType.Int, 4) { Value = model.DataType },
				new SqlParameter("@MenuID", SqlDbType.UniqueIdentifier, 16) { Value = model.MenuID },
				new SqlParameter("@Remark", SqlDbType.NVarChar, 500) { Value = model.Remark },
				new SqlParameter("@CreateDate", SqlDbType.DateTime, 8) { Value = model.CreateDate },
				new SqlParameter("@AlarmTime", SqlDbType.NVarChar, 50) { Value = model.AlarmTime },
				new SqlParameter("@AlarmGroupNo", SqlDbType.UniqueIdentifier, 16) { Value = model.AlarmGroupNo },
				new SqlParameter("@Specification", SqlDbType.NVarChar, 100) { Value = model.Specification },
				new SqlParameter("@ModelNumber", SqlDbType.NVarChar, 100) { Value = model.ModelNumber },
				new SqlParameter("@EquipTypeID", SqlDbType.UniqueIdentifier, 16) { Value = model.EquipTypeID },
				new SqlParameter("@Manufacturer", SqlDbType.NVarChar, 100) { Value = model.Manufacturer },
				new SqlParameter("@Installer", SqlDbType.NVarChar, 100) { Value = model.Installer },
				new SqlParameter("@InstallDate", SqlDbType.DateTime, 8) { Value = model.InstallDate },
				new SqlParameter("@InstallSite", SqlDbType.NVarChar, 200) { Value = model.InstallSite },
				new SqlParameter("@UsedDate", SqlDbType.DateTime, 8) { Value = model.UsedDate },
				new SqlParameter("@UsedYear", SqlDbType.Int, 4) { Value = model.UsedYear },
				new SqlParameter("@Supplier", SqlDbType.NVarChar, 100) { Value = model.Supplier },
				new SqlParameter("@SupplierContact", SqlDbType.NVarChar, 50) { Value = model.SupplierContact },
				new SqlParameter("@SupplierTel", SqlDbType.NVarChar, 50) { Value = model.SupplierTel },
				new SqlParameter("@MaintainDept", SqlDbType.NVarChar, 100) { Value = model.MaintainDept },
				new SqlParameter("@MaintainerID", SqlDbType.NVarChar, 50) { Value = model.MaintainerID },
				new SqlParameter("@EquipPhotoPath", SqlDbType.NVarChar, 200) { Value = model.EquipPhotoPath },
				new SqlParameter("@UseStateID", SqlDbType.UniqueIdentifier, 16) { Value = model.UseStateID },
				new SqlParameter("@Brand", SqlDbType.NVarChar, 100) { Value = model.Brand },
				new SqlParameter("@CreateUserID", SqlDbType.UniqueIdentifier, 16) { Value = model.CreateUserID },
				new SqlParameter("@LastUpdateTime", SqlDbType.DateTime, 8) { Value = model.LastUpdateTime },
				new SqlParameter("@LastUpdateUserID", SqlDbType.UniqueIdentifier, 16) { Value = model.LastUpdateUserID }
			};
		}
	}
}
