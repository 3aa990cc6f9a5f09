using System;
using System.Linq;
using System.Threading;
using LanveNo.IOServerDll;
using LanveNo.Protocol;
using Xunit;

namespace LanveNo.Tests
{
    /// <summary>
    /// The IO server following the database, its scripts, and the link and device state it reports.
    /// </summary>
    public partial class IOServerTests
    {
        private int StartDevice()
        {
            int port = FreePort();
            new Thread(() => ModbusDevice.Program.Main(new[] { "--tcp-listen", port.ToString(), "--seconds", "180" })) { IsBackground = true }.Start();
            return port;
        }

        /// <summary>
        /// Waits 12 seconds, then fails on any matching packet stamped more than 7 seconds after
        /// since; those 7 seconds leave room for a poll already under way when the change was made.
        /// </summary>
        private void AssertNoDataAfter(DateTime since, Func<DataPacket, bool> match)
        {
            Thread.Sleep(12000);
            lock (packets)
                Assert.DoesNotContain(packets.OfType<DataPacket>(), p => match(p) && p.Time > since.AddSeconds(7));
        }

        [Fact]
        public void ChangesOfLinksDevicesAndSignalsAreFollowedWhileRunning()
        {
            int port = StartDevice();
            // Registers left unset are expected to read as 100 plus their index, so channel 1
            // gives 101 and channel 2 gives 102; register 0 of address 31 is set to 500 to tell it
            // apart.
            ModbusDevice.Frames.SetRegister(31, 0, 500);
            using (var config = new Config())
            {
                var link = config.Link(new LanveNo.Model.CommResource { Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = port });
                var first = config.Device(link, "LanveNo.DllTest.ModuleModbusTest", "31");
                var s0 = config.Signal(first, "0", false);
                App app = StartApp();
                try
                {
                    WaitFor<DataPacket>(p => p.SignalId == s0.Id && p.Value == "500");
                    // This signal is added after the App started, so a report for it shows that
                    // new signals are picked up.
                    var s1 = config.Signal(first, "1", false);
                    WaitFor<DataPacket>(p => p.SignalId == s1.Id && p.Value == "101", 20);
                    // Moving s0 from channel 0 to channel 2 must change its reported value from
                    // 500 to 102.
                    s0.ChannelNo = "2";
                    new LanveNo.BLL.Signal().Update(s0);
                    WaitFor<DataPacket>(p => p.SignalId == s0.Id && p.Value == "102", 20);

                    var second = config.Device(link, "LanveNo.DllTest.ModuleModbusTest", "32");
                    var s2 = config.Signal(second, "3", false);
                    WaitFor<DataPacket>(p => p.SignalId == s2.Id && p.Value == "103", 20);
                    second.Enable = false;
                    new LanveNo.BLL.Equipment().Update(second);
                    // Disabling a device makes its signals report an empty string.
                    WaitFor<DataPacket>(p => p.SignalId == s2.Id && p.Value == "", 20);

                    DateTime deleted = DateTime.Now;
                    new LanveNo.BLL.Signal().Delete(s1.No);
                    new LanveNo.BLL.Equipment().Delete(first.Id);
                    // Both the deleted signal s1 and s0, whose device was deleted, must stop
                    // reporting.
                    AssertNoDataAfter(deleted, p => p.SignalId == s1.Id || p.SignalId == s0.Id);

                    link.Enable = false;
                    new LanveNo.BLL.CommResource().Update(link);
                    WaitFor<CommResourcePacket>(p => p.CommResourceId == link.Id && !p.Value, 20);
                    // A new link to the same port takes over from the disabled one, and its device
                    // at address 33 must report 104 within 30 seconds.
                    var added = config.Link(new LanveNo.Model.CommResource { Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = port });
                    var third = config.Device(added, "LanveNo.DllTest.ModuleModbusTest", "33");
                    var s3 = config.Signal(third, "4", false);
                    WaitFor<DataPacket>(p => p.SignalId == s3.Id && p.Value == "104", 30);
                }
                finally
                {
                    // Stopping in finally keeps a failed wait from leaving the App polling while
                    // later tests run.
                    app.Stop();
                }
            }
        }

        [Fact]
        public void ServerWorkMode2StopsFollowingTheDatabase()
        {
            int port = StartDevice();
            var parameters = new LanveNo.BLL.SysParamter();
            // The parameter is stored before the App starts and deleted in finally, because every
            // test in the collection shares the database.
            parameters.Add(new LanveNo.Model.SysParamter { ParamterCode = "ServerWorkMode", ParamterValue = "2", CreateDate = DateTime.Now });
            using (var config = new Config())
            {
                var link = config.Link(new LanveNo.Model.CommResource { Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = port });
                var device = config.Device(link, "LanveNo.DllTest.ModuleModbusTest", "34");
                var s0 = config.Signal(device, "0", false);
                App app = StartApp();
                try
                {
                    WaitFor<DataPacket>(p => p.SignalId == s0.Id);
                    DateTime added = DateTime.Now;
                    var s1 = config.Signal(device, "1", false);
                    // Moving since back 3 seconds leaves only 4 seconds after the signal was added
                    // in which a report is tolerated.
                    AssertNoDataAfter(added.AddSeconds(-3), p => p.SignalId == s1.Id);
                }
                finally
                {
                    app.Stop();
                    parameters.Delete("ServerWorkMode");
                }
            }
        }

