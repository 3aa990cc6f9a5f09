/*
 * Installs, uninstalls, finds, starts and stops Windows services, with install and uninstall aimed
 * at the executable of the running application. Install and uninstall run the framework installer
 * in-process and report failure as the exception message, returning an empty string on success.
 * StartService and StopService first confirm the service exists by enumerating the installed
 * services. They then issue the command and poll its status once a second for up to WaitTime
 * attempts, which blocks the calling thread for up to about two minutes.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Text;

namespace LanveNo.Common
{
    public static class ServiceHelper
    {
        /// <summary>
        /// Built once from the app domain's base directory and application name. Both install and
        /// uninstall target this path.
        /// </summary>
        private static readonly string _exePath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, AppDomain.CurrentDomain.SetupInformation.ApplicationName);
        /// <summary>
        /// The number of one-second polls, about two minutes in all, that StartService and
        /// StopService wait for the target state.
        /// </summary>
        private const int WaitTime = 120;

        /// <summary>
        /// 使用不是0的状态退出将导致安装服务失败
        /// </summary>
        /// <param name="args">目前支持/LogFile=/LogToConsole=false/ShowCallStack=</param>
        /// <returns></returns>
        public static string InstallMe(params string[] args)
        {
            try
            {
                List<string> builder = new List<string>();
                if (args != null)
                {
                    foreach (var arg in args)
                    {
                        // Each option is passed as its own argument ahead of the path, so the
                        // installer applies the options to the assembly that follows them.
                        builder.Add(arg);
                    }
                }
                builder.Add(_exePath);
                // InstallHelper runs in this process and throws on failure. The exception message
                // is returned to the caller, so an empty result means success.
                ManagedInstallerClass.InstallHelper(builder.ToArray());
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
            return string.Empty;
        }

        public static string UninstallMe()
        {
            try
            {
                // The -u option switches the installer to uninstall, for the same executable path.
                ManagedInstallerClass.InstallHelper(new string[] { "-u", _exePath });
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
            return string.Empty;
        }

        public static bool CheckServiceIsExist(string serviceName)
        {
            bool running;
            return CheckServiceIsExist(serviceName, out running);
        }

        public static bool CheckServiceIsExist(string serviceName, out bool running)
        {
            running = false;
            // Every installed service is enumerated on each call. ServiceName is compared with
            // exact, case-sensitive equality, and the display name is not checked.
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController sc in services)
            {
                if (sc.ServiceName == serviceName)
                {
                    // running is true only in the Running state; pending or paused states leave it
                    // false. When the service is not found, running stays false.
                    running = sc.Status == ServiceControllerStatus.Running;
                    return true;
                }
            }
            return false;
        }

        public static bool StartService(string serviceName)
        {
            if (CheckServiceIsExist(serviceName))
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    // If the service is already Running or StartPending, nothing is issued and the
                    // method returns false, the same result as for a missing service.
                    if (service.Status != ServiceControllerStatus.Running && service.Status != ServiceControllerStatus.StartPending)
                    {
                        service.Start();
                        int i;
                        // Each pass refreshes the cached status, waits one second and checks for
                        // Running. On the last pass, when i is 119, it gives up and returns false.
                        for (i = 0; i < WaitTime; i++)
                        {
                            service.Refresh();
                            Thread.Sleep(1000);
                            if (service.Status == ServiceControllerStatus.Running)
                            {
                                return true;
                            }
                            if (i == 119)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public static bool StopService(string serviceName)
        {
            if (CheckServiceIsExist(serviceName))
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    // Only a Running service is stopped. A Stopped or Paused service returns true
                    // at once, while pending states or a missing service return false.
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        service.Stop();
                        int i;
                        // Polls the same way as StartService, but waits for Stopped instead of
                        // Running.
                        for (i = 0; i < WaitTime; i++)
                        {
                            service.Refresh();
                            Thread.Sleep(1000);
                            if (service.Status == ServiceControllerStatus.Stopped)
                            {
                                return true;
                            }
                            if (i == 119)
                            {
                                return false;
                            }
                        }
                    }
                    else if (service.Status == ServiceControllerStatus.Stopped || service.Status == ServiceControllerStatus.Paused)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
