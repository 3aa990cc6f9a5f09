/*
 * Manages work orders through one LanveNo.DAL.WorkOrder instance and raises the
 * WorkOrderDataChanged event after writes that change an order. Each such method first calls the
 * data layer and fires the event only when that call reports success. The affected OrderID comes
 * from the returned ID, the model, the argument, or the first item of a list. Delete, DeleteList,
 * DeleteByLogicID and UpdateIsRead write without raising it, and all queries pass straight
 * through. WorkOrderDistribute is the only method that checks state first, reading the order with
 * GetWorkOrderData before asking the data layer to distribute it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.BLL
{
    /// <summary>
    /// 工单
    /// </summary>
    public class WorkOrder
    {
        #region 工单数据变化事件通知
        /// <summary>
        /// Handlers receive only the Guid of the changed order, not the order data.
        /// </summary>
        public delegate void WorkOrderDataChangedHanlder(Guid OrderID);
        /// <summary>
        /// Subscribers are held per WorkOrder instance, so a handler only hears about changes made
        /// through the instance it subscribed to.
        /// </summary>
        public event WorkOrderDataChangedHanlder WorkOrderDataChanged;

        //调用这个函数来触发WorkOrderDataChanged事件通知，
        private void DoWorkOrderDataChanged(Guid OrderID)
        {
            // Without subscribers the event is null and nothing is raised. With subscribers, every
            // handler runs synchronously before the calling method returns. An exception from a
            // handler reaches the caller after the data-layer call has already returned success.
            if (WorkOrderDataChanged != null)
                WorkOrderDataChanged(OrderID);
        }
        #endregion

        /// <summary>
        /// Every public method goes through this data-layer object; the class holds no other data.
        /// </summary>
        private readonly LanveNo.DAL.WorkOrder dal = new LanveNo.DAL.WorkOrder();

        /// <summary>
        /// 工单 默认构造函数
        /// </summary>
        public WorkOrder()
        {
            ;
        }

        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public Guid Add(LanveNo.Model.SL_WorkOrder model)
        {
            // The event is raised only when dal.Add returns an ID other than Guid.Empty, but the
            // ID is returned either way.
            Guid wordOrderID = dal.Add(model);
            if (wordOrderID != Guid.Empty)
            {
                DoWorkOrderDataChanged(wordOrderID);
            }
            return wordOrderID;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(LanveNo.Model.SL_WorkOrder model)
        {
            if (dal.Update(model))
            {
                // The event uses model.OrderID, so the model must carry the ID of the order being
                // updated.
                DoWorkOrderDataChanged(model.OrderID);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(Guid OrderID)
        {

            // Raises no WorkOrderDataChanged event, unlike Add and Update.
            return dal.Delete(OrderID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string OrderIDlist)
        {
            // The ID list is a single string handed to the data layer as is, and no event is
            // raised.
            return dal.DeleteList(OrderIDlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public LanveNo.Model.SL_WorkOrder GetModel(Guid OrderID)
        {

            // Returns whatever dal.GetModel gives; reads never raise the event.
            return dal.GetModel(OrderID);
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<LanveNo.Model.SL_WorkOrder> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Expects the DataSet to contain a table at index 0; its rows are converted by
            // DataTableToList.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<LanveNo.Model.SL_WorkOrder> DataTableToList(DataTable dt)
        {
            List<LanveNo.Model.SL_WorkOrder> modelList = new List<LanveNo.Model.SL_WorkOrder>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                LanveNo.Model.SL_WorkOrder model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // Null models are skipped, and zero rows return an empty list.
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得维修效率统计数据
        /// </summary>
        /// <param name="info">搜索条件</param>
        /// <returns>维修效率统计数据dataset</returns>
        public DataSet GetMaintenanceEfficiencyDataSet(SL_V_WorkOrderSearch info)
        {
            // Forwards to dal.GetMaintenaceEfficeencyDataDs with the search object unchanged.
            return dal.GetMaintenaceEfficeencyDataDs(info);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            // Uses this class's own GetList(string), so it reaches dal.GetList by the same path as
            // a filtered call.
            return GetList("");
        }

        /// <summary>
        /// 总记录条数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }
        /// <summary>
        ///  分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }


        /// <summary>
        /// 默认获取登录用户所有工单
        /// </summary>
        public DataSet GetWorkOrderData(LanveNo.Model.SL_V_WorkOrderSearch info)
        {
            // Shares SL_V_WorkOrderSearch with GetWorkOrderCount and GetPagedWorkOrderData;
            // WorkOrderDistribute also calls the same data-layer query as its pre-check.
            return dal.GetWorkOrderData(info);
        }

        /// <summary>
        /// 工单数目
        /// </summary>
        public int GetWorkOrderCount(LanveNo.Model.SL_V_WorkOrderSearch info)
        {
            // Counts orders for the same SL_V_WorkOrderSearch, so a caller can pair it with
            // GetPagedWorkOrderData to get the total.
            return dal.GetWorkOrderCount(info);
        }

        /// <summary>
        /// 工单列表--分页
        /// </summary>
        /// <param name="info">查询条件</param>
        /// <returns>工单列表</returns>
        public DataSet GetPagedWorkOrderData(LanveNo.Model.SL_V_WorkOrderSearch info)
        {
            return dal.GetPagedWorkOrderData(info);
        }

        /// <summary>
        /// 设备与检查结果
        /// </summary>
        /// <param name="LogicID">逻辑通道号</param>
        public DataSet GetWorkLogicEquipment(Guid LogicID)
        {
            // LogicID is forwarded unchanged; DeleteByLogicID uses the same key.
            return dal.GetWorkLogicEquipment(LogicID);
        }

        /// <summary>
        /// 工单操作填报工单
        /// </summary>
        public bool WorkOrderOper(List<SL_WorkDetailEx> info, int workOrderState)
        {
            // info must hold at least one item. After success the event is raised only for
            // info[0].OrderID, so a list spanning several orders notifies just the first.
            if (dal.WorkOrderOper(info, workOrderState))
            {
                DoWorkOrderDataChanged(info[0].OrderID);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 工单取消
        /// </summary>
        /// <param name="OrderID">OrderID</param>
        public bool WorkOrderCancel(Guid OrderID)
        {
            // A failed cancel returns false and leaves subscribers unnotified; only a true result
            // raises the event for OrderID.
            if (dal.WorkOrderCancel(OrderID))
            {
                DoWorkOrderDataChanged(OrderID);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 生成工单
        /// </summary>
        public bool WorkOrderDistribute(WorkOrderDistribute info)
        {
            // Pre-check for distribution: when DetailList has items, the order named by its first
            // item is looked up with State set to 0. If that lookup returns no rows, nothing is
            // distributed and false is returned.
            if (info.DetailList != null && info.DetailList.Count > 0)
            {
                SL_V_WorkOrderSearch query = new SL_V_WorkOrderSearch();
                query.OrderID = info.DetailList[0].OrderID;
                query.State = "0";
                // Assumes GetWorkOrderData returns a DataSet with a first table; only its row
                // count is used.
                DataSet ds = dal.GetWorkOrderData(query);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
            }
            // Runs whether or not DetailList was present, so a request that carries only a
            // CheckList skips the pre-check.
            if (dal.WorkOrderDistribute(info))
            {
                // The event ID comes from DetailList[0] when it has items, otherwise from
                // CheckList[0]. If both are empty or null, the method still returns true but
                // raises no event.
                if (info.DetailList != null && info.DetailList.Count > 0) //工单分配
                    DoWorkOrderDataChanged(info.DetailList[0].OrderID);
                else if (info.CheckList != null && info.CheckList.Count > 0)//维护巡检分配，
                    DoWorkOrderDataChanged(info.CheckList[0].OrderID);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 移交工单
        /// </summary>
        public bool TransferOrder(OperateOrderInfoEx info)
        {
            if (dal.TransferOrder(info))
            {
                // OperateOrderInfoEx supplies the OrderID used for the event.
                DoWorkOrderDataChanged(info.OrderID);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 填报检查结果
        /// </summary>
        public bool WorkOrderCheckResult(List<SL_WorkDetailEx> info, int CheckResult, int OrderState)
        {
            if (dal.WorkOrderCheckResult(info, CheckResult, OrderState))
            {
                // Like WorkOrderOper, this needs a non-empty list and notifies only for the first
                // item's OrderID. CheckResult and OrderState are passed through unchanged.
                DoWorkOrderDataChanged(info[0].OrderID);
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// 根据条件查询待办工单工单
        /// </summary>
        public DataSet GetPendingWorkOrder(WorkOrderQueryInfo query)
        {
            return dal.GetPendingWorkOrder(query);
        }

        /// <summary>
        /// 获取工单处理信息
        /// </summary>
        public DataSet GetWorkHandleData(Guid OrderID)
        {
            return dal.GetWorkHandleData(OrderID);
        }

        /// <summary>
        /// 查询处理中工单
        /// </summary>
        /// <param name="query">处理中工单查询条件</param>
        /// <returns>工单信息</returns>
        public DataSet GetProcessingWorkOrder(WorkOrderQueryInfo query)
        {
            return dal.GetProcessingWorkOrder(query);
        }

        /// <summary>
        /// get the stattistics of workorders
        /// </summary>
        /// <param name="info">search paras</param>
        /// <returns>the dataset of stattistics of workorders</returns>
        public DataSet GetStatisticsDataSet(SL_V_WorkOrderSearch info)
        {
            return dal.GetStatisticsDataSet(info);
        }



        /// <summary>
        /// get the data of fault statistics
        /// </summary>
        /// <param name="info">search paras</param>
        /// <returns>data of fault statistics</returns>
        public DataSet GetFaultStatisticDataSet(SL_V_WorkOrderSearch info)
        {
            return dal.GetFaultStatisticDataSet(info);
        }

        /// <summary>
        /// 查询已完成工单
        /// </summary>
        /// <param name="query">已完成工单查询条件</param>
        /// <returns>工单信息</returns>
        public DataSet GetCompleteWorkOrder(WorkOrderQueryInfo query)
        {
            // GetPendingWorkOrder, GetProcessingWorkOrder and GetCompleteWorkOrder all take a
            // WorkOrderQueryInfo and differ only in the data-layer query they call.
            return dal.GetCompleteWorkOrder(query);
        }

        /// <summary>
        /// 通过工单ID查询工单分发人ID
        /// </summary>
        /// <param name="orderID">工单ID</param>
        public DataSet GetWordOrderAllotUserID(Guid orderID)
        {
            return dal.GetWordOrderAllotUserID(orderID);
        }
        /// <summary>
        /// 根据用户信息查询工单详细设备列表
        /// </summary>
        /// <param name="OrderID">工单ID</param>
        /// <param name="HandleUserID">处理人ID</param>
        /// <param name="States">工单状态</param>
        public DataSet GetWorkOrderDetail(Guid OrderID, Guid HandleUserID,string States)
        {
            // States is a string here, while GetStateIsExist below takes a single Int32 state.
            return dal.GetWorkOrderDetail(OrderID, HandleUserID, States);
        }

        /// <summary>
        /// 通过状态查询是否存在该工单
        /// </summary>
        /// <param name="OrderID">工单ID</param>
        /// <param name="HandleUserID">处理人ID</param>
        /// <param name="state">状态</param>
        public bool GetStateIsExist(Guid OrderID, Guid HandleUserID, Int32 state)
        {
            return dal.GetStateIsExist(OrderID, HandleUserID, state);
        }

        /// <summary>
        /// 根据工单ID查询工单详细列表
        /// </summary>
        /// <param name="OrderID">工单ID</param>
        public DataSet GetWorkOrderDetailByOrderID(Guid OrderID)
        {
            return dal.GetWorkOrderDetailByOrderID(OrderID);
        }

        /// <summary>
        /// 查询维护巡检工单
        /// </summary>
        /// <param name="query">维护巡检查询条件</param>
        /// <param name="beforeday">超时点</param>
        public DataSet GetCheckWorkOrder(WorkOrderCheckQuery query, double beforeday)
        {
            // beforeday is a double, so fractional days can be passed; it is forwarded unchanged.
            return dal.GetCheckWorkOrder(query, beforeday);
        }

        /// <summary>
        /// 获取设备的下次到期日期
        /// </summary>
        public DataSet GetEquitMaintenanceInfo(MaintenanceQuery query)
        {
            return dal.GetEquitMaintenanceInfo(query);
        }

        /// <summary>
        /// 根据工单ID更新工单状态，上访请求，上访状态 根据state为4或5进行更新
        /// </summary>
        public bool WordOrderVisitor(SL_WorkOrder info)
        {
            if (dal.WordOrderVisitor(info))
            {
                // Raised for info.OrderID once the data layer accepts the update.
                DoWorkOrderDataChanged(info.OrderID);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 获取超时工单
        /// </summary>
        public DataSet GetWorkOrderOutTime(DateTime time)
        {
            return dal.GetWorkOrderOutTime(time);
        }


        /// <summary>
        /// 处理上访
        /// </summary>
        public bool IsVisitor(Guid OrderID)
        {
            if (dal.IsVisitor(OrderID))
            {
                // Reports the result of the data-layer call and, when it is true, raises the event
                // for OrderID.
                DoWorkOrderDataChanged(OrderID);
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// 获取工单的巡查计划编号和巡查计划数据
        /// </summary>
        public DataSet GetOrderCheckData(Guid OrderID)
        {
            return dal.GetOrderCheckData(OrderID);
        }

        /// <summary>
        /// 获取主工单
        /// </summary>
        /// <param name="query">查询条件</param>
        public DataSet GetMainOrderData(QueryMainWorkOrder query)
        {
            return dal.GetMainOrderData(query);
        }



        /// <summary>
        /// 获取工单详细
        /// </summary>
        /// <param name="OrderID">工单ID</param>
        public DataSet GetOrderDetailData(Guid OrderID)
        {
            return dal.GetOrderDetailData(OrderID);
        }

        /// <summary>
        /// 根据工单ID获取项目管理员ID
        /// </summary>
        /// <param name="orderID">工单ID</param>
        public object GetProjectUserID(Guid orderID)
        {
            // Returns the data layer's value typed as object, so callers must cast it themselves.
            return dal.GetProjectUserID(orderID);
        }

        /// <summary>
        /// 判断工单是否有权限检查
        /// </summary>
        public CheckRightResult IsRightCheckWork(CheckRight info)
        {
            // Returns a CheckRightResult from the data layer rather than a bool.
            return dal.IsRightCheckWork(info);
        }

        /// <summary>
        /// 获取工单处理人ID列表
        /// </summary>
        /// <param name="WorkID">工单ID</param>
        public DataSet WorkOrderUserList(Guid WorkID)
        {
            return dal.WorkOrderUserList(WorkID);
        }

        /// <summary>
        /// 根据终端删除工单模型
        /// </summary>
        /// <param name="LogicID">逻辑通道号</param>
        public bool DeleteByLogicID(Guid LogicID)
        {
            // Removes rows by LogicID without raising WorkOrderDataChanged.
            return dal.DeleteByLogicID(LogicID);
        }

        /// <summary>
        /// 更新工单的读取状态
        /// </summary>
        /// <param name="HandleUserID">工单处理人ID</param> 
        public bool UpdateIsRead(Guid HandleUserID)
        {
            // Updates by handler ID, not by order ID, and raises no event.
            return dal.UpdateIsRead(HandleUserID);
        }

        /// <summary>
        /// 查询最新待办工单数
        /// </summary>
        /// <param name="HandleUserID">处理人ID</param>
        /// <param name="StartTime">最近刷新时间</param>
        public int GetNewPendingWorkOrderCount(Guid HandleUserID, DateTime StartTime)
        {
            return dal.GetNewPendingWorkOrderCount(HandleUserID, StartTime);
        }

        /// <summary>
        /// 更新工单终端的查看状态
        /// </summary>
        /// <param name="OrderInfo">工单操作信息</param>
        public bool UpdateWorkDetailIsView(OperateOrderInfo OrderInfo)
        {
            if (dal.UpdateWorkDetailIsView(OrderInfo))
            {
                // The one view-state update that notifies subscribers, using OrderInfo.OrderID.
                DoWorkOrderDataChanged(OrderInfo.OrderID);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 查询智能分配工单待指派人
        /// </summary>
        /// <returns>数据集</returns>
        public DataSet GetSmartUserData()
        {
            return dal.GetSmartUserData();
        }

        /// <summary>
        /// 查询智能分配工单指定区域待指派人
        /// </summary>
        /// <param name="AreaID">区域ID</param>
        /// <returns>数据集</returns>
        public DataSet GetSmartUserDataByAreaID(Guid AreaID)
        {
            // Area-scoped form of GetSmartUserData; the AreaID is the only argument.
            return dal.GetSmartUserDataByAreaID(AreaID);
        }

        /// <summary>
        /// 查询已经分配WorkOrder
        /// </summary>
        public DataSet GetSmartWorkOrder(Guid OrderID)
        {
            return dal.GetSmartWorkOrder(OrderID);
        }


        /// <summary>
        /// 查询已分配巡检工单中的检查人ID
        /// </summary>
        public DataSet GetCheckUserData(Guid OrderID)
        {
            return dal.GetCheckUserData(OrderID);
        }

        /// <summary>
        /// 查询已分配工单的所有巡检人
        /// </summary>
        public DataSet GetCheckDataByOrderID(Guid OrderID)
        {
            return dal.GetCheckDataByOrderID(OrderID);
        }

        /// <summary>
        /// 根据工单ID查询工单详细的设备个数
        /// </summary>
        public DataSet GetWorkDetailByOrderID(Guid OrderID)
        {
            return dal.GetWorkDetailByOrderID(OrderID);
        }

        /// <summary>
        ///  查询指定人员的工单数量 (不区分工单类型)
        /// </summary>
        /// <param name="userID">人员ID</param>
        /// <param name="createTime">发生时间</param>
        public DataSet GetMyOrderNum(Guid userID, DateTime createTime)
        {
            // Like GetMyCheckOrderNum, takes a user ID and a DateTime and returns a DataSet rather
            // than an int count.
            return dal.GetMyOrderNum(userID, createTime);
        }

        /// <summary>
        /// 查询指定人员的巡检计划数量
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="createTime">发生时间</param>
        public DataSet GetMyCheckOrderNum(Guid userID, DateTime createTime)
        {
            return dal.GetMyCheckOrderNum(userID, createTime);
        }

        /// <summary>
        /// 查询可自动分配工单
        /// </summary>
        public DataSet GetAutoAllotData()
        {
            return dal.GetAutoAllotData();
        }

        /// <summary>
        /// 查询超时是否存在超时工单
        /// </summary>
        public DataSet GetTimeOutCountData(int time)
        {
            // time is an int here, while GetWorkOrderOutTime takes a DateTime.
            return dal.GetTimeOutCountData(time);
        }
        /// <summary>
        /// 获取工单数量
        /// </summary>
        public DataSet GetFixReport(string[] select)
        {
            // The select array is forwarded as is; GetFixReportPlus and GetFixReportPlusComplete
            // take the same string[] argument.
            return dal.GetFixReport(select);
        }

        /// <summary>
        /// 根据菜单编码查询工单
        /// </summary>
        public DataSet GetActiveWorkOrderByMenuID(string MenuID)
        {
            return dal.GetActiveWorkOrderByMenuID(MenuID);
        }

        /// <summary>
        /// 根据用户编号查询工单
        /// </summary>
        /// <param name="UserID">用户ID</param>
        public DataSet GetAcitiveUserWorkOrderByUserID(Guid UserID)
        {
            return dal.GetAcitiveUserWorkOrderByUserID(UserID);
        }

        /// <summary>
        /// 获取人员的工单处理信息
        /// </summary>
        /// <param name="selectStr">创建时间段</param>
        public DataSet GetUserPerformance(string[] selectStr)
        {
            // Forwards to the data layer's GetUserPerformanceReport; the method name differs, but
            // the array is passed unchanged.
            return dal.GetUserPerformanceReport(selectStr);
        }

        /// <summary>
        /// 获取工单数量,已完成工单，维保完成率统计
        /// </summary>
        public DataSet GetFixReportPlusComplete(string[] select)
        {
            return dal.GetFixReportPlusComplete(select);
        }


        /// <summary>
        /// 获取工单数量，包括关阀完成跟关阀验收
        /// </summary>
        public DataSet GetFixReportPlus(string[] select)
        {
            return dal.GetFixReportPlus(select);
        }

        /// <summary>
        /// 查询已完成并未自动分配巡检的工单
        /// </summary>
        public DataSet GetNoCheckOrder()
        {
            return dal.GetNoCheckOrder();
        }

        /// <summary>
        /// 查询已空出时间的巡检工单
        /// </summary>
        public DataSet GetTimeoutCheckOrder(DateTime hour)
        {
            // The value arrives as a DateTime, not as a number of hours, and is forwarded
            // unchanged.
            return dal.GetTimeoutCheckOrder(hour);
        }
        #endregion  BasicMethod
    }
}
