/*
 * Stores and queries work orders in SL_WorkOrder, their handling records in SL_WorkDetail and
 * their checkers in WorkOrderChecker. Shared SQL fragments (Columns, From, ViewColumns,
 * InfoColumns, UserInfoSql, SmartUserSql) are joined into statements. Where and And grow a where
 * clause and add each matching parameter to one list, which then goes to DbHelperSQL with the
 * text. Order handling writes records through AddDetail and changes SL_WorkOrder.State through
 * SetState or direct updates. A record with State 1 links a handler to an order, so the
 * per-handler queries join on it. Deletes remove detail, checker and evaluation rows before the
 * orders themselves.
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
	/// 数据访问类:SL_WorkOrder（工单）、SL_WorkDetail（处理记录）、WorkOrderChecker（检查人）
	/// 工单状态: 0待派单 1待受理 2处理中 3暂挂 4待审核 5已完成 6退单 7已取消；处理记录State=1为派单（移交后为8）
	/// 工单类型: 1维修 2保养
	/// </summary>
	public class WorkOrder
	{
		public WorkOrder()
		{}
		/// <summary>
		/// Order matters: Update uses Substring(8) to drop the leading "OrderID," (8 characters) so
		/// the key is not in its set list. Add turns this list into its values list, so each name
		/// needs a matching parameter in Parameters.
		/// </summary>
		private const string Columns = "OrderID,OrderNumber,OrderName,OrderTypeID,State,LogicEquipID,ScheduleID,SeriousLevelID,EmergencyTypeID,FaultTypeID,MaintainTypeID,MaintainLevelID,Repair,Remark,NoRepairPhoto,RepairPhoto,FaultDesc,RepairDesc,SolutionDesc,MaterialNum,PlanRepairTime,RepairTime,IsRepair,IsCheck,Acceptance,CheckResult,VisitType,Visitor,VisitorTime,VisitResult,VisitRemark,CreateTime,CreateUserID,LastUpdateTime,LastUpdateUserID,OrderSourceType,AlarmLogID";
		/// <summary>工单与其设备、菜单（m）、项目（p）、城市（c）</summary>
		private const string From = " from SL_WorkOrder o left join LogicEquipment e on e.LogicEquipID=o.LogicEquipID left join ModuleMenu m on m.MenuID=e.MenuID left join ModuleMenu p on p.MenuID=m.ProjectMenuID left join ModuleMenu c on c.MenuID=m.CityID";
		/// <summary>
		/// The subqueries use max so each returns one value even when an order has several records
		/// of that state. HandleUserID is cast to char(36) before max, so it comes back as text.
		/// FinishTime is the latest State 4 record.
		/// </summary>
		private const string ViewColumns = "o.OrderID,o.OrderNumber,o.OrderName,o.OrderTypeID,o.State,o.SeriousLevelID,o.EmergencyTypeID,o.FaultTypeID,o.MaintainTypeID,o.MaintainLevelID,o.Remark,o.CreateTime,o.CreateUserID,o.FaultDesc,o.LogicEquipID,e.EquipCode,e.LogicName,e.EquipTypeID,e.UseStateID,e.Remark as EquiRemark,m.MenuID,m.MenuName,m.CityID,c.MenuName as CityName"
			+ ",(select max(cast(a.HandleUserID as char(36))) from SL_WorkDetail a where a.OrderID=o.OrderID and a.State=1) as HandleUserID"
			+ ",(select max(u.Name) from SL_WorkDetail a join [User] u on u.UserID=a.HandleUserID where a.OrderID=o.OrderID and a.State=1) as HandleUserName"
			+ ",(select max(a.HandleTime) from SL_WorkDetail a where a.OrderID=o.OrderID and a.State=4) as FinishTime";
		/// <summary>
		/// The text starts with "select", so it is used as the head of a query.
		/// </summary>
		private const string InfoColumns = "select o.OrderID,o.FaultTypeID,f.DictionaryName as FaultTypeName,o.LogicEquipID,e.LogicName,e.InstallSite,o.OrderNumber,o.OrderName,o.OrderTypeID,o.State,o.IsCheck,o.CheckResult,m.MenuName,c.MenuName as CityName,o.NoRepairPhoto,o.FaultDesc,o.CreateTime";
		/// <summary>处理人被派的工单（WorkOrderInfo）</summary>
		private const string UserInfoSql = InfoColumns + ",d.HandleTime as AllotTime,d.IsView as IsVeiw" + From + " left join CustomDictionary f on f.DictionaryID=o.FaultTypeID join SL_WorkDetail d on d.OrderID=o.OrderID and d.State=1 where d.HandleUserID=@HandleUserID";

		#region  BasicMethod
		/// <summary>
		/// 增加一条数据（含检查人），OrderID为空时新建
		/// </summary>
		public Guid Add(SL_WorkOrder model)
		{
			// Guid.Empty means a new order; the generated id is written into the model and
			// returned.
			if (model.OrderID == Guid.Empty)
				model.OrderID = Guid.NewGuid();
			// For example, "OrderID,OrderNumber,..." becomes "@OrderID,@OrderNumber,...", so the
			// values line up with Columns.
			string strSql = "insert into SL_WorkOrder(" + Columns + ") values (@" + Columns.Replace(",", ",@") + ")";
			// Checkers are added only after the insert succeeds; when nothing was inserted,
			// Guid.Empty is returned.
			if (DbHelperSQL.ExecuteSql(strSql, Parameters(model)) == 0)
				return Guid.Empty;
			AddCheckers(model.OrderID, model.CheckList);
			return model.OrderID;
		}
		/// <summary>
		/// 更新一条数据，增加CheckList、删除DeleteCheckList中的检查人
		/// </summary>
		public bool Update(SL_WorkOrder model)
		{
			string strSql = "update SL_WorkOrder set ";
			// This builds "OrderNumber=@OrderNumber,...,AlarmLogID=@AlarmLogID," and the trailing
			// comma is trimmed on the next line. Every listed column is overwritten from the
			// model.
			foreach (string column in Columns.Substring(8).Split(','))
				strSql += column + "=@" + column + ",";
			if (DbHelperSQL.ExecuteSql(strSql.TrimEnd(',') + " where OrderID=@OrderID", Parameters(model)) == 0)
				return false;
			// Removals run before additions, so a checker that appears in both lists ends up
			// present.
			if (model.DeleteCheckList != null)
				foreach (WorkOrderCheck check in model.DeleteCheckList)
					DbHelperSQL.ExecuteSql("delete from WorkOrderChecker where OrderID=@OrderID and CheckUserID=@CheckUserID", Id("@OrderID", model.OrderID), Id("@CheckUserID", check.CheckUserID));
			// AddCheckers skips checkers the order already has, so passing the full current list
			// creates no duplicates.
			AddCheckers(model.OrderID, model.CheckList);
			return true;
		}
		/// <summary>
		/// 删除一条数据（含处理记录、检查人、评价）
		/// </summary>
		public bool Delete(Guid OrderID)
		{
			return DeleteOrders("OrderID=@OrderID", Id("@OrderID", OrderID));
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string OrderIDlist)
		{
			SqlParameter[] ps;
			// DeleteOrders reuses the parameters from TableQuery.In for each of its statements.
			return DeleteOrders(TableQuery.In("OrderID", OrderIDlist, out ps), ps);
		}
		/// <summary>
		/// 删除逻辑设备的全部工单
		/// </summary>
		public bool DeleteByLogicID(Guid LogicID)
		{
			// This removes every order on the equipment together with their dependent rows.
			return DeleteOrders("LogicEquipID=@LogicEquipID", Id("@LogicEquipID", LogicID));
		}
		/// <summary>
		/// 得到一个对象实体（含检查人）
		/// </summary>
		public SL_WorkOrder GetModel(Guid OrderID)
		{
			// The result is null when no row is found; otherwise a second query loads the checker
			// list.
			DataSet ds = DbHelperSQL.Query("select " + Columns + " from SL_WorkOrder where OrderID=@OrderID", Id("@OrderID", OrderID));
			if (ds.Tables[0].Rows.Count == 0)
				return null;
			SL_WorkOrder model = DataRowToModel(ds.Tables[0].Rows[0]);
			model.CheckList = new List<WorkOrderCheck>();
			foreach (DataRow row in GetCheckUserData(OrderID).Tables[0].Rows)
				model.CheckList.Add(new WorkOrderCheck { OrderID = OrderID, CheckUserID = new Guid(row["CheckUserID"].ToString()) });
			return model;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select " + Columns + " from SL_WorkOrder ";
			// strWhere is appended as SQL text. A blank string lists all orders, and a null one
			// throws on Trim.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return TableQuery.Top("SL_WorkOrder", Columns, Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("SL_WorkOrder", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return TableQuery.Page("SL_WorkOrder", "OrderID desc", strWhere, orderby, startIndex, endIndex, "RowNumber");
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public SL_WorkOrder DataRowToModel(DataRow row)
		{
			SL_WorkOrder model = new SL_WorkOrder();
			if (row != null)
			{
				// DBNull has an empty ToString, so ToGuid returns null for it. Ids the model
				// stores as Guid fall back to Guid.Empty, while optional ids stay null.
				model.OrderID = ToGuid(row["OrderID"]) ?? Guid.Empty;
				model.OrderNumber = ToText(row["OrderNumber"]);
				model.OrderName = ToText(row["OrderName"]);
				// State and OrderTypeID are kept as text, and the queries compare them with quoted
				// literals such as '1'.
				model.OrderTypeID = ToText(row["OrderTypeID"]);
				model.State = ToText(row["State"]);
				model.LogicEquipID = ToGuid(row["LogicEquipID"]) ?? Guid.Empty;
				model.ScheduleID = ToGuid(row["ScheduleID"]);
				model.SeriousLevelID = ToGuid(row["SeriousLevelID"]);
				model.EmergencyTypeID = ToGuid(row["EmergencyTypeID"]);
				model.FaultTypeID = ToGuid(row["FaultTypeID"]);
				model.MaintainTypeID = ToGuid(row["MaintainTypeID"]);
				model.MaintainLevelID = ToGuid(row["MaintainLevelID"]);
				model.Repair = ToTime(row["Repair"]);
				model.Remark = ToText(row["Remark"]);
				model.NoRepairPhoto = ToText(row["NoRepairPhoto"]);
				model.RepairPhoto = ToText(row["RepairPhoto"]);
				model.FaultDesc = ToText(row["FaultDesc"]);
				model.RepairDesc = ToText(row["RepairDesc"]);
				model.SolutionDesc = ToText(row["SolutionDesc"]);
				model.MaterialNum = ToInt(row["MaterialNum"]);
				model.PlanRepairTime = ToInt(row["PlanRepairTime"]);
				model.RepairTime = ToInt(row["RepairTime"]);
				model.IsRepair = ToBool(row["IsRepair"]);
				model.IsCheck = ToBool(row["IsCheck"]);
				model.Acceptance = ToText(row["Acceptance"]);
				model.CheckResult = ToInt(row["CheckResult"]);
				model.VisitType = ToInt(row["VisitType"]);
				model.Visitor = ToText(row["Visitor"]);
				model.VisitorTime = ToTime(row["VisitorTime"]);
				model.VisitResult = ToInt(row["VisitResult"]);
				model.VisitRemark = ToText(row["VisitRemark"]);
				// A null CreateTime keeps whatever the new model already holds instead of
				// replacing it.
				model.CreateTime = ToTime(row["CreateTime"]) ?? model.CreateTime;
				model.CreateUserID = ToGuid(row["CreateUserID"]) ?? Guid.Empty;
				model.LastUpdateTime = ToTime(row["LastUpdateTime"]);
				model.LastUpdateUserID = ToGuid(row["LastUpdateUserID"]) ?? Guid.Empty;
				model.OrderSourceType = ToInt(row["OrderSourceType"]);
				model.AlarmLogID = ToGuid(row["AlarmLogID"]);
			}
			return model;
		}
		#endregion  BasicMethod

		#region  工单查询
		/// <summary>
		/// 按条件查询工单（SL_V_WorkOrder 的列），新建的在前
		/// </summary>
		public DataSet GetWorkOrderData(SL_V_WorkOrderSearch info)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Where fills ps while it builds the text, so the same list must go to the query that
			// uses that text.
			return DbHelperSQL.Query("select " + ViewColumns + From + Where(info, ps) + " order by o.CreateTime desc", ps.ToArray());
		}
		/// <summary>
		/// 按条件统计工单数
		/// </summary>
		public int GetWorkOrderCount(SL_V_WorkOrderSearch info)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The joins and filters are the same as GetWorkOrderData's, so the count matches its
			// row count.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(1)" + From + Where(info, ps), ps.ToArray()));
		}
		/// <summary>
		/// 按条件分页查询工单，PageIndex从1开始
		/// </summary>
		public DataSet GetPagedWorkOrderData(SL_V_WorkOrderSearch info)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Ordering by CreateTime and then OrderID keeps row numbers stable when two orders
			// share a creation time.
			string strSql = "select * from (select ROW_NUMBER() OVER (order by o.CreateTime desc, o.OrderID) as RowNumber," + ViewColumns + From + Where(info, ps) + ") TT where TT.RowNumber between @Start and @End order by TT.RowNumber";
			// PageIndex starts at 1. For example, PageIndex 3 and PageSize 20 give @Start 41 and
			// @End 60, and between includes both ends.
			ps.Add(Number("@Start", (info.PageIndex - 1) * info.PageSize + 1));
			ps.Add(Number("@End", info.PageIndex * info.PageSize));
			return DbHelperSQL.Query(strSql, ps.ToArray());
		}
		/// <summary>
		/// 工单统计：各状态的工单数
		/// </summary>
		public DataSet GetStatisticsDataSet(SL_V_WorkOrderSearch info)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Only states that have orders appear; a state with no orders has no row rather than a
			// zero.
			return DbHelperSQL.Query("select o.State,count(1) as OrderCount" + From + Where(info, ps) + " group by o.State order by o.State", ps.ToArray());
		}
		/// <summary>
		/// 故障统计：各故障类型的工单数
		/// </summary>
		public DataSet GetFaultStatisticDataSet(SL_V_WorkOrderSearch info)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Orders without a fault type group under a null FaultTypeID. The most frequent fault
			// types come first.
			return DbHelperSQL.Query("select o.FaultTypeID,f.DictionaryName as FaultTypeName,count(1) as OrderCount" + From + " left join CustomDictionary f on f.DictionaryID=o.FaultTypeID"
				+ Where(info, ps) + " group by o.FaultTypeID,f.DictionaryName order by count(1) desc", ps.ToArray());
		}
		/// <summary>
		/// 维修效率统计：各完成人完成的工单数、维修用时合计、按计划用时完成的工单数
		/// </summary>
		public DataSet GetMaintenaceEfficeencyDataDs(SL_V_WorkOrderSearch info)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The inner join on State 4 records credits an order to whoever wrote its finish
			// record, and count distinct counts it once per handler. OnTimeCount leaves out orders
			// where either time is null, because the comparison is then not true.
			return DbHelperSQL.Query("select d.HandleUserID,max(u.Name) as HandleUserName,count(distinct o.OrderID) as OrderCount,sum(o.RepairTime) as RepairTime,"
				+ "count(distinct case when o.RepairTime<=o.PlanRepairTime then o.OrderID end) as OnTimeCount" + From
				+ " join SL_WorkDetail d on d.OrderID=o.OrderID and d.State=4 left join [User] u on u.UserID=d.HandleUserID" + Where(info, ps) + " group by d.HandleUserID", ps.ToArray());
		}
		/// <summary>
		/// 设备与其类型
		/// </summary>
		public DataSet GetWorkLogicEquipment(Guid LogicID)
		{
			return DbHelperSQL.Query("select e.LogicEquipID,e.LogicName,e.EquipCode,t.DictionaryName as EquipType,e.InstallSite,e.EquipTypeID from LogicEquipment e left join CustomDictionary t on t.DictionaryID=e.EquipTypeID where e.LogicEquipID=@LogicEquipID", Id("@LogicEquipID", LogicID));
		}
		/// <summary>
		/// 待受理工单
		/// </summary>
		public DataSet GetPendingWorkOrder(WorkOrderQueryInfo query)
		{
			// These three methods differ only in their state filter; QueryUserOrders adds the
			// handler, project and time conditions.
			return QueryUserOrders(query, " and o.State='1'");
		}
		/// <summary>
		/// 处理中（含暂挂）工单
		/// </summary>
		public DataSet GetProcessingWorkOrder(WorkOrderQueryInfo query)
		{
			return QueryUserOrders(query, " and o.State in ('2','3')");
		}
		/// <summary>
		/// 已完成（待审核、已完成）工单
		/// </summary>
		public DataSet GetCompleteWorkOrder(WorkOrderQueryInfo query)
		{
			return QueryUserOrders(query, " and o.State in ('4','5')");
		}
		/// <summary>
		/// 待审核工单：已处理且有检查人的工单，IsTimeOut=1 为派单早于beforeday天前
		/// </summary>
		public DataSet GetCheckWorkOrder(WorkOrderCheckQuery query, double beforeday)
		{
			// @TimeOut is now minus beforeday days and is compared with the order's CreateTime.
			// For example, beforeday 3 flags orders created more than three days ago; fractions
			// work because AddDays takes a double.
			List<SqlParameter> ps = new List<SqlParameter> { Time("@TimeOut", DateTime.Now.AddDays(-beforeday)) };
			string strSql = InfoColumns + ",case when o.CreateTime<@TimeOut then 1 else 0 end as IsTimeOut" + From + " left join CustomDictionary f on f.DictionaryID=o.FaultTypeID where o.State='4'";
			// With a CheckUserID, only that checker's orders are returned; without one, any order
			// with at least one checker is returned.
			if (query.CheckUserID.HasValue)
				strSql += And(ps, " and exists (select 1 from WorkOrderChecker k where k.OrderID=o.OrderID and k.CheckUserID=@CheckUserID)", Id("@CheckUserID", query.CheckUserID));
			else
				strSql += " and exists (select 1 from WorkOrderChecker k where k.OrderID=o.OrderID)";
			// Handlers are matched by a fragment of their name through the State 1 records.
			if (!string.IsNullOrEmpty(query.HandleUser))
				strSql += And(ps, " and exists (select 1 from SL_WorkDetail a join [User] u on u.UserID=a.HandleUserID where a.OrderID=o.OrderID and a.State=1 and u.Name like @HandleUser)", Text("@HandleUser", "%" + query.HandleUser + "%"));
			// ProcjectName is matched against p, the project menu joined in From.
			if (!string.IsNullOrEmpty(query.ProcjectName))
				strSql += And(ps, " and p.MenuName like @ProjectName", Text("@ProjectName", "%" + query.ProcjectName + "%"));
			return DbHelperSQL.Query(strSql + " order by o.CreateTime", ps.ToArray());
		}
		/// <summary>
		/// 设备的维保记录（完成记录），最近的在前
		/// </summary>
		public DataSet GetEquitMaintenanceInfo(MaintenanceQuery query)
		{
			// Each order is joined to its State 4 records, so an order with several finish records
			// appears once per record. OrderTypeID is compared as text.
			return DbHelperSQL.Query("select o.OrderID,o.OrderNumber,p.MenuName as ProcjectName,e.LogicName,e.InstallSite,f.DictionaryName as FaultTypeName,o.NoRepairPhoto,o.RepairPhoto,o.FaultDesc,d.HandleTime,d.HandleNote,d.Reason,o.CreateTime"
				+ From + " left join CustomDictionary f on f.DictionaryID=o.FaultTypeID join SL_WorkDetail d on d.OrderID=o.OrderID and d.State=4 where o.LogicEquipID=@LogicEquipID and o.OrderTypeID=@OrderTypeID order by d.HandleTime desc",
				Id("@LogicEquipID", query.LogicEquipID), Text("@OrderTypeID", query.OrderTypeID.ToString()));
		}
		/// <summary>
		/// 超时工单：time之前创建仍未处理完的工单
		/// </summary>
		public DataSet GetWorkOrderOutTime(DateTime time)
		{
			// Only states 1 to 3 count, so orders still waiting for dispatch (0) never appear,
			// however old they are.
			return DbHelperSQL.Query("select " + ViewColumns + From + " where o.State in ('1','2','3') and o.CreateTime<@Time order by o.CreateTime", Time("@Time", time));
		}
		/// <summary>
		/// 项目工单（MainWorkOrderInfo）
		/// </summary>
		public DataSet GetMainOrderData(QueryMainWorkOrder query)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Each filter is added only when its query field has a value. With none set, every
			// order is returned, newest first.
			string strSql = "select o.OrderID,o.LogicEquipID,e.LogicName,o.OrderNumber,o.OrderName,o.OrderTypeID,o.State,o.IsCheck,o.CheckResult,m.MenuName,c.MenuName as CityName,o.NoRepairPhoto,o.FaultDesc,o.CreateTime" + From + " where 1=1";
			if (query.State.HasValue)
				strSql += And(ps, " and o.State=@State", Text("@State", query.State.ToString()));
			if (!string.IsNullOrEmpty(query.ProcjectName))
				strSql += And(ps, " and p.MenuName like @ProjectName", Text("@ProjectName", "%" + query.ProcjectName + "%"));
			if (query.StartTime.HasValue)
				strSql += And(ps, " and o.CreateTime>=@StartTime", Time("@StartTime", query.StartTime));
			if (query.EndTime.HasValue)
				strSql += And(ps, " and o.CreateTime<=@EndTime", Time("@EndTime", query.EndTime));
			if (query.LogicEquipID.HasValue)
				strSql += And(ps, " and o.LogicEquipID=@LogicEquipID", Id("@LogicEquipID", query.LogicEquipID));
			if (query.OrderTypeID.HasValue)
				strSql += And(ps, " and o.OrderTypeID=@OrderTypeID", Text("@OrderTypeID", query.OrderTypeID.ToString()));
			return DbHelperSQL.Query(strSql + " order by o.CreateTime desc", ps.ToArray());
		}
		/// <summary>
		/// 菜单下设备的未完成工单
		/// </summary>
		public DataSet GetActiveWorkOrderByMenuID(string MenuID)
		{
			// State 0 is included here, so orders not yet dispatched count as active for the menu.
			return DbHelperSQL.Query("select " + ViewColumns + From + " where e.MenuID=@MenuID and o.State in ('0','1','2','3') order by o.CreateTime desc", Text("@MenuID", MenuID));
		}
		/// <summary>
		/// 派给用户的未完成工单
		/// </summary>
		public DataSet GetAcitiveUserWorkOrderByUserID(Guid UserID)
		{
			// exists is used rather than a join, so an order with several State 1 records for the
			// same user is listed once.
			return DbHelperSQL.Query("select " + ViewColumns + From + " where o.State in ('1','2','3') and exists (select 1 from SL_WorkDetail a where a.OrderID=o.OrderID and a.State=1 and a.HandleUserID=@UserID) order by o.CreateTime desc", Id("@UserID", UserID));
		}
		/// <summary>
		/// 可自动分配的工单（待派单），带项目与设备类型
		/// </summary>
		public DataSet GetAutoAllotData()
		{
			// Orders are returned oldest first, with the project taken from the equipment's menu.
			return DbHelperSQL.Query("select o.OrderID,o.OrderTypeID,o.LogicEquipID,e.EquipTypeID,m.ProjectMenuID as ProjectID,o.CreateTime" + From + " where o.State='0' order by o.CreateTime");
		}
		/// <summary>
		/// 各处理人派单超过time分钟仍未受理的工单数
		/// </summary>
		public DataSet GetTimeOutCountData(int time)
		{
			// For example, time 30 counts orders still in State 1 whose dispatch record is more
			// than thirty minutes old, grouped by handler.
			return DbHelperSQL.Query("select d.HandleUserID,count(1) as TimeOutCount from SL_WorkOrder o join SL_WorkDetail d on d.OrderID=o.OrderID and d.State=1 where o.State='1' and d.HandleTime<@Time group by d.HandleUserID",
				Time("@Time", DateTime.Now.AddMinutes(-time)));
		}
		/// <summary>
		/// 已处理、需检查但未分配检查人的工单
		/// </summary>
		public DataSet GetNoCheckOrder()
		{
			// This finds orders in State 4 with IsCheck set that have no WorkOrderChecker row.
			return DbHelperSQL.Query("select " + Columns + " from SL_WorkOrder o where o.State='4' and o.IsCheck=1 and not exists (select 1 from WorkOrderChecker k where k.OrderID=o.OrderID)");
		}
		/// <summary>
		/// 检查人分配早于hour仍未检查的工单
		/// </summary>
		public DataSet GetTimeoutCheckOrder(DateTime hour)
		{
			// There is one row per checker, and a null CheckResult marks the order as not yet
			// checked.
			return DbHelperSQL.Query("select o.OrderID,k.CheckUserID,k.CreateTime from SL_WorkOrder o join WorkOrderChecker k on k.OrderID=o.OrderID where o.State='4' and o.CheckResult is null and k.CreateTime<@Time", Time("@Time", hour));
		}
		#endregion

		#region  工单处理
		/// <summary>
		/// 派单：DetailList为处理人派单记录（State=1，工单转待受理），CheckList替换工单的检查人
		/// </summary>
		public bool WorkOrderDistribute(WorkOrderDistribute info)
		{
			// result starts true and is and-ed with each step. One failed insert or update makes
			// the call return false, while the remaining steps still run.
			bool result = true;
			foreach (SL_WorkDetailEx detail in info.DetailList ?? new List<SL_WorkDetailEx>())
				result &= AddDetail(detail, 1) && SetState(detail.OrderID, "1", detail.AllotUserID);
			List<WorkOrderCheck> checks = info.CheckList ?? new List<WorkOrderCheck>();
			// All deletes run before any insert. Several checkers for the same order in one call
			// are therefore all kept, instead of each delete removing the checker just added.
			foreach (WorkOrderCheck check in checks)
				DbHelperSQL.ExecuteSql("delete from WorkOrderChecker where OrderID=@OrderID", Id("@OrderID", check.OrderID));
			foreach (WorkOrderCheck check in checks)
				result &= AddChecker(check);
			return result;
		}
		/// <summary>
		/// 填报工单：写入处理记录，IsChangeWork的记录把工单状态改为workOrderState
		/// </summary>
		public bool WorkOrderOper(List<SL_WorkDetailEx> info, int workOrderState)
		{
			// An empty list returns false. Each record is stored with its own State, and only
			// records marked IsChangeWork move the order.
			bool result = info.Count > 0;
			foreach (SL_WorkDetailEx detail in info)
			{
				result &= AddDetail(detail, detail.State);
				if (detail.IsChangeWork)
					result &= SetState(detail.OrderID, workOrderState.ToString(), detail.HandleUserID);
			}
			return result;
		}
		/// <summary>
		/// 填报检查结果：写入检查记录，工单记下检查结果并改为OrderState
		/// </summary>
		public bool WorkOrderCheckResult(List<SL_WorkDetailEx> info, int CheckResult, int OrderState)
		{
			// An empty list returns false. Each record updates the order, so several records for
			// one order write the same values again.
			bool result = info.Count > 0;
			foreach (SL_WorkDetailEx detail in info)
				result &= AddDetail(detail, detail.State) && DbHelperSQL.ExecuteSql("update SL_WorkOrder set CheckResult=@CheckResult,State=@State,LastUpdateTime=@Now,LastUpdateUserID=@UserID where OrderID=@OrderID",
					Number("@CheckResult", CheckResult), Text("@State", OrderState.ToString()), Time("@Now", DateTime.Now), Id("@UserID", detail.HandleUserID), Id("@OrderID", detail.OrderID)) > 0;
			return result;
		}
		/// <summary>
		/// 取消未完成的工单
		/// </summary>
		public bool WorkOrderCancel(Guid OrderID)
		{
			// The state condition makes the call return false for orders in states 4 to 7 and for
			// unknown ids.
			return DbHelperSQL.ExecuteSql("update SL_WorkOrder set State='7',LastUpdateTime=@Now where OrderID=@OrderID and State in ('0','1','2','3')", Time("@Now", DateTime.Now), Id("@OrderID", OrderID)) > 0;
		}
		/// <summary>
		/// 移交工单：原派单记录改为已移交，AllotUserID把工单派给HandleUserID，工单回到待受理
		/// </summary>
		public bool TransferOrder(OperateOrderInfoEx info)
		{
			// Only orders in states 1 to 3 can be transferred; when this update changes nothing,
			// no records are touched.
			if (DbHelperSQL.ExecuteSql("update SL_WorkOrder set State='1',LastUpdateTime=@Now,LastUpdateUserID=@UserID where OrderID=@OrderID and State in ('1','2','3')",
				Time("@Now", DateTime.Now), Id("@UserID", info.AllotUserID), Id("@OrderID", info.OrderID)) == 0)
				return false;
			// Old dispatch records become State 8, so queries keyed on State 1 see only the new
			// handler.
			DbHelperSQL.ExecuteSql("update SL_WorkDetail set State=8 where OrderID=@OrderID and State=1", Id("@OrderID", info.OrderID));
			// HandleTime is not set here, so AddDetail stamps the current time.
			return AddDetail(new SL_WorkDetail { OrderID = info.OrderID, AllotUserID = info.AllotUserID, HandleUserID = info.HandleUserID, HandleNote = info.HandleNote, Reason = info.Reason }, 1);
		}
		/// <summary>
		/// 回访/上访：只对待审核、已完成的工单记下回访信息，State为空时状态不变
		/// </summary>
		public bool WordOrderVisitor(SL_WorkOrder info)
		{
			// For example, with State null on an order in '5', the state stays '5' and only the
			// visit fields and update stamp change. Orders outside 4 and 5 return false.
			return DbHelperSQL.ExecuteSql("update SL_WorkOrder set State=COALESCE(@State,State),VisitType=@VisitType,Visitor=@Visitor,VisitorTime=@VisitorTime,VisitResult=@VisitResult,VisitRemark=@VisitRemark,LastUpdateTime=@Now,LastUpdateUserID=@UserID where OrderID=@OrderID and State in ('4','5')",
				Text("@State", info.State), Number("@VisitType", info.VisitType), Text("@Visitor", info.Visitor), Time("@VisitorTime", info.VisitorTime), Number("@VisitResult", info.VisitResult), Text("@VisitRemark", info.VisitRemark),
				Time("@Now", DateTime.Now), Id("@UserID", info.LastUpdateUserID), Id("@OrderID", info.OrderID)) > 0;
		}
		/// <summary>
		/// 工单是否有上访（回访类型已记）
		/// </summary>
		public bool IsVisitor(Guid OrderID)
		{
			// A non-null VisitType is taken as the mark that a visit was recorded.
			return DbHelperSQL.Exists("select count(1) from SL_WorkOrder where OrderID=@OrderID and VisitType is not null", Id("@OrderID", OrderID));
		}
		/// <summary>
		/// 处理人的派单记录标为已读
		/// </summary>
		public bool UpdateIsRead(Guid HandleUserID)
		{
			// Only unread dispatch records change, so the call returns false when there were none
			// to mark.
			return DbHelperSQL.ExecuteSql("update SL_WorkDetail set IsRead=1 where HandleUserID=@HandleUserID and State=1 and IsRead=0", Id("@HandleUserID", HandleUserID)) > 0;
		}
		/// <summary>
		/// 处理人的派单记录标为已查看
		/// </summary>
		public bool UpdateWorkDetailIsView(OperateOrderInfo OrderInfo)
		{
			return DbHelperSQL.ExecuteSql("update SL_WorkDetail set IsView=1 where OrderID=@OrderID and HandleUserID=@HandleUserID and State=1", Id("@OrderID", OrderInfo.OrderID), Id("@HandleUserID", OrderInfo.HandleUserID)) > 0;
		}
		#endregion

		#region  工单详细与人员
		/// <summary>
		/// 处理记录与分配人、处理人、状态名
		/// </summary>
		public DataSet GetWorkHandleData(Guid OrderID)
		{
			// Left joins keep records whose users or state name are missing.
			return DbHelperSQL.Query("select d.ID,d.OrderID,d.State,d.AllotUserID,d.HandleUserID,d.HandleTime,d.HandleNote,d.Reason,a.Name as AllotUserName,h.Name as HandleUserName,s.StateName from SL_WorkDetail d left join [User] a on a.UserID=d.AllotUserID left join [User] h on h.UserID=d.HandleUserID left join WorkOrderState s on s.State=d.State where d.OrderID=@OrderID order by d.HandleTime", Id("@OrderID", OrderID));
		}
		/// <summary>
		/// 工单轨迹（DetailOrderInfo）
		/// </summary>
		public DataSet GetOrderDetailData(Guid OrderID)
		{
			return DbHelperSQL.Query("select d.HandleTime,u.Name as HandleUser,d.State,d.HandleNote from SL_WorkDetail d left join [User] u on u.UserID=d.HandleUserID where d.OrderID=@OrderID order by d.HandleTime", Id("@OrderID", OrderID));
		}
		/// <summary>
		/// 工单的分配人
		/// </summary>
		public DataSet GetWordOrderAllotUserID(Guid orderID)
		{
			return DbHelperSQL.Query("select distinct AllotUserID from SL_WorkDetail where OrderID=@OrderID and State=1", Id("@OrderID", orderID));
		}
		/// <summary>
		/// 工单的处理人
		/// </summary>
		public DataSet WorkOrderUserList(Guid WorkID)
		{
			return DbHelperSQL.Query("select distinct HandleUserID from SL_WorkDetail where OrderID=@OrderID and State=1", Id("@OrderID", WorkID));
		}
		/// <summary>
		/// 处理人在工单上状态属于States（如"2,4"）的处理记录
		/// </summary>
		public DataSet GetWorkOrderDetail(Guid OrderID, Guid HandleUserID, string States)
		{
			// States goes into the in list as text; for example, "2,4" becomes "State in (2,4)".
			return DbHelperSQL.Query("select ID,OrderID,State,AllotUserID,HandleUserID,HandleTime,HandleNote,Reason from SL_WorkDetail where OrderID=@OrderID and HandleUserID=@HandleUserID and State in (" + States + ") order by HandleTime",
				Id("@OrderID", OrderID), Id("@HandleUserID", HandleUserID));
		}
		/// <summary>
		/// 处理人在工单上是否有该状态的记录
		/// </summary>
		public bool GetStateIsExist(Guid OrderID, Guid HandleUserID, int state)
		{
			return DbHelperSQL.Exists("select count(1) from SL_WorkDetail where OrderID=@OrderID and HandleUserID=@HandleUserID and State=@State", Id("@OrderID", OrderID), Id("@HandleUserID", HandleUserID), Number("@State", state));
		}
		/// <summary>
		/// 工单的全部处理记录
		/// </summary>
		public DataSet GetWorkOrderDetailByOrderID(Guid OrderID)
		{
			return DbHelperSQL.Query("select ID,OrderID,State,AllotUserID,HandleUserID,HandleTime,HandleNote,Reason,IsRead,IsView from SL_WorkDetail where OrderID=@OrderID order by HandleTime", Id("@OrderID", OrderID));
		}
		/// <summary>
		/// 工单的派单记录数
		/// </summary>
		public DataSet GetWorkDetailByOrderID(Guid OrderID)
		{
			// The result is a one-row set with the count in DetailCount, not an int.
			return DbHelperSQL.Query("select count(1) as DetailCount from SL_WorkDetail where OrderID=@OrderID and State=1", Id("@OrderID", OrderID));
		}
		/// <summary>
		/// 工单的巡查计划编号与计划
		/// </summary>
		public DataSet GetOrderCheckData(Guid OrderID)
		{
			return DbHelperSQL.Query("select o.OrderID,o.ScheduleID,s.ScheduleName,s.Content from SL_WorkOrder o left join MaintainSchedule s on s.ScheduleID=o.ScheduleID where o.OrderID=@OrderID", Id("@OrderID", OrderID));
		}
		/// <summary>
		/// 工单所在项目的管理员ID，没有时为null
		/// </summary>
		public object GetProjectUserID(Guid orderID)
		{
			// The From joins make p the order's project menu; GetSingle returns the first column
			// of the first row.
			return DbHelperSQL.GetSingle("select p.ProjectUserID" + From + " where o.OrderID=@OrderID", Id("@OrderID", orderID));
		}
		/// <summary>
		/// 是否为工单的检查人，工单是否已检查
		/// </summary>
		public CheckRightResult IsRightCheckWork(CheckRight info)
		{
			// Two separate queries: whether CheckUser is among the order's checkers, and whether a
			// CheckResult is stored.
			return new CheckRightResult
			{
				IsCheckRight = DbHelperSQL.Exists("select count(1) from WorkOrderChecker where OrderID=@OrderID and CheckUserID=@CheckUserID", Id("@OrderID", info.OrderID), Id("@CheckUserID", info.CheckUser)),
				IsCheck = DbHelperSQL.Exists("select count(1) from SL_WorkOrder where OrderID=@OrderID and CheckResult is not null", Id("@OrderID", info.OrderID))
			};
		}
		/// <summary>
		/// 工单的检查人ID
		/// </summary>
		public DataSet GetCheckUserData(Guid OrderID)
		{
			return DbHelperSQL.Query("select CheckUserID from WorkOrderChecker where OrderID=@OrderID", Id("@OrderID", OrderID));
		}
		/// <summary>
		/// 工单的检查人与姓名
		/// </summary>
		public DataSet GetCheckDataByOrderID(Guid OrderID)
		{
			return DbHelperSQL.Query("select k.OrderID,k.CheckUserID,u.Name as CheckUserName,k.CreateTime from WorkOrderChecker k left join [User] u on u.UserID=k.CheckUserID where k.OrderID=@OrderID", Id("@OrderID", OrderID));
		}
		/// <summary>
		/// 工单已派的处理人与姓名
		/// </summary>
		public DataSet GetSmartWorkOrder(Guid OrderID)
		{
			return DbHelperSQL.Query("select d.OrderID,d.HandleUserID,u.Name as HandleUserName,d.HandleTime from SL_WorkDetail d left join [User] u on u.UserID=d.HandleUserID where d.OrderID=@OrderID and d.State=1", Id("@OrderID", OrderID));
		}
		/// <summary>
		/// 智能派单的候选人（未停用的用户）与其未完成工单数，工单少的在前
		/// </summary>
		public DataSet GetSmartUserData()
		{
			// Sorting by OrderNum puts the users with the fewest open dispatched orders first.
			return DbHelperSQL.Query(SmartUserSql + " order by OrderNum");
		}
		/// <summary>
		/// 区域内智能派单的候选人
		/// </summary>
		public DataSet GetSmartUserDataByAreaID(Guid AreaID)
		{
			// The area filter follows "where u.IsStop=0" in SmartUserSql, so it starts with "
			// and".
			return DbHelperSQL.Query(SmartUserSql + " and u.AreaID=@AreaID order by OrderNum", Id("@AreaID", AreaID));
		}
		/// <summary>
		/// OrderNum counts the user's dispatch records on orders still in states 1 to 3. The text
		/// ends inside its where clause so callers can append a condition and an order by.
		/// </summary>
		private const string SmartUserSql = "select u.UserID,u.Name as UserName,f.DictionaryName as FirstProfessional,a.DictionaryName as AssistantProfessional,"
			+ "(select count(1) from SL_WorkDetail d join SL_WorkOrder o on o.OrderID=d.OrderID where d.HandleUserID=u.UserID and d.State=1 and o.State in ('1','2','3')) as OrderNum"
			+ " from [User] u left join CustomDictionary f on f.DictionaryID=u.FirstProfessionalID left join CustomDictionary a on a.DictionaryID=u.AssistantProfessionalID where u.IsStop=0";
		#endregion

		#region  个人与报表统计
		/// <summary>
		/// 用户createTime后被派工单的待受理、处理中、已完成数（MyOrderStat）
		/// </summary>
		public DataSet GetMyOrderNum(Guid userID, DateTime createTime)
		{
			// COALESCE turns sums over no rows into 0, so a user without orders gets one row of
			// zeros.
			return DbHelperSQL.Query("select COALESCE(sum(case when o.State='1' then 1 else 0 end),0) as WaitingNum,COALESCE(sum(case when o.State in ('2','3') then 1 else 0 end),0) as ProcessingNum,"
				+ "COALESCE(sum(case when o.State in ('4','5') then 1 else 0 end),0) as DoneNum from SL_WorkOrder o join SL_WorkDetail d on d.OrderID=o.OrderID and d.State=1 where d.HandleUserID=@UserID and o.CreateTime>=@CreateTime",
				Id("@UserID", userID), Time("@CreateTime", createTime));
		}
		/// <summary>
		/// 检查人createTime后工单的待复核、已复核数（MyCheckOrderStat）
		/// </summary>
		public DataSet GetMyCheckOrderNum(Guid userID, DateTime createTime)
		{
			// WaitingNum needs State 4 and no result. DoneNum counts any order with a result,
			// whatever its state.
			return DbHelperSQL.Query("select COALESCE(sum(case when o.State='4' and o.CheckResult is null then 1 else 0 end),0) as WaitingNum,COALESCE(sum(case when o.CheckResult is not null then 1 else 0 end),0) as DoneNum"
				+ " from SL_WorkOrder o join WorkOrderChecker k on k.OrderID=o.OrderID where k.CheckUserID=@UserID and o.CreateTime>=@CreateTime",
				Id("@UserID", userID), Time("@CreateTime", createTime));
		}
		/// <summary>
		/// 派给处理人的新待受理工单数（StartTime后派单、未读）
		/// </summary>
		public int GetNewPendingWorkOrderCount(Guid HandleUserID, DateTime StartTime)
		{
			// All of these must hold: the order is in State 1, it was dispatched to this handler,
			// the record is unread, and the dispatch happened at or after StartTime.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from SL_WorkOrder o join SL_WorkDetail d on d.OrderID=o.OrderID and d.State=1 where o.State='1' and d.HandleUserID=@HandleUserID and d.IsRead=0 and d.HandleTime>=@StartTime",
				Id("@HandleUserID", HandleUserID), Time("@StartTime", StartTime)));
		}
		/// <summary>
		/// 各项目select[0]至select[1]创建的工单数、完成数（State 4、5）
		/// </summary>
		public DataSet GetFixReport(string[] select)
		{
			// counts are extra select items placed after OrderCount. count(case ... then 1 end)
			// counts only matching rows, because other rows give null.
			return ProjectReport(select, ",count(case when o.State in ('4','5') then 1 end) as FinishCount");
		}
		/// <summary>
		/// 各项目的工单数、完成数（State 5），保养工单数与其完成数
		/// </summary>
		public DataSet GetFixReportPlusComplete(string[] select)
		{
			return ProjectReport(select, ",count(case when o.State='5' then 1 end) as CompleteCount,count(case when o.OrderTypeID='2' then 1 end) as MaintainCount,count(case when o.OrderTypeID='2' and o.State='5' then 1 end) as MaintainCompleteCount");
		}
		/// <summary>
		/// 各项目的工单数、处理完成数（State 4）与验收数（State 5）
		/// </summary>
		public DataSet GetFixReportPlus(string[] select)
		{
			return ProjectReport(select, ",count(case when o.State='4' then 1 end) as HandledCount,count(case when o.State='5' then 1 end) as AcceptCount");
		}
		/// <summary>
		/// 各处理人selectStr[0]至selectStr[1]创建的工单中被派数、完成数与平均评分
		/// </summary>
		public DataSet GetUserPerformanceReport(string[] selectStr)
		{
			// AvgScore is computed per handler. It averages evaluation scores of orders created in
			// the period on which that handler has a dispatch record. Score is cast to decimal so
			// the average is not an integer average.
			return DbHelperSQL.Query("select d.HandleUserID,max(u.Name) as HandleUserName,count(distinct o.OrderID) as OrderCount,count(distinct case when o.State in ('4','5') then o.OrderID end) as FinishCount,"
				+ "(select avg(cast(v.Score as decimal(10,2))) from WorkOrderEvaluation v join SL_WorkOrder b on b.OrderID=v.OrderID where b.CreateTime between @Start and @End and exists (select 1 from SL_WorkDetail a where a.OrderID=v.OrderID and a.State=1 and a.HandleUserID=d.HandleUserID)) as AvgScore"
				+ " from SL_WorkOrder o join SL_WorkDetail d on d.OrderID=o.OrderID and d.State=1 left join [User] u on u.UserID=d.HandleUserID where o.CreateTime between @Start and @End group by d.HandleUserID",
				Period(selectStr));
		}
		#endregion

		private DataSet ProjectReport(string[] select, string counts)
		{
			// Orders are grouped by the equipment menu's ProjectMenuID; orders without one fall
			// into a null project.
			return DbHelperSQL.Query("select m.ProjectMenuID as ProjectID,max(p.MenuName) as ProjectName,count(1) as OrderCount" + counts + From
				+ " where o.CreateTime between @Start and @End group by m.ProjectMenuID", Period(select));
		}
		/// <summary>时间段参数：[0]开始、[1]结束时间</summary>
		private static SqlParameter[] Period(string[] select)
		{
			// select must hold at least two date strings that DateTime.Parse accepts. between
			// makes both bounds inclusive.
			return new SqlParameter[] { Time("@Start", DateTime.Parse(select[0])), Time("@End", DateTime.Parse(select[1])) };
		}
		private DataSet QueryUserOrders(WorkOrderQueryInfo query, string states)
		{
			// The handler parameter is always added because UserInfoSql refers to @HandleUserID.
			List<SqlParameter> ps = new List<SqlParameter> { Id("@HandleUserID", query.HandleUserID) };
			string strSql = UserInfoSql + states;
			if (query.ProjectID.HasValue)
				strSql += And(ps, " and m.ProjectMenuID=@ProjectID", Id("@ProjectID", query.ProjectID));
			if (query.StartTime.HasValue)
				strSql += And(ps, " and o.CreateTime>=@StartTime", Time("@StartTime", query.StartTime));
			if (query.EndTime.HasValue)
				strSql += And(ps, " and o.CreateTime<=@EndTime", Time("@EndTime", query.EndTime));
			return DbHelperSQL.Query(strSql + " order by d.HandleTime desc", ps.ToArray());
		}
		/// <summary>工单视图的查询条件</summary>
		private static string Where(SL_V_WorkOrderSearch info, List<SqlParameter> ps)
		{
			// A filter applies only when its field is set. Empty strings, null values, Guid.Empty
			// for OrderID and DateTime.MinValue for the two times all mean no filter.
			string w = " where 1=1";
			if (info.OrderID != Guid.Empty) w += And(ps, " and o.OrderID=@OrderID", Id("@OrderID", info.OrderID));
			if (!string.IsNullOrEmpty(info.OrderNumber)) w += And(ps, " and o.OrderNumber=@OrderNumber", Text("@OrderNumber", info.OrderNumber));
			if (!string.IsNullOrEmpty(info.OrderName)) w += And(ps, " and o.OrderName like @OrderName", Text("@OrderName", "%" + info.OrderName + "%"));
			if (!string.IsNullOrEmpty(info.OrderTypeID)) w += And(ps, " and o.OrderTypeID=@OrderTypeID", Text("@OrderTypeID", info.OrderTypeID));
			if (!string.IsNullOrEmpty(info.State)) w += And(ps, " and o.State=@State", Text("@State", info.State));
			if (info.SeriousLevelID.HasValue) w += And(ps, " and o.SeriousLevelID=@SeriousLevelID", Id("@SeriousLevelID", info.SeriousLevelID));
			if (info.EmergencyTypeID.HasValue) w += And(ps, " and o.EmergencyTypeID=@EmergencyTypeID", Id("@EmergencyTypeID", info.EmergencyTypeID));
			if (info.FaultTypeID.HasValue) w += And(ps, " and o.FaultTypeID=@FaultTypeID", Id("@FaultTypeID", info.FaultTypeID));
			if (info.MaintainTypeID.HasValue) w += And(ps, " and o.MaintainTypeID=@MaintainTypeID", Id("@MaintainTypeID", info.MaintainTypeID));
			if (info.MaintainLevelID.HasValue) w += And(ps, " and o.MaintainLevelID=@MaintainLevelID", Id("@MaintainLevelID", info.MaintainLevelID));
			if (info.CreateUserID.HasValue) w += And(ps, " and o.CreateUserID=@CreateUserID", Id("@CreateUserID", info.CreateUserID));
			if (!string.IsNullOrEmpty(info.EquipCode)) w += And(ps, " and e.EquipCode=@EquipCode", Text("@EquipCode", info.EquipCode));
			if (!string.IsNullOrEmpty(info.LogicName)) w += And(ps, " and e.LogicName like @LogicName", Text("@LogicName", "%" + info.LogicName + "%"));
			if (info.EquipTypeID.HasValue) w += And(ps, " and e.EquipTypeID=@EquipTypeID", Id("@EquipTypeID", info.EquipTypeID));
			if (info.UseStateID.HasValue) w += And(ps, " and e.UseStateID=@UseStateID", Id("@UseStateID", info.UseStateID));
			if (info.MenuID.HasValue) w += And(ps, " and e.MenuID=@MenuID", Id("@MenuID", info.MenuID));
			if (info.CityID.HasValue) w += And(ps, " and m.CityID=@CityID", Id("@CityID", info.CityID));
			// HandleUser filters by a State 1 record for that user, since the order row has no
			// handler column.
			if (info.HandleUser.HasValue) w += And(ps, " and exists (select 1 from SL_WorkDetail a where a.OrderID=o.OrderID and a.State=1 and a.HandleUserID=@HandleUser)", Id("@HandleUser", info.HandleUser));
			if (info.TimeStar != DateTime.MinValue) w += And(ps, " and o.CreateTime>=@TimeStar", Time("@TimeStar", info.TimeStar));
			if (info.TimeEnd != DateTime.MinValue) w += And(ps, " and o.CreateTime<=@TimeEnd", Time("@TimeEnd", info.TimeEnd));
			return w;
		}
		/// <summary>
		/// Adding the parameter as a side effect and returning the condition lets a filter be
		/// appended in one expression, such as w += And(...).
		/// </summary>
		private static string And(List<SqlParameter> ps, string condition, SqlParameter p)
		{
			ps.Add(p);
			return condition;
		}
		/// <summary>删除满足条件的工单与其处理记录、检查人、评价</summary>
		private static bool DeleteOrders(string orderWhere, params SqlParameter[] ps)
		{
			// Dependent rows go first because their subquery selects from SL_WorkOrder. Deleting
			// the orders first would empty that subquery and leave the dependent rows behind.
			foreach (string table in new[] { "SL_WorkDetail", "WorkOrderChecker", "WorkOrderEvaluation" })
				DbHelperSQL.ExecuteSql("delete from " + table + " where OrderID in (select OrderID from SL_WorkOrder where " + orderWhere + ")", ps);
			// The result only shows whether any order row was deleted.
			return DbHelperSQL.ExecuteSql("delete from SL_WorkOrder where " + orderWhere, ps) > 0;
		}
		private static bool AddDetail(SL_WorkDetail detail, int state)
		{
			// Unset ID and HandleTime become a new Guid and the current time. The stored state
			// comes from the argument, not from detail.
			return DbHelperSQL.ExecuteSql("insert into SL_WorkDetail(ID,OrderID,State,AllotUserID,HandleUserID,HandleTime,HandleNote,Reason) values (@ID,@OrderID,@State,@AllotUserID,@HandleUserID,@HandleTime,@HandleNote,@Reason)",
				Id("@ID", detail.ID == Guid.Empty ? Guid.NewGuid() : detail.ID), Id("@OrderID", detail.OrderID), Number("@State", state), Id("@AllotUserID", detail.AllotUserID), Id("@HandleUserID", detail.HandleUserID),
				Time("@HandleTime", detail.HandleTime ?? DateTime.Now), Text("@HandleNote", detail.HandleNote), Text("@Reason", detail.Reason)) > 0;
		}
		private static bool SetState(Guid OrderID, string state, Guid userID)
		{
			// The state is written without checking the current one.
			return DbHelperSQL.ExecuteSql("update SL_WorkOrder set State=@State,LastUpdateTime=@Now,LastUpdateUserID=@UserID where OrderID=@OrderID", Text("@State", state), Time("@Now", DateTime.Now), Id("@UserID", userID), Id("@OrderID", OrderID)) > 0;
		}
		/// <summary>增加工单还没有的检查人</summary>
		private static void AddCheckers(Guid OrderID, List<WorkOrderCheck> checks)
		{
			// Each checker is checked and then inserted separately. The OrderID argument is used
			// instead of any OrderID on the check.
			foreach (WorkOrderCheck check in checks ?? new List<WorkOrderCheck>())
				if (!DbHelperSQL.Exists("select count(1) from WorkOrderChecker where OrderID=@OrderID and CheckUserID=@CheckUserID", Id("@OrderID", OrderID), Id("@CheckUserID", check.CheckUserID)))
					AddChecker(new WorkOrderCheck { OrderID = OrderID, CheckUserID = check.CheckUserID });
		}
		/// <summary>
		/// There is no duplicate check here; WorkOrderDistribute clears the order's checkers before
		/// calling this.
		/// </summary>
		private static bool AddChecker(WorkOrderCheck check)
		{
			return DbHelperSQL.ExecuteSql("insert into WorkOrderChecker(ID,OrderID,CheckUserID,CreateTime) values (@ID,@OrderID,@CheckUserID,@CreateTime)",
				Id("@ID", Guid.NewGuid()), Id("@OrderID", check.OrderID), Id("@CheckUserID", check.CheckUserID), Time("@CreateTime", DateTime.Now)) > 0;
		}
		private static SqlParameter[] Parameters(SL_WorkOrder model)
		{
			// State defaults to "0" when the model has none, so a new order starts in State 0.
			// IsRepair and IsCheck are bound as bit directly.
			return new SqlParameter[] {
				Id("@OrderID", model.OrderID), Text("@OrderNumber", model.OrderNumber), Text("@OrderName", model.OrderName), Text("@OrderTypeID", model.OrderTypeID), Text("@State", model.State ?? "0"),
				Id("@LogicEquipID", model.LogicEquipID), Id("@ScheduleID", model.ScheduleID), Id("@SeriousLevelID", model.SeriousLevelID), Id("@EmergencyTypeID", model.EmergencyTypeID),
				Id("@FaultTypeID", model.FaultTypeID), Id("@MaintainTypeID", model.MaintainTypeID), Id("@MaintainLevelID", model.MaintainLevelID), Time("@Repair", model.Repair),
				Text("@Remark", model.Remark), Text("@NoRepairPhoto", model.NoRepairPhoto), Text("@RepairPhoto", model.RepairPhoto), Text("@FaultDesc", model.FaultDesc), Text("@RepairDesc", model.RepairDesc),
				Text("@SolutionDesc", model.SolutionDesc), Number("@MaterialNum", model.MaterialNum), Number("@PlanRepairTime", model.PlanRepairTime), Number("@RepairTime", model.RepairTime),
				new SqlParameter("@IsRepair", SqlDbType.Bit, 1) { Value = model.IsRepair }, new SqlParameter("@IsCheck", SqlDbType.Bit, 1) { Value = model.IsCheck },
				Text("@Acceptance", model.Acceptance), Number("@CheckResult", model.CheckResult), Number("@VisitType", model.VisitType), Text("@Visitor", model.Visitor), Time("@VisitorTime", model.VisitorTime),
				Number("@VisitResult", model.VisitResult), Text("@VisitRemark", model.VisitRemark), Time("@CreateTime", model.CreateTime), Id("@CreateUserID", model.CreateUserID),
				Time("@LastUpdateTime", model.LastUpdateTime), Id("@LastUpdateUserID", model.LastUpdateUserID), Number("@OrderSourceType", model.OrderSourceType), Id("@AlarmLogID", model.AlarmLogID)
			};
		}
		/// <summary>
		/// These helpers fix each parameter's SQL type and size. Text uses NVarChar(1000) for every
		/// text field.
		/// </summary>
		private static SqlParameter Id(string name, Guid? value) { return new SqlParameter(name, SqlDbType.UniqueIdentifier, 16) { Value = value }; }
		private static SqlParameter Text(string name, string value) { return new SqlParameter(name, SqlDbType.NVarChar, 1000) { Value = value }; }
		private static SqlParameter Number(string name, int? value) { return new SqlParameter(name, SqlDbType.Int, 4) { Value = value }; }
		private static SqlParameter Time(string name, DateTime? value) { return new SqlParameter(name, SqlDbType.DateTime, 8) { Value = value }; }
		/// <summary>
		/// DBNull gives an empty ToString, so it is treated as missing. ToGuid, ToInt and ToTime
		/// throw on non-empty text they cannot parse.
		/// </summary>
		private static Guid? ToGuid(object value) { return value == null || value.ToString() == "" ? (Guid?)null : new Guid(value.ToString()); }
		/// <summary>
		/// ToText maps DBNull to null, not to an empty string.
		/// </summary>
		private static string ToText(object value) { return value == null || value == DBNull.Value ? null : value.ToString(); }
		private static int? ToInt(object value) { return value == null || value.ToString() == "" ? (int?)null : int.Parse(value.ToString()); }
		private static DateTime? ToTime(object value) { return value == null || value.ToString() == "" ? (DateTime?)null : Convert.ToDateTime(value); }
		/// <summary>
		/// ToBool accepts "1" or "true" in any case; anything else, including DBNull, is false.
		/// </summary>
		private static bool ToBool(object value) { return value != null && (value.ToString() == "1" || value.ToString().ToLower() == "true"); }
	}
}
