/*
 * Shows one of two images depending on whether a value read from a data source equals
 * ControlValue, and lets a left click write ControlValue back after the user confirms. Update is
 * called from outside, reads the value for Signal from DataSource and picks ControlSource or
 * NormalSource. The mouse handler writes through the same DataSource and Signal ids, and switches
 * to ControlSource when the write reports success. Both paths do nothing while DataSource is null.
 */
using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Core.Native;
using System.Windows.Media;
using DevExpress.Xpf.Core;
using System.Windows.Input;
namespace LanveNo.Controls
{
    public class DControlImage : Image, IDynamic, ISystemModule
    {
        public static readonly DependencyProperty SignalProperty =
            DependencyProperty.Register("Signal", typeof(SignalInfo), typeof(DControlImage), new PropertyMetadata(new SignalInfo()));
        /// <summary>
        /// ControlSource and NormalSource have no change callback, so setting them does not swap
        /// the displayed image; a new picture appears only after the next Update or a successful
        /// click.
        /// </summary>
        public static readonly DependencyProperty ControlSourceProperty =
            DependencyProperty.Register("ControlSource", typeof(ImageSource), typeof(DControlImage),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty NormalSourceProperty =
            DependencyProperty.Register("NormalSource", typeof(ImageSource), typeof(DControlImage),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty ModuleNameProperty =
           DependencyProperty.Register("ModuleName", typeof(string), typeof(DControlImage), new PropertyMetadata(null));
        public static readonly DependencyProperty ControlValueProperty =
            DependencyProperty.Register("ControlValue", typeof(string), typeof(DControlImage), new PropertyMetadata(null));
        public DControlImage()
        {
            MouseDown += new MouseButtonEventHandler(DControlImage_MouseDown);
        }

        public string DynamicName
        {
            get { return "控制图片控件"; }
        }
        [System.ComponentModel.Description("显示信号")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SignalInfo Signal
        {
            get { return (SignalInfo)GetValue(SignalProperty); }
            set { SetValue(SignalProperty, value); }
        }
        [System.ComponentModel.Description("控制时图片")]
        public ImageSource ControlSource
        {
            get { return (ImageSource)GetValue(ControlSourceProperty); }
            set { SetValue(ControlSourceProperty, value); }
        }
        [System.ComponentModel.Description("非控制时图片")]
        public ImageSource NormalSource
        {
            get { return (ImageSource)GetValue(NormalSourceProperty); }
            set { SetValue(NormalSourceProperty, value); }
        }
        public string ModuleName
        {
            get { return (string)GetValue(ModuleNameProperty); }
            set { SetValue(ModuleNameProperty, value); }
        }
        public IDynamicDataSource DataSource { get; set; }
        [System.ComponentModel.Description("控制信号值")]
        public string ControlValue
        {
            get { return (string)GetValue(ControlValueProperty); }
            set { SetValue(ControlValueProperty, value); }
        }
        /// <summary>
        /// The image is chosen again on every call, even if the read value has not changed. The
        /// comparison is an exact string match. With ControlValue "1", a read of "1" shows
        /// ControlSource, while "1.0" or "" shows NormalSource. If both strings are null they also
        /// count as equal, so ControlSource is shown.
        /// </summary>
        public void Update()
        {
            if (DataSource != null)
            {
                string ret = DataSource.GetData(Signal.EquipmentId, Signal.SignalId);
                if (ControlValue == ret)
                    GifHelper.SetAnimatedSource(this, ControlSource);
                else
                    GifHelper.SetAnimatedSource(this, NormalSource);
            }
        }
        private void DControlImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (DataSource == null)
                return;
            // Both ids must be non-empty, because together they address the point that SetData
            // writes to.
            if (string.IsNullOrEmpty(Signal.EquipmentId) || string.IsNullOrEmpty(Signal.SignalId))
                return;
            if (e.ChangedButton == MouseButton.Left && e.ClickCount >= 1)
            {
                if (GifHelper.IsDesignMode)
                    return;

                // LayoutHelper's root is used as the dialog owner only if that root is a Window;
                // otherwise null is passed as the owner.
                Window window = LayoutHelper.GetRoot(this) as Window;
                MessageBoxResult result = DXMessageBox.Show(window, "确定要进行控制操作吗？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                // Any answer other than OK, including closing the box, ends the click without
                // writing.
                if (result != MessageBoxResult.OK)
                    return;

                // On success the control image is shown at once instead of waiting for the next
                // Update. A later Update still switches back to NormalSource if the read value
                // differs from ControlValue.
                if(DataSource.SetData(Signal.EquipmentId, Signal.SignalId, ControlValue))
                    GifHelper.SetAnimatedSource(this, ControlSource);
            }
        }
    }

}
