using System;
using System.Data;
using System.Linq;
using LanveNo.Model;
using Xunit;

namespace LanveNo.Tests
{
    /// <summary>
    /// The configuration tool's device jobs (communication resources, devices, signals, equipment
    /// types, signal tool): the BLL calls their screens make, with the arguments the screens pass.
    /// </summary>
    [Collection("Database")]
    public class AreaToolDeviceJobsTests
    {
        private readonly BLL.CommResource links = new BLL.CommResource();
        private readonly BLL.Equipment devices = new BLL.Equipment();
        private readonly BLL.Signal signals = new BLL.Signal();

        /// <summary>A TCP-server link, a device on it and one signal, as the tool's add windows store them.</summary>
        private static (CommResource link, Equipment device, Signal signal) AddDevice(Config config)
        {
            var link = config.Link(new CommResource { Protocal = 20, IsTcpServer = true, TcpServerIp = "", TcpServerPort = IOServerTests.FreePort() });
            var device = config.Device(link, "LanveNo.DllTest.ModuleModbusTest", "1");
            return (link, device, config.Signal(device, "1", false));
        }

        [Fact] // AT-J1, AT-J2: list, then the TCP panel's duplicate check for another resource and for itself
        public void ResourcesAreListedAndTheTcpPanelFindsADuplicatePort()
        {
            using (var config = new Config())
            {
                var (link, _, _) = AddDevice(config);
                Assert.Contains(links.GetAllList().Tables[0].Rows.Cast<DataRow>(), r => r["Id"].ToString() == link.Id);
                string where = "IsTcpServer=1 and TcpServerPort={0} and ID<>'{1}'";
                Assert.Single(links.GetList(string.Format(where, link.TcpServerPort, Config.NewId())).Tables[0].Rows);
                Assert.Empty(links.GetList(string.Format(where, link.TcpServerPort, link.Id)).Tables[0].Rows);
            }
        }

        [Fact] // AT-J3: [查看] a resource fills the device grid
        public void ViewingAResourceListsItsDevices()
        {
            using (var config = new Config())
            {
                var (link, device, _) = AddDevice(config);
                DataRow row = devices.GetListByCommResource(link.Id).Tables[0].Rows.Cast<DataRow>().Single();
                Assert.Equal(device.Id, row["Id"]);
                Assert.Equal("device", row["Name"]);
            }
        }

        [Fact] // AT-J4: [导出] writes the first table of GetSignalConfig
        public void SignalExportCarriesResourceAndDeviceNames()
        {
            using (var config = new Config())
            {
                var (link, _, signal) = AddDevice(config);
                DataTable export = signals.GetSignalConfig().Tables[0];
                Assert.Equal(new[] { "CommResourceName", "EquipmentName" }, export.Columns.Cast<DataColumn>().Take(2).Select(c => c.ColumnName));
                DataRow row = export.Rows.Cast<DataRow>().Single(r => r["Id"].ToString() == signal.Id);
                Assert.Equal(link.Name, row["CommResourceName"]);
                Assert.Equal("device", row["EquipmentName"]);
            }
        }

        [Fact] // AT-J5: a device type's template signals keep their Ids on every device added from it
        public void TemplateSignalsKeepTheirIdsOnEachDevice()
        {
            using (var config = new Config())
            {
                var (link, first, signal) = AddDevice(config);
                Assert.False(devices.Exists(link.Id, "2"));
                var second = config.Device(link, first.Dll, "2");
                signals.Add(new Signal { Id = signal.Id, EquipmentId = second.Id, Name = "s1 of 2", ValueType = 2, ChannelNo = "0", Enable = true });
                Assert.Equal("s1", signals.GetModel(first.Id, signal.Id).Name);
                Assert.Equal("s1 of 2", signals.GetModel(second.Id, signal.Id).Name);
            }
        }

        [Fact] // AT-J6: [查看] a device fills the signal grid; [删除] counts its signals, then deletes them with the device
        public void ViewingADeviceListsItsSignals()
        {
            using (var config = new Config())
            {
                var (_, device, signal) = AddDevice(config);
                Assert.Equal(signal.Id, signals.GetListByEquipment(device.Id).Tables[0].Rows.Cast<DataRow>().Single()["Id"]);
                Assert.Equal(1, signals.GetCountByEquipment(device.Id));
                Assert.True(devices.Delete(device.Id));
                Assert.Null(signals.GetModel(device.Id, signal.Id));
            }
        }

        [Fact] // AT-J7: the signal grid's row Tag (Id) opens, saves and deletes the signal; [添加] counts all signals
        public void SignalRowIsEditedAndDeletedByItsId()
        {
            var count = new SelectTableData { SelectFields = " count(1) ", TableName = "Signal" };
            int before = Convert.ToInt32(new BLL.SyncData().GetTableData(count).Tables[0].Rows[0][0]);
            using (var config = new Config())
            {
                var (_, device, _) = AddDevice(config);
                Assert.Equal(before + 1, Convert.ToInt32(new BLL.SyncData().GetTableData(count).Tables[0].Rows[0][0]));
                string tag = signals.GetListByEquipment(device.Id).Tables[0].Rows[0]["Id"].ToString();
                Signal read = signals.GetModel(device.Id, tag);
                read.SendType = "0,3";
                Assert.True(signals.Update(read));
                Assert.Equal("0,3", signals.GetModel(device.Id, tag).SendType);
                Assert.False(signals.Delete("s1", device.Id));
                Assert.True(signals.Delete(tag, device.Id));
                Assert.Null(signals.GetModel(device.Id, tag));
            }
        }

        [Fact] // AT-J17: the signal tool lists the devices of IO server 0 and their signals
        public void SignalToolListsDevicesOfItsIOServer()
        {
            using (var config = new Config())
            {
                var (_, device, signal) = AddDevice(config);
                Assert.Contains(devices.GetModelListByIOServer(0), d => d.Id == device.Id);
                Assert.DoesNotContain(devices.GetModelListByIOServer(1), d => d.Id == device.Id);
                Assert.Equal(signal.Id, signals.GetModelListByEquipment(device.Id).Single().Id);
            }
        }
    }
}
