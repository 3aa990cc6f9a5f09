/*
 * Lists reports in dgList, filtered by a name keyword, and opens ReportEdit dialogs with a config
 * file chosen by CompanyCode. The constructor maps report display names to .cfg files. Codes 2 and
 * 3 register two report types with their own file suffixes; any other code registers only the
 * power report. A dialog that closes with true, or a delete that succeeds, reloads the list with
 * the current keyword.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace LanveNo.AreaTool.Controls
{
    /// <summary>
    /// 报表列表
    /// </summary>
    public partial class ReportList : UserControl
    {
        DataTable ListTable;
        int CompanyCode = 1;
        /// <summary>
        /// Keys are the combo box texts; btnAdd_Click and btnEdit_Click index it directly, so a
        /// missing key throws KeyNotFoundException.
        /// </summary>
        Dictionary<string, string> filelist = new Dictionary<string, string>();
        public ReportList()
        {
            InitializeComponent();
            filelist.Clear();
            BLL.SysParamter bll = new BLL.SysParamter();
            // Falls back to 1 when the parameter yields no value, which selects the single-report
            // branch.
            CompanyCode = bll.GetParamterValue<int>("CompanyCode", 1);
            if (CompanyCode == 2)
            {
                cmbReportCode.Items.Add("电力运行报表");
                filelist.Add("电力运行报表", "电力运行报表xh.cfg");
                cmbReportCode.Items.Add("水泵运行报表");
                filelist.Add("水泵运行报表", "水泵运行报表xh.cfg");
            }
            else if (CompanyCode == 3)
            {
                cmbReportCode.Items.Add("电力运行报表");
                filelist.Add("电力运行报表", "电力运行报表ss.cfg");
                cmbReportCode.Items.Add("水泵运行报表");
                filelist.Add("水泵运行报表", "水泵运行报表ss.cfg");
            }
            else 
            {
                cmbReportCode.Items.Add("电力运行报表");
                filelist.Add("电力运行报表", "电力运行报表.cfg");
            }
            
            // Selecting the first entry makes cmbReportCode.Text a valid filelist key from the
            // start.
            cmbReportCode.SelectedIndex = 0;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshData(null);
        }
        /// <summary>
        /// 刷新列表数据
        /// </summary>
        private void RefreshData(string key)
        {
            BLL.Report bll = new BLL.Report();
            // " 1=1 " matches every row when the keyword is blank.
            string where=" 1=1 ";
            if (!string.IsNullOrWhiteSpace(key))
                where = string.Format( "ReportName like '%{0}%'", key.Replace("'", "''"));
            DataSet ds = bll.GetListEx(where);
            ListTable = ds.Tables[0];
            dgList.ItemsSource = ListTable.DefaultView;
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            Windows.ReportEdit win = new Windows.ReportEdit();
            win.Owner = Application.Current.MainWindow;
            string file = filelist[cmbReportCode.Text];
            win.ConfigFile = AppDomain.CurrentDomain.BaseDirectory + "reports\\" + file;
            if (win.ShowDialog() == true)
            {
                RefreshData(txtKey.Text);
            }
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Row buttons carry the report's Guid in Tag; the cast throws if it holds anything
            // else.
            Guid id = (Guid)(sender as Button).Tag;
            BLL.Report bll = new BLL.Report();
            Model.Report mod = bll.GetModel(id);
            if (mod != null)
            {
                Windows.ReportEdit win = new Windows.ReportEdit();
                win.Owner = Application.Current.MainWindow;
                // ReportEdit stores the tab header as ReportCode (WeekElectric, DayElectric,
                // PeriodReport, DayReport); its report type must be registered for this CompanyCode.
                string file = filelist[mod.ReportCode.Contains("Electric") ? "电力运行报表" : "水泵运行报表"];
                win.ConfigFile = AppDomain.CurrentDomain.BaseDirectory + "reports\\" + file;
                win.ReportModel = mod;
                if (win.ShowDialog() == true)
                {
                    RefreshData(txtKey.Text);
                }
            }

        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            Guid id = (Guid)(sender as Button).Tag;
            if (MessageBox.Show(Application.Current.MainWindow, "确定要删除吗？", "询问", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                BLL.Report bll = new BLL.Report();
                if (bll.Delete(id))
                    RefreshData(txtKey.Text);
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            RefreshData(txtKey.Text);
        }

        private void txtKey_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                RefreshData(txtKey.Text);
        }
    }
}
