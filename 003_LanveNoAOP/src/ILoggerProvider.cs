/*
 * Logging contract with five message methods by severity, plus ExcuteTime, which takes a method
 * name, a long count and the intercepted invocation.
 */
using Microsoft.Practices.Unity.InterceptionExtension;

namespace LanveNo.AOP
{
    public interface ILoggerProvider
    {
        void ExcuteTime(string MethodName, long times, IMethodInvocation inputs);
        void Debug(string msg);
        void Info(string msg);
        void Warn(string msg);
        void Error(string msg);
        void Fatal(string msg);
    }
}
