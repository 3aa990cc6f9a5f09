/*
 * Lets the user fill in a new signal for one piece of equipment and save it. The constructor
 * creates the signal with a fresh GUID and the given equipment id, then UpdateGui fills the lookup
 * combos and copies the signal's fields into the controls. Control events call EnableControls, so
 * only the inputs that apply to the chosen value type, virtual flag and history mode stay
 * editable. On OK, UpdateData runs every check first and writes the inputs into m_Signal only if
 * all pass; the BLL Signal object then adds it. The two script buttons run the read or control
 * script through a Lua interpreter to report errors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using LanveNo.BLL;
using LanveNo.Model;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// SignalAdd.xaml 的交互逻辑
    /// </summary>
    public partial class SignalAdd
    {
        /// <summary>
        /// The one signal this window edits, shared by UpdateGui (model to controls), UpdateData
        /// (controls to model) and btnOK_Click (save); it is set once in the constructor and never
        /// replaced.
        /// </summary>
        private LanveNo.Model.Signal m_Signal = null;

        /// <summary>
        /// InitializeComponent must run first, because UpdateGui and the methods it calls write to
        /// the named controls it creates.
        /// </summary>
        public SignalAdd(string equipmentId)
        {
            InitializeComponent();

            this.m_Signal = new LanveNo.Model.Signal();
            // A new GUID string gives the signal its id on the client side, so no id is entered in
            // the form.
            m_Signal.Id = Guid.NewGuid().ToString();
            m_Signal.EquipmentId = equipmentId;

            // Fills the form from the new signal's field values, so the controls start from
            // whatever defaults the model object holds.
            this.UpdateGui();
        }

        /// <summary>
        /// Copies m_Signal into the controls. The lookup lists are filled before any value is
        /// selected in them, and EnableControls runs last so the enabled state matches the loaded
        /// values.
        /// </summary>
        private void UpdateGui()
        {
            // Must come before the SetComboBoxValue calls on the four alarm-level combos below,
            // since those combos have no items until this runs.
            this.InitAlarmLevel();
            this.cmbSendType.ItemsSource = SendTypeItem.GetALL();
            
            this.tbName.Text = m_Signal.Name;
            this.cbEnable.IsChecked = m_Signal.Enable;
            this.cbVirtual.IsChecked = m_Signal.Virtual;
            this.cbReadable.IsChecked = m_Signal.Readable;
            this.cbWriteable.IsChecked = m_Signal.Writeable;
            // ValueType is turned into a string to match against the combo's items; UpdateData
            // later reads it back and parses it with int.Parse.
            Validator.SetComboBoxValue(this.cbValueType, m_Signal.ValueType.ToString());
            this.tbState0.Text = m_Signal.State0;
            this.tbState1.Text = m_Signal.State1;
            this.tbUnit.Text = m_Signal.Unit;
            // Nullable numbers are shown as empty text when they have no value, which is also what
            // the "or empty" checks in UpdateData accept back.
            this.tbSensitivity.Text = m_Signal.Sensitivity.HasValue ? m_Signal.Sensitivity.Value.ToString() : string.Empty;
            this.tbChangeFactor.Text = m_Signal.ChangeFactor.HasValue ? m_Signal.ChangeFactor.Value.ToString() : string.Empty;
            this.tbMaxLimit.Text = m_Signal.MaxLimit.HasValue ? m_Signal.MaxLimit.Value.ToString() : string.Empty;
            this.tbMinLimit.Text = m_Signal.MinLimit.HasValue ? m_Signal.MinLimit.Value.ToString() : string.Empty;
            this.tbInitialValue.Text = m_Signal.InitialValue;
            this.tbChannelNo.Text = m_Signal.ChannelNo;
            this.tbRemark.Text = m_Signal.Remark;
            this.tbReadProgram.Text = m_Signal.ReadProgram;
            this.tbControlCommand.Text = m_Signal.ControlCommand;
            List<int> sendTypeLst = new List<int>();
            // SendType is a comma-separated list of ints. A null value is split like an empty
            // string, which gives one empty entry that the whitespace check below skips. For
            // example "1,,3" gives the list [1, 3]. Every nonblank entry must parse as an int, or
            // int.Parse throws.
            string[] sendTypes = m_Signal.SendType == null ? string.Empty.Split(new char[] { ',' }) : m_Signal.SendType.Split(new char[] { ',' });
            foreach (string sendType in sendTypes)
            {
                if (!string.IsNullOrWhiteSpace(sendType))
                    sendTypeLst.Add(int.Parse(sendType));
            }
            // The parsed list becomes the combo's selection; UpdateData reads the same EditValue
            // back as an IList and joins it into the same comma format.
            this.cmbSendType.EditValue = sendTypeLst;

            this.cbEnableHistory.IsChecked = m_Signal.EnableHistory;
            // Which radio button is checked follows from which history value is present, and
            // UpdateData stores only the value whose radio button is checked, so the two stay in
            // step across a load and a save.
            if (m_Signal.HistoryNormalThreshold.HasValue)
            {
                this.rbThreshold.IsChecked = true;
                this.tbHistoryNormalThreshold.Text = m_Signal.HistoryNormalThreshold.ToString();
            }
            else
            {
                this.rbThreshold.IsChecked = false;
                this.tbHistoryNormalThreshold.Text = string.Empty;
            }
            if (m_Signal.HistoryNormalPeriod.HasValue)
            {
                this.rbPeriod.IsChecked = true;
                this.tbHistoryNormalPeriod.Text = m_Signal.HistoryNormalPeriod.Value.ToString();
            }
            else
            {
                this.rbPeriod.IsChecked = false;
                this.tbHistoryNormalPeriod.Text = string.Empty;
            }
            this.cbEnableAlarm.IsChecked = m_Signal.EnableAlarm;
            this.tbMinValue2.Text = m_Signal.MinValue2.HasValue ? m_Signal.MinValue2.Value.ToString() : string.Empty;
            // The four alarm groups (MinValue2, MinValue, MaxValue, MaxValue2) each have a limit,
            // a level combo, an alarm text and a release text, and they are loaded the same way.
            Validator.SetComboBoxValue(this.cbMinAlarmLevel2, m_Signal.MinAlarmLevel2);
            this.tbMinAlarmContent2.Text = m_Signal.MinAlarmContent2;
            this.tbMinReleaseContent2.Text = m_Signal.MinReleaseContent2;
            this.tbMinValue.Text = m_Signal.MinValue.HasValue ? m_Signal.MinValue.Value.ToString() : string.Empty;
            Validator.SetComboBoxValue(this.cbMinAlarmLevel, m_Signal.MinAlarmLevel);
            this.tbMinAlarmContent.Text = m_Signal.MinAlarmContent;
            this.tbMinReleaseContent.Text = m_Signal.MinReleaseContent;
            this.tbMaxValue.Text = m_Signal.MaxValue.HasValue ? m_Signal.MaxValue.Value.ToString() : string.Empty;
            Validator.SetComboBoxValue(this.cbMaxAlarmLevel, m_Signal.MaxAlarmLevel);
            this.tbMaxAlarmContent.Text = m_Signal.MaxAlarmContent;
            this.tbMaxReleaseContent.Text = m_Signal.MaxReleaseContent;
            this.tbMaxValue2.Text = m_Signal.MaxValue2.HasValue ? m_Signal.MaxValue2.Value.ToString() : string.Empty;
            Validator.SetComboBoxValue(this.cbMaxAlarmLevel2, m_Signal.MaxAlarmLevel2);
            this.tbMaxAlarmContent2.Text = m_Signal.MaxAlarmContent2;
            this.tbMaxReleaseContent2.Text = m_Signal.MaxReleaseContent2;

            // Done last so the enabled state matches the value type and flags just loaded.
            this.EnableControls();
        }

        /// <summary>
        /// Returns false after showing a message at the first check that fails. Every check runs
        /// before any field is written, so a rejected input leaves m_Signal as it was. Returns true
        /// once all fields, including SendType, have been copied.
        /// </summary>
        private bool UpdateData()
        {
            if (string.IsNullOrEmpty(this.tbName.Text))
            {
                MessageBox.Show("名称不能为空！");
                return false;
            }
            if (this.cbValueType.SelectedItem == null)
            {
                MessageBox.Show("数据类型不能为空！");
                return false;
            }
            // The channel number is required only when the virtual box is unchecked; a null
            // IsChecked counts as unchecked here.
            if (this.cbVirtual.IsChecked != true)
                if (string.IsNullOrEmpty(this.tbChannelNo.Text))
                {
                    MessageBox.Show("非虚拟信号的通道号不能为空！");
                    return false;
                }
            // The alarm delay, history period and history threshold are checked for every value
            // type, even though which history value is stored depends on the radio buttons.
            if (!Validator.IsTextBoxIntOrNull(tbAlarmDelay))
            {
                MessageBox.Show("告警延时只能为空或者整数！");
                return false;
            }
            if (!Validator.IsTextBoxIntOrNull(this.tbHistoryNormalPeriod))
            {
                MessageBox.Show("历史记录正常存储周期只能为空或者整数！");
                return false;
            }
            if (!Validator.IsTextBoxDecimalOrNull(this.tbHistoryNormalThreshold))
            {
                MessageBox.Show("历史记录正常存储幅度只能为空或数字！");
                return false;
            }

            // Safe to parse here only because the SelectedItem null check above has already
            // returned false for an empty selection.
            Int32 valueType = int.Parse(Validator.GetComboBoxValue(this.cbValueType));
            switch (valueType)
            {
                case 1:
                    // An alarm group is checked only when any one of its four inputs is filled in;
                    // then all four are required. For example, with only tbMinAlarmContent filled,
                    // the group is checked and fails first on tbMinValue, so the low-limit message
                    // is shown.
                    if (!string.IsNullOrEmpty(this.tbMinValue.Text) ||
                        !string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMinAlarmLevel)) ||
                        !string.IsNullOrEmpty(this.tbMinAlarmContent.Text) ||
                        !string.IsNullOrEmpty(this.tbMinReleaseContent.Text))
                    {
                        if (!Validator.IsTextBoxDecimal(this.tbMinValue))
                        {
                            MessageBox.Show("低告警界限只能为空或者数字！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMinAlarmLevel)))
                        {
                            MessageBox.Show("低告警级别不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMinAlarmContent.Text))
                        {
                            MessageBox.Show("低告警提示不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMinReleaseContent.Text))
                        {
                            MessageBox.Show("低解除提示不能为空！");
                            return false;
                        }
                    }
                    // Same all-or-nothing rule for the Max group. Value type 1 checks only the Min
                    // and Max groups, which matches the groups EnableControls leaves enabled for
                    // that type.
                    if (!string.IsNullOrEmpty(this.tbMaxValue.Text) ||
                        !string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMaxAlarmLevel)) ||
                        !string.IsNullOrEmpty(this.tbMaxAlarmContent.Text) ||
                        !string.IsNullOrEmpty(this.tbMaxReleaseContent.Text))
                    {
                        if (!Validator.IsTextBoxDecimal(this.tbMaxValue))
                        {
                            MessageBox.Show("高告警界限只能为空或者数字！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMaxAlarmLevel)))
                        {
                            MessageBox.Show("高告警级别不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMaxAlarmContent.Text))
                        {
                            MessageBox.Show("高告警提示不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMaxReleaseContent.Text))
                        {
                            MessageBox.Show("高解除提示不能为空！");
                            return false;
                        }
                    }
                    break;
                // Value type 2 requires a sensitivity and allows the change factor and both limits
                // to be empty, then checks all four alarm groups with the same all-or-nothing
                // rule.
                case 2:
                    // This check has no "or empty" variant, so an empty sensitivity is rejected;
                    // decimal.Parse in the write-back below depends on it.
                    if (!Validator.IsTextBoxDecimal(this.tbSensitivity))
                    {
                        MessageBox.Show("灵敏度必须为数字！");
                        return false;
                    }
                    if (!Validator.IsTextBoxDecimalOrNull(this.tbChangeFactor))
                    {
                        MessageBox.Show("变比必须为空或者数字！");
                        return false;
                    }
                    if (!Validator.IsTextBoxDecimalOrNull(this.tbMaxLimit))
                    {
                        MessageBox.Show("最大值必须为空或数字！");
                        return false;
                    }
                    if (!Validator.IsTextBoxDecimalOrNull(this.tbMinLimit))
                    {
                        MessageBox.Show("最小值必须为空或数字！");
                        return false;
                    }
                    // The MinValue2 group is checked only for value type 2, the only type for
                    // which EnableControls enables it.
                    if (!string.IsNullOrEmpty(this.tbMinValue2.Text) ||
                        !string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMinAlarmLevel2)) ||
                        !string.IsNullOrEmpty(this.tbMinAlarmContent2.Text) ||
                        !string.IsNullOrEmpty(this.tbMinReleaseContent2.Text))
                    {
                        if (!Validator.IsTextBoxDecimal(this.tbMinValue2))
                        {
                            MessageBox.Show("低低告警界限只能为空或者数字！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMinAlarmLevel2)))
                        {
                            MessageBox.Show("低低告警级别不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMinAlarmContent2.Text))
                        {
                            MessageBox.Show("低低告警提示不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMinReleaseContent2.Text))
                        {
                            MessageBox.Show("低低解除提示不能为空！");
                            return false;
                        }
                    }
                    if (!string.IsNullOrEmpty(this.tbMinValue.Text) ||
                        !string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMinAlarmLevel)) ||
                        !string.IsNullOrEmpty(this.tbMinAlarmContent.Text) ||
                        !string.IsNullOrEmpty(this.tbMinReleaseContent.Text))
                    {
                        if (!Validator.IsTextBoxDecimal(this.tbMinValue))
                        {
                            MessageBox.Show("低告警界限只能为空或者数字！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMinAlarmLevel)))
                        {
                            MessageBox.Show("低告警级别不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMinAlarmContent.Text))
                        {
                            MessageBox.Show("低告警提示不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMinReleaseContent.Text))
                        {
                            MessageBox.Show("低解除提示不能为空！");
                            return false;
                        }
                    }
                    if (!string.IsNullOrEmpty(this.tbMaxValue.Text) ||
                        !string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMaxAlarmLevel)) ||
                        !string.IsNullOrEmpty(this.tbMaxAlarmContent.Text) ||
                        !string.IsNullOrEmpty(this.tbMaxReleaseContent.Text))
                    {
                        if (!Validator.IsTextBoxDecimal(this.tbMaxValue))
                        {
                            MessageBox.Show("高告警界限只能为空或者数字！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMaxAlarmLevel)))
                        {
                            MessageBox.Show("高告警级别不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMaxAlarmContent.Text))
                        {
                            MessageBox.Show("高告警提示不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMaxReleaseContent.Text))
                        {
                            MessageBox.Show("高解除提示不能为空！");
                            return false;
                        }
                    }
                    if (!string.IsNullOrEmpty(this.tbMaxValue2.Text) ||
                        !string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMaxAlarmLevel2)) ||
                        !string.IsNullOrEmpty(this.tbMaxAlarmContent2.Text) ||
                        !string.IsNullOrEmpty(this.tbMaxReleaseContent2.Text))
                    {
                        if (!Validator.IsTextBoxDecimal(this.tbMaxValue2))
                        {
                            MessageBox.Show("高高告警界限只能为空或者数字！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(Validator.GetComboBoxValue(this.cbMaxAlarmLevel2)))
                        {
                            MessageBox.Show("高高告警级别不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMaxAlarmContent2.Text))
                        {
                            MessageBox.Show("高高告警提示不能为空！");
                            return false;
                        }
                        if (string.IsNullOrEmpty(this.tbMaxReleaseContent2.Text))
                        {
                            MessageBox.Show("高高解除提示不能为空！");
                            return false;
                        }
                    }
                    break;
                // Value type 3 adds no checks; its write-back below clears every type-specific
                // field. A value type outside 1 to 3 matches no case in either switch and leaves
                // those fields unchanged.
                case 3:
                    break;
            }

            this.m_Signal.Name = this.tbName.Text;
            // IsChecked.Value is read directly here, so these check boxes are expected to hold
            // true or false, not null, by this point.
            this.m_Signal.Enable = this.cbEnable.IsChecked.Value;
            this.m_Signal.Virtual = this.cbVirtual.IsChecked.Value;
            this.m_Signal.Readable = this.cbReadable.IsChecked.Value;
            this.m_Signal.Writeable = this.cbWriteable.IsChecked.Value;
            this.m_Signal.ValueType = valueType;
            this.m_Signal.InitialValue = this.tbInitialValue.Text;
            // A virtual signal is stored with a null channel number, even if text is left in the
            // now disabled channel box.
            if (this.m_Signal.Virtual)
                this.m_Signal.ChannelNo = null;
            else
                this.m_Signal.ChannelNo = this.tbChannelNo.Text;
            this.m_Signal.Remark = this.tbRemark.Text;
            this.m_Signal.ReadProgram = this.tbReadProgram.Text;
            this.m_Signal.ControlCommand = this.tbControlCommand.Text;
            this.m_Signal.EnableHistory = this.cbEnableHistory.IsChecked.Value;
            // Only the history value whose radio button is checked is stored; the other is set to
            // null, so at most one of period and threshold is stored if the buttons are exclusive.
            if (this.rbPeriod.IsChecked == true)
                this.m_Signal.HistoryNormalPeriod = Validator.GetTextBoxIntNullable(this.tbHistoryNormalPeriod);
            else
                this.m_Signal.HistoryNormalPeriod = null;
            if (this.rbThreshold.IsChecked == true)
                this.m_Signal.HistoryNormalThreshold = Validator.GetTextBoxDecimalNullable(this.tbHistoryNormalThreshold);
            else
                this.m_Signal.HistoryNormalThreshold = null;
            this.m_Signal.EnableAlarm = this.cbEnableAlarm.IsChecked.Value;
            // The alarm delay is written for every value type and is left null when the box is
            // empty.
            this.m_Signal.AlarmDelay = Validator.GetTextBoxIntNullable(this.tbAlarmDelay);

            // Second pass over the value type: copies the fields that apply to it and sets every
            // other type-specific field to null, so values typed before the type was changed do
            // not reach the saved signal.
            switch (valueType)
            {
                // Value type 1 keeps State0 and State1 and the Min and Max alarm groups; the
                // analog-style fields and both "2" groups are cleared.
                case 1:
                    this.m_Signal.State0 = this.tbState0.Text;
                    this.m_Signal.State1 = this.tbState1.Text;
                    this.m_Signal.Unit = null;
                    this.m_Signal.Sensitivity = null;
                    this.m_Signal.ChangeFactor = null;
                    this.m_Signal.MaxLimit = null;
                    this.m_Signal.MinLimit = null;

                    this.m_Signal.MinValue2 = null;
                    this.m_Signal.MinAlarmLevel2 = null;
                    this.m_Signal.MinAlarmContent2 = null;
                    this.m_Signal.MinReleaseContent2 = null;

                    // A group's level and texts are kept only when its limit parsed to a value;
                    // otherwise all three are nulled. The level is taken from the selected combo
                    // item's value via int.Parse, which the validation above has required to be
                    // nonempty whenever the limit is filled.
                    this.m_Signal.MinValue = Validator.GetTextBoxDecimalNullable(this.tbMinValue);
                    if (this.m_Signal.MinValue != null)
                    {
                        this.m_Signal.MinAlarmLevel = int.Parse(Validator.GetComboBoxValue(this.cbMinAlarmLevel));
                        this.m_Signal.MinAlarmContent = this.tbMinAlarmContent.Text;
                        this.m_Signal.MinReleaseContent = this.tbMinReleaseContent.Text;
                    }
                    else
                    {
                        this.m_Signal.MinAlarmLevel = null;
                        this.m_Signal.MinAlarmContent = null;
                        this.m_Signal.MinReleaseContent = null;
                    }

                    this.m_Signal.MaxValue = Validator.GetTextBoxDecimalNullable(this.tbMaxValue);
                    if (this.m_Signal.MaxValue != null)
                    {
                        this.m_Signal.MaxAlarmLevel = int.Parse(Validator.GetComboBoxValue(this.cbMaxAlarmLevel));
                        this.m_Signal.MaxAlarmContent = this.tbMaxAlarmContent.Text;
                        this.m_Signal.MaxReleaseContent = this.tbMaxReleaseContent.Text;
                    }
                    else
                    {
                        this.m_Signal.MaxAlarmLevel = null;
                        this.m_Signal.MaxAlarmContent = null;
                        this.m_Signal.MaxReleaseContent = null;
                    }

                    this.m_Signal.MaxValue2 = null;
                    this.m_Signal.MaxAlarmLevel2 = null;
                    this.m_Signal.MaxAlarmContent2 = null;
                    this.m_Signal.MaxReleaseContent2 = null;
                    break;
                // Value type 2 keeps the unit, scaling and range fields and all four alarm groups,
                // and clears State0 and State1.
                case 2:
                    this.m_Signal.State0 = null;
                    this.m_Signal.State1 = null;
                    this.m_Signal.Unit = this.tbUnit.Text;
                    // Parsed directly because the type 2 validation has already required a decimal
                    // here.
                    this.m_Signal.Sensitivity = decimal.Parse(this.tbSensitivity.Text);
                    this.m_Signal.ChangeFactor = Validator.GetTextBoxDecimalNullable(this.tbChangeFactor);
                    this.m_Signal.MaxLimit = Validator.GetTextBoxDecimalNullable(this.tbMaxLimit);
                    this.m_Signal.MinLimit = Validator.GetTextBoxDecimalNullable(this.tbMinLimit);

                    // Each of the four groups follows the same rule: limit present, so store level
                    // and texts; limit empty, so null all four fields.
                    this.m_Signal.MinValue2 = Validator.GetTextBoxDecimalNullable(this.tbMinValue2);
                    if (this.m_Signal.MinValue2 != null)
                    {
                        this.m_Signal.MinAlarmLevel2 = int.Parse(Validator.GetComboBoxValue(this.cbMinAlarmLevel2));
                        this.m_Signal.MinAlarmContent2 = this.tbMinAlarmContent2.Text;
                        this.m_Signal.MinReleaseContent2 = this.tbMinReleaseContent2.Text;
                    }
                    else
                    {
                        this.m_Signal.MinAlarmLevel2 = null;
                        this.m_Signal.MinAlarmContent2 = null;
                        this.m_Signal.MinReleaseContent2 = null;
                    }

                    this.m_Signal.MinValue = Validator.GetTextBoxDecimalNullable(this.tbMinValue);
                    if (this.m_Signal.MinValue != null)
                    {
                        this.m_Signal.MinAlarmLevel = int.Parse(Validator.GetComboBoxValue(this.cbMinAlarmLevel));
                        this.m_Signal.MinAlarmContent = this.tbMinAlarmContent.Text;
                        this.m_Signal.MinReleaseContent = this.tbMinReleaseContent.Text;
                    }
                    else
                    {
                        this.m_Signal.MinAlarmLevel = null;
                        this.m_Signal.MinAlarmContent = null;
                        this.m_Signal.MinReleaseContent = null;
                    }

                    this.m_Signal.MaxValue = Validator.GetTextBoxDecimalNullable(this.tbMaxValue);
                    if (this.m_Signal.MaxValue != null)
                    {
                        this.m_Signal.MaxAlarmLevel = int.Parse(Validator.GetComboBoxValue(this.cbMaxAlarmLevel));
                        this.m_Signal.MaxAlarmContent = this.tbMaxAlarmContent.Text;
                        this.m_Signal.MaxReleaseContent = this.tbMaxReleaseContent.Text;
                    }
                    else
                    {
                        this.m_Signal.MaxAlarmLevel = null;
                        this.m_Signal.MaxAlarmContent = null;
                        this.m_Signal.MaxReleaseContent = null;
                    }

                    this.m_Signal.MaxValue2 = Validator.GetTextBoxDecimalNullable(this.tbMaxValue2);
                    if (this.m_Signal.MaxValue2 != null)
                    {
                        this.m_Signal.MaxAlarmLevel2 = int.Parse(Validator.GetComboBoxValue(this.cbMaxAlarmLevel2));
                        this.m_Signal.MaxAlarmContent2 = this.tbMaxAlarmContent2.Text;
                        this.m_Signal.MaxReleaseContent2 = this.tbMaxReleaseContent2.Text;
                    }
                    else
                    {
                        this.m_Signal.MaxAlarmLevel2 = null;
                        this.m_Signal.MaxAlarmContent2 = null;
                        this.m_Signal.MaxReleaseContent2 = null;
                    }
                    break;
                // Value type 3 keeps none of the type-specific fields; every state, scaling, range
                // and alarm field is set to null.
                case 3:
                    this.m_Signal.State0 = null;
                    this.m_Signal.State1 = null;
                    this.m_Signal.Unit = null;
                    this.m_Signal.Sensitivity = null;
                    this.m_Signal.ChangeFactor = null;
                    this.m_Signal.MaxLimit = null;
                    this.m_Signal.MinLimit = null;
                    this.m_Signal.MinValue2 = null;
                    this.m_Signal.MinAlarmLevel2 = null;
                    this.m_Signal.MinAlarmContent2 = null;
                    this.m_Signal.MinReleaseContent2 = null;

                    this.m_Signal.MinValue = null;
                    this.m_Signal.MinAlarmLevel = null;
                    this.m_Signal.MinAlarmContent = null;
                    this.m_Signal.MinReleaseContent = null;

                    this.m_Signal.MaxValue = null;
                    this.m_Signal.MaxAlarmLevel = null;
                    this.m_Signal.MaxAlarmContent = null;
                    this.m_Signal.MaxReleaseContent = null;

                    this.m_Signal.MaxValue2 = null;
                    this.m_Signal.MaxAlarmLevel2 = null;
                    this.m_Signal.MaxAlarmContent2 = null;
                    this.m_Signal.MaxReleaseContent2 = null;
                    break;
            }

            // Rebuilds SendType from the selected items. For example, a selection of 1 and 3
            // builds "1,3," and the trailing comma is then removed to give "1,3"; no selection or
            // a non-list EditValue gives an empty string.
            IList selectedSendTypes = this.cmbSendType.EditValue as IList;
            StringBuilder sb = new StringBuilder();
            if (selectedSendTypes != null)
                foreach (object obj in selectedSendTypes)
                {
                    sb.Append(obj.ToString() + ",");
                } 
            // Removing only when the builder is nonempty keeps an empty selection from failing on
            // a negative index.
            if(sb.Length>0)
                sb.Remove(sb.Length-1, 1);
            this.m_Signal.SendType = sb.ToString();
            return true;
        }

        /// <summary>
        /// Sets which inputs are editable from the current virtual flag, value type and history
        /// radio buttons. It only enables or disables controls; text left in a disabled control
        /// stays there and is discarded or nulled by UpdateData.
        /// </summary>
        private void EnableControls()
        {
            if (this.cbVirtual.IsChecked == true)
                this.tbChannelNo.IsEnabled=false;
            else
                this.tbChannelNo.IsEnabled=true;

            // With no value type selected the type-specific controls keep their current state;
            // once one is selected its value is parsed as an int.
            if (this.cbValueType.SelectedItem != null)
            {
                switch (int.Parse(Validator.GetComboBoxValue(this.cbValueType)))
                {
                    // Value type 1 enables the state texts and the Min and Max alarm groups only,
                    // matching the groups UpdateData checks and stores for that type.
                    case 1:
                        this.tbState0.IsEnabled = true;
                        this.tbState1.IsEnabled = true;
                        this.tbUnit.IsEnabled = false;
                        this.tbSensitivity.IsEnabled = false;
                        this.tbChangeFactor.IsEnabled = false;
                        this.tbMaxLimit.IsEnabled = false;
                        this.tbMinLimit.IsEnabled = false;

                        this.tbMinValue2.IsEnabled = false;
                        this.cbMinAlarmLevel2.IsEnabled = false;
                        this.tbMinAlarmContent2.IsEnabled = false;
                        this.tbMinReleaseContent2.IsEnabled = false;

                        this.tbMinValue.IsEnabled = true;
                        this.cbMinAlarmLevel.IsEnabled = true;
                        this.tbMinAlarmContent.IsEnabled = true;
                        this.tbMinReleaseContent.IsEnabled = true;

                        this.tbMaxValue.IsEnabled = true;
                        this.cbMaxAlarmLevel.IsEnabled = true;
                        this.tbMaxAlarmContent.IsEnabled = true;
                        this.tbMaxReleaseContent.IsEnabled = true;

                        this.tbMaxValue2.IsEnabled = false;
                        this.cbMaxAlarmLevel2.IsEnabled = false;
                        this.tbMaxAlarmContent2.IsEnabled = false;
                        this.tbMaxReleaseContent2.IsEnabled = false;
                        break;
                    // Value type 2 enables the unit, scaling and range inputs and all four alarm
                    // groups, and disables the state texts.
                    case 2:
                        this.tbState0.IsEnabled = false;
                        this.tbState1.IsEnabled = false;
                        this.tbUnit.IsEnabled = true;
                        this.tbSensitivity.IsEnabled = true;
                        this.tbChangeFactor.IsEnabled = true;
                        this.tbMaxLimit.IsEnabled = true;
                        this.tbMinLimit.IsEnabled = true;

                        this.tbMinValue2.IsEnabled = true;
                        this.cbMinAlarmLevel2.IsEnabled = true;
                        this.tbMinAlarmContent2.IsEnabled = true;
                        this.tbMinReleaseContent2.IsEnabled = true;

                        this.tbMinValue.IsEnabled = true;
                        this.cbMinAlarmLevel.IsEnabled = true;
                        this.tbMinAlarmContent.IsEnabled = true;
                        this.tbMinReleaseContent.IsEnabled = true;

                        this.tbMaxValue.IsEnabled = true;
                        this.cbMaxAlarmLevel.IsEnabled = true;
                        this.tbMaxAlarmContent.IsEnabled = true;
                        this.tbMaxReleaseContent.IsEnabled = true;

                        this.tbMaxValue2.IsEnabled = true;
                        this.cbMaxAlarmLevel2.IsEnabled = true;
                        this.tbMaxAlarmContent2.IsEnabled = true;
                        this.tbMaxReleaseContent2.IsEnabled = true;
                        break;
                    // Value type 3 disables every type-specific input, matching the write-back
                    // that nulls them all.
                    case 3:
                        this.tbState0.IsEnabled = false;
                        this.tbState1.IsEnabled = false;
                        this.tbUnit.IsEnabled = false;
                        this.tbSensitivity.IsEnabled = false;
                        this.tbChangeFactor.IsEnabled = false;
                        this.tbMaxLimit.IsEnabled = false;
                        this.tbMinLimit.IsEnabled = false;

                        this.tbMinValue2.IsEnabled = false;
                        this.cbMinAlarmLevel2.IsEnabled = false;
                        this.tbMinAlarmContent2.IsEnabled = false;
                        this.tbMinReleaseContent2.IsEnabled = false;

                        this.tbMinValue.IsEnabled = false;
                        this.cbMinAlarmLevel.IsEnabled = false;
                        this.tbMinAlarmContent.IsEnabled = false;
                        this.tbMinReleaseContent.IsEnabled = false;

                        this.tbMaxValue.IsEnabled = false;
                        this.cbMaxAlarmLevel.IsEnabled = false;
                        this.tbMaxAlarmContent.IsEnabled = false;
                        this.tbMaxReleaseContent.IsEnabled = false;

                        this.tbMaxValue2.IsEnabled = false;
                        this.cbMaxAlarmLevel2.IsEnabled = false;
                        this.tbMaxAlarmContent2.IsEnabled = false;
                        this.tbMaxReleaseContent2.IsEnabled = false;
                        break;
                }
            }

            // Each history text box is editable only while its own radio button is checked; a null
            // IsChecked counts as unchecked.
            this.tbHistoryNormalPeriod.IsEnabled = this.rbPeriod.IsChecked == true;
            this.tbHistoryNormalThreshold.IsEnabled = this.rbThreshold.IsChecked == true;
        }

        /// <summary>
        /// Runs the script once in a new interpreter so that errors surface as exceptions; the
        /// callers catch them and show the message. Nothing from the run is kept or returned.
        /// </summary>
        private void TestLua(string script)
        {
            SharpLua.LuaInterface lua = new SharpLua.LuaInterface();
            LuaLib luaLib = new LuaLib();
            // Both functions are registered on one LuaLib instance and found by method name
            // through reflection, so the script can call getsignalvalue and getsignalvalue2.
            lua.RegisterFunction("getsignalvalue", luaLib, luaLib.GetType().GetMethod("GetSignalValue"));
            lua.RegisterFunction("getsignalvalue2", luaLib, luaLib.GetType().GetMethod("GetSignalValue2"));
            // The global "value" is set to the string "0" before the script runs, so a script that
            // reads it finds a value during the check.
            lua["value"] = "0";
            lua.DoString(script);
        }

        /// <summary>
        /// Loads every alarm level through the BLL and fills the four alarm-level combos with the
        /// same list. Items are appended, not replaced, so this must run only once per window.
        /// </summary>
        private void InitAlarmLevel()
        {
            LanveNo.BLL.AlarmLevel bll = new LanveNo.BLL.AlarmLevel();
            List<LanveNo.Model.AlarmLevel> lst = bll.GetModelList(string.Empty);

            // Each combo first gets an empty, preselected item with a null Tag, so "no level" is a
            // valid choice and is the starting selection.
            ComboBoxItem cbi = new ComboBoxItem();
            cbi = new ComboBoxItem();
            cbi.Content = string.Empty;
            cbi.Tag = null;
            cbi.IsSelected = true;
            this.cbMinAlarmLevel2.Items.Add(cbi);

            cbi = new ComboBoxItem();
            cbi.Content = string.Empty;
            cbi.Tag = null;
            cbi.IsSelected = true;
            this.cbMinAlarmLevel.Items.Add(cbi);

            cbi = new ComboBoxItem();
            cbi.Content = string.Empty;
            cbi.Tag = null;
            cbi.IsSelected = true;
            this.cbMaxAlarmLevel.Items.Add(cbi);

            cbi = new ComboBoxItem();
            cbi.Content = string.Empty;
            cbi.Tag = null;
            cbi.IsSelected = true;
            this.cbMaxAlarmLevel2.Items.Add(cbi);

            // A new ComboBoxItem is built for each combo because a WPF element can belong to only
            // one items control. Content shows the level name and Tag holds the level number.
            foreach (LanveNo.Model.AlarmLevel item in lst)
            {
                cbi = new ComboBoxItem();
                cbi.Content = item.LevelName;
                cbi.Tag = item.No;
                this.cbMinAlarmLevel2.Items.Add(cbi);

                cbi = new ComboBoxItem();
                cbi.Content = item.LevelName;
                cbi.Tag = item.No;
                this.cbMinAlarmLevel.Items.Add(cbi);

                cbi = new ComboBoxItem();
                cbi.Content = item.LevelName;
                cbi.Tag = item.No;
                this.cbMaxAlarmLevel.Items.Add(cbi);

                cbi = new ComboBoxItem();
                cbi.Content = item.LevelName;
                cbi.Tag = item.No;
                this.cbMaxAlarmLevel2.Items.Add(cbi);
            }
        }

        /// <summary>
        /// Saves only when UpdateData returns true; on false the message has already been shown and
        /// the window stays open for corrections.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (!this.UpdateData())
                return;
            // The signal is added through the BLL only after UpdateData has copied every input
            // into it.
            LanveNo.BLL.Signal bll = new LanveNo.BLL.Signal();
            bll.Add(m_Signal);
            // Setting DialogResult to true tells the caller of ShowDialog that a signal was added.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Closes without setting DialogResult and without calling UpdateData, so nothing is added.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reapplies the enabled state whenever the value type changes; the same applies to the
        /// virtual box and the history radio buttons below.
        /// </summary>
        private void cbValueType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.EnableControls();
        }

        private void cbVirtual_Click(object sender, RoutedEventArgs e)
        {
            this.EnableControls();
        }

        private void rb_Click(object sender, RoutedEventArgs e)
        {
            this.EnableControls();
        }

        /// <summary>
        /// Checks the read program by running it through TestLua; any exception is caught and its
        /// message shown, otherwise a pass message is shown.
        /// </summary>
        private void btnExcute1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.TestLua(this.tbReadProgram.Text);
                MessageBox.Show(string.Format("脚本检查通过！"));
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(string.Format("脚本检查错误！信息：{0}", ex.Message));
            }
        }

        /// <summary>
        /// Same check as above, applied to the control command script.
        /// </summary>
        private void btnExcute2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.TestLua(this.tbControlCommand.Text);
                MessageBox.Show(string.Format("脚本检查通过！"));
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(string.Format("脚本检查错误！信息：{0}", ex.Message));
            }
        }
    }
}
