/*
 * Shows an on or off image for a signal and can spin it continuously at a speed that depends on
 * the state. Left clicks are forwarded to a command on the enclosing UserControl's data context.
 * Update reads Value from DataSource, and the Value callback compares it with OnValue to choose
 * OnSource or OffSource. The timer tick uses the same comparison to choose the rotation step. The
 * timer is started in Loaded and stopped in Unloaded, and only when at least one rotation speed is
 * non-zero. Clicks write no data themselves; they pass ControlSignal to the command that is found.
 */
using DevExpress.Xpf.Core.Native;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace LanveNo.Controls
{
    public class DSwitch : Image, IDynamic, ISystemModule
    {
        public static readonly DependencyProperty SignalProperty =
            DependencyProperty.Register("Signal", typeof(SignalInfo), typeof(DSwitch), new PropertyMetadata(new SignalInfo()));
        public static readonly DependencyProperty ControlSignalProperty =
           DependencyProperty.Register("ControlSignal", typeof(SignalInfo), typeof(DSwitch), new PropertyMetadata(new SignalInfo()));
        /// <summary>
        /// OnSource and OffSource carry the ValueChanged callback, so swapping either image
        /// refreshes the display at once. OnValue and OffValue have no callback, so changing them
        /// alters the choice only at the next change of Value or of an image.
        /// </summary>
        public static readonly DependencyProperty OnSourceProperty =
            DependencyProperty.Register("OnSource", typeof(ImageSource), typeof(DSwitch), new PropertyMetadata(null, ValueChanged));
        public static readonly DependencyProperty OnValueProperty =
            DependencyProperty.Register("OnValue", typeof(string), typeof(DSwitch), new PropertyMetadata("1"));
        /// <summary>
        /// Rotation speeds are degrees added per timer tick, not per second. With the 0.2 second
        /// interval, a speed of 18 turns the image 90 degrees per second. Negative values turn it
        /// the other way.
        /// </summary>
        public static readonly DependencyProperty OnRotateSpeedProperty =
            DependencyProperty.Register("OnRotateSpeed", typeof(double), typeof(DSwitch), new PropertyMetadata(0.0));
        public static readonly DependencyProperty OffSourceProperty =
            DependencyProperty.Register("OffSource", typeof(ImageSource), typeof(DSwitch), new PropertyMetadata(null, ValueChanged));
        public static readonly DependencyProperty OffValueProperty =
            DependencyProperty.Register("OffValue", typeof(string), typeof(DSwitch), new PropertyMetadata("0"));
        public static readonly DependencyProperty OffRotateSpeedProperty =
            DependencyProperty.Register("OffRotateSpeed", typeof(double), typeof(DSwitch), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(DSwitch), new PropertyMetadata(string.Empty, ValueChanged));
        public static readonly DependencyProperty ModuleNameProperty =
           DependencyProperty.Register("ModuleName", typeof(string), typeof(DSwitch), new PropertyMetadata(null));
        
        /// <summary>
        /// Created in the constructor but started only by Loaded, and only when some rotation speed
        /// is non-zero. Otherwise it never ticks.
        /// </summary>
        private DispatcherTimer m_Timer;
        /// <summary>
        /// Assigned in Loaded right before the timer starts, so the tick handler finds it set.
        /// </summary>
        private RotateTransform m_RotateTrasform;
        public DSwitch()
        {
            m_Timer = new DispatcherTimer();
            m_Timer.Interval = TimeSpan.FromSeconds(0.2);
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            MouseDown += new MouseButtonEventHandler(DSwitch_MouseDown);
            Loaded += new RoutedEventHandler(DSwitch_Loaded);
            Unloaded += new RoutedEventHandler(DSwitch_Unloaded);
        }

        /// <summary>
        /// Speeds are read here at load time. If both are zero, no transform is installed and the
        /// timer stays off, so raising a speed later has no visible effect until the control is
        /// loaded again. Each load replaces RenderTransform with a fresh rotation at angle 0.
        /// </summary>
        private void DSwitch_Loaded(object sender, RoutedEventArgs e)
        {
            if (OnRotateSpeed == 0 && OffRotateSpeed == 0)
                return;
            m_RotateTrasform = new RotateTransform();
            // The pivot is the middle of the rendered size, so the spin is centred whether or not
            // Width and Height are set explicitly.
            RenderTransformOrigin = new Point(0.5, 0.5);
            m_RotateTrasform.Angle = 0;
            RenderTransform = m_RotateTrasform;
            m_Timer.Start();
        }

        /// <summary>
        /// Uses the same zero-speed test as Loaded. The speeds are read again here, not remembered
        /// from load time.
        /// </summary>
        private void DSwitch_Unloaded(object sender, RoutedEventArgs e)
        {
            if (OnRotateSpeed == 0 && OffRotateSpeed == 0)
                return;
            m_Timer.Stop();
        }

        /// <summary>
        /// Steps by OnRotateSpeed while Value equals OnValue and by OffRotateSpeed otherwise. Any
        /// value other than OnValue, not only OffValue, spins at the off speed.
        /// </summary>
        private void m_Timer_Tick(object sender, EventArgs e)
        {
            if (Value == OnValue)
                m_RotateTrasform.Angle += OnRotateSpeed;
            else
                m_RotateTrasform.Angle += OffRotateSpeed;
            // Keeps the angle within one turn: 350 plus a step of 20 gives 370, which is stored as
            // 10. The C# remainder keeps the sign, so negative speeds give angles above -360 and
            // at most 0.
            m_RotateTrasform.Angle %= 360;
        }

        public string DynamicName
        {
            get { return "开关控件"; }
        }
        [System.ComponentModel.Description("显示信号")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SignalInfo Signal
        {
            get { return (SignalInfo)GetValue(SignalProperty); }
            set { SetValue(SignalProperty, value); }
        }
        [System.ComponentModel.Description("控制信号")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SignalInfo ControlSignal
        {
            get { return (SignalInfo)GetValue(ControlSignalProperty); }
            set { SetValue(ControlSignalProperty, value); }
        }
        [System.ComponentModel.Description("开(1)对应的图片")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ImageSource OnSource
        {
            get { return (ImageSource)GetValue(OnSourceProperty); }
            set { SetValue(OnSourceProperty, value); }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Description("开(1)对应的旋转速度")]
        public double OnRotateSpeed
        {
            get { return (double)GetValue(OnRotateSpeedProperty); }
            set { SetValue(OnRotateSpeedProperty, value); }
        }
        [System.ComponentModel.Description("关(0)对应的图片")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ImageSource OffSource
        {
            get { return (ImageSource)GetValue(OffSourceProperty); }
            set { SetValue(OffSourceProperty, value); }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Description("关(0)对应的旋转速度")]
        public double OffRotateSpeed
        {
            get { return (double)GetValue(OffRotateSpeedProperty); }
            set { SetValue(OffRotateSpeedProperty, value); }
        }
        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        public string OnValue
        {
            get { return (string)GetValue(OnValueProperty); }
            set { SetValue(OnValueProperty, value); }
        }
        public string OffValue
        {
            get { return (string)GetValue(OffValueProperty); }
            set { SetValue(OffValueProperty, value); }
        }
        public string ModuleName
        {
            get { return (string)GetValue(ModuleNameProperty); }
            set { SetValue(ModuleNameProperty, value); }
        }
        private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DSwitch dswitch = (DSwitch)d;
            dswitch.ValueChanged();
        }
        /// <summary>
        /// Only OnValue is tested and OffValue is not consulted, so every other value, including
        /// the empty default, shows OffSource.
        /// </summary>
        private void ValueChanged()
        {
            if (Value == OnValue)
                GifHelper.SetAnimatedSource(this, OnSource);
            else
                GifHelper.SetAnimatedSource(this, OffSource);
        }

        public IDynamicDataSource DataSource { get; set; }
        /// <summary>
        /// Reads the display Signal, not ControlSignal. The new Value drives the image through its
        /// callback and the rotation step from the next tick on.
        /// </summary>
        public void Update()
        {
            if (DataSource != null)
                Value = DataSource.GetData(Signal.EquipmentId, Signal.SignalId);
        }

        private void DSwitch_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Returns only when both ids of ControlSignal are empty; one filled id is enough to go
            // on.
            if (string.IsNullOrEmpty(ControlSignal.EquipmentId) && string.IsNullOrEmpty(ControlSignal.SignalId))
                return;
            if (e.ChangedButton == MouseButton.Left && e.ClickCount >= 1)
            {
                if (GifHelper.IsDesignMode)
                    return;
                // Walks up the parents to the first UserControl, then uses reflection to look for
                // a public property named ControlCommand on its DataContext. If the UserControl,
                // its DataContext or the property is missing, the click is ignored.
                UserControl userControl = this.FindElementByTypeInParents<UserControl>(null);
                if (userControl != null)
                {
                    object dc = userControl.DataContext;
                    if (dc != null)
                    {
                        var pro = dc.GetType().GetProperty("ControlCommand");
                        if (pro != null)
                        {
                            ICommand command = pro.GetValue(dc, null) as ICommand;
                            // The command gets the control signal as its parameter.
                            command.Execute(ControlSignal);
                        }
                    }
                }
            }

        }
    }

}
