/*
 * Database tests for the configuration tool's screens, run in the "Database" collection so they
 * don't overlap with other database tests. Each test adds rows through the BLL and DAL classes or
 * the Config helper, then reads them back through the same queries, filters and parameters the
 * screens build. Rows made directly are deleted at the end; the others are made inside a using
 * Config block. AddSignal builds the link, device and signal chain the binding and report tests
 * share. ReportFile loads the report definitions shipped in the tool's source tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using LanveNo.Model;
using Xunit;

namespace LanveNo.Tests
{
    /// <summary>
    /// The configuration tool's logical-device, linkage, menu-page, signal-binding, report and module
    /// screens: the BLL calls they make, with the where-clauses and parameters they build.
    /// </summary>
    [Collection("Database")]
    public class AreaToolMenuJobsTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own module name and
        /// module-filtered menu queries see only its own menus.
        /// </summary>
        private readonly string module = "Test_" + Guid.NewGuid().ToString("N");
        private readonly BLL.ModuleMenu menus = new BLL.ModuleMenu();

        /// <summary>Link, device and signal "s1" (value 42 kW).</summary>
        private static (Equipment device, Signal signal) AddSignal(Config config)
        {
            // The device hangs off a new link built from a default CommResource, and the signal
            // hangs off the device.
            var device = config.Device(config.Link(new CommResource()), "", "1");
            var signal = config.Signal(device, "1", false);
            signal.Value = "42";
            signal.Unit = "kW";
            // Value and unit are set after creation and written back with Update, so later reads
            // and report queries see "42" and "kW".
            new BLL.Signal().Update(signal);
            return (device, signal);
        }

        /// <summary>
        /// CallerFilePath is filled in at compile time with this source file's path, so the report
        /// is found from the source tree, two folders up, and not from the test output folder.
        /// </summary>
        private static string ReportFile(string name, [CallerFilePath] string here = "")
        {
            return File.ReadAllText(Path.Combine(Path.GetDirectoryName(here), "..", "..", "001_LanveNoAreaTool", "src", "reports", name));
        }

        [Fact]
        public void LogicDeviceIsFoundUnderItsMenuWithTheGroupAndTypePicked()
        {
            // Add returns the new menu id as a string; an empty MenuParentID makes this a root
            // menu of the test's module.
            Guid menu = new Guid(menus.Add(new ModuleMenu { MenuName = "area", MenuParentID = "", ModuleName = module }));
            string group = Config.NewId(), type = Config.NewId();
            // AddEx must report exactly one row inserted.
            Assert.Equal(1, new DAL.AlarmGroup().AddEx(new AlarmGroup { No = new Guid(group), Name = "g" }));
            // The dictionary row goes under the same parent id that the type list query below
            // filters on, so it shows up in that list.
            Config.Sql("insert into CustomDictionary(DictionaryID,DictionaryName,Pid) values (@p0,@p1,@p2)", type, "pump", "B88BC270-A902-4500-8C87-8C75F7645F20");
            // the values the editor's boxes give (ValueMember No and DictionaryID)
            object groupNo = new BLL.AlarmGroup().GetAllList().Tables[0].Select("No='" + group + "'").Single()["No"];
            // Both values are taken from the DataSets the boxes bind to and cast to Guid in the
            // next line, which checks that those columns come back typed as Guid.
            object typeID = new BLL.CustomDictionary().GetList("pid='B88BC270-A902-4500-8C87-8C75F7645F20'").Tables[0].Select("DictionaryID='" + type + "'").Single()["DictionaryID"];
            var device = new SL_LogicEquipment { LogicName = "pump", MenuID = menu, AlarmGroupNo = (Guid)groupNo, EquipTypeID = (Guid)typeID };
            new BLL.SL_LogicEquipment().Add(device, new List<LogicSignal>());

            SL_LogicEquipment read = new BLL.SL_LogicEquipment().GetModel(device.LogicEquipID);
            Assert.Equal(new Guid(group), read.AlarmGroupNo);
            Assert.Equal(new Guid(type), read.EquipTypeID);
            // the tree's filters (Common.InitMenuAndLogicEquipmentTree) and the picker's query (SelectLogicEquip)
            DataRow root = menus.GetListByModule(module).Tables[0].Select(string.Format("ModuleName ='{0}' and ISNULL(MenuParentID,'')=''", module)).Single();
            // DataType=0 is the tree's filter; the MenuID filter then narrows to the device under
            // the test's root menu.
            Assert.Equal("pump", new BLL.LogicEquipment().GetList("DataType=0").Tables[0].Select(string.Format("MenuID='{0}'", root["MenuID"])).Single()["LogicName"]);
            Assert.Equal("pump", new BLL.LogicEquipment().GetList(string.Format("LogicEquipID in ('{0}')", device.LogicEquipID)).Tables[0].Rows[0]["LogicName"]);

            // The device is removed before its menu; the group and dictionary rows are deleted
            // with plain SQL.
            Assert.True(new BLL.LogicEquipment().Delete(device.LogicEquipID));
            Assert.True(menus.Delete(menu));
            Config.Sql("delete from AlarmGroup where No=@p0", group);
            Config.Sql("delete from CustomDictionary where DictionaryID=@p0", type);
        }

        [Fact]
        public void PageSavedAgainReplacesItsResourceFile()
        {
            var page = new LanveNo.Model.ResourceFile { ResourceID = Guid.NewGuid(), ResourceName = "p", ResourceType = 2, ResourceContent = new byte[] { 1 }, IsZip = true };
            var menu = new ModuleMenu { MenuName = "p", MenuParentID = "", ModuleName = module, ProjectCode = "P" + Config.NewId() };
            // The first save creates the menu and its page and returns the menu id.
            string id = menus.SaveModuleMenuAndResoures(menu, page, null);
            page.ResourceContent = new byte[] { 2 };
            // Saving the same menu and page again must return the same id.
            Assert.Equal(id, menus.SaveModuleMenuAndResoures(menu, page, null));

            Assert.Equal(page.ResourceID, menus.GetModel(menu.MenuID).ResourceID);
            // The menu still points at the same resource id, but its content is now the second
            // array: the file was replaced, not added again.
            Assert.Equal(new byte[] { 2 }, new BLL.ResourceFile().GetModel(page.ResourceID).ResourceContent);
            string msg;
            // The result is false when the code is checked against the menu that owns it, and true
            // for any other id such as Guid.Empty.
            Assert.False(menus.CheckProjectCode(id, menu.ProjectCode, out msg));
            Assert.True(menus.CheckProjectCode(Guid.Empty.ToString(), menu.ProjectCode, out msg));
            Assert.True(menus.Delete(menu.MenuID));
            // Deleting the menu also removes its resource file.
            Assert.Null(new BLL.ResourceFile().GetModel(page.ResourceID));
        }

        [Fact]
        public void SignalBindingDialogsShowDeviceAndSignalNames()
        {
            using (var config = new Config())
            {
                var (_, signal) = AddSignal(config);
                var signals = new BLL.Signal();
                DataRow node = signals.GetSignalBasicInfo().Tables[0].Select("Id='" + signal.Id + "'").Single();
                Assert.Equal("device", node["EquipmentName"]);
                Assert.True((bool)node["Enable"]);
                // The binding query takes the equipment id and signal id from the tree row, as the
                // dialog does.
                DataRow bound = signals.GetSignalDatEx(node["EquipmentId"].ToString(), node["Id"].ToString()).Tables[0].Rows[0];
                Assert.Equal("device->s1", bound["EquipmentName"] + "->" + bound["SignalName"]);
            }

            Guid menu = new Guid(menus.Add(new ModuleMenu { MenuName = "parent", MenuParentID = "", ModuleName = module }));
            // The caller quotes each id itself when it builds the IN list.
            Assert.Equal("parent", menus.GetList(string.Format("MenuID in ({0})", "'" + menu + "'")).Tables[0].Rows[0]["MenuName"]);
            Assert.True(menus.Delete(menu));
        }

        [Fact]
        public void ShippedReportQueriesRunWithTheEditorsParameters()
        {
            using (var config = new Config())
            {
                var (meter, signal) = AddSignal(config);
                var device = new LanveNo.Model.LogicEquipment { LogicEquipID = Guid.NewGuid(), LogicName = "meter" };
                // One detail row binds the signal by equipment and signal id. The other has empty
                // ids and only the link's CommResourceId.
                new BLL.LogicEquipment().Add(device, new List<LogicSignal> { new LogicSignal { EquipmentId = meter.Id, SignalId = signal.Id, CommResourceId = "" }, new LogicSignal { EquipmentId = "", SignalId = "", CommResourceId = meter.CommResourceId } });
                var reports = new BLL.Report();
                // The window starts six days back at midnight and ends at 23:59:59 yesterday.
                DateTime monday = DateTime.Today.AddDays(-6);

                // ReportEdit.CreateElectric for CompanyCode 1
                var electric = new Hashtable { { "LogicEquipID", device.LogicEquipID.ToString() }, { "startdate", monday }, { "enddate", DateTime.Today.AddSeconds(-1) }, { "starttime", 9 }, { "middleTime", 15 }, { "endtime", 20 } };
                // Exactly one row is expected, the single signal added above.
                DataRow row = reports.GetReqortData(ReportFile("电力运行报表.cfg"), electric).Tables[0].Rows.Cast<DataRow>().Single();
                Assert.Equal("s1 42 kW", row["SignalName"] + " " + row["Value"] + " " + row["Unit"]);
                // ReportEdit.Create: the equipment ids of the device's detail rows
                string equipmentIds = string.Join(",", new BLL.LogicEquipment().GetDetailData(device.LogicEquipID.ToString().ToUpper()).Tables[0].Rows.Cast<DataRow>().Select(r => r["EquipmentId"].ToString()).Distinct());
                var pump = new Hashtable { { "EquipmentIds", equipmentIds }, { "starttime", monday }, { "endtime", DateTime.Today } };
                Assert.Equal("device", reports.GetReqortData(ReportFile("水泵运行报表xh.cfg"), pump).Tables[0].Rows.Cast<DataRow>().Single()["EquipmentName"]);
                // The report layout must declare the StartDate parameter.
                Assert.Contains("Name=\"StartDate\"", ReportFile("电力运行报表.repx"));

                // The logic device is deleted inside the Config block.
                new BLL.LogicEquipment().Delete(device.LogicEquipID);
            }
        }
    }
}
