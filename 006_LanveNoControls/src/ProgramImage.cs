/*
 * Starts an external program when the image is left-clicked, using FileName and Arguments. The
 * control reads no data, so Update does nothing, and Signal and DataSource are only stored.
 */
using System;
using System.Linq;

using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace LanveNo.Controls
{
	public class ProgramImage : Image ,IDynamic,ISystemModule
    {
        public static readonly DependencyProperty FileNameProperty =
            DependencyProperty.Register("FileName", typeof(string), typeof(ProgramImage), new PropertyMetadata(null));
        public static readonly DependencyProperty ArgumentsProperty =
            DependencyProperty.Register("Arguments", typeof(string), typeof(ProgramImage), new PropertyMetadata(null));
        public static readonly DependencyProperty ModuleNameProperty =
           DependencyProperty.Register("ModuleName", typeof(string), typeof(ProgramImage), new PropertyMetadata(null));
        public ProgramImage()
        {
            MouseLeftButtonDown += new MouseButtonEventHandler(ProgramImage_MouseLeftButtonDown);
        }
        public void ProgramImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 1)
            {
                if (GifHelper.IsDesignMode)
                    return;
                if (string.IsNullOrEmpty(FileName))
                    return;
                // Any exception while building the path or starting the process is caught and
                // discarded. A failed start shows nothing to the user and raises nothing to the
                // caller.
                try
                {
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    // A colon is taken to mean an absolute path such as C:\Tools\a.exe, which is
                    // used as given. Any other name is joined to the application's base directory,
                    // so tools\a.exe runs from the tools folder under that directory.
                    if (FileName.Contains(':'))
                        process.StartInfo.FileName = FileName;
                    else
                        process.StartInfo.FileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);
                    process.StartInfo.Arguments = Arguments;
                    process.Start();
                }
                catch 
                {
                }
            }
        }
		public string FileName
        {
            get { return (string)GetValue(FileNameProperty); }
            set { SetValue(FileNameProperty, value); }
        }
        public string Arguments
        {
            get { return (string)GetValue(ArgumentsProperty); }
            set { SetValue(ArgumentsProperty, value); }
        }
        public string ModuleName
        {
            get { return (string)GetValue(ModuleNameProperty); }
            set { SetValue(ModuleNameProperty, value); }
        }
        /// <summary>
        /// There is nothing to refresh; the image stays the same.
        /// </summary>
        public void Update()
        {
            ;
        }
        public string DynamicName
        {
            get { return "程序图片"; }
        }
        public SignalInfo Signal { get; set; }
        public IDynamicDataSource DataSource { get; set; }
    }
}
