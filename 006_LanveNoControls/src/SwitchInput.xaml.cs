/*
 * A dialog window that writes one of two values, OnValue or OffValue, through the data source and
 * to the signal given at construction. Each button checks that a data source exists and calls
 * SetData. It shows a notice and closes the window only when the write reports success.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using LanveNo.Controls;

namespace LanveNo.Controls
{
    /// <summary>
    /// SwitchInput.xaml 的交互逻辑
    /// </summary>
    public partial class SwitchInput : DXWindow
    {

        private IDynamicDataSource m_DataSource;
        private SignalInfo m_SignalInfo;
        /// <summary>
        /// The constructor does not set these, so they stay null until the caller assigns them.
        /// SetData receives whatever value is set when a button is clicked.
        /// </summary>
        public string OnValue { get; set; }
        public string OffValue { get; set; }
        public SwitchInput(IDynamicDataSource dataSource, SignalInfo signalInfo)
        {
            InitializeComponent();
            m_DataSource = dataSource;
            m_SignalInfo = signalInfo;
        }

        private void btnOn_Click(object sender, RoutedEventArgs e)
        {
            if (m_DataSource == null)
            {
                DXMessageBox.Show(this, "数据源为空，控制失败！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            // When SetData returns false, no message is shown and the window stays open for
            // another try.
            if (m_DataSource.SetData(m_SignalInfo.EquipmentId, m_SignalInfo.SignalId, OnValue))
            {
                DXMessageBox.Show(this, "控制命令已发送！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                Close();
            }
        }

        private void btnOff_Click(object sender, RoutedEventArgs e)
        {
            if (m_DataSource == null)
            {
                DXMessageBox.Show(this, "数据源为空，控制失败！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (m_DataSource.SetData(m_SignalInfo.EquipmentId, m_SignalInfo.SignalId, OffValue))
            {
                DXMessageBox.Show(this, "控制命令已发送！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                Close();
            }
        }
    }
}
