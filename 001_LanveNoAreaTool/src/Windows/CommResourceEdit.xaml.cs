/*
 * Edits one stored communication resource. The constructor loads the record by id and copies its
 * fields into the form, and OK validates the form, writes the values back into that same object
 * and saves it. The protocol combo box decides which protocol-specific user control sits in
 * gbProtocal: on selection change a new control is created and filled from the record, and on save
 * UpdateData casts the hosted content back to the control type for the selected protocol code and
 * lets it write its own fields first. m_CommResource is the single object shared by loading, the
 * protocol controls and saving.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LanveNo.AreaTool.Windows.Controls;
using LanveNo.Model;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// CommResourceEdit.xaml 的交互逻辑
    /// </summary>
    public partial class CommResourceEdit : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// Loaded once in the constructor and kept for the whole dialog; every edit is written into
        /// this instance before Update is called.
        /// </summary>
        private CommResource m_CommResource;

        public CommResourceEdit(String id)
        {
            InitializeComponent();

            BLL.CommResource bllCommResource = new BLL.CommResource();
            // UpdateGui reads properties of this result without a null check, so the id must name
            // an existing record.
            m_CommResource = bllCommResource.GetModel(id);

            UpdateGui();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Validation also copies the form into m_CommResource, so on success the object is
            // ready to save.
            if (!UpdateData()) return;

            BLL.CommResource bllCommResource = new BLL.CommResource();
            bllCommResource.Update(m_CommResource);

            // Setting DialogResult tells a ShowDialog caller that the record was saved; Cancel
            // only closes.
            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void UpdateGui()
        {
            tbName.Text = m_CommResource.Name;
            cbEnable.IsChecked = m_CommResource.Enable;
            tbCommDelay.Text = m_CommResource.CommDelay.ToString();
            tbGatherTime.Text = m_CommResource.GatherTime.ToString();
            cbIsProject.IsChecked = m_CommResource.IsProject;
            txtProjectCode.Text = m_CommResource.ProjectCode;

            // The protocol is selected by its numeric code rendered as a string.
            Validator.SetComboBoxValue(cbProtocal, m_CommResource.Protocal.ToString());
        }

        private Boolean UpdateData()
        {
            if (String.IsNullOrEmpty(tbName.Text))
            {
                MessageBox.Show("名称不能为空！");
                return false;
            }

            // The Int32.Parse calls for delay and gather time at the end depend on these checks
            // having passed.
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

            // The project code is required only when the box is ticked; comparing with true treats
            // an unset state as unticked.
            if (cbIsProject.IsChecked == true)
            {
                if (string.IsNullOrWhiteSpace(txtProjectCode.Text))
                {
                    MessageBox.Show("必须输入项目代码！");
                    txtProjectCode.Focus();
                    return false;
                }
            }

            Int32 protocalValue = Int32.Parse(Validator.GetComboBoxValue(cbProtocal));

            // Each case casts gbProtocal.Content to the control type that
            // cbProtocal_SelectionChanged creates for the same code, so the two switches must list
            // the same codes and types or the cast throws. For example, code 20 expects a CRTCP.
            // Codes 40 and 50 both use CROPC, and a code not listed here writes no
            // protocol-specific data.
            switch (protocalValue)
            {
                case 10:
                    {
                        CRSerialPort uc = (CRSerialPort)this.gbProtocal.Content;
                        if (!uc.UpdateData(m_CommResource)) return false;
                    }
                    break;

                case 20:
                    {
                        CRTCP uc = (CRTCP)this.gbProtocal.Content;
                        if (!uc.UpdateData(m_CommResource)) return false;
                    }
                    break;

                case 30:
                    {
                        CRUDP uc = (CRUDP)this.gbProtocal.Content;
                        if (!uc.UpdateData(m_CommResource)) return false;
                    }
                    break;

                case 40:
                    {
                        CROPC uc = (CROPC)this.gbProtocal.Content;
                        if (!uc.UpdateData(m_CommResource)) return false;
                    }
                    break;
                case 50:
                    {
                        CROPC uc = (CROPC)this.gbProtocal.Content;
                        if (!uc.UpdateData(m_CommResource)) return false;
                    }
                    break;
                case 60:
                    {
                        CRElevator uc = (CRElevator)this.gbProtocal.Content;
                        if (!uc.UpdateData(m_CommResource)) return false;
                    }
                    break;
            }
            m_CommResource.Name = tbName.Text;
            m_CommResource.Enable = cbEnable.IsChecked.Value;
            m_CommResource.CommDelay = Int32.Parse(tbCommDelay.Text);
            m_CommResource.GatherTime = Int32.Parse(tbGatherTime.Text);
            m_CommResource.Protocal = protocalValue;
            m_CommResource.IsProject = (cbIsProject.IsChecked == true);
            // Clearing ProjectCode when the box is unticked keeps an earlier code from being
            // saved.
            if (m_CommResource.IsProject)
                m_CommResource.ProjectCode = txtProjectCode.Text;
            else
                m_CommResource.ProjectCode = null;
            return true;
        }

        private void cbIsProject_Checked(object sender, RoutedEventArgs e)
        {
            txtProjectCode.IsEnabled = true;
        }

        private void cbIsProject_Unchecked(object sender, RoutedEventArgs e)
        {
            txtProjectCode.IsEnabled = false;
        }

        private void cbProtocal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The old control is removed first, so a code with no case below leaves the group box
            // empty.
            this.gbProtocal.Content = null;

            Int32 protocalValue = Int32.Parse(Validator.GetComboBoxValue(cbProtocal));

            switch (protocalValue)
            {
                case 10:
                    {
                        CRSerialPort uc = new CRSerialPort();
                        // The new control is filled from the current record, so stored protocol
                        // settings appear when the matching protocol is chosen.
                        uc.UpdateGui(m_CommResource);
                        this.gbProtocal.Content = uc;
                    }
                    break;

                case 20:
                    {
                        CRTCP uc = new CRTCP();
                        uc.UpdateGui(m_CommResource);
                        this.gbProtocal.Content = uc;
                    }
                    break;

                case 30:
                    {
                        CRUDP uc = new CRUDP();
                        uc.UpdateGui(m_CommResource);
                        this.gbProtocal.Content = uc;
                    }
                    break;

                case 40:
                    {
                        CROPC uc = new CROPC();
                        uc.UpdateGui(m_CommResource);
                        this.gbProtocal.Content = uc;
                    }
                    break;
                case 50:
                    {
                        CROPC uc = new CROPC();
                        uc.UpdateGui(m_CommResource);
                        this.gbProtocal.Content = uc;
                    }
                    break;
                case 60:
                    {
                        CRElevator uc = new CRElevator();
                        uc.UpdateGui(m_CommResource);
                        this.gbProtocal.Content = uc;
                    }
                    break;
            }
        }
    }
}
