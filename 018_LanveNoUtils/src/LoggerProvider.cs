/*
 * Adapts the static SysLogger and PerformanceLogger to ILoggerProvider so a Unity container can
 * hand out one shared logger. StartPerformance must run before ILoggerProvider is resolved by the
 * name "LoggerProvider". After that, the instance methods forward each message unchanged.
 */
using System;
using LanveNo.AOP;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace LanveNo.Utils
{
    public class LoggerProvider : ILoggerProvider
    {

        public static void StartPerformance()
        {
            container = EnterpriseLibraryContainer.Current.GetInstance<IUnityContainer>();
            // ContainerControlledLifetimeManager makes the container create one LoggerProvider for
            // this registration and reuse it.
            container.RegisterType<ILoggerProvider, LoggerProvider>("LoggerProvider", new ContainerControlledLifetimeManager());
        }

        public void Debug(String msg)
        {
            SysLogger.Debug(msg);
        }

        public void Info(String msg)
        {
            SysLogger.Info(msg);
        }

        public void Warn(String msg)
        {
            SysLogger.Warn(msg);
        }

        public void Error(String msg)
        {
            SysLogger.Error(msg);
        }

        public void Fatal(String msg)
        {
            SysLogger.Fatal(msg);
        }

        public void ExcuteTime(String MethodName, Int64 times, IMethodInvocation inputs)
        {
            PerformanceLogger.Perf(MethodName, times, inputs);
        }
        private static IUnityContainer container;
    }
}
