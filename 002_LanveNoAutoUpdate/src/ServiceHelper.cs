/*
 * Installs, uninstalls, queries, starts and stops Windows services by name. Install and uninstall
 * run the framework installer against this process's own executable. They report failure as the
 * exception message and success as an empty string. Start and stop poll once per second for up to
 * WaitTime seconds, blocking the calling thread.
 */
namespace LanveNo.AutoUpdate
{
    using System;
    using System.Collections.Generic;
    using System.Configuration.Install;
    using System.IO;
    using System.ServiceProcess;

    internal static class ServiceHelper
    {
        /// <summary>
        /// Number of one-second polls, so StartService and StopService wait at most 120 seconds.
        /// </summary>
        private const int WaitTime = 2 * 60;

        /// <summary>
        /// Path of the running executable, built from the app domain's base directory and
        /// application name; the installer acts on this file.
        /// </summary>
        private static readonly string _exePath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, AppDomain.CurrentDomain.SetupInformation.ApplicationName);

        public static string InstallMe(params string[] args)
        {
            try
            {
                List<string> exeArg = new List<string>();
                if (args != null)
                {
                    foreach (string arg in args)
                    {
                        exeArg.Add(arg);
                    }
                }

                // The executable path always goes last, after any caller-supplied installer
                // options.
                exeArg.Add(_exePath);
                ManagedInstallerClass.InstallHelper(exeArg.ToArray());
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return String.Empty;
        }

        public static string UninstallMe()
        {
            try
            {
                ManagedInstallerClass.InstallHelper(new string[] { "-u", _exePath });
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return String.Empty;
        }

        public static bool CheckServiceIsExist(string serviceName)
        {
            bool running;
            return CheckServiceIsExist(serviceName, out running);
        }

        /// <summary>
        /// Scans every installed service for an exact name match. running is true only when that
        /// service's status is Running, and it stays false when no match is found.
        /// </summary>
        public static bool CheckServiceIsExist(string serviceName, out bool running)
        {
            running = false;
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                if (service.ServiceName == serviceName)
                {
                    running = (service.Status == ServiceControllerStatus.Running);
                    return true;
                }
            }

            return false;
        }

        public static bool StartService(string serviceName)
        {
            if (CheckServiceIsExist(serviceName))
            {
                ServiceController service = new ServiceController(serviceName);
                // A service already Running or StartPending is not started again, and the method
                // returns false.
                if (service.Status != ServiceControllerStatus.Running
                    && service.Status != ServiceControllerStatus.StartPending)
                {
                    service.Start();
                    // Status is refreshed before each one-second sleep, so every check reads the
                    // state from the start of that second.
                    for (int i = 0; i < WaitTime; i++)
                    {
                        service.Refresh();
                        System.Threading.Thread.Sleep(1000);
                        if (service.Status == ServiceControllerStatus.Running)
                        {
                            return true;
                        }

                        // After the 120th poll without reaching Running, the method gives up.
                        if (i == WaitTime - 1)
                        {
                            return false;
                        }
                    }
                }
            }

            // Also reached when the named service does not exist.
            return false;
        }

        public static bool StopService(string serviceName)
        {
            if (CheckServiceIsExist(serviceName))
            {
                ServiceController service = new ServiceController(serviceName);
                // Only a Running service is told to stop. Stopped or Paused counts as success, and
                // any other state, such as a pending one, returns false.
                if (service.Status == ServiceControllerStatus.Running)
                {
                    service.Stop();

                    for (int i = 0; i < WaitTime; i++)
                    {
                        service.Refresh();
                        System.Threading.Thread.Sleep(1000);
                        if (service.Status == ServiceControllerStatus.Stopped)
                        {
                            return true;
                        }

                        if (i == WaitTime - 1)
                        {
                            return false;
                        }
                    }
                }
                else if (service.Status == ServiceControllerStatus.Stopped
                    || service.Status == ServiceControllerStatus.Paused)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
