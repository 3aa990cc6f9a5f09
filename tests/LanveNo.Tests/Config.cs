/*
 * Adds links, devices and signals through the BLL for one test and records a delete for each row.
 * Dispose runs the deletes in the order the rows were added. Tests wrap a Config in a using block,
 * so the deletes also run when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using LanveNo.DBUtility;

namespace LanveNo.Tests
{
    /// <summary>
    /// Links, devices and signals added through the BLL for one test and deleted after it.
    /// </summary>
    public class Config : IDisposable
    {
        /// <summary>
        /// Holds one delete per row added; if one delete throws, the ones after it don't run.
        /// </summary>
        private readonly List<Action> cleanup = new List<Action>();

        public static string NewId() => Guid.NewGuid().ToString();

        /// <summary>Runs SQL with its values as parameters @p0, @p1, ...</summary>
        public static void Sql(string sql, params object[] values) => DbHelperSQL.ExecuteSql(sql, values.Select((v, i) => new SqlParameter("@p" + i, v)).ToArray());

        /// <summary>
        /// Overwrites Id, Name, Enable, GatherTime and CommDelay on the given link, but keeps
        /// fields the caller set, such as Protocal and the TCP port.
        /// </summary>
        public LanveNo.Model.CommResource Link(LanveNo.Model.CommResource link, bool enable = true)
        {
            link.Id = NewId();
            link.Name = "link";
            link.Enable = enable;
            link.GatherTime = 1;
            link.CommDelay = 2;
            new LanveNo.BLL.CommResource().Add(link);
            cleanup.Add(() => new LanveNo.BLL.CommResource().Delete(link.Id));
            return link;
        }

        public LanveNo.Model.Equipment Device(LanveNo.Model.CommResource link, string dll, string address, bool enable = true)
        {
            var device = new LanveNo.Model.Equipment { Id = NewId(), CommResourceId = link.Id, Name = "device", Enable = enable, Dll = dll, Address = address, CommDelay = 2 };
            new LanveNo.BLL.Equipment().Add(device);
            cleanup.Add(() => new LanveNo.BLL.Equipment().Delete(device.Id));
            return device;
        }

        /// <summary>
        /// Names the signal "s" plus its channel, so channel "1" gives "s1".
        /// </summary>
        public LanveNo.Model.Signal Signal(LanveNo.Model.Equipment device, string channel, bool writeable, string controlCommand = null, string readProgram = null, bool isVirtual = false, bool enable = true)
        {
            var signal = new LanveNo.Model.Signal { Id = NewId(), EquipmentId = device.Id, Name = "s" + channel, ValueType = 2, ChannelNo = channel, Readable = true, Writeable = writeable, Enable = enable, ControlCommand = controlCommand, ReadProgram = readProgram, Virtual = isVirtual };
            // Add returns the signal's No, and the cleanup deletes the signal by that No.
            signal.No = new LanveNo.BLL.Signal().Add(signal);
            cleanup.Add(() => new LanveNo.BLL.Signal().Delete(signal.No));
            return signal;
        }

        public void Dispose()
        {
            // Actions run in list order, so the link's delete comes before the deletes of its
            // device and signals.
            foreach (Action action in cleanup)
                action();
        }
    }
}
