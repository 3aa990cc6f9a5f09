/*
 * Reads and writes logic equipment rows and the LogicSignal rows that bind each equipment to a
 * signal, an equipment state or a communication resource. Writes keep the two tables in step. Add
 * and Update write the LogicEquipment row first, then hand its ID to SaveSignals, which deletes
 * every LogicSignal row for that ID and inserts the given list. The deletes clear LogicSignal and
 * SL_LogicEquipParamter before the parent row. Reads either return DataSets straight from SQL or
 * map rows to models through DataRowToModel, and Key, Text and Parameters build the typed
 * parameters whose names every statement relies on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:LogicEquipment (逻辑设备及其逻辑信号 LogicSignal)
	/// </summary>
	public class LogicEquipment
	{
		/// <summary>
		/// Shared by the insert, the single-row read and the list queries. Its order must match the
		/// values list in Add, and DataRowToModel reads each of these columns by name.
		/// </summary>
		private const string Fields = "LogicEquipID,LogicName,MenuID,Remark,CreateDate,AlarmTime,AlarmGroupNo,EquipTypeID,DataType";
		/// <summary>
		/// 逻辑信号加名称：信号名，设备状态(SignalId为空)取设备名，通信资源状态取通信资源名
		/// </summary>
		private const string SignalSql = "select ls.LogicSignalID,ls.LogicEquipID,ls.EquipmentId,ls.SignalId,ls.CommResourceId,COALESCE(s.Name,e.Name,c.Name) AS Name from LogicSignal ls left join [Signal] s on s.EquipmentId=ls.EquipmentId and s.Id=ls.SignalId left join Equipment e on e.Id=ls.EquipmentId left join CommResource c on c.Id=ls.CommResourceId";
		public LogicEquipment()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid LogicEquipID)
		{
			// Key always names its parameter @LogicEquipID, so the SQL here and in every other
			// statement that uses it must refer to that exact name.
			return DbHelperSQL.Exists("select count(1) from LogicEquipment where LogicEquipID=@LogicEquipID", Key(LogicEquipID));
		}
		/// <summary>
		/// 增加逻辑设备及其信号；LogicEquipID为空时生成并写回model
		/// </summary>
		public void Add(LanveNo.Model.LogicEquipment model, List<LanveNo.Model.LogicSignal> signal)
		{
			// An empty ID means a new record: a fresh Guid is generated and written back into the
			// model, so the caller can read the new ID afterwards. A non-empty ID is inserted as
			// given.
			if (model.LogicEquipID == Guid.Empty)
				model.LogicEquipID = Guid.NewGuid();
			// The parent row is inserted before SaveSignals runs, so the LogicSignal rows are
			// written under the ID just stored.
			DbHelperSQL.ExecuteSql("insert into LogicEquipment(" + Fields + ") values (@LogicEquipID,@LogicName,@MenuID,@Remark,@CreateDate,@AlarmTime,@AlarmGroupNo,@EquipTypeID,@DataType)", Parameters(model));
			// Passing null or an empty list leaves the new equipment with no signal bindings.
			SaveSignals(model.LogicEquipID, signal);
		}
		/// <summary>
		/// 更新逻辑设备，其信号换成给出的信号
		/// </summary>
		public void Update(LanveNo.Model.LogicEquipment model, List<LanveNo.Model.LogicSignal> signal)
		{
			// CreateDate is not in the set list, so the stored creation date is kept. SaveSignals
			// runs whatever row count this update returns.
			DbHelperSQL.ExecuteSql("update LogicEquipment set LogicName=@LogicName,MenuID=@MenuID,Remark=@Remark,AlarmTime=@AlarmTime,AlarmGroupNo=@AlarmGroupNo,EquipTypeID=@EquipTypeID,DataType=@DataType where LogicEquipID=@LogicEquipID", Parameters(model));
			SaveSignals(model.LogicEquipID, signal);
		}
		/// <summary>
		/// 删除逻辑设备及其信号、参数
		/// </summary>
		public bool Delete(Guid LogicEquipID)
		{
			// Child rows in LogicSignal and SL_LogicEquipParamter go first, then the equipment
			// row. Only the last delete's count decides the result, so true means an equipment row
			// was removed.
			DbHelperSQL.ExecuteSql("delete from LogicSignal where LogicEquipID=@LogicEquipID", Key(LogicEquipID));
			DbHelperSQL.ExecuteSql("delete from SL_LogicEquipParamter where LogicEquipID=@LogicEquipID", Key(LogicEquipID));
			return DbHelperSQL.ExecuteSql("delete from LogicEquipment where LogicEquipID=@LogicEquipID", Key(LogicEquipID)) > 0;
		}
		/// <summary>
		/// 批量删除逻辑设备及其信号、参数
		/// </summary>
		public bool DeleteList(string LogicEquipIDlist)
		{
			SqlParameter[] ps;
			// TableQuery.In builds the IN condition and its parameters from the ID list. The same
			// where text and parameter array serve all three deletes, in the same child-first
			// order as Delete.
			string where = TableQuery.In("LogicEquipID", LogicEquipIDlist, out ps);
			DbHelperSQL.ExecuteSql("delete from LogicSignal where " + where, ps);
			DbHelperSQL.ExecuteSql("delete from SL_LogicEquipParamter where " + where, ps);
			return DbHelperSQL.ExecuteSql("delete from LogicEquipment where " + where, ps) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.LogicEquipment GetModel(Guid LogicEquipID)
		{
			DataSet ds = DbHelperSQL.Query("select " + Fields + " from LogicEquipment where LogicEquipID=@LogicEquipID", Key(LogicEquipID));
			// Returns null when no row has this ID; otherwise the first row is mapped.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// Delegates to the overload below with the full class column list.
			return GetList(Fields, strWhere);
		}
		/// <summary>
		/// 获得数据列表(指定列)
		/// </summary>
		public DataSet GetList(string Fields, string strWhere)
		{
			// The Fields parameter hides the class constant, so the caller picks the columns.
			// strWhere is appended after "where" only when it is not blank, and it must not be
			// null because Trim is called on it.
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
			return TableQuery.Top("LogicEquipment", Fields, Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("LogicEquipment", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			// The default order "LogicEquipID desc" and the caller's orderby are both passed to
			// TableQuery.Page, which decides how they are used.
			return TableQuery.Page("LogicEquipment", "LogicEquipID desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 逻辑设备的逻辑信号行(明细)
		/// </summary>
		public DataSet GetDetailData(string LogicEquipID)
		{
			// Returns the bare binding rows without names, ordered by LogicSignalID. The ID is
			// bound as 50-character text, not as a uniqueidentifier.
			return DbHelperSQL.Query("select LogicSignalID,LogicEquipID,EquipmentId,SignalId,CommResourceId from LogicSignal where LogicEquipID=@LogicEquipID order by LogicSignalID", Text("@LogicEquipID", LogicEquipID));
		}
		/// <summary>
		/// 逻辑设备的逻辑信号，带名称
		/// </summary>
		public DataSet GetSignalData(string LogicEquipID)
		{
			// All three joins in SignalSql are left joins, so a binding whose joins find nothing
			// still appears, with a null Name.
			return DbHelperSQL.Query(SignalSql + " where ls.LogicEquipID=@LogicEquipID order by ls.LogicSignalID", Text("@LogicEquipID", LogicEquipID));
		}
		/// <summary>
		/// 全部逻辑设备的逻辑信号，带名称
		/// </summary>
		public DataSet GetSignalAllData()
		{
			// Ordering by equipment first keeps each logic equipment's bindings together in the
			// result.
			return DbHelperSQL.Query(SignalSql + " order by ls.LogicEquipID,ls.LogicSignalID");
		}
		/// <summary>
		/// 信号(或设备状态、通信资源状态)是否已被其他逻辑设备使用，是时ExistName为该设备名称
		/// </summary>
		public bool IsUsedSignal(string LogicEquipID, string SignalId, string EquipmentId, string CommResourceId, out string ExistName)
		{
			// Columns are compared through COALESCE(...,'') and null arguments become '', so null
			// matches null. For example, an equipment-state entry with null SignalId and
			// CommResourceId matches another entry for the same EquipmentId with the same nulls.
			// Bindings of the equipment being edited are excluded, and the order by puts the
			// alphabetically first owner at the top of the result that GetSingle reads.
			object obj = DbHelperSQL.GetSingle("select l.LogicName from LogicSignal ls inner join LogicEquipment l on l.LogicEquipID=ls.LogicEquipID where ls.LogicEquipID<>@LogicEquipID and COALESCE(ls.SignalId,'')=@SignalId and COALESCE(ls.EquipmentId,'')=@EquipmentId and COALESCE(ls.CommResourceId,'')=@CommResourceId order by l.LogicName",
				Text("@LogicEquipID", LogicEquipID), Text("@SignalId", SignalId ?? ""), Text("@EquipmentId", EquipmentId ?? ""), Text("@CommResourceId", CommResourceId ?? ""));
			// The out value is always assigned: empty when nothing matched, otherwise the owning
			// equipment's name.
			ExistName = obj == null ? string.Empty : obj.ToString();
			return obj != null;
		}
		/// <summary>
		/// 全部逻辑设备
		/// </summary>
		public DataSet GetLogicEquipData()
		{
			return DbHelperSQL.Query("select " + Fields + " from LogicEquipment order by LogicName");
		}
		/// <summary>
		/// 菜单下的逻辑设备
		/// </summary>
		public DataSet GetLogicEquipDataByElect(Guid MenuID)
		{
			// MenuID is bound here as a uniqueidentifier, and the results are sorted by LogicName.
			return DbHelperSQL.Query("select " + Fields + " from LogicEquipment where MenuID=@MenuID order by LogicName", new SqlParameter("@MenuID", SqlDbType.UniqueIdentifier, 16) { Value = MenuID });
		}
		/// <summary>
		/// 使用该信号的逻辑设备所属的报警组(带逻辑设备ID和名称)
		/// </summary>
		public DataSet GetLogicSignalAlarmGroup(string SignalId, string EquipmentId, string CommResourceId)
		{
			// Matches bindings with the same null-as-empty comparison as IsUsedSignal, but across
			// all logic equipment. The inner join to AlarmGroup drops equipments whose
			// AlarmGroupNo finds no group. One row comes back per matching binding, so an
			// equipment bound twice to the same entry appears twice.
			return DbHelperSQL.Query("select g.No,g.Name,g.SendTime,g.Code1_1,g.Code1_2,g.Code1_3,g.Code1_3_1,g.Code1_4,g.Code1_4_1,g.Code2_1,g.Code2_2,g.Code2_3,g.Code2_3_1,g.Code3_1,g.Code3_2,g.Code3_2_1,l.LogicEquipID,l.LogicName from LogicSignal ls inner join LogicEquipment l on l.LogicEquipID=ls.LogicEquipID inner join AlarmGroup g on g.No=l.AlarmGroupNo where COALESCE(ls.SignalId,'')=@SignalId and COALESCE(ls.EquipmentId,'')=@EquipmentId and COALESCE(ls.CommResourceId,'')=@CommResourceId",
				Text("@SignalId", SignalId ?? ""), Text("@EquipmentId", EquipmentId ?? ""), Text("@CommResourceId", CommResourceId ?? ""));
		}
		/// <summary>
		/// 把逻辑设备移到菜单下
		/// </summary>
		public bool UpdateMenuID(string LogicEquipID, string MenuID)
		{
			// Both IDs are bound as 50-character text. The result is true when at least one row
			// changed.
			return DbHelperSQL.ExecuteSql("update LogicEquipment set MenuID=@MenuID where LogicEquipID=@LogicEquipID", Text("@MenuID", MenuID), Text("@LogicEquipID", LogicEquipID)) > 0;
		}
		/// <summary>
		/// 逻辑设备档案，按给出的菜单、类型、名称(包含)、编码筛选
		/// </summary>
		public DataSet SL_GetLogicEquipmentData(LanveNo.Model.SL_V_LogicEquipment info)
		{
			// "where 1=1" lets each filter below be appended as " and ..." without tracking which
			// one comes first.
			string strSql = "select * from LogicEquipment where 1=1";
			List<SqlParameter> parameters = new List<SqlParameter>();
			// Guid.Empty means no menu filter. EquipTypeID is nullable and filters only when it
			// has a value.
			if (info.MenuID != Guid.Empty)
			{
				strSql += " and MenuID=@MenuID";
				parameters.Add(new SqlParameter("@MenuID", SqlDbType.UniqueIdentifier, 16) { Value = info.MenuID });
			}
			if (info.EquipTypeID.HasValue)
			{
				strSql += " and EquipTypeID=@EquipTypeID";
				parameters.Add(new SqlParameter("@EquipTypeID", SqlDbType.UniqueIdentifier, 16) { Value = info.EquipTypeID.Value });
			}
			if (!string.IsNullOrEmpty(info.LogicName))
			{
				strSql += " and LogicName like @LogicName";
				// The name filter is a contains match: for example, "Pump" becomes "%Pump%".
				parameters.Add(new SqlParameter("@LogicName", SqlDbType.NVarChar, 102) { Value = "%" + info.LogicName + "%" });
			}
			if (!string.IsNullOrEmpty(info.EquipCode))
			{
				// Unlike the name, the code filter requires an exact match.
				strSql += " and EquipCode=@EquipCode";
				parameters.Add(Text("@EquipCode", info.EquipCode));
			}
			return DbHelperSQL.Query(strSql + " order by LogicName", parameters.ToArray());
		}
		/// <summary>
		/// 逻辑设备所属工程(工程菜单ID)，没有时为Guid.Empty
		/// </summary>
		public Guid GetProjectIDByLogicID(Guid LogicID)
		{
			// The project menu ID is computed in the database by dbo.GetProjectMenuID from the
			// equipment's MenuID. When no equipment row matches, the result is Guid.Empty.
			object obj = DbHelperSQL.GetSingle("select dbo.GetProjectMenuID(MenuID) from LogicEquipment where LogicEquipID=@LogicEquipID", Key(LogicID));
			return obj == null ? Guid.Empty : new Guid(obj.ToString());
		}
		/// <summary>
		/// 脱机工程数据：逻辑设备(表0)及其逻辑信号(表1)
		/// </summary>
		public DataSet GetLogicEquipOfflineData()
		{
			// Tables[1] is neither filtered nor ordered, so callers must pair bindings with
			// equipment through LogicEquipID.
			return DbHelperSQL.Query("select * from LogicEquipment;select LogicSignalID,LogicEquipID,EquipmentId,SignalId,CommResourceId from LogicSignal");
		}
		/// <summary>
		/// 逻辑设备下的信号及其当前值；SignalId为空时为全部信号
		/// </summary>
		public DataSet GetLogicEquipSignalInfo(LanveNo.Model.QuerySignalInfo signal)
		{
			// The inner join to Signal keeps only bindings that point at an existing signal.
			// Equipment-state and communication-resource entries, whose SignalId finds no Signal
			// row, are left out.
			string strSql = "select ls.LogicEquipID,ls.EquipmentId,ls.SignalId,s.No,s.Name,s.ValueType,s.Value,s.ValueTime,s.Unit,s.State0,s.State1 from LogicSignal ls inner join [Signal] s on s.EquipmentId=ls.EquipmentId and s.Id=ls.SignalId where ls.LogicEquipID=@LogicEquipID";
			// @SignalId is bound in both cases; when the argument is empty, the SQL simply does
			// not reference it.
			if (!string.IsNullOrEmpty(signal.SignalId))
				strSql += " and ls.SignalId=@SignalId";
			return DbHelperSQL.Query(strSql + " order by s.No", Text("@LogicEquipID", signal.LogicEquipID), Text("@SignalId", signal.SignalId));
		}
		/// <summary>
		/// 逻辑设备及其逻辑信号(每个信号一行，带信号名)
		/// </summary>
		public DataSet GetLogicEquipInfoByLogicEquipID(Guid LogicEquipID)
		{
			// The left joins keep the equipment row even when it has no signals: one row with null
			// signal columns comes back. Otherwise there is one row per LogicSignal.
			return DbHelperSQL.Query("select l.LogicEquipID,l.LogicName,l.MenuID,l.AlarmGroupNo,l.EquipTypeID,ls.LogicSignalID,ls.EquipmentId,ls.SignalId,ls.CommResourceId,s.Name AS SignalName from LogicEquipment l left join LogicSignal ls on ls.LogicEquipID=l.LogicEquipID left join [Signal] s on s.EquipmentId=ls.EquipmentId and s.Id=ls.SignalId where l.LogicEquipID=@LogicEquipID order by ls.LogicSignalID", Key(LogicEquipID));
		}
		/// <summary>
		/// 按条件得到逻辑设备实体列表
		/// </summary>
		public List<LanveNo.Model.LogicEquipment> GetLogicEquipmentByStr(string strWhere)
		{
			List<LanveNo.Model.LogicEquipment> list = new List<LanveNo.Model.LogicEquipment>();
			// Maps every row of the full-column GetList result, so strWhere follows the same rules
			// as GetList.
			foreach (DataRow row in GetList(strWhere).Tables[0].Rows)
				list.Add(DataRowToModel(row));
			return list;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.LogicEquipment DataRowToModel(DataRow row)
		{
			LanveNo.Model.LogicEquipment model = new LanveNo.Model.LogicEquipment();
			// A null row yields a default model instead of an exception.
			if (row != null)
			{
				// DBNull gives "" from ToString, so each column is parsed only when it has text,
				// and otherwise the model default is kept. A column absent from the row's table
				// throws, so the row must carry all of Fields.
				if (row["LogicEquipID"] != null && row["LogicEquipID"].ToString() != "")
					model.LogicEquipID = new Guid(row["LogicEquipID"].ToString());
				if (row["LogicName"] != null)
					model.LogicName = row["LogicName"].ToString();
				if (row["MenuID"] != null && row["MenuID"].ToString() != "")
					model.MenuID = new Guid(row["MenuID"].ToString());
				if (row["Remark"] != null)
					model.Remark = row["Remark"].ToString();
				if (row["CreateDate"] != null && row["CreateDate"].ToString() != "")
					model.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
				if (row["AlarmTime"] != null)
					model.AlarmTime = row["AlarmTime"].ToString();
				if (row["AlarmGroupNo"] != null && row["AlarmGroupNo"].ToString() != "")
					model.AlarmGroupNo = new Guid(row["AlarmGroupNo"].ToString());
				if (row["EquipTypeID"] != null && row["EquipTypeID"].ToString() != "")
					model.EquipTypeID = new Guid(row["EquipTypeID"].ToString());
				if (row["DataType"] != null && row["DataType"].ToString() != "")
					model.DataType = int.Parse(row["DataType"].ToString());
			}
			return model;
		}
		/// <summary>
		/// 逻辑设备的信号换成给出的信号
		/// </summary>
		internal static void SaveSignals(Guid LogicEquipID, List<LanveNo.Model.LogicSignal> signal)
		{
			// Replace-all: every existing binding for the equipment is deleted, then one row is
			// inserted per list item. The stored set therefore equals the list, duplicates
			// included, and LogicSignalID is left to the database.
			DbHelperSQL.ExecuteSql("delete from LogicSignal where LogicEquipID=@LogicEquipID", Key(LogicEquipID));
			// A null list is treated as empty, which leaves the equipment with no bindings.
			foreach (LanveNo.Model.LogicSignal item in signal ?? new List<LanveNo.Model.LogicSignal>())
			{
				DbHelperSQL.ExecuteSql("insert into LogicSignal(LogicEquipID,EquipmentId,SignalId,CommResourceId) values (@LogicEquipID,@EquipmentId,@SignalId,@CommResourceId)",
					Key(LogicEquipID), Text("@EquipmentId", item.EquipmentId), Text("@SignalId", item.SignalId), Text("@CommResourceId", item.CommResourceId));
			}
		}
		/// <summary>
		/// A new parameter is built on every call, so each command gets its own instance.
		/// </summary>
		private static SqlParameter Key(Guid LogicEquipID)
		{
			return new SqlParameter("@LogicEquipID", SqlDbType.UniqueIdentifier, 16) { Value = LogicEquipID };
		}
		/// <summary>
		/// Every text parameter built here is NVarChar(50) and carries the value as given.
		/// </summary>
		private static SqlParameter Text(string name, string value)
		{
			return new SqlParameter(name, SqlDbType.NVarChar, 50) { Value = value };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.LogicEquipment model)
		{
			return new SqlParameter[] {
				Key(model.LogicEquipID),
				new SqlParameter("@LogicName", SqlDbType.NVarChar, 100) { Value = model.LogicName },
				new SqlParameter("@MenuID", SqlDbType.UniqueIdentifier, 16) { Value = model.MenuID },
				new SqlParameter("@Remark", SqlDbType.NVarChar, 500) { Value = model.Remark },
				new SqlParameter("@CreateDate", SqlDbType.DateTime, 8) { Value = model.CreateDate },
				new SqlParameter("@AlarmTime", SqlDbType.NVarChar, 50) { Value = model.AlarmTime },
				new SqlParameter("@AlarmGroupNo", SqlDbType.UniqueIdentifier, 16) { Value = model.AlarmGroupNo },
				new SqlParameter("@EquipTypeID", SqlDbType.UniqueIdentifier, 16) { Value = model.EquipTypeID },
				new SqlParameter("@DataType", SqlDbType.Int, 4) { Value = model.DataType }
			};
		}
	}
}
