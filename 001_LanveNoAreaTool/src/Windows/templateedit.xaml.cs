/*
 * Hosts the UIEdit control for one template: the caller sets TemplateModel before the window
 * loads, and Window_Loaded hands it to UIEdit and then calls LoadData.
 */
using System.Windows;
using LanveNo.Model;
using LanveNo.BLL;
using DevExpress.Xpf.Core;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// TemplateEdit.xaml 的交互逻辑
    /// </summary>
    public partial class TemplateEdit : DXWindow
    {
        public LanveNo.Model.Template TemplateModel { get; set; }

        public TemplateEdit()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            UIEdit.TemplateModel = TemplateModel;
            UIEdit.LoadData();
        }
    }
}
