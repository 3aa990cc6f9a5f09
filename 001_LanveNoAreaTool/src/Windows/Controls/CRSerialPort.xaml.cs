/*
 * Edit panel for a serial-port communication resource. UpdateGui loads the port name, baud rate,
 * parity, data bits and stop bits from a CommResource into the controls. UpdateData runs its
 * checks in order and stops at the first failure with a message and a false return. Only after
 * every check passes does it write the five values back, so a CommResource is left unchanged
 * whenever UpdateData returns false.
 */
using System.Windows;
using System.Windows.Controls;

using LanveNo.Model;

namespace LanveNo.AreaTool.Windows.Controls
{
    /// <summary>
    /// CRSerialPort.xaml 的交互逻辑
    /// </summary>
    public partial class CRSerialPort : UserControl
    {
        public CRSerialPort()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 根据传入的参数更新控件显示
        /// </summary>
        /// <param name="commResource"></param>
        public void UpdateGui(CommResource commResource)
        {
            // Parity, data bits and stop bits are stored as ints and passed to the combo boxes in
            // string form; for example, ComStopBits 1 becomes "1".
            Validator.SetComboBoxValue(cbPortName, commResource.ComName);
            tbBaudRate.Text = commResource.ComBaudRate.ToString();
            Validator.SetComboBoxValue(cbParity, commResource.ComParity.ToString());
            Validator.SetComboBoxValue(cbDataBits, commResource.ComDataBits.ToString());
            Validator.SetComboBoxValue(cbStopBits, commResource.ComStopBits.ToString());
        }

        /// <summary>
        /// 根据更新逻辑更新控件输出的数据
        /// </summary>
        /// <param name="commResource"></param>
        /// <returns></returns>
        public bool UpdateData(CommResource commResource)
        {
            //串口号
            if (cbPortName.SelectedItem == null)
            {
                MessageBox.Show("请选择串口号！");
                return false;
            }

            //波特率
            if (!Validator.IsTextBoxInt(tbBaudRate))
            {
                MessageBox.Show("波特率不能为空！");
                return false;
            }

            //校验位
            if (cbParity.SelectedItem == null)
            {
                MessageBox.Show("请选择校验位！");
                return false;
            }

            //数据字长
            if (cbDataBits.SelectedItem == null)
            {
                MessageBox.Show("请选择数据字长！");
                return false;
            }

            //停止位
            if (cbStopBits.SelectedItem == null)
            {
                MessageBox.Show("请选择停止位！");
                return false;
            }

            //判断是否已存在此值
            LanveNo.BLL.CommResource bll = new LanveNo.BLL.CommResource();
            // A duplicate needs all five values to match, so another resource on the same port
            // with a different baud rate, such as COM1 at 9600 versus COM1 at 19200, is accepted.
            // ID<>'{5}' excludes the resource being edited.
            var ds = bll.GetList(string.Format("ComName='{0}' and ComBaudRate={1} and ComParity={2} and ComDataBits={3} and ComStopBits={4} and ID<>'{5}'", Validator.GetComboBoxValue(cbPortName), tbBaudRate.Text
                       , Validator.GetComboBoxValue(cbParity), Validator.GetComboBoxValue(cbDataBits), Validator.GetComboBoxValue(cbStopBits), commResource.Id));
            if (ds.Tables[0].Rows.Count > 0)
            {
                MessageBox.Show(string.Format("检测到协议为串口的通信资源串口号{0},波特率{1},校验{2},数据字长{3},停止位{4}"
                    , Validator.GetComboBoxValue(cbPortName), tbBaudRate.Text, Validator.GetComboBoxValue(cbParity), Validator.GetComboBoxValue(cbDataBits), Validator.GetComboBoxValue(cbStopBits)));
                return false;
            }

            commResource.ComName = Validator.GetComboBoxValue(cbPortName);
            // These parses read the same text and combo values that the duplicate query used, so
            // the stored values are exactly the ones that were checked.
            commResource.ComBaudRate = int.Parse(tbBaudRate.Text);
            commResource.ComParity = int.Parse(Validator.GetComboBoxValue(cbParity));
            commResource.ComDataBits = int.Parse(Validator.GetComboBoxValue(cbDataBits));
            commResource.ComStopBits = int.Parse(Validator.GetComboBoxValue(cbStopBits));

            return true;
        }
    }
}
