using System;
using System.Collections.Generic;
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
    public class IOServerTests
    {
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

        public App StartApp()
        {
            App app = new App();
            app.DataReceived += p => { lock (packets) packets.Add(p); };
            app.CommunicationReceived += p => { lock (packets) packets.Add(p); };
            app.CommResourceReceived += p => { lock (packets) packets.Add(p); };
            app.Start();
            return app;
        }

        public T WaitFor<T>(Func<T, bool> match, int seconds = 15) where T : class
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
            throw new TimeoutException("no " + typeof(T).Name + " as expected arrived");
        }

        [Fact]
        public void TcpClientLinkPollsTheDeviceAndWritesToIt()
        {
            int port = FreePort();
            new Thread(() => ModbusDevice.Program.Main(new[] { "--tcp-listen", port.ToString(), "--seconds", "120" })) { IsBackground = true }.Start();
            var config = new Config();
            var link = config.Link(new LanveNo.Model.CommResource { Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = port });
            var device = config.Device(link, "LanveNo.DllTest.ModuleModbusTest", "1");
            var register0 = config.Signal(device, "0", false);
            var setpoint = config.Signal(device, "2", true);
            App app = StartApp();
            try
            {
                WaitFor<DataPacket>(p => p.SignalId == register0.Id && p.Value == "100" && p.EquipmentId == device.Id);
                WaitFor<CommResourcePacket>(p => p.CommResourceId == link.Id && p.Value);
                WaitFor<CommunicationPacket>(p => p.EquipmentId == device.Id && p.Value);

                Assert.Equal(SysErrorCode.NoError, app.Control(new ControlPacket { EquipmentId = device.Id, SignalId = setpoint.Id, Value = "321" }, 10));
                WaitFor<DataPacket>(p => p.SignalId == setpoint.Id && p.Value == "321");
                Assert.Equal(SysErrorCode.SignalDenyWrite, app.Control(new ControlPacket { EquipmentId = device.Id, SignalId = register0.Id, Value = "1" }, 10));
                Assert.Equal(SysErrorCode.SignalNotExists, app.Control(new ControlPacket { EquipmentId = device.Id, SignalId = "none", Value = "1" }, 10));
                Assert.Equal(SysErrorCode.EquipmentNotExists, app.Control(new ControlPacket { EquipmentId = "none", SignalId = setpoint.Id, Value = "1" }, 10));
            }
            finally
            {
                app.Stop();
                config.Dispose();
            }
        }
    }

    /// <summary>
    /// Links, devices and signals added through the BLL for one test and deleted after it.
    /// </summary>
    public class Config : IDisposable
    {
        private readonly List<Action> cleanup = new List<Action>();

        public LanveNo.Model.CommResource Link(LanveNo.Model.CommResource link)
        {
            link.Id = Guid.NewGuid().ToString();
            link.Name = "link";
            link.Enable = true;
            link.GatherTime = 1;
            link.CommDelay = 2;
            new LanveNo.BLL.CommResource().Add(link);
            cleanup.Add(() => new LanveNo.BLL.CommResource().Delete(link.Id));
            return link;
        }

        public LanveNo.Model.Equipment Device(LanveNo.Model.CommResource link, string dll, string address)
        {
            var device = new LanveNo.Model.Equipment { Id = Guid.NewGuid().ToString(), CommResourceId = link.Id, Name = "device", Enable = true, Dll = dll, Address = address, CommDelay = 2 };
            new LanveNo.BLL.Equipment().Add(device);
            cleanup.Add(() => new LanveNo.BLL.Equipment().Delete(device.Id));
            return device;
        }

        public LanveNo.Model.Signal Signal(LanveNo.Model.Equipment device, string channel, bool writeable)
        {
            var signal = new LanveNo.Model.Signal { Id = Guid.NewGuid().ToString(), EquipmentId = device.Id, Name = "s" + channel, ValueType = 2, ChannelNo = channel, Readable = true, Writeable = writeable, Enable = true };
            signal.No = new LanveNo.BLL.Signal().Add(signal);
            cleanup.Add(() => new LanveNo.BLL.Signal().Delete(signal.No));
            return signal;
        }

        public void Dispose()
        {
            foreach (Action action in cleanup)
                action();
        }
    }
}
