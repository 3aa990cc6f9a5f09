/*
 * Shows one of two images depending on an alarm flag and opens a signal details window when
 * clicked. Update polls DataSource and writes the result to IsAlarm. It queries either by the
 * Signal's equipment and signal ids, or by the AlarmEquipmentIDs string when that is set. Changing
 * IsAlarm, AlarmSource or NormalSource runs ValueChanged, which hands the matching image to
 * GifHelper.SetAnimatedSource. In the per-signal branch, the isalarming field makes the three
 * FileName/Arguments pairs go to DLabel.ShowVideo once per change into alarm rather than on every
 * update.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Helper;
using System.Windows.Media;
using System.Windows.Input;
using LanveNo.UICommon;
using LanveNo.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Core.Native;


namespace LanveNo.Controls
{
    /// <summary>
    /// 实现自定义动画效果  
    /// 包含3种状态：正常图片、异常图片  gif动画 gif动画用系统的GifHelper
    /// </summary>
    public class DImage : Image, IDynamic,ISystemModule,IAlarmState
    {

        /// <summary>
        /// The click handler is attached here, so every instance reacts to left clicks without
        /// further setup.
        /// </summary>
        public DImage()
        {
            this.MouseLeftButtonDown += new MouseButtonEventHandler(DImage_MouseLeftButtonDown); 
        }


        #region 鼠标 左键查看信号详细信息


        public void DImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A ClickCount below 1 returns early. Single and double clicks (1 or 2) go on.
            if (e.ClickCount < 1)
                return;

            // There is nothing to show when both ids are empty. If only one of them is set, the
            // window still opens.
            if (String.IsNullOrEmpty(Signal.EquipmentId) && string.IsNullOrEmpty(Signal.SignalId))
                return;
            // No window opens while GifHelper reports design mode, so clicks inside a designer do
            // nothing.
            if (GifHelper.IsDesignMode)
                return;


            if (e.ChangedButton == MouseButton.Left)
            {
                // ShowWindow defaults to false, so only instances that set it open the window.
                if (ShowWindow)
                {
                    SignalInfoView s = new SignalInfoView(DataSource, Signal);
                    // The owner is whatever LayoutHelper.GetRoot returns for this image, cast to
                    // Window. If that root is not a Window, the owner is null.
                    s.Owner = LayoutHelper.GetRoot(this) as Window;
                    // The click point is taken relative to the image and converted to screen
                    // coordinates, so the window's top-left corner lands at the click.
                    Point p = Mouse.GetPosition(this);
                    p = this.PointToScreen(p);
                    s.Left = p.X;
                    s.Top = p.Y;
                    // ShowDialog blocks until the details window is closed.
                    s.ShowDialog();
                }

            }
        }
        #endregion

        #region 动态元素的接口
        public string DynamicName
        {
            get { return "图片"; }
        }



        /// <summary>
        /// 信号相关的属性
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SignalInfo Signal
        {
            get { return (SignalInfo)GetValue(SignalProperty); }
            set { SetValue(SignalProperty, value); }
        }

        /// <summary>
        /// The default SignalInfo is created once, when the property is registered, so every DImage
        /// that never sets Signal reads that same object.
        /// </summary>
        public static readonly DependencyProperty SignalProperty =
            DependencyProperty.Register("Signal", typeof(SignalInfo), typeof(DImage), new PropertyMetadata(new SignalInfo()));

        #endregion

        /// <summary>
        /// 是否报警
        /// </summary>
        public bool IsAlarm
        {
            get { return (bool)GetValue(IsAlarmProperty); }
            set { SetValue(IsAlarmProperty, value); }
        }
        /// <summary>
        /// Registered with ValueChanged, so when Update assigns a different IsAlarm value the shown
        /// image swaps at once. Assigning the same value does not run the callback.
        /// </summary>
        public static readonly DependencyProperty IsAlarmProperty =
            DependencyProperty.Register("IsAlarm", typeof(bool), typeof(DImage), new PropertyMetadata(false, ValueChanged));


         /// <summary>
        /// 控制是否左键显示信号信息
        /// </summary>
        public bool ShowWindow
        {
            get { return (bool)GetValue(ShowWindowProperty); }
            set { SetValue(ShowWindowProperty, value); }
        }
        /// <summary>
        /// Has no change callback. It is only read at click time.
        /// </summary>
        public static readonly DependencyProperty ShowWindowProperty =
            DependencyProperty.Register("ShowWindow", typeof(bool), typeof(DImage), new PropertyMetadata(false));
        

        /// <summary>
        /// 告警时显示图片
        /// </summary>
        [Description("告警图片")]
        public ImageSource AlarmSource
        {
            get { return (ImageSource)GetValue(AlarmSourceProperty); }
            set { SetValue(AlarmSourceProperty, value); }
        }
        /// <summary>
        /// Changing either image re-runs ValueChanged, so a new image appears immediately if it
        /// belongs to the current state.
        /// </summary>
        public static readonly DependencyProperty AlarmSourceProperty =
            DependencyProperty.Register("AlarmSource", typeof(ImageSource), typeof(DImage), new PropertyMetadata(null, ValueChanged));

      /// <summary>
        /// 正常显示图片
        /// </summary>
        [Description("正常图片")]
        public ImageSource NormalSource
        {
            get { return (ImageSource)GetValue(NormalSourceProperty); }
            set { SetValue(NormalSourceProperty, value); }
        }
        public static readonly DependencyProperty NormalSourceProperty =
            DependencyProperty.Register("NormalSource", typeof(ImageSource), typeof(DImage), new PropertyMetadata(null, ValueChanged));



        /// <summary>
        /// When this is not blank, Update checks the alarm through this string instead of Signal,
        /// and that branch launches no video programs.
        /// </summary>
        public string AlarmEquipmentIDs
        {
            get { return (string)GetValue(AlarmEquipmentIDsProperty); }
            set { SetValue(AlarmEquipmentIDsProperty, value); }
        }
        public static readonly DependencyProperty AlarmEquipmentIDsProperty =
            DependencyProperty.Register("AlarmEquipmentIDs", typeof(string), typeof(DImage), new PropertyMetadata(null));


        //模组Name
        public string ModuleName
        {
            get { return (string)GetValue(ModuleNameProperty); }
            set { SetValue(ModuleNameProperty, value); }
        }
        public static readonly DependencyProperty ModuleNameProperty =
            DependencyProperty.Register("ModuleName", typeof(string), typeof(DImage), new PropertyMetadata(null));

        /// <summary>
        /// 联动的视频程序1
        /// </summary>
        [Description("报警时联动视频程序1")]
        public string FileName1
        {
            get { return (string)GetValue(FileName1Property); }
            set { SetValue(FileName1Property, value); }
        }
        public static readonly DependencyProperty FileName1Property =
            DependencyProperty.Register("FileName1", typeof(string), typeof(DImage), new PropertyMetadata(null));

        /// <summary>
        /// 联动的视频程序1启动参数
        /// </summary>
        [Description("报警时联动视频程序1的启动参数")]
        public string Arguments1
        {
            get { return (string)GetValue(Arguments1Property); }
            set { SetValue(Arguments1Property, value); }
        }
        public static readonly DependencyProperty Arguments1Property =
            DependencyProperty.Register("Arguments1", typeof(string), typeof(DImage), new PropertyMetadata(null));

        /// <summary>
        /// 联动的视频程序2
        /// </summary>
        [Description("报警时联动视频程序2")]
        public string FileName2
        {
            get { return (string)GetValue(FileName2Property); }
            set { SetValue(FileName2Property, value); }
        }
        public static readonly DependencyProperty FileName2Property =
            DependencyProperty.Register("FileName2", typeof(string), typeof(DImage), new PropertyMetadata(null));

        /// <summary>
        /// 联动的视频程序2启动参数
        /// </summary>
        [Description("报警时联动视频程序2的启动参数")]
        public string Arguments2
        {
            get { return (string)GetValue(Arguments2Property); }
            set { SetValue(Arguments2Property, value); }
        }
        public static readonly DependencyProperty Arguments2Property =
            DependencyProperty.Register("Arguments2", typeof(string), typeof(DImage), new PropertyMetadata(null));


        /// <summary>
        /// 联动的视频程序3
        /// </summary>
        [Description("报警时联动视频程序3")]
        public string FileName3
        {
            get { return (string)GetValue(FileName3Property); }
            set { SetValue(FileName3Property, value); }
        }
        public static readonly DependencyProperty FileName3Property =
            DependencyProperty.Register("FileName3", typeof(string), typeof(DImage), new PropertyMetadata(null));

        /// <summary>
        /// 联动的视频程序3启动参数
        /// </summary>
        [Description("报警时联动视频程序3的启动参数")]
        public string Arguments3
        {
            get { return (string)GetValue(Arguments3Property); }
            set { SetValue(Arguments3Property, value); }
        }
        public static readonly DependencyProperty Arguments3Property =
            DependencyProperty.Register("Arguments3", typeof(string), typeof(DImage), new PropertyMetadata(null));






        /// <summary>
        /// 数据源
        /// </summary>
        public IDynamicDataSource DataSource { get; set; }




        /// <summary>
        /// Static change callback shared by IsAlarm, AlarmSource and NormalSource. It only forwards
        /// to the instance method.
        /// </summary>
        private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DImage img = (DImage)d;
            img.ValueChanged();
        }
        private void ValueChanged()
        {
            // Chooses the image by the current state. For example, IsAlarm true with AlarmSource
            // null passes null to SetAnimatedSource.
            if (IsAlarm)
                GifHelper.SetAnimatedSource(this, AlarmSource);
            else
                GifHelper.SetAnimatedSource(this, NormalSource);
        }
        /// <summary>
        /// Records whether the previous per-signal update already found an alarm, so the videos
        /// start only on a false-to-true change.
        /// </summary>
        bool isalarming = false;
        public void Update()
        {
            // With no DataSource, Update leaves IsAlarm unchanged.
            if (DataSource != null)
            {
                if (string.IsNullOrWhiteSpace(AlarmEquipmentIDs))
                {
                    // Assigning IsAlarm here runs ValueChanged whenever the value differs from
                    // before.
                    IsAlarm = DataSource.IsAlarm(Signal.EquipmentId, Signal.SignalId);
                    if (IsAlarm)
                    {
                        // Trace: if updates return false, true, true, false, true, the videos
                        // launch on the second and fifth updates only.
                        if (!isalarming)
                        {
                            DLabel.ShowVideo(FileName1, Arguments1);
                            DLabel.ShowVideo(FileName2, Arguments2);
                            DLabel.ShowVideo(FileName3, Arguments3);
                            isalarming = true;
                        }
                    }
                    else
                        isalarming = false;
                }
                else
                {
                    // This branch neither reads nor changes isalarming.
                    IsAlarm = DataSource.IsAlarm(AlarmEquipmentIDs);
                }
            }
        }


    }
}
