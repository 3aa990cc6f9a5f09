/*
 * Dialog that adds one equipment type through the business layer from a name, a plugin type chosen
 * from the "Dll" folder and an optional template file. The constructor creates an empty model and
 * fills both combo boxes from that folder. On OK, UpdateData validates the input and copies it
 * into the model, and then Add stores it. A failed Add shows a single message and leaves the
 * dialog open for another try.
 */
using LanveNo.BLL;
using LanveNo.DllBase;
using LanveNo.Model;
using DevExpress.Xpf.Core;
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// EquipmentTypeAdd.xaml 的交互逻辑
    /// </summary>
    public partial class EquipmentTypeAdd : DXWindow
    {
        /// <summary>
        /// Created once in the constructor and refilled by UpdateData on every OK, so a retry after
        /// a failed Add reuses this same object.
        /// </summary>
        private Model.EquipmentType m_EquipmentType;

        public EquipmentTypeAdd()
        {
            InitializeComponent();

            m_EquipmentType = new Model.EquipmentType();
            // Must follow InitializeComponent, because it adds items to cbDll and cbTemplate.
            UpdateGui();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // UpdateData has already shown the reason, so the dialog simply stays open.
            if (!UpdateData()) return;

            LanveNo.BLL.EquipmentType bll = new LanveNo.BLL.EquipmentType();
            try
            {
                bll.Add(m_EquipmentType);

                // Reports success to a caller that opened the window with ShowDialog.
                this.DialogResult = true;
                this.Close();
            }
            catch
            {
                // Every exception from Add, whatever its cause, produces this same message.
                MessageBox.Show("Dll已存在，添加失败！");
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void UpdateGui()
        {
            LoadDll();
            LoadTemplate();
        }

        private bool UpdateData()
        {
            // Only an empty box is rejected; a name made only of spaces passes.
            if (string.IsNullOrEmpty(tbName.Text))
            {
                MessageBox.Show("名称不能为空！");
                return false;
            }

            if (cbDll.SelectedItem == null)
            {
                MessageBox.Show("Dll不能为空！");
                return false;
            }

            m_EquipmentType.Name = tbName.Text;
            // For cbDll items, both Content and Tag hold the type's full name set by LoadDll, so
            // that name is what gets stored.
            m_EquipmentType.Dll = Validator.GetComboBoxValue(cbDll);

            if (cbTemplate.SelectedItem == null) m_EquipmentType.Template = null;
            else
            {
                string file = Validator.GetComboBoxValue(cbTemplate);
                // The stored template is the file's full text, not its path; ReadAllText throws if
                // the file has gone, and this call is outside btnOK_Click's try block.
                m_EquipmentType.Template = File.ReadAllText(file);
            }

            return true;
        }

        /// <summary>
        /// Lists every type in the top level of the "Dll" folder under the application base
        /// directory that implements IDll. A DLL that fails to load or to list its types is
        /// skipped; any other failure, such as a missing folder, leaves the list empty.
        /// </summary>
        private void LoadDll()
        {
            try
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dll");
                string[] files = Directory.GetFiles(path, "*.dll", SearchOption.TopDirectoryOnly);
                foreach (string dll in files)
                {
                    Assembly assembly;
                    Type[] types;
                    try
                    {
                        assembly = Assembly.LoadFile(dll);
                        types = assembly.GetTypes();
                    }
                    catch
                    {
                        continue;
                    }
                    foreach (Type type in types)
                    {
                        // The interface found by name must be the very Type this application
                        // references; an IDll taken from another assembly copy does not match, so
                        // that type is skipped.
                        if (type.GetInterface(typeof(IDll).FullName) != typeof(IDll)) continue;

                        ComboBoxItem item = new ComboBoxItem();
                        item.Content = type.FullName;
                        item.Tag = type.FullName;

                        cbDll.Items.Add(item);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lists the full path of each *.template file in the top level of the same Dll folder, as
        /// both Content and Tag; UpdateData later reads that path, and any failure, such as a
        /// missing folder, leaves the list empty.
        /// </summary>
        private void LoadTemplate()
        {
            try
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dll");
                string[] files = Directory.GetFiles(path, "*.template", SearchOption.TopDirectoryOnly);
                foreach (string xml in files)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = xml;
                    item.Tag = xml;

                    cbTemplate.Items.Add(item);
                }
            }
            catch
            {
            }
        }
    }
}
