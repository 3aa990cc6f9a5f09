/*
 * Configures logging, starts the IO service and keeps it in Program.App so linkage methods can
 * reach it. Each received packet is logged and printed as JSON. The main thread then blocks until
 * Enter or Ctrl-C and stops the service.
 */
using System;
using System.IO;
using System.Threading;
using LanveNo.IOServerDll;
using LanveNo.Utils;

namespace LanveNo.AreaService
{
    /// <summary>
    /// 区域服务：启动IO服务(App)，把数据、设备通讯和通信资源状态报文写入日志和控制台；回车或Ctrl-C停止
    /// </summary>
    public class Program
    {
        /// <summary>
        /// 运行中的IO服务，联动方法经由它读写信号
        /// </summary>
        public static App App;

        public static void Main(string[] args)
        {
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));
            LoggerProvider.StartPerformance();

            // App is assigned before Start so it is already set when the service starts running.
            App app = App = new App();
            app.DataReceived += packet => Write(packet);
            app.CommunicationReceived += packet => Write(packet);
            app.CommResourceReceived += packet => Write(packet);
            app.Start();

            ManualResetEvent stop = new ManualResetEvent(false);
            // Cancel keeps the process alive after Ctrl-C so that app.Stop still runs.
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            Console.WriteLine("AreaService started: Enter or Ctrl-C stops it.");
            // ReadLine returns null once input is closed, and then the thread does not stop the
            // service; a background thread does not keep the process running.
            new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
            stop.WaitOne();
            app.Stop();
            Console.WriteLine("AreaService stopped.");
        }

        private static void Write(object packet)
        {
            string text = Json.ObjToJsonString(packet);
            SysLogger.Info(text);
            Console.WriteLine(text);
        }
    }
}
