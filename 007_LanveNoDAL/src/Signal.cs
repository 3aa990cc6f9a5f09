/*
 * Data access for Signal rows, which are found either by the identity column No or by the pair
 * EquipmentId plus Id. Basic CRUD uses the full column list in Fields and the shared Parameters
 * array. The join queries use DataFields with DataJoin to add equipment and communication-resource
 * names, and LogicSignalSql adds the LogicSignal link to a logic equipment. Value and ValueTime
 * can be written one at a time with parameters. They can also be written as text statements from
 * GetUpdateLastValueAndLastValueTimeSQL, which the caller joins and passes to
 * UpdateLastValueAndLastValueTime. AddEx and SqlText change their SQL depending on
 * DbHelperSQL.providerName.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:Signal
	/// </summary>
	public class Signal
	{
		/// <summary>
		/// No is listed first here but is absent from InsertSql, because Add lets the database
		/// assign it.
		/// </summary>
		private const string Fields = "No,Id,EquipmentId,Name,ValueType,Value,InitialValue,MaxLimit,MinLimit,ValueTime,EnableHistory,HistoryNormalPeriod,HistoryNormalThreshold,AlarmDelay,Readable,Writeable,ReadProgram,Enable,Virtual,Sensitivity,Unit,State0,State1,ChannelNo,ControlCommand,EnableAlarm,MinValue,MinAlarmLevel,MinAlarmContent,MinReleaseContent,MinValue2,MinAlarmLevel2,MinAlarmContent2,MinReleaseContent2,[MaxValue],MaxAlarmLevel,MaxAlarmContent,MaxReleaseContent,MaxValue2,MaxAlarmLevel2,MaxAlarmContent2,MaxReleaseContent2,ChangeFactor,Remark,GroupUpPeriod,SendType";
		private const string InsertSql = "insert into [Signal](Id,EquipmentId,Name,ValueType,Value,InitialValue,MaxLimit,MinLimit,ValueTime,EnableHistory,HistoryNormalPeriod,HistoryNormalThreshold,AlarmDelay,Readable,Writeable,ReadProgram,Enable,Virtual,Sensitivity,Unit,State0,State1,ChannelNo,ControlCommand,EnableAlarm,MinValue,MinAlarmLevel,MinAlarmContent,MinReleaseContent,MinValue2,MinAlarmLevel2,MinAlarmContent2,MinReleaseContent2,[MaxValue],MaxAlarmLevel,MaxAlarmContent,MaxReleaseContent,MaxValue2,MaxAlarmLevel2,MaxAlarmContent2,MaxReleaseContent2,ChangeFactor,Remark,GroupUpPeriod,SendType) values (@Id,@EquipmentId,@Name,@ValueType,@Value,@InitialValue,@MaxLimit,@MinLimit,@ValueTime,@EnableHistory,@HistoryNormalPeriod,@HistoryNormalThreshold,@AlarmDelay,@Readable,@Writeable,@ReadProgram,@Enable,@Virtual,@Sensitivity,@Unit,@State0,@State1,@ChannelNo,@ControlCommand,@EnableAlarm,@MinValue,@MinAlarmLevel,@MinAlarmContent,@MinReleaseContent,@MinValue2,@MinAlarmLevel2,@MinAlarmContent2,@MinReleaseContent2,@MaxValue,@MaxAlarmLevel,@MaxAlarmContent,@MaxReleaseContent,@MaxValue2,@MaxAlarmLevel2,@MaxAlarmContent2,@MaxReleaseContent2,@ChangeFactor,@Remark,@GroupUpPeriod,@SendType)";
		/// <summary>
		/// 信号全部列加设备名、通信资源名 (s = [Signal], e = Equipment, c = CommResource)
		/// </summary>
		private const string DataFields = "s.No,s.Id,s.EquipmentId,s.Name,s.ValueType,s.Value,s.InitialValue,s.MaxLimit,s.MinLimit,s.ValueTime,s.EnableHistory,s.HistoryNormalPeriod,s.HistoryNormalThreshold,s.AlarmDelay,s.Readable,s.Writeable,s.ReadProgram,s.Enable,s.Virtual,s.Sensitivity,s.Unit,s.State0,s.State1,s.ChannelNo,s.ControlCommand,s.EnableAlarm,s.MinValue,s.MinAlarmLevel,s.MinAlarmContent,s.MinReleaseContent,s.MinValue2,s.MinAlarmLevel2,s.MinAlarmContent2,s.MinReleaseContent2,s.[MaxValue],s.MaxAlarmLevel,s.MaxAlarmContent,s.MaxReleaseContent,s.MaxValue2,s.MaxAlarmLevel2,s.MaxAlarmContent2,s.MaxReleaseContent2,s.ChangeFactor,s.Remark,s.GroupUpPeriod,s.SendType,s.Name AS SignalName,e.Name AS EquipmentName,e.CommResourceId,c.Name AS CommResourceName";
		/// <summary>
		/// Left joins keep signals whose equipment or communication resource is missing; their name
		/// columns come back NULL. The spaces at both ends let the fragment sit between other SQL
		/// pieces.
		/// </summary>
		private const string DataJoin = " left join Equipment e on e.Id=s.EquipmentId left join CommResource c on c.Id=e.CommResourceId ";
		/// <summary>
		/// 逻辑设备的信号：LogicSignal ls 连接信号 (LogicSignal 表由后续任务建立)
		/// </summary>
		private const string LogicSignalSql = "select ls.LogicSignalID,ls.LogicEquipID," + DataFields + " from LogicSignal ls inner join [Signal] s on s.EquipmentId=ls.EquipmentId and s.Id=ls.SignalId" + DataJoin + " where ls.LogicEquipID=@LogicEquipID";
		public Signal()
		{}
		#region  BasicMethod
		public bool Exists(string Id, string EquipmentId)
		{
			// True when a row with this Id and EquipmentId exists. This pair is how the Id-based
			// methods find a signal.
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select count(1) from [Signal]");
			strSql.Append(" where Id=@Id and EquipmentId=@EquipmentId ");
			SqlParameter[] parameters = {
				new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = Id },
				new SqlParameter("@EquipmentId", SqlDbType.NVarChar, 50) { Value = EquipmentId }
			};
			return DbHelperSQL.Exists(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 增加一条数据，返回新的No
		/// </summary>
		public int Add(LanveNo.Model.Signal model)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append(InsertSql);
			// The identity is read in the same batch as the insert, so it is the No of the row
			// just created.
			strSql.Append(";select @@IDENTITY");
			object obj = DbHelperSQL.GetSingle(strSql.ToString(), Parameters(model));
			// A null result, meaning nothing came back, is reported as 0.
			return obj == null ? 0 : Convert.ToInt32(obj);
		}
		/// <summary>
		/// 增加一条数据，保留model.No(大于0时)，否则同Add；返回No
		/// </summary>
		public int AddEx(LanveNo.Model.Signal model)
		{
			// A No of 0 or less means no number was chosen, so the database assigns one through
			// Add.
			if (model.No <= 0)
				return Add(model);
			StringBuilder strSql = new StringBuilder();
			strSql.Append("insert into [Signal](No,Id,EquipmentId,Name,ValueType,Value,InitialValue,MaxLimit,MinLimit,ValueTime,EnableHistory,HistoryNormalPeriod,HistoryNormalThreshold,AlarmDelay,Readable,Writeable,ReadProgram,Enable,Virtual,Sensitivity,Unit,State0,State1,ChannelNo,ControlCommand,EnableAlarm,MinValue,MinAlarmLevel,MinAlarmContent,MinReleaseContent,MinValue2,MinAlarmLevel2,MinAlarmContent2,MinReleaseContent2,[MaxValue],MaxAlarmLevel,MaxAlarmContent,MaxReleaseContent,MaxValue2,MaxAlarmLevel2,MaxAlarmContent2,MaxReleaseContent2,ChangeFactor,Remark,GroupUpPeriod,SendType) values (@No,@Id,@EquipmentId,@Name,@ValueType,@Value,@InitialValue,@MaxLimit,@MinLimit,@ValueTime,@EnableHistory,@HistoryNormalPeriod,@HistoryNormalThreshold,@AlarmDelay,@Readable,@Writeable,@ReadProgram,@Enable,@Virtual,@Sensitivity,@Unit,@State0,@State1,@ChannelNo,@ControlCommand,@EnableAlarm,@MinValue,@MinAlarmLevel,@MinAlarmContent,@MinReleaseContent,@MinValue2,@MinAlarmLevel2,@MinAlarmContent2,@MinReleaseContent2,@MaxValue,@MaxAlarmLevel,@MaxAlarmContent,@MaxReleaseContent,@MaxValue2,@MaxAlarmLevel2,@MaxAlarmContent2,@MaxReleaseContent2,@ChangeFactor,@Remark,@GroupUpPeriod,@SendType)");
			// SQL Server needs IDENTITY_INSERT to write the identity column; MariaDB takes the value as it is
			if (DbHelperSQL.providerName == "System.Data.SqlClient")
				strSql.Insert(0, "SET IDENTITY_INSERT [Signal] ON;").Append(";SET IDENTITY_INSERT [Signal] OFF");
			// On success the caller's own No is returned; for example, inserting with No=42
			// returns 42. Otherwise the result is 0.
			int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), Parameters(model));
			return rows > 0 ? model.No : 0;
		}
		/// <summary>
		/// 更新一条数据(按No)
		/// </summary>
		public bool Update(LanveNo.Model.Signal model)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("update [Signal] set ");
			strSql.Append("Id=@Id,EquipmentId=@EquipmentId,Name=@Name,ValueType=@ValueType,Value=@Value,InitialValue=@InitialValue,MaxLimit=@MaxLimit,MinLimit=@MinLimit,ValueTime=@ValueTime,EnableHistory=@EnableHistory,HistoryNormalPeriod=@HistoryNormalPeriod,HistoryNormalThreshold=@HistoryNormalThreshold,AlarmDelay=@AlarmDelay,Readable=@Readable,Writeable=@Writeable,ReadProgram=@ReadProgram,Enable=@Enable,Virtual=@Virtual,Sensitivity=@Sensitivity,Unit=@Unit,State0=@State0,State1=@State1,ChannelNo=@ChannelNo,ControlCommand=@ControlCommand,EnableAlarm=@EnableAlarm,MinValue=@MinValue,MinAlarmLevel=@MinAlarmLevel,MinAlarmContent=@MinAlarmContent,MinReleaseContent=@MinReleaseContent,MinValue2=@MinValue2,MinAlarmLevel2=@MinAlarmLevel2,MinAlarmContent2=@MinAlarmContent2,MinReleaseContent2=@MinReleaseContent2,[MaxValue]=@MaxValue,MaxAlarmLevel=@MaxAlarmLevel,MaxAlarmContent=@MaxAlarmContent,MaxReleaseContent=@MaxReleaseContent,MaxValue2=@MaxValue2,MaxAlarmLevel2=@MaxAlarmLevel2,MaxAlarmContent2=@MaxAlarmContent2,MaxReleaseContent2=@MaxReleaseContent2,ChangeFactor=@ChangeFactor,Remark=@Remark,GroupUpPeriod=@GroupUpPeriod,SendType=@SendType");
			strSql.Append(" where No=@No ");
			// The row is matched on No, so Id and EquipmentId themselves can be changed by an
			// update.
			int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), Parameters(model));
			return rows > 0;
		}
		public bool Delete(int No)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("delete from [Signal] ");
			strSql.Append(" where No=@No ");
			SqlParameter[] parameters = {
				new SqlParameter("@No", SqlDbType.Int, 4) { Value = No }
			};
			// True when a row with that No was removed.
			return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters) > 0;
		}
		public bool Delete(string Id, string EquipmentId)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("delete from [Signal] ");
			strSql.Append(" where Id=@Id and EquipmentId=@EquipmentId ");
			SqlParameter[] parameters = {
				new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = Id },
				new SqlParameter("@EquipmentId", SqlDbType.NVarChar, 50) { Value = EquipmentId }
			};
			// Removes every row with this pair and returns true if at least one was removed.
			return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters) > 0;
		}
		public bool DeleteList(string Nolist)
		{
			StringBuilder strSql = new StringBuilder();
			SqlParameter[] ps;
			strSql.Append("delete from [Signal] ");
			// TableQuery.In supplies both the where fragment and its parameters in ps, so they
			// always come from the same call.
			strSql.Append(" where " + TableQuery.In("No", Nolist, out ps) + "  ");
			return DbHelperSQL.ExecuteSql(strSql.ToString(), ps) > 0;
		}
		public LanveNo.Model.Signal GetModel(int No)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select " + Fields + " from [Signal] ");
			strSql.Append(" where No=@No ");
			SqlParameter[] parameters = {
				new SqlParameter("@No", SqlDbType.Int, 4) { Value = No }
			};
			DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
			// Returns null when no row has this No.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		public LanveNo.Model.Signal DataRowToModel(DataRow row)
		{
			LanveNo.Model.Signal model = new LanveNo.Model.Signal();
			if (row != null)
			{
				// The empty-string test catches NULL, which reads as DBNull, so numeric fields
				// keep their defaults. Non-empty text must parse, or Parse throws.
				if (row["No"] != null && row["No"].ToString() != "")
					model.No = int.Parse(row["No"].ToString());
				// Text columns are copied even when NULL, because DBNull.ToString gives "". A NULL
				// Id becomes an empty string.
				if (row["Id"] != null)
					model.Id = row["Id"].ToString();
				if (row["EquipmentId"] != null)
					model.EquipmentId = row["EquipmentId"].ToString();
				if (row["Name"] != null)
					model.Name = row["Name"].ToString();
				if (row["ValueType"] != null && row["ValueType"].ToString() != "")
					model.ValueType = int.Parse(row["ValueType"].ToString());
				if (row["Value"] != null)
					model.Value = row["Value"].ToString();
				if (row["InitialValue"] != null)
					model.InitialValue = row["InitialValue"].ToString();
				if (row["MaxLimit"] != null && row["MaxLimit"].ToString() != "")
					model.MaxLimit = decimal.Parse(row["MaxLimit"].ToString());
				if (row["MinLimit"] != null && row["MinLimit"].ToString() != "")
					model.MinLimit = decimal.Parse(row["MinLimit"].ToString());
				if (row["ValueTime"] != null && row["ValueTime"].ToString() != "")
					model.ValueTime = DateTime.Parse(row["ValueTime"].ToString());
				if (row["EnableHistory"] != null && row["EnableHistory"].ToString() != "")
					model.EnableHistory = row["EnableHistory"].ToString() == "1" || row["EnableHistory"].ToString().ToLower() == "true";
				if (row["HistoryNormalPeriod"] != null && row["HistoryNormalPeriod"].ToString() != "")
					model.HistoryNormalPeriod = int.Parse(row["HistoryNormalPeriod"].ToString());
				if (row["HistoryNormalThreshold"] != null && row["HistoryNormalThreshold"].ToString() != "")
					model.HistoryNormalThreshold = decimal.Parse(row["HistoryNormalThreshold"].ToString());
				if (row["AlarmDelay"] != null && row["AlarmDelay"].ToString() != "")
					model.AlarmDelay = int.Parse(row["AlarmDelay"].ToString());
				if (row["Readable"] != null && row["Readable"].ToString() != "")
					model.Readable = row["Readable"].ToString() == "1" || row["Readable"].ToString().ToLower() == "true";
				if (row["Writeable"] != null && row["Writeable"].ToString() != "")
					model.Writeable = row["Writeable"].ToString() == "1" || row["Writeable"].ToString().ToLower() == "true";
				if (row["ReadProgram"] != null)
					model.ReadProgram = row["ReadProgram"].ToString();
				if (row["Enable"] != null && row["Enable"].ToString() != "")
					model.Enable = row["Enable"].ToString() == "1" || row["Enable"].ToString().ToLower() == "true";
				if (row["Virtual"] != null && row["Virtual"].ToString() != "")
					model.Virtual = row["Virtual"].ToString() == "1" || row["Virtual"].ToString().ToLower() == "true";
				if (row["Sensitivity"] != null && row["Sensitivity"].ToString() != "")
					model.Sensitivity = decimal.Parse(row["Sensitivity"].ToString());
				if (row["Unit"] != null)
					model.Unit = row["Unit"].ToString();
				if (row["State0"] != null)
					model.State0 = row["State0"].ToString();
				if (row["State1"] != null)
					model.State1 = row["State1"].ToString();
				if (row["ChannelNo"] != null)
					model.ChannelNo = row["ChannelNo"].ToString();
				if (row["ControlCommand"] != null)
					model.ControlCommand = row["ControlCommand"].ToString();
				if (row["EnableAlarm"] != null && row["EnableAlarm"].ToString() != "")
					model.EnableAlarm = row["EnableAlarm"].ToString() == "1" || row["EnableAlarm"].ToString().ToLower() == "true";
				if (row["MinValue"] != null && row["MinValue"].ToString() != "")
					model.MinValue = decimal.Parse(row["MinValue"].ToString());
				if (row["MinAlarmLevel"] != null && row["MinAlarmLevel"].ToString() != "")
					model.MinAlarmLevel = int.Parse(row["MinAlarmLevel"].ToString());
				if (row["MinAlarmContent"] != null)
					model.MinAlarmContent = row["MinAlarmContent"].ToString();
				if (row["MinReleaseContent"] != null)
					model.MinReleaseContent = row["MinReleaseContent"].ToString();
				if (row["MinValue2"] != null && row["MinValue2"].ToString() != "")
					model.MinValue2 = decimal.Parse(row["MinValue2"].ToString());
				if (row["MinAlarmLevel2"] != null && row["MinAlarmLevel2"].ToString() != "")
					model.MinAlarmLevel2 = int.Parse(row["MinAlarmLevel2"].ToString());
				if (row["MinAlarmContent2"] != null)
					model.MinAlarmContent2 = row["MinAlarmContent2"].ToString();
				if (row["MinReleaseContent2"] != null)
					model.MinReleaseContent2 = row["MinReleaseContent2"].ToString();
				if (row["MaxValue"] != null && row["MaxValue"].ToString() != "")
					model.MaxValue = decimal.Parse(row["MaxValue"].ToString());
				if (row["MaxAlarmLevel"] != null && row["MaxAlarmLevel"].ToString() != "")
					model.MaxAlarmLevel = int.Parse(row["MaxAlarmLevel"].ToString());
				if (row["MaxAlarmContent"] != null)
					model.MaxAlarmContent = row["MaxAlarmContent"].ToString();
				if (row["MaxReleaseContent"] != null)
					model.MaxReleaseContent = row["MaxReleaseContent"].ToString();
				if (row["MaxValue2"] != null && row["MaxValue2"].ToString() != "")
					model.MaxValue2 = decimal.Parse(row["MaxValue2"].ToString());
				if (row["MaxAlarmLevel2"] != null && row["MaxAlarmLevel2"].ToString() != "")
					model.MaxAlarmLevel2 = int.Parse(row["MaxAlarmLevel2"].ToString());
				if (row["MaxAlarmContent2"] != null)
					model.MaxAlarmContent2 = row["MaxAlarmContent2"].ToString();
				if (row["MaxReleaseContent2"] != null)
					model.MaxReleaseContent2 = row["MaxReleaseContent2"].ToString();
				if (row["ChangeFactor"] != null && row["ChangeFactor"].ToString() != "")
					model.ChangeFactor = decimal.Parse(row["ChangeFactor"].ToString());
				if (row["Remark"] != null)
					model.Remark = row["Remark"].ToString();
				if (row["GroupUpPeriod"] != null && row["GroupUpPeriod"].ToString() != "")
					model.GroupUpPeriod = int.Parse(row["GroupUpPeriod"].ToString());
				if (row["SendType"] != null)
					model.SendType = row["SendType"].ToString();
			}
			return model;
		}
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select " + Fields);
			strSql.Append(" FROM [Signal] ");
			if (strWhere.Trim() != "")
				strSql.Append(" where " + strWhere);
			return DbHelperSQL.Query(strSql.ToString());
		}
		/// <summary>
		/// 获得前几行数据 (Top&lt;=0: 全部)
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			// A blank order falls back to No, so ROW_NUMBER and the plain order by always have a
			// column.
			if (string.IsNullOrWhiteSpace(filedOrder))
				filedOrder = "No";
			StringBuilder strSql = new StringBuilder();
			// ROW_NUMBER numbers the filtered rows in filedOrder, and the outer query keeps RowNo
			// <= @Top; for example, Top=5 returns rows 1 to 5.
			if (Top > 0)
			{
				// The outer select lists Fields rather than *, so the helper RowNo column is not
				// returned.
				strSql.Append("select " + Fields + " from (");
				strSql.Append("select ROW_NUMBER() OVER (order by " + filedOrder + ") AS RowNo, T.* from [Signal] T ");
				if (strWhere.Trim() != "")
					strSql.Append(" where " + strWhere);
				strSql.Append(") TT where TT.RowNo <= @Top order by TT.RowNo");
			}
			else
			{
				strSql.Append("select " + Fields + " FROM [Signal] ");
				if (strWhere.Trim() != "")
					strSql.Append(" where " + strWhere);
				strSql.Append(" order by " + filedOrder);
			}
			// @Top is bound in both branches, but only the ranked query refers to it.
			return DbHelperSQL.Query(strSql.ToString(), new SqlParameter("@Top", SqlDbType.Int, 4) { Value = Top });
		}
		public int GetRecordCount(string strWhere)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select count(1) FROM [Signal] ");
			if (strWhere.Trim() != "")
				strSql.Append(" where " + strWhere);
			// A null result is reported as 0.
			object obj = DbHelperSQL.GetSingle(strSql.ToString());
			return obj == null ? 0 : Convert.ToInt32(obj);
		}
		/// <summary>
		/// 分页获取数据列表 (startIndex、endIndex 从1起，含两端)
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("SELECT * FROM ( ");
			strSql.Append(" SELECT ROW_NUMBER() OVER (");
			// A non-blank orderby gets a "T." prefix, so it must start with a Signal column; for
			// example, "Name desc" becomes "order by T.Name desc". It must not be null, since Trim
			// is called on it.
			if (!string.IsNullOrEmpty(orderby.Trim()))
				strSql.Append("order by T." + orderby);
			else
				strSql.Append("order by T.No desc");
			strSql.Append(")AS Row, T.*  from [Signal] T ");
			if (!string.IsNullOrEmpty(strWhere.Trim()))
				strSql.Append(" WHERE " + strWhere);
			strSql.Append(" ) TT");
			// Between includes both ends; for example, startIndex=11 and endIndex=20 return rows
			// 11 to 20, the second page of ten.
			strSql.Append(" WHERE TT.Row between @Start and @End");
			return DbHelperSQL.Query(strSql.ToString(), new SqlParameter("@Start", SqlDbType.Int, 4) { Value = startIndex }, new SqlParameter("@End", SqlDbType.Int, 4) { Value = endIndex });
		}
		#endregion  BasicMethod
		#region  ExtensionMethod
		/// <summary>
		/// 清空数据表
		/// </summary>
		public void Delete()
		{
			// Only the table name is passed, and DbHelperSQL.Delete decides the statement that
			// runs.
			DbHelperSQL.Delete("Signal");
		}
		/// <summary>
		/// 根据同步标识删除数据 (列 SyncGUID)
		/// </summary>
		public void Delete(Guid SyncGUID)
		{
			SqlParameter[] parameters = {
				new SqlParameter("@SyncGUID", SqlDbType.UniqueIdentifier, 16) { Value = SyncGUID }
			};
			// All rows carrying this SyncGUID are removed, and the affected count is not returned.
			DbHelperSQL.ExecuteSql("delete from [Signal] where SyncGUID=@SyncGUID", parameters);
		}
		public LanveNo.Model.Signal GetModel(string equipmentId, string signalId)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select " + Fields + " from [Signal] ");
			// If the pair occurs more than once, ordering by No makes the row with the lowest No
			// the one returned.
			strSql.Append(" where EquipmentId=@EquipmentId and Id=@Id order by No");
			SqlParameter[] parameters = {
				new SqlParameter("@EquipmentId", SqlDbType.NVarChar, 50) { Value = equipmentId },
				new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = signalId }
			};
			DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		public DataSet GetListByEquipment(string equipmentId)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select " + Fields + " from [Signal] ");
			strSql.Append(" where EquipmentId=@EquipmentId order by No");
			SqlParameter[] parameters = {
				new SqlParameter("@EquipmentId", SqlDbType.NVarChar, 50) { Value = equipmentId }
			};
			return DbHelperSQL.Query(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 通信资源下(其设备的)信号个数
		/// </summary>
		public int GetCountByCommResource(string commResourceId)
		{
			StringBuilder strSql = new StringBuilder();
			// The inner join counts only signals whose equipment row exists and belongs to this
			// resource.
			strSql.Append("select count(1) from [Signal] s inner join Equipment e on e.Id=s.EquipmentId ");
			strSql.Append(" where e.CommResourceId=@CommResourceId ");
			SqlParameter[] parameters = {
				new SqlParameter("@CommResourceId", SqlDbType.NVarChar, 50) { Value = commResourceId }
			};
			object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
			return obj == null ? 0 : Convert.ToInt32(obj);
		}
		public int GetCountByEquipment(string equipmentId)
		{
			SqlParameter[] parameters = {
				new SqlParameter("@EquipmentId", SqlDbType.NVarChar, 50) { Value = equipmentId }
			};
			object obj = DbHelperSQL.GetSingle("select count(1) from [Signal] where EquipmentId=@EquipmentId", parameters);
			return obj == null ? 0 : Convert.ToInt32(obj);
		}
		/// <summary>
		/// 全部信号(带设备名、通信资源名)
		/// </summary>
		public DataSet GetSignalAll()
		{
			// Signals are sorted by No, and DataJoin adds the equipment and resource names.
			return DbHelperSQL.Query("select " + DataFields + " from [Signal] s" + DataJoin + " order by s.No");
		}
		/// <summary>
		/// 同 GetSignalDatEx
		/// </summary>
		public DataSet GetSignalData(string EquipmentID, string SignalID)
		{
			// This method only passes its arguments on unchanged.
			return GetSignalDatEx(EquipmentID, SignalID);
		}
		/// <summary>
		/// 同 GetLogicSignalData，逻辑设备ID为文本 (需 LogicSignal 表)
		/// </summary>
		public DataSet GetSignalDataByLogicEquipID(string LogicEquipID)
		{
			SqlParameter[] parameters = {
				new SqlParameter("@LogicEquipID", SqlDbType.NVarChar, 50) { Value = LogicEquipID }
			};
			// The text ID is bound as nvarchar; GetLogicSignalData runs the same query with a
			// uniqueidentifier parameter.
			return DbHelperSQL.Query(LogicSignalSql + " order by s.No", parameters);
		}
		public DataSet GetSignalDataByNo(string No)
		{
			// The text No is given to an Int parameter, so it must hold an integer when the
			// command runs.
			SqlParameter[] parameters = {
				new SqlParameter("@No", SqlDbType.Int, 4) { Value = No }
			};
			return DbHelperSQL.Query("select " + DataFields + " from [Signal] s" + DataJoin + " where s.No=@No", parameters);
		}
		/// <summary>
		/// 按设备名、信号名模糊查询(空条件不限制)
		/// </summary>
		public DataSet SearchSignalData(string EquipmentName, string SignalName)
		{
			StringBuilder strSql = new StringBuilder();
			// "1=1" lets each optional condition below begin with "and".
			strSql.Append("select " + DataFields + " from [Signal] s" + DataJoin + " where 1=1");
			if (!string.IsNullOrEmpty(EquipmentName))
				strSql.Append(" and e.Name like @EquipmentName");
			if (!string.IsNullOrEmpty(SignalName))
				strSql.Append(" and s.Name like @SignalName");
			strSql.Append(" order by e.Name,s.Name");
			// Both parameters are always bound, and each value is wrapped in % for a contains
			// match; for example, "Pump" becomes "%Pump%".
			SqlParameter[] parameters = {
				new SqlParameter("@EquipmentName", SqlDbType.NVarChar, 100) { Value = "%" + EquipmentName + "%" },
				new SqlParameter("@SignalName", SqlDbType.NVarChar, 100) { Value = "%" + SignalName + "%" }
			};
			return DbHelperSQL.Query(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 按设备ID、信号ID取信号(带设备名 EquipmentName、信号名 SignalName)
		/// </summary>
		public DataSet GetSignalDatEx(string EquipmentId, string SignalId)
		{
			SqlParameter[] parameters = {
				new SqlParameter("@EquipmentId", SqlDbType.NVarChar, 50) { Value = EquipmentId },
				new SqlParameter("@SignalId", SqlDbType.NVarChar, 50) { Value = SignalId }
			};
			// The result has one row per matching signal, with the join names from DataFields.
			return DbHelperSQL.Query("select " + DataFields + " from [Signal] s" + DataJoin + " where s.EquipmentId=@EquipmentId and s.Id=@SignalId", parameters);
		}
		/// <summary>
		/// 按设备名、信号名(完全相同)取信号
		/// </summary>
		public DataSet SignalDataByName(string EquipmentName, string SignalName)
		{
			SqlParameter[] parameters = {
				new SqlParameter("@EquipmentName", SqlDbType.NVarChar, 100) { Value = EquipmentName },
				new SqlParameter("@SignalName", SqlDbType.NVarChar, 100) { Value = SignalName }
			};
			// Names must match exactly. Several rows can come back when names repeat, ordered by
			// No.
			return DbHelperSQL.Query("select " + DataFields + " from [Signal] s" + DataJoin + " where e.Name=@EquipmentName and s.Name=@SignalName order by s.No", parameters);
		}
		/// <summary>
		/// 写信号的当前值(列 Value)
		/// </summary>
		public void UpdateLastValue(string EquipmentId, string SignalId, string LastValue)
		{
			SqlParameter[] parameters = {
				new SqlParameter("@Value", SqlDbType.NVarChar, 200) { Value = LastValue },
				new SqlParameter("@EquipmentId", SqlDbType.NVarChar, 50) { Value = EquipmentId },
				new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = SignalId }
			};
			// Every row with this pair gets the new value, and the affected count is not checked.
			DbHelperSQL.ExecuteSql("update [Signal] set Value=@Value where EquipmentId=@EquipmentId and Id=@Id", parameters);
		}
		/// <summary>
		/// 写信号当前值的时间(列 ValueTime)
		/// </summary>
		public void UpdateLastValueTime(string EquipmentId, string SignalId, DateTime LastValueTime)
		{
			SqlParameter[] parameters = {
				new SqlParameter("@ValueTime", SqlDbType.DateTime) { Value = LastValueTime },
				new SqlParameter("@EquipmentId", SqlDbType.NVarChar, 50) { Value = EquipmentId },
				new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = SignalId }
			};
			// Only ValueTime changes; Value is left as it is.
			DbHelperSQL.ExecuteSql("update [Signal] set ValueTime=@ValueTime where EquipmentId=@EquipmentId and Id=@Id", parameters);
		}
		/// <summary>
		/// 返回写 Value、ValueTime 的一条 update 语句(以;结尾，可拼接多条)，由 UpdateLastValueAndLastValueTime 执行。
		/// 因为要返回文本，这里是唯一不用参数的地方：值作为引号内文字量写入，' 双写转义(MariaDB 另将 \ 双写)。
		/// </summary>
		public string GetUpdateLastValueAndLastValueTimeSQL(string EquipmentId, string SignalId, string LastValue, DateTime? LastValueTime)
		{
			StringBuilder strSql = new StringBuilder();
			// Text passes through SqlText; for example, O'Brien becomes N'O''Brien', and null
			// becomes NULL.
			strSql.Append("update [Signal] set Value=" + SqlText(LastValue));
			// The time uses a fixed yyyy-MM-ddTHH:mm:ss.fff pattern with the invariant culture, so
			// the literal does not depend on the client culture. A missing time writes NULL.
			strSql.Append(",ValueTime=" + (LastValueTime.HasValue ? "'" + LastValueTime.Value.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'" : "NULL"));
			// The trailing semicolon lets callers join many statements into one string for a
			// single ExecuteSql call.
			strSql.Append(" where EquipmentId=" + SqlText(EquipmentId) + " and Id=" + SqlText(SignalId) + ";");
			return strSql.ToString();
		}
		public void UpdateLastValueAndLastValueTime(string strsql)
		{
			// Blank or null text is skipped, so no empty batch is sent.
			if (!string.IsNullOrWhiteSpace(strsql))
				DbHelperSQL.ExecuteSql(strsql);
		}
		/// <summary>
		/// 信号树用的基本信息：No, Id, EquipmentId, Name, ValueType, Enable, EquipmentName, CommResourceId
		/// </summary>
		public DataSet GetSignalBasicInfo()
		{
			// The left join keeps signals whose equipment is missing, with EquipmentName and
			// CommResourceId NULL.
			return DbHelperSQL.Query("select s.No,s.Id,s.EquipmentId,s.Name,s.ValueType,s.Enable,e.Name AS EquipmentName,e.CommResourceId from [Signal] s left join Equipment e on e.Id=s.EquipmentId order by s.No");
		}
		/// <summary>
		/// 逻辑设备关联的信号 (需 LogicSignal 表)
		/// </summary>
		public DataSet GetLogicSignalData(Guid LogicEquipID)
		{
			SqlParameter[] parameters = {
				new SqlParameter("@LogicEquipID", SqlDbType.UniqueIdentifier, 16) { Value = LogicEquipID }
			};
			// The key is bound as a uniqueidentifier and rows are sorted by No.
			return DbHelperSQL.Query(LogicSignalSql + " order by s.No", parameters);
		}
		/// <summary>
		/// 逻辑设备关联的可写(可控制)信号 (需 LogicSignal 表)
		/// </summary>
		public DataSet GetLogicSignalDataForTurnON(Guid LogicEquipID)
		{
			SqlParameter[] parameters = {
				new SqlParameter("@LogicEquipID", SqlDbType.UniqueIdentifier, 16) { Value = LogicEquipID }
			};
			// The Writeable filter is added after the where clause already in LogicSignalSql.
			return DbHelperSQL.Query(LogicSignalSql + " and s.Writeable=1 order by s.No", parameters);
		}
		/// <summary>
		/// 逻辑设备中某信号的关联记录 (需 LogicSignal 表)
		/// </summary>
		public LanveNo.Model.LogicSignal getLogicSignalModel(string LogicEquipId, string SignalId)
		{
			SqlParameter[] parameters = {
				new SqlParameter("@LogicEquipID", SqlDbType.NVarChar, 50) { Value = LogicEquipId },
				new SqlParameter("@SignalId", SqlDbType.NVarChar, 50) { Value = SignalId }
			};
			// Only the first matching link row is read, and its columns are copied as text.
			DataSet ds = DbHelperSQL.Query("select EquipmentId,CommResourceId,SignalId from LogicSignal where LogicEquipID=@LogicEquipID and SignalId=@SignalId", parameters);
			// Returns null when the logic equipment has no link to this signal ID.
			if (ds.Tables[0].Rows.Count == 0)
				return null;
			DataRow row = ds.Tables[0].Rows[0];
			LanveNo.Model.LogicSignal model = new LanveNo.Model.LogicSignal();
			if (row["EquipmentId"] != null)
				model.EquipmentId = row["EquipmentId"].ToString();
			if (row["CommResourceId"] != null)
				model.CommResourceId = row["CommResourceId"].ToString();
			if (row["SignalId"] != null)
				model.SignalId = row["SignalId"].ToString();
			return model;
		}
		/// <summary>
		/// 逻辑设备中按信号名取信号ID，没有时返回 null (需 LogicSignal 表)
		/// </summary>
		public string GetSignalID(LanveNo.Model.SignalSearch info)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select s.Id from [Signal] s inner join LogicSignal ls on ls.EquipmentId=s.EquipmentId and ls.SignalId=s.Id ");
			strSql.Append(" where ls.LogicEquipID=@LogicEquipID and s.Name=@SignalName order by s.No");
			SqlParameter[] parameters = {
				new SqlParameter("@LogicEquipID", SqlDbType.NVarChar, 50) { Value = info.LogicEquipmentId },
				new SqlParameter("@SignalName", SqlDbType.NVarChar, 100) { Value = info.SignalName }
			};
			// The order by No decides which Id comes back when several signals share the name. A
			// null result gives null.
			object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
			return obj == null ? null : obj.ToString();
		}
		/// <summary>
		/// 逻辑信号ID对应的信号 (需 LogicSignal 表)
		/// </summary>
		public LanveNo.Model.Signal GetModelByLogicSignalID(int LogicSignalID)
		{
			StringBuilder strSql = new StringBuilder();
			// The exists test picks signals with a matching LogicSignal row without adding its
			// columns. The unqualified Fields names resolve to s, the only table in the outer
			// from.
			strSql.Append("select " + Fields + " from [Signal] s where exists (select 1 from LogicSignal ls");
			strSql.Append(" where ls.LogicSignalID=@LogicSignalID and ls.EquipmentId=s.EquipmentId and ls.SignalId=s.Id)");
			SqlParameter[] parameters = {
				new SqlParameter("@LogicSignalID", SqlDbType.Int, 4) { Value = LogicSignalID }
			};
			DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
			// Returns null when no signal matches the link.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 信号配置导出：通信资源名、设备名加信号全部列
		/// </summary>
		public DataSet GetSignalConfig()
		{
			// The rows are sorted by resource name, then equipment name, then No, so signals of
			// one resource and equipment sit together.
			return DbHelperSQL.Query("select c.Name AS CommResourceName,e.Name AS EquipmentName,s.No,s.Id,s.EquipmentId,s.Name,s.ValueType,s.Value,s.InitialValue,s.MaxLimit,s.MinLimit,s.ValueTime,s.EnableHistory,s.HistoryNormalPeriod,s.HistoryNormalThreshold,s.AlarmDelay,s.Readable,s.Writeable,s.ReadProgram,s.Enable,s.Virtual,s.Sensitivity,s.Unit,s.State0,s.State1,s.ChannelNo,s.ControlCommand,s.EnableAlarm,s.MinValue,s.MinAlarmLevel,s.MinAlarmContent,s.MinReleaseContent,s.MinValue2,s.MinAlarmLevel2,s.MinAlarmContent2,s.MinReleaseContent2,s.[MaxValue],s.MaxAlarmLevel,s.MaxAlarmContent,s.MaxReleaseContent,s.MaxValue2,s.MaxAlarmLevel2,s.MaxAlarmContent2,s.MaxReleaseContent2,s.ChangeFactor,s.Remark,s.GroupUpPeriod,s.SendType from [Signal] s" + DataJoin + " order by c.Name,e.Name,s.No");
		}
		#endregion  ExtensionMethod
		private static SqlParameter[] Parameters(LanveNo.Model.Signal model)
		{
			// Every statement gets the full set, with @No last; InsertSql does not refer to @No.
			// Size -1 on ReadProgram and ControlCommand means nvarchar(max).
			return new SqlParameter[] {
				new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = model.Id },
				new SqlParameter("@EquipmentId", SqlDbType.NVarChar, 50) { Value = model.EquipmentId },
				new SqlParameter("@Name", SqlDbType.NVarChar, 100) { Value = model.Name },
				new SqlParameter("@ValueType", SqlDbType.Int, 4) { Value = model.ValueType },
				new SqlParameter("@Value", SqlDbType.NVarChar, 200) { Value = model.Value },
				new SqlParameter("@InitialValue", SqlDbType.NVarChar, 200) { Value = model.InitialValue },
				new SqlParameter("@MaxLimit", SqlDbType.Decimal, 9) { Value = model.MaxLimit },
				new SqlParameter("@MinLimit", SqlDbType.Decimal, 9) { Value = model.MinLimit },
				new SqlParameter("@ValueTime", SqlDbType.DateTime, 8) { Value = model.ValueTime },
				new SqlParameter("@EnableHistory", SqlDbType.Bit, 1) { Value = model.EnableHistory },
				new SqlParameter("@HistoryNormalPeriod", SqlDbType.Int, 4) { Value = model.HistoryNormalPeriod },
				new SqlParameter("@HistoryNormalThreshold", SqlDbType.Decimal, 9) { Value = model.HistoryNormalThreshold },
				new SqlParameter("@AlarmDelay", SqlDbType.Int, 4) { Value = model.AlarmDelay },
				new SqlParameter("@Readable", SqlDbType.Bit, 1) { Value = model.Readable },
				new SqlParameter("@Writeable", SqlDbType.Bit, 1) { Value = model.Writeable },
				new SqlParameter("@ReadProgram", SqlDbType.NVarChar, -1) { Value = model.ReadProgram },
				new SqlParameter("@Enable", SqlDbType.Bit, 1) { Value = model.Enable },
				new SqlParameter("@Virtual", SqlDbType.Bit, 1) { Value = model.Virtual },
				new SqlParameter("@Sensitivity", SqlDbType.Decimal, 9) { Value = model.Sensitivity },
				new SqlParameter("@Unit", SqlDbType.NVarChar, 50) { Value = model.Unit },
				new SqlParameter("@State0", SqlDbType.NVarChar, 50) { Value = model.State0 },
				new SqlParameter("@State1", SqlDbType.NVarChar, 50) { Value = model.State1 },
				new SqlParameter("@ChannelNo", SqlDbType.NVarChar, 200) { Value = model.ChannelNo },
				new SqlParameter("@ControlCommand", SqlDbType.NVarChar, -1) { Value = model.ControlCommand },
				new SqlParameter("@EnableAlarm", SqlDbType.Bit, 1) { Value = model.EnableAlarm },
				new SqlParameter("@MinValue", SqlDbType.Decimal, 9) { Value = model.MinValue },
				new SqlParameter("@MinAlarmLevel", SqlDbType.Int, 4) { Value = model.MinAlarmLevel },
				new SqlParameter("@MinAlarmContent", SqlDbType.NVarChar, 200) { Value = model.MinAlarmContent },
				new SqlParameter("@MinReleaseContent", SqlDbType.NVarChar, 200) { Value = model.MinReleaseContent },
				new SqlParameter("@MinValue2", SqlDbType.Decimal, 9) { Value = model.MinValue2 },
				new SqlParameter("@MinAlarmLevel2", SqlDbType.Int, 4) { Value = model.MinAlarmLevel2 },
				new SqlParameter("@MinAlarmContent2", SqlDbType.NVarChar, 200) { Value = model.MinAlarmContent2 },
				new SqlParameter("@MinReleaseContent2", SqlDbType.NVarChar, 200) { Value = model.MinReleaseContent2 },
				new SqlParameter("@MaxValue", SqlDbType.Decimal, 9) { Value = model.MaxValue },
				new SqlParameter("@MaxAlarmLevel", SqlDbType.Int, 4) { Value = model.MaxAlarmLevel },
				new SqlParameter("@MaxAlarmContent", SqlDbType.NVarChar, 200) { Value = model.MaxAlarmContent },
				new SqlParameter("@MaxReleaseContent", SqlDbType.NVarChar, 200) { Value = model.MaxReleaseContent },
				new SqlParameter("@MaxValue2", SqlDbType.Decimal, 9) { Value = model.MaxValue2 },
				new SqlParameter("@MaxAlarmLevel2", SqlDbType.Int, 4) { Value = model.MaxAlarmLevel2 },
				new SqlParameter("@MaxAlarmContent2", SqlDbType.NVarChar, 200) { Value = model.MaxAlarmContent2 },
				new SqlParameter("@MaxReleaseContent2", SqlDbType.NVarChar, 200) { Value = model.MaxReleaseContent2 },
				new SqlParameter("@ChangeFactor", SqlDbType.Decimal, 9) { Value = model.ChangeFactor },
				new SqlParameter("@Remark", SqlDbType.NVarChar, 500) { Value = model.Remark },
				new SqlParameter("@GroupUpPeriod", SqlDbType.Int, 4) { Value = model.GroupUpPeriod },
				new SqlParameter("@SendType", SqlDbType.NVarChar, 200) { Value = model.SendType },
				new SqlParameter("@No", SqlDbType.Int, 4) { Value = model.No }
			};
		}
		/// <summary>
		/// 文字量：null 为 NULL，否则 N'...'，' 双写；MariaDB 下 \ 也是转义符，一并双写
		/// </summary>
		private static string SqlText(string value)
		{
			// Null becomes the keyword NULL without quotes, so the column is set to NULL.
			if (value == null)
				return "NULL";
			// Doubling each single quote keeps it inside the literal; for example, it's becomes
			// it''s.
			string text = value.Replace("'", "''");
			// Any provider other than SqlClient also doubles backslashes; for example, C:\x
			// becomes C:\\x.
			if (DbHelperSQL.providerName != "System.Data.SqlClient")
				text = text.Replace("\\", "\\\\");
			// The N prefix makes the literal Unicode, matching the nvarchar columns.
			return "N'" + text + "'";
		}
	}
}
