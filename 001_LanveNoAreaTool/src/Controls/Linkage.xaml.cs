/*
 * Shows linkage scripts in a grid with add, edit and delete. RefreshData adds a TypeName display
 * column to the loaded table so each row shows a readable kind. Row keys are read from the button
 * Tag as integers. Delete removes the script's linked rows through BLL.LinkageId first, then the
 * script itself.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace LanveNo.AreaTool.Controls
{
    /// <summary>
    /// 联动脚本列表：添加、编辑、删除（连同其关联信号）
    /// </summary>
    public partial class Linkage : UserControl
    {
        public Linkage()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshData();
        }

        private void RefreshData()
        {
            DataTable table = new BLL.Linkage().GetList("").Tables[0];
            table.Columns.Add("TypeName", typeof(string));
            foreach (DataRow row in table.Rows)
                row["TypeName"] = row["LinkageType"].ToString() == "2" ? "定时脚本" : "联动脚本";
            dgLinkage.ItemsSource = table.DefaultView;
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            Windows.LinkageAdd win = new Windows.LinkageAdd();
            win.Owner = Application.Current.MainWindow;
            if (win.ShowDialog() == true)
                RefreshData();
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Convert.ToInt32 accepts the Tag whether it holds a boxed number or a numeric string.
            Windows.LinkageEdit win = new Windows.LinkageEdit(Convert.ToInt32((sender as Button).Tag));
            win.Owner = Application.Current.MainWindow;
            if (win.ShowDialog() == true)
                RefreshData();
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            int no = Convert.ToInt32((sender as Button).Tag);
            if (MessageBox.Show(Application.Current.MainWindow, "确定要删除吗？", "询问", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Linked rows are deleted before the script, whether or not the script's Delete
                // then succeeds; the grid reloads only on success.
                new BLL.LinkageId().DeleteByLinkageNo(no);
                if (new BLL.Linkage().Delete(no))
                    RefreshData();
            }
        }
    }
}
