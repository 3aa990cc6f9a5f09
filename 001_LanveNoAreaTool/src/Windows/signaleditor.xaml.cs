/*
 * Window that binds a UI element's SignalInfo properties to signals chosen from a signal tree. On
 * load it looks up the project's menu name and builds the tree with it. The caller sets
 * CurrentElement and calls InitForm, which restores the last tree selection and lists one row per
 * SignalInfo property. Double-clicking a signal node assigns it to the selected row, and
 * double-clicking a row clears it. OK writes the rows back onto the element by reflection, and
 * closing only hides the window so the instance can be reused.
 */
using LanveNo.BLL;
using LanveNo.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using LanveNo.UICommon;
using System.Reflection;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using System.Windows;
using System.Data;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// SignalEditor.xaml 的交互逻辑
    /// </summary>
    public partial class SignalEditor : DXWindow
    {
        /// <summary>
        /// Key of the last selected tree node: the "Id" column for node types -1 and 0, the "No"
        /// column for type 1. It is static, so every SignalEditor shares it and it outlives each
        /// window.
        /// </summary>
        private static string SelectID;
        /// <summary>
        /// NodeType of that node; SetSelectLast needs it together with SelectID to find the node
        /// again.
        /// </summary>
        private static int SelectType = 0;

        private Guid menuID;
        /// <summary>
        /// Set true only by OK and reset by InitForm and Cancel; after the window hides, it tells
        /// the caller whether CurrentElement's properties were rewritten.
        /// </summary>
        public bool IsChanged = false;
        /// <summary>
        /// Must be set before InitForm or OK runs, because both read its properties.
        /// </summary>
        public UIElement CurrentElement { get; set; }

        /// <summary>
        /// Stays empty when the menu lookup returns no row; it is passed in the argument slot that
        /// a search fills with the search box text.
        /// </summary>
        private string menuName = string.Empty;
        public SignalEditor(Guid menuIDVar)
        {
            menuID = menuIDVar;
            InitializeComponent();
            this.Loaded += new System.Windows.RoutedEventHandler(SignalEditor_Loaded);
        }

        /// <summary>
        /// Depth-first walk in which a node matches when its NodeType equals SelectType and its key
        /// column equals SelectID. A match is selected, focused and expanded. The return ends only
        /// the current level, so outer calls keep walking their remaining items.
        /// </summary>
        private void SetSelectLast(ItemCollection items)
        {
            // No node has been selected yet in this process, so there is nothing to restore.
            if (string.IsNullOrWhiteSpace(SelectID)) return;
            foreach (TreeViewItem item in items)
            {
                NodeInfo info = item.DataContext as NodeInfo;

                if (info.NodeType == SelectType)
                {
                    switch (SelectType)
                    {
                        case -1:
                        case 0:
                            {
                                if (SelectID == info.DataRow["Id"].ToString())
                                {
                                    item.IsExpanded = true;
                                    item.IsSelected = true;
                                    item.Focus();
                                    // Climbs from each container to the ItemsControl that owns it,
                                    // up to the TreeView, and expands every TreeViewItem on the
                                    // way so the node is visible.
                                    ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer(item);
                                    while (itemsControl != null)
                                    {
                                        if (itemsControl is TreeViewItem)
                                        {
                                            (itemsControl as TreeViewItem).IsExpanded = true;
                                        }
                                        itemsControl = ItemsControl.ItemsControlFromItemContainer(itemsControl);
                                    }
                                    return;
                                }
                            }
                            break;
                        case 1:
                            {
                                if (SelectID == info.DataRow["No"].ToString())
                                {
                                    item.IsExpanded = true;
                                    item.IsSelected = true;
                                    item.Focus();
                                    ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer(item);
                                    while (itemsControl != null)
                                    {
                                        if (itemsControl is TreeViewItem)
                                        {
                                            (itemsControl as TreeViewItem).IsExpanded = true;
                                        }
                                        itemsControl = ItemsControl.ItemsControlFromItemContainer(itemsControl);
                                    }
                                    return;
                                }
                            }
                            break;

                    }
                }
                // Children are searched whatever this node's type, so a signal node under its
                // equipment node is still reached.
                SetSelectLast(item.Items);
            }
        }
        private void SignalEditor_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ModuleMenu dMenu = new ModuleMenu();
            // The subquery takes this menu's ProjectMenuID and fetches the menu row with that ID,
            // so the name is the project menu's name; the Guid goes in as upper-case text.
            DataSet ds = dMenu.GetList(" MenuID = (select ProjectMenuID FROM ModuleMenu where MenuID='" + menuID.ToString().ToUpper() + "')");
            if (ds != null) //这里最好进行判断，避免查询结果为空的情况 不然容易报错
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        menuName = Convert.ToString(ds.Tables[0].Rows[0]["MenuName"]);
                    }
                }
            }
            // Runs only after the lookup, so the tree is built with the project name, or with an
            // empty string if no row came back.
            Common.InitSignalTree(tvSignal, "", true, menuName);
        }
        /// <summary>
        /// Rebuilds the form for the current CurrentElement and must be called again whenever that
        /// element changes.
        /// </summary>
        public void InitForm()
        {
            IsChanged = false;

            SetSelectLast(tvSignal.Items);

            lstSelect.Items.Clear();
            Dictionary<string, SignalInfo> dict = new Dictionary<string, SignalInfo>();

            // Only public properties declared exactly as SignalInfo count, because the property
            // type is compared for equality.
            PropertyInfo[] ppInfos = CurrentElement.GetType().GetProperties();
            Dictionary<string, string> infos = new Dictionary<string, string>();
            foreach (PropertyInfo info in ppInfos)
            {
                if (info.PropertyType == typeof(SignalInfo))
                {
                    // The Description text becomes the row's KeyDesc; a property without the
                    // attribute gets none.
                    DescriptionAttribute da = (DescriptionAttribute)Attribute.GetCustomAttribute(info, typeof(DescriptionAttribute));
                    if (da != null)
                    {
                        infos.Add(info.Name, da.Description);
                    }

                    SignalInfo si = info.GetValue(CurrentElement, null) as SignalInfo;
                    dict.Add(info.Name, si);
                }
            }

            Signal bll = new LanveNo.BLL.Signal();
            foreach (KeyValuePair<string, SignalInfo> kv in dict)
            {
                if (kv.Value == null)
                {
                    SignalItem item = new SignalItem();
                    item.Caption = string.Empty;
                    item.Signal = null;
                    if (infos.ContainsKey(kv.Key)) item.KeyDesc = infos[kv.Key];
                    item.Key = kv.Key;
                    lstSelect.Items.Add(item);
                }
                else
                {
                    // When the lookup finds a row, the caption is "EquipmentName->SignalName".
                    // Otherwise it falls back to the raw Ids, for example "E1->S2", and the
                    // binding is kept, so OK writes it back unchanged.
                    DataSet ds = bll.GetSignalDatEx(kv.Value.EquipmentId, kv.Value.SignalId);

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        SignalItem item = new SignalItem();
                        item.Caption = ds.Tables[0].Rows[0]["EquipmentName"].ToString() + "->" + ds.Tables[0].Rows[0]["SignalName"].ToString();
                        item.Signal = kv.Value;
                        item.Key = kv.Key;
                        if (infos.ContainsKey(kv.Key)) item.KeyDesc = infos[kv.Key];
                        lstSelect.Items.Add(item);
                    }
                    else
                    {
                        SignalItem item = new SignalItem();
                        item.Caption = string.Format("{0}->{1}", kv.Value.EquipmentId, kv.Value.SignalId);
                        item.Signal = kv.Value;
                        if (infos.ContainsKey(kv.Key)) item.KeyDesc = infos[kv.Key];
                        item.Key = kv.Key;
                        lstSelect.Items.Add(item);
                    }
                }
            }
            // Preselects the first row so that a double-click in the tree has a target right away.
            lstSelect.SelectedIndex = 0;
        }

        private void lstSelect_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SignalItem item = lstSelect.SelectedItem as SignalItem;
            if (item != null)
            {
                // Clearing a row makes OK set that property to null.
                item.Caption = string.Empty;
                item.Signal = null;
                // Items.Refresh regenerates the list's views so the changed caption appears.
                lstSelect.Items.Refresh();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling the close keeps this instance, its tree and its state for the next use.
            e.Cancel = true;
            this.Hide();
            base.OnClosing(e);
        }

        /// <summary>
        /// Every SignalInfo property is overwritten, including with null for rows that were
        /// cleared.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            PropertyInfo[] ppInfos = CurrentElement.GetType().GetProperties();
            foreach (PropertyInfo info in ppInfos)
            {
                if (info.PropertyType == typeof(SignalInfo))
                {
                    SignalInfo signal = GetSignalInfo(info.Name);

                    info.SetValue(CurrentElement, signal, null);
                }
            }

            IsChanged = true;
            this.DialogResult = true;
        }

        /// <summary>
        /// Linear search by property name; it returns null both for a cleared row and for a name
        /// with no row.
        /// </summary>
        private SignalInfo GetSignalInfo(string name)
        {
            foreach (SignalItem item in lstSelect.Items)
            {
                if (item.Key == name) return item.Signal;
            }
            return null;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // CurrentElement is left untouched; pending edits live only in lstSelect, which
            // InitForm rebuilds.
            IsChanged = false;
            this.DialogResult = false;
        }

        private void tvSignal_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (tvSignal.SelectedItem == null) return;
            NodeInfo node = (tvSignal.SelectedItem as TreeViewItem).DataContext as NodeInfo;
            if (node == null) return;
            // Only node type 1 can be assigned; other nodes are just expanded by the double-click.
            if (node.NodeType == 1)
            { 
                SignalItem item = lstSelect.SelectedItem as SignalItem;
                if (item == null)
                {
                    MessageBox.Show(this, "请先选中一条控件信号属性！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                item.Caption = node.DataRow["EquipmentName"].ToString() + "->" + node.DataRow["Name"].ToString();
                // EquipmentId comes from the node's "EquipmentId" column and SignalId from its
                // "Id" column, the same pair that InitForm later looks up.
                item.Signal = new SignalInfo()
                {
                    EquipmentId = node.DataRow["EquipmentId"].ToString(),
                    SignalId = node.DataRow["Id"].ToString()
                };

                lstSelect.Items.Refresh();
            }
        }

        private void tvSignal_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem item = e.NewValue as TreeViewItem;
            if (item == null) return;
            NodeInfo node = item.DataContext as NodeInfo;
            if (node == null) return;
            // Recorded statically so the next InitForm in any SignalEditor restores this node; for
            // a type other than -1, 0 or 1, SelectID keeps its earlier value.
            SelectType = node.NodeType;
            switch (node.NodeType)
            {
                case -1:
                case 0:
                    SelectID = node.DataRow["Id"].ToString();
                    break;
                case 1:
                    SelectID = node.DataRow["No"].ToString();
                    break;
            }
        }

        private void btnSearchPro_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds the tree from the search text instead of the menu name; the last selection
            // is restored only by InitForm.
            Common.InitSignalTree(tvSignal, "", true, txtNamePro.Text.Trim());
        }

        private void txtNamePro_KeyDown(object sender, KeyEventArgs e)
        {
            // Passing null event args works because btnSearchPro_Click does not read them.
            if (e.Key == Key.Return) btnSearchPro_Click(btnSearchPro, null);
        }
    }
}
