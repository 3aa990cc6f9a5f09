/*
 * Stores maintenance schedules and the maintenance items chosen for each, which are kept in
 * MaintainProject under the schedule's ID, and turns schedule rows into work orders. Add, Update,
 * the import and SaveMaintenPlan share the Parameters array. The import and SaveMaintenPlan also
 * share the same upsert choice: update when a non-empty ScheduleID exists, add otherwise. Deletes
 * and SaveMaintenPlan treat a schedule and its MaintainProject rows as one unit. DataRowToModel
 * reads through Cell, so it accepts both full query rows and imported tables with columns missing.
 * Rows from GetMaintainSchedule feed CreateWordBySchedule.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
using LanveNo.Model;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:MaintainSchedule（保养计划，其保养项目在MaintainProject）
	/// </summary>
	public class MaintainSchedule
	{
		/// <summary>
		/// The order must match the values list in Add. DataRowToModel reads back the same names.
		/// </summary>
		private const string Fields = "ScheduleID,ScheduleName,ScheduleType,IsValid,LogicEquipID,MaintainTypeID,MaintainLevelID,BeginTime,EndTime,Content,MaintainUserIDs,CreateTime,CreateUserID,LastUpdateTime,LastUpdateUserID";
		public MaintainSchedule()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid ScheduleID)
		{
			return DbHelperSQL.Exists("select count(1) from [MaintainSchedule] where ScheduleID=@ScheduleID", Id(ScheduleID));
		}
		/// <summary>
		/// 增加一条数据（未给ScheduleID时生成一个，写回model）
		/// </summary>
		public bool Add(LanveNo.Model.MaintainSchedule model)
		{
			// An empty ID gets a new Guid, written back into the model so callers such as
			// SaveMaintenPlan use the stored ID afterwards.
			if (model.ScheduleID == Guid.Empty)
				model.ScheduleID = Guid.NewGuid();
			string strSql = "insert into [MaintainSchedule](" + Fields + ") values (@ScheduleID,@ScheduleName,@ScheduleType,@IsValid,@LogicEquipID,@MaintainTypeID,@MaintainLevelID,@BeginTime,@EndTime,@Content,@MaintainUserIDs,@CreateTime,@CreateUserID,@LastUpdateTime,@LastUpdateUserID)";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.MaintainSchedule model)
		{
			// CreateTime and CreateUserID are overwritten too, so the model must still carry the
			// original values or they will be replaced.
			string strSql = "update [MaintainSchedule] set ScheduleName=@ScheduleName,ScheduleType=@ScheduleType,IsValid=@IsValid,LogicEquipID=@LogicEquipID,MaintainTypeID=@MaintainTypeID,MaintainLevelID=@MaintainLevelID,BeginTime=@BeginTime,EndTime=@EndTime,Content=@Content,MaintainUserIDs=@MaintainUserIDs,CreateTime=@CreateTime,CreateUserID=@CreateUserID,LastUpdateTime=@LastUpdateTime,LastUpdateUserID=@LastUpdateUserID where ScheduleID=@ScheduleID";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据及其保养项目
		/// </summary>
		public bool Delete(Guid ScheduleID)
		{
			// Items are removed before the schedule. Only the schedule delete's count decides the
			// result.
			DbHelperSQL.ExecuteSql("delete from [MaintainProject] where ScheduleID=@ScheduleID", Id(ScheduleID));
			return DbHelperSQL.ExecuteSql("delete from [MaintainSchedule] where ScheduleID=@ScheduleID", Id(ScheduleID)) > 0;
		}
		/// <summary>
		/// 批量删除数据及其保养项目
		/// </summary>
		public bool DeleteList(string ScheduleIDlist)
		{
			SqlParameter[] ps;
			// TableQuery.In builds the IN condition and parameters that both deletes reuse, items
			// first.
			string where = TableQuery.In("ScheduleID", ScheduleIDlist, out ps);
			DbHelperSQL.ExecuteSql("delete from [MaintainProject] where " + where, ps);
			return DbHelperSQL.ExecuteSql("delete from [MaintainSchedule] where " + where, ps) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.MaintainSchedule GetModel(Guid ScheduleID)
		{
			DataSet ds = DbHelperSQL.Query("select " + Fields + " from [MaintainSchedule] where ScheduleID=@ScheduleID", Id(ScheduleID));
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select " + Fields + " from [MaintainSchedule] ";
			// strWhere is appended as given when not blank, and it must not be null because Trim
			// is called on it.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return TableQuery.Top("[MaintainSchedule]", Fields, Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("[MaintainSchedule]", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			// "ScheduleID desc" is the default order handed to TableQuery.Page together with the
			// caller's orderby.
			return TableQuery.Page("[MaintainSchedule]", "ScheduleID desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 按名称、内容（模糊匹配）和计划类型查询保养计划，新的在前
		/// </summary>
		public DataSet GetMaintainScheduleData(MaintainScheduleSearch info)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			// "where 1=1" lets each optional filter be appended as " and ...".
			string strSql = "select " + Fields + " from [MaintainSchedule] where 1=1";
			if (!string.IsNullOrEmpty(info.Schedulename))
			{
				strSql += " and ScheduleName like @ScheduleName";
				// Contains match on the name: for example, "pump" becomes "%pump%".
				parameters.Add(new SqlParameter("@ScheduleName", SqlDbType.NVarChar, 200) { Value = "%" + info.Schedulename + "%" });
			}
			// A null Scheduletype means any type is accepted.
			if (info.Scheduletype.HasValue)
			{
				strSql += " and ScheduleType=@ScheduleType";
				parameters.Add(new SqlParameter("@ScheduleType", SqlDbType.Int, 4) { Value = info.Scheduletype.Value });
			}
			if (!string.IsNullOrEmpty(info.Content))
			{
				strSql += " and Content like @Content";
				parameters.Add(new SqlParameter("@Content", SqlDbType.NVarChar, 2000) { Value = "%" + info.Content + "%" });
			}
			return DbHelperSQL.Query(strSql + " order by CreateTime desc", parameters.ToArray());
		}
		/// <summary>
		/// 导入第一个表的保养计划（列名同MaintainSchedule，缺的列取默认值；已有的ScheduleID则更新），全部成功时返回true
		/// </summary>
		public bool MaintenPlanImport(DataSet ds)
		{
			bool result = true;
			// Only Tables[0] is read. Each row goes through DataRowToModel, where Cell turns
			// absent columns into model defaults.
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				LanveNo.Model.MaintainSchedule model = DataRowToModel(row);
				// A row with a non-empty, existing ScheduleID is updated; an empty or unknown ID
				// is added, the empty one getting a new Guid. Exists is skipped for empty IDs by
				// the short-circuit. Because of &=, the loop keeps going after a row that affected
				// nothing, and the result ends false. An exception from parsing or SQL stops the
				// loop, leaving earlier rows written.
				result &= model.ScheduleID != Guid.Empty && Exists(model.ScheduleID) ? Update(model) : Add(model);
			}
			return result;
		}
		/// <summary>
		/// 保养计划的保养项目：计划的保养类型（MaintainTypeID）下的字典项，已选的IsCheck为true
		/// </summary>
		public List<MaintainProjectCheck> GetMaintainProjectModel(Guid MaintainID)
		{
			// Starts from the schedule's MaintainTypeID and lists every CustomDictionary entry
			// whose Pid is that type. The left join fills p.ContentTypeID only for entries already
			// saved on this schedule, and an unknown schedule ID yields an empty list.
			DataSet ds = DbHelperSQL.Query("select d.DictionaryID,d.DictionaryName,p.ContentTypeID from [MaintainSchedule] s inner join [CustomDictionary] d on d.Pid=s.MaintainTypeID left join [MaintainProject] p on p.ScheduleID=s.ScheduleID and p.ContentTypeID=d.DictionaryID where s.ScheduleID=@ScheduleID order by d.DictionaryName", Id(MaintainID));
			List<MaintainProjectCheck> list = new List<MaintainProjectCheck>();
			// IsCheck is true exactly when the left join found a MaintainProject row; a null
			// ContentTypeID reads as "".
			foreach (DataRow row in ds.Tables[0].Rows)
				list.Add(new MaintainProjectCheck { ScheduleID = MaintainID, ContentTypeID = new Guid(row["DictionaryID"].ToString()), ContentTypeName = row["DictionaryName"].ToString(), IsCheck = row["ContentTypeID"].ToString() != "" });
			return list;
		}
		/// <summary>
		/// 保存保养计划（新增或更新）及其选中（IsCheck）的保养项目
		/// </summary>
		public bool SaveMaintenPlan(MaintainSaveData SaveData)
		{
			LanveNo.Model.MaintainSchedule model = SaveData.Maintain;
			// The schedule is written first with the same upsert rule as the import. If that write
			// affected no rows, the items are left alone and false is returned. Add may have
			// generated the ID, so the item writes use model.ScheduleID afterwards.
			if (!(model.ScheduleID != Guid.Empty && Exists(model.ScheduleID) ? Update(model) : Add(model)))
				return false;
			// Replace-all for items: existing rows are removed, and only entries with IsCheck set
			// are inserted, so an unticked entry disappears.
			DbHelperSQL.ExecuteSql("delete from [MaintainProject] where ScheduleID=@ScheduleID", Id(model.ScheduleID));
			foreach (MaintainProjectCheck project in SaveData.Project)
				if (project.IsCheck)
					DbHelperSQL.ExecuteSql("insert into [MaintainProject](ScheduleID,ContentTypeID) values (@ScheduleID,@ContentTypeID)", Id(model.ScheduleID),
						new SqlParameter("@ContentTypeID", SqlDbType.UniqueIdentifier, 16) { Value = project.ContentTypeID });
			// True once the schedule row was written; the item inserts' counts are not checked.
			return true;
		}
		/// <summary>
		/// 当前有效（IsValid且在起止时间内）的保养计划
		/// </summary>
		public DataSet GetMaintainSchedule()
		{
			// A null BeginTime or EndTime leaves that side unbounded, and both bounds are
			// inclusive. Both comparisons share one @Now from the process clock: for example, a
			// valid schedule with null BeginTime and a future EndTime is returned.
			return DbHelperSQL.Query("select " + Fields + " from [MaintainSchedule] where IsValid=1 and (BeginTime is null or BeginTime<=@Now) and (EndTime is null or EndTime>=@Now) order by BeginTime",
				new SqlParameter("@Now", SqlDbType.DateTime) { Value = DateTime.Now });
		}
		/// <summary>
		/// 按保养计划行（GetMaintainSchedule的行）生成一张状态为"0"（待分派）的保养工单
		/// </summary>
		public bool CreateWordBySchedule(DataRow dr)
		{
			// The row is mapped back to a model so Parameters supplies the schedule values.
			// @OrderID and @Now are appended, and schedule parameters the insert does not name are
			// left unreferenced.
			LanveNo.Model.MaintainSchedule model = DataRowToModel(dr);
			// OrderName takes ScheduleName and Remark takes Content. CreateTime is the current
			// time, not the schedule's CreateTime.
			string strSql = "insert into [SL_WorkOrder](OrderID,OrderName,State,LogicEquipID,ScheduleID,MaintainTypeID,MaintainLevelID,Remark,CreateTime,CreateUserID) values (@OrderID,@ScheduleName,'0',@LogicEquipID,@ScheduleID,@MaintainTypeID,@MaintainLevelID,@Content,@Now,@CreateUserID)";
			List<SqlParameter> parameters = new List<SqlParameter>(Parameters(model));
			// Each call creates a new order ID, so passing the same row twice creates two work
			// orders.
			parameters.Add(new SqlParameter("@OrderID", SqlDbType.UniqueIdentifier, 16) { Value = Guid.NewGuid() });
			parameters.Add(new SqlParameter("@Now", SqlDbType.DateTime) { Value = DateTime.Now });
			return DbHelperSQL.ExecuteSql(strSql, parameters.ToArray()) > 0;
		}
		/// <summary>
		/// 得到一个对象实体（行中没有的列取默认值）
		/// </summary>
		public LanveNo.Model.MaintainSchedule DataRowToModel(DataRow row)
		{
			LanveNo.Model.MaintainSchedule model = new LanveNo.Model.MaintainSchedule();
			if (row != null)
			{
				// Cell returns "" for both a missing column and DBNull. Each typed field is parsed
				// only when text is present and otherwise keeps the model default.
				if (Cell(row, "ScheduleID") != "")
					model.ScheduleID = new Guid(Cell(row, "ScheduleID"));
				model.ScheduleName = Cell(row, "ScheduleName");
				if (Cell(row, "ScheduleType") != "")
					model.ScheduleType = int.Parse(Cell(row, "ScheduleType"));
				// Accepts "1" or "true" in any case, so both a bit column ("True") and numeric
				// text ("1") read as valid. Anything else, including a missing column, gives
				// false.
				model.IsValid = Cell(row, "IsValid") == "1" || Cell(row, "IsValid").ToLower() == "true";
				if (Cell(row, "LogicEquipID") != "")
					model.LogicEquipID = new Guid(Cell(row, "LogicEquipID"));
				if (Cell(row, "MaintainTypeID") != "")
					model.MaintainTypeID = new Guid(Cell(row, "MaintainTypeID"));
				if (Cell(row, "MaintainLevelID") != "")
					model.MaintainLevelID = new Guid(Cell(row, "MaintainLevelID"));
				if (Cell(row, "BeginTime") != "")
					model.BeginTime = DateTime.Parse(Cell(row, "BeginTime"));
				if (Cell(row, "EndTime") != "")
					model.EndTime = DateTime.Parse(Cell(row, "EndTime"));
				model.Content = Cell(row, "Content");
				model.MaintainUserIDs = Cell(row, "MaintainUserIDs");
				if (Cell(row, "CreateTime") != "")
					model.CreateTime = DateTime.Parse(Cell(row, "CreateTime"));
				if (Cell(row, "CreateUserID") != "")
					model.CreateUserID = new Guid(Cell(row, "CreateUserID"));
				if (Cell(row, "LastUpdateTime") != "")
					model.LastUpdateTime = DateTime.Parse(Cell(row, "LastUpdateTime"));
				if (Cell(row, "LastUpdateUserID") != "")
					model.LastUpdateUserID = new Guid(Cell(row, "LastUpdateUserID"));
			}
			return model;
		}
		/// <summary>
		/// Returns "" when the row's table lacks the column, which is what lets imports omit
		/// columns.
		/// </summary>
		private static string Cell(DataRow row, string column)
		{
			return row.Table.Columns.Contains(column) ? row[column].ToString() : "";
		}
		private static SqlParameter Id(Guid ScheduleID)
		{
			return new SqlParameter("@ScheduleID", SqlDbType.UniqueIdentifier, 16) { Value = ScheduleID };
		}
		/// <summary>
		/// Shared by Add, Update and CreateWordBySchedule, so the parameter names here must match
		/// all three statements.
		/// </summary>
		private static SqlParameter[] Parameters(LanveNo.Model.MaintainSchedule model)
		{
			return new SqlParameter[] {
				Id(model.ScheduleID),
				new SqlParameter("@ScheduleName", SqlDbType.NVarChar, 200) { Value = model.ScheduleName },
				new SqlParameter("@ScheduleType", SqlDbType.Int, 4) { Value = model.ScheduleType },
				new SqlParameter("@IsValid", SqlDbType.Bit, 1) { Value = model.IsValid },
				new SqlParameter("@LogicEquipID", SqlDbType.UniqueIdentifier, 16) { Value = model.LogicEquipID },
				new SqlParameter("@MaintainTypeID", SqlDbType.UniqueIdentifier, 16) { Value = model.MaintainTypeID },
				new SqlParameter("@MaintainLevelID", SqlDbType.UniqueIdentifier, 16) { Value = model.MaintainLevelID },
				new SqlParameter("@BeginTime", SqlDbType.DateTime) { Value = model.BeginTime },
				new SqlParameter("@EndTime", SqlDbType.DateTime) { Value = model.EndTime },
				new SqlParameter("@Content", SqlDbType.NVarChar, 2000) { Value = model.Content },
				new SqlParameter("@MaintainUserIDs", SqlDbType.NVarChar, 2000) { Value = model.MaintainUserIDs },
				new SqlParameter("@CreateTime", SqlDbType.DateTime) { Value = model.CreateTime },
				new SqlParameter("@CreateUserID", SqlDbType.UniqueIdentifier, 16) { Value = model.CreateUserID },
				new SqlParameter("@LastUpdateTime", SqlDbType.DateTime) { Value = model.LastUpdateTime },
				new SqlParameter("@LastUpdateUserID", SqlDbType.UniqueIdentifier, 16) { Value = model.LastUpdateUserID }
			};
		}
	}
}
