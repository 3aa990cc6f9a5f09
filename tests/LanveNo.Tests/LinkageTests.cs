/*
 * Tests the Lua-style linkage scripts run by LinkageScriptManager, first in test mode (constructor
 * argument true), where a script only has to load and its error text is returned, then in running
 * mode against a simulated Modbus device polled by a started App. An empty string from
 * ExecuteScript means success. The second test needs the device, configuration and App set up in
 * order: register value, equipment and signals, App start, then a wait for the polled value before
 * the script runs.
 */
using System;
using LanveNo.IOServerDll;
using LanveNo.Linkage;
using Xunit;

namespace LanveNo.Tests
{
    public partial class IOServerTests
    {
        [Fact]
        public void LinkageScriptIsCheckedInTestMode()
        {
            using (var checker = new LinkageScriptManager(true))
            {
                // The equipment and signal names exist nowhere, yet the test expects no error, so
                // test mode does not look them up.
                Assert.Equal("", checker.ExecuteScript("function main() if getsignalvalue('E', 'S') == '0' and not isalarm('E', 'S') then setsignalvalue('E', 'S', '1') end end"));
                Assert.Contains("expected", checker.ExecuteScript("function main( x = end"));
                // a script without main does not run the main of the one before
                Assert.Contains("first", checker.ExecuteScript("function main() error('first') end"));
                // A script that never defines main is accepted and returns an empty string.
                Assert.Equal("", checker.ExecuteScript("x = 1"));
            }
        }

        [Fact]
        public void LinkageScriptReadsBranchesAndWritesInTheRunningService()
        {
            int port = StartDevice();
            // Register 0 of device 40 holds 640, above the MaxValue of 600 set on signal "0"
            // below, so the level is expected to be in alarm.
            ModbusDevice.Frames.SetRegister(40, 0, 640);
            using (var config = new Config())
            {
                var link = config.Link(new LanveNo.Model.CommResource { Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = port });
                var pump = config.Device(link, "LanveNo.DllTest.ModuleModbusTest", "40");
                // The random suffix keeps the name unique, because the script finds the pump by
                // this name.
                pump.Name = "泵" + Guid.NewGuid().ToString("N").Substring(0, 6);
                new LanveNo.BLL.Equipment().Update(pump);
                var level = config.Signal(pump, "0", false);
                level.EnableAlarm = true;
                level.MaxValue = 600;
                new LanveNo.BLL.Signal().Update(level);
                var setpoint = config.Signal(pump, "2", true);
                // The running-mode manager is expected to work through AreaService.Program.App,
                // which the finally block resets to null.
                App app = AreaService.Program.App = StartApp();
                try
                {
                    // Waits until the polled value 640 has arrived, so the script reads it and not
                    // an empty value.
                    WaitFor<LanveNo.Protocol.DataPacket>(p => p.SignalId == level.Id && p.Value == "640");
                    string script = "function main() local level = getsignalvalue('{0}', 's0') if isalarm('{0}', 's0') then setsignalvalue('{0}', 's2', tostring(level / 2)) else setsignalvalue('{0}', 's2', '1') end end";
                    using (var linkage = new LinkageScriptManager(false))
                        Assert.Equal("", linkage.ExecuteScript(string.Format(script, pump.Name)));
                    // The alarm branch was taken: 640 / 2 = 320 was written to register 2 through
                    // signal 's2'.
                    Assert.Equal(320, ModbusDevice.Frames.Register(40, 2));
                }
                finally
                {
                    app.Stop();
                    AreaService.Program.App = null;
                }
            }
        }
    }
}
