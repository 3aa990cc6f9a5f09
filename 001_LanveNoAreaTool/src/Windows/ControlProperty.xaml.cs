/*
 * Tool window that shows an object's properties in ctrlGrid and passes the grid's PropertyChanged
 * events on to its own subscribers. Assigning SelectedObject shows the window, places it near the
 * bottom-left of EditWindow the first time, and gives focus back to EditWindow. Closing only hides
 * the window unless Tag is set, so the same instance is reused. A window hook calls EnableWindow
 * again whenever WM_ENABLE arrives, so the window stays enabled.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using LanveNo.Utils;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// ControlProperty.xaml 的交互逻辑
    /// </summary>
    public partial class ControlProperty
    {
        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern int EnableWindow(IntPtr hwnd, bool bEnable);
        /// <summary>
        /// Becomes true after the first placement, so later assignments keep the position the
        /// window already has.
        /// </summary>
        private bool isfirst = false;
        private int WM_ENABLE = 0x000A;
        public ControlProperty()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The hook is added on Loaded because the window handle exists by then.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ctrlGrid.PropertyChanged += ctrlGrid_PropertyChanged;
            Closing += ControlProperty_Closing;
            HwndSource hWndSource = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            if (hWndSource != null)
                hWndSource.AddHook(WndProc);
        }

        private void ctrlGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Window EditWindow { get; set; }

        public object SelectedObject
        {
            get
            {
                return ctrlGrid.Instance;
            }
            set
            {
                // Reassigning the same object does nothing, not even Show.
                if (value == ctrlGrid.Instance) return;
                ctrlGrid.Instance = value;
                Show();
                if (EditWindow != null)
                {
                    if (!isfirst)
                    {
                        Left = 50;
                        // Example: EditWindow ActualHeight 900 and Height 300 give Top = 520.
                        Top = EditWindow.ActualHeight - Height - 80;
                        isfirst = true;
                    }
                    EditWindow.Focus();
                }
            }
        }

        private void ControlProperty_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A non-null Tag lets the close go through; otherwise it is cancelled and the window
            // is hidden.
            if (Tag != null) return;
            e.Cancel = true;
            Hide();
        }
       


        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam,
                      ref bool handled)
        {

            // handled is left false, so the message is still processed normally after the window
            // is re-enabled.
            if (msg == WM_ENABLE)//有效
            {
                EnableWindow(hwnd, true);
            }
            return IntPtr.Zero;
        }


        private void ctrlGrid_KeyDown(object sender, KeyEventArgs e)
        {

        }
    }
}
