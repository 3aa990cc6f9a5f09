/*
 * A WPF user control that shows a tree of menu nodes and logic equipment nodes (TreeNodeType 2),
 * lets the user add, modify, delete and drag equipment between menus, and shows the selected
 * equipment's signal data in dgList. Each change goes through a BLL class, rebuilds the whole tree
 * with Common.InitMenuAndLogicEquipmentTree, then reselects a node by GUID with SetSelectedNode,
 * because the rebuild replaces the TreeViewItems. Drag and drop spans four handlers: MouseDown
 * records the start point, MouseMove starts the drag, CheckDropTarget rejects bad targets while
 * hovering, and Drop confirms and moves. The drop check and the drop handler both compare
 * slash-joined ID paths from GetPath so a node cannot land inside its own subtree.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LanveNo.AreaTool.ComLogic;
using LanveNo.Common;
using System.Data;

namespace LanveNo.AreaTool.Controls
{
    /// <summary>
    /// LogicEquipList.xaml 的交互逻辑
    /// </summary>
    public partial class LogicEquipList : UserControl
    {
        /// <summary>
        /// Passed to every LogicEquipmentEdit dialog this control opens.
        /// </summary>
        private LanveNo.AreaTool.AreaTool areaTool;
        /// <summary>
        /// Position of the last left-button press, in tvMenu coordinates; MouseMove measures drag
        /// distance from it.
        /// </summary>
        private Point _lastMouseDown;

        public LogicEquipList(LanveNo.AreaTool.AreaTool areaToolVar)
        {
            InitializeComponent();
            areaTool = areaToolVar;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The same call with the same arguments is repeated after every successful change to
            // rebuild the tree from the data source.
            Common.InitMenuAndLogicEquipmentTree("Landedor", tvMenu, "1", true, false);
        }


        /// <summary>
        /// Returns null when nothing is selected; otherwise reads the DataContext of the selected
        /// item, which is expected to be a TreeViewItem container.
        /// </summary>
        private TreeNodeData GetSelectNodeData()
        {
            TreeNodeData tnd = null;
            if (tvMenu.SelectedItem != null) tnd = (tvMenu.SelectedItem as TreeViewItem).DataContext as TreeNodeData;
            return tnd;
        }
        /// <summary>
        /// Depth-first search that matches equipment nodes on LogicEquipID and all other nodes on
        /// MenuID, so one method can reselect either a device (after add, modify or move) or a menu
        /// (after delete). The break ends only the loop at the current level; outer recursion
        /// levels keep scanning their remaining siblings.
        /// </summary>
        private void SetSelectedNode(ItemCollection items, Guid LogicEquipID)
        {
            foreach (TreeViewItem tvi in items)
            {
                TreeNodeData tnd = tvi.DataContext as TreeNodeData;
                if (tnd != null)
                {
                    if (tnd.TreeNodeType == 2)
                    {
                        // new Guid(string) parses the column text, so Tag must be a DataRow with
                        // this column holding a GUID string.
                        Guid ID = new Guid((tnd.Tag as DataRow)["LogicEquipID"].ToString());
                        if (ID.Equals(LogicEquipID))
                        {
                            tvi.IsExpanded = true;
                            tvi.Focus();
                            tvi.IsSelected = true;

                            // Climbs from the match through each parent container, expanding every
                            // TreeViewItem ancestor so the selected node is visible; the TreeView
                            // itself is skipped by the type test, and the loop stops when there is
                            // no further parent.
                            ItemsControl ic = ItemsControl.ItemsControlFromItemContainer(tvi);
                            while (ic != null)
                            {
                                if (ic is TreeViewItem)
                                {
                                    (ic as TreeViewItem).IsExpanded = true;
                                }
                                ic = ItemsControl.ItemsControlFromItemContainer(ic);
                            }
                            break;
                        }
                    }
                    else
                    {
                        Guid ID = new Guid((tnd.Tag as DataRow)["MenuID"].ToString());
                        if (ID.Equals(LogicEquipID))
                        {
                            tvi.IsExpanded = true;
                            tvi.Focus();
                            tvi.IsSelected = true;

                            ItemsControl ic = ItemsControl.ItemsControlFromItemContainer(tvi);
                            while (ic != null)
                            {
                                if (ic is TreeViewItem)
                                {
                                    (ic as TreeViewItem).IsExpanded = true;
                                }
                                ic = ItemsControl.ItemsControlFromItemContainer(ic);
                            }
                            break;
                        }
                    }

                }
                // Children are searched for every item that did not match, including items whose
                // DataContext is not TreeNodeData.
                SetSelectedNode(tvi.Items, LogicEquipID);
            }
        }
        /// <summary>
        /// Adding is only allowed under a menu node (TreeNodeType 1); the new equipment is placed
        /// under that menu's MenuID.
        /// </summary>
        private void miAdd_Click(object sender, RoutedEventArgs e)
        {
            TreeNodeData tnd = GetSelectNodeData();
            if (tnd == null)
            {
                MessageBox.Show(Application.Current.MainWindow, "请先选择一个节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (tnd.TreeNodeType != 1)
            {
                MessageBox.Show(Application.Current.MainWindow, "请选择一个菜单节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            string menuID = (tnd.Tag as DataRow)["MenuID"].ToString();
            
            LanveNo.AreaTool.Windows.LogicEquipmentEdit lee = new LanveNo.AreaTool.Windows.LogicEquipmentEdit(areaTool);
            // Guid.Empty is what this control passes for a new record, while miModify passes the
            // existing ID.
            lee.LogicEquipID = Guid.Empty;
            lee.MenuID = menuID;
            lee.Owner = Application.Current.MainWindow;
            if (lee.ShowDialog() == true)
            {
                Common.InitMenuAndLogicEquipmentTree("Landedor", tvMenu, "1", true, false);
                // Reads LogicEquipID back from the dialog after it closes, to select the record in
                // the rebuilt tree.
                SetSelectedNode(tvMenu.Items, lee.LogicEquipID);
            }
        }

        /// <summary>
        /// Only equipment nodes can be edited; the dialog receives both the equipment ID and its
        /// current MenuID from the node's DataRow.
        /// </summary>
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            TreeNodeData tnd = GetSelectNodeData();
            if (tnd == null)
            {
                MessageBox.Show(Application.Current.MainWindow, "请先选择一个节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (tnd.TreeNodeType != 2)
            {
                MessageBox.Show(Application.Current.MainWindow, "请选择一个逻辑设备节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            
            LanveNo.AreaTool.Windows.LogicEquipmentEdit lee = new LanveNo.AreaTool.Windows.LogicEquipmentEdit(areaTool);
            lee.LogicEquipID = new Guid((tnd.Tag as DataRow)["LogicEquipID"].ToString());
            lee.MenuID = (tnd.Tag as DataRow)["MenuID"].ToString();
            lee.Owner = Application.Current.MainWindow;
            if (lee.ShowDialog() == true)
            {
                Common.InitMenuAndLogicEquipmentTree("Landedor", tvMenu, "1", true, false);
                SetSelectedNode(tvMenu.Items, lee.LogicEquipID);

            }

            
        }

        /// <summary>
        /// Deletion runs in two steps: work orders tied to the equipment are removed first, and the
        /// equipment row is deleted only if that step does not throw.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            TreeNodeData tnd = GetSelectNodeData();
            if (tnd == null)
            {
                MessageBox.Show(Application.Current.MainWindow, "请先选择一个节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (tnd.TreeNodeType != 2)
            {
                MessageBox.Show(Application.Current.MainWindow, "请选择一个逻辑设备节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (MessageBox.Show(Application.Current.MainWindow, "确定要删除吗？", "询问", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                string logicID = (tnd.Tag as DataRow)["LogicEquipID"].ToString();

                LanveNo.BLL.LogicEquipment bll = new LanveNo.BLL.LogicEquipment();

                LanveNo.BLL.WorkOrder bowll = new LanveNo.BLL.WorkOrder();
                try
                {
                    bowll.DeleteByLogicID(new Guid(logicID));
                }
                catch
                {
                    // Any exception from the work-order step ends the handler here, so bll.Delete
                    // is never reached.
                    MessageBox.Show(Application.Current.MainWindow, "该设备已经被工单引用无法删除！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                if (bll.Delete(new Guid(logicID)))
                {
                    Common.InitMenuAndLogicEquipmentTree("Landedor", tvMenu, "1", true, false);
                    // tnd still holds the DataRow read before the rebuild, so its MenuID selects
                    // the parent menu of the deleted device.
                    SetSelectedNode(tvMenu.Items, new Guid((tnd.Tag as DataRow)["MenuID"].ToString()));

                    // Cleared because the grid still shows the signals of the device that was just
                    // deleted.
                    dgList.ItemsSource = null;
                }
            }
        }

        /// <summary>
        /// Selecting an equipment node loads its signals; selecting a menu node leaves the grid as
        /// it was.
        /// </summary>
        private void tvMenu_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem selectedTVI = tvMenu.SelectedItem as TreeViewItem;
            if (selectedTVI != null)
            {
                TreeNodeData tnd = selectedTVI.DataContext as TreeNodeData;
                if (tnd != null && tnd.TreeNodeType == 2)
                {
                    string logicID = (tnd.Tag as DataRow)["LogicEquipID"].ToString();
                    LanveNo.BLL.LogicEquipment bll = new LanveNo.BLL.LogicEquipment();
                    DataSet ds = bll.GetSignalData(logicID);
                    // Binds the DefaultView of the first table returned by GetSignalData.
                    dgList.ItemsSource = ds.Tables[0].DefaultView;
                }
            }
        }

        #region "Drag&Drop"
        /// <summary>
        /// Expands and focuses the pressed item; the left-button position is kept as the reference
        /// point for the drag threshold in tvMenu_MouseMove.
        /// </summary>
        private void tvMenu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is TreeViewItem)
            {
                TreeViewItem tvi = e.Source as TreeViewItem;
                tvi.IsExpanded = true;
                tvi.Focus();
            }
            if (e.ChangedButton == MouseButton.Left)
            {
                //记录按下时的坐标。  
                _lastMouseDown = e.GetPosition(tvMenu);
            }
        }
        //放下操作
        private void tvMenu_Drop(object sender, DragEventArgs e)
        {
            // Accepts only a TreeViewItem payload with the Move effect, which is exactly what
            // tvMenu_MouseMove passes to DoDragDrop.
            if (e.Data.GetDataPresent(typeof(TreeViewItem).FullName) && e.AllowedEffects == DragDropEffects.Move)
            {
                TreeViewItem parentNode = e.Source as TreeViewItem;//目标节点
                TreeViewItem dragNode = e.Data.GetData(typeof(TreeViewItem).FullName) as TreeViewItem;//拖拉节点
                if (parentNode != null && dragNode != null)
                {
                    //获取菜单的路径

                    StringBuilder pathParent = new StringBuilder();
                    GetPath(parentNode, ref pathParent);
                    // The trailing slash makes the prefix test compare whole IDs: "/A1/" does not
                    // start with "/A/", whereas "/A1" would start with "/A".
                    pathParent.Append("/");

                    StringBuilder pathDrag = new StringBuilder();
                    GetPath(dragNode, ref pathDrag);
                    pathDrag.Append("/");

                    //Windows 
                    //Windows/供暖分区1
                    //如果目标节点是拖拉节点的子节点（Windows 和 Windows/供暖分区1,而我们希望是菜单路径小的放到大的节点），不进行操作
                    if (pathParent.ToString().StartsWith(pathDrag.ToString())) return;

                    TreeNodeData parentTND = parentNode.DataContext as TreeNodeData;
                    TreeNodeData dragTND = dragNode.DataContext as TreeNodeData;

                    // Compares references, so dropping a node on itself does nothing.
                    if (parentTND != null && dragTND != null && parentTND != dragTND)
                    {
                        if (MessageBox.Show(Application.Current.MainWindow, "确定要移动节点“" + dragTND.TreeNodeText + "”吗？", "询问", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            string menuID = (parentTND.Tag as DataRow)["MenuID"].ToString();
                            string logicID = (dragTND.Tag as DataRow)["LogicEquipID"].ToString();

                            LanveNo.BLL.LogicEquipment bll = new LanveNo.BLL.LogicEquipment();
                            // Moves the dragged equipment under the target node's MenuID, then
                            // rebuilds the tree and reselects the moved device by its ID.
                            bll.UpdateMenuID(logicID, menuID);
                            Common.InitMenuAndLogicEquipmentTree("Landedor", tvMenu, "1", true, false);
                            SetSelectedNode(tvMenu.Items, new Guid(logicID));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds "/rootID/.../ownID" by prepending this node's ID and recursing to the parent
        /// TreeViewItem; for device E under menu M under root R the result is "/R/M/E". Equipment
        /// nodes contribute LogicEquipID, all others MenuID.
        /// </summary>
        private void GetPath(TreeViewItem tvi, ref StringBuilder sb)
        {
            TreeNodeData tnd = tvi.DataContext as TreeNodeData;
            string ID = string.Empty;
            if (tnd.TreeNodeType == 2)
            {
                ID = (tnd.Tag as DataRow)["LogicEquipID"].ToString();
            }
            else
            {
                ID = (tnd.Tag as DataRow)["MenuID"].ToString();
            }

            sb.Insert(0, "/" + ID.ToString());
            ItemsControl ic = ItemsControl.ItemsControlFromItemContainer(tvi);
            if (ic is TreeViewItem) GetPath(ic as TreeViewItem, ref sb);
        }
        //拖拉时检测鼠标经过的节点
        private void tvMenu_CheckDropTarget(object sender, DragEventArgs e)
        {
            // Sets Effects to None to show a no-drop cursor over invalid targets; the event is
            // marked handled in every case.
            if (e.Source as TreeViewItem != null)
            {
                if (e.Data.GetDataPresent(typeof(TreeViewItem).FullName) && e.AllowedEffects == DragDropEffects.Move)
                {
                    TreeViewItem parentNode = e.Source as TreeViewItem;//目标节点
                    TreeViewItem dragNode = e.Data.GetData(typeof(TreeViewItem).FullName) as TreeViewItem;//拖拉节点
                    if (!IsValidDropTarget(parentNode, dragNode))
                    {
                        e.Effects = DragDropEffects.None;
                    }
                }
            }
            e.Handled = true;
        }

        //检测节点合法性（其实就是检测源节点是不是目标节点的父节点，如果是就不合法）
        //WindowsNT/供暖模型/系统三/65001/空调系统1
        //WindowsNT/供暖模型/系统三/65001
        //(StartsWith):WindowsNT/供暖模型/系统三/65001/空调系统1/
        //            WindowsNT/供暖模型/系统三/
        //如果逻辑设备上面的菜单（StartsWith:判断菜单是否是逻辑设备的父菜单）
        //path1:目标节点的上一级节点
        //WindowsNT/供暖模型
        //WindowsNT/供暖模型/
        //path2:拖动菜单节点路径
        //WindowsNT/供暖模型/系统三/65001/空调系统1
        //WindowsNT/供暖模型/系统三/65001/空调系统1/
        //path1.StartsWith(path2)
        //拖动节点是逻辑设备节点 目标是菜单节点
        private bool IsValidDropTarget(TreeViewItem parentnode, TreeViewItem dropnode)
        {
            // Returns false for a target without TreeNodeData, for any equipment node, and for any
            // target whose path lies inside the dragged node's path.
            TreeNodeData tnd = parentnode.DataContext as TreeNodeData;
            if (tnd == null) return false;
            if (tnd.TreeNodeType == 2) return false;//如果是逻辑设备节点将不通过


            StringBuilder path2 = new StringBuilder();
            GetPath(parentnode, ref path2);
            path2.Append("/");

            StringBuilder path1 = new StringBuilder();
            GetPath(dropnode, ref path1);
            path1.Append("/");

            // path2 is the target and path1 the dragged node, the reverse of the comments above;
            // "/R/M/E/" starting with "/R/M/" means the target lies in the dragged subtree.
            if (path2.ToString().StartsWith(path1.ToString())) return false;
            return true;
        }
        /// <summary>
        /// Starts a drag only for the currently selected item, not necessarily the item under the
        /// pointer, and only when it is an equipment node.
        /// </summary>
        private void tvMenu_MouseMove(object sender, MouseEventArgs e)
        {
            //只支持左键。
            if (e.LeftButton == MouseButtonState.Pressed && e.Source is TreeViewItem)
            {
                Point currentPosition = e.GetPosition(tvMenu);
                // A move of more than 2 pixels on either axis counts as a drag: a press at (10,10)
                // moving to (12.5,10) starts one, a move to (12,10) does not.
                if ((Math.Abs(currentPosition.X - _lastMouseDown.X) > 2.0) || (Math.Abs(currentPosition.Y - _lastMouseDown.Y) > 2.0))
                {
                    if (tvMenu.SelectedItem as TreeViewItem != null)
                    {
                        TreeNodeData tnd = (tvMenu.SelectedItem as TreeViewItem).DataContext as TreeNodeData;
                        if (tnd != null && tnd.TreeNodeType == 2)
                        {
                            // DoDragDrop blocks until the drop completes or is cancelled, so
                            // tvMenu_Drop runs inside this call.
                            DragDropEffects de = DragDrop.DoDragDrop(tvMenu, tvMenu.SelectedItem as TreeViewItem, DragDropEffects.Move);
                        }
                    }
                }
            }
        }
        #endregion


    }
}
