/*
 * Lists equipment types in a grid and handles each row's buttons. Add and edit open modal windows
 * owned by the main window, delete asks first, and export writes a type's template to a file. An
 * add, edit or delete that reports success reloads the whole grid through RefreshData. Every row
 * action reads the type's key from the clicked button's Tag as a string.
 */
using System.Windows;
using System.Windows.Controls;
using LanveNo.AreaTool.Controls.Serialization;

namespace LanveNo.AreaTool.Controls
{
    /// <summary>
    /// 设备类型列表：添加、编辑（模板信号）、删除、导出模板
    /// </summary>
    public partial class EquipmentType : UserControl
    {
        public EquipmentType()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshData();
        }

        private void RefreshData()
        {
            // A new BLL instance and a new list replace ItemsSource on each call; items are not
            // updated in place.
            dgEquipmentType.ItemsSource = new BLL.EquipmentType().GetModelList("");
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            Windows.EquipmentTypeAdd win = new Windows.EquipmentTypeAdd();
            win.Owner = Application.Current.MainWindow;
            // ShowDialog returns true only when the window sets a true DialogResult, so cancelling
            // or closing leaves the grid as it is.
            if (win.ShowDialog() == true)
                RefreshData();
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            Windows.EquipmentTypeEdit win = new Windows.EquipmentTypeEdit((string)(sender as Button).Tag);
            win.Owner = Application.Current.MainWindow;
            if (win.ShowDialog() == true)
                RefreshData();
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // The && short-circuits: Delete runs only after Yes, and the grid reloads only when
            // Delete returns true.
            if (MessageBox.Show(Application.Current.MainWindow, "确定要删除吗？", "询问", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes
                && new BLL.EquipmentType().Delete((string)(sender as Button).Tag))
                RefreshData();
        }

        /// <summary>Writes the type's template to a *.template file (the form EquipmentTypeAdd imports).</summary>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            Model.EquipmentType type = new BLL.EquipmentType().GetModel((string)(sender as Button).Tag);
            // A type GetModel does not find and a template Deserialize turns into null are handled
            // alike: both end in the no-template message.
            EquipmentTemplate template = type == null ? null : EquipmentTemplateHelper.Deserialize(type.Template);
            if (template == null)
            {
                MessageBox.Show(Application.Current.MainWindow, "该设备类型没有模板！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "设备模板|*.template";
            // The type's name is the suggested file name, e.g. a type named Pump gets
            // Pump.template.
            dlg.FileName = type.Name + ".template";
            // SerializeToFile's bool result picks the done or failed message.
            if (dlg.ShowDialog(Application.Current.MainWindow) == true)
                MessageBox.Show(Application.Current.MainWindow, EquipmentTemplateHelper.SerializeToFile(dlg.FileName, template) ? "导出完毕！" : "导出失败！", "提示");
        }
    }
}
