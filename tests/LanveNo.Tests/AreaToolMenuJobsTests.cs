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
        private readonly string module = "Test_" + Guid.NewGuid().ToString("N");
        private readonly BLL.ModuleMenu menus = new BLL.ModuleMenu();

        private static string NewId() => Guid.NewGuid().ToString();

        private static void Sql(string sql, params object[] values) => DBUtility.DbHelperSQL.ExecuteSql(sql, values.Select((v, i) => new System.Data.SqlClient.SqlParameter("@p" + i, v)).ToArray());

        /// <summary>Link, device and signal "s1" (value 42 kW): their ids.</summary>
        private static string[] AddSignal()
        {
            var ids = new[] { NewId(), NewId(), NewId() };
            new BLL.CommResource().Add(new CommResource { Id = ids[0], Name = "link " + ids[0], Enable = true });
            new BLL.Equipment().Add(new Equipment { Id = ids[1], CommResourceId = ids[0], Name = "meter", Enable = true });
            new BLL.Signal().Add(new Signal { Id = ids[2], EquipmentId = ids[1], Name = "s1", Value = "42", Unit = "kW", Enable = true });
            return ids;
        }

        private static void DeleteSignal(string[] ids)
        {
            new BLL.Signal().Delete(ids[2], ids[1]);
            new BLL.Equipment().Delete(ids[1]);
            new BLL.CommResource().Delete(ids[0]);
        }

        private static string ReportFile(string name, [CallerFilePath] string here = "")
        {
            return File.ReadAllText(Path.Combine(Path.GetDirectoryName(here), "..", "..", "001_LanveNoAreaTool", "src", "reports", name));
        }

        [Fact]
        public void LogicDeviceIsFoundUnderItsMenuWithTheGroupAndTypePicked()
        {
            Guid menu = new Guid(menus.Add(new ModuleMenu { MenuName = "area", MenuParentID = "", ModuleName = module }));
            string group = NewId(), type = NewId();
            Sql("insert into AlarmGroup(No,Name) values (@p0,@p1)", group, "g");
            Sql("insert into CustomDictionary(DictionaryID,DictionaryName,Pid) values (@p0,@p1,@p2)", type, "pump", "B88BC270-A902-4500-8C87-8C75F7645F20");
            // the values the editor's boxes give (ValueMember No and DictionaryID)
            object groupNo = new BLL.AlarmGroup().GetAllList().Tables[0].Select("No='" + group + "'").Single()["No"];
            object typeID = new BLL.CustomDictionary().GetList("pid='B88BC270-A902-4500-8C87-8C75F7645F20'").Tables[0].Select("DictionaryID='" + type + "'").Single()["DictionaryID"];
            var device = new SL_LogicEquipment { LogicName = "pump", MenuID = menu, AlarmGroupNo = (Guid)groupNo, EquipTypeID = (Guid)typeID };
            new BLL.SL_LogicEquipment().Add(device, new List<LogicSignal>());

            SL_LogicEquipment read = new BLL.SL_LogicEquipment().GetModel(device.LogicEquipID);
            Assert.Equal(new Guid(group), read.AlarmGroupNo);
            Assert.Equal(new Guid(type), read.EquipTypeID);
            // the tree's filters (Common.InitMenuAndLogicEquipmentTree) and the picker's query (SelectLogicEquip)
            DataRow root = menus.GetListByModule(module).Tables[0].Select(string.Format("ModuleName ='{0}' and ISNULL(MenuParentID,'')=''", module)).Single();
            Assert.Equal("pump", new BLL.LogicEquipment().GetList("DataType=0").Tables[0].Select(string.Format("MenuID='{0}'", root["MenuID"])).Single()["LogicName"]);
            Assert.Equal("pump", new BLL.LogicEquipment().GetList(string.Format("LogicEquipID in ('{0}')", device.LogicEquipID)).Tables[0].Rows[0]["LogicName"]);

            Assert.True(new BLL.LogicEquipment().Delete(device.LogicEquipID));
            Assert.True(menus.Delete(menu));
            Sql("delete from AlarmGroup where No=@p0", group);
            Sql("delete from CustomDictionary where DictionaryID=@p0", type);
        }

        [Fact]
        public void LinkageListShowsTheTypePickedAndDeletes()
        {
            var linkages = new BLL.Linkage();
            int no = linkages.Add(new LanveNo.Model.Linkage { LinkageName = "timer", LinkageType = int.Parse("2"), Script = "function main()\n\nend", CreateDate = DateTime.Today });
            DataRow row = linkages.GetList("").Tables[0].Select("No=" + no).Single();
            Assert.Equal("2", row["LinkageType"].ToString());
            string[] ids = AddSignal();
            Assert.Contains(new BLL.CommResource().GetModelList(string.Empty), c => c.Id == ids[0]);

            new BLL.LinkageId().DeleteByLinkageNo(no);
            Assert.True(linkages.Delete(no));
            Assert.Null(linkages.GetModel(no));
            DeleteSignal(ids);
        }

        [Fact]
        public void PageSavedAgainReplacesItsResourceFile()
        {
            var page = new LanveNo.Model.ResourceFile { ResourceID = Guid.NewGuid(), ResourceName = "p", ResourceType = 2, ResourceContent = new byte[] { 1 }, IsZip = true };
            var menu = new ModuleMenu { MenuName = "p", MenuParentID = "", ModuleName = module, ProjectCode = "P" + NewId() };
            string id = menus.SaveModuleMenuAndResoures(menu, page, null);
            page.ResourceContent = new byte[] { 2 };
            Assert.Equal(id, menus.SaveModuleMenuAndResoures(menu, page, null));

            Assert.Equal(page.ResourceID, menus.GetModel(menu.MenuID).ResourceID);
            Assert.Equal(new byte[] { 2 }, new BLL.ResourceFile().GetModel(page.ResourceID).ResourceContent);
            string msg;
            Assert.False(menus.CheckProjectCode(id, menu.ProjectCode, out msg));
            Assert.True(menus.CheckProjectCode(Guid.Empty.ToString(), menu.ProjectCode, out msg));
            Assert.True(menus.Delete(menu.MenuID));
            Assert.Null(new BLL.ResourceFile().GetModel(page.ResourceID));
        }

        [Fact]
        public void SignalBindingDialogsShowDeviceAndSignalNames()
        {
            string[] ids = AddSignal();
            var signals = new BLL.Signal();
            DataRow node = signals.GetSignalBasicInfo().Tables[0].Select("Id='" + ids[2] + "'").Single();
            Assert.Equal("meter", node["EquipmentName"]);
            Assert.True((bool)node["Enable"]);
            DataRow bound = signals.GetSignalDatEx(node["EquipmentId"].ToString(), node["Id"].ToString()).Tables[0].Rows[0];
            Assert.Equal("meter->s1", bound["EquipmentName"] + "->" + bound["SignalName"]);
            DeleteSignal(ids);

            Guid menu = new Guid(menus.Add(new ModuleMenu { MenuName = "parent", MenuParentID = "", ModuleName = module }));
            Assert.Equal("parent", menus.GetList(string.Format("MenuID in ({0})", "'" + menu + "'")).Tables[0].Rows[0]["MenuName"]);
            Assert.True(menus.Delete(menu));
        }

        [Fact]
        public void ShippedReportQueriesRunWithTheEditorsParameters()
        {
            string[] ids = AddSignal();
            var device = new LanveNo.Model.LogicEquipment { LogicEquipID = Guid.NewGuid(), LogicName = "meter" };
            new BLL.LogicEquipment().Add(device, new List<LogicSignal> { new LogicSignal { EquipmentId = ids[1], SignalId = ids[2], CommResourceId = "" }, new LogicSignal { EquipmentId = "", SignalId = "", CommResourceId = ids[0] } });
            var reports = new BLL.Report();
            DateTime monday = DateTime.Today.AddDays(-6);

            // ReportEdit.CreateElectric for CompanyCode 1
            var electric = new Hashtable { { "LogicEquipID", device.LogicEquipID.ToString() }, { "startdate", monday }, { "enddate", DateTime.Today.AddSeconds(-1) }, { "starttime", 9 }, { "middleTime", 15 }, { "endtime", 20 } };
            DataRow row = reports.GetReqortData(ReportFile("电力运行报表.cfg"), electric).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("s1 42 kW", row["SignalName"] + " " + row["Value"] + " " + row["Unit"]);
            // ReportEdit.Create: the equipment ids of the device's detail rows
            string equipmentIds = string.Join(",", new BLL.LogicEquipment().GetDetailData(device.LogicEquipID.ToString().ToUpper()).Tables[0].Rows.Cast<DataRow>().Select(r => r["EquipmentId"].ToString()).Distinct());
            var pump = new Hashtable { { "EquipmentIds", equipmentIds }, { "starttime", monday }, { "endtime", DateTime.Today } };
            Assert.Equal("meter", reports.GetReqortData(ReportFile("水泵运行报表xh.cfg"), pump).Tables[0].Rows.Cast<DataRow>().Single()["EquipmentName"]);
            Assert.Contains("Name=\"StartDate\"", ReportFile("电力运行报表.repx"));

            new BLL.LogicEquipment().Delete(device.LogicEquipID);
            DeleteSignal(ids);
        }

        [Fact]
        public void ModuleListShowsModulesOfEveryType()
        {
            var modules = new BLL.Module();
            modules.Add(new LanveNo.Model.Module { ModuleName = module, ModuleType = 3, Enabled = true }, new[] { new ModuleLang { ModuleName = module, Language = "zh-CN", ModuleCaption = "配置" } });
            Assert.Equal("配置", modules.GetModuleData("zh-CN", string.Empty).Tables[0].Select("ModuleName='" + module + "'").Single()["ModuleCaption"]);
            Assert.True(modules.Delete(module));
        }
    }
}
