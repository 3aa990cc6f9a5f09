/*
 * Edits one signal in a dialog. The constructor loads the signal model through the business layer,
 * and UpdateGui copies its fields into the controls. On OK, btnOK_Click calls UpdateData, which
 * validates the controls and copies them back before the model is saved with Update. The model
 * lives in m_Signal, which all of these steps share, and UpdateData runs every check before it
 * writes any field, so a rejected save leaves m_Signal unchanged. The value type (switch, analog
 * or multi-switch) decides which fields are checked, which are saved or cleared, and, through
 * EnableControls, which controls can be edited. Two buttons run the read program or the control
 * command in a fresh Lua interpreter to check the script before saving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using SharpLua;
using LanveNo.Model;
using DevExpress.Xpf.Core;
using System.Text;
using LanveNo.BLL;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// SignalEdit.xaml 的交互逻辑
    /// </summary>
    public partial class SignalEdit : DXWindow
    {
        /// <summary>
        /// The signal being edited. It is loaded once in the constructor, filled from the controls
        /// by UpdateData and passed to Update on OK. Every other method reads or writes this one
        /// instance.
        /// </summary>
        private LanveNo.Model.Signal m_Signal;

        /// <summary>
        /// Both ids select the signal through GetModel. InitializeComponent runs first because
        /// UpdateGui writes into the XAML controls, which must already exist.
        /// </summary>
        public SignalEdit(string equipmentId,string signalId)
        {
            InitializeComponent();

            var signal = new LanveNo.BLL.Signal();
            // UpdateGui dereferences m_Signal without a null check, so a model must come back for
            // the given ids.
            m_Signal = signal.GetModel(equipmentId,signalId);

            UpdateGui();
        }

        /// <summary>
        /// Copies every field of m_Signal into its control, then applies the enabled states for the
        /// loaded value type and virtual flag.
        /// </summary>
        private void UpdateGui()
        {
            // The alarm level combo boxes must hold their items before SetComboBoxValue selects
            // the stored levels below. The send type list likewise needs its ItemsSource before
            // its EditValue is set at the end.
            InitAlarmLevel();
            cmbSendType.ItemsSource = SendTypeItem.GetALL();

            tbName.Text = m_Signal.Name;

            cbEnable.IsChecked = m_Signal.Enable;
            cbVirtual.IsChecked = m_Signal.Virtual;
            cbReadable.IsChecked = m_Signal.Readable;
            cbWriteable.IsChecked = m_Signal.Writeable;

            // The value type is matched by its integer text, the same form that UpdateData and
            // EnableControls read back with int.Parse.
            Validator.SetComboBoxValue(cbValueType, m_Signal.ValueType.ToString());

            tbState0.Text = m_Signal.State0;
            tbState1.Text = m_Signal.State1;

            tbUnit.Text = m_Signal.Unit;
            // An unset nullable number is shown as empty text, so an untouched empty box reads
            // back as null when the nullable readers in UpdateData run.
            tbSensitivity.Text = m_Signal.Sensitivity.HasValue ? m_Signal.Sensitivity.Value.ToString() : string.Empty;
            tbChangeFactor.Text = m_Signal.ChangeFactor.HasValue ? m_Signal.ChangeFactor.Value.ToString() : string.Empty;

            tbMaxLimit.Text = m_Signal.MaxLimit.HasValue ? m_Signal.MaxLimit.Value.ToString() : string.Empty;
            tbMinLimit.Text = m_Signal.MinLimit.HasValue ? m_Signal.MinLimit.Value.ToString() : string.Empty;

            tbInitialValue.Text = m_Signal.InitialValue;

            tbChannelNo.Text = m_Signal.ChannelNo;
            tbRemark.Text = m_Signal.Remark;

            tbReadProgram.Text = m_Signal.ReadProgram;
            tbControlCommand.Text = m_Signal.ControlCommand;

            // Shows both ids quoted and comma separated. For equipment E1 and signal S1, the text
            // is "E1","S1" with the quotes included.
            txtSignalID.Text ="\""+ m_Signal.EquipmentId +"\",\""+ m_Signal.Id+"\"";

            cbEnableHistory.IsChecked = m_Signal.EnableHistory;

            // The radio button follows whether a threshold is stored. UpdateData later keeps the
            // threshold only while this button is checked and sets it to null otherwise.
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

            // The period option is handled the same way as the threshold option above.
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
            tbAlarmDelay.Text = m_Signal.AlarmDelay.HasValue ? m_Signal.AlarmDelay.Value.ToString() : string.Empty;

            // The alarm bands load in order: low-low, low, high, high-high. Each band has a limit,
            // a level, an alarm text and a release text.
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

            // SendType is stored as comma-separated integers. For "1,3," the split gives "1", "3"
            // and "", the blank token is skipped, and EditValue becomes the list [1, 3]. A null
            // SendType counts as empty and gives an empty list. Every non-blank token must be
            // integer text, or int.Parse throws.
            List<int> values = new List<int>();
            var sendTypeString = m_Signal.SendType==null?string.Empty: m_Signal.SendType;
            var typeStrings = sendTypeString.Split(',');
            foreach(var typeString in typeStrings)
            {
                if (string.IsNullOrWhiteSpace(typeString)) continue;

                values.Add(int.Parse(typeString));
            }

            cmbSendType.EditValue = values;
            // Runs after every control is filled, so the enabled states match the loaded value
            // type and virtual flag.
            EnableControls();
        }

        /// <summary>
        /// Returns false at the first problem after showing a message. Only when every check passes
        /// does it copy the controls into m_Signal and return true; the caller saves only on true.
        /// </summary>
        private bool UpdateData()
        {
            // A name and a value type are required for every signal, whatever its type.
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

            // IsChecked is null for an indeterminate check box. Both false and null count as not
            // virtual, so either one requires a channel number.
            if(cbVirtual.IsChecked==false ||cbVirtual.IsChecked==null)
            {
                if (string.IsNullOrEmpty(tbChannelNo.Text))
                {
                    MessageBox.Show("非虚拟信号的通道号不能为空！");
                    return false;
                }
            }

            // These three checks apply to every value type, and each of these fields may be left
            // empty.
            if (!Validator.IsTextBoxIntOrNull(tbAlarmDelay))
            {
                MessageBox.Show("告警延时只能为空或者整数！");
                return false;
            }

            if(!Validator.IsTextBoxIntOrNull(tbHistoryNormalPeriod))
            {
                MessageBox.Show("历史记录正常存储周期只能为空或者整数！");
                return false;
            }

            if (!Validator.IsTextBoxDecimalOrNull(tbHistoryNormalThreshold))
            {
                MessageBox.Show("历史记录正常存储幅度只能为空或数字！");
                return false;
            }

            // The check above guarantees a selected item, so the combo value can be parsed here.
            // This one value drives both switch statements, so what is validated and what is saved
            // always belong to the same type.
            var valueType = int.Parse(Validator.GetComboBoxValue(cbValueType));
            switch(valueType)
            {
                // A switch signal has a low alarm band and a high alarm band. Each band is
                // optional, but filling any of its four fields (limit, level, alarm text, release
                // text) makes all four required, and the limit must be numeric.
                case EquipmentSignalValueType.Value_Switch:
                    if (!string.IsNullOrEmpty(tbMinValue.Text)
                        || !string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel))
                        || !string.IsNullOrEmpty(tbMinAlarmContent.Text)
                        || !string.IsNullOrEmpty(tbMinReleaseContent.Text))
                    {
                        // Example: if a level is chosen but the limit is left empty, the group is
                        // entered and the save fails at this check.
                        if(!Validator.IsTextBoxDecimal(tbMinValue))
                        {
                            MessageBox.Show("低告警界限只能为空或者数字！");
                            return false;
                        }

                        if(string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel)))
                        {
                            MessageBox.Show("低告警级别不能为空！");
                            return false;
                        }

                        if(string.IsNullOrEmpty(tbMinAlarmContent.Text))
                        {
                            MessageBox.Show("低告警提示不能为空！");
                            return false;
                        }

                        if(string.IsNullOrEmpty(tbMinReleaseContent.Text))
                        {
                            MessageBox.Show("低解除提示不能为空！");
                            return false;
                        }
                    }
                    // The high band follows the same all-or-nothing rule as the low band above.
                    if (!string.IsNullOrEmpty(tbMaxValue.Text)
                        || !string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel))
                        || !string.IsNullOrEmpty(tbMaxAlarmContent.Text)
                        || !string.IsNullOrEmpty(tbMaxReleaseContent.Text))
                    {
                        if(!Validator.IsTextBoxDecimal(tbMaxValue))
                        {
                            MessageBox.Show("高告警界限只能为空或者数字！");
                            return false;
                        }

                        if(string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel)))
                        {
                            MessageBox.Show("高告警级别不能为空！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(tbMaxAlarmContent.Text))
                        {
                            MessageBox.Show("高告警提示不能为空！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(tbMaxReleaseContent.Text))
                        {
                            MessageBox.Show("高解除提示不能为空！");
                            return false;
                        }
                    }
                    break;
                // An analog signal needs a numeric sensitivity, while the change factor and both
                // range limits may be empty or numeric. All four alarm bands are then checked with
                // the same all-or-nothing rule used for a switch signal.
                case EquipmentSignalValueType.Value_Analog:
                    // The message treats an empty sensitivity as invalid. The later decimal.Parse
                    // reads this text directly and depends on this check having passed.
                    if(!Validator.IsTextBoxDecimal(tbSensitivity))
                    {
                        MessageBox.Show("灵敏度必须为数字！");
                        return false;
                    }
                    if(!Validator.IsTextBoxDecimalOrNull(tbChangeFactor))
                    {
                        MessageBox.Show("变比必须为空或者数字！");
                        return false;
                    }

                    if(!Validator.IsTextBoxDecimalOrNull(tbMaxLimit))
                    {
                        MessageBox.Show("最大值必须为空或数字！");
                        return false;
                    }

                    if(!Validator.IsTextBoxDecimalOrNull(tbMinLimit))
                    {
                        MessageBox.Show("最小值必须为空或数字！");
                        return false;
                    }

                    // Low-low band: touching any of its four fields makes all four required.
                    if (!string.IsNullOrEmpty(tbMinValue2.Text)
                        || !string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel2))
                        || !string.IsNullOrEmpty(tbMinAlarmContent2.Text)
                        || !string.IsNullOrEmpty(tbMinReleaseContent2.Text))
                    {
                        if(!Validator.IsTextBoxDecimal(tbMinValue2))
                        {
                            MessageBox.Show("低低告警界限只能为空或者数字！");
                            return false;
                        }

                        if(string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel2)))
                        {
                            MessageBox.Show("低低告警级别不能为空！");
                            return false;
                        }

                        if(string.IsNullOrEmpty(tbMinAlarmContent2.Text))
                        {
                            MessageBox.Show("低低告警提示不能为空！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(tbMinReleaseContent2.Text))
                        {
                            MessageBox.Show("低低解除提示不能为空！");
                            return false;
                        }
                    }

                    // The low band check here repeats the one made for switch signals.
                    if (!string.IsNullOrEmpty(tbMinValue.Text)
                        || !string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel))
                        || !string.IsNullOrEmpty(tbMinAlarmContent.Text)
                        || !string.IsNullOrEmpty(tbMinReleaseContent.Text))
                    {
                        if (!Validator.IsTextBoxDecimal(tbMinValue))
                        {
                            MessageBox.Show("低告警界限只能为空或者数字！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel)))
                        {
                            MessageBox.Show("低告警级别不能为空！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(tbMinAlarmContent.Text))
                        {
                            MessageBox.Show("低告警提示不能为空！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(tbMinReleaseContent.Text))
                        {
                            MessageBox.Show("低解除提示不能为空！");
                            return false;
                        }
                    }
                    // The high band check here repeats the one made for switch signals.
                    if (!string.IsNullOrEmpty(tbMaxValue.Text)
                        || !string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel))
                        || !string.IsNullOrEmpty(tbMaxAlarmContent.Text)
                        || !string.IsNullOrEmpty(tbMaxReleaseContent.Text))
                    {
                        if (!Validator.IsTextBoxDecimal(tbMaxValue))
                        {
                            MessageBox.Show("高告警界限只能为空或者数字！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel)))
                        {
                            MessageBox.Show("高告警级别不能为空！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(tbMaxAlarmContent.Text))
                        {
                            MessageBox.Show("高告警提示不能为空！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(tbMaxReleaseContent.Text))
                        {
                            MessageBox.Show("高解除提示不能为空！");
                            return false;
                        }
                    }

                    // High-high band: the same all-or-nothing rule, applied to the second high
                    // limit.
                    if (!string.IsNullOrEmpty(tbMaxValue2.Text)
                        || !string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel2))
                        || !string.IsNullOrEmpty(tbMaxAlarmContent2.Text)
                        || !string.IsNullOrEmpty(tbMaxReleaseContent2.Text))
                    {
                        if (!Validator.IsTextBoxDecimal(tbMaxValue2))
                        {
                            MessageBox.Show("高高告警界限只能为空或者数字！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel2)))
                        {
                            MessageBox.Show("高高告警级别不能为空！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(tbMaxAlarmContent2.Text))
                        {
                            MessageBox.Show("高高告警提示不能为空！");
                            return false;
                        }

                        if (string.IsNullOrEmpty(tbMaxReleaseContent2.Text))
                        {
                            MessageBox.Show("高高解除提示不能为空！");
                            return false;
                        }
                    }

                    break;
                // A multi-switch signal gets no type-specific checks; all of its type-specific
                // fields are cleared when saving. A value type that matches none of the three
                // cases also passes with no checks here.
                case EquipmentSignalValueType.Value_MultiSwitch:
                    break;
            }
            // Every check has passed at this point, so this is the first write to m_Signal.
            m_Signal.Name = tbName.Text;

            m_Signal.Enable = cbEnable.IsChecked.Value;
            m_Signal.Virtual = cbVirtual.IsChecked.Value;
            m_Signal.Readable = cbReadable.IsChecked.Value;
            m_Signal.Writeable = cbWriteable.IsChecked.Value;

            m_Signal.ValueType = valueType;
            m_Signal.InitialValue = tbInitialValue.Text;

            // A virtual signal stores no channel number, even if the disabled text box still holds
            // one.
            if (m_Signal.Virtual) m_Signal.ChannelNo = null;
            else m_Signal.ChannelNo = tbChannelNo.Text;
            m_Signal.Remark = tbRemark.Text;

            m_Signal.ReadProgram = tbReadProgram.Text;
            m_Signal.ControlCommand = tbControlCommand.Text;

            m_Signal.EnableHistory = cbEnableHistory.IsChecked.Value;
            // Only the history option whose radio button is checked is kept. For example, with
            // rbPeriod checked and rbThreshold unchecked, the period is read from its text box and
            // HistoryNormalThreshold becomes null.
            if (rbPeriod.IsChecked == true) m_Signal.HistoryNormalPeriod = Validator.GetTextBoxIntNullable(tbHistoryNormalPeriod);
            else m_Signal.HistoryNormalPeriod = null;
            if (rbThreshold.IsChecked == true) m_Signal.HistoryNormalThreshold = Validator.GetTextBoxDecimalNullable(tbHistoryNormalThreshold);
            else m_Signal.HistoryNormalThreshold = null;

            m_Signal.EnableAlarm = cbEnableAlarm.IsChecked.Value;
            m_Signal.AlarmDelay = Validator.GetTextBoxIntNullable(tbAlarmDelay);

            // Writes the fields of the chosen value type and sets the fields of the other types to
            // null, so no values carry over from a previous type. A value type that matches no
            // case leaves these fields as they were loaded.
            switch(valueType)
            {
                // Switch: keeps the state names and the low and high bands. Unit, sensitivity,
                // change factor, range limits and the low-low and high-high bands are cleared.
                case EquipmentSignalValueType.Value_Switch:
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
                    // The level and texts are kept only when a limit is set. Validation ensured
                    // that a filled band has both a numeric limit and a selected level, which
                    // int.Parse turns into its number. An empty limit means the band was left
                    // fully empty, so the whole band is cleared.
                    if(m_Signal.MinValue!=null)
                    {
                        m_Signal.MinAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMinAlarmLevel));
                        m_Signal.MinAlarmContent = tbMinAlarmContent.Text;
                        m_Signal.MinReleaseContent = tbMinReleaseContent.Text;
                    }
                    else
                    {
                        m_Signal.MinAlarmLevel = null;
                        m_Signal.MinAlarmContent = null;
                        m_Signal.MinReleaseContent = null;
                    }

                    m_Signal.MaxValue = Validator.GetTextBoxDecimalNullable(tbMaxValue);
                    if(m_Signal.MaxValue!=null)
                    {
                        m_Signal.MaxAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMaxAlarmLevel));
                        m_Signal.MaxAlarmContent = tbMaxAlarmContent.Text;
                        m_Signal.MaxReleaseContent = tbMaxReleaseContent.Text;
                    }
                    else
                    {
                        m_Signal.MaxAlarmLevel = null;
                        m_Signal.MaxAlarmContent = null;
                        m_Signal.MaxReleaseContent = null;
                    }

                    m_Signal.MaxValue2 = null;
                    m_Signal.MaxAlarmLevel2 = null;
                    m_Signal.MaxAlarmContent2 = null;
                    m_Signal.MaxReleaseContent2 = null;
                    break;
                // Analog: the state names are cleared. Unit, sensitivity, change factor, range
                // limits and all four bands are kept.
                case EquipmentSignalValueType.Value_Analog:
                    m_Signal.State0 = null;
                    m_Signal.State1 = null;

                    m_Signal.Unit = tbUnit.Text;
                    // Parsed directly, which relies on the sensitivity check made in the first
                    // switch.
                    m_Signal.Sensitivity = decimal.Parse(tbSensitivity.Text);
                    m_Signal.ChangeFactor = Validator.GetTextBoxDecimalNullable(tbChangeFactor);

                    m_Signal.MaxLimit = Validator.GetTextBoxDecimalNullable(tbMaxLimit);
                    m_Signal.MinLimit = Validator.GetTextBoxDecimalNullable(tbMinLimit);

                    // Each of the four bands follows the same rule: a null limit clears its level
                    // and both texts.
                    m_Signal.MinValue2 = Validator.GetTextBoxDecimalNullable(tbMinValue2);
                    if(m_Signal.MinValue2!=null)
                    {
                        m_Signal.MinAlarmLevel2 = int.Parse(Validator.GetComboBoxValue(cbMinAlarmLevel2));
                        m_Signal.MinAlarmContent2 = tbMinAlarmContent2.Text;
                        m_Signal.MinReleaseContent2 = tbMinReleaseContent2.Text;
                    }
                    else
                    {
                        m_Signal.MinAlarmLevel2 = null;
                        m_Signal.MinAlarmContent2 = null;
                        m_Signal.MinReleaseContent2 = null;
                    }

                    m_Signal.MinValue = Validator.GetTextBoxDecimalNullable(tbMinValue);
                    if(m_Signal.MinValue!=null)
                    {
                        m_Signal.MinAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMinAlarmLevel));
                        m_Signal.MinAlarmContent = tbMinAlarmContent.Text;
                        m_Signal.MinReleaseContent = tbMinReleaseContent.Text;
                    }
                    else
                    {
                        m_Signal.MinAlarmLevel = null;
                        m_Signal.MinAlarmContent = null;
                        m_Signal.MinReleaseContent = null;
                    }

                    m_Signal.MaxValue = Validator.GetTextBoxDecimalNullable(tbMaxValue);
                    if(m_Signal.MaxValue!=null)
                    {
                        m_Signal.MaxAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMaxAlarmLevel));
                        m_Signal.MaxAlarmContent = tbMaxAlarmContent.Text;
                        m_Signal.MaxReleaseContent = tbMaxReleaseContent.Text;
                    }
                    else
                    {
                        m_Signal.MaxAlarmLevel = null;
                        m_Signal.MaxAlarmContent = null;
                        m_Signal.MaxReleaseContent = null;
                    }

                    m_Signal.MaxValue2 = Validator.GetTextBoxDecimalNullable(tbMaxValue2);
                    if(m_Signal.MaxValue2!=null)
                    {
                        m_Signal.MaxAlarmLevel2 = int.Parse(Validator.GetComboBoxValue(cbMaxAlarmLevel2));
                        m_Signal.MaxAlarmContent2 = tbMaxAlarmContent2.Text;
                        m_Signal.MaxReleaseContent2 = tbMaxReleaseContent2.Text;
                    }
                    else
                    {
                        m_Signal.MaxAlarmLevel2 = null;
                        m_Signal.MaxAlarmContent2 = null;
                        m_Signal.MaxReleaseContent2 = null;
                    }
                    break;
                // Multi-switch: every type-specific field is cleared, including both state names.
                case EquipmentSignalValueType.Value_MultiSwitch:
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

            // Rebuilds SendType as comma-separated text. A selection of 1 and 3 first becomes
            // "1,3,", and the trailing comma is then removed to give "1,3". An empty or null
            // selection gives an empty string rather than null.
            var sendType = cmbSendType.EditValue as IEnumerable;
            var convert = new StringBuilder();
            if (sendType != null)
            {
                foreach (var type in sendType)
                {
                    convert.Append(type.ToString() + ",");
                }
            }
            // Drops the trailing comma; this is skipped when nothing was appended.
            if (convert.Length > 0) convert.Remove(convert.Length - 1, 1);
            m_Signal.SendType = convert.ToString();
            return true;
        }

        /// <summary>
        /// Enables only the controls that UpdateData reads for the current value type and virtual
        /// flag, mirroring its switch statements. It runs after loading and whenever the value
        /// type, the virtual flag or a history radio button changes.
        /// </summary>
        private void EnableControls()
        {
            if (cbVirtual.IsChecked == true) tbChannelNo.IsEnabled = false;
            else tbChannelNo.IsEnabled = true;

            // With no value type selected, the type-specific controls keep their current enabled
            // state.
            if(cbValueType.SelectedItem!=null)
            {
                var valueType = int.Parse(Validator.GetComboBoxValue(cbValueType));
                switch(valueType)
                {
                    case EquipmentSignalValueType.Value_Switch:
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
                    case EquipmentSignalValueType.Value_Analog:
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
                    case EquipmentSignalValueType.Value_MultiSwitch:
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

            // Each history text box is editable only while its radio button is checked, which
            // matches the value UpdateData keeps.
            tbHistoryNormalPeriod.IsEnabled = rbPeriod.IsChecked == true;
            tbHistoryNormalThreshold.IsEnabled = rbThreshold.IsChecked == true;
        }

        /// <summary>
        /// Runs the script once in a new Lua interpreter, so no state carries over between checks.
        /// Any error from registration or execution propagates to the caller, which reports it.
        /// </summary>
        private void TestLua(string script)
        {
            var lua = new LuaInterface();
            var lualib = new LuaLib();
            // Exposes the two LuaLib methods to scripts as global functions under these names,
            // bound to this lualib instance.
            lua.RegisterFunction("getsignalvalue", lualib, lualib.GetType().GetMethod("GetSignalValue"));
            lua.RegisterFunction("getsignalvalue2", lualib, lualib.GetType().GetMethod("GetSignalValue2"));
            // During the check, scripts see a global named value that holds the string "0".
            lua["value"] = "0";
            lua.DoString(script);
        }

        /// <summary>
        /// Fills the four alarm level combo boxes. Each box first gets an empty item with a null
        /// Tag, selected by default, then one item per alarm level, with the level name as text and
        /// its number as Tag. Each box gets its own ComboBoxItem objects because a WPF element can
        /// belong to only one parent.
        /// </summary>
        private void InitAlarmLevel()
        {
            var alarmlevel = new LanveNo.BLL.AlarmLevel();
            var alarmLevels = alarmlevel.GetModelList(string.Empty);
            ComboBoxItem item = new ComboBoxItem();
            item = new ComboBoxItem();
            item.Content = string.Empty;
            item.Tag = null;
            item.IsSelected = true;
            // The blank first item is the choice for a band that has no level.
            cbMinAlarmLevel2.Items.Add(item);

            item = new ComboBoxItem();
            item.Content = string.Empty;
            item.Tag = null;
            item.IsSelected = true;
            cbMinAlarmLevel.Items.Add(item);

            item = new ComboBoxItem();
            item.Content = string.Empty;
            item.Tag = null;
            item.IsSelected = true;
            cbMaxAlarmLevel.Items.Add(item);

            item = new ComboBoxItem();
            item.Content = string.Empty;
            item.Tag = null;
            item.IsSelected = true;
            cbMaxAlarmLevel2.Items.Add(item);

            // Each alarm level is added to all four boxes in the same order, so the boxes offer
            // identical choices.
            foreach (var level in alarmLevels)
            {
                item = new ComboBoxItem();
                item.Content = level.LevelName;
                item.Tag = level.No;
                cbMinAlarmLevel2.Items.Add(item);

                item = new ComboBoxItem();
                item.Content = level.LevelName;
                item.Tag = level.No;
                cbMinAlarmLevel.Items.Add(item);

                item = new ComboBoxItem();
                item.Content = level.LevelName;
                item.Tag = level.No;
                cbMaxAlarmLevel.Items.Add(item);

                item = new ComboBoxItem();
                item.Content = level.LevelName;
                item.Tag = level.No;
                cbMaxAlarmLevel2.Items.Add(item);
            }
        }

        /// <summary>
        /// Saves only after UpdateData has validated the controls and filled m_Signal. If
        /// validation fails, the dialog stays open and its message has already been shown.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (UpdateData() == false) return;

            // A new business object performs the save, using the same m_Signal instance that the
            // constructor loaded.
            var signal = new LanveNo.BLL.Signal();
            signal.Update(m_Signal);

            // A caller that opened the dialog with ShowDialog receives true, which tells it the
            // signal was saved.
            this.DialogResult = true;

            this.Close();
        }

        /// <summary>
        /// Closes without calling UpdateData or Update, so nothing is saved and ShowDialog returns
        /// false.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Changing the value type switches which groups of fields can be edited.
        /// </summary>
        private void cbValueType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Ticking virtual disables the channel number box, and unticking it enables the box again.
        /// </summary>
        private void cbVirtual_Click(object sender, RoutedEventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Shared handler for both history radio buttons; it updates which history text box is
        /// editable.
        /// </summary>
        private void rb_Click(object sender, RoutedEventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Checks the read program by running it through TestLua. Any exception is shown with its
        /// message instead of propagating. Success only means the script ran without error in the
        /// test environment set up by TestLua.
        /// </summary>
        private void btnExcute1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TestLua(tbReadProgram.Text);
                MessageBox.Show(string.Format("脚本检查通过！"));
            }
            catch(Exception ex)
            {
                MessageBox.Show(string.Format("脚本检查错误！信息：{0}", ex.Message));
            }
        }

        /// <summary>
        /// Runs the same check as the read program button, but on the control command text.
        /// </summary>
        private void btnExcute2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TestLua(tbControlCommand.Text);
                MessageBox.Show(string.Format("脚本检查通过！"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("脚本检查错误！信息：{0}", ex.Message));
            }
        }
    }
}
