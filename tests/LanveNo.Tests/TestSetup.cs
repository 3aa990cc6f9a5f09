using System;
using System.IO;
using LanveNo.Utils;

namespace LanveNo.Tests
{
    /// <summary>
    /// What the program's start does before anything logs: log4net from the shipped log4net.config
    /// and the logger provider that [Logger] resolves.
    /// </summary>
    public static class TestSetup
    {
        static TestSetup()
        {
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));
            LoggerProvider.StartPerformance();
        }

        public static void Init()
        {
        }

        public static string ReadLog(string folder)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", folder);
            string text = "";
            foreach (string file in Directory.GetFiles(path))
                using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    text += reader.ReadToEnd();
            return text;
        }
    }
}
