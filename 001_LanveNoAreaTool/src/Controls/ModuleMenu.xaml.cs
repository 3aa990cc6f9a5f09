/*
 * Keeps a menu tree (tvMenu) and an editor control (UIEdit) in step. Selecting a node loads its
 * menu record into UIEdit, and each save in UIEdit rebuilds the tree and reselects the edited
 * record. Before a click can change the selection, unsaved edits prompt a save, and a failed save
 * cancels the click. Every node carries a DataRow in TreeNodeData.Tag, from which MenuID,
 * MenuParentID, ModuleType and ModuleName are read. Dragging a node onto another reparents it
 * after a cycle check on ID paths and node-type ordering checks, and Ctrl+C/Ctrl+V copy a menu,
 * with its resource package, under the selected node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Data;
using LanveNo.Common;
using LanveNo.Controls;

namespace LanveNo.AreaTool.Controls
{
    /// <summary>
    /// 模块菜单配置页
    /// </summary>
    public partial class ModuleMenu : UserControl
    {
        /// <summary>
        /// Menu ID remembered by Ctrl+C; Guid.Empty means there is nothing to paste, and a paste
        /// resets it to Guid.Empty so each copy can be pasted once.
        /// </summary>
        private Guid CopyMenuID = Guid.Empty;

        public ModuleMenu()
        {
            InitializeComponent();
            // Hooked here so every save in the editor can refresh the tree and set the flag read
            // by tvMenu_PreviewMouseDown.
            UIEdit.SaveAfter += new RoutedEventHandler(UIEdit_SaveAfter);
        }

        /// <summary>
        /// Cleared by tvMenu_PreviewMouseDown just before it calls UIEdit.Save and read right
        /// after, so it tells whether that save raised SaveAfter; this relies on SaveAfter being
        /// raised inside Save.
        /// </summary>
        private bool IsSaveed = false;
        private void UIEdit_SaveAfter(object sender, RoutedEventArgs e)
        {
            IsSaveed = true;
            // Refreshes only when the editor holds a record, because RefreshData reselects the
            // node by that record's MenuID.
            if (UIEdit.MenuModel != null)
            {
                RefreshData();
            }
        }

        private void RefreshData()
        {
            BLL.ModuleMenu bll = new BLL.ModuleMenu();
            // Cleared first so nodes from the previous build are not kept beside the new ones.
            tvMenu.Items.Clear();
            Common.InitMenuTree("Landedor", tvMenu, string.Empty, "1", false, false);
            tvMenu.Items.Refresh();

            // With no record in the editor, selecting the first root raises SelectedItemChanged,
            // and tvMenu_SelectedItemChanged then loads that node into the editor.
            if (this.UIEdit.MenuModel == null)
            {
                if (tvMenu.Items.Count > 0)
                    (tvMenu.Items[0] as TreeViewItem).IsSelected = true;
            }
            else 
            {
                // The rebuilt tree holds new TreeViewItem objects, so the old selection is found
                // again by MenuID rather than by reference.
                SetSelectedNode(tvMenu.Items, UIEdit.MenuModel.MenuID);
            }
        }

        /// <summary>
        /// 设置指定的菜单项为选中
        /// </summary>
        /// <param name="items"></param>
        /// <param name="MenuID"></param>
        private void SetSelectedNode(ItemCollection items, Guid MenuID)
        {
            // Depth-first search that casts every item to TreeViewItem, so the tree must hold
            // TreeViewItem containers directly. On a match it walks ItemsControlFromItemContainer
            // upward and expands every ancestor TreeViewItem until it reaches the TreeView. The
            // break stops only the current level; calling levels keep scanning their remaining
            // siblings.
            foreach (TreeViewItem item in items)
            {
                TreeNodeData node = item.DataContext as TreeNodeData;
                if (node != null)
                {
                    // Each node's DataRow must have a MenuID that parses as a Guid; otherwise the
                    // Guid constructor throws.
                    Guid id = new Guid((node.Tag as DataRow)["MenuID"].ToString());
                    if (id.Equals(MenuID))
                    {
                        item.IsExpanded = true;
                        item.Focus();
                        item.IsSelected = true;
                        ItemsControl itm = ItemsControl.ItemsControlFromItemContainer(item);
                        while (itm != null)
                        {
                            if (itm is TreeViewItem)
                            {
                                (itm as TreeViewItem).IsExpanded = true;
                            }
                            itm = ItemsControl.ItemsControlFromItemContainer(itm);
                        }
                        break;
                    }
                }

                // Reached for non-matching items, including items without TreeNodeData, so deeper
                // levels are searched as well.
                SetSelectedNode(item.Items, MenuID);
            }
        }

        private void miAddMenu_Click(object sender, RoutedEventArgs e)
        {
            // An empty tree gets a root menu with an empty parent ID; otherwise the new menu
            // becomes a child of the selected node's MenuID.
            if(tvMenu.Items.Count == 0)
            {
                UIEdit.MenuParentID = string.Empty;
                UIEdit.MenuModel = new Model.ModuleMenu();
                UIEdit.LoadData();
            }
            else
            {
                TreeNodeData node = GetSelectNodeData();
                if(node == null)
                {
                    MessageBox.Show(Application.Current.MainWindow, "请先选择一个节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                string moduleName = (node.Tag as DataRow)["MenuID"].ToString();
                UIEdit.MenuParentID = moduleName;
                UIEdit.MenuModel = new Model.ModuleMenu();
                UIEdit.LoadData();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            GifHelper.IsDesignMode = true;
            // Passes this control's Tag to the editor before the first refresh loads a record into
            // it.
            UIEdit.Tag = this.Tag;
            RefreshData();
        }

        /// <summary>
        /// Returns null when nothing is selected or when the selected item's DataContext is not
        /// TreeNodeData.
        /// </summary>
        private TreeNodeData GetSelectNodeData()
        {
            TreeNodeData node = null;
            if (tvMenu.SelectedItem != null)
                node = (tvMenu.SelectedItem as TreeViewItem).DataContext as TreeNodeData;

            return node;
        }

        private void tvMenu_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeNodeData node = GetSelectNodeData();
            if (node != null)
            {
                string menuid = (node.Tag as DataRow)["MenuID"].ToString();
                BLL.ModuleMenu bllmenu = new BLL.ModuleMenu();
                Model.ModuleMenu modmenu = bllmenu.GetModel(new Guid(menuid));
                // Cleared first, so if GetModel finds nothing, the parent ID stays empty while the
                // editor keeps its previous model.
                UIEdit.MenuParentID = string.Empty;
                if (modmenu != null)
                {
                    UIEdit.MenuParentID = (node.Tag as DataRow)["MenuParentID"].ToString();
                    UIEdit.MenuModel = modmenu;
                    UIEdit.LoadData();
                }
            }
        }

        /// <summary>
        /// A preview (tunnelling) event, so it runs before the TreeView changes its selection. Yes
        /// saves; a failed save marks the click handled so the selection stays put. After a
        /// successful save, or on No, the clicked item is selected directly. With no changes the
        /// click passes through untouched.
        /// </summary>
        private void tvMenu_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (UIEdit.IsChanged)
            {
                if (MessageBox.Show(Application.Current.MainWindow, "当前内容已变化，是否保存？", "询问", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Reset right before Save so that only a SaveAfter raised by this Save can set
                    // it back to true.
                    IsSaveed = false;
                    UIEdit.Save();
                    if(!IsSaveed)
                        e.Handled = true;
                    else if (e.Source is TreeViewItem)
                        (e.Source as TreeViewItem).IsSelected = true;
                }
                else if (e.Source is TreeViewItem)
                    (e.Source as TreeViewItem).IsSelected = true;
                
            }
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            TreeNodeData node = GetSelectNodeData();
            if (node == null)
            {
                MessageBox.Show(Application.Current.MainWindow, "请先选择一个节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (MessageBox.Show(Application.Current.MainWindow, "确定要删除吗？", "询问", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                //删除模块
                if(node.TreeNodeType == 0)
                {
                    if ((node.Tag as DataRow)["ModuleType"].ToString() == "0")
                    {
                        MessageBox.Show(Application.Current.MainWindow, "系统模块不能删除！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                    //删除模块
                    BLL.Module mod = new BLL.Module();
                    if (mod.Delete((node.Tag as DataRow)["ModuleName"].ToString()))
                        RefreshData();
                }
                //删除菜单
                else 
                {
                    BLL.ModuleMenu bll = new BLL.ModuleMenu();
                    if (bll.Delete(new Guid((node.Tag as DataRow)["MenuID"].ToString())))
                    {
                        // Clearing the editor makes RefreshData select the first root instead of
                        // searching for the deleted ID.
                        UIEdit.MenuModel = null;
                        RefreshData();
                    }    
                }

            }
        }

        /// <summary>
        /// Position of the last left-button press in tvMenu coordinates; tvMenu_MouseMove measures
        /// drag distance from it.
        /// </summary>
        private Point _lastMouseDown;

        private void tvMenu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is TreeViewItem)
            {
                TreeViewItem item = e.Source as TreeViewItem;
                item.IsExpanded = true;
                item.Focus();
            }

            // Only left presses are recorded, because tvMenu_MouseMove starts a drag only while
            // the left button is held.
            if (e.ChangedButton == MouseButton.Left)
            {
                this._lastMouseDown = e.GetPosition(this.tvMenu);
            }
        }

        private void tvMenu_Drop(object sender, DragEventArgs e)
        {
            // Accepts only a TreeViewItem payload, stored under its type's full name, with Move as
            // the allowed effect; this matches what tvMenu_MouseMove passes to DoDragDrop.
            if (e.Data.GetDataPresent(typeof(TreeViewItem).FullName) &&
                e.AllowedEffects == DragDropEffects.Move)
            {
                // Dropping onto something other than a TreeViewItem leaves parentnode null, so
                // nothing happens.
                TreeViewItem parentnode = e.Source as TreeViewItem;   //父节点 即托放目标 
                System.Windows.Controls.TreeViewItem dropnode = e.Data.GetData(typeof(TreeViewItem).FullName) as TreeViewItem;   //要托放的节点  


                if (parentnode != null && dropnode != null)
                {
                    //判断下这两个节点是否有父子关系  
                    StringBuilder srctarget = new StringBuilder();
                    // Paths read root first with a trailing slash. For example, dragging "/A/B/"
                    // onto "/A/B/C/" matches the prefix, so a node can never be moved under itself
                    // or its own descendant. The trailing slash stops "/A/B/" from matching
                    // "/A/BC/".
                    GetPath(parentnode,ref srctarget);
                    srctarget.Append("/");
                    StringBuilder dropsource = new StringBuilder();
                    GetPath(dropnode,ref dropsource);
                    dropsource.Append("/");
                    if (srctarget.ToString().StartsWith(dropsource.ToString()))
                        return;

                    TreeNodeData pnode = parentnode.DataContext as TreeNodeData;
                    TreeNodeData droppednode = dropnode.DataContext as TreeNodeData;
                    // Reference check that skips dropping a node onto its own data.
                    if (pnode != null && droppednode != null && pnode != droppednode)
                    {
                        string MenuID = (droppednode.Tag as DataRow)["MenuID"].ToString();
                        string MenuParentID = (pnode.Tag as DataRow)["MenuID"].ToString();
                        //判断节点关系
                        BLL.ModuleMenu bllMenu = new BLL.ModuleMenu();
                        Model.ModuleMenu modMenu = bllMenu.GetModel(new Guid(MenuID)); 
                        if (modMenu != null)
                        {
                            if (MessageBox.Show(Application.Current.MainWindow, "确定要移动节点“" + modMenu.MenuName + "”吗？", "询问", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                //判断父节点可选择哪些节点类型
                                if (modMenu.NodeType != 0)
                                {
                                    BLL.ModuleMenu bll = new BLL.ModuleMenu();
                                    // One GetAllList DataSet serves both lookups and is disposed
                                    // when the checks finish.
                                    using (DataSet ds = bll.GetAllList())
                                    {
                                        Dictionary<Guid, int> dic = new Dictionary<Guid, int>();
                                        Windows.ModuleMenuEdit.GetParentNodeType(MenuParentID, ds, dic);
                                        foreach (var item in dic)
                                        {
                                            if (item.Value >= modMenu.NodeType)
                                            {
                                                MessageBox.Show(Application.Current.MainWindow, "节点类型关系不正确，无法移动这个节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                                                return;
                                            }
                                        }

                                        dic = new Dictionary<Guid, int>();
                                        Windows.ModuleMenuEdit.GetChildNodeType(new Guid(modMenu.MenuID.ToString()), ds, dic);
                                        foreach (var item in dic)
                                        {
                                            if (item.Value <= modMenu.NodeType)
                                            {
                                                MessageBox.Show(Application.Current.MainWindow, "节点类型关系不正确，无法移动这个节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                                                return;
                                            }
                                        }
                                    }
                                }
                                // Only the parent ID changes; the tree is rebuilt after a
                                // successful update.
                                modMenu.MenuParentID = MenuParentID;
                                if (bllMenu.Update(modMenu))
                                {
                                    RefreshData();
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Prepends "/MenuID" at each level while walking up to the TreeView, so node C under B
        /// under A yields "/A/B/C". Every level must carry TreeNodeData with a DataRow.
        /// </summary>
        private void GetPath(TreeViewItem tvi,ref StringBuilder sb)
        {
            TreeNodeData node = tvi.DataContext as TreeNodeData;
            string name = (node.Tag as DataRow)["MenuID"].ToString();
            sb.Insert(0, "/" + name.ToString());
            ItemsControl itemown = ItemsControl.ItemsControlFromItemContainer(tvi);
            if (itemown is TreeViewItem)
                GetPath(itemown as TreeViewItem, ref sb);
        }

        /// <summary>   
        /// 检查托放目标   
        /// </summary>   
        /// <param name="sender"></param>   
        /// <param name="e"></param>   
        private void tvMenu_CheckDropTarget(object sender, DragEventArgs e)
        {
            if (e.Source is TreeViewItem)
            {
                if (e.Data.GetDataPresent(typeof(TreeViewItem).FullName) &&
                    e.AllowedEffects == DragDropEffects.Move)
                {
                    TreeViewItem parentnode = e.Source as TreeViewItem;   //父节点 即托放目标 
                    System.Windows.Controls.TreeViewItem dropnode = e.Data.GetData(typeof(TreeViewItem).FullName) as TreeViewItem;   //要托放的节点  
                    // Effects set to None here shows the no-drop cursor over the dragged node and
                    // its descendants; the same prefix rule is checked again in tvMenu_Drop.
                    if (!this.IsValidDropTarget(parentnode, dropnode))
                    {
                        e.Effects = DragDropEffects.None;
                    }
                }
            }

            // Always marked handled, so the Effects chosen here are the ones that apply.
            e.Handled = true;
        }

        private bool IsValidDropTarget(TreeViewItem parentnode, TreeViewItem dropnode)
        {
            //判断下这两个节点是否有父子关系  
            StringBuilder srctarget = new StringBuilder();
            GetPath(parentnode, ref srctarget);
            srctarget.Append("/");
            StringBuilder dropsource = new StringBuilder();
            GetPath(dropnode, ref dropsource);
            dropsource.Append("/");
            if (srctarget.ToString().StartsWith(dropsource.ToString()))
                return false;
            else
                return true;
        }

        private void tvMenu_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed &&
                e.Source is TreeViewItem)
            {
                Point currentPosition = e.GetPosition(this.tvMenu);

                // A drag starts only after the pointer moves more than 2 units on either axis from
                // the press, so plain clicks do not start one.
                if ((Math.Abs(currentPosition.X - this._lastMouseDown.X) > 2.0) ||
                    (Math.Abs(currentPosition.Y - this._lastMouseDown.Y) > 2.0))
                {
                    //获取当前选中的项   
                    TreeViewItem dragValue = (this.tvMenu.SelectedItem as TreeViewItem);    //当前要拖动的节点  
                    if (dragValue != null)
                    {
                        // Drags the currently selected item, not necessarily the one under the
                        // pointer. DoDragDrop wraps it in a DataObject keyed by its type's full
                        // name and returns only when the drop ends.
                        DragDropEffects finalDropEffect = DragDrop.DoDragDrop(this.tvMenu, (this.tvMenu.SelectedItem as TreeViewItem), DragDropEffects.Move);
                    }
                }
            }
        }

        private void tvMenu_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (e.Key == Key.C)
                {
                    // Copies the editor's record, which follows the tree selection, rather than
                    // reading the tree directly.
                    if (UIEdit.MenuModel != null && UIEdit.MenuModel.MenuID != Guid.Empty)
                        CopyMenuID = UIEdit.MenuModel.MenuID;
                }
                else if (e.Key == Key.V && CopyMenuID != Guid.Empty)
                {
                    TreeNodeData node = GetSelectNodeData();
                    if (node == null)
                    {
                        MessageBox.Show(Application.Current.MainWindow, "请先选择一个节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                    BLL.ModuleMenu bllmenu = new BLL.ModuleMenu();
                    Model.ModuleMenu modMenu = bllmenu.GetModel(CopyMenuID);
                    if (modMenu != null)
                    {
                        string parentid = (node.Tag as DataRow)["MenuID"].ToString();
                        // Copy returns the new MenuID as a string and names the copy after the
                        // source with a suffix.
                        string menuid = bllmenu.Copy(CopyMenuID, parentid, modMenu.MenuName + "-副本");
                        Model.ModuleMenu tomod = bllmenu.GetModel(new Guid(menuid));
                        if (tomod != null)
                        {
                            #region copyres
                            // When the copy has a resource, its package is unpacked into
                            // Resources\<ResourceID as 32 hex digits>\ and its page XAML is
                            // rewritten. The image files the page points to are copied into that
                            // folder, and the folder is packed back into ResourceContent.
                            if (tomod.ResourceID.HasValue)
                            {
                                BLL.ResourceFile res = new BLL.ResourceFile();
                                Model.ResourceFile resmod = res.GetModel(tomod.ResourceID.Value);
                                if (resmod != null)
                                {
                                    string topath = AppDomain.CurrentDomain.BaseDirectory + "Resources\\" + resmod.ResourceID.ToString("N") + "\\";
                                    // The folder is deleted first so files from an earlier unpack
                                    // do not end up in the new package.
                                    if (System.IO.Directory.Exists(topath))
                                        System.IO.Directory.Delete(topath, true);

                                    CompressionHelper.DeCompressBytesToDir(resmod.ResourceContent, topath, "<compression-password>");

                                    string pagefile = topath + "ctrlCanvas.xaml";
                                    System.Xml.XmlDocument pagexml = new System.Xml.XmlDocument();
                                    // With no resolver, loading does not fetch external DTDs or
                                    // entities.
                                    pagexml.XmlResolver = null;
                                    pagexml.Load(pagefile);
                                    StringBuilder pagecontent = new StringBuilder(pagexml.OuterXml);
                                    //----替换图片路径-----------
                                    string pattern = @"pack://SiteOfOrigin:,,,/(?<File>[^""]*)";
                                    System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                    System.Text.RegularExpressions.MatchCollection mc = reg.Matches(pagecontent.ToString());
                                    // Dictionary keys remove duplicate paths; values are filled in
                                    // below.
                                    Dictionary<string, string> dic = new Dictionary<string, string>();
                                    foreach (System.Text.RegularExpressions.Match m in mc)
                                    {
                                        string file = m.Groups["File"].Value;
                                        if (!dic.ContainsKey(file))
                                            dic.Add(file, string.Empty);
                                    }

                                    // Keys are copied to a list because setting values while
                                    // enumerating dic.Keys would throw.
                                    List<string> keys = dic.Keys.ToList();
                                    foreach (string k in keys)
                                    {
                                        string source = AppDomain.CurrentDomain.BaseDirectory + k;
                                        string target = topath + System.IO.Path.GetFileName(k);
                                        // Copies by file name only and never overwrites, so the
                                        // first file with a given name wins.
                                        if (System.IO.File.Exists(source) && !System.IO.File.Exists(target))
                                        {
                                            System.IO.File.Copy(source, target);
                                        }
                                        // Following the example, "img/a.png" becomes
                                        // "Resources/<id>/a.png"; the pack prefix is kept, so the
                                        // reference points into the resource folder.
                                        dic[k] = "Resources/" + resmod.ResourceID.ToString("N") + "/" + System.IO.Path.GetFileName(k);
                                    }
                                    foreach (var item in dic)
                                    {
                                        pagecontent.Replace(item.Key, item.Value);
                                    }
                                    //----替换图片路径-----------
                                    pagexml.LoadXml(pagecontent.ToString());
                                    pagexml.Save(pagefile);

                                    byte[] content = CompressionHelper.CompressDirToBytes(topath, "<compression-password>");
                                    resmod.ResourceContent = content;
                                    resmod.ResourcePath = "Resources\\" + resmod.ResourceID.ToString("N") + "\\";
                                    res.Update(resmod);
                                }
                            }
                            #endregion
                        }
                        // The editor shows the new copy, which RefreshData then finds and selects.
                        UIEdit.MenuModel = bllmenu.GetModel(new Guid(menuid));
                        CopyMenuID = Guid.Empty;
                        RefreshData();
                    }
                }
            }
        }
    }
}
