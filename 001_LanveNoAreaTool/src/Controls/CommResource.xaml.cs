/*
 * Runs a three-level drill-down over communication resources, their equipment and each equipment's
 * signals, and exports the whole signal configuration as CSV. The view button on a resource row
 * stores its id in m_CommResourceId, which drives the equipment grid and clears any equipment
 * selection. The view button on an equipment row stores m_EquipmentId, which drives the signal
 * grid. Each Refresh method reloads its full table through the BLL classes and binds a filtered
 * copy when its search box has text. The UpdateXState methods enable or disable each pane and
 * build header names, resource first, because the signal header reuses the resource name.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using LanveNo.BLL;
using LanveNo.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using DevExpress.Xpf.Core;
using System.Windows.Forms;

namespace LanveNo.AreaTool.Controls
{
    /// <summary>
    /// CommResource.xaml 的交互逻辑
    /// </summary>
    public partial class CommResource : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set only by the resource row's view button and cleared when that resource is deleted;
        /// null means no resource is selected, so the equipment pane is emptied and disabled.
        /// </summary>
        private string m_CommResourceId;//选中的通讯资源
        /// <summary>
        /// Set by the equipment row's view button; reset to null whenever a resource is viewed or
        /// when this equipment or its resource is deleted.
        /// </summary>
        private string m_EquipmentId; //选中的设备

        /// <summary>
        /// These tables hold the last unfiltered result loaded from the BLL layer; the grids may be
        /// bound to a filtered copy instead.
        /// </summary>
        private System.Data.DataTable m_dtCommResource;
        private System.Data.DataTable m_dtEquipment;
        private System.Data.DataTable m_dtSignal;

        public CommResource()
        {
            InitializeComponent();

            m_CommResourceId = null;
            m_EquipmentId = null;
            m_dtCommResource = null;
            m_dtEquipment = null;
            m_dtSignal = null;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the resource list loads at start; the equipment and signal grids stay unbound
            // until something is viewed.
            RefreshCommResource();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {

        }

        private void tbCommResourceSearch_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                RefreshCommResource();
        }

        private void btnCommResourceSearch_Click(object sender, RoutedEventArgs e)
        {
            RefreshCommResource();
        }

        private void btnCommResourceAdd_Click(object sender, RoutedEventArgs e)
        {
            // The grid reloads only when the dialog returns true; cancelling leaves the current
            // list as it is.
            LanveNo.AreaTool.Windows.CommResourceAdd CommResourceAdd = new LanveNo.AreaTool.Windows.CommResourceAdd();
            CommResourceAdd.Owner = System.Windows.Application.Current.MainWindow;

            if (CommResourceAdd.ShowDialog() == true)
            {
                RefreshCommResource();
            }
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            // The whole configuration is fetched after confirmation but before a folder is chosen,
            // so cancelling the folder dialog still costs the query.
            if (DXMessageBox.Show("导出过程可能耗时较长，请耐心等待。确认导出？", "提示", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                LanveNo.BLL.Signal objSignal = new LanveNo.BLL.Signal();
                DataSet ds = objSignal.GetSignalConfig();
                // Only the first table of the returned set is written; a set with no tables shows
                // the no-configuration message instead.
                if (ds.Tables.Count > 0)
                {
                    System.Windows.Forms.FolderBrowserDialog fbd = new FolderBrowserDialog();
                    string filePath = "";
                    if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The name is the chosen folder plus a fixed prefix and today's date as
                        // yyyy_MM_dd, so a second export on the same day overwrites the first,
                        // because the writer opens with append set to false.
                        filePath = fbd.SelectedPath + @"\信号配置_" + DateTime.Now.ToString("yyyy_MM_dd");

                        try
                        {
                            // The using block closes the UTF-8 file before the completion message;
                            // any exception while writing is caught and its message shown.
                            using (StreamWriter sw = new StreamWriter(filePath + ".csv", false, Encoding.UTF8))
                            {
                                string strLine = "";
                                // Header row: column names joined by commas, with no trailing
                                // comma after the last one.
                                for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                                {
                                    strLine += ds.Tables[0].Columns[i].ColumnName;
                                    if (i < ds.Tables[0].Columns.Count - 1)
                                        strLine += ',';
                                }
                                sw.WriteLine(strLine);

                                for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                                {
                                    strLine = "";
                                    for (int j = 0; j < ds.Tables[0].Columns.Count; j++)
                                    {
                                        // A separator goes before every field except the first,
                                        // matching the header layout.
                                        if (j > 0)
                                            strLine += ',';
                                        string data = ds.Tables[0].Rows[k][j].ToString();

                                        // CSV quoting: inner quotes are doubled first, then the
                                        // field is wrapped in quotes if it holds a comma, quote or
                                        // line break. For example, say "hi", becomes "say ""hi"","
                                        // in the file, while abc stays unquoted.
                                        data = data.Replace("\"", "\"\"");
                                        if (data.Contains(',') || data.Contains('"')
                                            || data.Contains('\r') || data.Contains('\n'))
                                        {
                                            data = string.Format("\"{0}\"", data);
                                        }
                                        strLine += data;
                                    }
                                    sw.WriteLine(strLine);
                                }
                            }
                            DXMessageBox.Show("导出完毕！", "提示");
                        }
                        catch (Exception ex)
                        {
                            DXMessageBox.Show("导出失败：" + ex.Message, "提示");
                        }
                    }

                }
                else
                {
                    DXMessageBox.Show("暂无信号配置");
                }
            }
        }

        private void btnCommResourceEdit_Click(object sender, RoutedEventArgs e)
        {
            // Row buttons carry their record id in Tag, which is cast to string.
            System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
            string commResourceId = (string)btn.Tag;

            LanveNo.AreaTool.Windows.CommResourceEdit CommResourceEdit = new LanveNo.AreaTool.Windows.CommResourceEdit(commResourceId);
            CommResourceEdit.Owner = System.Windows.Application.Current.MainWindow;

            if (CommResourceEdit.ShowDialog() == true)
            {
                RefreshCommResource();

                // If the edited resource is the one being viewed, the equipment header name and
                // the signal header built from it are redrawn.
                if (m_CommResourceId == commResourceId)
                {
                    UpdateEquipmentState();
                    UpdateSignalState();
                }
            }
        }

        private void btnCommResourceDelete_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
            string commResourceId = (string)btn.Tag;
            //通讯资源下是否存在设备或信号
            LanveNo.BLL.Equipment objEquipment = new LanveNo.BLL.Equipment();
            // Both counts are read before asking, so the prompt tells the user how many equipment
            // and signal rows belong to this resource.
            int equipmentCount = objEquipment.GetCountByCommResource(commResourceId);

            LanveNo.BLL.Signal objSignal = new LanveNo.BLL.Signal();
            int signalCount = objSignal.GetCountByCommResource(commResourceId);

            string msg = string.Format("该通讯资源下有{0}条设备，{1}条信号。确定删除？", equipmentCount, signalCount);
            if (System.Windows.MessageBox.Show(msg, "提示", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
            {
                LanveNo.BLL.CommResource objCommResource = new LanveNo.BLL.CommResource();
                objCommResource.Delete(commResourceId);
                RefreshCommResource();

                // Deleting the viewed resource clears both selections; the refresh calls then
                // unbind the equipment and signal grids and the state calls disable their
                // controls.
                if (m_CommResourceId == commResourceId)
                {
                    m_CommResourceId = null;
                    m_EquipmentId = null;
                    RefreshEquipment();
                    UpdateEquipmentState();
                    RefreshSignal();
                    UpdateSignalState();
                }
            }
        }

        private void btnCommResourceView_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
            m_CommResourceId = (string)btn.Tag;

            // UpdateEquipmentState runs first so tbIOServerName holds the new resource name before
            // any signal header is built from it.
            UpdateEquipmentState();
            RefreshEquipment();

            // Viewing a resource always drops the equipment selection, so the signal pane is
            // emptied and disabled instead of showing signals of equipment from another resource.
            m_EquipmentId = null;
            UpdateSignalState();
            RefreshSignal();
        }

        private void RefreshCommResource()
        {
            LanveNo.BLL.CommResource objCommResource = new LanveNo.BLL.CommResource();
            // The full list is reloaded on every call and any filter is applied locally.
            m_dtCommResource = objCommResource.GetAllList().Tables[0];

            // Empty search text binds the full table; otherwise rows whose Name contains the text
            // are selected, so the grid shows only matches while m_dtCommResource stays complete.
            if (string.IsNullOrEmpty(tbCommResourceSearch.Text))
                dgCommResource.ItemsSource = m_dtCommResource.DefaultView;
            else
            {
                //检索通讯资源名称  
                DataRow[] drs = m_dtCommResource.Select(string.Format("Name like '%{0}%'", EscapeLikeValue(tbCommResourceSearch.Text)));
                // Clone copies the columns but no rows; ImportRow then adds each match to the copy
                // that the grid binds to.
                DataTable dtTemp = m_dtCommResource.Clone();

                foreach (DataRow dr in drs)
                {
                    dtTemp.ImportRow(dr);
                }
                dgCommResource.ItemsSource = dtTemp.DefaultView;
            }
        }

        private void tbEquipmentSearch_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                RefreshEquipment();
        }

        private void btnEquimentSearch_Click(object sender, RoutedEventArgs e)
        {
            RefreshEquipment();
        }

        private void btnEquipmentAdd_Click(object sender, RoutedEventArgs e)
        {
            // The add button is enabled only while a resource is selected, so the new equipment is
            // created under m_CommResourceId.
            LanveNo.AreaTool.Windows.EquipmentAdd EquipmentAdd = new LanveNo.AreaTool.Windows.EquipmentAdd(m_CommResourceId);
            EquipmentAdd.Owner = System.Windows.Application.Current.MainWindow;

            if (EquipmentAdd.ShowDialog() == true)
            {
                RefreshEquipment();
            }
        }

        private void btnEquipmentEdit_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
            string equipmentId = (string)btn.Tag;

            LanveNo.AreaTool.Windows.EquipmentEdit EquipmentEdit = new LanveNo.AreaTool.Windows.EquipmentEdit(equipmentId);
            EquipmentEdit.Owner = System.Windows.Application.Current.MainWindow;

            if (EquipmentEdit.ShowDialog() == true)
            {
                RefreshEquipment();

                // Editing the viewed equipment rebuilds the signal header so a renamed equipment
                // shows after the resource name.
                if (m_EquipmentId == equipmentId)
                    UpdateSignalState();
            }
        }

        private void btnEquipmentDelete_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
            string equipmentId = (string)btn.Tag;
            //设备下是否存在信号
            LanveNo.BLL.Signal objSignal = new LanveNo.BLL.Signal();
            // The number of signals under this equipment is shown in the prompt before deletion.
            int signalCount = objSignal.GetCountByEquipment(equipmentId);

            string msg = string.Format("该设备下有{0}条信号。确定删除？", signalCount);
            if (System.Windows.MessageBox.Show(msg, "提示", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
            {
                LanveNo.BLL.Equipment objEquipment = new LanveNo.BLL.Equipment();
                objEquipment.Delete(equipmentId);
                RefreshEquipment();

                // Deleting the viewed equipment clears the selection, which unbinds the signal
                // grid and disables its controls.
                if (m_EquipmentId == equipmentId)
                {
                    m_EquipmentId = null;
                    RefreshSignal();
                    UpdateSignalState();
                }
            }
        }

        private void btnEquipmentView_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
            m_EquipmentId = (string)btn.Tag;

            UpdateSignalState();
            RefreshSignal();
        }


        /// <summary>
        /// 刷新设备数据
        /// </summary>
        private void RefreshEquipment()
        {
            // Null means no resource is selected, so both the stored table and the grid binding
            // are cleared.
            if (m_CommResourceId == null)
            {
                m_dtEquipment = null;
                dgEquipment.ItemsSource = null;
            }
            else
            {
                LanveNo.BLL.Equipment objEquipment = new LanveNo.BLL.Equipment();
                m_dtEquipment = objEquipment.GetListByCommResource(m_CommResourceId).Tables[0];
                // Same local name filtering as RefreshCommResource, applied to the equipment of
                // the viewed resource.
                if (string.IsNullOrEmpty(tbEquipmentSearch.Text))
                    dgEquipment.ItemsSource = m_dtEquipment.DefaultView;
                else
                {
                    //检索设备名称  
                    DataRow[] drs = m_dtEquipment.Select(string.Format("Name like '%{0}%'", EscapeLikeValue(tbEquipmentSearch.Text)));
                    DataTable dtTemp = m_dtEquipment.Clone();
                    foreach (DataRow dr in drs)
                    {
                        dtTemp.ImportRow(dr);
                    }

                    dgEquipment.ItemsSource = dtTemp.DefaultView;
                }
            }
        }

        /// <summary>
        /// 更新设备窗体状态
        /// </summary>
        private void UpdateEquipmentState()
        {
            // With no resource selected the equipment search text is wiped and searching and
            // adding are disabled.
            if (m_CommResourceId == null)
            {
                tbEquipmentSearch.Text = string.Empty;
                tbEquipmentSearch.IsEnabled = false;
                btnEquimentSearch.IsEnabled = false;
                btnEquipmentAdd.IsEnabled = false;

                tbIOServerName.Text = string.Empty;
            }
            else
            {
                tbEquipmentSearch.IsEnabled = true;
                btnEquimentSearch.IsEnabled = true;
                btnEquipmentAdd.IsEnabled = true;

                LanveNo.BLL.CommResource objCommResource = new LanveNo.BLL.CommResource();
                // The resource name is read again through the BLL layer, not taken from the grid
                // row, and becomes the first part of the signal header.
                LanveNo.Model.CommResource modelCommResource = objCommResource.GetModel(m_CommResourceId);
                tbIOServerName.Text = modelCommResource.Name;
            }
        }

        private void tbSignalSearch_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                RefreshSignal();
        }

        private void btnSignalSearch_Click(object sender, RoutedEventArgs e)
        {
            RefreshSignal();
        }

        private void btnSignalAdd_Click(object sender, RoutedEventArgs e)
        {
            //判断信号数量
            if (Tag != null)
            {
                string tagStr = Tag.ToString();
                string[] array = tagStr.Split(new char[]{ ','});
                if (array.Length >= 3)
                {
                    if (array[1] != "0")
                    {
                        LanveNo.BLL.SyncData sync = new LanveNo.BLL.SyncData();
                        // Counts every row in the Signal table, across all equipment, and blocks
                        // adding once that count reaches the limit. For example, with Tag
                        // "a,100,b" and 100 signals stored, 100 < 100 is false, so the warning
                        // shows and the dialog never opens.
                        DataSet ds = sync.GetTableData(new LanveNo.Model.SelectTableData() { SelectFields = " count(1) ", TableName = "Signal" });
                        int count = int.Parse(ds.Tables[0].Rows[0][0].ToString());
                        if (!(count < int.Parse(array[1])))
                        {
                            System.Windows.MessageBox.Show(string.Format("当前权限最多只能添加{0}个信号！", array[1]));
                            return;
                        }
                    }
                }
            }
            // The new signal is created for the equipment being viewed; the add button is enabled
            // only while one is selected.
            LanveNo.AreaTool.Windows.SignalAdd SignalAdd = new LanveNo.AreaTool.Windows.SignalAdd(m_EquipmentId);
            SignalAdd.Owner = System.Windows.Application.Current.MainWindow;

            if (SignalAdd.ShowDialog() == true)
            {
                RefreshSignal();
            }
        }

        private void btnSignalEdit_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
            // Signals are identified by their Id (the row button's Tag) together with the viewed
            // device id.
            string signalId = (string)btn.Tag;

            LanveNo.AreaTool.Windows.SignalEdit SignalEdit = new LanveNo.AreaTool.Windows.SignalEdit(m_EquipmentId, signalId);
            SignalEdit.Owner = System.Windows.Application.Current.MainWindow;

            if (SignalEdit.ShowDialog() == true)
            {
                RefreshSignal();
            }
        }

        private void btnSignalDelete_Click(object sender, RoutedEventArgs e)
        {
            // Confirmation is asked before the row id is read; cancelling does nothing.
            if (System.Windows.MessageBox.Show("确定删除", "提示", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
            {
                System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
                string signalId = (string)btn.Tag;

                LanveNo.BLL.Signal objSignal = new LanveNo.BLL.Signal();

                // Deletion uses both the signal id and the viewed equipment id, the same pair the
                // edit dialog receives.
                objSignal.Delete(signalId, m_EquipmentId);

                RefreshSignal();
            }
        }

        /// <summary>
        /// 刷新信号数据
        /// </summary>
        private void RefreshSignal()
        {
            // Unlike RefreshEquipment, an empty string counts like null here: both mean no
            // equipment is selected.
            if (string.IsNullOrEmpty(m_EquipmentId))
            {
                m_dtSignal = null;
                dgSignal.ItemsSource = null;
            }
            else
            {
                LanveNo.BLL.Signal objSignal = new LanveNo.BLL.Signal();
                m_dtSignal = objSignal.GetListByEquipment(m_EquipmentId).Tables[0];
                if (string.IsNullOrEmpty(tbSignalSearch.Text))
                    dgSignal.ItemsSource = m_dtSignal.DefaultView;
                else
                {
                    //检索信号名称  
                    DataRow[] drs = m_dtSignal.Select(string.Format("Name like '%{0}%'", EscapeLikeValue(tbSignalSearch.Text)));
                    DataTable dtTemp = m_dtSignal.Clone();
                    foreach (DataRow dr in drs)
                    {
                        dtTemp.ImportRow(dr);
                    }

                    dgSignal.ItemsSource = dtTemp.DefaultView;
                }
            }
        }

        /// <summary>
        /// 更新信号窗体状态
        /// </summary>
        private void UpdateSignalState()
        {
            // Same null-or-empty test as RefreshSignal, keeping the grid and the controls in step.
            if (string.IsNullOrEmpty(m_EquipmentId))
            {
                tbSignalSearch.IsEnabled = false;
                btnSignalSearch.IsEnabled = false;
                btnSignalAdd.IsEnabled = false;

                tbEquipmentName.Text = string.Empty;
            }
            else
            {
                // The signal search text is cleared whenever an equipment is selected, so the
                // RefreshSignal that follows in the view handler shows every signal; with nothing
                // selected the old text stays but the box is disabled.
                tbSignalSearch.Text = string.Empty;
                tbSignalSearch.IsEnabled = true;
                btnSignalSearch.IsEnabled = true;
                btnSignalAdd.IsEnabled = true;

                LanveNo.BLL.Equipment objEquipment = new LanveNo.BLL.Equipment();
                LanveNo.Model.Equipment modelEquipment = objEquipment.GetModel(m_EquipmentId);
                // The header reads resource name > equipment name, taking the first part from
                // tbIOServerName, which UpdateEquipmentState must already have set.
                tbEquipmentName.Text = tbIOServerName.Text + " > " + modelEquipment.Name;
            }
        }

        /// <summary>
        /// 转义 LIKE 过滤条件中的特殊字符
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            // Builds a value for a quoted DataTable.Select LIKE pattern: the wildcards * and % and
            // both brackets are wrapped in brackets so they match literally, and a single quote is
            // doubled so it cannot end the string. For example, 5%'s becomes 5[%]''s, and callers
            // then add % on both sides for a substring match.
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
