/*
 * Shows a small window, built in code, that watches one signal. The constructor lays out the
 * equipment and signal ids, a value line and a close button, and hooks a one-second
 * DispatcherTimer to ShowValue. Loaded shows the value once and starts the timer, and Closed stops
 * it. On each call, ShowValue reads the current value and the alarm state of that signal from the
 * data source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using LanveNo.Controls;

namespace LanveNo.UICommon
{
    /// <summary>
    /// Shows a signal's equipment and signal id with its current value and alarm state from the data source,
    /// read again every second while the window is open.
    /// </summary>
    public class SignalInfoView : Window
    {
        private readonly IDynamicDataSource m_DataSource;
        private readonly SignalInfo m_Signal;
        private readonly TextBlock m_Value = new TextBlock { Margin = new Thickness(0, 4, 0, 0) };
        private readonly DispatcherTimer m_Timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };

        public SignalInfoView(IDynamicDataSource dataSource, SignalInfo signal)
        {
            m_DataSource = dataSource;
            // A null signal becomes an empty one, so the ids show as blank and the data source
            // receives null ids.
            m_Signal = signal ?? new SignalInfo();
            Title = "信号信息";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            StackPanel panel = new StackPanel { Margin = new Thickness(10), MinWidth = 200 };
            panel.Children.Add(new TextBlock { Text = "设备：" + m_Signal.EquipmentId });
            panel.Children.Add(new TextBlock { Text = "信号：" + m_Signal.SignalId, Margin = new Thickness(0, 4, 0, 0) });
            panel.Children.Add(m_Value);
            Button close = new Button { Content = "关闭", Width = 80, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            close.Click += (s, e) => Close();
            panel.Children.Add(close);
            Content = panel;
            m_Timer.Tick += (s, e) => ShowValue();
            // The value is shown as soon as the window loads instead of one second later.
            Loaded += (s, e) => { ShowValue(); m_Timer.Start(); };
            // Stopping the timer ends the polling of the data source after the window closes.
            Closed += (s, e) => m_Timer.Stop();
        }

        private void ShowValue()
        {
            // Without a data source the message is shown on every tick.
            if (m_DataSource == null)
            {
                m_Value.Text = "数据源为空";
                return;
            }
            // The alarm marker is appended only when IsAlarm returns true.
            m_Value.Text = "当前值：" + m_DataSource.GetData(m_Signal.EquipmentId, m_Signal.SignalId)
                + (m_DataSource.IsAlarm(m_Signal.EquipmentId, m_Signal.SignalId) ? "（告警）" : string.Empty);
        }
    }
}
