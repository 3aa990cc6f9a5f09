/*
 * Database tests for modules with captions per language, the menu tree with each menu's city and
 * project, resource files attached to menus and templates, and the rule that a file is removed
 * only once nothing references it. Each instance gets a unique module name, so menus and modules
 * made here can be found and counted apart from other rows. Every test deletes what it added,
 * children before parents.
 */
using System;
using System.Data;
using System.Linq;
using LanveNo.Model;
using Xunit;

namespace LanveNo.Tests
{
    [Collection("Database")]
    public class ModuleMenuTests
    {
        private readonly LanveNo.BLL.ModuleMenu menus = new LanveNo.BLL.ModuleMenu();
        private readonly LanveNo.BLL.ResourceFile files = new LanveNo.BLL.ResourceFile();
        /// <summary>
        /// A new Guid per instance; xUnit creates one instance per test, so each test has its own
        /// module.
        /// </summary>
        private readonly string module = "Test_" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Adds a menu to this test's module and returns its id; a null parent becomes "", a root
        /// menu.
        /// </summary>
        private Guid AddMenu(string name, object parent, int nodeType = 0)
        {
            return new Guid(menus.Add(new ModuleMenu { MenuName = name, MenuParentID = parent == null ? "" : parent.ToString(), ModuleName = module, NodeType = nodeType }));
        }

        /// <summary>
        /// Every file is the same except its content, which is what the tests compare.
        /// </summary>
        private static LanveNo.Model.ResourceFile File(params byte[] content)
        {
            return new LanveNo.Model.ResourceFile { ResourceName = "f", ResourceType = 1, ResourcePath = "Resources\\x\\", ResourceContent = content, IsZip = true };
        }

        [Fact]
        public void ModulesAreKeptWithTheirCaptionsPerLanguage()
        {
            var modules = new LanveNo.BLL.Module();
            var model = new LanveNo.Model.Module { ModuleName = module, ModuleType = 1, Enabled = true, ViewType = "AreaClient,V", WinSmallIcon = new byte[] { 7 }, IconSize = 1 };
            // One caption row per language, both keyed by the module name.
            modules.Add(model, new[] { new ModuleLang { ModuleName = module, Language = "zh-CN", ModuleCaption = "模块" }, new ModuleLang { ModuleName = module, Language = "en-US", ModuleCaption = "Module" } });

            LanveNo.Model.Module read = modules.GetModel(module);
            Assert.Equal(new byte[] { 7 }, read.WinSmallIcon);
            Assert.Equal(1, read.IconSize);
            Assert.True(read.Enabled);
            // GetModuleData takes a language and a comma-separated list of module types; the en-US
            // caption is returned for type 1.
            Assert.Equal("Module", modules.GetModuleData("en-US", "1").Tables[0].Select("ModuleName='" + module + "'").Single()["ModuleCaption"]);
            // Types "0,2" leave out this type 1 module.
            Assert.Empty(modules.GetModuleData("zh-CN", "0,2").Tables[0].Select("ModuleName='" + module + "'"));
            Assert.Equal(2, modules.GetModuleDataByName(module).Tables[0].Rows.Count);
            Assert.Contains(modules.GetModelListByType(1), m => m.ModuleName == module);

            read.ModuleType = 2;
            // Update with only a zh-CN caption replaces the captions: afterwards a single row is
            // left.
            modules.Update(read, new[] { new ModuleLang { ModuleName = module, Language = "zh-CN", ModuleCaption = "新模块" } });
            DataRow row = modules.GetModuleDataByName(module).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("新模块", row["ModuleCaption"]);
            Assert.Equal(2, Convert.ToInt32(row["ModuleType"]));

            Assert.True(modules.Delete(module));
            Assert.Null(modules.GetModel(module));
            // Deleting the module also removes its caption rows.
            Assert.False(new LanveNo.BLL.ModuleLang().Exists(module, "zh-CN"));
        }