        [Fact]
        public void ReadProgramsTransformValuesAndFeedVirtualSignals()
        {
            int port = StartDevice();
            ModbusDevice.Frames.SetRegister(35, 0, 250);
            ModbusDevice.Frames.SetRegister(35, 1, 7);
            ModbusDevice.Frames.SetRegister(35, 2, 120);
            using (var config = new Config())
            {
                var link = config.Link(new LanveNo.Model.CommResource { Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = port });
                var device = config.Device(link, "LanveNo.DllTest.ModuleModbusTest", "35");
                // The read program divides the raw 250 by 10 to give 25, while the packet keeps
                // 250 as OriginalValue.
                var scaled = config.Signal(device, "0", false, null, "value = tostring(value / 10)");
                var raw = config.Signal(device, "1", false);
                var limited = config.Signal(device, "2", false);
                // A MaxLimit of 100, below the register's 120, makes the reported value clamp to
                // 100.
                limited.MaxLimit = 100;
                new LanveNo.BLL.Signal().Update(limited);
                // This virtual signal has no channel, and its read program adds two other signals'
                // values: 7 from register 1 plus 25 from the scaled signal gives 32.
                var sum = config.Signal(device, null, false, null,
                    string.Format("value = tostring(getsignalvalue('s1') + getsignalvalue2('{0}', '{1}'))", device.Id, scaled.Id), true);
                App app = StartApp();
                try
                {
                    DataPacket packet = WaitFor<DataPacket>(p => p.SignalId == scaled.Id && p.Value == "25");
                    Assert.Equal("250", packet.OriginalValue);
                    WaitFor<DataPacket>(p => p.SignalId == raw.Id && p.Value == "7");
                    // clamped to MaxLimit also without a Sensitivity
                    WaitFor<DataPacket>(p => p.SignalId == limited.Id && decimal.Parse(p.Value) == 100);
                    WaitFor<DataPacket>(p => p.SignalId == sum.Id && p.Value == "32");
                }
                finally
                {
                    app.Stop();
                }
            }
        }

        [Fact]
        public void LinkAndDeviceStateAreReported()
        {
            int port = StartDevice();
            int deadPort = FreePort();
            using (var config = new Config())
            {
                var live = config.Link(new LanveNo.Model.CommResource { Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = port });
                var device = config.Device(live, "LanveNo.DllTest.ModuleModbusTest", "36");
                var value = config.Signal(device, "0", false);
                var disabledSignal = config.Signal(device, "1", false, enable: false);
                var disabledDevice = config.Device(live, "LanveNo.DllTest.ModuleModbusTest", "37", false);
                var disabledDeviceSignal = config.Signal(disabledDevice, "0", false);
                var dead = config.Link(new LanveNo.Model.CommResource { Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = deadPort });
                var deadSignal = config.Signal(config.Device(dead, "LanveNo.DllTest.ModuleModbusTest", "38"), "0", false);
                var disabled = config.Link(new LanveNo.Model.CommResource { Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = port }, false);
                var disabledLinkSignal = config.Signal(config.Device(disabled, "LanveNo.DllTest.ModuleModbusTest", "39"), "0", false);
                App app = StartApp();
                try
                {
                    // The disabled link is reported down once, with IsFirst set, and its signal's
                    // value as null.
                    WaitFor<CommResourcePacket>(p => p.CommResourceId == disabled.Id && !p.Value && p.IsFirst);
                    WaitFor<DataPacket>(p => p.SignalId == disabledLinkSignal.Id && p.Value == null);
                    // A disabled device on a live link is reported down the same way, and so is a
                    // disabled signal on an enabled device.
                    WaitFor<CommunicationPacket>(p => p.EquipmentId == disabledDevice.Id && !p.Value && p.IsFirst);
                    WaitFor<DataPacket>(p => p.SignalId == disabledDeviceSignal.Id && p.Value == null);
                    WaitFor<DataPacket>(p => p.SignalId == disabledSignal.Id && p.Value == null);

                    WaitFor<CommunicationPacket>(p => p.EquipmentId == device.Id && p.Value && p.IsFirst);
                    WaitFor<DataPacket>(p => p.SignalId == value.Id && p.Value == "100");
                    lock (ModbusDevice.Frames.Silent)
                        ModbusDevice.Frames.Silent.Add(36);
                    WaitFor<CommunicationPacket>(p => p.EquipmentId == device.Id && !p.Value, 20);
                    WaitFor<DataPacket>(p => p.SignalId == value.Id && p.Value == null);
                    lock (ModbusDevice.Frames.Silent)
                        ModbusDevice.Frames.Silent.Remove(36);
                    // Once 36 is removed, the device comes back up with IsFirst false.
                    WaitFor<CommunicationPacket>(p => p.EquipmentId == device.Id && p.Value && !p.IsFirst, 20);

                    // Backdating the stored SendTime by a day makes the device's state due for
                    // another report, flagged IsRepeated.
                    var state = Repository.Instance.GetEquipmentCommState(device.Id);
                    state.SendTime = DateTime.Now.AddDays(-1);
                    Repository.Instance.SetEquipmentCommState(device.Id, state);
                    WaitFor<CommunicationPacket>(p => p.EquipmentId == device.Id && p.Value && p.IsRepeated, 20);

                    WaitFor<CommResourcePacket>(p => p.CommResourceId == dead.Id && !p.Value && p.IsFirst, 20);
                    WaitFor<DataPacket>(p => p.SignalId == deadSignal.Id && p.Value == null);
                    new Thread(() => ModbusDevice.Program.Main(new[] { "--tcp-listen", deadPort.ToString(), "--seconds", "60" })) { IsBackground = true }.Start();
                    WaitFor<CommResourcePacket>(p => p.CommResourceId == dead.Id && p.Value, 20);
                }
                finally
                {
                    app.Stop();
                }
            }
        }
    }
}
