/*
 * Edits one configuration page on a canvas of controls over an optional background map. The page
 * belongs to a menu (MenuModel) or to a page template (TemplateModel, which wins when both are
 * set). LoadData fills the fields, unpacks the stored page archive into a Resources folder named
 * by the resource id, and moves the saved canvas children onto ctrlCanvas. Save reverses this: it
 * writes ctrlCanvas to XAML, packs the folder into a ResourceFile and saves it with the menu or
 * template. A CanvasDesigner handles selection, moving and resizing; the buttons change the
 * selected control through child windows and reflection, and each edit sets m_Changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using LanveNo.Common;
using LanveNo.Controls;
using LanveNo.UICommon;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// 组态页面编辑：菜单（或模板）的属性，底图，以及画布上的页面控件（006）。
    /// The page is kept as Resources\&lt;ResourceID&gt;\ctrlCanvas.xaml, packed into a ResourceFile row.
    /// </summary>
    public partial class ModuleMenuEdit : UserControl
    {
        /// <summary>Archive password of page resources, as Controls/ModuleMenu unpacks them.</summary>
        internal const string Password = "<compression-password>";
        /// <summary>
        /// Module given to a new menu whose parent is not found, and offered to SelectMenuID when
        /// the menu has no module.
        /// </summary>
        private const string DefaultModule = "Landedor";
        /// <summary>
        /// ResourceType written into the page's ResourceFile row on Save.
        /// </summary>
        private const int PageResourceType = 2;

        /// <summary>
        /// Selection, moving and resizing on ctrlCanvas; its move and size events mark the page
        /// changed.
        /// </summary>
        private readonly CanvasDesigner m_Designer;
        /// <summary>
        /// Id of the page's ResourceFile; it also names the page folder under Resources.
        /// </summary>
        private Guid m_ResourceID;
        /// <summary>
        /// The background map's ResourceFile id; Guid.Empty means no map.
        /// </summary>
        private Guid m_MapResourceID;
        private bool m_Changed;
        /// <summary>
        /// A signal editor is kept between clicks together with the menu id it was built for (next
        /// field); a different menu id gets a new editor.
        /// </summary>
        private SignalEditor m_SignalEditor;
        private Guid m_SignalEditorMenu;
        /// <summary>
        /// Property window built on first use, shown modeless, and closed on Unloaded.
        /// </summary>
        private ControlProperty m_Property;

        public ModuleMenuEdit()
        {
            InitializeComponent();
            m_Designer = new CanvasDesigner(ctrlCanvas);
            // Moves and resizes made through the designer count as edits.
            m_Designer.ElementMoveChanged += (s, el) => m_Changed = true;
            m_Designer.ElementSizeChanged += (s, el) => m_Changed = true;
        }

        /// <summary>Raised after a successful Save.</summary>
        public event RoutedEventHandler SaveAfter;

        /// <summary>The menu being edited (MenuID empty for a new one); LoadData shows it.</summary>
        public Model.ModuleMenu MenuModel { get; set; }

        /// <summary>Parent MenuID of the menu ("" for a root), written into MenuModel on Save.</summary>
        public string MenuParentID { get; set; }

        /// <summary>A page template to edit instead of a menu (TemplateEdit).</summary>
        public Model.Template TemplateModel { get; set; }

        /// <summary>
        /// True after any edit since the last LoadData or Save.
        /// </summary>
        public bool IsChanged { get { return m_Changed; } }

        /// <summary>
        /// The N format writes the id as 32 hex digits with no dashes, so this is
        /// BaseDirectory\Resources\&lt;digits&gt;\; file names are appended straight after the
        /// trailing backslash.
        /// </summary>
        private string PageDir { get { return AppDomain.CurrentDomain.BaseDirectory + "Resources\\" + m_ResourceID.ToString("N") + "\\"; } }

        public void LoadData()
        {
            // Designer, canvas and map are cleared first so nothing from a previous page remains.
            // 1024 by 768 stays only when neither the saved page nor the map sets a size.
            m_Designer.Clear();
            ctrlCanvas.Children.Clear();
            mapHost.Content = null;
            ctrlCanvas.Width = 1024;
            ctrlCanvas.Height = 768;
            Guid resourceID;
            if (TemplateModel != null)
            {
                // Templates have no parent, node type or project code, so the menu panel is
                // hidden.
                pnlMenu.Visibility = Visibility.Collapsed;
                txtName.Text = TemplateModel.TemplateName;
                txtRemark.Text = TemplateModel.Remark;
                ckZoom.IsChecked = TemplateModel.IsControlZoom;
                resourceID = TemplateModel.ResourceID;
                m_MapResourceID = TemplateModel.MapResourceID;
            }
            else if (MenuModel != null)
            {
                txtName.Text = MenuModel.MenuName;
                txtRemark.Text = MenuModel.Remark;
                ckZoom.IsChecked = MenuModel.IsControlZoom;
                // Shows the parent's name, or empty when MenuParentID is not a GUID of a found
                // menu.
                txtParent.Text = MenuName(MenuParentID);
                // Cleared before SetComboBoxValue, so the combo starts this menu with no
                // selection.
                cbNodeType.SelectedIndex = -1;
                Validator.SetComboBoxValue(cbNodeType, MenuModel.NodeType.ToString());
                txtProjectCode.Text = MenuModel.ProjectCode;
                // Null ids become Guid.Empty, which the steps below treat as no stored page or no
                // map.
                resourceID = MenuModel.ResourceID ?? Guid.Empty;
                m_MapResourceID = MenuModel.MapResourceID ?? Guid.Empty;
            }
            else
            {
                // With neither model set, the control is disabled and left empty.
                IsEnabled = m_Changed = false;
                return;
            }
            IsEnabled = true;
            // A new page gets its resource id now, so images copied into its folder keep their path.
            m_ResourceID = resourceID == Guid.Empty ? Guid.NewGuid() : resourceID;
            // Only a stored id is looked up; a new page starts with an empty canvas.
            Model.ResourceFile page = resourceID == Guid.Empty ? null : new BLL.ResourceFile().GetModel(resourceID);
            if (page != null && page.ResourceContent != null)
            {
                // Unpacked into an emptied folder: unpacking over a longer old file would leave its tail.
                if (Directory.Exists(PageDir))
                    Directory.Delete(PageDir, true);
                CompressionHelper.DeCompressBytesToDir(page.ResourceContent, PageDir, Password);
                // A missing file, or a root that is not a Canvas, gives null and leaves the canvas
                // empty.
                Canvas saved = UIElementHelper.LoadFromXaml<Canvas>(PageDir + "ctrlCanvas.xaml");
                if (saved != null)
                {
                    // NaN means the saved canvas had no explicit size, so the current size stays.
                    if (!double.IsNaN(saved.Width)) ctrlCanvas.Width = saved.Width;
                    if (!double.IsNaN(saved.Height)) ctrlCanvas.Height = saved.Height;
                    // The children are copied to a list first, because the collection cannot
                    // change while it is enumerated. Each is then detached from the loaded canvas,
                    // since an element can have only one parent.
                    foreach (UIElement element in saved.Children.Cast<UIElement>().ToList())
                    {
                        saved.Children.Remove(element);
                        ctrlCanvas.Children.Add(element);
                    }
                }
            }
            // The map is unpacked into the folder its own ResourcePath names, using MapEdit's
            // password. Its back.xaml becomes the background, and ShowMap may then resize the
            // canvas to the map.
            Model.ResourceFile map = m_MapResourceID == Guid.Empty ? null : new BLL.ResourceFile().GetModel(m_MapResourceID);
            if (map != null && map.ResourceContent != null)
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + map.ResourcePath;
                CompressionHelper.DeCompressBytesToDir(map.ResourceContent, dir, MapEdit.Password);
                ShowMap(UIElementHelper.LoadFromXaml<Canvas>(dir + "back.xaml"));
            }
            // Filling the fields may have raised change handlers, so the flag is cleared last.
            m_Changed = false;
        }

        /// <summary>Checks the fields, writes the page file and saves menu (or template) and page; raises SaveAfter.</summary>
        public void Save()
        {
            // A blank name stops the save before anything is written.
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                MessageBox.Show(Window.GetWindow(this), "名称不能为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            BLL.ModuleMenu bll = new BLL.ModuleMenu();
            // No selected node type counts as 0, a plain menu.
            int nodeType = int.Parse(Validator.GetComboBoxValue(cbNodeType) ?? "0");
            if (TemplateModel == null && MenuModel != null)
            {
                // Node types must rise going down the tree: every typed menu above needs a smaller
                // type, and every typed menu below needs a larger one. E.g. saving as 2 under a
                // parent of type 1 passes, but a child of type 2 or 1 below it fails the check.
                if (nodeType != 0)
                {
                    using (DataSet ds = bll.GetAllList())
                    {
                        Dictionary<Guid, int> parents = new Dictionary<Guid, int>(), children = new Dictionary<Guid, int>();
                        GetParentNodeType(MenuParentID, ds, parents);
                        GetChildNodeType(MenuModel.MenuID, ds, children);
                        if (parents.Values.Any(v => v >= nodeType) || children.Values.Any(v => v <= nodeType))
                        {
                            MessageBox.Show(Window.GetWindow(this), "节点类型关系不正确！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                    }
                }
                string msg;
                // A true result stops the save and shows msg. A blank project code is not checked.
                if (!string.IsNullOrWhiteSpace(txtProjectCode.Text) && bll.CheckProjectCode(MenuModel.MenuID.ToString(), txtProjectCode.Text.Trim(), out msg))
                {
                    MessageBox.Show(Window.GetWindow(this), msg, "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            else if (TemplateModel == null)
                return;

            m_Designer.Clear();
            // The folder may not exist yet for a new page that has no copied pictures.
            Directory.CreateDirectory(PageDir);
            UIElementHelper.SaveToXaml(ctrlCanvas, PageDir + "ctrlCanvas.xaml");
            Model.ResourceFile page = new Model.ResourceFile();
            page.ResourceID = m_ResourceID;
            page.ResourceName = txtName.Text;
            page.ResourceType = PageResourceType;
            // The same folder as PageDir, but relative to the program folder.
            page.ResourcePath = "Resources\\" + m_ResourceID.ToString("N") + "\\";
            // The whole folder is packed, including pictures btnImage_Click copied there, with the
            // password LoadData unpacks with.
            page.ResourceContent = CompressionHelper.CompressDirToBytes(PageDir, Password);
            page.IsZip = true;

            if (TemplateModel != null)
            {
                TemplateModel.TemplateName = txtName.Text;
                TemplateModel.Remark = txtRemark.Text;
                TemplateModel.IsControlZoom = ckZoom.IsChecked == true;
                TemplateModel.MapResourceID = m_MapResourceID;
                new BLL.Template().SaveTemplateAndResoures(TemplateModel, page, null);
            }
            else
            {
                // A new menu takes its parent's module, or DefaultModule when the parent id is not
                // a GUID or is not found.
                if (string.IsNullOrEmpty(MenuModel.ModuleName))
                {
                    Model.ModuleMenu parent = ParentMenu(MenuParentID);
                    MenuModel.ModuleName = parent != null ? parent.ModuleName : DefaultModule;
                }
                // A null parent id is stored as an empty string, the root.
                MenuModel.MenuParentID = MenuParentID ?? string.Empty;
                MenuModel.MenuName = txtName.Text;
                MenuModel.Remark = txtRemark.Text;
                MenuModel.NodeType = nodeType;
                MenuModel.ProjectCode = txtProjectCode.Text.Trim();
                MenuModel.IsControlZoom = ckZoom.IsChecked == true;
                // Guid.Empty is stored as null, matching LoadData's reading of null as no map.
                MenuModel.MapResourceID = m_MapResourceID == Guid.Empty ? (Guid?)null : m_MapResourceID;
                bll.SaveModuleMenuAndResoures(MenuModel, page, null);
            }
            m_Changed = false;
            // The handler is copied to a local before the null check, the usual pattern for
            // raising an event.
            RoutedEventHandler handler = SaveAfter;
            if (handler != null)
                handler(this, new RoutedEventArgs());
        }

        #region node types

        /// <summary>
        /// NodeType (1 城市, 2 工程) of menuID and each menu above it, by MenuID; plain menus (0) are left out.
        /// </summary>
        public static void GetParentNodeType(string menuID, DataSet ds, Dictionary<Guid, int> dic)
        {
            // The loop is bounded by the row count, so the walk ends after that many steps even if
            // MenuParentID links form a cycle.
            for (int depth = 0; depth < ds.Tables[0].Rows.Count; depth++)
            {
                Guid id;
                // A parent id that is not a GUID, such as a root's empty string, or one that
                // matches no row, ends the walk.
                DataRow row = Guid.TryParse(menuID, out id) ? ds.Tables[0].Rows.Cast<DataRow>().FirstOrDefault(r => SameID(r["MenuID"], id)) : null;
                if (row == null)
                    return;
                AddNodeType(row, dic);
                // Moves one level up; the next pass parses the string again.
                menuID = row["MenuParentID"].ToString();
            }
        }

        /// <summary>NodeType of every menu below menuID (not itself), by MenuID; plain menus are left out.</summary>
        public static void GetChildNodeType(Guid menuID, DataSet ds, Dictionary<Guid, int> dic)
        {
            // A new menu, with Guid.Empty as its id, has no children yet.
            if (menuID == Guid.Empty)
                return;
            // Matching rows are listed before recursing. Each child is added and then its own
            // subtree, depth first.
            foreach (DataRow row in ds.Tables[0].Rows.Cast<DataRow>().Where(r => SameID(r["MenuParentID"], menuID)).ToList())
            {
                AddNodeType(row, dic);
                GetChildNodeType(new Guid(row["MenuID"].ToString()), ds, dic);
            }
        }

        private static bool SameID(object value, Guid id)
        {
            Guid g;
            // Ids are compared as GUIDs rather than as text, so the case and format of stored ids
            // do not matter.
            return Guid.TryParse(value.ToString(), out g) && g == id;
        }

        private static void AddNodeType(DataRow row, Dictionary<Guid, int> dic)
        {
            int type;
            // Type 0 and unparsable values are left out, so plain menus never affect the node-type
            // check.
            if (int.TryParse(row["NodeType"].ToString(), out type) && type != 0)
                dic[new Guid(row["MenuID"].ToString())] = type;
        }

        #endregion

        private static Model.ModuleMenu ParentMenu(string menuID)
        {
            Guid id;
            return Guid.TryParse(menuID, out id) ? new BLL.ModuleMenu().GetModel(id) : null;
        }

        /// <summary>"/rootId/.../menuID/", read upwards through MenuParentID.</summary>
        private static string MenuPath(string menuID)
        {
            string path = "/";
            // Each id is prepended while walking up. For C under B under root A the result is
            // /A/B/C/. An id that is not a GUID, or is not found, gives "/".
            for (Model.ModuleMenu menu = ParentMenu(menuID); menu != null; menu = ParentMenu(menu.MenuParentID))
                path = "/" + menu.MenuID + path;
            return path;
        }

        private static string MenuName(string menuID)
        {
            Model.ModuleMenu menu = ParentMenu(menuID);
            return menu == null ? string.Empty : menu.MenuName;
        }

        private void ShowMap(Canvas map)
        {
            // A null map clears the background and leaves the canvas size unchanged.
            mapHost.Content = map;
            if (map == null) return;
            if (!double.IsNaN(map.Width)) ctrlCanvas.Width = map.Width;
            if (!double.IsNaN(map.Height)) ctrlCanvas.Height = map.Height;
        }

        /// <summary>
        /// Returns null after asking the user to pick a control; every caller stops on null.
        /// </summary>
        private UIElement Selected()
        {
            // The per-control buttons act only on the first selected element.
            UIElement element = m_Designer.GetSelectElements().FirstOrDefault();
            if (element == null)
                MessageBox.Show(Window.GetWindow(this), "请先选择一个控件！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
            return element;
        }

        private void Select(UIElement element)
        {
            m_Designer.Clear();
            if (element == null) return;
            m_Designer.AddUIElement(element);
            // An open property window follows the new selection.
            if (m_Property != null && m_Property.IsVisible)
                m_Property.SelectedObject = element;
        }

        /// <summary>
        /// Shared change handler for the form fields.
        /// </summary>
        private void Field_Changed(object sender, RoutedEventArgs e)
        {
            m_Changed = true;
        }

        /// <summary>Selects the topmost control under the pointer by its bounds (an image without a picture has no hit area).</summary>
        private void ctrlCanvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(ctrlCanvas);
            // The search runs from the end, so the last added child, drawn on top, wins. A left or
            // top that was never set is NaN and counts as 0.
            FrameworkElement hit = ctrlCanvas.Children.OfType<FrameworkElement>().LastOrDefault(c =>
                new Rect(Left(Canvas.GetLeft(c)), Left(Canvas.GetTop(c)), c.ActualWidth, c.ActualHeight).Contains(p));
            // With Ctrl held, a hit is added to the selection. Without Ctrl, the hit replaces the
            // selection, and a click on empty canvas clears it.
            if (hit != null && (Keyboard.Modifiers & ModifierKeys.Control) != 0)
                m_Designer.AddUIElement(hit);
            else
                Select(hit);
            // The event is handled only on a hit, so clicks on empty canvas are not marked
            // handled.
            if (hit != null)
                e.Handled = true;
        }

        private static double Left(double value)
        {
            return double.IsNaN(value) ? 0 : value;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Save();
        }

        private void btnAddControl_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag names a class under LanveNo.Controls in DImage's assembly; e.g. a
            // Tag of DImage creates LanveNo.Controls.DImage.
            Type type = typeof(DImage).Assembly.GetType("LanveNo.Controls." + (string)((Button)sender).Tag);
            FrameworkElement element = (FrameworkElement)Activator.CreateInstance(type);
            // New controls start at 64 by 64, placed at (10, 10).
            element.Width = 64;
            element.Height = 64;
            Canvas.SetLeft(element, 10);
            Canvas.SetTop(element, 10);
            ctrlCanvas.Children.Add(element);
            // Layout runs now, so ActualWidth and ActualHeight are set before selection and hit
            // tests use them.
            ctrlCanvas.UpdateLayout();
            Select(element);
            m_Changed = true;
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            foreach (UIElement element in m_Designer.GetSelectElements())
            {
                m_Designer.RemoveUIElement(element);
                ctrlCanvas.Children.Remove(element);
                m_Changed = true;
            }
        }

        private void btnParent_Click(object sender, RoutedEventArgs e)
        {
            SelectMenuID dlg = new SelectMenuID();
            dlg.Owner = Window.GetWindow(this);
            dlg.ModuleName = MenuModel != null && !string.IsNullOrEmpty(MenuModel.ModuleName) ? MenuModel.ModuleName : DefaultModule;
            dlg.MenuIDs = MenuParentID;
            if (dlg.ShowDialog() == true)
            {
                // The drag-move's check (Controls/ModuleMenu): a parent whose path starts with this
                // menu's path is the menu itself or one below it, and would cut it off the tree.
                if (MenuModel != null && MenuModel.MenuID != Guid.Empty && MenuPath(dlg.MenuIDs).StartsWith(MenuPath(MenuModel.MenuID.ToString())))
                {
                    MessageBox.Show(Window.GetWindow(this), "不能移到自身或其下级节点下！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                MenuParentID = dlg.MenuIDs;
                txtParent.Text = MenuName(MenuParentID);
                m_Changed = true;
            }
        }

        private void btnMap_Click(object sender, RoutedEventArgs e)
        {
            MapEdit dlg = new MapEdit();
            dlg.Owner = Window.GetWindow(this);
            // Only a confirmed dialog with a chosen map replaces the map, and the page also takes
            // the dialog's zoom choice.
            if (dlg.ShowDialog() == true && dlg.SelectMapCanvas != null)
            {
                m_MapResourceID = dlg.MapResourceID;
                ckZoom.IsChecked = dlg.ControlAutoZoom;
                ShowMap(dlg.SelectMapCanvas);
                m_Changed = true;
            }
        }

        /// <summary>Binds the control's SignalInfo properties; the editor only hides on close, so one is kept per menu.</summary>
        private void btnSignal_Click(object sender, RoutedEventArgs e)
        {
            UIElement element = Selected();
            if (element == null) return;
            // Templates use Guid.Empty as the menu id.
            Guid menuID = MenuModel != null && TemplateModel == null ? MenuModel.MenuID : Guid.Empty;
            if (m_SignalEditor == null || m_SignalEditorMenu != menuID)
            {
                m_SignalEditor = new SignalEditor(menuID);
                m_SignalEditor.Owner = Window.GetWindow(this);
                m_SignalEditorMenu = menuID;
            }
            m_SignalEditor.CurrentElement = element;
            // InitForm runs before every showing, including for a reused editor.
            m_SignalEditor.InitForm();
            m_SignalEditor.ShowDialog();
            if (m_SignalEditor.IsChanged)
                m_Changed = true;
        }

        /// <summary>Sets the control's ImageSource properties; pictures from outside the program folder are copied into the page folder.</summary>
        private void btnImage_Click(object sender, RoutedEventArgs e)
        {
            UIElement element = Selected();
            if (element == null) return;
            ImageEditor dlg = new ImageEditor();
            dlg.Owner = Window.GetWindow(this);
            dlg.CurrentElement = element;
            if (dlg.ShowDialog() != true) return;
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (KeyValuePair<string, string> kv in dlg.SelectFiles)
            {
                string file = kv.Value;
                // Files already under the program folder are referenced where they are. Others are
                // copied into the page folder, overwriting any file there with the same name.
                if (!file.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                {
                    Directory.CreateDirectory(PageDir);
                    string target = PageDir + Path.GetFileName(file);
                    File.Copy(file, target, true);
                    file = target;
                }
                BitmapImage image = new BitmapImage(new Uri("pack://SiteOfOrigin:,,,/" + file.Substring(baseDir.Length).Replace('\\', '/')));
                // kv.Key names the image property that is set on the control by reflection.
                element.GetType().GetProperty(kv.Key).SetValue(element, image, null);
            }
            m_Changed = true;
        }

        /// <summary>Equipment whose alarms the control shows (its AlarmEquipmentIDs, a comma list).</summary>
        private void btnAlarmEquip_Click(object sender, RoutedEventArgs e)
        {
            UIElement element = Selected();
            if (element == null) return;
            // A control without an AlarmEquipmentIDs property is refused with a message.
            PropertyInfo prop = element.GetType().GetProperty("AlarmEquipmentIDs");
            if (prop == null)
            {
                MessageBox.Show(Window.GetWindow(this), "该控件没有报警设备属性！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            SelectLogicEquip dlg = new SelectLogicEquip();
            dlg.Owner = Window.GetWindow(this);
            dlg.SelectIDs = (string)prop.GetValue(element, null);
            if (dlg.ShowDialog() == true)
            {
                prop.SetValue(element, dlg.SelectIDs, null);
                m_Changed = true;
            }
        }

        private void btnProperty_Click(object sender, RoutedEventArgs e)
        {
            UIElement element = Selected();
            if (element == null) return;
            if (m_Property == null)
            {
                m_Property = new ControlProperty();
                m_Property.Owner = Window.GetWindow(this);
                // EditWindow is given the same window as Owner.
                m_Property.EditWindow = m_Property.Owner;
                // Subscribed once, when the window is created, so property edits mark the page
                // changed.
                m_Property.PropertyChanged += (s, a) => m_Changed = true;
            }
            m_Property.SelectedObject = element;
            m_Property.Show();
        }

        /// <summary>Script helper: the signals of this database's IO server (number 0).</summary>
        private void btnSignalTool_Click(object sender, RoutedEventArgs e)
        {
            // SignalTool is given 0, the IO server number.
            SignalTool tool = new SignalTool(0);
            tool.Owner = Window.GetWindow(this);
            tool.Show();
        }

        /// <summary>
        /// Clearing the field makes the next btnProperty_Click create a new property window.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Both windows only hide on close; a Tag lets the property window really close.
            if (m_Property != null) { m_Property.Tag = this; m_Property.Close(); m_Property = null; }
        }
    }
}
