/*
 * Shows a user control given by the caller: the constructor keeps it, and Window_Loaded places it
 * into the cc content element once the window has loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace LanveNo.AreaTool
{

    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : DevExpress.Xpf.Core.DXWindow
    {
        private UserControl uc = null;

        public MainWindow(UserControl uc)
        {
            InitializeComponent();

            this.uc = uc;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            cc.Content = uc;            
        }
    }
}
