/*
 * Dialog for picking menu entries of the module named by ModuleName. On load it builds the menu
 * tree, splits the incoming comma-separated MenuIDs, keeps the values that parse as GUIDs, looks
 * them up and lists their names. Double-clicking a menu node adds it, or in single-select mode
 * replaces the current choice; double-clicking a listed name removes it. Pressing Enter in the
 * search box selects and expands tree items whose header contains the text. OK writes the chosen
 * IDs back to MenuIDs, comma-separated. The list box and selectidlist stay aligned by index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Data.SqlClient;
using LanveNo.BLL;
using System.Windows.Threading;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// SelectMenuID.xaml 的交互逻辑
    /// </summary>
    public partial class SelectMenuID : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// 模块名称
        /// </summary>
        public string ModuleName { get; set; } 
        /// <summary>
        /// 选中的菜单ID
        /// </summary>
        public string MenuIDs { get; set; }
        /// <summary>
        /// 是否多选
        /// </summary>
        public bool IsMultiSelect { get; set; }

        /// <summary>
        /// Chosen IDs, kept at the same indexes as the names in lstSelectNodes.
        /// </summary>
        List<string> selectidlist = new List<string>();

        public SelectMenuID()
        {
            InitializeComponent();
            // Empty default, so InitMenuTree receives a string even when the caller sets no
            // module.
            ModuleName = string.Empty;
        }

        /// <summary>
        /// 加载系统树
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Common.InitMenuTree(ModuleName, tvMenu, string.Empty, "1", false, false);
            
            //系统树加载完后，初始化设置右边树节点
            selectidlist.Clear();
            #region 先把所有选中的ID显示在框框
            // A null MenuIDs skips parsing; the IsNullOrWhiteSpace test below then treats it as no
            // selection.
            if (MenuIDs != null)
            {
                List<string> idcheck = new List<string>(MenuIDs.Split(','));
                for (int i = idcheck.Count - 1; i >= 0; i--)
                {
                    string id = idcheck[i];
                    Guid idtmp;
                    if (!Guid.TryParse(id, out idtmp))
                        idcheck.RemoveAt(i);
                }
                // The kept IDs are quoted for the SQL IN list, giving for example 'id1','id2'.
                if (idcheck.Count > 0) MenuIDs = "'" + string.Join("','", idcheck) + "'";
                else MenuIDs = string.Empty;
            }
            

            if (!string.IsNullOrWhiteSpace(MenuIDs))
            {
                ModuleMenu bll = new ModuleMenu();                
                DataSet ds_menu = bll.GetList(string.Format("MenuID in ({0})", MenuIDs));
                foreach (DataRow dr in ds_menu.Tables[0].Rows)
                {
                    lstSelectNodes.Items.Add(dr["MenuName"].ToString());
                    selectidlist.Add(dr["MenuID"].ToString());
                }
            }
            #endregion

            // The selection box is taller in multi-select mode so it can show more entries.
            if (IsMultiSelect) gbSelect.Height = 120;
            else gbSelect.Height = 80;

        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            
            foreach (var id in selectidlist)
                sb.Append(id + ",");
            // Drops the trailing comma; with no IDs the builder stays empty and MenuIDs becomes an
            // empty string.
            if(sb.Length>0) sb.Remove(sb.Length-1, 1);
            MenuIDs = sb.ToString();
            this.DialogResult = true;
        }

        //关闭
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //查询
        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            // The search runs only on Enter with non-blank text, and each top-level item is
            // searched in turn.
            if (e.Key == Key.Return && txtKey.Text.Trim() != string.Empty)
            {
                foreach (TreeViewItem tvi in tvMenu.Items)
                {
                    SearchKey(tvi, txtKey.Text.Trim());
                }
            }
        }

        private void SearchKey(TreeViewItem tvi, string key)
        {
            // If the item itself matches, it is selected and expanded and its children are not
            // searched.
            if (tvi.Header.ToString().Contains(key))
            {
                tvi.IsSelected = true;
                tvi.IsExpanded = true;
                tvMenu.Focus();
                return;
            }
            else
            {
                // Otherwise the direct children are tested in order. The first matching child ends
                // the loop, while each non-matching child is searched recursively before the next
                // one. Every match sets IsSelected, and the tree keeps one selected item, so a
                // later match replaces an earlier one.
                foreach (TreeViewItem tvii in tvi.Items)
                {
                    if (tvii.Header.ToString().Contains(key))
                    {
                        tvii.IsSelected = true;
                        tvii.IsExpanded = true;
                        tvMenu.Focus();
                        break;
                    }
                    else SearchKey(tvii, key);
                }

            }
        }

        private void tvMenu_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            TreeViewItem selectNode = tvMenu.SelectedItem as TreeViewItem;
            if (selectNode != null)
            {
                TreeNodeData treenode = selectNode.DataContext as TreeNodeData;
                // Only menu nodes are accepted; any other node type shows a prompt and leaves the
                // selection unchanged.
                if (treenode.TreeNodeType != (int)TreeNodeType.MenuType)   //判断只可选菜单
                {
                    MessageBox.Show(this, "请选择节点！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    return; 
                }
                
                // Multi-select appends unless the ID is already listed; single-select clears both
                // lists and keeps only this node.
                if (IsMultiSelect)
                {
                    string id = (treenode.Tag as DataRow)["MenuID"].ToString();
                    if (!selectidlist.Contains(id))
                    {
                        lstSelectNodes.Items.Add((treenode.Tag as DataRow)["MenuName"].ToString());
                        selectidlist.Add(id);
                    }
                }
                else
                {
                    string id = (treenode.Tag as DataRow)["MenuID"].ToString();
        
                    lstSelectNodes.Items.Clear();
                    selectidlist.Clear();
                    lstSelectNodes.Items.Add((treenode.Tag as DataRow)["MenuName"].ToString());
                    selectidlist.Add(id);
                }
            }
        }

        /// <summary>
        /// The ID is removed before the name, because removing the list item changes SelectedIndex.
        /// </summary>
        private void lstSelectNodes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lstSelectNodes.SelectedItem != null)
            {
                selectidlist.RemoveAt(lstSelectNodes.SelectedIndex);
                lstSelectNodes.Items.RemoveAt(lstSelectNodes.SelectedIndex);
            }
        }
    }
}
