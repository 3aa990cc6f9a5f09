/*
 * Adds a new device under a given communication resource. On OK the form is validated, the chosen
 * type's template is loaded, a duplicate address is rejected, and the device is saved. Each
 * template signal is then saved bound to the new device's id. If requested, a logic equipment is
 * also created under the menu node picked in tvMenu, linking all those signals. The module list
 * and menu tree are enabled only while the logic-equipment box is ticked, and picking a module
 * rebuilds the tree.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using LanveNo.AreaTool.Controls.Serialization;
using LanveNo.Model;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// EquipmentAdd.xaml 的交互逻辑
    /// </summary>
    public partial class EquipmentAdd : DevExpress.Xpf.Core.DXWindow
    {
        private Equipment m_Equipment;

        public EquipmentAdd(String commResourceId)
        {
            InitializeComponent();

            // The new device starts enabled; its Id is assigned later in UpdateData.
            m_Equipment = new Equipment();
            m_Equipment.CommResourceId = commResourceId;
            m_Equipment.Enable = true;

            UpdateGui();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (!UpdateData()) return;

            //从模版中获取参数
            ComboBoxItem cbi = (ComboBoxItem)cbTypeName.SelectedItem;
            // UpdateGui stores each EquipmentType in its item's Tag, so the selected item yields
            // the type directly.
            EquipmentType type = (EquipmentType)(cbi.Tag);
            // Deserialize returns null for a missing or unreadable template; that aborts before
            // anything is saved, so no half-added device is left behind.
            EquipmentTemplate template = EquipmentTemplateHelper.Deserialize(type.Template);
            if (template == null)
            {
                MessageBox.Show("设备类型对应的模版有误，添加失败！");
                return;
            }
            

            BLL.Equipment bllEquipment = new BLL.Equipment();
            // The communication delay comes only from the template; this form has no field for it.
            m_Equipment.CommDelay = template.Equipment.CommDelay;
            // The duplicate check covers the resource and address pair and runs before Add, so a
            // rejected address saves nothing.
            if (bllEquipment.Exists(m_Equipment.CommResourceId, m_Equipment.Address))
            {
                MessageBox.Show("同一个通信资源下的通信地址不能重复！");
                return;
            }
            
            bllEquipment.Add(m_Equipment);

            BLL.Signal bllSignal = new BLL.Signal();
            // Each template signal is stamped with the new device's id before being added; the
            // same objects are read again below for their Id.
            foreach (Signal sig in template.Signals)
            {
                sig.EquipmentId = m_Equipment.Id;
                bllSignal.Add(sig);
            }

            if (Convert.ToBoolean(cbAddLogicEquipment.IsChecked))// 同时添加逻辑设备
            {
                TreeNodeData tag = null;
                // UpdateData has already required a tree selection when the box is ticked. The
                // node's DataContext holds a TreeNodeData whose Tag is a DataRow carrying the menu
                // id.
                tag = (tvMenu.SelectedItem as TreeViewItem).DataContext as TreeNodeData;
                string menuID = (tag.Tag as System.Data.DataRow)["MenuID"].ToString();
                Guid gMenuID = new Guid(menuID);

                LanveNo.Model.LogicEquipment le = new LanveNo.Model.LogicEquipment();
                le.LogicEquipID = Guid.NewGuid();
                // The logic equipment takes the device's name.
                le.LogicName = m_Equipment.Name;
                le.MenuID = gMenuID;

                List<LanveNo.Model.LogicSignal> listLS = new List<LanveNo.Model.LogicSignal>();
                // One logic signal per template signal, each pointing at the new device and that
                // signal.
                foreach (Signal sig in template.Signals)
                {
                    LanveNo.Model.LogicSignal ls = new LanveNo.Model.LogicSignal();
                    ls.EquipmentId = m_Equipment.Id;
                    ls.SignalId = sig.Id;
                    listLS.Add(ls);
                }

                LanveNo.BLL.LogicEquipment bbb = new LanveNo.BLL.LogicEquipment();
                bbb.Add(le, listLS);
            }

            
            
            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cbTypeName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //设置dll
            ComboBoxItem cbi = (ComboBoxItem)cbTypeName.SelectedItem;
            // No selection clears the Dll box and skips the type lookup.
            if (cbi == null)
            {
                tbDll.Text = null;
                return;
            }

            EquipmentType type = (EquipmentType)(cbi.Tag);
            tbDll.Text = type.Dll;
        }

        private void UpdateGui()
        {
            //更新设备类型列表
            BLL.EquipmentType bllEquipmentType = new BLL.EquipmentType();
            List<EquipmentType> list = bllEquipmentType.GetModelList(String.Empty);
            foreach (EquipmentType type in list)
            {
                ComboBoxItem cbi = new ComboBoxItem();
                cbi.Content = type.Name;
                cbi.Tag = type;
                this.cbTypeName.Items.Add(cbi);
            }

            cbEnable.IsChecked = m_Equipment.Enable;
            cbModule.Items.Add("万科");
        }

        private Boolean UpdateData()
        {
            if (String.IsNullOrEmpty(tbName.Text))
            {
                MessageBox.Show("名称不能为空！");
                return false;
            }

            if (cbTypeName.SelectedItem == null)
            {
                MessageBox.Show("设备类型不能为空！");
                return false;
            }


            if (String.IsNullOrEmpty(tbAddress.Text))
            {
                MessageBox.Show("通信地址不能为空！");
                return false;
            }

            // The menu is needed only when a logic equipment will be created as well.
            if (cbAddLogicEquipment.IsChecked.Value)
            {
                if (this.tvMenu.SelectedItem == null)
                {
                    MessageBox.Show("菜单不能为空！");
                    return false;
                }
            }


            // A fresh Guid is created on every successful validation, and the device is saved only
            // later in btnOK_Click.
            m_Equipment.Id = Guid.NewGuid().ToString();
            m_Equipment.Name = tbName.Text;
            m_Equipment.Enable =cbEnable.IsChecked.Value;
            m_Equipment.Dll = tbDll.Text;
            m_Equipment.Address = tbAddress.Text;

            return true;
        }

        /// <summary>
        /// 初始化菜单树
        /// </summary>
        private void InitModuleMenu()
        {
            tvMenu.Items.Clear();
            // The tree is cleared first and rebuilt only while a module is selected.
            if (cbModule.SelectedItem == null) return;
            // The tree is built with the same fixed arguments whichever module item is chosen.
            Common.InitMenuAndLogicEquipmentTree("Landedor", this.tvMenu, "1", true,false);
        }

        private void EnableControls()
        {
            // Comparing with true treats an unset state as unticked.
            bool isv = this.cbAddLogicEquipment.IsChecked == true;
            if (isv)
            {
                this.cbModule.IsEnabled = true;
                this.tvMenu.IsEnabled = true;

            }
            else
            {
                this.cbModule.IsEnabled = false;
                this.tvMenu.IsEnabled = false;
            }
                
        }

        private void cbAddLogicEquipment_Click(object sender, RoutedEventArgs e)
        {
            EnableControls();
        }

        private void cbModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.InitModuleMenu();
        }
    }
}
