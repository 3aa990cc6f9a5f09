/*
 * Holds an in-memory copy of the comm resources, equipment and signals read through the BLL layer,
 * together with each signal's current value and time and the communication state of resources and
 * equipment. Initialize loads everything. The Add, Update and Destroy methods then patch single
 * entries after database changes, keeping m_CommResourceId_EquipmentIds and both signal indexes in
 * step with m_Equipments. Signals are indexed twice per equipment, by Id in m_Signals and by Name
 * in m_Signals2, and both indexes hold the same objects. Current values live in nested Hashtables
 * keyed by equipment id and then signal id, and neither Destroy nor the removal methods clear
 * them.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace LanveNo.IOServerDll
{
    /// <summary>
    /// 存储库
    /// </summary>
    public sealed class Repository
    {
        /// <summary>
        /// 通讯
        /// </summary>
        private Dictionary<string, Model.CommResource> m_CommResources;
        /// <summary>
        /// 通讯资源设备集合
        /// </summary>
        private Dictionary<string, List<string>> m_CommResourceId_EquipmentIds;
        /// <summary>
        /// 设备
        /// </summary>
        private Dictionary<string, Model.Equipment> m_Equipments;
        /// <summary>
        /// 设备信号
        /// </summary>
        private Dictionary<string, Dictionary<string, Model.Signal>> m_Signals;
        /// <summary>
        /// Holds the same signal objects as m_Signals, keyed by equipment id and then signal Name,
        /// and is read by GetSignalByName; when two signals of one equipment share a name, only the
        /// first one loaded is kept.
        /// </summary>
        private Dictionary<string, Dictionary<string, Model.Signal>> m_Signals2;
        /// <summary>
        /// 通讯资源通讯状态
        /// </summary>
        private Dictionary<string, CommState> m_CommResource_CommState;
        /// <summary>
        /// 设备通讯状态
        /// </summary>
        private Dictionary<string, CommState> m_Equipment_CommState;
        /// <summary>
        /// 通讯锁
        /// </summary>
        private ReaderWriterLockSlim m_CommLock;
        /// <summary>
        /// 设备Id_信号Id_数据
        /// </summary>
        private Hashtable m_Data;
        /// <summary>
        /// 设备Id_信号Id_数据Time
        /// </summary>
        private Hashtable m_DataTime;

        /// <summary>
        /// 构造函数
        /// </summary>
        private Repository()
        {
            m_CommResources = new Dictionary<string, Model.CommResource>();
            m_CommResourceId_EquipmentIds = new Dictionary<string, List<string>>();
            m_Equipments = new Dictionary<string, Model.Equipment>();
            m_Signals = new Dictionary<string, Dictionary<string, Model.Signal>>();
            m_Signals2 = new Dictionary<string, Dictionary<string, Model.Signal>>();
            m_CommResource_CommState = new Dictionary<string, CommState>();
            m_Equipment_CommState = new Dictionary<string, CommState>();
            m_CommLock = new ReaderWriterLockSlim();
            // The outer table maps an equipment id to an inner Hashtable of signal id to value
            // string; m_DataTime has the same shape with DateTime values.
            m_Data = new Hashtable();
            m_DataTime = new Hashtable();
        }

        private static Repository m_Instance = null;

        /// <summary>
        /// 内部实例
        /// </summary>
        public static Repository Instance
        {
            get
            {
                // The single shared instance is created on the first read of Instance.
                if (m_Instance == null)
                    m_Instance = new Repository();

                return m_Instance;
            }
        }

        /// <summary>
        /// Keeps only digits, commas and spaces, so "1, 2;x3" becomes "1, 23"; the result goes into
        /// the No in(...) filters and the id split in DestroySignalByIDs. Null gives an empty
        /// string.
        /// </summary>
        private static string ToNumberList(string ids)
        {
            if (ids == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (char c in ids)
            {
                if ((c >= '0' && c <= '9') || c == ',' || c == ' ')
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 从列表中移除通道
        /// </summary>
        public void DisposeCommResourceFromListByID(string id)
        {
            // Drops only the resource itself; its equipment list and comm state stay.
            m_CommResources.Remove(id);
        }

        /// <summary>
        /// 添加通道到列表
        /// </summary>
        public void AddCommResourceToListByID(string id)
        {
            BLL.CommResource bIOChannel = new BLL.CommResource();
            Model.CommResource IOChannel = bIOChannel.GetModel(id);
            // Keyed by the loaded model's Id; Dictionary.Add throws ArgumentException if that id
            // is already cached.
            m_CommResources.Add(IOChannel.Id, IOChannel);
        }

        /// <summary>
        /// 添加IO设备(新增设备时)
        /// </summary>
        public void AddEquipment(string EquipmentID)
        {
            BLL.Equipment bIOEquipment = new BLL.Equipment();
            Model.Equipment IOEquipments = bIOEquipment.GetModel(EquipmentID);
            // The model is loaded before the check, and an id that is already cached leaves both
            // maps untouched; the first equipment of a resource creates that resource's list.
            if (!m_Equipments.ContainsKey(EquipmentID))
            {
                m_Equipments.Add(IOEquipments.Id, IOEquipments);
                List<String> EquipmentIDs;
                if (!m_CommResourceId_EquipmentIds.TryGetValue(IOEquipments.CommResourceId, out EquipmentIDs))
                {
                    EquipmentIDs = new List<String>();
                    m_CommResourceId_EquipmentIds.Add(IOEquipments.CommResourceId, EquipmentIDs);
                }
                EquipmentIDs.Add(IOEquipments.Id);
            }
        }

        /// <summary>
        /// 添加IO信号
        /// </summary>
        public void AddSingals(string SingalsIds)
        {
            BLL.Signal bSignal = new BLL.Signal();
            // Signals are selected by their numeric No, not by Id.
            List<Model.Signal> Signals = bSignal.GetModelList(" No in(" + ToNumberList(SingalsIds) + ") ");
            foreach (Model.Signal Signal in Signals)
            {
                Dictionary<string, Model.Signal> Signalss;
                if (!m_Signals.TryGetValue(Signal.EquipmentId, out Signalss))
                {
                    Signalss = new Dictionary<string, Model.Signal>();
                    m_Signals.Add(Signal.EquipmentId, Signalss);
                }
                // An Id or Name that is already present keeps its existing object, so new data for
                // a known signal is ignored here; UpdateSingals is what replaces it.
                if (!Signalss.ContainsKey(Signal.Id)) Signalss.Add(Signal.Id, Signal);

                if (!m_Signals2.TryGetValue(Signal.EquipmentId, out Signalss))
                {
                    Signalss = new Dictionary<string, Model.Signal>();
                    m_Signals2.Add(Signal.EquipmentId, Signalss);
                }
                if (!Signalss.ContainsKey(Signal.Name)) Signalss.Add(Signal.Name, Signal);

                // A configured initial value overwrites the current value in m_Data, even for a
                // signal that was already cached.
                if (!string.IsNullOrEmpty(Signal.InitialValue))
                    SetData(Signal.EquipmentId, Signal.Id, Signal.InitialValue);
            }
        }

        /// <summary>
        /// 修改更新IO信号(readprogram、controlprogram)
        /// </summary>
        public void UpdateSingals(string SingalsIds)
        {
            BLL.Signal bSignal = new BLL.Signal();
            List<Model.Signal> Signals = bSignal.GetModelList(" No in(" + ToNumberList(SingalsIds) + ") ");
            foreach (Model.Signal Signal in Signals)
            {
                // Expects the signal's equipment to be present in both indexes; otherwise the
                // indexers throw KeyNotFoundException.
                m_Signals[Signal.EquipmentId][Signal.Id] = Signal;
                // Iterates over a copy of the name index because the index is modified inside the
                // loop. Entries are matched by No, so a rename removes the old name and adds the
                // new one; Add throws if another signal already owns the new name.
                foreach (Model.Signal item in new List<Model.Signal>(m_Signals2[Signal.EquipmentId].Values))
                {
                    if (item.No == Signal.No)
                    {
                        if (Signal.Name != item.Name)
                        {
                            m_Signals2[Signal.EquipmentId].Remove(item.Name);
                            m_Signals2[Signal.EquipmentId].Add(Signal.Name, Signal);
                        }
                        else
                            m_Signals2[Signal.EquipmentId][Signal.Name] = Signal;
                    }
                }
                if (!string.IsNullOrEmpty(Signal.InitialValue))
                    SetData(Signal.EquipmentId, Signal.Id, Signal.InitialValue);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            BLL.CommResource bIOChannel = new BLL.CommResource();
            List<Model.CommResource> IOChannels = bIOChannel.GetModelList(string.Empty);
            foreach (Model.CommResource IOChannel in IOChannels)
            {
                // Add throws on a duplicate id, so Initialize expects empty maps and a second load
                // needs Destroy first.
                m_CommResources.Add(IOChannel.Id, IOChannel);
            }

            BLL.Equipment bIOEquipment = new BLL.Equipment();
            List<Model.Equipment> IOEquipments = bIOEquipment.GetModelList(string.Empty);
            foreach (Model.Equipment IOEquipment in IOEquipments)
            {
                // Equipment is listed under its CommResourceId whether or not that resource was
                // loaded.
                m_Equipments.Add(IOEquipment.Id, IOEquipment);

                List<string> equipmentIds;
                if (!m_CommResourceId_EquipmentIds.TryGetValue(IOEquipment.CommResourceId, out equipmentIds))
                {
                    equipmentIds = new List<string>();
                    m_CommResourceId_EquipmentIds.Add(IOEquipment.CommResourceId, equipmentIds);
                }
                equipmentIds.Add(IOEquipment.Id);
            }

            BLL.Signal bIOSingal = new BLL.Signal();
            List<Model.Signal> IOSingals = bIOSingal.GetModelList(string.Empty);
            foreach (Model.Signal IOSingal in IOSingals)
            {
                Dictionary<string, Model.Signal> signals;
                if (!m_Signals.TryGetValue(IOSingal.EquipmentId, out signals))
                {
                    signals = new Dictionary<string, Model.Signal>();
                    m_Signals.Add(IOSingal.EquipmentId, signals);
                }
                // When Ids or Names repeat, the first signal read is kept.
                if (!signals.ContainsKey(IOSingal.Id)) signals.Add(IOSingal.Id, IOSingal);

                if (!m_Signals2.TryGetValue(IOSingal.EquipmentId, out signals))
                {
                    signals = new Dictionary<string, Model.Signal>();
                    m_Signals2.Add(IOSingal.EquipmentId, signals);
                }
                if (!signals.ContainsKey(IOSingal.Name)) signals.Add(IOSingal.Name, IOSingal);

                // Initial values are written into m_Data as the current value.
                if (!string.IsNullOrEmpty(IOSingal.InitialValue))
                    SetData(IOSingal.EquipmentId, IOSingal.Id, IOSingal.InitialValue);
            }
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public void Destroy()
        {
            // Clears only the configuration maps; values, data times and comm states survive into
            // the next Initialize.
            m_CommResources.Clear();
            m_CommResourceId_EquipmentIds.Clear();
            m_Equipments.Clear();
            m_Signals.Clear();
            m_Signals2.Clear();
        }

        #region 新增修改删除通道设备信号,从数据库更新CommResource|Equipments|Signals

        /// <summary>
        /// 修改IO通道
        /// </summary>
        public void UpdateCommResources(Model.CommResource CommResource)
        {
            // Inserts or replaces by Id; the equipment mapping is not touched.
            m_CommResources[CommResource.Id] = CommResource;
        }

        /// <summary>
        /// 修改IO设备
        /// </summary>
        public void UpdateEquipments(string updateIds)
        {
            BLL.Equipment bIOEquipment = new BLL.Equipment();
            // Each id is quoted after any single quote is doubled: "a,b" becomes ID IN('a','b'). A
            // space after a comma stays inside the quotes, so "a, b" gives 'a',' b'.
            List<Model.Equipment> IOEquipments = bIOEquipment.GetModelList(" ID IN('" + updateIds.Replace("'", "''").Replace(",", "','") + "') ");
            foreach (Model.Equipment IOEquipment in IOEquipments)
            {
                // Replaces the equipment object; a changed CommResourceId moves it between the
                // channel lists.
                Model.Equipment oldEquipment;
                // An id that is not yet cached skips this move and is stored below without being
                // added to any channel list.
                if (m_Equipments.TryGetValue(IOEquipment.Id, out oldEquipment) && oldEquipment.CommResourceId != IOEquipment.CommResourceId)
                {
                    List<string> equipmentIds;
                    if (m_CommResourceId_EquipmentIds.TryGetValue(oldEquipment.CommResourceId, out equipmentIds))
                    {
                        equipmentIds.Remove(IOEquipment.Id);
                        if (equipmentIds.Count == 0)
                            m_CommResourceId_EquipmentIds.Remove(oldEquipment.CommResourceId);
                    }
                    if (!m_CommResourceId_EquipmentIds.TryGetValue(IOEquipment.CommResourceId, out equipmentIds))
                    {
                        equipmentIds = new List<string>();
                        m_CommResourceId_EquipmentIds.Add(IOEquipment.CommResourceId, equipmentIds);
                    }
                    equipmentIds.Add(IOEquipment.Id);
                }
                m_Equipments[IOEquipment.Id] = IOEquipment;
            }
        }

        /// <summary>
        /// 销毁IO通道(删除通道时)
        /// </summary>
        public void DestroyCommResourcesByID(string CommResourceID)
        {
            // Has the same effect as DisposeCommResourceFromListByID.
            m_CommResources.Remove(CommResourceID);
        }

        /// <summary>
        /// 销毁IO设备(删除设备时)
        /// </summary>
        public void DestroyEquipmentsByID(string EquipmentIDs)
        {
            // The rows are already deleted from the database, so they are taken from memory.
            List<Model.Equipment> IOEquipments = EquipmentIDs.Split(',').Where(m_Equipments.ContainsKey).Select(id => m_Equipments[id]).ToList();
            foreach (Model.Equipment IOEquipment in IOEquipments)
            {
                m_Equipments.Remove(IOEquipment.Id);
                // Indexes the channel list directly, relying on the equipment having been listed
                // under its CommResourceId.
                m_CommResourceId_EquipmentIds[IOEquipment.CommResourceId].Remove(IOEquipment.Id);
                DestroySignalByEquipmentID(IOEquipment.Id);//销毁对应信号
                // An emptied list is dropped, and GetEquipmentIds then returns a new empty list
                // for that resource.
                if (m_CommResourceId_EquipmentIds[IOEquipment.CommResourceId].Count == 0)
                {
                    m_CommResourceId_EquipmentIds.Remove(IOEquipment.CommResourceId);
                }
            }
        }

        /// <summary>
        /// 销毁IO信号(删除设备时)
        /// </summary>
        public void DestroySignalByEquipmentID(string EquipmentID)
        {
            // Removes both signal indexes of the equipment; stored values and times remain in
            // m_Data and m_DataTime.
            m_Signals.Remove(EquipmentID);
            m_Signals2.Remove(EquipmentID);
        }

        /// <summary>
        /// 销毁IO信号(删除通道对应的信号时)
        /// </summary>
        public void DestroySignalByIDs(string SignalIDs)
        {
            // Signals are matched by No: "3, 7" is cut to "3,7" and split into "3" and "7", which
            // are compared with No.ToString().
            string[] nos = ToNumberList(SignalIDs).Replace(" ", "").Split(',');
            // ToList takes a snapshot before anything is removed, since removing from a dictionary
            // while enumerating it throws.
            List<Model.Signal> IOSignals = m_Signals.Values.SelectMany(signals => signals.Values).Where(signal => nos.Contains(signal.No.ToString())).ToList();
            foreach (Model.Signal IOSignal in IOSignals)
            {
                m_Signals[IOSignal.EquipmentId].Remove(IOSignal.Id);
                m_Signals2[IOSignal.EquipmentId].Remove(IOSignal.Name);
            }
        }

        #endregion

        /// <summary>
        /// 获取通道
        /// </summary>
        public IEnumerable<Model.CommResource> GetCommResources()
        {
            // Returns the live value collection, not a copy.
            return m_CommResources.Values;
        }

        /// <summary>
        /// 获取通道
        /// </summary>
        public Model.CommResource GetCommResource(string commResourceId)
        {
            if (m_CommResources.ContainsKey(commResourceId))
                return m_CommResources[commResourceId];
            else
                return null;
        }

        /// <summary>
        /// Scans all resources in turn and returns the first whose list holds the id, or null.
        /// </summary>
        public string GetCommResourceByEquipment(string equipmentId)
        {
            foreach (var item in m_CommResourceId_EquipmentIds)
            {
                if (item.Value.Contains(equipmentId))
                    return item.Key;
            }
            return null;
        }

        /// <summary>
        /// 获取设备Id集合
        /// </summary>
        public IEnumerable<string> GetEquipmentIds()
        {
            return m_Equipments.Keys;
        }

        /// <summary>
        /// 获取某通道设备Id集合
        /// </summary>
        public IEnumerable<string> GetEquipmentIds(string commResourceId)
        {
            // Returns a copy, so callers can iterate while equipment is added or removed; an
            // unknown resource gives an empty list.
            List<string> EquipmentIds;
            if (m_CommResourceId_EquipmentIds.TryGetValue(commResourceId, out EquipmentIds))
            {
                List<string> results = new List<string>(EquipmentIds);
                return results;
            }
            else
                return new List<string>();
        }

        public Model.Equipment GetEquipment(string equipmentId)
        {
            Model.Equipment value;
            if (!m_Equipments.TryGetValue(equipmentId, out value))
                return null;

            return value;
        }

        /// <summary>
        /// 获取设备的信号Id集合
        /// </summary>
        public IEnumerable<string> GetSignalIds(string equipmentId)
        {
            Dictionary<string, Model.Signal> signals;
            if (!m_Signals.TryGetValue(equipmentId, out signals))
                return new List<string>();

            // Unlike GetEquipmentIds, this returns the live key collection rather than a copy;
            // unknown equipment gives an empty list.
            return signals.Keys;
        }

        /// <summary>
        /// 获取设备的信号
        /// </summary>
        public Model.Signal GetSignal(string equipmentId, string signalId)
        {
            Dictionary<string, Model.Signal> signals;
            if (!m_Signals.TryGetValue(equipmentId, out signals))
                return null;

            Model.Signal value;
            if (!signals.TryGetValue(signalId, out value))
                return null;

            return value;
        }

        /// <summary>
        /// 获取设备的信号
        /// </summary>
        public Model.Signal GetSignalByName(string equipmentId, string signalName)
        {
            Dictionary<string, Model.Signal> signals;
            if (!m_Signals2.TryGetValue(equipmentId, out signals))
                return null;

            Model.Signal value;
            if (!signals.TryGetValue(signalName, out value))
                return null;

            return value;
        }

        /// <summary>
        /// 获取信号的当前值
        /// </summary>
        public string GetData(string equipmentId, string signalId)
        {
            // Hashtable indexers return null for missing keys, so an unknown equipment or signal
            // gives null rather than throwing.
            Hashtable ht = (Hashtable)m_Data[equipmentId];
            if (ht == null)
                return null;

            return (string)ht[signalId];
        }

        /// <summary>
        /// 设置信号的当前值
        /// </summary>
        public void SetData(string equipmentId, string signalId, string value)
        {
            // Creates the equipment's inner table on the first write; later writes replace the
            // value, and null may be stored.
            Hashtable ht = (Hashtable)m_Data[equipmentId];
            if (ht == null)
            {
                ht = new Hashtable();
                m_Data.Add(equipmentId, ht);
            }
            ht[signalId] = value;
        }

        /// <summary>
        /// 获取信号的数据时间
        /// </summary>
        public DateTime GetDataTime(string equipmentId, string signalId)
        {
            // DateTime.MinValue is returned when no time has been recorded.
            Hashtable ht = (Hashtable)m_DataTime[equipmentId];
            if (ht == null)
                return DateTime.MinValue;

            object time = ht[signalId];
            if (time == null)
                return DateTime.MinValue;

            return (DateTime)time;
        }

        /// <summary>
        /// 设置信号的数据时间
        /// </summary>
        public void SetDataTime(string equipmentId, string signalId, DateTime time)
        {
            Hashtable ht = (Hashtable)m_DataTime[equipmentId];
            if (ht == null)
            {
                ht = new Hashtable();
                m_DataTime.Add(equipmentId, ht);
            }
            ht[signalId] = time;
        }

        /// <summary>
        /// 获取IO通道通讯状态
        /// </summary>
        public CommState GetCommResourceCommState(string commResourceId)
        {
            // Locks on the dictionary itself and returns a clone, so a caller's changes do not
            // reach the stored state; unknown ids give null.
            Dictionary<string, CommState> comm = m_CommResource_CommState;
            lock (comm)
            {
                if (m_CommResource_CommState.ContainsKey(commResourceId))
                    return (CommState)m_CommResource_CommState[commResourceId].Clone();

                return null;
            }
        }

        /// <summary>
        /// 设置IO通道通讯状态
        /// </summary>
        public void SetCommResourceCommState(string commResourceId, CommState commState)
        {
            // Stores the caller's instance, not a copy, so later changes to that object show up in
            // later GetCommResourceCommState calls.
            Dictionary<string, CommState> comm = m_CommResource_CommState;
            lock (comm)
            {
                if (m_CommResource_CommState.ContainsKey(commResourceId))
                    m_CommResource_CommState[commResourceId] = commState;
                else
                    m_CommResource_CommState.Add(commResourceId, commState);
            }
        }

        public void RemoveCommResourceCommState(string commResourceId)
        {
            try
            {
                // Removing an unknown id has no effect.
                m_CommLock.EnterWriteLock();

                m_CommResource_CommState.Remove(commResourceId);
            }
            finally
            {
                m_CommLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// 获取IO设备通讯状态
        /// </summary>
        public CommState GetEquipmentCommState(string equipmentId)
        {
            try
            {
                // The read lock lets several readers run at once while excluding writers, and the
                // state is cloned before the lock is released.
                m_CommLock.EnterReadLock();

                if (m_Equipment_CommState.ContainsKey(equipmentId))
                    return (CommState)m_Equipment_CommState[equipmentId].Clone();

                return null;
            }
            finally
            {
                m_CommLock.ExitReadLock();
            }
        }

        /// <summary>
        /// 设置IO设备通讯状态
        /// </summary>
        public void SetEquipmentCommState(string equipmentId, CommState commState)
        {
            try
            {
                // Adds or replaces the entry, keeping the caller's instance as
                // SetCommResourceCommState does.
                m_CommLock.EnterWriteLock();

                if (m_Equipment_CommState.ContainsKey(equipmentId))
                    m_Equipment_CommState[equipmentId] = commState;
                else
                    m_Equipment_CommState.Add(equipmentId, commState);
            }
            finally
            {
                m_CommLock.ExitWriteLock();
            }
        }

        #region CommState

        /// <summary>
        /// Communication status record; GetCommResourceCommState and GetEquipmentCommState hand out
        /// copies made by Clone.
        /// </summary>
        public class CommState : ICloneable
        {
            public bool? Value
            {
                get;
                set;
            }

            /// <summary>
            /// 失败时间
            /// </summary>
            public DateTime? FailedTime
            {
                get;
                set;
            }

            /// <summary>
            /// 上次发送时间
            /// </summary>
            public DateTime SendTime
            {
                get;
                set;
            }

            /// <summary>
            /// 标识第一次成功
            /// </summary>
            public bool IsFirst
            {
                get;
                set;
            }

            /// <summary>
            /// Copies all four properties; each is a value type or nullable, so the copy is
            /// independent. Any property added to CommState must be copied here too.
            /// </summary>
            public object Clone()
            {
                CommState commState = new CommState();
                commState.Value = Value;
                commState.FailedTime = FailedTime;
                commState.SendTime = SendTime;
                commState.IsFirst = IsFirst;
                return commState;
            }
        }

        #endregion
    }
}