        [Fact]
        public void MenuTreeKeepsEachMenusCityAndProjectWhenAddedAndMoved()
        {
            // City is NodeType 1, a and b are projects (2); page and sub below use the default
            // NodeType.
            Guid city = AddMenu("city", null, 1), a = AddMenu("a", city, 2), b = AddMenu("b", city, 2);
            Guid page = AddMenu("page", a), sub = AddMenu("sub", page);
            // the configuration tool's query for a menu's project (signaleditor, LogicEquipmentEdit)
            Func<Guid, string> projectOf = id => menus.GetList(" MenuID = (select ProjectMenuID FROM ModuleMenu where MenuID='" + id.ToString().ToUpper() + "')").Tables[0].Rows[0]["MenuName"].ToString();
            Assert.Equal("a", projectOf(sub));
            // A project menu is its own project.
            Assert.Equal("a", projectOf(a));
            // CityID is filled two levels down, for sub under page under a.
            Assert.Equal(city.ToString(), menus.GetList("MenuID='" + sub + "'").Tables[0].Rows[0]["CityID"].ToString());

            ModuleMenu moved = menus.GetModel(page);
            moved.MenuParentID = b.ToString();
            Assert.True(menus.Update(moved));
            // Moving page under b changes the project of sub as well, so descendants follow a
            // move.
            Assert.Equal("b", projectOf(sub));
            Assert.Equal(b.ToString(), menus.GetModel(page).MenuParentID);

            Assert.Equal(5, menus.GetModelListByModule(module).Count);
            // The children of the city are listed by name.
            Assert.Equal(new[] { "a", "b" }, menus.GetListByMenuParentID(city, "zh-CN").Tables[0].Rows.Cast<DataRow>().Select(r => r["MenuName"].ToString()));
            // SL_GetModuleMenuData(2) returns project menus together with the name of their city.
            DataRow project = menus.SL_GetModuleMenuData(2).Tables[0].Select("MenuID='" + b + "'").Single();
            Assert.Equal("city", project["CityName"]);

            foreach (Guid id in new[] { sub, page, a, b, city })
                Assert.True(menus.Delete(id));
            Assert.Empty(menus.GetModelListByModule(module));
            // Once the city is gone, a second Delete returns false.
            Assert.False(menus.Delete(city));
        }

        [Fact]
        public void CopyingAMenuCopiesItsResourceFilesAndDeletingRemovesThem()
        {
            Guid parent = AddMenu("parent", null);
            var menu = new ModuleMenu { MenuName = "page", MenuParentID = "", ModuleName = module };
            // The first file is stored as the page resource and the second as the thumbnail.
            Guid id = new Guid(menus.SaveModuleMenuAndResoures(menu, File(1, 2, 3), File(4)));
            ModuleMenu original = menus.GetModel(id);

            // Copy takes the source id, the new parent and the new name, and duplicates both files
            // under new ids.
            Guid copyId = new Guid(menus.Copy(id, parent.ToString(), "page-副本"));
            ModuleMenu copy = menus.GetModel(copyId);
            Assert.Equal("page-副本", copy.MenuName);
            Assert.Equal(parent.ToString(), copy.MenuParentID);
            Assert.NotEqual(original.ResourceID, copy.ResourceID);
            Assert.NotEqual(original.ThumbnailResID, copy.ThumbnailResID);
            Assert.Equal(new byte[] { 1, 2, 3 }, files.GetModel(copy.ResourceID.Value).ResourceContent);
            Assert.Equal(new byte[] { 4 }, files.GetModel(copy.ThumbnailResID.Value).ResourceContent);

            Assert.True(menus.Delete(copyId));
            Assert.Null(files.GetModel(copy.ResourceID.Value));
            Assert.Null(files.GetModel(copy.ThumbnailResID.Value));
            // Deleting the copy removes its own files but not the original's.
            Assert.NotNull(files.GetModel(original.ResourceID.Value));

            // a page still used by another menu stays when one of them is deleted
            Guid other = new Guid(menus.Add(new ModuleMenu { MenuName = "other", MenuParentID = "", ModuleName = module, ResourceID = original.ResourceID }));
            Assert.True(menus.Delete(id));
            // The shared page resource survives, while the thumbnail, used only by the deleted
            // menu, is removed.
            Assert.NotNull(files.GetModel(original.ResourceID.Value));
            Assert.Null(files.GetModel(original.ThumbnailResID.Value));
            Assert.True(menus.Delete(other));
            // With its last menu gone, the resource is deleted too.
            Assert.Null(files.GetModel(original.ResourceID.Value));
            Assert.True(menus.Delete(parent));
        }

