/*
 * Exercises BLL.WorkOrder against the shared database. Each instance inserts its own project menu,
 * child menu, logical device, fault type and four users under fresh Guids, and Dispose removes
 * them again. A handler on WorkOrderDataChanged collects every announced order id, so tests can
 * check which calls reported a change. Small helpers create an order, distribute it to the handler
 * with the checker assigned, and step it through states. The tests then read back state, lists,
 * counts and reports. Their numbers rely on the orders this instance created being the only ones
 * matching its own Guids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LanveNo.Model;
using Xunit;

namespace LanveNo.Tests
{
    /// <summary>
    /// Work orders through BLL.WorkOrder on a project menu, a logical device and users of their own.
    /// </summary>
    [Collection("Database")]
    public class WorkOrderTests : IDisposable
    {
        /// <summary>
        /// The test class creates this instance directly, and all tests call it; it is not shared
        /// across test instances.
        /// </summary>
        private readonly LanveNo.BLL.WorkOrder bll = new LanveNo.BLL.WorkOrder();
        private readonly List<Guid> changed = new List<Guid>();
        private readonly Guid project = Guid.NewGuid(), menu = Guid.NewGuid(), device = Guid.NewGuid(), fault = Guid.NewGuid();
        private readonly Guid creator = Guid.NewGuid(), allot = Guid.NewGuid(), handler = Guid.NewGuid(), checker = Guid.NewGuid();
        /// <summary>
        /// Set one minute back, so that date-filtered queries and the report period include orders
        /// created during the test.
        /// </summary>
        private readonly DateTime since = DateTime.Now.AddMinutes(-1);

        public WorkOrderTests()
        {
            // Appends each announced order id. For example, creation followed by distribution
            // gives [id, id], and a refused second distribution leaves the count at 2.
            bll.WorkOrderDataChanged += changed.Add;
            // The project row is its own ProjectMenuID and names allot as ProjectUserID.
            // GetProjectUserID reaches it from the order through device, then pump room, then
            // project.
            Config.Sql("insert into ModuleMenu(MenuID,MenuName,ProjectMenuID,ProjectUserID) values (@p0,'project',@p0,@p1)", project, allot);
            Config.Sql("insert into ModuleMenu(MenuID,MenuName,ProjectMenuID) values (@p0,'pump room',@p1)", menu, project);
            Config.Sql("insert into LogicEquipment(LogicEquipID,LogicName,MenuID,InstallSite) values (@p0,'pump 1',@p1,'B1')", device, menu);
            Config.Sql("insert into CustomDictionary(DictionaryID,DictionaryName) values (@p0,'leak')", fault);
            // Only the handler gets the name "handler", so joined views can be checked by
            // HandleUserName text.
            foreach (var user in new[] { creator, allot, handler, checker })
                Config.Sql("insert into [User](UserID,Name,IsStop) values (@p0,@p1,0)", user, user == handler ? "handler" : "user");
        }

        public void Dispose()
        {
            // Orders go first, through the BLL, which also removes their detail and check rows.
            // The fixture rows they reference are deleted afterwards.
            bll.DeleteByLogicID(device);
            Config.Sql("delete from ModuleMenu where MenuID in (@p0,@p1)", project, menu);
            Config.Sql("delete from LogicEquipment where LogicEquipID=@p0", device);
            Config.Sql("delete from CustomDictionary where DictionaryID=@p0", fault);
            Config.Sql("delete from [User] where UserID in (@p0,@p1,@p2,@p3)", creator, allot, handler, checker);
        }

        /// <summary>
        /// PlanRepairTime 60 against RepairTime 30 is why the efficiency report counts the finished
        /// order as on time.
        /// </summary>
        private Guid NewOrder(Guid? logic = null) =>
            bll.Add(new SL_WorkOrder { OrderName = "leak", OrderTypeID = "1", LogicEquipID = logic ?? device, FaultTypeID = fault, CreateUserID = creator, PlanRepairTime = 60, RepairTime = 30 });

        /// <summary>
        /// One detail row assigns allot to handler and one check row names checker. Distributing
        /// moves the order from state 0 to state 1.
        /// </summary>
        private WorkOrderDistribute Distribution(Guid id) =>
            new WorkOrderDistribute { DetailList = { new SL_WorkDetailEx { OrderID = id, AllotUserID = allot, HandleUserID = handler } }, CheckList = { new WorkOrderCheck { OrderID = id, CheckUserID = checker } } };

        private Guid Distributed()
        {
            Guid id = NewOrder();
            Assert.True(bll.WorkOrderDistribute(Distribution(id)));
            return id;
        }

        /// <summary>
        /// Posts a single detail row for the given state. With change false the call still returns
        /// true, but the state does not move.
        /// </summary>
        private bool Step(Guid id, int state, Guid by, bool change = true) =>
            bll.WorkOrderOper(new List<SL_WorkDetailEx> { new SL_WorkDetailEx { OrderID = id, State = state, HandleUserID = by, HandleNote = "step " + state, IsChangeWork = change } }, state);

        /// <summary>
        /// Parses the named column, OrderID by default, of every row in the first table as Guid via
        /// its text.
        /// </summary>
        private static IEnumerable<Guid> Ids(DataSet ds, string column = "OrderID") =>
            ds.Tables[0].Rows.Cast<DataRow>().Select(r => new Guid(r[column].ToString()));

        [Fact]
        public void OrderIsCreatedAndDistributedOnce()
        {
            Guid id = NewOrder();
            Assert.Equal(new[] { id }, changed);
            Assert.Equal("0", bll.GetModel(id).State);

            // This second id in changed comes from distribution.
            Assert.True(bll.WorkOrderDistribute(Distribution(id)));
            Assert.Equal(new[] { id, id }, changed);
            SL_WorkOrder read = bll.GetModel(id);
            Assert.Equal("1", read.State);
            Assert.Equal(checker, read.CheckList.Single().CheckUserID);
            Assert.Equal(handler, Ids(bll.WorkOrderUserList(id), "HandleUserID").Single());
            Assert.Equal(allot, Ids(bll.GetWordOrderAllotUserID(id), "AllotUserID").Single());
            DataRow view = bll.GetWorkOrderData(new SL_V_WorkOrderSearch { OrderID = id }).Tables[0].Rows[0];
            Assert.Equal("handler pump 1 pump room", view["HandleUserName"] + " " + view["LogicName"] + " " + view["MenuName"]);
            Assert.Equal(allot, new Guid(bll.GetProjectUserID(id).ToString()));

            // Only an order still waiting for distribution (state 0) is distributed.
            Assert.False(bll.WorkOrderDistribute(Distribution(id)));
            Assert.Single(bll.WorkOrderUserList(id).Tables[0].Rows);
            Assert.Equal(2, changed.Count);
        }

        [Fact]
        public void OrderIsHandledThroughItsStatesToCheckingAndEvaluation()
        {
            Guid id = Distributed();
            Assert.True(Step(id, 2, handler));
            Assert.True(Step(id, 2, handler, change: false));
            Assert.Equal("2", bll.GetModel(id).State);
            Assert.True(Step(id, 4, handler));
            Assert.Equal("4", bll.GetModel(id).State);

            // Only the user named in the check list has check rights; the handler does not.
            Assert.False(bll.IsRightCheckWork(new CheckRight { OrderID = id, CheckUser = handler }).IsCheckRight);
            CheckRightResult right = bll.IsRightCheckWork(new CheckRight { OrderID = id, CheckUser = checker });
            // Before a result is recorded, the checker has the right but IsCheck is still false.
            Assert.True(right.IsCheckRight && !right.IsCheck);
            Assert.Contains(id, Ids(bll.GetCheckWorkOrder(new WorkOrderCheckQuery { CheckUserID = checker }, 1)));
            // Records check result 1 with state 5. CheckResult becomes 1 and IsCheck turns true.
            Assert.True(bll.WorkOrderCheckResult(new List<SL_WorkDetailEx> { new SL_WorkDetailEx { OrderID = id, State = 5, HandleUserID = checker } }, 1, 5));
            Assert.Equal(1, bll.GetModel(id).CheckResult);
            Assert.True(bll.IsRightCheckWork(new CheckRight { OrderID = id, CheckUser = checker }).IsCheck);

            Assert.False(bll.IsVisitor(id));
            // The visit is accepted after checking and leaves the state at 5. An order still at
            // state 1 is refused, as the next test shows.
            Assert.True(bll.WordOrderVisitor(new SL_WorkOrder { OrderID = id, VisitType = 1, Visitor = "owner", VisitResult = 1, VisitorTime = DateTime.Now }));
            SL_WorkOrder read = bll.GetModel(id);
            Assert.Equal("owner 1 5", read.Visitor + " " + read.VisitResult + " " + read.State);
            Assert.True(bll.IsVisitor(id));

            // The detail history holds one row per step: 1 from distribution, 2 twice, 4, and 5
            // from the check. The visit adds no row.
            Assert.Equal(new[] { 1, 2, 2, 4, 5 }, bll.GetOrderDetailData(id).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["State"])).OrderBy(s => s));
            Assert.Contains(bll.GetWorkHandleData(id).Tables[0].Rows.Cast<DataRow>(), r => r["StateName"].ToString() == "待审核" && r["HandleUserName"].ToString() == "handler");
            Assert.True(bll.GetStateIsExist(id, handler, 4));
            Assert.Equal(8, changed.Count); // IsVisitor's true answer is announced too
            // An empty detail list is refused.
            Assert.False(bll.WorkOrderOper(new List<SL_WorkDetailEx>(), 2));
        }

        [Fact]
        public void OpenOrdersAreHandedOverOrCancelledAndOnlyFinishedOnesVisited()
        {
            Guid id = Distributed();
            Guid other = Guid.NewGuid();
            Assert.False(bll.WordOrderVisitor(new SL_WorkOrder { OrderID = id, VisitType = 1 }));
            // The transfer replaces the handle user, so the previous handler no longer sees the
            // order as pending.
            Assert.True(bll.TransferOrder(new OperateOrderInfoEx { OrderID = id, AllotUserID = handler, HandleUserID = other, Reason = "away" }));
            Assert.Equal(other, Ids(bll.WorkOrderUserList(id), "HandleUserID").Single());
            Assert.Empty(bll.GetPendingWorkOrder(new WorkOrderQueryInfo { HandleUserID = handler }).Tables[0].Rows);
            Assert.Equal(id, Ids(bll.GetPendingWorkOrder(new WorkOrderQueryInfo { HandleUserID = other })).Single());

            // Cancelling sets state 7. Cancelling again and transferring a cancelled order both
            // return false.
            Assert.True(bll.WorkOrderCancel(id));
            Assert.Equal("7", bll.GetModel(id).State);
            Assert.False(bll.WorkOrderCancel(id));
            Assert.False(bll.TransferOrder(new OperateOrderInfoEx { OrderID = id, AllotUserID = other, HandleUserID = handler }));
        }

        [Fact]
        public void PendingAndMyOrdersAreListedByState()
        {
            // Three orders left at states 1, 2 and 4, so each state query returns exactly one of
            // them. The active list holds only states 1 and 2.
            Guid pending = Distributed(), processing = Distributed(), done = Distributed();
            Step(processing, 2, handler);
            Step(done, 4, handler);
            var query = new WorkOrderQueryInfo { HandleUserID = handler, ProjectID = project, StartTime = since };
            Assert.Equal(pending, Ids(bll.GetPendingWorkOrder(query)).Single());
            Assert.Equal(processing, Ids(bll.GetProcessingWorkOrder(query)).Single());
            Assert.Equal(done, Ids(bll.GetCompleteWorkOrder(query)).Single());
            Assert.Equal(new[] { pending, processing }.OrderBy(g => g), Ids(bll.GetAcitiveUserWorkOrderByUserID(handler)).OrderBy(g => g));

            DataRow mine = bll.GetMyOrderNum(handler, since).Tables[0].Rows[0];
            // One order each waiting, processing and done. Only the state-4 order awaits checking,
            // so the checker's waiting count is 1.
            Assert.Equal("1 1 1", mine["WaitingNum"] + " " + mine["ProcessingNum"] + " " + mine["DoneNum"]);
            Assert.Equal("1", bll.GetMyCheckOrderNum(checker, since).Tables[0].Rows[0]["WaitingNum"].ToString());

            // Only the state-1 order counts as new pending. UpdateIsRead brings the count to 0,
            // and UpdateWorkDetailIsView sets that row's IsVeiw flag.
            Assert.Equal(1, bll.GetNewPendingWorkOrderCount(handler, since));
            Assert.True(bll.UpdateIsRead(handler));
            Assert.Equal(0, bll.GetNewPendingWorkOrderCount(handler, since));
            Assert.True(bll.UpdateWorkDetailIsView(new OperateOrderInfo { OrderID = pending, HandleUserID = handler }));
            Assert.True(Convert.ToBoolean(bll.GetPendingWorkOrder(query).Tables[0].Rows[0]["IsVeiw"]));
        }

        [Fact]
        public void StatisticsAndReportsCountTheOrdersMade()
        {
            Guid open = Distributed(), done = Distributed();
            Step(done, 4, handler);
            // A single evaluation scoring 8 on the finished order makes the handler's average
            // score exactly 8.
            Config.Sql("insert into WorkOrderEvaluation(EvaluationID,OrderID,UserID,Score) values (@p0,@p1,@p2,8)", Guid.NewGuid(), done, creator);
            var search = new SL_V_WorkOrderSearch { CreateUserID = creator };
            // The period runs from since to one minute ahead, as text in yyyy-MM-dd HH:mm:ss.
            string[] period = { since.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss") };

            // One order rests at state 1 and one at state 4, and the rows come out ordered by
            // state.
            Assert.Equal("1:1 4:1", string.Join(" ", bll.GetStatisticsDataSet(search).Tables[0].Rows.Cast<DataRow>().Select(r => r["State"] + ":" + r["OrderCount"])));
            DataRow faults = bll.GetFaultStatisticDataSet(search).Tables[0].Rows[0];
            Assert.Equal("leak 2", faults["FaultTypeName"] + " " + faults["OrderCount"]);
            DataRow efficiency = bll.GetMaintenanceEfficiencyDataSet(search).Tables[0].Rows[0];
            Assert.Equal("handler 1 30 1", efficiency["HandleUserName"] + " " + efficiency["OrderCount"] + " " + efficiency["RepairTime"] + " " + efficiency["OnTimeCount"]);

            DataRow performance = bll.GetUserPerformance(period).Tables[0].Rows.Cast<DataRow>().Single(r => r["HandleUserID"].ToString() == handler.ToString());
            // The handler holds both orders, one of them finished, and the average score is the
            // single evaluation's 8.
            Assert.Equal("2 1 8", performance["OrderCount"] + " " + performance["FinishCount"] + " " + Convert.ToDecimal(performance["AvgScore"]).ToString("0"));
            DataRow report = bll.GetFixReport(period).Tables[0].Rows.Cast<DataRow>().Single(r => r["ProjectID"].ToString() == project.ToString());
            Assert.Equal("project 2 1", report["ProjectName"] + " " + report["OrderCount"] + " " + report["FinishCount"]);

            Assert.Equal(2, bll.GetWorkOrderCount(search));
            search.PageSize = 1;
            // Select is deferred, so PageIndex is set just before each page query when
            // Assert.Equal enumerates. Pages 1 and 2 of size 1 together hold both orders, compared
            // regardless of order.
            var pages = new[] { 1, 2 }.Select(i => { search.PageIndex = i; return Ids(bll.GetPagedWorkOrderData(search)).Single(); });
            Assert.Equal(new[] { open, done }.OrderBy(g => g), pages.OrderBy(g => g));
        }

        [Fact]
        public void OrdersOfALogicalDeviceAreDeletedWithTheirRecords()
        {
            Guid elsewhere = Guid.NewGuid();
            Guid id = Distributed(), kept = NewOrder(elsewhere);
            // Deletes the order on device together with its detail and check rows, and leaves the
            // order on another logic id. A second call finds nothing and returns false.
            Assert.True(bll.DeleteByLogicID(device));
            Assert.Null(bll.GetModel(id));
            Assert.Empty(bll.GetWorkOrderDetailByOrderID(id).Tables[0].Rows);
            Assert.Empty(bll.GetCheckUserData(id).Tables[0].Rows);
            Assert.NotNull(bll.GetModel(kept));
            Assert.False(bll.DeleteByLogicID(device));
            Assert.True(bll.Delete(kept));
        }
    }
}
