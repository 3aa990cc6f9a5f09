using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LanveNo.IOServerDll;
using LanveNo.Protocol;
using Xunit;

namespace LanveNo.Tests
{
    [CollectionDefinition("Database", DisableParallelization = true)]
    public class DatabaseCollection
    {
    }

    /// <summary>
    /// The IO server as AreaService runs it: App over the MariaDB configuration, polling the
    /// device stand-in, its packets collected from App's three events.
    /// </summary>
    [Collection("Database")]
    public partial class IOServerTests
    {
        /// <summary>
        /// The App's event handlers fill this list and WaitFor reads it, so every access takes its
        /// lock; xunit creates a new instance for each test, so the list starts empty every time.
        /// </summary>
        private readonly List<object> packets = new List<object>();

        public IOServerTests()
        {
            TestSetup.Init();
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The handlers are attached before Start so that no early packet is missed.
        /// </summary>
        public App StartApp()
        {
            App app = new App();
            app.DataReceived += p => { lock (packets) packets.Add(p); };
            app.CommunicationReceived += p => { lock (packets) packets.Add(p); };
            app.CommResourceReceived += p => { lock (packets) packets.Add(p); };
            app.Start();
            return app;
        }

        /// <summary>
        /// Checks every 100 ms, seconds*10 times, and returns the first match among all packets
        /// collected so far, old ones included; on timeout the message names the calling line.
        /// </summary>
        public T WaitFor<T>(Func<T, bool> match, int seconds = 15, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0) where T : class
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                lock (packets)
                {
                    T found = packets.OfType<T>().FirstOrDefault(match);
                    if (found != null)
                        return found;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("no " + typeof(T).Name + " as expected at line " + line);
        }

        /// <summary>
        /// One link to the device stand-in with a Test module at the given address: a register
        /// polled into its signal, a write, a write through a Lua ControlCommand, and a value that
        /// can't be written.
        /// </summary>
        private void PollAndWrite(LanveNo.Model.CommResource link, byte address, params string[] device)
        {
            new Thread(() => ModbusDevice.Program.Main(device.Concat(new[] { "--seconds", "120" }).ToArray())) { IsBackground = true }.Start();
            ModbusDevice.Frames.SetRegister(address, 0, 1234);
            using (var config = new Config())
            {
                config.Link(link);
                var equipment = config.Device(link, "LanveNo.DllTest.ModuleModbusTest", address.ToString());
                var register0 = config.Signal(equipment, "0", false);
                // Signals 2 and 3 are writable, and signal 3 has a write program that doubles the
                // value, so writing 21 stores 42.
                var setpoint = config.Signal(equipment, "2", true);
                var doubled = config.Signal(equipment, "3", true, "value = tostring(value * 2)");
                App app = StartApp();
                try
                {
                    WaitFor<DataPacket>(p => p.SignalId == register0.Id && p.Value == "1234" && p.EquipmentId == equipment.Id);
                    WaitFor<CommResourcePacket>(p => p.CommResourceId == link.Id && p.Value);
                    WaitFor<CommunicationPacket>(p => p.EquipmentId == equipment.Id && p.Value);

                    // The setpoint write must reach register 2 and then be polled back as 321.
                    Assert.Equal(SysErrorCode.NoError, app.Control(new ControlPacket { EquipmentId = equipment.Id, SignalId = setpoint.Id, Value = "321" }, 20));
                    Assert.Equal(321, ModbusDevice.Frames.Register(address, 2));
                    WaitFor<DataPacket>(p => p.SignalId == setpoint.Id && p.Value == "321");
                    Assert.Equal(SysErrorCode.NoError, app.Control(new ControlPacket { EquipmentId = equipment.Id, SignalId = doubled.Id, Value = "21" }, 20));
                    Assert.Equal(42, ModbusDevice.Frames.Register(address, 3));
                    // A non-numeric value must come back as an error code.
                    Assert.NotEqual(SysErrorCode.NoError, app.Control(new ControlPacket { EquipmentId = equipment.Id, SignalId = setpoint.Id, Value = "x" }, 20));
                    // The Time filter is evaluated at each check, so only a packet from the last
                    // second counts; this shows polling still works after the refused write.
                    Assert.Equal(1234.ToString(), WaitFor<DataPacket>(p => p.SignalId == register0.Id && p.Time > DateTime.Now.AddSeconds(-1)).Value);
                }
                finally
                {
                    app.Stop();
                }
            }
        }

        [Fact]
        public void TcpClientLinkPollsTheDeviceAndWritesToIt()
        {
            int port = FreePort();
            PollAndWrite(new LanveNo.Model.CommResource { Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = port }, 11, "--tcp-listen", port.ToString());
        }

        [Fact]
        public void TcpServerLinkPollsTheDeviceThatConnectsAndWritesToIt()
        {
            int port = FreePort();
            PollAndWrite(new LanveNo.Model.CommResource { Protocal = 20, IsTcpServer = true, TcpServerPort = port }, 12, "--tcp-connect", port.ToString());
        }

        [Fact]
        public void UdpLinkPollsTheDeviceAndWritesToIt()
        {
            int port = FreePort();
            PollAndWrite(new LanveNo.Model.CommResource { Protocal = 30, UdpRemoteIp = "127.0.0.1", UdpRemotePort = port }, 13, "--udp", port.ToString());
        }

        [Fact]
        public void SerialLinkPollsTheDeviceOnAPtyAndWritesToIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            string io = Path.Combine(folder, "io"), device = Path.Combine(folder, "device");
            using (Process socat = Process.Start(new ProcessStartInfo("socat", string.Format("pty,rawer,link={0} pty,rawer,link={1}", io, device)) { UseShellExecute = false }))
            {
                try
                {
                    for (int i = 0; i < 50 && !(File.Exists(io) && File.Exists(device)); i++)
                        Thread.Sleep(100);
                    PollAndWrite(new LanveNo.Model.CommResource { Protocal = 10, ComName = io, ComBaudRate = 9600, ComParity = 0, ComDataBits = 8, ComStopBits = 1 }, 14, "--serial", device);
                }
                finally
                {
                    socat.Kill();
                }
            }
        }
        [Fact]
        public void OpcLinkReadsItemsIntoSignalsAndWritesAnItem()
        {
            // A new GUID in the URL gives each run its own server name.
            string url = "opcda://127.0.0.1/LanveNo.Test." + Guid.NewGuid().ToString("N");
            var server = new Opc.Da.Server(new OpcCom.Factory(), new Opc.URL(url));
            server.Connect();
            Opc.Da.ISubscription items = server.CreateSubscription(new Opc.Da.SubscriptionState { Name = "test", Active = true });
            // Tank.Level is written before the App starts, so the first poll can read 12.5.
            items.Write(new[] { new Opc.Da.ItemValue { ItemName = "Tank.Level", Value = 12.5 } });
            using (var config = new Config())
            {
                var link = config.Link(new LanveNo.Model.CommResource { Protocal = 40, OpcUrl = url });
                // The OPC module takes no address, and the signal channels are item names.
                var equipment = config.Device(link, "LanveNo.DllTest.ModuleOPC", "");
                var level = config.Signal(equipment, "Tank.Level", false);
                var speed = config.Signal(equipment, "Pump.Speed", true, "value = tostring(value * 2)");
                App app = StartApp();
                try
                {
                    WaitFor<DataPacket>(p => p.SignalId == level.Id && p.Value == "12.5");
                    Assert.Equal(SysErrorCode.NoError, app.Control(new ControlPacket { EquipmentId = equipment.Id, SignalId = speed.Id, Value = "21" }, 20));
                    // The write program doubles 21, so the item must hold 42.
                    Assert.Equal("42", items.Read(new[] { new Opc.Da.Item { ItemName = "Pump.Speed" } })[0].Value);
                    WaitFor<DataPacket>(p => p.SignalId == speed.Id && p.Value == "42");
                }
                finally
                {
                    app.Stop();
                    server.Disconnect();
                }
            }
        }

