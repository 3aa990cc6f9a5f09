/*
 * Database tests for logic equipment and its signal list, the archive editor's variant, the
 * project lookup through the menu tree, linkages with their trigger signals, alarm levels,
 * equipment types and reports. xUnit builds a new instance per test, so each test gets its own
 * Config helper, which supplies a link, a device and signals and is disposed afterwards. Every
 * test makes names and ids unique with fresh Guids and deletes its rows itself. The "Database"
 * collection keeps these tests from running in parallel with the other database test classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LanveNo.Model;
using Xunit;

namespace LanveNo.Tests
{
    [Collection("Database")]
    public class LogicEquipmentTests : IDisposable
    {
        private readonly BLL.LogicEquipment logic = new BLL.LogicEquipment();
        private readonly Config config = new Config();

        /// <summary>
        /// Called by xUnit after each test, so config lives for exactly one test.
        /// </summary>
        public void Dispose() => config.Dispose();

        /// <summary>
        /// One signal-list item; the tests use three forms: device plus signal, device alone with
        /// an empty signal, or link alone with empty device and signal.
        /// </summary>
        private static LogicSignal Item(string equipmentId, string signalId, string commResourceId) => new LogicSignal { EquipmentId = equipmentId, SignalId = signalId, CommResourceId = commResourceId };

        /// <summary>Link "link", its device "device" with signals "s1", "s2": their ids in this order.</summary>
        private string[] AddDevice()
        {
            var link = config.Link(new CommResource());
            var device = config.Device(link, "", "1");
            // Order of the result: ids[0] link, ids[1] device, ids[2] signal "1", ids[3] signal
            // "2".
            return new[] { link.Id, device.Id, config.Signal(device, "1", false).Id, config.Signal(device, "2", false).Id };
        }

        [Fact]
        public void LogicEquipmentIsKeptWithItsSignals()
        {
            string[] ids = AddDevice();
            var model = new LanveNo.Model.LogicEquipment { LogicEquipID = Guid.NewGuid(), LogicName = "pump", MenuID = Guid.NewGuid() };
            // One item of each form; a null and an empty link id are both used for "no link".
            logic.Add(model, new List<LogicSignal> { Item(ids[1], ids[2], null), Item(ids[1], "", ""), Item("", "", ids[0]) });

            Assert.Equal("pump", logic.GetModel(model.LogicEquipID).LogicName);
            DataTable signals = logic.GetSignalData(model.LogicEquipID.ToString()).Tables[0];
            // The detail rows come back in the order the items were given, each named after the
            // signal, the device or the link it points to.
            Assert.Equal(new[] { "s1", "device", "link" }, signals.Rows.Cast<DataRow>().Select(r => r["Name"].ToString()));
            Assert.Equal(ids[2], signals.Rows[0]["SignalId"].ToString());

            model.LogicName = "pump 2";
            // Update replaces the whole list: afterwards only the s2 item remains.
            logic.Update(model, new List<LogicSignal> { Item(ids[1], ids[3], "") });
            Assert.Equal("pump 2", logic.GetModel(model.LogicEquipID).LogicName);
            Assert.Equal("s2", logic.GetSignalData(model.LogicEquipID.ToString()).Tables[0].Rows.Cast<DataRow>().Single()["Name"]);
            Assert.Contains(logic.GetSignalAllData().Tables[0].Rows.Cast<DataRow>(), r => r["LogicEquipID"].ToString() == model.LogicEquipID.ToString() && r["Name"].ToString() == "s2");

            Guid menu = Guid.NewGuid();
            // Both ids are passed as strings here, unlike GetModel, which takes a Guid.
            logic.UpdateMenuID(model.LogicEquipID.ToString(), menu.ToString());
            Assert.Equal(menu, logic.GetModel(model.LogicEquipID).MenuID);
            // The equipment is found again through the menu it was just moved to.
            Assert.Equal("pump 2", logic.GetLogicEquipDataByElect(menu).Tables[0].Rows.Cast<DataRow>().Single()["LogicName"]);

            // Deleting also removes the signal rows, and a second Delete returns false because
            // nothing is left.
            Assert.True(logic.Delete(model.LogicEquipID));
            Assert.Null(logic.GetModel(model.LogicEquipID));
            Assert.Empty(logic.GetDetailData(model.LogicEquipID.ToString()).Tables[0].Rows);
            Assert.False(logic.Delete(model.LogicEquipID));
        }

        [Fact]
        public void EditorSaveGivesTheNewIdAndReplacesTheSignals()
        {
            string[] ids = AddDevice();
            var archives = new BLL.SL_LogicEquipment();
            var model = new SL_LogicEquipment { LogicName = "fan", EquipCode = "WC1", MenuID = Guid.NewGuid(), InstallDate = new DateTime(2020, 5, 1) };
            // The model is passed with LogicEquipID still Guid.Empty; Add fills it in.
            archives.Add(model, new List<LogicSignal> { Item(ids[1], ids[2], "") });
            Assert.NotEqual(Guid.Empty, model.LogicEquipID);

            SL_LogicEquipment read = archives.GetModel(model.LogicEquipID);
            Assert.Equal("WC1", read.EquipCode);
            Assert.Equal(new DateTime(2020, 5, 1), read.InstallDate);
            // AlarmGroupNo was never set and is read back as null.
            Assert.Null(read.AlarmGroupNo);
            read.Remark = "r";
            archives.Update(read, new List<LogicSignal> { Item(ids[1], ids[2], ""), Item(ids[1], ids[3], "") });
            // The same list is saved twice and still yields two rows, so Update replaces the list
            // instead of appending to it.
            archives.Update(read, new List<LogicSignal> { Item(ids[1], ids[2], ""), Item(ids[1], ids[3], "") });
            Assert.Equal("r", archives.GetModel(model.LogicEquipID).Remark);
            // The archive editor writes the same detail table that BLL.LogicEquipment reads.
            Assert.Equal(2, logic.GetDetailData(model.LogicEquipID.ToString()).Tables[0].Rows.Count);

            Assert.True(archives.Delete(model.LogicEquipID));
        }

        [Fact]
        public void SignalUsedByAnotherDeviceIsReportedWithItsName()
        {
            string[] ids = AddDevice();
            var first = new LanveNo.Model.LogicEquipment { LogicEquipID = Guid.NewGuid(), LogicName = "first" };
            logic.Add(first, new List<LogicSignal> { Item(ids[1], ids[2], null), Item("", "", ids[0]) });
            string other = Guid.NewGuid().ToString(), name;

            // IsUsedSignal takes the asking equipment's id, then signal, device and link; here a
            // different equipment asks for s1 and is told the owner's name.
            Assert.True(logic.IsUsedSignal(other, ids[2], ids[1], "", out name));
            Assert.Equal("first", name);
            // A link-only item counts as a use of that link.
            Assert.True(logic.IsUsedSignal(other, "", "", ids[0], out name));
            // An equipment's own items never count against it.
            Assert.False(logic.IsUsedSignal(first.LogicEquipID.ToString(), ids[2], ids[1], "", out name));
            Assert.False(logic.IsUsedSignal(other, ids[3], ids[1], "", out name));
            // Asking for the device with an empty signal finds nothing, since "first" has no
            // device-only item, and name comes back empty.
            Assert.False(logic.IsUsedSignal(other, "", ids[1], "", out name));
            Assert.Equal("", name);

            logic.Delete(first.LogicEquipID);
        }

        [Fact]
        public void PumpEquipmentIsFoundThroughTheProjectMenu()
        {
            // Four menus: a city (NodeType 1), a project under it (2), an area under the project
            // (3) and a second project under the city.
            string[] menus = { Config.NewId(), Config.NewId(), Config.NewId(), Config.NewId() };
            string insert = "insert into ModuleMenu(MenuID,MenuParentID,MenuName,NodeType) values (@p0,@p1,@p2,@p3)";
            Config.Sql(insert, menus[0], "", "city", 1);
            // The parent id is given in upper case, and the lookup is still expected to find the
            // city.
            Config.Sql(insert, menus[1], menus[0].ToUpper(), "project", 2);
            Config.Sql(insert, menus[2], menus[1], "area", 3);
            Config.Sql(insert, menus[3], menus[0], "other project", 2);
            var pump = new LanveNo.Model.LogicEquipment { LogicEquipID = Guid.NewGuid(), LogicName = "pump", MenuID = new Guid(menus[2]) };
            // DataType 1 keeps the meter out of the pump query, while pump keeps the default
            // DataType.
            var meter = new LanveNo.Model.LogicEquipment { LogicEquipID = Guid.NewGuid(), LogicName = "meter", MenuID = new Guid(menus[2]), DataType = 1 };
            var elsewhere = new LanveNo.Model.LogicEquipment { LogicEquipID = Guid.NewGuid(), LogicName = "elsewhere", MenuID = new Guid(menus[3]) };
            foreach (var model in new[] { pump, meter, elsewhere })
                logic.Add(model, new List<LogicSignal>());

            // The pump sits in the area under project menus[1] and is found through that project;
            // the meter is filtered by type and elsewhere lies under the other project.
            Assert.Equal("pump", logic.GetPumpLogicEquipmentByProjectID(new Guid(menus[1])).Single().LogicName);
            Assert.Equal(new Guid(menus[1]), logic.GetProjectIDByLogicID(pump.LogicEquipID));
            // A city id finds no pumps; only a project id matches.
            Assert.Empty(logic.GetPumpLogicEquipmentByProjectID(new Guid(menus[0])));

            foreach (var model in new[] { pump, meter, elsewhere })
                logic.Delete(model.LogicEquipID);
            // The array is passed as the parameter list, filling @p0 to @p3.
            Config.Sql("delete from ModuleMenu where MenuID in (@p0,@p1,@p2,@p3)", menus);
        }

        [Fact]
        public void LinkageIsKeptWithItsTriggerSignals()
        {
            var linkages = new BLL.Linkage();
            var triggers = new BLL.LinkageId();
            var linkage = new LanveNo.Model.Linkage { LinkageName = "l1", LinkageType = 2, Script = "return 1" };
            // Add returns the new number, which the test stores back into No.
            linkage.No = linkages.Add(linkage);
            Assert.True(linkage.No > 0);
            linkage.Script = "return 2";
            Assert.True(linkages.Update(linkage));
            Assert.Equal("return 2", linkages.GetModel(linkage.No).Script);
            Assert.Equal(2, linkages.GetModel(linkage.No).LinkageType);

            int no = triggers.Add(new LanveNo.Model.LinkageId { LinkageNo = linkage.No, EquipmentId = "e1", SignalId = "s1" });
            triggers.Add(new LanveNo.Model.LinkageId { LinkageNo = linkage.No, EquipmentId = "e1", SignalId = "s2" });
            Assert.True(no > 0);
            // Trigger signals come back in the order they were added.
            Assert.Equal(new[] { "s1", "s2" }, triggers.GetModelListByLinkageNo(linkage.No).Select(t => t.SignalId));

            Assert.True(triggers.DeleteByLinkageNo(linkage.No));
            Assert.Empty(triggers.GetModelListByLinkageNo(linkage.No));
            Assert.True(linkages.Delete(linkage.No));
            Assert.Null(linkages.GetModel(linkage.No));
        }

        [Fact]
        public void AlarmLevelsAreListed()
        {
            string name = "level " + Config.NewId();
            // AlarmSound is a binary column; the two bytes are expected back unchanged.
            Config.Sql("insert into AlarmLevel(LevelName,LevelColor,AlarmSound,CreateDate) values (@p0,@p1,@p2,@p3)", name, "Red", new byte[] { 1, 2 }, DateTime.Now);
            AlarmLevel level = new BLL.AlarmLevel().GetModelList("").Single(l => l.LevelName == name);
            Assert.Equal("Red", level.LevelColor);
            Assert.Equal(new byte[] { 1, 2 }, level.AlarmSound);
            Config.Sql("delete from AlarmLevel where No=@p0", level.No);
        }

        [Fact]
        public void EquipmentTypesAreKeptByPlugInName()
        {
            var types = new BLL.EquipmentType();
            // Dll is the key of an equipment type, made unique by NewId.
            var type = new LanveNo.Model.EquipmentType { Dll = "LanveNo.Test" + Config.NewId(), Name = "meter", Template = "<EquipmentTemplate />" };
            Assert.True(types.Add(type));
            type.Name = "meter 2";
            Assert.True(types.Update(type));
            Assert.Equal("meter 2", types.GetModel(type.Dll).Name);
            Assert.Equal("<EquipmentTemplate />", types.GetModelList("").Single(t => t.Dll == type.Dll).Template);
            Assert.True(types.Delete(type.Dll));
            Assert.Null(types.GetModel(type.Dll));
        }

        [Fact]
        public void ReportIsKeptAndRunsItsQueryWithParameters()
        {
            var reports = new BLL.Report();
            string name = "report " + Config.NewId();
            // The report's SQL names @LogicEquipID and @enddate, which GetReqortData fills from
            // the Hashtable below by the same names without the @.
            var report = new LanveNo.Model.Report { ReportCode = "WeekElectric", ReportName = name, ReportFile = new byte[] { 7, 8, 9 }, LogicEquipID = Guid.NewGuid(), Times = "8", SQL = "select ReportName from Report where LogicEquipID=@LogicEquipID and CreateDate<=@enddate" };
            reports.Add(report);
            Assert.NotEqual(Guid.Empty, report.ReportID);
            report.Times = "8,20";
            Assert.True(reports.Update(report));

            LanveNo.Model.Report read = reports.GetModel(report.ReportID);
            Assert.Equal(new byte[] { 7, 8, 9 }, read.ReportFile);
            Assert.Equal("8,20", read.Times);
            // GetListEx takes a raw where clause.
            Assert.Equal(report.ReportID, reports.GetListEx(string.Format("ReportName like '%{0}%'", name)).Tables[0].Rows[0]["ReportID"]);
            // GetElectricConditionData exposes the stored SQL under the column ReportSQL.
            Assert.Contains(reports.GetElectricConditionData().Tables[0].Rows.Cast<DataRow>(), r => r["ReportSQL"].ToString() == report.SQL);

            var values = new Hashtable { { "LogicEquipID", report.LogicEquipID.ToString() }, { "enddate", DateTime.Now.AddMinutes(1) } };
            // An end date one minute ahead includes the report just written, so CreateDate is
            // expected to be set at Add time.
            Assert.Equal(name, reports.GetReqortData(read.SQL, values).Tables[0].Rows[0]["ReportName"]);
            values["enddate"] = DateTime.Now.AddDays(-1);
            // An end date a day back excludes it and the result has no rows.
            Assert.Empty(reports.GetReqortData(read.SQL, values).Tables[0].Rows);

            Assert.True(reports.Delete(report.ReportID));
            Assert.Null(reports.GetModel(report.ReportID));
        }
    }
}
