/*
 * Edits an existing device. The constructor loads it by id and shows its fields, including the
 * type name found through the device's Dll value. OK validates, writes the form back, rejects an
 * address already used in the same communication resource, and then updates the record.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LanveNo.Model;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// EquipmentEdit.xaml 的交互逻辑
    /// </summary>
    public partial class EquipmentEdit :DevExpress.Xpf.Core.DXWindow
    {
        private Equipment m_Equipment;

        public EquipmentEdit(String id)
        {
            InitializeComponent();

            BLL.Equipment bllEquipment = new BLL.Equipment();
            m_Equipment = bllEquipment.GetModel(id);

            UpdateGui();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (!UpdateData()) return;

            // Unlike the add dialog, this duplicate check also passes the device's own Id.
            BLL.Equipment bllEquipment = new BLL.Equipment();
            //检查同一通信资源中通信地址是否重复
            if (bllEquipment.Exists(m_Equipment.Id, m_Equipment.CommResourceId, m_Equipment.Address))
            {
                MessageBox.Show("同一个通信资源下的通信地址不能重复！");
                return;
            }
            bllEquipment.Update(m_Equipment);

            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void UpdateGui()
        {
            tbName.Text = m_Equipment.Name;
            cbEnable.IsChecked = m_Equipment.Enable;

            //设置类型名称
            BLL.EquipmentType bllType = new BLL.EquipmentType();
            // The type is looked up by the Dll value; if none is found, the type name box keeps
            // its previous text.
            Model.EquipmentType type = bllType.GetModel(m_Equipment.Dll);
            if (type != null) tbTypeName.Text = type.Name;

            // The Dll text is written back unchanged by UpdateData.
            tbDll.Text = m_Equipment.Dll;
            tbAddress.Text = m_Equipment.Address;
            tbCommDelay.Text = m_Equipment.CommDelay.ToString();
            tbId.Text = m_Equipment.Id.ToString();
        }

        private Boolean UpdateData()
        {
            if (String.IsNullOrEmpty(tbName.Text))
            {
                MessageBox.Show("名称不能为空！");
                return false;
            }

            if (String.IsNullOrEmpty(tbAddress.Text))
            {
                MessageBox.Show("通信地址不能为空！");
                return false;
            }

            // The Int32.Parse of the delay below depends on this check having passed.
            if (!Validator.IsTextBoxInt(tbCommDelay))
            {
                MessageBox.Show("通信超时必须为整数！");
                return false;
            }

            m_Equipment.Name = tbName.Text;
            m_Equipment.Enable = cbEnable.IsChecked.Value;
            m_Equipment.Dll = tbDll.Text;
            m_Equipment.Address = tbAddress.Text;
            m_Equipment.CommDelay = Int32.Parse(tbCommDelay.Text);

            return true;
        }
    }
}
