using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LanveNo.DBUtility;
using Xunit;

namespace LanveNo.Tests
{
    [Collection("Database")]
    public class DataTests
    {
        private static string NewId()
        {
            return Guid.NewGuid().ToString();
        }

        [Fact]
        public void LinksDevicesAndSignalsAreKept()
        {
            var links = new LanveNo.BLL.CommResource();
            var devices = new LanveNo.BLL.Equipment();
            var signals = new LanveNo.BLL.Signal();
            var link = new LanveNo.Model.CommResource { Id = NewId(), Name = "link", Enable = true, Protocal = 20, TcpServerIp = "127.0.0.1", TcpServerPort = 1502, GatherTime = 1 };
            var device = new LanveNo.Model.Equipment { Id = NewId(), CommResourceId = link.Id, Name = "device", Enable = true, Dll = "LanveNo.DllTest.ModuleModbusTest", Address = "1", CommDelay = 3 };
            var signal = new LanveNo.Model.Signal { Id = NewId(), EquipmentId = device.Id, Name = "t1", ValueType = 2, ChannelNo = "0", Readable = true, Writeable = true, Enable = true, MaxLimit = 100m, Sensitivity = 0.5m };

            Assert.True(links.Add(link));
            Assert.True(devices.Add(device));
            Assert.False(devices.Exists(link.Id, "2"));
            Assert.True(devices.Exists(link.Id, "1"));
            Assert.False(devices.Exists(device.Id, link.Id, "1"));
            int no = signals.Add(signal);
            Assert.True(no > 0);

            Assert.Equal(1502, links.GetModel(link.Id).TcpServerPort);
            Assert.True(links.GetModel(link.Id).Enable);
            Assert.Equal(device.Id, devices.GetModelListByCommResource(link.Id).Single().Id);
            Assert.Equal(1, devices.GetCountByCommResource(link.Id));
            Assert.Equal(1, signals.GetCountByCommResource(link.Id));
            LanveNo.Model.Signal read = signals.GetModelListByEquipment(device.Id).Single();
            Assert.Equal(no, read.No);
            Assert.Equal(100m, read.MaxLimit);
            Assert.True(read.Writeable);
            Assert.Equal("t1", signals.GetModelList(" No in(" + no + ") ").Single().Name);

            link.Enable = false;
            device.Address = "7";
            read.Name = "t2";
            Assert.True(links.Update(link));
            Assert.True(devices.Update(device));
            Assert.True(signals.Update(read));
            Assert.False(links.GetModel(link.Id).Enable);
            Assert.Equal("7", devices.GetModel(device.Id).Address);
            Assert.Equal("t2", signals.GetModel(device.Id, signal.Id).Name);
            Assert.Single(links.GetModelList("Id='" + link.Id + "'"));
            Assert.Single(devices.GetModelList(" ID IN('" + device.Id + "') "));

            // deleting the link takes its device and the device's signal
            Assert.True(links.Delete(link.Id));
            Assert.Null(links.GetModel(link.Id));
            Assert.Null(devices.GetModel(device.Id));
            Assert.Null(signals.GetModel(no));
        }

        [Fact]
        public void SystemParameterIsReadWithItsDefault()
        {
            var parameters = new LanveNo.BLL.SysParamter();
            string code = "Test" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Equal(5, parameters.GetParamterValue(code, 5));

            Assert.True(parameters.Add(new LanveNo.Model.SysParamter { ParamterCode = code, ParamterName = "test", ParamterValue = "2", CreateDate = DateTime.Now }));
            Assert.Equal(2, parameters.GetParamterValue(code, 0));
            Assert.True(parameters.UpdateSysParamters(new System.Collections.Hashtable { { code, "x" } }));
            Assert.Equal(7, parameters.GetParamterValue(code, 7));
            Assert.Equal("x", parameters.GetParamterValue(code, ""));
            Assert.True(parameters.Delete(code));
            Assert.True(parameters.DBConnectTest());
        }

        [Fact]
        public void MonitorReportsInsertUpdateAndDeleteAfterItsBaseline()
        {
            string project = "monitor" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var links = new LanveNo.BLL.CommResource();
            var before = new LanveNo.Model.CommResource { Id = NewId(), Name = "before", ProjectCode = project };
            links.Add(before);
            var events = new List<string>();
            var monitor = new TableDataMonitor("CommResource", "Id", "RowVersion", 200) { SQLWhere = "ProjectCode='" + project + "'" };
            monitor.TableDataChanged += (s, i, u, d) => { lock (events) events.Add(i + "|" + u + "|" + d); };
            monitor.Start();
            try
            {
                Thread.Sleep(600);
                Assert.Empty(events);

                var added = new LanveNo.Model.CommResource { Id = NewId(), Name = "added", ProjectCode = project };
                links.Add(added);
                Wait(events, added.Id + "||");
                before.Name = "changed";
                links.Update(before);
                Wait(events, "|" + before.Id + "|");
                links.Delete(added.Id);
                Wait(events, "||" + added.Id);
                before.ProjectCode = "elsewhere";
                links.Update(before);
                Wait(events, "||" + before.Id);
                Assert.Equal(4, events.Count);
            }
            finally
            {
                monitor.Stop();
                links.Delete(before.Id);
            }
        }

        private static void Wait(List<string> events, string expected)
        {
            for (int i = 0; i < 50; i++)
            {
                lock (events)
                    if (events.Contains(expected))
                        return;
                Thread.Sleep(100);
            }
            Assert.Contains(expected, events);
        }
    }
}
