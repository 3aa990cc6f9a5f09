/*
 * Builds or edits a report layout for a chosen project and logic equipment. It reads SQL text from
 * ConfigFile and runs it through Report.GetReqortData with a Hashtable of named values. The
 * result's first table becomes the data of an XtraReport that opens in the DevExpress designer.
 * The layout comes from the .repx file beside ConfigFile, or from the compressed bytes stored in
 * ReportModel. When the designer closes and the layout was saved under a name other than that
 * default .repx, the file is compressed back into ReportModel and added or updated through the
 * Report BLL. CompanyCode, read once in the constructor, decides how many hour checkboxes must be
 * ticked and which values are sent. Callers must set ConfigFile, and ReportModel when editing,
 * before the window loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using LanveNo.BLL;
using LanveNo.Common;
using LanveNo.Model;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Editors;
using Report = LanveNo.BLL.Report;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// ReportEdit.xaml 的交互逻辑
    /// </summary>
    public partial class ReportEdit : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// Path of a text file whose whole content is the report SQL. Changing its extension to
        /// .repx gives the default layout path. Window_Loaded matches its name without extension
        /// against the tab Tags.
        /// </summary>
        public string ConfigFile;
        /// <summary>
        /// Null means create mode. When set, the window edits this report, and the save steps fill
        /// it in and pass it to Add or Update.
        /// </summary>
        public LanveNo.Model.Report ReportModel;
        public DataTable TempTable;

        /// <summary>
        /// Read once from the system parameter "CompanyCode", defaulting to 1. It is compared
        /// against Company enum values throughout the window.
        /// </summary>
        private int CompanyCode;

        public ReportEdit()
        {
            InitializeComponent();
            // Both weekly tabs start on today's date.
            dpkTime.DisplayDate = DateTime.Now;
            dpkTime.SelectedDate = DateTime.Now;

            dpkTime_2.DisplayDate = DateTime.Now;
            dpkTime_2.SelectedDate = DateTime.Now;

            this.dtStarTime.EditValue = DateTime.Now.AddMonths(-1);
            this.dtEndTime.EditValue = DateTime.Now;

            this.dtStarTime_4.EditValue = DateTime.Now.AddDays(-1);
            this.dtEndTime_4.EditValue = DateTime.Now;

            BLL.SysParamter sys = new BLL.SysParamter();
            CompanyCode = sys.GetParamterValue<int>("CompanyCode", 1);
            // VellaTo also shows tabItem2 and gets a start hour of 10. All other codes get 9.
            // Create reads txtMiddle later for VellaTo.
            if (CompanyCode == (int)Company.VellaTo)
            {
                tabItem2.Visibility = Visibility.Visible;
                txtStart.Text = "10";
                txtMiddle.Text = "15";
                txtEnd.Text = "20";
                txtStart1.Text = "10";
                txtMiddle1.Text = "15";
                txtEnd1.Text = "20";
            }
            else
            {
                txtStart.Text = "9";
                txtMiddle.Text = "15";
                txtEnd.Text = "20";
                txtStart1.Text = "9";
                txtMiddle1.Text = "15";
                txtEnd1.Text = "20";
            }
        }

        /// <summary>
        /// Gathers the ticked hour checkboxes into a comma string that keeps its trailing comma,
        /// for example "8,14,20,". It checks the count against the company rule, then sends the
        /// selected tab to CreateElectric (tabs 0 and 1) or Create (tabs 2 and 3).
        /// </summary>
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            int Times1 = 0;
            int Times2 = 0;
            int Times3 = 0;
            string strRetVal = "";

            foreach (UIElement ui in wp_Times.Children)
            {
                // The cast requires every child of wp_Times to be a CheckEdit. Any other element
                // throws InvalidCastException.
                CheckEdit ceitem = (CheckEdit)ui;
                if (ceitem.IsChecked == true)
                {
                    strRetVal += ceitem.Content + ",";
                }
            }
            if (strRetVal == string.Empty)
            {
                MessageBox.Show(this, "时间点不能为空！");
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            else
            {
                // Because of the trailing comma, Split returns one empty element past the hours.
                // "8,14,20," gives 4 parts, so Length - 1 is the number of ticked hours (3).
                string[] temp = strRetVal.Split(',');
                // Companies other than VellaTo and GarbeDor skip the count check and leave all
                // three hours at 0.
                if (CompanyCode == (int)Company.VellaTo)
                {
                    if (strRetVal.Split(',').Length - 1 != 3)
                    {
                        MessageBox.Show(this, "需要填写3个时间点");
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                        return;
                    }
                    // int.Parse needs every checkbox Content to be numeric text, otherwise it
                    // throws FormatException.
                    Times1 = int.Parse(temp[0]);
                    Times2 = int.Parse(temp[1]);
                    Times3 = int.Parse(temp[2]);
                }
                else if (CompanyCode == (int)Company.GarbeDor)
                {
                    if (strRetVal.Split(',').Length - 1 != 2)
                    {
                        MessageBox.Show(this, "需要填写2个时间点");
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                        return;
                    }
                    // GarbeDor's two hours become the start and end hours, and the middle hour is
                    // sent as 0.
                    Times1 = int.Parse(temp[0]);
                    Times2 = 0;
                    Times3 = int.Parse(temp[1]);
                }
                // Only tabs 0 and 1 use the hours. Tabs 2 and 3 send date ranges, but they still
                // need at least one hour ticked to get past the check above.
                if (tabControl1.SelectedIndex == 0)
                    CreateElectric(txtEquipmentId, txtMenuID, dpkTime.SelectedDate.Value, Times1, Times2, Times3);
                else if (tabControl1.SelectedIndex == 1)
                {
                    CreateElectric(txtEquipmentId_2, txtMenuID_2, dpkTime_2.SelectedDate.Value, Times1, Times2, Times3);

                }
                else if (tabControl1.SelectedIndex == 2)
                    Create(txtEquipmentId_3, txtMenuID_3, (DateTime)dtStarTime.EditValue, (DateTime)dtEndTime.EditValue);
                else if (tabControl1.SelectedIndex == 3)
                    Create(txtEquipmentId_4, txtMenuID_4, (DateTime)dtStarTime_4.EditValue, (DateTime)dtEndTime_4.EditValue);
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        /// <summary>
        /// Linear search by exact, case-sensitive name. It guards the name indexer below, so values
        /// are set only on parameters the layout defines.
        /// </summary>
        bool CheckParameterExists(DevExpress.XtraReports.Parameters.ParameterCollection cl, string name)
        {
            foreach (DevExpress.XtraReports.Parameters.Parameter par in cl)
            {
                if (par.Name == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Weekly report builder for tabs 0 and 1. With no project text or no equipment picked, it
        /// only shows a message and returns. Otherwise it queries, opens the designer, and saves
        /// the layout if it was stored under a new name.
        /// </summary>
        private void CreateElectric(DevExpress.Xpf.Editors.ComboBoxEdit equipment,DevExpress.Xpf.Editors.ComboBoxEdit menu , DateTime startdate, int Start, int Middle, int end)
        {
            if (string.IsNullOrEmpty(menu.Text))
            {
                MessageBox.Show("请选择项目！");
            }
            else if (equipment.EditValue == null)
            {
                MessageBox.Show("请选择设备！");
            }
            else
            {
                // The whole file is used as the SQL text, unchanged.
                FileInfo configFile = new FileInfo(ConfigFile);
                string reportSql = string.Empty;
                using (StreamReader sr = configFile.OpenText())
                {
                    reportSql = sr.ReadToEnd();
                }

                Guid equipmentID = (Guid)equipment.EditValue;
                BLL.LogicEquipment bll = new BLL.LogicEquipment();

                DateTime dtStart = startdate;
                // Turns the picked day into a Monday-to-Sunday week. Sunday (0) is first moved
                // back to Saturday with DayOfWeek set to 6. For a Wednesday (3): startdate1 = day
                // - 2 (Monday), and the end = day + 4 (Sunday). For a Sunday: Saturday - 5 gives
                // Monday, and Saturday + 1 gives the same Sunday.
                int DayOfWeek = (int)dtStart.DayOfWeek;
                if (DayOfWeek == 0)
                {
                    dtStart = dtStart.AddDays(-1);
                    DayOfWeek = 6;
                }
                DateTime startdate1 = dtStart.AddDays(-DayOfWeek + 1);

                DateTime Enddate = dtStart.AddDays(7 - DayOfWeek);
                // These additions are made on top of dtStart's own time of day. So the end lands
                // at Sunday 23:59:59 only when the picked value sits at midnight.
                Enddate = Enddate.AddHours(23);
                Enddate = Enddate.AddMinutes(59);
                DateTime endtime = Enddate.AddSeconds(59);

                Report reportBll = new Report();

                Hashtable reportHash = new Hashtable();
                // Every electric query gets the logic equipment id as a string.
                reportHash.Add("LogicEquipID", equipmentID.ToString());

                // SelveTia runs a single-day query. It sends the ticked hours without a trailing
                // comma, the picked value as start, and the same day at 23:59:59 as end.
                if (CompanyCode == (int)Company.SelveTia)
                {
                    string times = "";
                    foreach (UIElement ui in wp_Times.Children)
                    {
                        CheckEdit ceitem = (CheckEdit)ui;
                        if (ceitem.IsChecked == true)
                        {
                            times += ceitem.Content+",";
                        }
                    }
                    if (times != string.Empty)
                    {
                        times = times.Substring(0, times.Length - 1);
                    }
                    reportHash.Add("times", times);
                    reportHash.Add("startdate", startdate);
                    // Formatting the date with a fixed 23:59:59 and parsing it back keeps the day
                    // and replaces the time. The parse uses the current culture.
                    reportHash.Add("enddate", DateTime.Parse(startdate.ToString("yyyy-MM-dd 23:59:59")));
                }
                else
                {
                    // VellaTo passes the picked date itself. All other companies pass the Monday
                    // of that week, while the end is always the Sunday at 23:59:59.
                    if (CompanyCode == (int)Company.VellaTo)
                        reportHash.Add("startdate", startdate);
                    else
                        reportHash.Add("startdate", startdate1);
                    reportHash.Add("enddate", endtime);
                    // The hours go in as ints, not as DateTimes.
                    reportHash.Add("starttime", Start);
                    if (CompanyCode == (int)Company.VellaTo)
                        reportHash.Add("middleTime", Middle);
                    reportHash.Add("endtime", end);
                }
                // The SQL text and the Hashtable go to the BLL together, and only the first table
                // of the result is used.
                DataSet ds = reportBll.GetReqortData(reportSql, reportHash);
                XtraReport newReport = new XtraReport();
                string reportExt = string.Empty;
                string reportPath = Path.ChangeExtension(ConfigFile, ".repx");
                // In create mode, the default .repx is loaded when it exists, otherwise the blank
                // XtraReport is kept. In edit mode, the stored bytes are decompressed, written to
                // the application folder under ReportName, and loaded from that copy.
                if (ReportModel == null && File.Exists(reportPath))
                {
                    newReport = XtraReport.FromFile(reportPath, true);
                }
                else if (ReportModel != null)
                {
                    var tempReportBytes = CompressionHelper.DeCompressBytes(ReportModel.ReportFile, "<report-file-password>");
                    reportExt = AppDomain.CurrentDomain.BaseDirectory + ReportModel.ReportName;
                    if (File.Exists(reportExt))
                        File.Delete(reportExt);
                    using (var fs = new FileStream(reportExt, FileMode.OpenOrCreate))
                    {
                        fs.Write(tempReportBytes, 0, tempReportBytes.Length);
                    }
                    newReport = XtraReport.FromFile(reportExt, true);
                }

                // Throws if the query returned no table.
                newReport.DataSource = ds.Tables[0];

                DevExpress.XtraReports.UserDesigner.XRDesignForm designForm = new DevExpress.XtraReports.UserDesigner.XRDesignForm();
                designForm.OpenReport(newReport);
                designForm.ActiveDesignPanel.CommandStatusChanged += new DevExpress.XtraReports.Design.Commands.MenuCommandEventHandler(ActiveDesignPanel_CommandStatusChanged);

                try
                {
                    // StartDate always gets the computed Monday, even for VellaTo and SelveTia,
                    // while SearchDate gets the date as picked. Any failure while setting these
                    // values is swallowed by the empty catch.
                    if (CheckParameterExists(newReport.Parameters, "department"))
                        newReport.Parameters["department"].Value = menu.Text;
                    if (CheckParameterExists(newReport.Parameters, "StartDate"))
                        newReport.Parameters["StartDate"].Value = startdate1;
                    if (CheckParameterExists(newReport.Parameters, "EndDate"))
                        newReport.Parameters["EndDate"].Value = endtime;
                    if (CheckParameterExists(newReport.Parameters, "SearchDate"))
                        newReport.Parameters["SearchDate"].Value = startdate;
                }
                catch { }
                // With no default .repx on disk, the designer is pointed at that path, so saving
                // there creates the default. In edit mode, it is pointed at the temporary copy.
                if (!File.Exists(reportPath))
                {
                    designForm.DesignMdiController.ActiveDesignPanel.FileName = reportPath;
                }
                else if (ReportModel != null)
                {
                    designForm.DesignMdiController.ActiveDesignPanel.FileName = reportExt;
                }
                // Modal call. Everything below runs only after the designer closes.
                designForm.ShowDialog();
                string newRepx = string.Empty;
                // An empty FileName means the layout was never saved. DialogResult is set to false
                // and the method returns without storing anything.
                if (designForm.DesignMdiController.ActiveDesignPanel != null)
                {
                    newRepx = designForm.DesignMdiController.ActiveDesignPanel.FileName;
                    if (newRepx == string.Empty)
                    {
                        DialogResult = false;
                        return;
                    }
                }

                // Replace changes every "~" in the path, not only the leading one.
                if (newRepx.StartsWith("~"))
                    newRepx = newRepx.Replace("~", AppDomain.CurrentDomain.BaseDirectory);
                designForm.Dispose();
                newReport.Dispose();

                // Saving to the default .repx only reports "创建默认成功" and stores nothing. For
                // example, a layout saved as another .repx name is compressed into ReportModel and
                // written to the database.
                if (newRepx != string.Empty && newRepx != reportPath)
                {
                    StringBuilder sb = new StringBuilder();
                    // Paramters receives the Hashtable keys joined by commas. Hashtable
                    // enumeration order is not insertion order, so the names can appear in any
                    // order.
                    foreach (DictionaryEntry de in reportHash)
                    {
                        sb.Append(de.Key.ToString() + ",");
                    }
                    if (sb.Length > 0)
                        sb.Remove(sb.Length - 1, 1);
                    if (ReportModel == null)
                    {
                        ReportModel = new Model.Report();
                    }
                    byte[] tempReportBytes = null;
                    // Reads the saved layout from disk and stores it compressed in the model.
                    using (FileStream fs = new FileStream(newRepx, FileMode.Open))
                    {
                        tempReportBytes = CompressionHelper.CompressStreamToBytes(fs, "<report-file-password>");
                    }
                    ReportModel.ReportFile = tempReportBytes;
                    ReportModel.Paramters = sb.ToString();
                    // The tab header is the report code; ReportList finds the config file by it
                    // (codes with "Electric" are 电力运行报表, the others 水泵运行报表).
                    ReportModel.ReportCode = (tabControl1.SelectedItem as System.Windows.Controls.TabItem).Header.ToString();
                    ReportModel.ReportName = Path.GetFileName(newRepx);
                    ReportModel.MenuID = (Guid)menu.EditValue;
                    ReportModel.LogicEquipID = equipmentID;
                    // Times keeps the trailing comma, for example "8,14,20,". Window_Loaded splits
                    // it again, and the empty last part matches no checkbox.
                    string TimesTemp = "";
                    foreach (UIElement ui in wp_Times.Children)
                    {
                        CheckEdit ceitem = (CheckEdit)ui;
                        if (ceitem.IsChecked == true)
                        {
                            TimesTemp += ceitem.Content + ",";
                        }
                    }
                    ReportModel.Times = TimesTemp;
                    ReportModel.SQL = reportSql;

                    // An empty ReportID marks a report not yet stored, so it is added. Otherwise
                    // the existing one is updated.
                    if (ReportModel.ReportID != Guid.Empty)
                    {
                        reportBll.Update(ReportModel);
                        MessageBox.Show(this, "修改成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        reportBll.Add(ReportModel);
                        MessageBox.Show(this, "创建成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    // Setting DialogResult closes the window and returns true to the caller.
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "创建默认成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    DialogResult = true;
                }
            }
        }
        void ActiveDesignPanel_CommandStatusChanged(object sender, DevExpress.XtraReports.Design.Commands.MenuCommandEventArgs e)
        {
            
        }

        /// <summary>
        /// Date-range report builder for tabs 2 and 3. It expands the logic equipment into its
        /// physical equipment ids and sends them with the start and end DateTimes. Loading,
        /// designer and save steps follow CreateElectric, but it sets no report parameters and
        /// leaves ReportModel.Times unchanged.
        /// </summary>
        private void Create(DevExpress.Xpf.Editors.ComboBoxEdit equipment, DevExpress.Xpf.Editors.ComboBoxEdit menu, DateTime startdate1, DateTime endtime)
        {
            if (string.IsNullOrEmpty(menu.Text))
            {
                MessageBox.Show("请选择项目！");
            }
            else if (equipment.EditValue == null)
            {
                MessageBox.Show("请选择设备！");
            }
            else
            {
                FileInfo configFile = new FileInfo(ConfigFile);
                string reportSql = string.Empty;
                using (StreamReader sr = configFile.OpenText())
                {
                    reportSql = sr.ReadToEnd();
                }

                Guid equipmentID = (Guid)equipment.EditValue;
                //查询逻辑设备中所有设备
                BLL.LogicEquipment bll = new BLL.LogicEquipment();
                // The equipment GUID is passed as an upper-case string.
                DataSet equipmentds = bll.GetDetailData(equipmentID.ToString().ToUpper());
                List<string> retvalue = new List<string>();
                // Removes duplicate EquipmentId values and keeps first-seen order. Rows A, B, A
                // give "A,B".
                foreach (DataRow dr in equipmentds.Tables[0].Rows)
                {
                    var itemValue = dr["EquipmentId"].ToString();
                    if (!retvalue.Contains(itemValue))
                        retvalue.Add(itemValue);
                }
                string quipmentIDs = string.Join(",", retvalue);

                Report reportBll = new Report();

                Hashtable reportHash = new Hashtable();
                reportHash.Add("EquipmentIds", quipmentIDs);
                // Here "starttime" and "endtime" carry DateTime values, while CreateElectric sends
                // ints under the same keys. The SQL file must expect whichever type its tab sends.
                reportHash.Add("starttime", startdate1);
                // Only VellaTo sends a middle hour, read from txtMiddle. int.Parse throws if that
                // box holds non-numeric text.
                if (CompanyCode == (int)Company.VellaTo && txtMiddle.Text != "")
                    reportHash.Add("middleTime", int.Parse(txtMiddle.Text));
                reportHash.Add("endtime", endtime);
                DataSet ds = reportBll.GetReqortData(reportSql, reportHash);
                XtraReport newReport = new XtraReport();
                string reportExt = string.Empty;
                string reportPath = Path.ChangeExtension(ConfigFile, ".repx");
                // Chooses the layout source by the same rules as CreateElectric, including
                // delete-before-write of the temporary copy.
                if (ReportModel == null && File.Exists(reportPath))
                {
                    newReport = XtraReport.FromFile(reportPath, true);
                }
                else if (ReportModel != null)
                {
                    var tempReportBytes = CompressionHelper.DeCompressBytes(ReportModel.ReportFile, "<report-file-password>");
                    reportExt = AppDomain.CurrentDomain.BaseDirectory + ReportModel.ReportName;
                    if (File.Exists(reportExt))
                        File.Delete(reportExt);
                    using (var fs = new FileStream(reportExt, FileMode.OpenOrCreate))
                    {
                        fs.Write(tempReportBytes, 0, tempReportBytes.Length);
                    }
                    newReport = XtraReport.FromFile(reportExt, true);
                }

                newReport.DataSource = ds.Tables[0];

                DevExpress.XtraReports.UserDesigner.XRDesignForm designForm = new DevExpress.XtraReports.UserDesigner.XRDesignForm();
                designForm.OpenReport(newReport);
                // Gives the designer the same file-name targets as CreateElectric, so the save
                // result below is judged the same way.
                if (!File.Exists(reportPath))
                {
                    designForm.DesignMdiController.ActiveDesignPanel.FileName = reportPath;
                }
                else if (ReportModel != null)
                {
                    designForm.DesignMdiController.ActiveDesignPanel.FileName = reportExt;
                }
                designForm.ShowDialog();
                // As in CreateElectric, the file name is read only if the active design panel
                // still exists after the designer closes.
                string newRepx = string.Empty;
                if (designForm.DesignMdiController.ActiveDesignPanel != null)
                {
                    newRepx = designForm.DesignMdiController.ActiveDesignPanel.FileName;
                    if (newRepx == string.Empty)
                    {
                        DialogResult = false;
                        return;
                    }
                }

                if (newRepx.StartsWith("~"))
                    newRepx = newRepx.Replace("~", AppDomain.CurrentDomain.BaseDirectory);
                designForm.Dispose();
                newReport.Dispose();

                // Only a layout saved under a non-default name is stored in the database.
                if (newRepx != string.Empty && newRepx != reportPath)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (DictionaryEntry de in reportHash)
                    {
                        sb.Append(de.Key.ToString() + ",");
                    }
                    if (sb.Length > 0)
                        sb.Remove(sb.Length - 1, 1);
                    if (ReportModel == null)
                    {
                        ReportModel = new Model.Report();
                    }
                    byte[] tempReportBytes = null;
                    using (FileStream fs = new FileStream(newRepx, FileMode.Open))
                    {
                        tempReportBytes = CompressionHelper.CompressStreamToBytes(fs, "<report-file-password>");
                    }
                    ReportModel.ReportFile = tempReportBytes;
                    // As in CreateElectric, this holds the Hashtable keys in Hashtable enumeration
                    // order.
                    ReportModel.Paramters = sb.ToString();
                    ReportModel.ReportCode = (tabControl1.SelectedItem as System.Windows.Controls.TabItem).Header.ToString();
                    ReportModel.ReportName = Path.GetFileName(newRepx);
                    ReportModel.MenuID = (Guid)menu.EditValue;
                    ReportModel.SQL = reportSql;
                    ReportModel.LogicEquipID = equipmentID;
                    if (ReportModel.ReportID != Guid.Empty)
                    {
                        reportBll.Update(ReportModel);
                        MessageBox.Show(this, "修改成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        reportBll.Add(ReportModel);
                        MessageBox.Show(this, "创建成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "创建默认成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    DialogResult = true;
                }
            }
        }

        /// <summary>
        /// Fills all four project combos from the module-menu query (argument 2), sorted by
        /// MenuName, and all four share one DataView. It then enables and selects the tabs that fit
        /// ConfigFile. In edit mode it restores the project and the ticked hours.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Report bll = new Report();
            DataSet ds = bll.GetElectricConditionData();
            BLL.ModuleMenu ml = new BLL.ModuleMenu();
            DataSet menuList = ml.SL_GetModuleMenuData(2);
            DataTable dt = menuList.Tables[0];
            // The sort is set on the shared DefaultView, so every combo shows the same order.
            dt.DefaultView.Sort = "MenuName";
            txtMenuID.ItemsSource = dt.DefaultView;
            txtMenuID_2.ItemsSource = dt.DefaultView;
            txtMenuID_3.ItemsSource = dt.DefaultView;
            txtMenuID_4.ItemsSource = dt.DefaultView;
            FileInfo fileInfo = new FileInfo(ConfigFile);
            // The config file name without its extension (e.g. "电力运行报表xh") holds the report
            // name (ReportList's key) that the tabs carry as Tag; only those tabs stay enabled.
            // The first visible one is selected, or the one whose header is the saved ReportCode.
            string reportCode = fileInfo.Name.Replace(fileInfo.Extension, "");
            bool selected = false;
            foreach (System.Windows.Controls.TabItem tabItem in tabControl1.Items)
            {
                // A tab whose Tag text does not occur in the config name is disabled. && binds
                // tighter than ||, so a tab is selected when it is the first enabled visible one,
                // or when its header equals the saved ReportCode. A later match takes the
                // selection from an earlier one.
                if (!reportCode.Contains(tabItem.Tag.ToString()))
                    tabItem.IsEnabled = false;
                else if (!selected && tabItem.Visibility == Visibility.Visible || ReportModel != null && ReportModel.ReportCode == tabItem.Header.ToString())
                    selected = tabItem.IsSelected = true;
            }
            // The button text and window title switch between create and edit mode.
            if (ReportModel == null)
            {
                btnCreate.Content = "创建报表";
                Title = "创建报表";
            }
            else
            {
                btnCreate.Content = "修改报表";
                Title = "修改报表-" + ReportModel.ReportName;
                // Setting EditValue fires the matching EditValueChanged handler. For the first,
                // second and fourth tabs' menus that runs GetItems, which reloads the equipment
                // list and preselects ReportModel.LogicEquipID. The third menu uses GetItems_3,
                // which does not.
                txtMenuID.EditValue = ReportModel.MenuID;
                txtMenuID_2.EditValue = ReportModel.MenuID;
                txtMenuID_3.EditValue = ReportModel.MenuID;
            }
            // Ticks each checkbox whose Content text equals one of the saved hours.
            if (ReportModel != null && ReportModel.Times != null && ReportModel.Times.Length > 0)
            {
                string[] sArray = ReportModel.Times.Split(new char[] { ',' });
                foreach (UIElement ui in wp_Times.Children)
                {
                    CheckEdit ceitem = (CheckEdit)ui;
                    foreach (string i in sArray)
                        if (i == ceitem.Content.ToString())
                            ceitem.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Clearing the project clears the equipment combo. Any other value reloads the equipment
        /// for that menu id.
        /// </summary>
        private void txtMenuID_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (e.NewValue == null)
                txtEquipmentId.Clear();
            else
                this.GetItems(e.NewValue, e.NewValue.ToString(), txtEquipmentId);
        }

        private void txtMenuID_2_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (e.NewValue == null)
                txtEquipmentId_2.Clear();
            else
                this.GetItems(e.NewValue, e.NewValue.ToString(), txtEquipmentId_2);
        }

        private void txtMenuID_3_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // The third tab always goes through GetItems_3, which loads equipment through a
            // different query and returns on null.
            this.GetItems_3(e.NewValue, txtEquipmentId_3);
        }

        private void txtMenuID_4_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (e.NewValue == null)
                txtEquipmentId_4.Clear();
            else
                this.GetItems(e.NewValue, e.NewValue.ToString(), txtEquipmentId_4);
        }

        /// <summary>
        /// Loads the logic equipment for the id from LogicEquipment.GetLogicEquipDataByElect. It
        /// hides rows whose LogicName contains either of the two status words and sorts by name,
        /// but does not preselect the saved equipment.
        /// </summary>
        public void GetItems_3(object txtValue, DevExpress.Xpf.Editors.ComboBoxEdit cmb)
        {
            if (txtValue == null)
                return;
            // Guid.Parse throws FormatException when the value is not GUID text.
            Guid id = Guid.Parse(txtValue.ToString());

            BLL.LogicEquipment bll = new BLL.LogicEquipment();
            DataSet dsEquipment = bll.GetLogicEquipDataByElect(id);
            dsEquipment.Tables[0].DefaultView.RowFilter = "LogicName NOT like '%通信状态%' and LogicName NOT like '%通讯状态%' ";
            dsEquipment.Tables[0].DefaultView.Sort = "LogicName asc";
            cmb.ItemsSource = dsEquipment.Tables[0].DefaultView;
        }

        /// <summary>
        /// txtValue is only checked for null, and the id comes from strMenuID. The result uses the
        /// same name filter and sort as GetItems_3.
        /// </summary>
        public void GetItems(object txtValue, string strMenuID, DevExpress.Xpf.Editors.ComboBoxEdit cmb)
        {
            if (txtValue == null)
                return;
            Guid id = Guid.Parse(strMenuID);

            BLL.ModuleMenu bll = new BLL.ModuleMenu();
            DataSet ds = bll.GetLogicEquipDataByMenuID(id);
            ds.Tables[0].DefaultView.RowFilter = "LogicName NOT like '%通信状态%' and LogicName NOT like '%通讯状态%'";
            ds.Tables[0].DefaultView.Sort = "LogicName asc";
            cmb.ItemsSource = ds.Tables[0].DefaultView;
            // In edit mode, the saved logic equipment is preselected in the freshly loaded list.
            if (ReportModel != null)
                cmb.EditValue = ReportModel.LogicEquipID;
        }

        /// <summary>
        /// Counts the ticked hour boxes first, then applies the limit in a second pass. When the
        /// count equals tag, every unticked box is disabled so no more can be chosen. Any other
        /// count enables every box again. With tag 3, ticking a third box locks the rest, and
        /// unticking one frees them all.
        /// </summary>
        private void TimesLimit(int tag)
        {
            int leng = 0;
            foreach (UIElement ui in wp_Times.Children)
            {
                CheckEdit ceitem = (CheckEdit)ui;
                if (ceitem.IsChecked == true)
                {
                    leng++;
                }
            }
            foreach (UIElement ui in wp_Times.Children)
            {
                CheckEdit ceitem = (CheckEdit)ui;
                // The test is equality, so a count above tag (for example, hours restored from
                // Times) leaves every box enabled.
                if (leng == tag)
                {
                    if (ceitem.IsChecked != true)
                        ceitem.IsEnabled = false;
                }
                else
                    ceitem.IsEnabled = true;
            }
        }

        /// <summary>
        /// Per company limit on checked hours: GarbeDor 2, VellaTo 3, SelveTia 12. Other codes have
        /// no limit.
        /// </summary>
        private void CheckEdit_EditValueChanged_1(object sender, EditValueChangedEventArgs e)
        {
            // Runs on every change of an hour checkbox, so the limit is reapplied after each tick
            // or untick.
            if (CompanyCode == (int)Company.GarbeDor)
                TimesLimit(2);
            else if (CompanyCode == (int)Company.VellaTo)
                TimesLimit(3);
            else if (CompanyCode == (int)Company.SelveTia)
                TimesLimit(12);
        }
    }
}
