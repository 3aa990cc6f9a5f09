/*
 * Runs the acquisition side of the IO server. It builds a poll handler for each enabled
 * acquisition link, sends control requests to them and waits for replies, and keeps the running
 * handlers in step with the CommResource, Equipment and Signal tables. Start loads the repository,
 * starts the shared DataHandler, pushes empty values for disabled items, then starts the handlers
 * and the table monitors; Stop undoes this in reverse order. Replies are filed through Put by
 * packet index, and Control polls for them under m_ReplyPacketLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanveNo.Model;
using LanveNo.IOServerDll.IO;
using System.Diagnostics;
using LanveNo.Utils;
using LanveNo.DBUtility;
using LanveNo.Protocol;
using LanveNo.AOP;

namespace LanveNo.IOServerDll
{
    [Logger]
    public class App : AOPObject
    {
        /// <summary>
        /// Key:CommResource.Id
        /// </summary>
        private Dictionary<string, PollHandler> m_PollHandlers;

        /// <summary>
        /// 数据处理器
        /// </summary>
        private DataHandler m_DataHandler;

        /// <summary>
        /// 控制应答包队列
        /// </summary>
        private Dictionary<int, ReplyPacket> m_ReplyPackets;
        /// <summary>
        /// Guards every read and write of m_ReplyPackets, so Put and Control's polling loop never
        /// use the dictionary at the same time.
        /// </summary>
        private object m_ReplyPacketLock;

        /// <summary>
        /// 通信资源监视器
        /// </summary>
        private TableDataMonitor m_CommResourceMonitor;
        
        /// <summary>
        /// 设备监视器
        /// </summary>
        private TableDataMonitor m_EquipmentMonitor;

        /// <summary>
        /// 信号监视器
        /// </summary>
        private TableDataMonitor m_SignalMonitor;

        /// <summary>
        /// 重启锁
        /// </summary>
        private object m_RestartLock;

        public App()
        {
            m_PollHandlers = new Dictionary<string, PollHandler>();
            // DataHandler is created through Enterprise Library's PolicyInjection factory rather
            // than with new. This one instance is shared by every poll handler and by the event
            // pass-throughs below.
            m_DataHandler = Microsoft.Practices.EnterpriseLibrary.PolicyInjection.PolicyInjection.Create<DataHandler>();
            m_ReplyPackets = new Dictionary<int, ReplyPacket>();
            m_ReplyPacketLock = new object();
            m_RestartLock = new object();
            // Plugin DLLs are loaded once here, before any poll handler exists.
            DllLoader.Instance.LoadAll();
            LanveNo.BLL.SysParamter sysParamter = new LanveNo.BLL.SysParamter();
            // Read once here with a default of 0, then reread every minute by ClearMemory.
            ServerWorkMode = sysParamter.GetParamterValue<int>("ServerWorkMode",0);

            // ClearMemory never returns, so it holds a thread-pool thread for the life of the
            // process.
            System.Threading.ThreadPool.QueueUserWorkItem(ClearMemory);
        }

        /// <summary>
        /// Loops forever, once a minute. It logs a warning when private memory exceeds 800 MB
        /// (800*1024*1024 = 838,860,800 bytes), forces a full garbage collection and reloads
        /// ServerWorkMode. A failed reload is swallowed, so the previous mode stays in force.
        /// </summary>
        private void ClearMemory(object state)
        {
            while (true)
            {
                System.Threading.Thread.Sleep(1000 * 60);
                if (System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64 > 800 * 1024 * 1024)
                {
                    // The logged figure is whole megabytes; for example 900,000,000 bytes / 1024 /
                    // 1024 gives 858.
                    SysLogger.Warn("内存大小：" + System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64 / 1024 / 1024 + "MB");
                }
                System.GC.Collect();
                try
                {
                    LanveNo.BLL.SysParamter sysParamter = new LanveNo.BLL.SysParamter();
                    ServerWorkMode = sysParamter.GetParamterValue<int>("ServerWorkMode", 0);
                }
                catch { }
           }
        }

        #region 事件

        /// <summary>
        /// 数据接收事件
        /// </summary>
        public event DataReceivedEventHandler DataReceived
        {
            add
            {
                // Subscriptions go straight to the DataHandler, so subscribers are raised on its
                // worker thread, not on the thread that calls Start or Control.
                m_DataHandler.DataReceived += value;
            }

            remove
            {
                m_DataHandler.DataReceived -= value;
            }
            
        }

        /// <summary>
        /// 通信接收事件
        /// </summary>
        public event CommunicationReceivedEventHandler CommunicationReceived
        {
            add
            {
                m_DataHandler.CommunicationReceived += value;
            }

            remove
            {
                m_DataHandler.CommunicationReceived -= value;
            }
        }

        /// <summary>
        /// 通信资源接收事件
        /// </summary>
        public event CommResourceReceivedEventHandler CommResourceReceived
        {
            add
            {
                m_DataHandler.CommResourceReceived += value;
            }

            remove
            {
                m_DataHandler.CommResourceReceived -= value;
            }
        }

        #endregion

        #region 启停

        /// <summary>
        /// Data must be loaded and the DataHandler running before the monitors start, because the
        /// monitor callbacks read and change the repository and the handlers.
        /// </summary>
        public void Start()
        {
            StartIn();
            StartMonitorChange();
        }

        /// <summary>
        /// Written by the constructor and by ClearMemory's thread, and read by the three
        /// table-change handlers. The value 2 makes all three return without applying anything.
        /// </summary>
        private int ServerWorkMode = 0;

        private void StartIn()
        {
            SysLogger.Warn("初始化数据...");
            Repository.Instance.Initialize();
            SysLogger.Warn("启动数据处理器...");
            // The DataHandler must be running before SendDisableValue, because Handler_T.Put
            // silently drops items while IsRunning is false.
            m_DataHandler.Start();
            SysLogger.Warn("发送未启用的通信资源、设备和信号的数值");
            SendDisableValue();
            SysLogger.Warn("启动采集处理器...");
            StartGatherHandlers();
            SysLogger.Warn("启动成功");
        }

        /// <summary>
        /// Monitors are stopped first, so no table-change callback can start or rebuild a handler
        /// while the handlers are being torn down.
        /// </summary>
        public void Stop()
        {
            StopMonitorChange();
            StopIn();
        }

        private void StopIn()
        {
            // Any exception during shutdown is swallowed. If an earlier step throws, later steps
            // such as Repository.Destroy do not run and nothing is logged.
            try
            {
                SysLogger.Warn("停止采集处理器...");
                StopGatherHandlers();
                SysLogger.Warn("停止数据处理器...");
                m_DataHandler.Stop();
                SysLogger.Warn("销毁数据...");
                Repository.Instance.Destroy();
                SysLogger.Warn("停止成功");
            }
            catch
            {
            }
        }

        #endregion

        #region 控制

        /// <summary>
        /// 控制采集端
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public SysErrorCode Control(ControlPacket packet, int timeout)
        {
            // timeout is in seconds. The packet is wrapped with an Index from IdCreator, which is
            // unique in the process, and the reply is filed under that key.
            SysLogger.Info(string.Format("接收到控制包 设备Id：{0}，信号Id：{1}，值：{2}", packet.EquipmentId, packet.SignalId, packet.Value));
            ControlPacketEx packetEx = new ControlPacketEx();
            packetEx.Index = IdCreator.GetUniqueId();
            packetEx.Packet = packet;

            SysLogger.Info("Control enqueen:" + packet.SignalId);
            // Dispatch can file a reply synchronously, such as EquipmentNotExists, so the first
            // poll below may return at once.
            DispatchControl(packetEx);
            SysLogger.Info("Control enqueen end");
            // Stays ControlFailed if no reply appears in time.
            SysErrorCode result = SysErrorCode.ControlFailed;
            Stopwatch timer = new Stopwatch();
            timer.Start();
            // Checks every 50 ms until a reply for this Index appears or timeout seconds pass;
            // timeout 3 gives about 60 checks. The reply is removed as it is read. Because the
            // condition is tested after the body, timeout 0 still checks once.
            do
            {
                lock (m_ReplyPacketLock)
                {
                    if (m_ReplyPackets.ContainsKey(packetEx.Index)){
                        result = (SysErrorCode)m_ReplyPackets[packetEx.Index].ErrorCode;
                        m_ReplyPackets.Remove(packetEx.Index);
                        break;
                    }
                }
                System.Threading.Thread.Sleep(50);
            }
            while (timer.Elapsed.TotalSeconds < timeout);
            timer.Stop();

            return result;
        }

        /// <summary>
        /// 控制分发
        /// </summary>
        /// <param name="packetEx"></param>
        private void DispatchControl(ControlPacketEx packetEx)
        {
            // Unknown equipment gets an immediate EquipmentNotExists reply instead of being
            // queued. So does equipment whose link has no handler; at startup, disabled, project
            // and sync links are given none.
            string commResourceId = Repository.Instance.GetCommResourceByEquipment(packetEx.Packet.EquipmentId);
            if (commResourceId == null || !m_PollHandlers.ContainsKey(commResourceId))
            {
                ReplyPacket replyPacket = new ReplyPacket();
                replyPacket.ErrorCode = (int)SysErrorCode.EquipmentNotExists;
                Put(packetEx.Index, replyPacket);
                return;
            }

            m_PollHandlers[commResourceId].Put(packetEx);
        }

        #endregion

        /// <summary>
        /// 插入应答包到队列中
        /// </summary>
        /// <param name="index"></param>
        /// <param name="packet"></param>
        internal void Put(int index, ReplyPacket packet)
        {
            // Dictionary.Add throws if the index already holds a reply.
            lock (m_ReplyPacketLock)
            {

                m_ReplyPackets.Add(index, packet);
            }
        }

        #region 方法

        /// <summary>
        /// 启动采集处理器
        /// </summary>
        private void StartGatherHandlers()
        {
            IEnumerable<CommResource> commResources = Repository.Instance.GetCommResources();
            foreach (CommResource commResource in commResources)
            {
                // Only enabled links that are neither project nor sync links get a handler at
                // startup.
                if (!commResource.Enable || commResource.IsProject||commResource.IsSyncData)
                {
                    continue;
                }

                StartGatherHandler(commResource);
            }
        }

        /// <summary>
        /// 启动采集处理器
        /// </summary>
        /// <param name="commResource"></param>
        private void StartGatherHandler(CommResource commResource)
        {
            PollHandler pollHandler = GetPollHandlerByCommResource(commResource);

            // Add throws if the link id already has a handler, so this suits only ids not yet in
            // m_PollHandlers.
            m_PollHandlers.Add(commResource.Id, pollHandler);
            pollHandler.Start();
        }

        private PollHandler GetPollHandlerByCommResource(CommResource commResource)
        {
            PollHandler pollHandler = null;
            // Picks the handler class from the link's protocol code, with TCP further split by
            // IsTcpServer. Any other protocol code leaves the result null.
            switch (commResource.Protocal)
            {
                case (int)CommProtocol.SerialPortProtocol:
                    pollHandler = new SerialPortHandler(commResource, m_DataHandler, this);
                    break;
                case (int)CommProtocol.TCPIPProtocol:
                    if(commResource.IsTcpServer)
                        pollHandler = new TCPServerHandler(commResource, m_DataHandler, this);
                    else
                        pollHandler = new TCPClientHandler(commResource, m_DataHandler, this);
                    break;
                case (int)CommProtocol.UDPProtocol:
                    pollHandler = new UDPHandler(commResource, m_DataHandler, this);
                    break;
                case (int)CommProtocol.OPCProtocol:
                    pollHandler = new OPCHandler(commResource, m_DataHandler, this);
                    break;
            }
            return pollHandler;
        }

        /// <summary>
        /// 停止采集处理器
        /// </summary>
        private void StopGatherHandlers()
        {
            // Every handler is told to stop first, then all share a single one-second wait before
            // any is joined, so they wind down together rather than one by one. An exception
            // inside a loop ends that loop.
            try
            {
                foreach (PollHandler pollHandler in m_PollHandlers.Values)
                {
                    pollHandler.Stop();
                }
            }
            catch (Exception ex)
            {
                SysLogger.Warn(string.Format("pollHandler.Stop() Error:{0}", ex.Message));
            }
            System.Threading.Thread.Sleep(1000);
            try
            {
                foreach (PollHandler pollHandler in m_PollHandlers.Values)
                {
                    pollHandler.Join();
                }
            }
            catch (Exception ex)
            {
                SysLogger.Warn(string.Format("pollHandler.Join() Error:{0}", ex.Message));
            }
            // Cleared so that a later Start can add the same link ids again.
            m_PollHandlers.Clear();
        }

        #endregion

        #region 监视数据变化

        private void StartMonitorChange()
        {
            m_CommResourceMonitor = new TableDataMonitor("CommResource", "Id", "RowVersion", 5000);
            m_CommResourceMonitor.SQLWhere = "IsProject='False' and IsSyncData='False'";//只监视采集端的通信资源
            m_CommResourceMonitor.TableDataChanged += new OnTableDataChanged(m_CommResourceMonitor_TableDataChanged);
            m_CommResourceMonitor.Start();

            m_EquipmentMonitor = new TableDataMonitor("Equipment", "Id", "RowVersion", 5000);
            m_EquipmentMonitor.TableDataChanged += new OnTableDataChanged(m_EquipmentMonitor_TableDataChanged);
            m_EquipmentMonitor.Start();

            // Signals are keyed by No, not Id, so the ids passed to the signal handler are No
            // values.
            m_SignalMonitor = new TableDataMonitor("Signal", "No", "RowVersion", 5000);
            m_SignalMonitor.TableDataChanged += new OnTableDataChanged(m_SignalMonitor_TableDataChanged);
            m_SignalMonitor.Start();
        }


        /// <summary>
        /// Unsubscribes and stops the signal, equipment and link monitors in that order. Any
        /// exception is logged and ends the sequence.
        /// </summary>
        private void StopMonitorChange()
        {
            try
            {
                if (m_SignalMonitor != null)
                    m_SignalMonitor.TableDataChanged -= new OnTableDataChanged(m_SignalMonitor_TableDataChanged);
                m_SignalMonitor.Stop();

                m_EquipmentMonitor.TableDataChanged -= new OnTableDataChanged(m_EquipmentMonitor_TableDataChanged);
                m_EquipmentMonitor.Stop();

                m_CommResourceMonitor.TableDataChanged -= new OnTableDataChanged(m_CommResourceMonitor_TableDataChanged);
                m_CommResourceMonitor.Stop();
            }
            catch(Exception ex) 
            {
                SysLogger.Warn(string.Format("StopMonitorChange Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Each non-empty id list is applied in turn, so inserts, updates and deletes reported
        /// together are all applied in that call.
        /// </summary>
        private void m_SignalMonitor_TableDataChanged(object sender, string insertIds, string updateIds, string deleteIds)
        {
            if (ServerWorkMode == 2)
            {
                return;
            }
            try
            {
                // m_RestartLock serializes all three change handlers, which are raised by separate
                // monitors, so repository and handler updates from different tables never
                // interleave.
                lock (m_RestartLock)
                {
                    SysLogger.Warn("Signal表监测到变化");
                    if (!string.IsNullOrEmpty(insertIds))
                    {
                        Repository.Instance.AddSingals(insertIds);
                    }
                    if (!string.IsNullOrEmpty(updateIds))
                    {
                        Repository.Instance.UpdateSingals(updateIds);
                    }
                    if (!string.IsNullOrEmpty(deleteIds))
                    {
                        Repository.Instance.DestroySignalByIDs(deleteIds);
                    }
                    SysLogger.Warn("Signal表监测变化重启成功");
                }
            }
            catch (Exception ex)
            {
                SysLogger.Warn(string.Format("m_SignalMonitor_TableDataChanged Error:{0}", ex.Message));
            }
        }

        private void m_EquipmentMonitor_TableDataChanged(object sender, string insertIds, string updateIds, string deleteIds)
        {
            if (ServerWorkMode == 2)
            {
                return;
            }
            try
            {
                lock (m_RestartLock)
                {
                    SysLogger.Warn("Equipment表监测到变化");
                    if (!string.IsNullOrEmpty(insertIds))
                    {
                        // insertIds may be a comma-separated list, so each equipment id is handled
                        // separately.
                        foreach (string eqId in insertIds.Split(','))
                        {
                            Repository.Instance.AddEquipment(eqId);
                            Equipment equipment = Repository.Instance.GetEquipment(eqId);
                            // The equipment is added to the repository first, so GetEquipment can
                            // find it and the handler for its link can load its DLL.
                            m_PollHandlers[equipment.CommResourceId].AddDLL(eqId);
                        }
                    }
                    if (!string.IsNullOrEmpty(updateIds))
                    {
                        // The repository is refreshed before the loop, so each GetEquipment
                        // returns the updated row, including Enable.
                        Repository.Instance.UpdateEquipments(updateIds);
                        string[] eqIds = updateIds.Split(',');
                        foreach (string eqId in eqIds)
                        {
                            Equipment equipment = Repository.Instance.GetEquipment(eqId);
                            m_PollHandlers[equipment.CommResourceId].UpdateDLL(eqId);
                            // For a disabled device, an empty value is sent through its link's
                            // handler for each of its signals.
                            if (!equipment.Enable)
                            {
                                var signalIds = Repository.Instance.GetSignalIds(equipment.Id);
                                foreach (var id in signalIds)
                                {
                                    m_PollHandlers[equipment.CommResourceId].SendDataPacket(equipment.Id, id, "", "");
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(deleteIds))
                    {
                        // Deleted equipment is removed from the repository only; no poll handler
                        // is called here.
                        Repository.Instance.DestroyEquipmentsByID(deleteIds);
                    }
                    SysLogger.Warn("Equipment表监测变化重启成功");
                }
            }
            catch (Exception ex)
            {
                SysLogger.Warn(string.Format("m_EquipmentMonitor_TableDataChanged Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Handles each updated link id in turn. An update stops the existing handler and restarts it only
        /// if the link is enabled and acquisition-side; otherwise link status false and empty
        /// signal values are pushed for every device on it.
        /// </summary>
        private void m_CommResourceMonitor_TableDataChanged(object sender, string insertIds, string updateIds, string deleteIds)
        {
            if (ServerWorkMode == 2)
            {
                return;
            }
            try
            {
                lock (m_RestartLock)
                {
                    SysLogger.Warn("CommResource表监测到变化");
                    if (!string.IsNullOrEmpty(insertIds))
                    {
                        foreach (string insertId in insertIds.Split(','))
                        {
                            // An inserted link is added to the repository and read back through
                            // the BLL. Only an enabled link gets a started handler; the monitor's
                            // SQLWhere already limits changes to acquisition-side links.
                            Repository.Instance.AddCommResourceToListByID(insertId);
                            LanveNo.BLL.CommResource commResourcebll = new LanveNo.BLL.CommResource();
                            CommResource comreModel = commResourcebll.GetModel(insertId);
                            if (comreModel.Enable)
                            {
                                StartGatherHandler(comreModel);
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(updateIds))
                    {
                        foreach (string updateId in updateIds.Split(','))
                        {
                            LanveNo.BLL.CommResource commResourcebll = new LanveNo.BLL.CommResource();
                            CommResource comreModel = commResourcebll.GetModel(updateId);
                            // The fresh row replaces the cached one before the handler is touched.
                            Repository.Instance.UpdateCommResources(comreModel);
                            // An existing handler gets the new row and is stopped (Stop,
                            // one-second wait, Join) but stays in the dictionary. A link without a
                            // handler gets a new, unstarted one. Either way, the step below finds
                            // an entry for the id.
                            if (m_PollHandlers.ContainsKey(comreModel.Id))
                            {
                                m_PollHandlers[updateId].m_CommResource = comreModel;
                                StopPollHandler(comreModel.Id);
                            }
                            else
                            {
                                var pollHandler = GetPollHandlerByCommResource(comreModel);
                                m_PollHandlers.Add(comreModel.Id, pollHandler);
                            }
                            if (comreModel.Enable && !comreModel.IsProject && !comreModel.IsSyncData)
                            {
                                m_PollHandlers[updateId].Start();
                            }
                            else
                            {
                                m_PollHandlers[updateId].SendCommResourcePacket(comreModel.Id, false, false,false);
                                IEnumerable<string> eqIds = Repository.Instance.GetEquipmentIds(updateId);
                                foreach (var eqId in eqIds)
                                {
                                    var model = Repository.Instance.GetEquipment(eqId);
                                    var signalIds = Repository.Instance.GetSignalIds(model.Id);
                                    foreach (var id in signalIds)
                                    {
                                        m_PollHandlers[updateId].SendDataPacket(model.Id, id, "", "");
                                    }
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(deleteIds))
                    {
                        foreach (string deleteId in deleteIds.Split(','))
                        {
                            // Handlers are matched by their link's Id. The loop breaks right after
                            // Remove, because changing the dictionary invalidates the running
                            // enumeration.
                            foreach (PollHandler pollHandler in m_PollHandlers.Values)
                            {
                                if(pollHandler.m_CommResource.Id==deleteId){
                                    StopPollHandler(deleteId);
                                    m_PollHandlers.Remove(pollHandler.m_CommResource.Id);
                                    break;
                                }
                            }
                            // The repository entry is destroyed even when no handler matched.
                            Repository.Instance.DestroyCommResourcesByID(deleteId);
                        }
                    }
                    SysLogger.Warn("CommResource表监测变化重启成功");
                }
            }
            catch (Exception ex)
            {
                SysLogger.Warn(string.Format("m_CommResourceMonitor_TableDataChanged Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Runs the same stop, one-second wait and join sequence as StopGatherHandlers, for a
        /// single link. The handler stays in m_PollHandlers for the caller to restart or remove. A
        /// missing id makes the indexer throw inside each try, and that is only logged.
        /// </summary>
        private void StopPollHandler(string CommResourceID)
        {
            try
            {
                m_PollHandlers[CommResourceID].Stop();
            }
            catch (Exception ex)
            {
                SysLogger.Warn(string.Format("pollHandler.Stop() Error:{0}", ex.Message));
            }
            System.Threading.Thread.Sleep(1000);
            try
            {
                m_PollHandlers[CommResourceID].Join();
            }
            catch (Exception ex)
            {
                SysLogger.Warn(string.Format("pollHandler.join() Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Runs at startup and walks links, then devices, then signals, sending only for disabled
        /// items. A disabled link gets empty values for every signal under it plus a link-status
        /// false packet, and its devices are not checked further. A disabled device gets empty
        /// values plus a communication false packet. A disabled signal gets only an empty value.
        /// Nothing is sent for enabled items.
        /// </summary>
        private void SendDisableValue()
        {
            IEnumerable<CommResource> commResources = Repository.Instance.GetCommResources();
            foreach (CommResource commResource in commResources)
            {
                if (!commResource.Enable)
                {
                    SendCommResourceFailed(commResource.Id);
                    SendCommResourcePacketFailed(commResource.Id);
                    continue;
                }

                IEnumerable<string> equipmentIds = Repository.Instance.GetEquipmentIds(commResource.Id);
                foreach (string equipmentId in equipmentIds)
                {
                    Equipment equipment = Repository.Instance.GetEquipment(equipmentId);
                    if (!equipment.Enable)
                    {
                        SendEquipmentFailed(equipmentId);
                        SendCommunicationPacketFailed(equipmentId);
                        continue;
                    }

                    IEnumerable<string> signalIds = Repository.Instance.GetSignalIds(equipmentId);
                    foreach (string signalId in signalIds)
                    {
                        Signal signal = Repository.Instance.GetSignal(equipmentId, signalId);
                        if (!signal.Enable)
                        {
                            SendSignalFailed(equipmentId, signalId);
                            continue;
                        }
                    }
                }
            }
        }

        private void SendCommResourceFailed(string commResourceId)
        {
            IEnumerable<string> equipmentIds = Repository.Instance.GetEquipmentIds(commResourceId);
            foreach (string equipmentId in equipmentIds)
            {
                IEnumerable<string> signalIds = Repository.Instance.GetSignalIds(equipmentId);
                foreach (string signalId in signalIds)
                {
                    SendSignalFailed(equipmentId, signalId);
                }
            }
        }

        private void SendEquipmentFailed(string equipmentId)
        {
            IEnumerable<string> signalIds = Repository.Instance.GetSignalIds(equipmentId);
            foreach (string signalId in signalIds)
            {
                SendSignalFailed(equipmentId, signalId);
            }
        }

        private void SendSignalFailed(string equipmentId, string signalId)
        {
            // The cached value is cleared before the packet is queued, so both the repository and
            // DataReceived subscribers see null for this signal.
            Repository.Instance.SetData(equipmentId, signalId, null);

            DataPacket packet = new DataPacket();
            packet.Time = DateTime.Now;
            packet.EquipmentId = equipmentId;
            packet.SignalId = signalId;
            packet.Value = null;

            m_DataHandler.Put(packet);
        }

        private void SendCommResourcePacketFailed(string commResourceId)
        {
            CommResourcePacket packet = new CommResourcePacket();
            packet.Time = DateTime.Now;
            packet.CommResourceId = commResourceId;
            packet.Value = false;
            // Sent with Value false, IsFirst true and IsRepeated false;
            // SendCommunicationPacketFailed uses the same flags for a device.
            packet.IsFirst = true;
            packet.IsRepeated = false;

            m_DataHandler.Put(packet);
        }

        private void SendCommunicationPacketFailed(string equipmentId)
        {
            CommunicationPacket packet = new CommunicationPacket();
            packet.Time = DateTime.Now;
            packet.EquipmentId = equipmentId;
            packet.Value = false;
            packet.IsFirst = true;
            packet.IsRepeated = false;

            m_DataHandler.Put(packet);
        }

        #endregion
    }
}
