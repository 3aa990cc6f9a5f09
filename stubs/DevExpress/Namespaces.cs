// Stand-in for the namespaces DevExpress.Xpf.Grid, DevExpress.Xpf.Bars and DevExpress.Xpf.LayoutControl:
// 001 names them in usings (and their XAML schema URIs are mapped) but uses none of their members, so each
// holds only its main control, as the nearest plain WPF panel or grid.
namespace DevExpress.Xpf.Grid
{
    public class GridControl : System.Windows.Controls.DataGrid
    {
    }
}

namespace DevExpress.Xpf.Bars
{
    public class BarManager : System.Windows.Controls.DockPanel
    {
    }
}

namespace DevExpress.Xpf.LayoutControl
{
    public class LayoutControl : System.Windows.Controls.StackPanel
    {
    }
}
