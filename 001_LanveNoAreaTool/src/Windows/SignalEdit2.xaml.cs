/*
 * Dialog that shows one signal's settings in a form and writes them back into that same signal
 * object when OK is pressed. The constructor stores the signal and calls UpdateGui, which fills
 * the alarm-level lists and the send-type choices, copies each field into its control, then runs
 * EnableControls. The value type (1, 2 or 3 in the code) decides which controls are enabled and,
 * on save, which fields UpdateData keeps and which it clears to null. UpdateData checks all input
 * before it writes anything, so a rejected form leaves the signal unchanged. Two buttons run the
 * read program or the control command through a Lua interpreter as a check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using LanveNo.Utils;
using SharpLua;
using DevExpress.Xpf.Core;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// 编辑所有信息
    /// </summary>
    public partial class SignalEdit2 : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// The signal being edited. UpdateData writes into this same instance, so the caller sees
        /// the edits through Signal once the dialog returns with DialogResult true.
        /// </summary>
        private LanveNo.Model.Signal m_Signal;

        /// <summary>
        /// InitializeComponent must run first, because UpdateGui reads the named controls it
        /// creates. The signal must not be null, since UpdateGui reads its members straight away.
        /// </summary>
        public SignalEdit2(LanveNo.Model.Signal signal)
        {
            InitializeComponent();
            this.m_Signal = signal;
            this.UpdateGui();
        }

        /// <summary>
        /// Returns the instance passed to the constructor. After Cancel it still holds its earlier
        /// values, because only UpdateData assigns to it.
        /// </summary>
        public LanveNo.Model.Signal Signal
        {
            get
            {
                return this.m_Signal;
            }
        }

        /// <summary>
        /// Copies the signal into the form and runs once, from the constructor. InitAlarmLevel
        /// appends items on every call, so calling this a second time would duplicate the
        /// alarm-level entries.
        /// </summary>
        private void UpdateGui()
        {
            //告警级别从数据库获取
            InitAlarmLevel();

            //加载发送方式集合            
            this.cmbSendType.ItemsSource = SendTypeItem.GetALL();

            // Nullable numbers are shown as empty text when they have no value, and as their
            // ToString form otherwise.
            this.tbName.Text = this.m_Signal.Name;
            this.cbEnable.IsChecked = this.m_Signal.Enable;
            this.cbVirtual.IsChecked = this.m_Signal.Virtual;
            this.cbReadable.IsChecked = this.m_Signal.Readable;
            this.cbWriteable.IsChecked = this.m_Signal.Writeable;
            // ValueType is matched by its string form, so 2 is looked up as "2". UpdateData and
            // EnableControls later parse that combo's value back with int.Parse.
            Validator.SetComboBoxValue(cbValueType, this.m_Signal.ValueType.ToString());
            this.tbState0.Text = this.m_Signal.State0;
            this.tbState1.Text = this.m_Signal.State1;
            this.tbUnit.Text = this.m_Signal.Unit;
            this.tbSensitivity.Text = this.m_Signal.Sensitivity.HasValue ? this.m_Signal.Sensitivity.Value.ToString() : string.Empty;
            this.tbChangeFactor.Text = this.m_Signal.ChangeFactor.HasValue ? this.m_Signal.ChangeFactor.Value.ToString() : string.Empty;
            this.tbMaxLimit.Text = this.m_Signal.MaxLimit.HasValue ? this.m_Signal.MaxLimit.Value.ToString() : string.Empty;
            this.tbMinLimit.Text = this.m_Signal.MinLimit.HasValue ? this.m_Signal.MinLimit.Value.ToString() : string.Empty;
            this.tbInitialValue.Text = this.m_Signal.InitialValue;
            this.tbChannelNo.Text = this.m_Signal.ChannelNo;
            this.tbRemark.Text = this.m_Signal.Remark;
            this.tbReadProgram.Text = this.m_Signal.ReadProgram;
            this.tbControlCommand.Text = this.m_Signal.ControlCommand;

            this.cbEnableHistory.IsChecked = this.m_Signal.EnableHistory;
            // Each history option sets its radio button from whether its own value is set,
            // independently of the other option. EnableControls, at the end of this method,
            // enables each text box only while its radio button is checked.
            if (this.m_Signal.HistoryNormalThreshold.HasValue)
            {
                rbThreshold.IsChecked = true;
                this.tbHistoryNormalThreshold.Text = this.m_Signal.HistoryNormalThreshold.ToString();
            }
            else
            {
                rbThreshold.IsChecked = false;
                this.tbHistoryNormalThreshold.Text = string.Empty;
            }
            if (this.m_Signal.HistoryNormalPeriod.HasValue)
            {
                rbPeriod.IsChecked = true;
                this.tbHistoryNormalPeriod.Text = this.m_Signal.HistoryNormalPeriod.Value.ToString();
            }
            else
            {
                rbPeriod.IsChecked = false;
                this.tbHistoryNormalPeriod.Text = string.Empty;
            }
            this.cbEnableAlarm.IsChecked = this.m_Signal.EnableAlarm;
            this.tbAlarmDelay.Text = this.m_Signal.AlarmDelay.HasValue ? this.m_Signal.AlarmDelay.Value.ToString() : string.Empty;
            this.tbMinValue2.Text = this.m_Signal.MinValue2.HasValue ? this.m_Signal.MinValue2.Value.ToString() : string.Empty;
            // The alarm-level combos already hold the blank item and the database levels at this
            // point, because InitAlarmLevel ran at the start of this method.
            Validator.SetComboBoxValue(cbMinAlarmLevel2, this.m_Signal.MinAlarmLevel2);
            this.tbMinAlarmContent2.Text = this.m_Signal.MinAlarmContent2;
            this.tbMinReleaseContent2.Text = this.m_Signal.MinReleaseContent2;
            this.tbMinValue.Text = this.m_Signal.MinValue.HasValue ? this.m_Signal.MinValue.Value.ToString() : string.Empty;
            Validator.SetComboBoxValue(cbMinAlarmLevel, this.m_Signal.MinAlarmLevel);
            this.tbMinAlarmContent.Text = this.m_Signal.MinAlarmContent;
            this.tbMinReleaseContent.Text = this.m_Signal.MinReleaseContent;
            this.tbMaxValue.Text = this.m_Signal.MaxValue.HasValue ? this.m_Signal.MaxValue.Value.ToString() : string.Empty;
            Validator.SetComboBoxValue(cbMaxAlarmLevel, this.m_Signal.MaxAlarmLevel);
            this.tbMaxAlarmContent.Text = this.m_Signal.MaxAlarmContent;
            this.tbMaxReleaseContent.Text = this.m_Signal.MaxReleaseContent;
            this.tbMaxValue2.Text = this.m_Signal.MaxValue2.HasValue ? this.m_Signal.MaxValue2.Value.ToString() : string.Empty;
            Validator.SetComboBoxValue(cbMaxAlarmLevel2, this.m_Signal.MaxAlarmLevel2);
            this.tbMaxAlarmContent2.Text = this.m_Signal.MaxAlarmContent2;
            this.tbMaxReleaseContent2.Text = this.m_Signal.MaxReleaseContent2;

            //绑定回显
            List<int> list = new List<int>();
            // SendType is a comma-separated list of ints, and null is treated as empty. For
            // example, "10,,20" splits into "10", "" and "20"; the blank piece is skipped and
            // EditValue becomes [10, 20]. A null or empty SendType gives an empty list. A
            // non-blank piece that is not an int makes int.Parse throw out of the constructor.
            string sendType = this.m_Signal.SendType == null ? string.Empty : this.m_Signal.SendType;
            string[] sendTypeList = sendType.Split(',');//["10","20","30"]
            foreach (string item in sendTypeList)
            {
                if (!string.IsNullOrWhiteSpace(item))
                    list.Add(int.Parse(item));
            }
            this.cmbSendType.EditValue = list;

            // Runs last so that enabling reflects the virtual flag, value type and history radio
            // buttons that were just loaded.
            this.EnableControls();
        }

        /// <summary>
        /// Validates the form and, only if every check passes, writes it into m_Signal and returns
        /// true. On the first failed check it shows a message and returns false, with the signal
        /// untouched. The checks run in this order: name, value type, channel number for
        /// non-virtual signals, alarm delay, history period and threshold, then the checks for the
        /// chosen type.
        /// </summary>
        private bool UpdateData()
        {
            if (string.IsNullOrEmpty(this.tbName.Text))
            {
                System.Windows.MessageBox.Show("名称不能为空！");
                return false;
            }
            if (this.cbValueType.SelectedItem == null)
            {
                System.Windows.MessageBox.Show("数据类型不能为空！");
                return false;
            }
            // The test is IsChecked == false, so an indeterminate (null) virtual box skips the
            // channel-number requirement.
            if (this.cbVirtual.IsChecked == false)
            {
                if (string.IsNullOrEmpty(this.tbChannelNo.Text))
                {
                    System.Windows.MessageBox.Show("非虚拟信号的通道号不能为空！");
                    return false;
                }
            }
            if (!Validator.IsTextBoxIntOrNull(tbAlarmDelay))
            {
                System.Windows.MessageBox.Show("告警延时只能为空或者整数！");
                return false;
            }
            // The history period and threshold are checked even when their radio button is off, so
            // invalid text in a disabled box still blocks saving.
            if (!Validator.IsTextBoxIntOrNull(tbHistoryNormalPeriod))
            {
                System.Windows.MessageBox.Show("历史记录正常存储周期只能为空或者整数！");
                return false;
            }
            if (!Validator.IsTextBoxDecimalOrNull(tbHistoryNormalThreshold))
            {
                System.Windows.MessageBox.Show("历史记录正常存储幅度只能为空或数字！");
                return false;
            }

            // The value type combo's value must parse as an int; SelectedItem was already checked
            // for null above. Types 1 and 2 get extra checks, while type 3 and any other value get
            // none.
            int type = int.Parse(Validator.GetComboBoxValue(cbValueType));
            if (type == 1)//开关量
            {
                if (!Validator.IsTextBoxDecimalOrNull(tbMinValue))
                {
                    System.Windows.MessageBox.Show("低告警界限只能为空或者数字！");
                    return false;
                }
                if (!Validator.IsTextBoxDecimalOrNull(tbMaxValue))
                {
                    System.Windows.MessageBox.Show("高告警界限只能为空或者数字！");
                    return false;
                }
            }
            else if (type == 2)//模拟量
            {
                // Sensitivity is the only required number for type 2, because it uses
                // IsTextBoxDecimal rather than the OrNull form. The later direct decimal.Parse on
                // this box relies on that.
                if (!Validator.IsTextBoxDecimal(tbSensitivity))
                {
                    System.Windows.MessageBox.Show("灵敏度必须为数字！");
                    return false;
                }
                if (!Validator.IsTextBoxDecimalOrNull(tbMaxLimit))
                {
                    System.Windows.MessageBox.Show("最大值必须为空或数字！");
                    return false;
                }
                if (!Validator.IsTextBoxDecimalOrNull(tbMinLimit))
                {
                    System.Windows.MessageBox.Show("最小值必须为空或数字！");
                    return false;
                }
                if (!Validator.IsTextBoxDecimalOrNull(tbMinValue2))
                {
                    System.Windows.MessageBox.Show("低低告警界限只能为空或者数字！");
                    return false;
                }
                if (!Validator.IsTextBoxDecimalOrNull(tbMinValue))
                {
                    System.Windows.MessageBox.Show("低告警界限只能为空或者数字！");
                    return false;
                }
                if (!Validator.IsTextBoxDecimalOrNull(tbMaxValue))
                {
                    System.Windows.MessageBox.Show("高告警界限只能为空或者数字！");
                    return false;
                }
                if (!Validator.IsTextBoxDecimalOrNull(tbMaxValue2))
                {
                    System.Windows.MessageBox.Show("高高告警界限只能为空或者数字！");
                    return false;
                }
            }

            // From here on nothing returns false. The .Value calls on the check boxes need each
            // box to be checked or unchecked, not indeterminate.
            this.m_Signal.Name = tbName.Text;
            this.m_Signal.Enable = this.cbEnable.IsChecked.Value;
            this.m_Signal.Virtual = this.cbVirtual.IsChecked.Value;
            this.m_Signal.Readable = this.cbReadable.IsChecked.Value;
            this.m_Signal.Writeable = this.cbWriteable.IsChecked.Value;
            this.m_Signal.ValueType = type;
            this.m_Signal.InitialValue = tbInitialValue.Text;
            // A virtual signal stores no channel number, whatever text the disabled box still
            // holds.
            if (this.m_Signal.Virtual)
                this.m_Signal.ChannelNo = null;
            else
                this.m_Signal.ChannelNo = tbChannelNo.Text;
            this.m_Signal.Remark = tbRemark.Text;
            this.m_Signal.ReadProgram = tbReadProgram.Text;
            this.m_Signal.ControlCommand = tbControlCommand.Text;

            this.m_Signal.EnableHistory = this.cbEnableHistory.IsChecked.Value;
            // Each history option is stored only while its radio button is checked and is set to
            // null otherwise. This matches how UpdateGui picks the radio buttons from which values
            // are set.
            if (this.rbPeriod.IsChecked == true)
                this.m_Signal.HistoryNormalPeriod = Validator.GetTextBoxIntNullable(this.tbHistoryNormalPeriod);
            else
                this.m_Signal.HistoryNormalPeriod = null;

            if (this.rbThreshold.IsChecked == true)
                this.m_Signal.HistoryNormalThreshold = Validator.GetTextBoxDecimalNullable(this.tbHistoryNormalThreshold);
            else
                this.m_Signal.HistoryNormalThreshold = null;

            this.m_Signal.EnableAlarm = this.cbEnableAlarm.IsChecked.Value;
            this.m_Signal.AlarmDelay = Validator.GetTextBoxIntNullable(this.tbAlarmDelay);

            // Each type branch writes the fields its controls allow and sets the rest to null,
            // mirroring the enabling in EnableControls. Type 1 keeps the state texts and the
            // single low and high alarms. Type 2 keeps everything except the state texts. Type 3
            // clears every range and alarm field. A type outside 1 to 3 leaves all of these fields
            // as they were.
            if (type == 1)//开关量
            {
                this.m_Signal.State0 = tbState0.Text;
                this.m_Signal.State1 = tbState1.Text;
                this.m_Signal.Unit = null;
                this.m_Signal.Sensitivity = null;
                this.m_Signal.ChangeFactor = null;
                this.m_Signal.MaxLimit = null;
                this.m_Signal.MinLimit = null;
                this.m_Signal.MinValue2 = null;
                this.m_Signal.MinAlarmLevel2 = null;
                this.m_Signal.MinAlarmContent2 = null;
                this.m_Signal.MinReleaseContent2 = null;
                this.m_Signal.MinValue = Validator.GetTextBoxDecimalNullable(this.tbMinValue);
                // If the combo value is not blank and cannot be parsed, int.Parse throws, the
                // empty catch swallows it, and MinAlarmLevel keeps whatever value it had before.
                try
                {
                    // The blank first item has no value, so choosing it stores no level.
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel)))
                        this.m_Signal.MinAlarmLevel = null;
                    else
                        this.m_Signal.MinAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMinAlarmLevel));
                }
                catch//手动输入的字符串无法转换 
                {
                }
                this.m_Signal.MinAlarmContent = this.tbMinAlarmContent.Text;
                this.m_Signal.MinReleaseContent = this.tbMinReleaseContent.Text;
                // The high alarm row follows the same rules as the low alarm row above: the number
                // comes from the nullable getter, the level from the combo, and the two texts are
                // copied as typed.
                this.m_Signal.MaxValue = Validator.GetTextBoxDecimalNullable(this.tbMaxValue);
                try
                {
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel)))
                        this.m_Signal.MaxAlarmLevel = null;
                    else
                        this.m_Signal.MaxAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMaxAlarmLevel));
                }
                catch//手动输入的字符串无法转换 
                {
                }
                this.m_Signal.MaxAlarmContent = this.tbMaxAlarmContent.Text;
                this.m_Signal.MaxReleaseContent = this.tbMaxReleaseContent.Text;
                // The second-level high alarm belongs only to type 2, so it is cleared here even
                // if the disabled boxes still hold text.
                this.m_Signal.MaxValue2 = null;
                this.m_Signal.MaxAlarmLevel2 = null;
                this.m_Signal.MaxAlarmContent2 = null;
                this.m_Signal.MaxReleaseContent2 = null;
                
            }
            else if (type == 2)//模拟量
            {
                this.m_Signal.State0 = null;
                this.m_Signal.State1 = null;
                this.m_Signal.Unit = this.tbUnit.Text;
                // decimal.Parse relies on the IsTextBoxDecimal check on this same box having
                // passed earlier in this call.
                this.m_Signal.Sensitivity = decimal.Parse(this.tbSensitivity.Text);
                this.m_Signal.ChangeFactor = Validator.GetTextBoxDecimalNullable(this.tbChangeFactor);
                this.m_Signal.MaxLimit = Validator.GetTextBoxDecimalNullable(this.tbMaxLimit);
                this.m_Signal.MinLimit = Validator.GetTextBoxDecimalNullable(this.tbMinLimit);
                this.m_Signal.MinValue2 = Validator.GetTextBoxDecimalNullable(this.tbMinValue2);
                // Every level combo follows the same pattern: a blank value stores null, an int
                // value is stored, and text that cannot be parsed leaves the previous level in
                // place.
                try
                {
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel2)))
                        this.m_Signal.MinAlarmLevel2 = null;
                    else
                        this.m_Signal.MinAlarmLevel2 = int.Parse(Validator.GetComboBoxValue(cbMinAlarmLevel2));
                }
                catch//手动输入的字符串无法转换 
                {
                }
                this.m_Signal.MinAlarmContent2 = this.tbMinAlarmContent2.Text;
                this.m_Signal.MinReleaseContent2 = this.tbMinReleaseContent2.Text;
                // Type 2 reads all four alarm rows, from low-low through to high-high.
                this.m_Signal.MinValue = Validator.GetTextBoxDecimalNullable(this.tbMinValue);
                try
                {
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMinAlarmLevel)))
                        this.m_Signal.MinAlarmLevel = null;
                    else
                        this.m_Signal.MinAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMinAlarmLevel));
                }
                catch//手动输入的字符串无法转换 
                {
                }
                this.m_Signal.MinAlarmContent = this.tbMinAlarmContent.Text;
                this.m_Signal.MinReleaseContent = this.tbMinReleaseContent.Text;
                this.m_Signal.MaxValue = Validator.GetTextBoxDecimalNullable(this.tbMaxValue);
                try
                {
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel)))
                        this.m_Signal.MaxAlarmLevel = null;
                    else
                        this.m_Signal.MaxAlarmLevel = int.Parse(Validator.GetComboBoxValue(cbMaxAlarmLevel));
                }
                catch//手动输入的字符串无法转换 
                {
                }
                this.m_Signal.MaxAlarmContent = this.tbMaxAlarmContent.Text;
                this.m_Signal.MaxReleaseContent = this.tbMaxReleaseContent.Text;
                this.m_Signal.MaxValue2 = Validator.GetTextBoxDecimalNullable(this.tbMaxValue2);
                try
                {
                    if (string.IsNullOrEmpty(Validator.GetComboBoxValue(cbMaxAlarmLevel2)))
                        this.m_Signal.MaxAlarmLevel2 = null;
                    else
                        this.m_Signal.MaxAlarmLevel2 = int.Parse(Validator.GetComboBoxValue(cbMaxAlarmLevel2));
                }
                catch//手动输入的字符串无法转换 
                {
                }
                this.m_Signal.MaxAlarmContent2 = this.tbMaxAlarmContent2.Text;
                this.m_Signal.MaxReleaseContent2 = this.tbMaxReleaseContent2.Text;
            }
            else if (type == 3)//字符串
            {
                // A string signal keeps none of the state, range or alarm fields, only the general
                // settings written before the type branches.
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
                
            }
            //保存发送方式
            var list = (System.Collections.IEnumerable)cmbSendType.EditValue;
            // EditValue is expected to be a non-null enumerable of the selected send-type ids,
            // each written with its ToString form.
            StringBuilder result = new StringBuilder();

            foreach (var item in list)
            {
                 result.Append(item.ToString()+",");
            }
            // Each id is appended with a trailing comma, and the last comma is removed once at the
            // end. For example, [10, 20] builds "10,20," and becomes "10,20". No selection gives
            // an empty string, not null.
            if (result.Length > 0)
                result.Remove(result.Length - 1, 1);

            // This is the same comma-separated form that UpdateGui splits back into a list on
            // load.
            this.m_Signal.SendType = result.ToString();//结果：10,20
            return true;
        }

        /// <summary>
        /// Enables or disables inputs from the current virtual flag, value type and history radio
        /// buttons. It is called on load and from the click and selection handlers. When no value
        /// type is selected, the type-dependent controls keep their current state.
        /// </summary>
        private void EnableControls()
        {
            if (this.cbVirtual.IsChecked == true)
                this.tbChannelNo.IsEnabled = false;
            else
                this.tbChannelNo.IsEnabled = true;

            if (this.cbValueType.SelectedItem != null)
            {
                int valueType = int.Parse(Validator.GetComboBoxValue(cbValueType));
                // Type 1 enables the state texts and the single low and high alarm rows. The
                // analog settings and the second-level rows stay disabled.
                if (valueType == 1)
                {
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
                }
                else if (valueType == 2)
                {
                    // Type 2 enables every type-dependent control except the two state texts.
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
                }
                else if (valueType == 3)
                {
                    // Type 3 disables every type-dependent control.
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
                }
            }
            // The history text boxes follow their radio buttons, so only a checked option can be
            // edited.
            this.tbHistoryNormalPeriod.IsEnabled = (rbPeriod.IsChecked == true) ? true : false;
            this.tbHistoryNormalThreshold.IsEnabled = (rbThreshold.IsChecked == true) ? true : false;
        }

        /// <summary>
        /// Creates a new Lua interpreter on each call, so no globals carry over between checks. It
        /// registers getsignalvalue and getsignalvalue2 against a LuaLib instance and sets the
        /// global value to the string "0" before running the script. Any error from DoString
        /// propagates to the button handler, which shows it.
        /// </summary>
        private void TestLua(string script)
        {
            LuaInterface lua = new LuaInterface();
            LuaLib lualib = new LuaLib();
            lua.RegisterFunction("getsignalvalue", lualib, lualib.GetType().GetMethod("GetSignalValue"));
            lua.RegisterFunction("getsignalvalue2", lualib, lualib.GetType().GetMethod("GetSignalValue2"));
            lua["value"] = "0";
            lua.DoString(script);
        }

        /// <summary>
        /// Returns the fixed string "0".
        /// </summary>
        private string GetSignalValue()
        {
            return "0";
        }

        /// <summary>
        /// Fills the four alarm-level combos from the AlarmLevel records that GetModelList returns
        /// for an empty-string argument. Each combo first gets a blank, selected item with a null
        /// Tag, so a signal without a level shows blank. Then one item per record follows in list
        /// order, showing LevelName and keeping No in Tag.
        /// </summary>
        private void InitAlarmLevel()
        {
            LanveNo.BLL.AlarmLevel BLL = new LanveNo.BLL.AlarmLevel();
            List<LanveNo.Model.AlarmLevel> levelList = BLL.GetModelList(string.Empty);
            ComboBoxItem item = new ComboBoxItem();
            item = new ComboBoxItem();
            item.Content = string.Empty;
            item.Tag = null;
            item.IsSelected = true;
            this.cbMinAlarmLevel2.Items.Add(item);
            item = new ComboBoxItem();
            item.Content = string.Empty;
            item.Tag = null;
            item.IsSelected = true;
            this.cbMinAlarmLevel.Items.Add(item);
            item = new ComboBoxItem();
            item.Content = string.Empty;
            item.Tag = null;
            item.IsSelected = true;
            this.cbMaxAlarmLevel.Items.Add(item);
            item = new ComboBoxItem();
            item.Content = string.Empty;
            item.Tag = null;
            item.IsSelected = true;
            this.cbMaxAlarmLevel2.Items.Add(item);
                        
            foreach (var e in levelList)
            {
                // A separate ComboBoxItem is built for each combo, because a WPF element can have
                // only one parent and one instance cannot sit in two lists.
                item = new ComboBoxItem();
                item.Content = e.LevelName;
                item.Tag = e.No;
                this.cbMinAlarmLevel2.Items.Add(item);                

                item = new ComboBoxItem();
                item.Content = e.LevelName;
                item.Tag = e.No;
                this.cbMinAlarmLevel.Items.Add(item);                

                item = new ComboBoxItem();
                item.Content = e.LevelName;
                item.Tag = e.No;
                this.cbMaxAlarmLevel.Items.Add(item);                

                item = new ComboBoxItem();
                item.Content = e.LevelName;
                item.Tag = e.No;
                this.cbMaxAlarmLevel2.Items.Add(item);                
            }

            
        }

        /// <summary>
        /// DialogResult is set only after UpdateData succeeds, so a failed check keeps the dialog
        /// open with its message shown.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (!this.UpdateData())
                return;
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Closes without writing to the signal. DialogResult is not set, so a caller using
        /// ShowDialog gets false.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Changing the value type updates which controls are enabled straight away; the stored
        /// signal changes only when OK is pressed.
        /// </summary>
        private void cbValueType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.EnableControls();
        }

        /// <summary>
        /// Toggling the virtual flag enables or disables the channel-number box at once.
        /// </summary>
        private void cbVirtual_Click(object sender, RoutedEventArgs e)
        {
            this.EnableControls();
        }

        private void rb_Click(object sender, RoutedEventArgs e)
        {
            this.EnableControls();
        }

        /// <summary>
        /// Checks the read program by running it through TestLua. A success message only means the
        /// script ran without throwing, with value set to "0".
        /// </summary>
        private void btnExcute1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.TestLua(tbReadProgram.Text);
                System.Windows.MessageBox.Show(string.Format("脚本检查通过！"));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(string.Format("脚本检查错误！信息：{0}", ex.Message));
            }
        }

        /// <summary>
        /// Runs the same check on the control command text.
        /// </summary>
        private void btnExcute2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.TestLua(tbControlCommand.Text);
                System.Windows.MessageBox.Show(string.Format("脚本检查通过！"));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(string.Format("脚本检查错误！信息：{0}", ex.Message));
            }
        }
        
    }
}
