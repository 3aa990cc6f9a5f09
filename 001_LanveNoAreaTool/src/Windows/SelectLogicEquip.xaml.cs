/*
 * Dialog for picking logic equipment. On load it fills the equipment tree, splits the incoming
 * comma-separated SelectIDs, keeps only the values that parse as GUIDs, looks those up and lists
 * their names. Double-clicking a logic-equipment node in the tree appends it, double-clicking a
 * listed name removes it, and OK writes the chosen IDs back to SelectIDs as a comma-separated
 * string. The list box and selectidlist are kept in step index for index, so each shown name
 * matches the ID at the same position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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
    /// SelectLogicEquip.xaml 的交互逻辑
    /// </summary>
    public partial class SelectLogicEquip : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// 选中的逻辑设备ID
        /// </summary>
        public string SelectIDs { get; set; }
        /// <summary>
        /// IDs in the same order as the names in lstSelectNodes; removal depends on the two sharing
        /// indexes.
        /// </summary>
        List<string> selectidlist = new List<string>();

        public SelectLogicEquip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载系统树
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Common.InitMenuAndLogicEquipmentTree("Landedor", tvSelect, "1", true, false);

            selectidlist.Clear();

            #region 先把所有选中的ID显示在框框
            // A null value is treated as empty; splitting that gives one empty entry, which the
            // GUID check then drops.
            if (SelectIDs == null) SelectIDs = string.Empty;

            List<string> idcheck = new List<string>(SelectIDs.Split(','));
            for (int i = idcheck.Count - 1; i >= 0; i--)
            {
                string id = idcheck[i];
                Guid idtmp;
                if (!Guid.TryParse(id, out idtmp))
                    idcheck.RemoveAt(i);
            }
            // The kept IDs are quoted for the IN clause, so IDs a and b become 'a','b'; SelectIDs
            // holds this quoted form until OK replaces it.
            if (idcheck.Count > 0) SelectIDs = "'" + string.Join("','", idcheck) + "'";
            else SelectIDs = string.Empty;

            if (!string.IsNullOrWhiteSpace(SelectIDs))
            {
                LogicEquipment bll = new LogicEquipment();
                DataSet ds_logic = bll.GetList(string.Format("LogicEquipID in ({0})", SelectIDs));
                foreach (DataRow dr in ds_logic.Tables[0].Rows)
                {
                    lstSelectNodes.Items.Add(dr["LogicName"].ToString());
                    selectidlist.Add(dr["LogicEquipID"].ToString());
                }
            }
            #endregion

        }

        private void tvSelect_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem selectNode = tvSelect.SelectedItem as TreeViewItem;
            if (selectNode != null)
            {
                TreeNodeData treenode = selectNode.DataContext as TreeNodeData;
                // Nodes of any other type are ignored without a message.
                if (treenode.TreeNodeType != (int)TreeNodeType.LogicEquipType)  //判断只可选逻辑设备
                {
                    return;
                }
                string id = (treenode.Tag as DataRow)["LogicEquipID"].ToString();
                // The Contains check stops the same ID from being listed twice.
                if (!selectidlist.Contains(id))
                {
                    lstSelectNodes.Items.Add((treenode.Tag as DataRow)["LogicName"].ToString());
                    selectidlist.Add(id);
                }
            }
           
        }

        private void lstSelectNodes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lstSelectNodes.SelectedItem != null)
            {
                // The ID is removed first because removing the list item changes SelectedIndex.
                selectidlist.RemoveAt(lstSelectNodes.SelectedIndex);
                lstSelectNodes.Items.RemoveAt(lstSelectNodes.SelectedIndex);
            }
            
        }


        /// <summary>
        /// 确定按钮
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Unquoted comma-separated IDs, the same format the caller passes in.
            SelectIDs = string.Join(",", selectidlist);
            this.DialogResult = true;
        }

        //关闭
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