        [Fact]
        public void ResourceFilesAreKeptUntilNoLongerReferenced()
        {
            LanveNo.Model.ResourceFile file = File(9, 8);
            file.MaximalZoom = 5;
            Guid id = files.Add(file);
            Assert.NotEqual(Guid.Empty, id);
            LanveNo.Model.ResourceFile read = files.GetModel(id);
            Assert.Equal(new byte[] { 9, 8 }, read.ResourceContent);
            // MaximalZoom is a nullable decimal; it is set here and cleared to null below.
            Assert.Equal(5m, read.MaximalZoom);
            // LastUpdateTime stays null after Add and is set by Update.
            Assert.Null(read.LastUpdateTime);
            DataRow row = files.GetListEx("ResourceType = 1").Tables[0].Select("ResourceID='" + id + "'").Single();
            Assert.Equal(id, new Guid(row["ResourceID"].ToString()));
            // The list query leaves out the file content column.
            Assert.False(row.Table.Columns.Contains("ResourceContent"));

            read.ResourceName = "map";
            read.MaximalZoom = null;
            Assert.True(files.Update(read));
            Assert.Equal("map", files.GetModel(id).ResourceName);
            Assert.Null(files.GetModel(id).MaximalZoom);
            Assert.NotNull(files.GetModel(id).LastUpdateTime);

            Assert.False(files.CheckReference(id));
            Guid menu = new Guid(menus.Add(new ModuleMenu { MenuName = "map", MenuParentID = "", ModuleName = module, MapResourceID = id }));
            // A menu referring to the file through MapResourceID counts as a reference.
            Assert.True(files.CheckReference(id));
            Assert.True(menus.Delete(menu));
            Assert.False(files.CheckReference(id));
            Assert.True(files.Delete(id));
            Assert.Null(files.GetModel(id));
        }

        [Fact]
        public void TemplatesAreKeptWithTheirResourceFiles()
        {
            var templates = new LanveNo.BLL.Template();
            var template = new LanveNo.Model.Template { TemplateName = module, IsControlZoom = true };
            // The first file becomes ResourceID and the second ThumbnailResID, which is nullable
            // while ResourceID is not.
            Guid id = templates.SaveTemplateAndResoures(template, File(1), File(2));
            LanveNo.Model.Template read = templates.GetModel(id);
            Assert.True(read.IsControlZoom);
            Assert.Equal(new byte[] { 1 }, files.GetModel(read.ResourceID).ResourceContent);
            Assert.True(files.CheckReference(read.ThumbnailResID.Value));

            read.Remark = "r";
            Assert.True(templates.Update(read));
            Assert.Equal("r", templates.GetModelList("TemplateName='" + module + "'").Single().Remark);
            Assert.True(templates.Delete(id));
            Assert.False(templates.Exists(id));
            // Deleting the template removes both of its files.
            Assert.Null(files.GetModel(read.ResourceID));
            Assert.Null(files.GetModel(read.ThumbnailResID.Value));

            // a template without a thumbnail
            Guid bare = templates.Add(new LanveNo.Model.Template { TemplateName = module });
            Assert.True(templates.Delete(bare));
            // A second Delete of the same template returns false.
            Assert.False(templates.Delete(bare));
        }
    }
}
