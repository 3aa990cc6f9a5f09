/*
 * Lists modules with their type shown as text, and lets the user add, edit or delete them. Add and
 * edit share ShowEdit: add passes a null module name and edit passes the row's name, then the grid
 * reloads on success. Delete looks the module up first and refuses when its ModuleType is 0, the
 * system type, before asking for confirmation.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace LanveNo.AreaTool.Controls
{
    /// <summary>
    /// 模块列表：添加、编辑、删除（系统模块不能删除）
    /// </summary>
    public partial class ModuleList : UserControl
    {
        // Type names as ModuleEdit offers them.
        private static readonly string[] TypeNames = { "系统模块", "组态模块", "列表模块", "配置模块" };

        public ModuleList()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshData();
        }

        private void RefreshData()
        {
            // The data is requested with the culture name zh-CN; TypeName is a display column
            // added to the returned table.
            DataTable table = new BLL.Module().GetModuleData("zh-CN", string.Empty).Tables[0];
            table.Columns.Add("TypeName", typeof(string));
            foreach (DataRow row in table.Rows)
            {
                int type;
                // ModuleType indexes TypeNames, so 0 to 3 map to the four names; e.g. 2 gives the
                // list-module name. A value that does not parse or is out of range leaves TypeName
                // as DBNull.
                if (int.TryParse(row["ModuleType"].ToString(), out type) && type >= 0 && type < TypeNames.Length)
                    row["TypeName"] = TypeNames[type];
            }
            dgModule.ItemsSource = table.DefaultView;
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            ShowEdit(null);
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            ShowEdit((string)(sender as Button).Tag);
        }

        private void ShowEdit(string moduleName)
        {
            Windows.ModuleEdit win = new Windows.ModuleEdit();
            win.Owner = Application.Current.MainWindow;
            // Set before ShowDialog so the window has the name when it opens: null from
            // btnAdd_Click, the row's name from btnEdit_Click.
            win.ModuleName = moduleName;
            if (win.ShowDialog() == true)
                RefreshData();
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            string name = (string)(sender as Button).Tag;
            Model.Module module = new BLL.Module().GetModel(name);
            // A module GetModel cannot find is not blocked here; it goes on to the confirmation
            // and Delete.
            if (module != null && module.ModuleType == 0)
            {
                MessageBox.Show(Application.Current.MainWindow, "系统模块不能删除！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (MessageBox.Show(Application.Current.MainWindow, "确定要删除吗？", "询问", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes
                && new BLL.Module().Delete(name))
                RefreshData();
        }
    }
}
