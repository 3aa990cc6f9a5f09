/*
 * Runs the polling loop for the equipment on one comm resource; subclasses fill in device access.
 * Run calls BeginRun, then loops while IsRunning, re-reading the resource's equipment every cycle.
 * For each enabled equipment with a loaded DLL it serves one queued control request and calls
 * Gather, then sleeps. Control requests arrive from other threads through Put and wait in a locked
 * queue. Helper methods turn results into packets for the DataHandler or replies for the App. The
 * Deal* methods keep debounced communication states in the Repository and report failures,
 * recoveries and a once-a-day repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanveNo.Model;
using LanveNo.DllBase;
using LanveNo.Utils;
using System.Threading;
using LanveNo.Protocol;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection;
using LanveNo.AOP;

namespace LanveNo.IOServerDll.IO
{
    [Logger]
    public abstract class PollHandler : Handler
    {
        /// <summary>
        /// Comm resource whose Id selects the polled equipment; its GatherTime and CommDelay drive
        /// timing and failure reporting.
        /// </summary>
        public CommResource m_CommResource;

        /// <summary>
        /// Equipment id to device DLL, filled by BeginRun, AddDLL and UpdateDLL. Run and Control
        /// act only on equipment present here.
        /// </summary>
        protected Dictionary<string, IDll> m_EquipmentId_Dll;

        /// <summary>
        /// Pending control requests. Put enqueues and GetControlPacketEx dequeues, both under
        /// m_ControlQueueLock.
        /// </summary>
        private Queue<ControlPacketEx> m_ControlQueue;
        private object m_ControlQueueLock;
        private DataHandler m_DataHandler;
        private App m_App;
        /// <summary>
        /// One Lua engine shared by subclass read and control programs. It holds the equipment id
        /// and value between calls, so callers set both before DoString and read GetValue
        /// afterwards.
        /// </summary>
        protected LuaLib m_LuaLib;

        public PollHandler(CommResource commResource, DataHandler dataHandler, App app)
        {
            m_CommResource = commResource;

            m_EquipmentId_Dll = new Dictionary<string, IDll>();

            // DataHandler and App are used through Enterprise Library policy injection wrappers,
            // so every packet and reply sent from this class passes through the wrapped instances.
            m_DataHandler = (DataHandler)PolicyInjection.Wrap(typeof(DataHandler), dataHandler);
            m_App = (App)PolicyInjection.Wrap(typeof(App), app);

            m_ControlQueue = new Queue<ControlPacketEx>();
            m_ControlQueueLock = new object();

            m_LuaLib = new LuaLib();
        }

        /// <summary>
        /// Callable from other threads because the queue is locked. Requests are served in arrival
        /// order by Control during the Run loop.
        /// </summary>
        public void Put(ControlPacketEx packetEx)
        {
            lock (m_ControlQueueLock)
            {
                m_ControlQueue.Enqueue(packetEx);
            }
        }

        /// <summary>
        /// Returns null when the queue is empty.
        /// </summary>
        protected ControlPacketEx GetControlPacketEx()
        {
            lock (m_ControlQueueLock)
            {
                if (m_ControlQueue.Count > 0) return m_ControlQueue.Dequeue();
            }
            return null;
        }

        /// <summary>
        /// Creates one DLL per enabled equipment on this comm resource. Equipment already in the
        /// map, missing, disabled, or whose DLL fails to load is skipped. Skipped equipment is not
        /// polled until AddDLL or UpdateDLL adds it.
        /// </summary>
        protected virtual void BeginRun()
        {
            IEnumerable<string> equipmentIds = Repository.Instance.GetEquipmentIds(m_CommResource.Id);
            foreach (string equipmentId in equipmentIds)
            {
                if (!IsRunning)
                {
                    break;
                }
                if (!m_EquipmentId_Dll.ContainsKey(equipmentId))
                {
                    Equipment equipment = Repository.Instance.GetEquipment(equipmentId);
                    if (equipment == null)
                    {
                        continue;
                    }
                    if (!equipment.Enable)
                    {
                        continue;
                    }
                    IDll dll = DllLoader.Instance.CreateDll(equipment.Dll);
                    if (dll == null)
                    {
                        continue;
                    }
                    m_EquipmentId_Dll.Add(equipmentId, dll);
                }
            }
        }

        protected virtual void EndRun()
        {
        }

        /// <summary>
        /// Serves at most one queued request per call. Rejections reply to the request index with
        /// SignalNotExists, SignalDenyWrite for a non-writeable signal, or SendRequestError when
        /// the equipment has no DLL. Otherwise the subclass overload writes and replies.
        /// </summary>
        protected virtual void Control()
        {
            ControlPacketEx packetEx = GetControlPacketEx();
            if (packetEx == null) return;
            Signal signal = Repository.Instance.GetSignal(packetEx.Packet.EquipmentId, packetEx.Packet.SignalId);
            if (signal == null)
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.SignalNotExists);
                return;
            }
            if (!signal.Writeable)
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.SignalDenyWrite);
                return;
            }
            IDll dll;
            if (!m_EquipmentId_Dll.TryGetValue(packetEx.Packet.EquipmentId, out dll))
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.SendRequestError);
                return;
            }
            Control(dll, packetEx, signal);
        }

        /// <summary>
        /// The default does nothing and sends no reply; subclasses override it to perform the
        /// write.
        /// </summary>
        protected virtual void Control(IDll dll, ControlPacketEx packetEx, Signal signal)
        { 
        }

        /// <summary>
        /// A loaded, enabled equipment gets a fresh DLL set to its current Address. A loaded
        /// equipment that is now missing or disabled keeps its old DLL. An unloaded, enabled
        /// equipment goes through AddDLL.
        /// </summary>
        public virtual void UpdateDLL(string EquipmentID)
        {

            var equipment = Repository.Instance.GetEquipment(EquipmentID);
            if (m_EquipmentId_Dll.ContainsKey(EquipmentID))
            {
                if (equipment != null && equipment.Enable)
                {
                    var modbusDll = (IModbusDll)DllLoader.Instance.CreateDll(equipment.Dll);
                    modbusDll.SetAddress(equipment.Address);
                    m_EquipmentId_Dll[EquipmentID] = modbusDll;
                }
            }
            else
            {
                if (equipment != null && equipment.Enable)
                    AddDLL(EquipmentID);
            }
        }

        /// <summary>
        /// Loads and registers the DLL for an enabled equipment and sets its Address through
        /// IModbusDll. Dictionary.Add throws if the id is already mapped, so callers check first,
        /// as UpdateDLL does.
        /// </summary>
        public virtual void AddDLL(string EquipmentID)
        {
            var equipment = Repository.Instance.GetEquipment(EquipmentID);
            if (equipment != null && equipment.Enable)
            {
                var modbusDll = (IModbusDll)DllLoader.Instance.CreateDll(equipment.Dll);
                if (modbusDll != null)
                {
                    modbusDll.SetAddress(equipment.Address);
                    m_EquipmentId_Dll.Add(EquipmentID, modbusDll);
                }
            }
        }

        /// <summary>
        /// The default does nothing; subclasses read the equipment and report through
        /// SendDataPacket and the DealEquipment methods.
        /// </summary>
        protected virtual void Gather(IDll dll, Equipment equipment)
        {
        }

        /// <summary>
        /// An exception from BeginRun or the loop ends polling for good and is logged. EndRun then
        /// runs in finally, and its own errors are logged separately so they don't hide the first
        /// one.
        /// </summary>
        protected override void Run()
        {
          
            try
            {
                BeginRun();
        
                while (IsRunning)
                {
                   
                    int equipmentCount = 0;
                   
                    // Equipment ids are re-read every cycle, so enable changes in the Repository
                    // take effect without a restart. Only equipment with a DLL in the map is
                    // actually polled.
                    IEnumerable<string> equipmentIds = Repository.Instance.GetEquipmentIds(m_CommResource.Id);
                    
                    foreach (string equipmentId in equipmentIds)
                    {
                        if (!IsRunning)
                        {
                            break;
                        }
                        Equipment equipment = Repository.Instance.GetEquipment(equipmentId);
                        if (equipment == null)
                        {
                            continue;
                        }
                        if (!equipment.Enable)
                        {
                            continue;
                        }
                        IDll dll;
                        if (!m_EquipmentId_Dll.TryGetValue(equipment.Id, out dll))
                        {
                            continue;
                        }
                        // Control runs before each Gather, so with N polled equipment up to N
                        // queued requests are served per cycle.
                        Control();
                    
                        Gather(dll, equipment);
                        equipmentCount++;
                    }

                    // With nothing to poll, queued requests are still served, one per second.
                    if (equipmentCount == 0)
                    {
                        Control();
                       
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        // GatherTime is in seconds. This pause follows any per-equipment pauses a
                        // subclass adds inside Gather.
                        Thread.Sleep(m_CommResource.GatherTime * 1000);
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogger.Error("PollHandler Error:" + this.GetType().FullName + " " + ex.ToString());
            }
            finally
            {
                try
                {
                    EndRun();
                }
                catch (Exception ex)
                {
                    SysLogger.Error("PollHandler EndRun Error:" + this.GetType().FullName + " " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Debounces failure of the comm resource through a CommState in the Repository. Value null
        /// means failing but not yet reported, false means the failure was reported, and true means
        /// working. A first failure only starts the timer. Once CommDelay seconds pass, a failure
        /// packet is sent and all the resource's signals are cleared. While the resource stays
        /// failed, the packet is repeated once per calendar day.
        /// </summary>
        protected void DealCommResourceFailed()
        {
            Repository.CommState commState = Repository.Instance.GetCommResourceCommState(m_CommResource.Id);
            if (commState == null)
            {
                commState = new Repository.CommState();
                commState.Value = null;
                commState.FailedTime = DateTime.Now;
                commState.SendTime = DateTime.MinValue;
                commState.IsFirst = true;
                Repository.Instance.SetCommResourceCommState(m_CommResource.Id, commState);
            }
            else
            {
                // A working resource becomes pending; nothing is sent yet.
                if (commState.Value == true)
                {
                    commState.Value = null;
                    commState.FailedTime = DateTime.Now;
                    Repository.Instance.SetCommResourceCommState(m_CommResource.Id, commState);
                }
                else if (commState.Value == null)
                {
                    DateTime time = DateTime.Now;
                    // Example: with CommDelay 30 and a first failure at 10:00:00, the first
                    // failing call after 10:00:30 reports the resource down.
                    if (time > commState.FailedTime.Value.AddSeconds(m_CommResource.CommDelay))
                    {
                        commState.Value = false;
                        commState.FailedTime = null;
                        commState.SendTime = time;
                        // IsFirst marks the first state report for this resource and is cleared
                        // once that report is sent.
                        SendCommResourcePacket(m_CommResource.Id, false, commState.IsFirst, false);
                        SendCommResourceFailed(m_CommResource.Id);
                        if (commState.IsFirst) commState.IsFirst  = false;
                        Repository.Instance.SetCommResourceCommState(m_CommResource.Id, commState);
                    }
                }
                else
                {
                    DateTime time = DateTime.Now;
                    // Only calendar dates are compared. A failure sent at 23:59 is repeated by the
                    // first failing call after midnight, with isRepeated true.
                    if (time.Date > commState.SendTime.Date)
                    {
                        commState.SendTime = time;
                        SendCommResourcePacket(m_CommResource.Id, false, false, true);
                        Repository.Instance.SetCommResourceCommState(m_CommResource.Id, commState);
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of DealCommResourceFailed, using the same CommState. An unknown state is
        /// reported as working at once. A pending failure is cleared silently, because nothing was
        /// reported for it. A reported failure sends a recovery packet, and a resource already
        /// working repeats its report once per calendar day.
        /// </summary>
        protected void DealCommResourceRestore()
        {
            Repository.CommState commState = Repository.Instance.GetCommResourceCommState(m_CommResource.Id);
            if (commState == null)
            {
                commState = new Repository.CommState();
                commState.Value = true;
                commState.FailedTime = null;
                commState.SendTime = DateTime.Now;
                commState.IsFirst = true;
                SendCommResourcePacket(m_CommResource.Id, true, commState.IsFirst,false);
                if (commState.IsFirst) commState.IsFirst = false;
                Repository.Instance.SetCommResourceCommState(m_CommResource.Id, commState);
            }
            else
            {
                if (commState.Value == null)
                {
                    commState.Value = true;
                    commState.FailedTime = null;
                    Repository.Instance.SetCommResourceCommState(m_CommResource.Id, commState);
                }
                else if (commState.Value == false)
                {
                    commState.Value = true;
                    commState.FailedTime = null;
                    commState.SendTime = DateTime.Now;
                    SendCommResourcePacket(m_CommResource.Id, true, commState.IsFirst, false);
                    if (commState.IsFirst) commState.IsFirst = false;
                    Repository.Instance.SetCommResourceCommState(m_CommResource.Id, commState);
                }
                else
                {
                    DateTime time = DateTime.Now;
                    if (time.Date > commState.SendTime.Date)
                    {
                        commState.SendTime = time;
                        SendCommResourcePacket(m_CommResource.Id, true, false, true);
                        Repository.Instance.SetCommResourceCommState(m_CommResource.Id, commState);
                    }
                }
            }
        }

        /// <summary>
        /// Sends a null value for every signal of every equipment on the resource; SendDataPacket
        /// stores and forwards these nulls.
        /// </summary>
        private void SendCommResourceFailed(string commResourceId)
        {
            IEnumerable<string> equipmentIds = Repository.Instance.GetEquipmentIds(commResourceId);
            foreach (string equipmentId in equipmentIds)
            {
                IEnumerable<string> signalIds = Repository.Instance.GetSignalIds(equipmentId);
                foreach(string signalId in signalIds)
                {
                    SendDataPacket(equipmentId, signalId, null, null);
                }
            }
        }

        /// <summary>
        /// Same debounce as DealCommResourceFailed, but per equipment. It uses the equipment's own
        /// CommDelay and communication packets, and sets the equipment's signals to null once the
        /// failure is reported.
        /// </summary>
        protected void DealEquipmentFailed(Equipment equipment)
        {
            Repository.CommState commState = Repository.Instance.GetEquipmentCommState(equipment.Id);
            if (commState == null)
            {
                commState = new Repository.CommState();
                commState.Value = null;
                commState.FailedTime = DateTime.Now;
                commState.SendTime = DateTime.MinValue;
                commState.IsFirst = true;
                Repository.Instance.SetEquipmentCommState(equipment.Id, commState);
            }
            else
            {
                if (commState.Value == true)
                {
                    commState.Value = null;
                    commState.FailedTime = DateTime.Now;
                    Repository.Instance.SetEquipmentCommState(equipment.Id, commState);
                }
                else if (commState.Value == null)
                {
                    DateTime time = DateTime.Now;
                    // FailedTime is set whenever the state becomes pending, so it has a value in
                    // this branch.
                    if (time > commState.FailedTime.Value.AddSeconds(equipment.CommDelay))
                    {
                        commState.Value = false;
                        commState.FailedTime = null;
                        commState.SendTime = time;
                        SendCommunicationPacket(equipment.Id, false, commState.IsFirst, false);
                        SendEquipmentFailed(equipment.Id);
                        if (commState.IsFirst)
                        {
                            commState.IsFirst = false;
                        }
                        Repository.Instance.SetEquipmentCommState(equipment.Id, commState);
                    }
                }
                else
                {
                    DateTime time = DateTime.Now;
                    if (time.Date > commState.SendTime.Date)
                    {
                        commState.SendTime = time;
                        SendCommunicationPacket(equipment.Id, false, false, true);
                        Repository.Instance.SetEquipmentCommState(equipment.Id, commState);
                    }
                }
            }
        }

        /// <summary>
        /// Same recovery rules as DealCommResourceRestore, applied to the equipment's CommState.
        /// OPCHandler.Gather calls it after a read that doesn't throw.
        /// </summary>
        protected void DealEquipmentRestore(Equipment equipment)
        {
            Repository.CommState commState = Repository.Instance.GetEquipmentCommState(equipment.Id);
            if (commState == null)
            {
                commState = new Repository.CommState();
                commState.Value = true;
                commState.FailedTime = null;
                commState.SendTime = DateTime.Now;
                commState.IsFirst =true;
                SendCommunicationPacket(equipment.Id, true, commState.IsFirst, false);
                if (commState.IsFirst) commState.IsFirst = false;
                Repository.Instance.SetEquipmentCommState(equipment.Id, commState);
            }
            else
            {
                if (commState.Value == null)
                {
                    commState.Value = true;
                    commState.FailedTime = null;
                    Repository.Instance.SetEquipmentCommState(equipment.Id, commState);
                }
                else if (commState.Value == false)
                {
                    commState.Value = true;
                    commState.FailedTime = null;
                    commState.SendTime = DateTime.Now;
                    SendCommunicationPacket(equipment.Id, true, commState.IsFirst, false);
                    if (commState.IsFirst) commState.IsFirst = false;
                    Repository.Instance.SetEquipmentCommState(equipment.Id, commState);
                }
                else
                {
                    DateTime time = DateTime.Now;
                    if (time.Date > commState.SendTime.Date)
                    {
                        commState.SendTime = time;
                        SendCommunicationPacket(equipment.Id, true, false, true);
                        Repository.Instance.SetEquipmentCommState(equipment.Id, commState);
                    }
                }
            }
        }

        /// <summary>
        /// Sends a null value for each of the equipment's signals, clearing their stored data.
        /// </summary>
        private void SendEquipmentFailed(string equipmentId)
        {
            IEnumerable<string> signalIds = Repository.Instance.GetSignalIds(equipmentId);
            foreach (string signalId in signalIds)
            {
                SendDataPacket(equipmentId, signalId, null,null);
            }
        }

        /// <summary>
        /// Queues a reply for the request identified by index; the error code goes out as its
        /// integer value.
        /// </summary>
        protected void SendReplyPacket(int index, SysErrorCode errorCode)
        {
            ReplyPacket packet = new ReplyPacket();
            packet.ErrorCode = (int)errorCode;
            m_App.Put(index, packet);
        }
        
        /// <summary>
        /// Stores and forwards one signal value. For ValueType 2, a parsable value is clamped to
        /// MinLimit and MaxLimit and then rounded by Sensitivity: "123.456" with MaxLimit 100 and
        /// Sensitivity 0.1 becomes "100.0". Other types, null and unparsable text pass through
        /// unchanged. The Repository is updated before the packet is queued.
        /// </summary>
        public void SendDataPacket(string equipmentId, string signalId, string value,string OriginalValue)
        {
            Signal signal = Repository.Instance.GetSignal(equipmentId, signalId);
            decimal decimalValue;
            if (signal.ValueType == 2)
            {
                if (decimal.TryParse(value, out decimalValue))
                {
                    if (signal.MaxLimit.HasValue && decimalValue > signal.MaxLimit.Value)
                        decimalValue = signal.MaxLimit.Value;
                    if (signal.MinLimit.HasValue && decimalValue < signal.MinLimit.Value)
                        decimalValue = signal.MinLimit.Value;
                    // Without a Sensitivity the clamped number is written back without rounding.
                    if (signal.Sensitivity.HasValue)
                        value = Round(decimalValue, signal.Sensitivity.Value);
                    else
                        value = decimalValue.ToString();
                    
                }
            }
            Repository.Instance.SetData(equipmentId, signalId, value);
            DataPacket packet = new DataPacket();
            packet.Time = DateTime.Now;
            packet.EquipmentId = equipmentId;
            packet.SignalId = signalId;
            packet.Value = value;
            packet.OriginalValue = OriginalValue;
            m_DataHandler.Put(packet);
        }

        /// <summary>
        /// Queues a comm resource state packet; isFirst and isRepeated come from the Deal methods'
        /// state handling.
        /// </summary>
        public void SendCommResourcePacket(string commResourceId, bool value, bool isFirst, bool isRepeated)
        {
            CommResourcePacket packet = new CommResourcePacket();
            packet.Time = DateTime.Now;
            packet.CommResourceId = commResourceId;
            packet.Value = value;
            packet.IsFirst = isFirst;
            packet.IsRepeated = isRepeated;
            m_DataHandler.Put(packet);
        }

        protected void SendCommunicationPacket(string equipmentId, bool value, bool isFirst , bool isRepeated )
        {
            CommunicationPacket packet = new CommunicationPacket();
            packet.Time = DateTime.Now;
            packet.EquipmentId = equipmentId;
            packet.Value = value;
            packet.IsFirst = isFirst;
            packet.IsRepeated = isRepeated;
            m_DataHandler.Put(packet);
        }

        /// <summary>
        /// Picks the number of decimal places from Sensitivity thresholds. Up to 0.000001 gives 6
        /// places, each tenfold step gives one fewer, up to 1 gives none, and above 1 the value is
        /// not rounded. Example: 0.05 falls under 0.1, so 12.345 becomes "12.3". Decimal Math.Round
        /// sends midpoints to even, so 2.5 becomes "2".
        /// </summary>
        private string Round(decimal value, decimal sensitivity)
        {
            if (sensitivity <= 0.000001M)
                return Math.Round(value, 6).ToString("F6");
            else if (sensitivity <= 0.00001M)
                return Math.Round(value, 5).ToString("F5");
            else if (sensitivity <= 0.0001M)
                return Math.Round(value, 4).ToString("F4");
            else if (sensitivity <= 0.001M)
                return Math.Round(value,3).ToString("F3");
            else if (sensitivity <= 0.01M)
                return Math.Round(value, 2).ToString("F2");
            else if (sensitivity <= 0.1M)
                return Math.Round(value, 1).ToString("F1");
            else if (sensitivity <= 1M)
                return Math.Round(value, 0).ToString();
            else
                return value.ToString();
        }

        /// <summary>
        /// Compares two value strings, first exactly (two nulls are equal), then as decimals, so
        /// "1.0" equals "1". If the texts differ and either one fails to parse, the result is
        /// false.
        /// </summary>
        protected bool IsValueEqual(string value1, string value2)
        {
            if (value1 == value2) return true;
            decimal value1Decimal;
            if (!decimal.TryParse(value1, out value1Decimal)) return false;
            decimal value2Decimal;
            if (!decimal.TryParse(value2, out value2Decimal)) return false;
            return value1Decimal == value2Decimal;
        }
    }
}
