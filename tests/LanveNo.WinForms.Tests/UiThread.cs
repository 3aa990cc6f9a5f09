using System;
using System.Threading;
using System.Windows.Forms;

namespace LanveNo.WinForms.Tests
{
    /// <summary>
    /// One UI thread for every form of these tests. Mono's WindowsFormsSynchronizationContext posts to
    /// the thread that first ran a message loop (the updater's download completion arrives that way), so
    /// the forms all run on that one thread instead of a thread each.
    /// </summary>
    internal static class UiThread
    {
        private static readonly Control marshal = Start();

        private static Control Start()
        {
            Control control = null;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                Application.Idle += Started;
                void Started(object sender, EventArgs e)
                {
                    Application.Idle -= Started;
                    ready.Set();
                }
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            return control;
        }

        /// <summary>Creates and shows a form on the UI thread.</summary>
        public static T Show<T>(Func<T> create) where T : Form
        {
            return (T)marshal.Invoke(new Func<T>(() =>
            {
                T form = create();
                form.Show();
                return form;
            }));
        }
    }
}
