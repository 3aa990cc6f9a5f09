/*
 * Writes general messages to the log4net logger named "Logger", with each level guarded by its
 * Is…Enabled check. The static constructor runs before the first logging call. It starts a
 * background cleanup loop for the directory of each of the two named rolling file appenders it
 * finds.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using log4net;
using log4net.Appender;
using log4net.Repository;

namespace LanveNo.Utils
{
    public static class SysLogger
    {
        static SysLogger()
        {
            var repository = LogManager.GetRepository();
            var appenders = repository.GetAppenders();
            RollingFileAppender appender;
            try
            {
                // First throws when no appender has this name, and a non-rolling appender gives
                // null, so appender.File throws. In either case the empty catch skips cleanup for
                // that appender.
                appender = appenders.First(p => p.Name == "PerfLogFileAppender") as RollingFileAppender;
                var fielPath = Path.GetDirectoryName(appender.File);
                ThreadPool.QueueUserWorkItem(new WaitCallback(ClearLoggerFile), fielPath);
            }
            catch
            {
            }

            try
            {
                appender = appenders.First(p => p.Name == "LogFileAppender") as RollingFileAppender;
                var fielPath = Path.GetDirectoryName(appender.File);
                ThreadPool.QueueUserWorkItem(new WaitCallback(ClearLoggerFile), fielPath);
            }
            catch
            {
            }
        }

        private static void ClearLoggerFile(Object state)
        {
            // The catch sits outside the loop, so any error, such as a missing directory, ends
            // cleanup of that directory for good.
            try
            {
                var fielPath = state as String;
                // Runs for the life of the process on a thread-pool thread and checks once a
                // minute.
                while (true)
                {
                    Thread.Sleep(60000);
                    var list = Directory.GetFiles(fielPath, "*.*", SearchOption.TopDirectoryOnly);
                    foreach (var item in list)
                    {
                        var fileInfo = new FileInfo(item);
                        DateTime dt = fileInfo.LastWriteTime;
                        // The cutoff is midnight five days back. At 15:00 on the 10th it is 00:00
                        // on the 5th, so a file last written at 00:00 on the 5th is deleted and
                        // one written at 00:01 stays.
                        if (dt <= DateTime.Now.Date.AddDays(-5))
                        {
                            fileInfo.Delete();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public static void Debug(string msg)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(msg);
            }
        }

        public static void Info(string msg)
        {
            if (Logger.IsInfoEnabled)
            {
                Logger.Info(msg);
            }
        }

        public static void Warn(string msg)
        {
            if (Logger.IsWarnEnabled)
            {
                Logger.Warn(msg);
            }
        }

        public static void Error(string msg)
        {
            if (Logger.IsErrorEnabled)
            {
                Logger.Error(msg);
            }
        }

        public static void Fatal(string msg)
        {
            if (Logger.IsFatalEnabled)
            {
                Logger.Fatal(msg);
            }
        }

        private static readonly ILog Logger = LogManager.GetLogger("Logger");
    }
}