        [Fact]
        public void EveryDevicePluginIsPolledAndWrittenInItsHost()
        {
            int port = FreePort();
            new Thread(() => ModbusDevice.Program.Main(new[] { "--tcp-listen", port.ToString(), "--seconds", "120" })) { IsBackground = true }.Start();
            // Each plug-in's expected reading is set up before any configuration exists, and
            // address 27 gets a VRV unit in place of registers.
            ModbusDevice.Frames.SetRegister(22, 0x100, 345);
            ModbusDevice.Frames.SetRegister(23, 0x500, 0x4148);
            ModbusDevice.Frames.SetRegister(23, 0x501, 0);
            ModbusDevice.Frames.SetRegister(24, 0x400, 1);
            ModbusDevice.Frames.SetRegister(25, 0x200, 7);
            // 70000 needs more than 16 bits, which fits the Electric module's three-byte values.
            ModbusDevice.Frames.SetRegister(26, 12, 70000);
            ModbusDevice.Frames.SetVrvUnit(27, 1, 2, 1, 28);
            // plug-in, address, channel read and its value, channel written, value, register it lands in
            var plugins = new[]
            {
                new { Dll = "LanveNo.DllTest.ModuleModbusTest", Address = "21", Read = "1", Expected = "101", Write = "2", Value = "55", Register = 2 },
                new { Dll = "LanveNo.Dll8I20.ModuleModbus8I20", Address = "22", Read = "0", Expected = "345", Write = "1", Value = "77", Register = 0x101 },
                new { Dll = "LanveNo.Dll8U.ModuleModbus8U", Address = "23", Read = "0", Expected = "12.5", Write = "102", Value = "9", Register = 0x0C },
                new { Dll = "LanveNo.Dll8O.ModuleModbus8O", Address = "24", Read = "0", Expected = "1", Write = "3", Value = "1", Register = 0x403 },
                new { Dll = "LanveNo.Dll16I.ModuleModbus16I", Address = "25", Read = "0", Expected = "7", Write = "102", Value = "6", Register = 0x0C },
                new { Dll = "LanveNo.DllElectric.ModuleModbusElectric", Address = "26", Read = "4", Expected = "70000", Write = "20", Value = "3", Register = 60 },
                new { Dll = "LanveNo.DllVRV.ModuleVRV", Address = "27", Read = "5", Expected = "28", Write = "2", Value = "25", Register = -1 },
                new { Dll = "LanveNo.DllIRALARM.ModuleIR", Address = "28", Read = "0", Expected = "1", Write = (string)null, Value = (string)null, Register = -1 },
            };
            using (var config = new Config())
            {
                var link = config.Link(new LanveNo.Model.CommResource { Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = port });
                // ToList creates every device and signal before StartApp, because Select on its
                // own would put that off until it is enumerated.
                var rows = plugins.Select(p =>
                {
                    var equipment = config.Device(link, p.Dll, p.Address);
                    return new { p, equipment, read = config.Signal(equipment, p.Read, false), write = p.Write == null ? null : config.Signal(equipment, p.Write, true) };
                }).ToList();
                App app = StartApp();
                try
                {
                    foreach (var row in rows)
                        WaitFor<DataPacket>(p => p.SignalId == row.read.Id && p.Value == row.p.Expected);
                    foreach (var row in rows.Where(r => r.write != null))
                    {
                        Assert.Equal(SysErrorCode.NoError, app.Control(new ControlPacket { EquipmentId = row.equipment.Id, SignalId = row.write.Id, Value = row.p.Value }, 20));
                        // Rows with Register -1 skip the register check: the VRV row's write is
                        // checked by polling at rows[6], and the alarm row has no write at all.
                        if (row.p.Register >= 0)
                            Assert.Equal(int.Parse(row.p.Value), ModbusDevice.Frames.Register(byte.Parse(row.p.Address), row.p.Register));
                    }
                    WaitFor<DataPacket>(p => p.SignalId == rows[6].write.Id && p.Value == "25");
                    // refused before any link is asked
                    Assert.Equal(SysErrorCode.SignalDenyWrite, app.Control(new ControlPacket { EquipmentId = rows[0].equipment.Id, SignalId = rows[0].read.Id, Value = "1" }, 20));
                    Assert.Equal(SysErrorCode.SignalNotExists, app.Control(new ControlPacket { EquipmentId = rows[0].equipment.Id, SignalId = "none", Value = "1" }, 20));
                    Assert.Equal(SysErrorCode.EquipmentNotExists, app.Control(new ControlPacket { EquipmentId = "none", SignalId = rows[0].write.Id, Value = "1" }, 20));
                }
                finally
                {
                    app.Stop();
                }
            }
        }
    }
}
