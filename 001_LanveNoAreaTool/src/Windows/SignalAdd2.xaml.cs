/*
 * Drives a dialog that builds a new Signal for one equipment id. The constructor creates the
 * Signal, and UpdateGui copies its fields into the controls. UpdateData validates the controls and
 * writes them back into the same Signal only when OK is pressed. EnableControls turns field groups
 * on or off to match the chosen value type, the virtual flag and the history radio buttons; the
 * change handlers rerun it. Two buttons run the read program or control command through a Lua
 * interpreter to check the script before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using LanveNo.Model;
using SharpLua;
using System.Collections;
using DevExpress.Xpf.Editors;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// SignalAdd2.xaml 的交互逻辑
    /// </summary>
    public partial class SignalAdd2 : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// The Signal being edited, created in the constructor and changed in place by UpdateData;
        /// the Signal property exposes this same instance.
        /// </summary>
        private Signal m_Signal = null;

        /// <summary>
        /// The constructor must fill every field the dialog relies on before UpdateGui runs: a
        /// fresh GUID string id and the owning equipment id. UpdateGui then shows the new Signal's
        /// default values.
        /// </summary>
        public SignalAdd2(string equipmentId)
        {
            // InitializeComponent must come first because UpdateGui writes to the named controls
            // that it creates.
            InitializeComponent();
            m_Signal = new Signal();
            m_Signal.Id = Guid.NewGuid().ToString();
            m_Signal.EquipmentId = equipmentId;
            // UpdateGui is called only from here, which matters because InitAlarmLevel inside it
            // appends items to the alarm level combos on every call.
            UpdateGui();
        }

        /// <summary>
        /// The caller reads this after ShowDialog returns true. On Cancel, UpdateData has not run,
        /// so the Signal still holds only its id and equipment id.
        /// </summary>
        public Signal Signal
        {
            get
            {
                return m_Signal;
            }
        }



        /// <summary>
        /// Copies every Signal field into its control. Nullable numbers become an empty string when
        /// they have no value, and the history radios are checked according to which history
        /// setting has a value. EnableControls runs last so that enabled states match the loaded
        /// value type and flags.
        /// </summary>
        private void UpdateGui()
        {
            // Fills the four alarm level combos before the SetComboBoxValue calls below try to
            // select levels in them.
            InitAlarmLevel();
            cmbSendType.ItemsSource = SendTypeItem.GetALL();
            tbName.Text = m_Signal.Name;
            cbEnable.IsChecked = m_Signal.Enable;
            cbVirtual.IsChecked = m_Signal.Virtual;
            cbReadable.IsChecked = m_Signal.Readable;
            cbWriteable.IsChecked = m_Signal.Writeable;

            // ValueType is stored as an int and matched to the combo by its string form, for
            // example 2 becomes "2". UpdateData later parses the combo value back with int.Parse.
            Validator.SetComboBoxValue(cbValueType, m_Signal.ValueType.ToString());
            tbState0.Text = m_Signal.State0;
            tbState1.Text = m_Signal.State1;
            tbUnit.Text = m_Signal.Unit;
            tbSensitivity.Text = m_Signal.Sensitivity.HasValue ? m_Signal.Sensitivity.Value.ToString() : string.Empty;
            tbChangeFactor.Text = m_Signal.ChangeFactor.HasValue ? m_Signal.ChangeFactor.Value.ToString() : string.Empty;
            tbMaxLimit.Text = m_Signal.MaxLimit.HasValue ? m_Signal.MaxLimit.Value.ToString() : string.Empty;
            tbMinLimit.Text = m_Signal.MinLimit.HasValue ? m_Signal.MinLimit.Value.ToString() : string.Empty;
            tbInitialValue.Text = m_Signal.InitialValue;
            tbChannelNo.Text = m_Signal.ChannelNo;
            tbRemark.Text = m_Signal.Remark;
            tbReadProgram.Text = m_Signal.ReadProgram;
            tbControlCommand.Text = m_Signal.ControlCommand;

            cbEnableHistory.IsChecked = m_Signal.EnableHistory;
            // Each history setting checks its own radio only when it has a value. When both are
            // null, neither radio is checked and both history text boxes end up disabled.
            if (m_Signal.HistoryNormalThreshold.HasValue)
            {
                rbThreshold.IsChecked = true;
                tbHistoryNormalThreshold.Text = m_Signal.HistoryNormalThreshold.ToString();
            }
            else
            {
                rbThreshold.IsChecked = false;
                tbHistoryNormalThreshold.Text = string.Empty;
            }
            if (m_Signal.HistoryNormalPeriod.HasValue)
            {
                rbPeriod.IsChecked = true;
                tbHistoryNormalPeriod.Text = m_Signal.HistoryNormalPeriod.Value.ToString();
            }
            else
            {
                rbPeriod.IsChecked = false;
                tbHistoryNormalPeriod.Text = string.Empty;
            }

            cbEnableAlarm.IsChecked = m_Signal.EnableAlarm;

            tbMinValue2.Text = m_Signal.MinValue2.HasValue ? m_Signal.MinValue2.Value.ToString() : string.Empty;
            Validator.SetComboBoxValue(cbMinAlarmLevel2, m_Signal.MinAlarmLevel2);
            tbMinAlarmContent2.Text = m_Signal.MinAlarmContent2;
            tbMinReleaseContent2.Text = m_Signal.MinReleaseContent2;

            tbMinValue.Text = m_Signal.MinValue.HasValue ? m_Signal.MinValue.Value.ToString() : string.Empty;
            Validator.SetComboBoxValue(cbMinAlarmLevel, m_Signal.MinAlarmLevel);
            tbMinAlarmContent.Text = m_Signal.MinAlarmContent;
            tbMinReleaseContent.Text = m_Signal.MinReleaseContent;

            tbMaxValue.Text = m_Signal.MaxValue.HasValue ? m_Signal.MaxValue.Value.ToString() : string.Empty;
            Validator.SetComboBoxValue(cbMaxAlarmLevel, m_Signal.MaxAlarmLevel);
            tbMaxAlarmContent.Text = m_Signal.MaxAlarmContent;
            tbMaxReleaseContent.Text = m_Signal.MaxReleaseContent;

            tbMaxValue2.Text = m_Signal.MaxValue2.HasValue ? m_Signal.MaxValue2.Value.ToString() : string.Empty;
            Validator.SetComboBoxValue(cbMaxAlarmLevel2, m_Signal.MaxAlarmLevel2);
            tbMaxAlarmContent2.Text = m_Signal.MaxAlarmContent2;
            tbMaxReleaseContent2.Text = m_Signal.MaxReleaseContent2;

            List<int> sendTypeList = new List<int>();
            // SendType is stored as a comma-separated list of ids. For example, "1,3" splits into
            // ["1","3"] and becomes [1, 3]. Null or empty gives an empty list. Blank pieces such
            // as the trailing piece of "1,3," are skipped, but a non-numeric piece makes int.Parse
            // throw.
            string[] ss = string.IsNullOrEmpty(m_Signal.SendType) ? new string[] { } : m_Signal.SendType.Split(',');
            foreach (var item in ss)
            {
                if (!string.IsNullOrWhiteSpace(item))
                    sendTypeList.Add(int.Parse(item));
            }
            // The checked combo expects a list of ValueMember ids as its EditValue, so the ints
            // must match the ID values in SendTypeItem.GetALL().
            this.cmbSendType.EditValue = sendTypeList;
            EnableControls();
        }

        /// <summary>
        /// Validates the controls and, only when every check passes, writes them into m_Signal and
        /// returns true. Each failed check shows a message and returns false before any assignment,
        /// so a rejected OK leaves the Signal untouched. btnOK_Click relies on this return value to
        /// decide whether to close.
        /// </summary>
        private bool UpdateData()
        {
            if (string.IsNullOrEmpty(tbName.Text))
            {
                MessageBox.Show("名称不能为空！");
                return false;
            }
            if (cbValueType.SelectedItem == null)
            {
                MessageBox.Show("数据类型不能为空！");
                return false;
            }
            // A null IsChecked counts as not virtual here, so a channel number is then required.
            if (cbVirtual.IsChecked == null || (!cbVirtual.IsChecked.Value))
            {
                if (string.IsNullOrEmpty(tbChannelNo.Text))
                {
                    MessageBox.Show("非虚拟信号的通道号不能为空！");
                    return false;
                }
            }
            // Alarm delay and the two history values are checked for every value type, because
            // they are stored regardless of type further down.
            if (!Validator.IsTextBoxIntOrNull(tbAlarmDelay))
            {
                MessageBox.Show("告警延时只能为空或者整数！");
                return false;
            }
            if (!Validator.IsTextBoxIntOrNull(tbHistoryNormalPeriod))
            {
                MessageBox.Show("历史记录正常存储周期只能为空或者整数！");
                return false;
            }
            if (!Validator.IsTextBoxDecimalOrNull(tbHistoryNormalThreshold))
            {
                MessageBox.Show("历史记录正常存储幅度只能为空或数字！");
                return false;
            }

            // The value type chooses which fields are checked here and which are stored or cleared
            // below. The value comes from the selected combo item, and the null check above
            // ensures one is selected.
            int valueType = int.Parse(Validator.GetComboBoxValue(cbValueType));
            switch (valueType)
            {
                // Type 1 keeps only the single low and high alarm bands, so only those two
                // thresholds need to be numeric.
                case 1:
                    if (!Validator.IsTextBoxDecimalOrNull(tbMinValue))
                    {
                        MessageBox.Show("低告警界限只能为空或者数字！");
                        return false;
                    }

                    if (!Validator.IsTextBoxDecimalOrNull(tbMaxValue))
                    {
                        MessageBox.Show("高告警界限只能为空或者数字！");
                        return false;
                    }
                    break;

                case 2:
                    // Sensitivity is the one field that must be a number, not blank, because the
                    // storing step below uses decimal.Parse rather than a nullable getter.
                    if (!Validator.IsTextBoxDecimal(tbSensitivity))
                    {
                        MessageBox.Show("灵敏度必须为数字！");
                        return false;
                    }
                    if (!Validator.IsTextBoxDecimalOrNull(tbMaxLimit))
                    {
                        MessageBox.Show("最大值必须为空或数字！");
                        return false;
                    }
                    if (!Validator.IsTextBoxDecimalOrNull(tbMinLimit))
                    {
                        MessageBox.Show("最小值必须为空或数字！");
                        return false;
                    }

                    if (!Validator.IsTextBoxDecimalOrNull(tbMinValue2))
                    {
                        MessageBox.Show("低低告警界限只能为空或者数字！");
                        return false;
                    }

                    if (!Validator.IsTextBoxDecimalOrNull(tbMinValue))
                    {
                        MessageBox.Show("低告警界限只能为空或者数字！");
                        return false;
                    }

                    if (!Validator.IsTextBoxDecimalOrNull(tbMaxValue))
                    {
                        MessageBox.Show("高告警界限只能为空或者数字！");
                        return false;
                    }
                    if (!Validator.IsTextBoxDecimalOrNull(tbMaxValue2))
                    {
                        MessageBox.Show("高高告警界限只能为空或者数字！");
                        return false;
                    }
                    break;

                // Type 3 stores none of the threshold or alarm fields, so it has nothing to check.
                case 3:

                    break;

            }

            // Assignments start here, after all validation has passed.
            m_Signal.Name = tbName.Text;
            m_Signal.Enable = cbEnable.IsChecked.Value;
            m_Signal.Virtual = cbVirtual.IsChecked.Value;
            m_Signal.Readable = cbReadable.IsChecked.Value;
            m_Signal.Writeable = cbWriteable.IsChecked.Value;
            m_Signal.ValueType = valueType;

            m_Signal.InitialValue = tbInitialValue.Text;
            // A virtual signal stores a null channel number, whatever text the disabled box still
            // holds.
            if (m_Signal.Virtual)
                m_Signal.ChannelNo = null;
            else
                m_Signal.ChannelNo = tbChannelNo.Text;
            m_Signal.Remark = tbRemark.Text;
            m_Signal.ReadProgram = tbReadProgram.Text;
            m_Signal.ControlCommand = tbControlCommand.Text;

            m_Signal.EnableHistory = cbEnableHistory.IsChecked.Value;
            // A history setting is stored only when its radio is checked; otherwise it is cleared.
            // This keeps a value from staying on the Signal after the user switches to the other
            // radio.
            if (rbPeriod.IsChecked == true)
                m_Signal.HistoryNormalPeriod = Validator.GetTextBoxIntNullable(tbHistoryNormalPeriod);
            else
                m_Signal.HistoryNormalPeriod = null;

            if (rbThreshold.IsChecked == true)
                m_Signal.HistoryNormalThreshold = Validator.GetTextBoxDecimalNullable(tbHistoryNormalThreshold);
            else
                m_Signal.HistoryNormalThreshold = null;

            m_Signal.EnableAlarm = cbEnableAlarm.IsChecked.Value;
            m_Signal.AlarmDelay = Validator.GetTextBoxIntNullable(tbAlarmDelay);

            // Each branch writes the fields its type uses and sets every other type-specific field
            // to null. This clears values left from a different type, and it mirrors the enable
            // groups in EnableControls.
            switch (valueType)
            {
                case 1:
                    m_Signal.State0 = tbState0.Text;
                    m_Signal.State1 = tbState1.Text;
                    m_Signal.Unit = null;
                    m_Signal.Sensitivity = null;
                    m_Signal.ChangeFactor = null;
                    m_Signal.MaxLimit = null;
                    m_Signal.MinLimit = null;

                    m_Signal.MinValue2 = null;
                    m_Signal.MinAlarmLevel2 = null;
                    m_Signal.MinAlarmContent2 = null;
                    m_Signal.MinReleaseContent2 = null;

                    m_Signal.MinValue = Validator.GetTextBoxDecimalNullable(tbMinValue);
                    // An empty combo value (the blank first entry added by InitAlarmLevel) stores
                    // a null level. Any other value is parsed as the alarm level number.
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel)))
                        m_Signal.MinAlarmLevel = null;
                    else
                        m_Signal.MinAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMinAlarmLevel));
                    m_Signal.MinAlarmContent = tbMinAlarmContent.Text;
                    m_Signal.MinReleaseContent = tbMinReleaseContent.Text;

                    m_Signal.MaxValue = Validator.GetTextBoxDecimalNullable(tbMaxValue);
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel)))
                        m_Signal.MaxAlarmLevel = null;
                    else
                        m_Signal.MaxAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMaxAlarmLevel));
                    m_Signal.MaxAlarmContent = tbMaxAlarmContent.Text;
                    m_Signal.MaxReleaseContent = tbMaxReleaseContent.Text;

                    m_Signal.MaxValue2 = null;
                    m_Signal.MaxAlarmLevel2 = null;
                    m_Signal.MaxAlarmContent2 = null;
                    m_Signal.MaxReleaseContent2 = null;
                    break;

                case 2:
                    m_Signal.State0 = null;
                    m_Signal.State1 = null;
                    m_Signal.Unit = tbUnit.Text;
                    // This parse is protected by the IsTextBoxDecimal check in the validation
                    // switch. If that check is loosened, this line throws on blank input.
                    m_Signal.Sensitivity = decimal.Parse(tbSensitivity.Text);
                    m_Signal.ChangeFactor = Validator.GetTextBoxDecimalNullable(tbChangeFactor);
                    m_Signal.MaxLimit = Validator.GetTextBoxDecimalNullable(tbMaxLimit);
                    m_Signal.MinLimit = Validator.GetTextBoxDecimalNullable(tbMinLimit);

                    m_Signal.MinValue2 = Validator.GetTextBoxDecimalNullable(tbMinValue2);
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel2)))
                        m_Signal.MinAlarmLevel2 = null;
                    else
                        m_Signal.MinAlarmLevel2 = int.Parse(Validator.GetComboBoxValue(cbMinAlarmLevel2));
                    m_Signal.MinAlarmContent2 = tbMinAlarmContent2.Text;
                    m_Signal.MinReleaseContent2 = tbMinReleaseContent2.Text;

                    m_Signal.MinValue = Validator.GetTextBoxDecimalNullable(tbMinValue);
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel)))
                        m_Signal.MinAlarmLevel = null;
                    else
                        m_Signal.MinAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMinAlarmLevel));
                    m_Signal.MinAlarmContent = tbMinAlarmContent.Text;
                    m_Signal.MinReleaseContent = tbMinReleaseContent.Text;

                    m_Signal.MaxValue = Validator.GetTextBoxDecimalNullable(tbMaxValue);
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel)))
                        m_Signal.MaxAlarmLevel = null;
                    else
                        m_Signal.MaxAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMaxAlarmLevel));
                    m_Signal.MaxAlarmContent = tbMaxAlarmContent.Text;
                    m_Signal.MaxReleaseContent = tbMaxReleaseContent.Text;

                    m_Signal.MaxValue2 = Validator.GetTextBoxDecimalNullable(tbMaxValue2);
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel2)))
                        m_Signal.MaxAlarmLevel2 = null;
                    else
                        m_Signal.MaxAlarmLevel2 = int.Parse(Validator.GetComboBoxValue(cbMaxAlarmLevel2));
                    m_Signal.MaxAlarmContent2 = tbMaxAlarmContent2.Text;
                    m_Signal.MaxReleaseContent2 = tbMaxReleaseContent2.Text;
                    break;

                // Type 3 clears every state, range and alarm field, so only the common fields set
                // above stay on the Signal.
                case 3:
                    m_Signal.State0 = null;
                    m_Signal.State1 = null;
                    m_Signal.Unit = null;
                    m_Signal.Sensitivity = null;
                    m_Signal.ChangeFactor = null;
                    m_Signal.MaxLimit = null;
                    m_Signal.MinLimit = null;

                    m_Signal.MinValue2 = null;
                    m_Signal.MinAlarmLevel2 = null;
                    m_Signal.MinAlarmContent2 = null;
                    m_Signal.MinReleaseContent2 = null;

                    m_Signal.MinValue = null;
                    m_Signal.MinAlarmLevel = null;
                    m_Signal.MinAlarmContent = null;
                    m_Signal.MinReleaseContent = null;

                    m_Signal.MaxValue = null;
                    m_Signal.MaxAlarmLevel = null;
                    m_Signal.MaxAlarmContent = null;
                    m_Signal.MaxReleaseContent = null;

                    m_Signal.MaxValue2 = null;
                    m_Signal.MaxAlarmLevel2 = null;
                    m_Signal.MaxAlarmContent2 = null;
                    m_Signal.MaxReleaseContent2 = null;
                    break;
            }
            // Rebuilds the comma list that UpdateGui parses. For example, a selection of [1, 3] is
            // appended as "1,3," and the trailing comma is removed to give "1,3". A null or empty
            // selection stores an empty string.
            var selectedList = this.cmbSendType.EditValue as IEnumerable;
            var sendType = new StringBuilder();
            if (selectedList != null)
            {
                foreach (var item in selectedList)
                {
                    sendType.Append(item.ToString() + ",");
                }
            }
            // The check avoids calling Remove on an empty builder when nothing is selected.
            if (sendType.Length > 0)
                sendType.Remove(sendType.Length - 1, 1);
            m_Signal.SendType = sendType.ToString();
            return true;
        }

        /// <summary>
        /// Sets enabled states only; it never changes values. The channel box follows the virtual
        /// flag, the field groups follow the value type, and each history text box follows its
        /// radio. The same per-type groups are stored or cleared by UpdateData.
        /// </summary>
        private void EnableControls()
        {
            if (cbVirtual.IsChecked != null && cbVirtual.IsChecked.Value)
                tbChannelNo.IsEnabled = false;
            else
                tbChannelNo.IsEnabled = true;


            // With no value type selected, the field groups keep whatever enabled state they
            // already had.
            if (cbValueType.SelectedItem != null)
            {
                switch (int.Parse(Validator.GetComboBoxValue(cbValueType)))
                {
                    // Type 1 enables the two state texts and the single low and high alarm bands.
                    // It disables unit, sensitivity, the limits and the second-tier bands.
                    case 1:
                        tbState0.IsEnabled = true;
                        tbState1.IsEnabled = true;
                        tbUnit.IsEnabled = false;
                        tbSensitivity.IsEnabled = false;
                        tbChangeFactor.IsEnabled = false;
                        tbMaxLimit.IsEnabled = false;
                        tbMinLimit.IsEnabled = false;

                        tbMinValue2.IsEnabled = false;
                        cbMinAlarmLevel2.IsEnabled = false;
                        tbMinAlarmContent2.IsEnabled = false;
                        tbMinReleaseContent2.IsEnabled = false;

                        tbMinValue.IsEnabled = true;
                        cbMinAlarmLevel.IsEnabled = true;
                        tbMinAlarmContent.IsEnabled = true;
                        tbMinReleaseContent.IsEnabled = true;

                        tbMaxValue.IsEnabled = true;
                        cbMaxAlarmLevel.IsEnabled = true;
                        tbMaxAlarmContent.IsEnabled = true;
                        tbMaxReleaseContent.IsEnabled = true;

                        tbMaxValue2.IsEnabled = false;
                        cbMaxAlarmLevel2.IsEnabled = false;
                        tbMaxAlarmContent2.IsEnabled = false;
                        tbMaxReleaseContent2.IsEnabled = false;
                        break;

                    // Type 2 enables everything except the two state texts, including both alarm
                    // tiers.
                    case 2:
                        tbState0.IsEnabled = false;
                        tbState1.IsEnabled = false;
                        tbUnit.IsEnabled = true;
                        tbSensitivity.IsEnabled = true;
                        tbChangeFactor.IsEnabled = true;
                        tbMaxLimit.IsEnabled = true;
                        tbMinLimit.IsEnabled = true;

                        tbMinValue2.IsEnabled = true;
                        cbMinAlarmLevel2.IsEnabled = true;
                        tbMinAlarmContent2.IsEnabled = true;
                        tbMinReleaseContent2.IsEnabled = true;

                        tbMinValue.IsEnabled = true;
                        cbMinAlarmLevel.IsEnabled = true;
                        tbMinAlarmContent.IsEnabled = true;
                        tbMinReleaseContent.IsEnabled = true;

                        tbMaxValue.IsEnabled = true;
                        cbMaxAlarmLevel.IsEnabled = true;
                        tbMaxAlarmContent.IsEnabled = true;
                        tbMaxReleaseContent.IsEnabled = true;

                        tbMaxValue2.IsEnabled = true;
                        cbMaxAlarmLevel2.IsEnabled = true;
                        tbMaxAlarmContent2.IsEnabled = true;
                        tbMaxReleaseContent2.IsEnabled = true;
                        break;

                    // Type 3 disables every type-specific control.
                    case 3:
                        tbState0.IsEnabled = false;
                        tbState1.IsEnabled = false;
                        tbUnit.IsEnabled = false;
                        tbSensitivity.IsEnabled = false;
                        tbChangeFactor.IsEnabled = false;
                        tbMaxLimit.IsEnabled = false;
                        tbMinLimit.IsEnabled = false;

                        tbMinValue2.IsEnabled = false;
                        cbMinAlarmLevel2.IsEnabled = false;
                        tbMinAlarmContent2.IsEnabled = false;
                        tbMinReleaseContent2.IsEnabled = false;

                        tbMinValue.IsEnabled = false;
                        cbMinAlarmLevel.IsEnabled = false;
                        tbMinAlarmContent.IsEnabled = false;
                        tbMinReleaseContent.IsEnabled = false;

                        tbMaxValue.IsEnabled = false;
                        cbMaxAlarmLevel.IsEnabled = false;
                        tbMaxAlarmContent.IsEnabled = false;
                        tbMaxReleaseContent.IsEnabled = false;

                        tbMaxValue2.IsEnabled = false;
                        cbMaxAlarmLevel2.IsEnabled = false;
                        tbMaxAlarmContent2.IsEnabled = false;
                        tbMaxReleaseContent2.IsEnabled = false;
                        break;

                }
            }

            // The comparison with true treats an unchecked or null radio as off, so the matching
            // text box is disabled.
            tbHistoryNormalPeriod.IsEnabled = rbPeriod.IsChecked == true;
            tbHistoryNormalThreshold.IsEnabled = rbThreshold.IsChecked == true;
        }

        /// <summary>
        /// Runs a script once in a new interpreter, so no globals carry over between checks. Two
        /// host functions from LuaLib are registered by reflection, and the global value is set to
        /// the string "0" before the script runs. Any exception from registration or execution
        /// reaches the calling button handler, which reports it.
        /// </summary>
        private void TestLua(string script)
        {
            LuaInterface lua = new LuaInterface();


            LuaLib luaLib = new LuaLib();

            // The Lua names are the lowercase forms of the LuaLib method names that GetMethod
            // looks up. Renaming those methods would break this registration.
            lua.RegisterFunction("getsignalvalue", luaLib, luaLib.GetType().GetMethod("GetSignalValue"));
            lua.RegisterFunction("getsignalvalue2", luaLib, luaLib.GetType().GetMethod("GetSignalValue2"));




            // Scripts that read value get this preset string instead of nil during the check.
            lua["value"] = "0";

            lua.DoString(script);
        }

        /// <summary>
        /// Fills the four alarm level combos from the alarm level records. Each combo starts with a
        /// blank, preselected entry whose Tag is null, so no level is chosen by default. It then
        /// gets one entry per record, showing LevelName with the record's No as Tag.
        /// </summary>
        private void InitAlarmLevel()
        {
            // The BLL call runs every time the dialog opens, so the level list reflects the stored
            // records at that moment.
            LanveNo.BLL.AlarmLevel bllAL = new LanveNo.BLL.AlarmLevel();
            var alList = bllAL.GetModelList(string.Empty);
            ComboBoxItem cbItem = new ComboBoxItem();

            cbItem = new ComboBoxItem();
            cbItem.Content = string.Empty;
            cbItem.Tag = null;
            cbItem.IsSelected = true;
            this.cbMinAlarmLevel2.Items.Add(cbItem);

            cbItem = new ComboBoxItem();
            cbItem.Content = string.Empty;
            cbItem.Tag = null;
            cbItem.IsSelected = true;
            this.cbMinAlarmLevel.Items.Add(cbItem);

            cbItem = new ComboBoxItem();
            cbItem.Content = string.Empty;
            cbItem.Tag = null;
            cbItem.IsSelected = true;
            this.cbMaxAlarmLevel.Items.Add(cbItem);

            cbItem = new ComboBoxItem();
            cbItem.Content = string.Empty;
            cbItem.Tag = null;
            cbItem.IsSelected = true;
            this.cbMaxAlarmLevel2.Items.Add(cbItem);

            foreach (var item in alList)
            {
                // A separate ComboBoxItem is made for each combo because a WPF element can belong
                // to only one ItemsControl at a time.
                cbItem = new ComboBoxItem();
                cbItem.Content = item.LevelName;
                cbItem.Tag = item.No;
                this.cbMinAlarmLevel2.Items.Add(cbItem);

                cbItem = new ComboBoxItem();
                cbItem.Content = item.LevelName;
                cbItem.Tag = item.No;
                this.cbMinAlarmLevel.Items.Add(cbItem);

                cbItem = new ComboBoxItem();
                cbItem.Content = item.LevelName;
                cbItem.Tag = item.No;
                this.cbMaxAlarmLevel.Items.Add(cbItem);

                cbItem = new ComboBoxItem();
                cbItem.Content = item.LevelName;
                cbItem.Tag = item.No;
                this.cbMaxAlarmLevel2.Items.Add(cbItem);
            }
        }

        /// <summary>
        /// DialogResult is set only after UpdateData succeeds, so ShowDialog returns true only when
        /// m_Signal holds validated input. A failed check leaves the dialog open for correction.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (!UpdateData())
                return;

            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Closes without setting DialogResult, so ShowDialog returns false and m_Signal keeps its
        /// defaults.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Re-runs the enable logic whenever the value type changes, including when UpdateGui
        /// selects it through SetComboBoxValue.
        /// </summary>
        private void cbValueType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EnableControls();
        }

        private void cbVirtual_Click(object sender, RoutedEventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Shared by both history radio buttons. Each click re-evaluates which history text box is
        /// editable.
        /// </summary>
        private void rb_Click(object sender, RoutedEventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Checks the read program by actually running it through TestLua. The success message only
        /// means that no exception was raised while it ran.
        /// </summary>
        private void btnExcute1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TestLua(tbReadProgram.Text);
                MessageBox.Show(string.Format("脚本检查通过！"));
            }
            catch (Exception err)
            {
                MessageBox.Show(string.Format("脚本检查错误！信息：{0}", err.Message));
            }
        }

        /// <summary>
        /// Same check as btnExcute1_Click, applied to the control command text.
        /// </summary>
        private void btnExcute2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TestLua(tbControlCommand.Text);
                MessageBox.Show(string.Format("脚本检查通过！"));
            }
            catch (Exception err)
            {
                MessageBox.Show(string.Format("脚本检查错误！信息：{0}", err.Message));
            }
        }
    }
}
