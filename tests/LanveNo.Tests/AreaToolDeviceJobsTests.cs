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

        private static string NewId() => Guid.NewGuid().ToString();

        /// <summary>A TCP-server link, a device on it and one signal, as the tool's add windows store them.</summary>
        private (CommResource link, Equipment device, Signal signal) AddDevice(string dll = "LanveNo.DllTest.ModuleModbusTest")
        {
            var link = new CommResource { Id = NewId(), Name = "link " + NewId(), Enable = true, Protocal = 20, IsTcpServer = true, TcpServerIp = "", TcpServerPort = new Random().Next(20000, 60000), CommDelay = 5, GatherTime = 1 };
            var device = new Equipment { Id = NewId(), CommResourceId = link.Id, Name = "device", Enable = true, Dll = dll, Address = "1", CommDelay = 5 };
            var signal = new Signal { Id = NewId(), EquipmentId = device.Id, Name = "s1", ValueType = 2, ChannelNo = "0", Readable = true, Enable = true, Sensitivity = 1m, SendType = "0,3" };
            links.Add(link);
            devices.Add(device);
            signal.No = signals.Add(signal);
            return (link, device, signal);
        }

        private void Remove(CommResource link, Equipment device)
        {
            foreach (Signal s in signals.GetModelListByEquipment(device.Id))
                signals.Delete(s.No);
            devices.Delete(device.Id);
            links.Delete(link.Id);
        }

        [Fact] // AT-J1, AT-J2: list, then the TCP panel's duplicate check for another resource and for itself
        public void ResourcesAreListedAndTheTcpPanelFindsADuplicatePort()
        {
            var (link, device, _) = AddDevice();
            Assert.Contains(links.GetAllList().Tables[0].Rows.Cast<DataRow>(), r => r["Name"].ToString() == link.Name);
            string where = "IsTcpServer=1 and TcpServerPort={0} and ID<>'{1}'";
            Assert.Single(links.GetList(string.Format(where, link.TcpServerPort, NewId())).Tables[0].Rows);
            Assert.Empty(links.GetList(string.Format(where, link.TcpServerPort, link.Id)).Tables[0].Rows);
            Remove(link, device);
        }

        [Fact] // AT-J3: [查看] a resource fills the device grid
        public void ViewingAResourceListsItsDevices()
        {
            var (link, device, _) = AddDevice();
            DataRow row = devices.GetListByCommResource(link.Id).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(device.Id, row["Id"]);
            Assert.Equal("device", row["Name"]);
            Remove(link, device);
        }

        [Fact] // AT-J4: [导出] writes the first table of GetSignalConfig
        public void SignalExportCarriesResourceAndDeviceNames()
        {
            var (link, device, signal) = AddDevice();
            DataTable config = signals.GetSignalConfig().Tables[0];
            Assert.Equal(new[] { "CommResourceName", "EquipmentName" }, config.Columns.Cast<DataColumn>().Take(2).Select(c => c.ColumnName));
            DataRow row = config.Rows.Cast<DataRow>().Single(r => r["Id"].ToString() == signal.Id);
            Assert.Equal(link.Name, row["CommResourceName"]);
            Assert.Equal("device", row["EquipmentName"]);
            Remove(link, device);
        }

        [Fact] // AT-J5: a device type's template signals keep their Ids on every device added from it
        public void TemplateSignalsKeepTheirIdsOnEachDevice()
        {
            var (link, first, signal) = AddDevice();
            var second = new Equipment { Id = NewId(), CommResourceId = link.Id, Name = "device 2", Enable = true, Dll = first.Dll, Address = "2", CommDelay = 5 };
            Assert.False(devices.Exists(link.Id, "2"));
            devices.Add(second);
            signals.Add(new Signal { Id = signal.Id, EquipmentId = second.Id, Name = "s1 of 2", ValueType = 2, ChannelNo = "0", Enable = true });
            Assert.Equal("s1", signals.GetModel(first.Id, signal.Id).Name);
            Assert.Equal("s1 of 2", signals.GetModel(second.Id, signal.Id).Name);
            Remove(link, second);
            Remove(link, first);
        }

        [Fact] // AT-J6: [查看] a device fills the signal grid; [删除] counts its signals, then deletes them with the device
        public void ViewingADeviceListsItsSignals()
        {
            var (link, device, signal) = AddDevice();
            Assert.Equal(signal.Id, signals.GetListByEquipment(device.Id).Tables[0].Rows.Cast<DataRow>().Single()["Id"]);
            Assert.Equal(1, signals.GetCountByEquipment(device.Id));
            Assert.True(devices.Delete(device.Id));
            Assert.Null(signals.GetModel(device.Id, signal.Id));
            links.Delete(link.Id);
        }

        [Fact] // AT-J7: the signal grid's row Tag (Id) opens, saves and deletes the signal; [添加] counts all signals
        public void SignalRowIsEditedAndDeletedByItsId()
        {
            var (link, device, _) = AddDevice();
            string tag = signals.GetListByEquipment(device.Id).Tables[0].Rows[0]["Id"].ToString();
            Signal read = signals.GetModel(device.Id, tag);
            Assert.Equal("0,3", read.SendType);
            read.SendType = "1";
            Assert.True(signals.Update(read));
            Assert.Equal("1", signals.GetModel(device.Id, tag).SendType);
            DataSet count = new BLL.SyncData().GetTableData(new SelectTableData { SelectFields = " count(1) ", TableName = "Signal" });
            Assert.True(int.Parse(count.Tables[0].Rows[0][0].ToString()) >= 1);
            Assert.False(signals.Delete("s1", device.Id));
            Assert.True(signals.Delete(tag, device.Id));
            Assert.Null(signals.GetModel(device.Id, tag));
            Remove(link, device);
        }

        [Fact] // AT-J17: the signal tool lists the devices of IO server 0 and their signals
        public void SignalToolListsDevicesOfItsIOServer()
        {
            var (link, device, signal) = AddDevice();
            Assert.Contains(devices.GetModelListByIOServer(0), d => d.Id == device.Id);
            Assert.DoesNotContain(devices.GetModelListByIOServer(1), d => d.Id == device.Id);
            Assert.Equal(signal.Id, signals.GetModelListByEquipment(device.Id).Single().Id);
            Remove(link, device);
        }
    }
}
