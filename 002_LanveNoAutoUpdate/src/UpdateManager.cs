/*
 * Decides whether an update is due by downloading an XML config and comparing its PackVersion with
 * the application's version. It also launches a copy of the updater executable, passing on the
 * four values Program.Main expects.
 */
namespace LanveNo.AutoUpdate
{
    using System;
    using System.IO;

    public enum CheckState
    {
        csOk,
        csUpdate,
        csDownError,
        csConfigError,
        csError
    }

    public static class UpdateManager
    {
        public static CheckState CheckUpdate(string AppVersion, string UpdateUrl, string ConfigFile, out UpdateConfig config)
        {
            config = null;
            try
            {
                FileDownLoad downClient = new FileDownLoad();
                // A failed download returns csError rather than csConfigError.
                if (!downClient.DownFileSync(UpdateUrl, ConfigFile))
                    return CheckState.csError;
                config = UpdateConfig.LoadConfig(ConfigFile);
                if (config == null)
                    return CheckState.csConfigError;

                Version aver = new Version(AppVersion);
                Version uver = new Version(config.PackVersion);
                // An update is needed only when the app version is lower. For example, "1.2.0"
                // against "1.10.0" gives csUpdate because Version compares each part as a number.
                // An unparsable string throws and ends as csError.
                if (aver.CompareTo(uver) < 0)
                    return CheckState.csUpdate;

                return CheckState.csOk;
            }
            catch
            {
                return CheckState.csError;
            }
        }

        public static void AppUpdate(string AppTitle, string ConfigFile, string AppFile, string serviceName)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(path + "AutoUpdate.exe", path + "AutoUpdate000.exe", true);

            // Each value is quoted so that paths with spaces stay single arguments.
            string arg = string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\"", AppTitle, ConfigFile, AppFile,serviceName);
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(path + "AutoUpdate000.exe", arg);

            // Blocks the caller until the launched copy exits.
            p.WaitForExit();
        }
    }
}
