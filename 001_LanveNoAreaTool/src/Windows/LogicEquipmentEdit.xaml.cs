/*
 * Edits one logic equipment record: a name, remark, alarm time range, alarm group, equipment type,
 * and a list of member items (single signals, whole equipment states, or communication resource
 * states) picked from three source tabs. Loading is started from a background thread that
 * immediately marshals back to the UI thread, fills the lookup lists and the existing record, then
 * builds the trees. The root node of tvLogic holds the chosen items, and SignalList mirrors it as
 * "EquipmentId#SignalId#CommResourceId" keys for duplicate checks. Saving splits those keys back
 * into LogicSignal rows and either adds or updates the record.
 */
using LanveNo.BLL;
using LanveNo.Model;
using LanveNo.Utils;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// LogicEquipmentEdit.xaml 的交互逻辑
    /// </summary>
    public partial class LogicEquipmentEdit : DXWindow
    {
        /// <summary>
        /// Owner window; used only to show and hide its splash screen around the initial load.
        /// </summary>
        private AreaTool areaTool;

        /// <summary>
        /// Guid.Empty means a new record; any other value loads that record, and after a successful
        /// Add it receives the newly saved id.
        /// </summary>
        public Guid LogicEquipID { get; set; }
        /// <summary>
        /// Filled during load with only the project menu's MenuName, which is then used as the
        /// filter text for the signal and state trees; stays at its default when the lookup finds
        /// no row.
        /// </summary>
        private LanveNo.Model.ModuleMenu theModuleMenu;
        /// <summary>
        /// Must be set before the window loads: the load trims it, so null throws and is logged
        /// instead of loading. On save a non-blank value must parse as a Guid.
        /// </summary>
        public string MenuID { get; set; }

        /// <summary>
        /// Keys of the items under the tvLogic root, three '#'-separated fields with blanks for
        /// unused parts: "E#S#" for a signal, "E##" for an equipment state, "##C" for a
        /// communication resource. Save depends on every key having exactly two '#'.
        /// </summary>
        private List<string> SignalList = new List<string>();

        /// <summary>
        /// Parameterless callback used to re-enter ThreadFunction through the Dispatcher.
        /// </summary>
        private delegate void FlushClient();

        public LogicEquipmentEdit(AreaTool areaToolVar)
        {
            this.InitializeComponent();
            this.areaTool = areaToolVar;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The thread does no work of its own; it only posts WindowLoadedDo back to the UI
            // thread, so the data load starts after the Loaded event has returned.
            Thread thread = new Thread(new ThreadStart(ThreadFunction));
            thread.IsBackground = true;
            thread.Start();
        }

        private void ThreadFunction()
        {
            // On the background thread CheckAccess is false, so the same method is invoked
            // synchronously on the UI thread, where the else branch then runs WindowLoadedDo.
            if (this.txtLogicEquipmentName.CheckAccess() == false)
            {
                FlushClient fc = new FlushClient(this.ThreadFunction);
                this.Dispatcher.Invoke(fc, new object[] { });
            }
            else
            {
                this.WindowLoadedDo();
            }
        }

        /// <summary>
        /// 加载页面数据
        /// </summary>
        private void WindowLoadedDo()
        {
            try
            {
                // The matching hide is in the finally block, so the splash screen closes even when
                // a step below throws.
                this.areaTool.SplashScreenWrapperDo(true);

                

                LanveNo.BLL.ModuleMenu bllModuleMenu = new LanveNo.BLL.ModuleMenu();
                theModuleMenu = new Model.ModuleMenu();
                // The subquery maps this menu to its ProjectMenuID and returns that project menu's
                // row; single quotes are doubled so the id stays a SQL string literal.
                DataSet ds = bllModuleMenu.GetList(" MenuID = (select ProjectMenuID FROM ModuleMenu where MenuID='" + MenuID.Trim().Replace("'", "''") + "')");//工程菜单（菜单项）
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            //工程菜单注释
                            theModuleMenu.MenuName =Convert.ToString( ds.Tables[0].Rows[0]["MenuName"]);
                        }
                    }
                }
                LanveNo.BLL.AlarmGroup bllAlarmGroup = new LanveNo.BLL.AlarmGroup();
                DataSet dsAlarmGroup = bllAlarmGroup.GetAllList();
                if (dsAlarmGroup != null)
                {
                    // A new, unfilled row at index 0 gives the lookup an empty first choice; save
                    // treats a DBNull or null edit value as no alarm group.
                    DataRow dataRow = dsAlarmGroup.Tables[0].NewRow();

                    dsAlarmGroup.Tables[0].Rows.InsertAt(dataRow, 0);

                    this.lueAlarmGroupNo.ItemsSource = dsAlarmGroup.Tables[0].DefaultView;
                }

                if (this.LogicEquipID != Guid.Empty)
                {
                    LanveNo.BLL.SL_LogicEquipment bllSlLogicEquipment = new LanveNo.BLL.SL_LogicEquipment();
                    // Existing values are pushed into the controls here, after both lookup sources
                    // except the equipment type list are ready; the equipment type list is bound
                    // just below.
                    LanveNo.Model.SL_LogicEquipment modelSlLogicEquipment = bllSlLogicEquipment.GetModel(this.LogicEquipID);

                    if (modelSlLogicEquipment != null)
                    {
                        this.txtLogicEquipmentName.Text = modelSlLogicEquipment.LogicName;
                        this.txtRemark.Text = modelSlLogicEquipment.Remark;
                        this.cmbAlarmTime.Text = modelSlLogicEquipment.AlarmTime;
                        this.lueAlarmGroupNo.EditValue = modelSlLogicEquipment.AlarmGroupNo;
                        this.txtLogicID.Text = modelSlLogicEquipment.LogicEquipID.ToString();
                        this.cmbEquipType.EditValue = modelSlLogicEquipment.EquipTypeID;
                    }
                }

                // 逻辑设备类型
                LanveNo.BLL.CustomDictionary customDictionary = new LanveNo.BLL.CustomDictionary();
                DataSet dsEquipTypeID = customDictionary.GetList("pid='B88BC270-A902-4500-8C87-8C75F7645F20'");
                // Same blank first entry as the alarm group list, with both columns set explicitly
                // to DBNull so that save stores a null EquipTypeID when it is picked.
                DataRow dataRow2 = dsEquipTypeID.Tables[0].NewRow();
                dataRow2["DictionaryID"] = DBNull.Value;
                dataRow2["DictionaryName"] = DBNull.Value;
                dsEquipTypeID.Tables[0].Rows.InsertAt(dataRow2, 0);
                this.cmbEquipType.ItemsSource = dsEquipTypeID.Tables[0].DefaultView;

                // With an id the tree is built for that record, so its root already holds the
                // saved members; an empty id builds the tree for a new record.
                if (LogicEquipID != Guid.Empty)
                    Common.InitLogicEquipmentTree(this.tvLogic, LogicEquipID.ToString());
                else
                    Common.InitLogicEquipmentTree(this.tvLogic, string.Empty);

                //主树
                Common.InitSignalTree(this.tvEquipment, "", true, theModuleMenu.MenuName);

                // 更新列表信号
                UpdateSignalList();
            }
            catch (Exception ex)
            {
                SysLogger.Error(string.Format("加载LogicEquipmentEdit.xaml页面数据的WindowLoadedDo方法出错 Error:{0}", ex.ToString()));
            }
            finally
            {
                this.areaTool.SplashScreenWrapperDo(false);
            }
        }

        /// <summary>
        /// Rebuilds SignalList from the direct children of the tvLogic root, skipping duplicates.
        /// Children built from the database carry a TreeNodeData whose Tag is a DataRow with the
        /// three id columns; children added in this window carry their key string directly.
        /// </summary>
        private void UpdateSignalList()
        {
            this.SignalList.Clear();
            if (this.tvLogic.Items.Count > 0)
            {
                // Only the first top-level item is read; any other top-level item is ignored.
                foreach (TreeViewItem item in (this.tvLogic.Items[0] as TreeViewItem).Items)
                {
                    var tndItem = item.DataContext as TreeNodeData;
                    if (tndItem != null)
                    {
                        // Example: EquipmentId "E1", SignalId "S1" and an empty CommResourceId
                        // give "E1#S1#", the same form SelectSignal builds.
                        string str = (tndItem.Tag as DataRow)["EquipmentId"].ToString() + "#" + (tndItem.Tag as DataRow)["SignalId"].ToString() + "#" + (tndItem.Tag as DataRow)["CommResourceId"].ToString();
                        if (!this.SignalList.Contains(str))
                            this.SignalList.Add(str);
                    }
                    else if (item.DataContext is string)
                    {
                        if (!this.SignalList.Contains((string)item.DataContext))
                            this.SignalList.Add((string)item.DataContext);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the tvLogic root in step with the typed name: it renames the existing root node
        /// and its TreeNodeData, or creates the root when the tree is empty. The Select* methods
        /// add children to Items[0], so they rely on this root.
        /// </summary>
        private void txtLogicEquipmentName_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.tvLogic.Items.Count > 0)
            {
                // 设定主节点
                (this.tvLogic.Items[0] as TreeViewItem).Header = this.txtLogicEquipmentName.Text;
                var tnd = (this.tvLogic.Items[0] as TreeViewItem).DataContext as TreeNodeData;
                if (tnd != null)
                    tnd.TreeNodeText = this.txtLogicEquipmentName.Text;
            }
            else
            {
                var newNodeData = new TreeNodeData();
                newNodeData.TreeNodeText = this.txtLogicEquipmentName.Text;
                // Type 0 marks the top level; Tag stays null because the root stands for the
                // record itself, not for a member.
                newNodeData.TreeNodeType = 0; // 默认第一级部门
                newNodeData.Tag = null;

                var newItem = new TreeViewItem();
                newItem.Header = this.txtLogicEquipmentName.Text;
                newItem.DataContext = newNodeData;

                this.tvLogic.Items.Add(newItem);
            }
        }

        private void txtLogicEquipmentName_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// A double click on the chosen list removes the selected member, reusing the delete button
        /// logic.
        /// </summary>
        private void tvLogic_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.btnLeftDelete_Click(this.btnLeftDelete, null);
        }

        private void tvEquipment_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Every add path first requires a name, since the name check in each handler comes
            // before any item can be placed under the tvLogic root.
            if (string.IsNullOrWhiteSpace(this.txtLogicEquipmentName.Text))
            {
                MessageBox.Show(this, "请先输入名称！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                this.txtLogicEquipmentName.Focus();
            }
            else
            {
                var tvi = (this.tvEquipment.SelectedItem as TreeViewItem);
                if (tvi == null)
                    return;
                var node = tvi.DataContext as NodeInfo;
                if (node != null)
                {
                    // A NodeType 0 node adds all of its child signals at once, so that only
                    // happens on a right-button double click; any other node is added on either
                    // button and SelectSignal checks its type.
                    if (node.NodeType == 0)
                    {
                        if (e.ChangedButton == MouseButton.Right)
                            SelectSignal(tvi);
                    }
                    else
                    {
                        SelectSignal(tvi);
                    }
                }
            }
        }

        private void tvEquipmentState_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.txtLogicEquipmentName.Text))
            {
                MessageBox.Show(this, "请先输入名称！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                this.txtLogicEquipmentName.Focus();
            }
            else
            {
                var tvi = (this.tvEquipmentState.SelectedItem as TreeViewItem);
                if (tvi == null)
                    return;
                var node = tvi.DataContext as NodeInfo;
                if (node != null)
                {
                    // Only NodeType 0 nodes can be added from the state tree; other nodes do
                    // nothing.
                    if (node.NodeType == 0)
                    {
                        SelectEquipment(tvi);
                    }
                }
            }
        }

        private void dgCommResState_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.txtLogicEquipmentName.Text))
            {
                MessageBox.Show(this, "请先输入名称！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                this.txtLogicEquipmentName.Focus();
            }
            else
                SelectCommResource();
        }

        private void btnAllLeftDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this.tvLogic.Items.Count > 0)
            {
                (this.tvLogic.Items[0] as TreeViewItem).Items.Clear();
                UpdateSignalList();
            }
        }

        private void btnLeftDelete_Click(object sender, RoutedEventArgs e)
        {
            // 删除右侧单项
            var sltitem = this.tvLogic.SelectedItem as TreeViewItem;
            // The root itself cannot be deleted. Nothing reaches the database here; removals take
            // effect when the record is saved.
            if (this.tvLogic.Items.Count > 0 && sltitem != this.tvLogic.Items[0])
            {
                (this.tvLogic.Items[0] as TreeViewItem).Items.Remove(sltitem);
                UpdateSignalList();
            }
        }

        /// <summary>
        /// Adds whatever is selected on the active tab: tab 0 signals, tab 1 equipment states, tab
        /// 2 communication resources. Indexes outside 0 to 2 do nothing.
        /// </summary>
        private void btnRigthTo_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.txtLogicEquipmentName.Text))
            {
                MessageBox.Show(this, "请先输入名称！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                this.txtLogicEquipmentName.Focus();
            }
            else
            {
                if (this.tabSelect.SelectedIndex == 0)
                {
                    var tvi = (this.tvEquipment.SelectedItem as TreeViewItem);
                    SelectSignal(tvi);
                }
                if (this.tabSelect.SelectedIndex == 1)
                {
                    var tvi = (this.tvEquipmentState.SelectedItem as TreeViewItem);
                    SelectEquipment(tvi);
                }
                if (this.tabSelect.SelectedIndex == 2)
                {
                    SelectCommResource();
                }
            }
        }

        /// <summary>
        /// Adds signals to the chosen list. For an equipment node it adds every enabled child
        /// signal that is not already listed and not linked to another logic equipment, skipping
        /// the others without a message. For a single signal node it tells the user why a disabled
        /// or already linked signal is not added.
        /// </summary>
        private void SelectSignal(TreeViewItem vi)
        {
            if (vi != null)
            {
                var node = vi.DataContext as NodeInfo;
                if (node != null && node.NodeType == 0)
                {
                    foreach (TreeViewItem item in vi.Items)
                    {
                        var subnode = item.DataContext as NodeInfo;
                        // Assumes every child node carries a NodeInfo with an Enable column;
                        // disabled signals are left out.
                        if (!((bool)subnode.DataRow["Enable"]))
                            continue;
                        string signal = subnode.DataRow["EquipmentId"].ToString() + "#" + subnode.DataRow["Id"].ToString() + "#";
                        // The list check comes first so that a signal already in this list causes
                        // no database call.
                        if (!this.SignalList.Contains(signal))
                        {
                            // 判断是否已经被使用过
                            LanveNo.BLL.LogicEquipment bllLogicEquipment = new LanveNo.BLL.LogicEquipment();
                            string associationEquipmentName = string.Empty;
                            // Arguments are the current record id, signal id, equipment id and an
                            // empty communication resource id; passing this record's id lets
                            // IsUsedSignal look at links held by other records. On true it returns
                            // the other record's name in the out parameter.
                            if (!bllLogicEquipment.IsUsedSignal(this.LogicEquipID.ToString(), subnode.DataRow["Id"].ToString(), subnode.DataRow["EquipmentId"].ToString(), string.Empty, out associationEquipmentName))
                            {
                                var subItem = new TreeViewItem();
                                subItem.Header = subnode.DataRow["Name"].ToString();
                                subItem.DataContext = signal;
                                (this.tvLogic.Items[0] as TreeViewItem).Items.Add(subItem);
                                (this.tvLogic.Items[0] as TreeViewItem).IsExpanded = true;
                                SignalList.Add(signal);
                            }
                        }
                    }
                }
                else if (node != null && node.NodeType == 1)
                {
                    string signal = node.DataRow["EquipmentId"].ToString() + "#" + node.DataRow["Id"].ToString() + "#";
                    // The Enable check is made before the duplicate check, so a disabled signal
                    // always gets the message even when it is already listed.
                    if ((bool)(node.DataRow["Enable"]) == false)
                    {
                        MessageBox.Show(this, "该信号未启用无法添加！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else if (!this.SignalList.Contains(signal))
                    {
                        // 判断是否已经被使用过
                        LanveNo.BLL.LogicEquipment bllLogicEquipment = new LanveNo.BLL.LogicEquipment();
                        string associationEquipmentName = string.Empty;
                        if (!bllLogicEquipment.IsUsedSignal(this.LogicEquipID.ToString(), node.DataRow["Id"].ToString(), node.DataRow["EquipmentId"].ToString(), string.Empty, out associationEquipmentName))
                        {
                            var subItem = new TreeViewItem();
                            subItem.Header = node.DataRow["Name"].ToString();
                            subItem.DataContext = signal;
                            (this.tvLogic.Items[0] as TreeViewItem).Items.Add(subItem);
                            (this.tvLogic.Items[0] as TreeViewItem).IsExpanded = true;
                            SignalList.Add(signal);
                        }
                        else
                        {
                            MessageBox.Show(this, "该信号已被逻辑设备“" + associationEquipmentName + "”关联！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
                else
                {
                    // 非叶子节点双击无效果
                }
            }
        }

        /// <summary>
        /// Adds a whole equipment state; its key puts the equipment id in the first field and
        /// leaves the signal and communication resource fields empty, e.g. "E1##".
        /// </summary>
        private void SelectEquipment(TreeViewItem vi)
        {
            if (vi != null)
            {
                var node = vi.DataContext as NodeInfo;
                if (node != null && node.NodeType == 0) // 叶子节点
                {
                    string id = node.DataRow["Id"].ToString() + "##";
                    if (!this.SignalList.Contains(id))
                    {
                        // 判断是否已经被使用过
                        LanveNo.BLL.LogicEquipment bllLogicEquipment = new LanveNo.BLL.LogicEquipment();
                        string associationEquipmentName = string.Empty;
                        // The signal and communication resource arguments are empty, so the link
                        // check is made for the equipment alone.
                        if (!bllLogicEquipment.IsUsedSignal(this.LogicEquipID.ToString(), string.Empty, node.DataRow["Id"].ToString(), string.Empty, out associationEquipmentName))
                        {
                            var subItem = new TreeViewItem();
                            subItem.Header = node.DataRow["Name"].ToString();
                            subItem.DataContext = id;
                            (this.tvLogic.Items[0] as TreeViewItem).Items.Add(subItem);
                            (this.tvLogic.Items[0] as TreeViewItem).IsExpanded = true;
                            SignalList.Add(id);
                        }
                        else
                        {
                            MessageBox.Show(this, "该设备状态已被逻辑设备“" + associationEquipmentName + "”关联！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
                else
                {
                    // 非叶子节点双击无效果
                }
            }
        }

        /// <summary>
        /// Adds the selected grid row as a communication resource state, keyed with only the third
        /// field set, e.g. "##C7"; no selection does nothing.
        /// </summary>
        private void SelectCommResource()
        {
            var row = dgCommResState.SelectedItem as DataRowView;
            if (row != null)
            {
                string id = "##" + row.Row["Id"].ToString();

                if (!this.SignalList.Contains(id))
                {
                    // 判断是否已经被使用过
                    LanveNo.BLL.LogicEquipment bllLogicEquipment = new LanveNo.BLL.LogicEquipment();
                    string associationEquipmentName = string.Empty;
                    // Only the communication resource id argument is filled; signal and equipment
                    // ids are empty.
                    if (!bllLogicEquipment.IsUsedSignal(this.LogicEquipID.ToString(), string.Empty, string.Empty, row.Row["Id"].ToString(), out associationEquipmentName))
                    {
                        var subItem = new TreeViewItem();
                        subItem.Header = row.Row["Name"].ToString();
                        subItem.DataContext = id;
                        (this.tvLogic.Items[0] as TreeViewItem).Items.Add(subItem);
                        (this.tvLogic.Items[0] as TreeViewItem).IsExpanded = true;
                        SignalList.Add(id);
                    }
                    else
                    {
                        MessageBox.Show(this, "该通讯资源状态已被逻辑设备“" + associationEquipmentName + "”关联！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the name and the alarm time range, copies the form into the model, turns
        /// SignalList into LogicSignal rows, then updates an existing record or adds a new one. Any
        /// invalid input returns before the database is touched.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.txtLogicEquipmentName.Text))
            {
                MessageBox.Show(this, "请先输入名称！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                this.txtLogicEquipmentName.Focus();
            }
            else
            {
                // 报警时间段检查
                if (!string.IsNullOrWhiteSpace(this.cmbAlarmTime.Text))
                {
                    bool flag = true;
                    // The range must be two parts around one '-', each parsable as a TimeSpan:
                    // "08:00-18:00" passes, "08:00" (one part) and "08:00-18:00-20:00" (three
                    // parts) fail. A blank value skips the check and is saved as is.
                    var arr = this.cmbAlarmTime.Text.Split('-');
                    if (arr.Length != 2)
                    {
                        flag = false;
                    }
                    else
                    {
                        TimeSpan ts;
                        if (!TimeSpan.TryParse(arr[0], out ts))
                            flag = false;
                        if (!TimeSpan.TryParse(arr[1], out ts))
                            flag = false;
                    }

                    if (!flag)
                    {
                        MessageBox.Show(this, "报警时间段格式不合法！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.cmbAlarmTime.Focus();
                        return;
                    }
                }

                var bll = new LanveNo.BLL.SL_LogicEquipment();
                LanveNo.Model.SL_LogicEquipment model = new Model.SL_LogicEquipment();

                if (this.LogicEquipID != Guid.Empty)
                {
                    // Editing starts from the stored model so fields not on this form keep their
                    // saved values.
                    model = bll.GetModel(this.LogicEquipID);
                }

                // 逻辑设备
                model.LogicName = this.txtLogicEquipmentName.Text;

                // A code is generated only when the record has none: "WC" plus the current local
                // time as year through milliseconds, 17 digits; an existing code is kept.
                if (string.IsNullOrWhiteSpace(model.EquipCode))
                    model.EquipCode = "WC" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                if (!string.IsNullOrWhiteSpace(this.MenuID))
                    model.MenuID = new Guid(this.MenuID);
                model.Remark = this.txtRemark.Text;
                model.AlarmTime = this.cmbAlarmTime.Text;
                // Reset first so that a blank or DBNull alarm group selection clears any value
                // loaded from the database.
                model.AlarmGroupNo = null;
                if (this.cmbEquipType.EditValue == DBNull.Value || this.cmbEquipType.EditValue == null)
                    model.EquipTypeID = null;
                else
                    model.EquipTypeID = (Guid)this.cmbEquipType.EditValue;
                if (this.lueAlarmGroupNo.EditValue != null)
                {
                    if (this.lueAlarmGroupNo.EditValue != DBNull.Value)
                    {
                        model.AlarmGroupNo = (Guid)this.lueAlarmGroupNo.EditValue;
                    }
                }

                // 参与计算信号点
                var lstSignal = new List<LogicSignal>();
                foreach (string strItem in this.SignalList)
                {
                    // Every key has exactly two '#', so the split always gives three parts, with
                    // empty strings for unused fields: "##C7" gives "", "" and "C7".
                    var arrItem = strItem.Split('#');
                    var strEquipmentId = arrItem[0];
                    var strSignalId = arrItem[1];
                    var strComResourceId = arrItem[2];

                    var modelSignal = new LogicSignal();
                    modelSignal.EquipmentId = strEquipmentId;
                    modelSignal.SignalId = strSignalId;
                    modelSignal.CommResourceId = strComResourceId;

                    lstSignal.Add(modelSignal);
                }

                if (this.LogicEquipID != Guid.Empty)
                {
                    bll.Update(model, lstSignal);
                }
                else
                {
                    // The new id is read back from the model after Add, so a second save in the
                    // same window updates instead of adding again.
                    bll.Add(model, lstSignal);
                    this.LogicEquipID = model.LogicEquipID;
                }

                MessageBox.Show(this, "保存成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);

                // Setting DialogResult to true closes a window shown with ShowDialog and tells the
                // caller that data was saved.
                this.DialogResult = true;

            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Loads the other two source tabs on first visit only: the state tree when it has no
        /// items, the communication resource grid when it has no source. Later visits keep the
        /// loaded data, including any search filter.
        /// </summary>
        private void tabSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 状态选择树
            if (this.tabSelect.SelectedIndex == 1)
            {
                if (this.tvEquipmentState.Items.Count == 0)
                    Common.InitSignalTree(this.tvEquipmentState, "", false, theModuleMenu.MenuName);
            }
            if (this.tabSelect.SelectedIndex == 2)
            {
                if (this.dgCommResState.ItemsSource == null)
                {
                    LanveNo.BLL.CommResource bllCommResource = new LanveNo.BLL.CommResource();
                    DataSet ds = bllCommResource.GetAllList();
                    if (ds != null)
                    {
                        ds.Tables[0].DefaultView.Sort = "Name";
                        this.dgCommResState.ItemsSource = ds.Tables[0].DefaultView;
                    }
                }
            }
        }

        /// <summary>
        /// A blank search box reloads all communication resources; otherwise it filters by a LIKE
        /// match on Name with quotes doubled. Both results are sorted by Name.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.txtName.Text))
            {
                LanveNo.BLL.CommResource bllCommResource = new LanveNo.BLL.CommResource();
                DataSet ds = bllCommResource.GetAllList();
                if (ds != null)
                {
                    ds.Tables[0].DefaultView.Sort = "Name";
                    this.dgCommResState.ItemsSource = ds.Tables[0].DefaultView;
                }
            }
            else
            {
                LanveNo.BLL.CommResource bllCommResource = new LanveNo.BLL.CommResource();
                DataSet ds = bllCommResource.GetList("Name like '%" + this.txtName.Text.Replace("'", "''") + "%'");
                if (ds != null)
                {
                    ds.Tables[0].DefaultView.Sort = "Name";
                    this.dgCommResState.ItemsSource = ds.Tables[0].DefaultView;
                }
            }
        }

        private void btnSearchPro_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the signal tree using the typed text, trimmed, in place of the project menu
            // name given at load time; blank text passes an empty filter.
            Common.InitSignalTree(this.tvEquipment, "", true, this.txtNamePro.Text.Trim());
        }

        private void btnSearchProState_Click(object sender, RoutedEventArgs e)
        {
            Common.InitSignalTree(this.tvEquipmentState, "", false, this.txtNameProState.Text.Trim());
        }

        /// <summary>
        /// Enter in each search box runs the search button beside it; the sender is that button and
        /// the event arguments are null.
        /// </summary>
        private void txtName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                this.btnSearch_Click(btnSearch, null);
        }

        private void txtNamePro_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                this.btnSearchPro_Click(btnSearchPro, null);
        }

        private void txtNameProState_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                this.btnSearchProState_Click(btnSearchProState, null);
        }
    }
}
