/*
 * Builds one new communication resource record in a dialog and saves it through the business
 * layer. The constructor creates the record with a new GUID id and IsTcpServer set to true.
 * Choosing a protocol puts a matching protocol control into gbProtocal, and that control is filled
 * from the same record. OK runs UpdateData, which checks the shared fields, has the current
 * protocol control write its own fields into the record, copies the shared fields, and then adds
 * the record and closes the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Core;

using LanveNo.Common;
using LanveNo.Model;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// CommResourceAdd.xaml 的交互逻辑
    /// </summary>
    public partial class CommResourceAdd : DXWindow
    {
        /// <summary>
        /// The record being built. Protocol controls read it through UpdateGui and write to it
        /// through UpdateData, and UpdateData here fills the shared fields.
        /// </summary>
        private CommResource m_CommResource;

        public CommResourceAdd()
        {
            InitializeComponent();

            m_CommResource = new CommResource();
            // Each dialog instance gets a new id. IsTcpServer is set before any protocol control
            // reads the record.
            m_CommResource.Id = Guid.NewGuid().ToString();
            m_CommResource.IsTcpServer = true;
        }

        /// <summary>
        /// The record is saved only when UpdateData returns true. Otherwise the dialog stays open
        /// so the user can fix the field named in the message box.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (!UpdateData()) return;

            LanveNo.BLL.CommResource bll = new LanveNo.BLL.CommResource();
            bll.Add(m_CommResource);

            // Setting DialogResult to true tells the opener that a record was added. Cancel closes
            // the dialog without setting it.
            DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Replaces the protocol panel with a new control chosen by the integer value of the
        /// selected item. For example, "30" gives CRUDP. Codes 40 and 50 both give CROPC. A value
        /// not listed leaves the previous panel in place.
        /// </summary>
        private void cbProtocal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (int.Parse(Validator.GetComboBoxValue(cbProtocal)))
            {
                case 10:
                    Controls.CRSerialPort serialPort = new Controls.CRSerialPort();
                    serialPort.UpdateGui(m_CommResource);
                    gbProtocal.Content = serialPort;
                    break;
                case 20:
                    Controls.CRTCP tcp = new Controls.CRTCP();
                    tcp.UpdateGui(m_CommResource);
                    gbProtocal.Content = tcp;
                    break;
                case 30:
                    Controls.CRUDP udp = new Controls.CRUDP();
                    udp.UpdateGui(m_CommResource);
                    gbProtocal.Content = udp;
                    break;
                case 40:
                    Controls.CROPC opc = new Controls.CROPC();
                    opc.UpdateGui(m_CommResource);
                    gbProtocal.Content = opc;
                    break;
                case 50:
                    Controls.CROPC opcx = new Controls.CROPC();
                    opcx.UpdateGui(m_CommResource);
                    gbProtocal.Content = opcx;
                    break;
                case 60:
                    Controls.CRElevator ele = new Controls.CRElevator();
                    ele.UpdateGui(m_CommResource);
                    gbProtocal.Content = ele;
                    break;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, before the record changes.
        /// The protocol control then writes its fields. The shared fields are copied only after it
        /// accepts, so a false return from the control leaves them unchanged.
        /// </summary>
        private bool UpdateData()
        {
            if (string.IsNullOrEmpty(tbName.Text))
            {
                MessageBox.Show("名称不能为空！");
                return false;
            }

            // Both numeric checks run before the int.Parse calls on the same boxes further down.
            if (!Validator.IsTextBoxInt(tbCommDelay))
            {
                MessageBox.Show("通讯超时必须为数字！");
                return false;
            }

            if (!Validator.IsTextBoxInt(tbGatherTime))
            {
                MessageBox.Show("采集时间间隔必须为数字！");
                return false;
            }

            if (cbProtocal.SelectedItem == null)
            {
                MessageBox.Show("请选择协议！");
                return false;
            }

            // A project code is required only while the project box is ticked.
            if (cbIsProject.IsChecked == true && string.IsNullOrWhiteSpace(txtProjectCode.Text))
            {
                MessageBox.Show("必须输入项目代码！");
                txtProjectCode.Focus();
                return false;
            }

            // The cast below assumes the panel holds the control for this code, as set by the
            // selection handler. If no control was created for this code, the switch does nothing.
            int protocal = int.Parse(Validator.GetComboBoxValue(cbProtocal));
            switch (protocal)
            {
                case 10:
                    Controls.CRSerialPort serialPort = (Controls.CRSerialPort)gbProtocal.Content;
                    if (!serialPort.UpdateData(m_CommResource)) return false;
                    break;
                case 20:
                    Controls.CRTCP tcp = (Controls.CRTCP)gbProtocal.Content;
                    if (!tcp.UpdateData(m_CommResource)) return false;
                    break;
                case 30:
                    Controls.CRUDP udp = (Controls.CRUDP)gbProtocal.Content;
                    if (!udp.UpdateData(m_CommResource)) return false;
                    break;
                case 40:
                    Controls.CROPC opc = (Controls.CROPC)gbProtocal.Content;
                    if (!opc.UpdateData(m_CommResource)) return false;
                    break;
                case 50:
                    Controls.CROPC opcx = (Controls.CROPC)gbProtocal.Content;
                    if (!opcx.UpdateData(m_CommResource)) return false;
                    break;
                case 60:
                    Controls.CRElevator ele = (Controls.CRElevator)gbProtocal.Content;
                    if (!ele.UpdateData(m_CommResource)) return false;
                    break;
            }

            m_CommResource.Name = tbName.Text;
            m_CommResource.Enable = cbEnable.IsChecked.Value;
            m_CommResource.CommDelay = int.Parse(tbCommDelay.Text);
            m_CommResource.GatherTime = int.Parse(tbGatherTime.Text);
            m_CommResource.Protocal = protocal;

            // Comparing with true makes a null checkbox state count as unticked. A non-project
            // record saves a null ProjectCode, so any leftover text in the disabled box is not
            // stored.
            m_CommResource.IsProject = cbIsProject.IsChecked == true;
            if (m_CommResource.IsProject) m_CommResource.ProjectCode = txtProjectCode.Text;
            else m_CommResource.ProjectCode = null;

            return true;
        }

        /// <summary>
        /// The code box is enabled only while the project box is ticked. The checked and unchecked
        /// handlers keep the two in step.
        /// </summary>
        private void cbIsProject_Checked(object sender, RoutedEventArgs e)
        {
            txtProjectCode.IsEnabled = true;
        }

        private void cbIsProject_Unchecked(object sender, RoutedEventArgs e)
        {
            txtProjectCode.IsEnabled = false;
        }
    }
}
