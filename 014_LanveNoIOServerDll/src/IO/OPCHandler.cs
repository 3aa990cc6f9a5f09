/*
 * Reads and writes equipment signals on an OPC Data Access server during the inherited polling
 * cycle. BeginRun connects to the server at the comm resource's OpcUrl. It then builds one
 * subscription per loaded equipment, with an item for each enabled, non-virtual signal named by
 * its ChannelNo. The base Run loop calls Control for queued writes and Gather for each enabled
 * equipment that has a loaded DLL. Gather reads that equipment's subscription synchronously, runs
 * optional Lua read programs and forwards the values, while Control writes through a short-lived
 * subscription of its own. EndRun removes the subscriptions and disconnects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanveNo.Model;
using LanveNo.Protocol;
using LanveNo.DllBase;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection;
using LanveNo.AOP;

namespace LanveNo.IOServerDll.IO
{
    /// <summary>
    /// OPC specialisation of PollHandler. The base class supplies the equipment-to-DLL map, the
    /// control queue, the shared Lua engine and the reporting helpers used here.
    /// </summary>
    [Logger]
    public class OPCHandler : PollHandler
    {
        private Opc.Da.Server m_Server;
        /// <summary>
        /// Equipment id to the subscription created for it in BeginRun. Gather returns early for
        /// any equipment that is absent from this map.
        /// </summary>
        private Dictionary<string, Opc.Da.ISubscription> m_EquipmentId_Subscription;
        /// <summary>
        /// Items of each subscription, in the order they were passed to AddItems. ServerHandle is
        /// filled for those the server accepted, and EndRun removes them again.
        /// </summary>
        private Dictionary<Opc.Da.ISubscription, Opc.Da.Item[]> m_Items;
        /// <summary>
        /// Milliseconds Gather sleeps after each equipment. It is set in BeginRun and stays 0 when
        /// no equipment DLL was loaded.
        /// </summary>
        private int m_PollTime;

        public OPCHandler(CommResource commResource, DataHandler dataHandler, App app) :
            base(commResource, dataHandler, app)
        {
            m_Server = null;
            m_EquipmentId_Subscription = new Dictionary<string, Opc.Da.ISubscription>();
            m_Items = new Dictionary<Opc.Da.ISubscription, Opc.Da.Item[]>();

            m_PollTime = 0;

         
        }

        protected override void BeginRun()
        {
            base.BeginRun();
            // Spreads GatherTime (seconds) over the loaded equipment. With GatherTime 10 and 4
            // equipment, 10 * 1000 / 4 gives a 2500 ms pause after each Gather. Integer division
            // truncates, and the count check avoids dividing by zero.
            m_PollTime = m_EquipmentId_Dll.Count > 0 ? m_CommResource.GatherTime * 1000 / m_EquipmentId_Dll.Count : 0;
            // The server must be connected before any subscription is created below.
            m_Server = new Opc.Da.Server(new OpcCom.Factory(),
                new Opc.URL(m_CommResource.OpcUrl));
            m_Server.Connect();
            foreach (string equipmentId in m_EquipmentId_Dll.Keys)
            {
                // A stop request ends setup early. Equipment not yet processed gets no
                // subscription, so Gather skips it.
                if (!IsRunning)
                {
                    break;
                }
                Opc.Da.SubscriptionState subscriptionState = new Opc.Da.SubscriptionState();
                subscriptionState.Name = Guid.NewGuid().ToString();
                subscriptionState.ServerHandle = null;
                subscriptionState.ClientHandle = Guid.NewGuid().ToString();
                subscriptionState.Active = true;
                subscriptionState.UpdateRate = 1000;
                subscriptionState.Locale = null;
                Opc.Da.ISubscription subscription =
                    m_Server.CreateSubscription(subscriptionState);
                List<Opc.Da.Item> itemList = new List<Opc.Da.Item>();
                IEnumerable<string> signalIds = Repository.Instance.GetSignalIds(equipmentId);
                foreach (string signalId in signalIds)
                {
                    if (!IsRunning)
                    {
                        break;
                    }
                    // Missing, disabled and virtual signals get no OPC item. Virtual signals are
                    // filled only by their read program in Gather.
                    Signal signal = Repository.Instance.GetSignal(equipmentId, signalId);
                    if (signal == null)
                    {
                        continue;
                    }
                    if (!signal.Enable)
                    {
                        continue;
                    }
                    if (signal.Virtual)
                    {
                        continue;
                    }
                    Opc.Da.Item item = new Opc.Da.Item();
                    item.ClientHandle = Guid.NewGuid().ToString();
                    // ChannelNo is the OPC item name; Gather matches read results back to signals
                    // by this name.
                    item.ItemName = signal.ChannelNo;
                    item.Active = true;
                    itemList.Add(item);
                }
                Opc.Da.Item[] items = itemList.ToArray();
                // Results come back in item order, so results[i] belongs to items[i]. Rejected
                // items get no server handle but stay in the array that Gather passes to Read.
                Opc.Da.ItemResult[] results = subscription.AddItems(items);
                for (int i = 0; i < results.Length; i++)
                {
                    if (results[i].ResultID == Opc.ResultID.S_OK)
                        items[i].ServerHandle = results[i].ServerHandle;
                }
                // Dictionary.Add throws on a duplicate key. The keys come from the base map, so
                // each equipment appears once.
                m_EquipmentId_Subscription.Add(equipmentId, subscription);
                m_Items.Add(subscription, items);
            }
        }

        /// <summary>
        /// Runs from the base Run's finally block, which logs any error raised here. Items are
        /// removed before their subscription is cancelled, and the server is disconnected last.
        /// </summary>
        protected override void EndRun()
        {
            foreach (Opc.Da.ISubscription subscription in m_Items.Keys)
            {
                subscription.RemoveItems(m_Items[subscription]);
                m_Server.CancelSubscription(subscription);
            }
            m_Server.Disconnect();
        }

        /// <summary>
        /// Writes one control value to the signal's OPC item. Each handled outcome is answered by
        /// SendReplyPacket with a matching error code.
        /// </summary>
        protected override void Control(IDll dll, ControlPacketEx packetEx, Signal signal)
        {
            string value = packetEx.Packet.Value;
            // An optional Lua ControlCommand may rewrite the value. The shared engine needs the
            // equipment id and the input value set before DoString, and the result is read back
            // with GetValue.
            if (!string.IsNullOrEmpty(signal.ControlCommand))
            {
                try
                {
                    m_LuaLib.SetEquipmentId(signal.EquipmentId);
                    m_LuaLib.SetValue(value);
                    m_LuaLib.DoString(signal.Id, signal.ControlCommand);
                    value = m_LuaLib.GetValue();
                }
                catch
                {
                    // Any Lua failure is answered with ControlCommandError, and nothing is
                    // written.
                    SendReplyPacket(packetEx.Index, SysErrorCode.ControlCommandError);
                    return;
                }
            }
            // A null value, whether it came in the packet or from the script, is rejected with
            // InvalidValue.
            if (value == null)
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.InvalidValue);
                return;
            }
            // Each write creates a temporary one-item subscription, separate from the polling
            // ones. Exceptions while creating it or adding the item are not caught here and leave
            // this method without a reply.
            Opc.Da.SubscriptionState subscriptionState = new Opc.Da.SubscriptionState();
            subscriptionState.Name = "SetGroup";
            subscriptionState.ServerHandle = null;
            subscriptionState.ClientHandle = Guid.NewGuid().ToString();
            subscriptionState.Active = true;
            subscriptionState.UpdateRate = 1000;
            subscriptionState.Locale = null;
            Opc.Da.ISubscription subscription = m_Server.CreateSubscription(subscriptionState);
            Opc.Da.Item item = new Opc.Da.Item();
            item.ClientHandle = Guid.NewGuid().ToString();
            item.ItemName = signal.ChannelNo;
            item.Active = true;
            Opc.Da.Item[] items = new Opc.Da.Item[] { item };
            Opc.Da.ItemResult[] ress = subscription.AddItems(items);
            for (int i = 0; i < ress.Length; i++)
            {
                if (ress[i].ResultID == Opc.ResultID.S_OK)
                    items[i].ServerHandle = ress[i].ServerHandle;
            }

            try
            {
                Opc.Da.ItemValue itemValue = new Opc.Da.ItemValue();
                itemValue.ClientHandle = item.ClientHandle;
                itemValue.ItemName = item.ItemName;
                itemValue.ItemPath = item.ItemPath;
                itemValue.ServerHandle = item.ServerHandle;
                itemValue.Quality = Opc.Da.Quality.Good;
                itemValue.Value = value;
                itemValue.Timestamp = DateTime.Now;
                Opc.Da.ItemValue[] itemValues = new Opc.Da.ItemValue[] { itemValue };
                // Write returns one result per value. Only S_OK counts as success; any other
                // result, or an exception, replies OPCWriteError.
                Opc.IdentifiedResult[] itemResults = subscription.Write(itemValues);
                if (itemResults[0].ResultID == Opc.ResultID.S_OK)
                    SendReplyPacket(packetEx.Index, SysErrorCode.NoError);
                else
                    SendReplyPacket(packetEx.Index, SysErrorCode.OPCWriteError);
            }
            catch
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.OPCWriteError);
            }
            finally
            {
                // Runs on success and on failure, so no temporary subscription stays on the server
                // after a write.
                subscription.RemoveItems(items);
                m_Server.CancelSubscription(subscription);
            }
        }

        /// <summary>
        /// Polls one equipment. It reads the equipment's subscription, converts and reports each
        /// enabled signal, updates the equipment's communication state, then waits m_PollTime.
        /// </summary>
        protected override void Gather(IDll dll, Equipment equipment)
        {
            // Equipment without a subscription returns here, skipping the sleep at the end.
            if (!m_EquipmentId_Subscription.ContainsKey(equipment.Id)) return;
            Opc.Da.ISubscription subscription = m_EquipmentId_Subscription[equipment.Id];
            Opc.Da.Item[] items = m_Items[subscription];
            try
            {
                // If Read, or anything else in this block, throws, the equipment is marked failed
                // through DealEquipmentFailed instead of restored.
                Opc.Da.ItemValueResult[] itemValueResults = subscription.Read(items);
                Dictionary<string, Opc.Da.ItemValueResult> channelNo_ItemValueResult = new Dictionary<string, Opc.Da.ItemValueResult>();
                foreach (Opc.Da.ItemValueResult itemValueResult in itemValueResults)
                {
                    if (!IsRunning)
                    {
                        break;
                    }
                    // Results are indexed by item name. If two signals share a ChannelNo, only the
                    // first result is kept and both signals read it.
                    if (channelNo_ItemValueResult.ContainsKey(itemValueResult.ItemName)) 
                    { 
                        continue; 
                    }
                    channelNo_ItemValueResult.Add(itemValueResult.ItemName, itemValueResult);
                }

                IEnumerable<string> signalIds = Repository.Instance.GetSignalIds(equipment.Id);
                foreach (string signalId in signalIds)
                {
                    if (!IsRunning)
                    {
                        break;
                    }
                    Signal signal = Repository.Instance.GetSignal(equipment.Id, signalId);
                    if (signal == null)
                    {
                        continue;
                    }
                    if (!signal.Enable)
                    {
                        continue;
                    }
                    // Virtual signals skip the OPC lookup and reach the read program with a null
                    // value. Non-virtual signals are skipped when their result is missing, not
                    // S_OK, or null.
                    string value = null;
                    string OriginalValue = null;
                    if (!signal.Virtual)
                    {
                        if (!channelNo_ItemValueResult.ContainsKey(signal.ChannelNo))
                        {
                            continue;
                        }
                        Opc.Da.ItemValueResult itemValueResult = channelNo_ItemValueResult[signal.ChannelNo];
                        if (itemValueResult.ResultID != Opc.ResultID.S_OK)
                        {
                            continue;
                        }
                        if (itemValueResult.Value == null)
                        {
                            continue;
                        }
                        value = itemValueResult.Value.ToString();
                        // The raw OPC text is kept as OriginalValue next to whatever value the
                        // read program produces.
                        OriginalValue = value;
                    }
                    // The read program may transform or compute the value; a script error drops
                    // only this signal.
                    if (!string.IsNullOrEmpty(signal.ReadProgram))
                    {
                        try
                        {
                            m_LuaLib.SetEquipmentId(equipment.Id);
                            m_LuaLib.SetValue(value);
                            m_LuaLib.DoString(signal.Id, signal.ReadProgram);
                            value = m_LuaLib.GetValue();
                        }
                        catch
                        {
                            continue;
                        }
                    }
                    // A null here, such as a virtual signal with no read program, sends nothing
                    // for the signal.
                    if (value == null)
                    {
                        continue;
                    }
                    SendDataPacket(equipment.Id, signalId, value , OriginalValue );
                }
                // Reached even when some signals were skipped; only an exception counts as an
                // equipment failure.
                DealEquipmentRestore(equipment);
            }
            catch
            {
                DealEquipmentFailed(equipment);
            }
            // Pause after each equipment on both the success and the failure path.
            Thread.Sleep(m_PollTime);
        }
    }
}
