/*
 * Writes method timing records to the log4net logger named "PerfLogger", optionally listing the
 * arguments of an intercepted call.
 */
using System;
using System.Reflection;
using System.Text;
using log4net;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace LanveNo.Utils
{
    ///<summary>
    ///
    ///日志记录组件
    ///A、记录程序运行性能日志信息
    ///
    ///</summary>
    public static class PerformanceLogger
    {
        public static void Perf(String MethodName, Int64 times, IMethodInvocation inputs)
        {

            // The level check avoids building the argument text when Info logging is off.
            if (Logger.IsInfoEnabled)
            {
                StringBuilder strBuilder = new StringBuilder();
                if (inputs != null)
                {
                    // Builds name=value pairs for every parameter that is not an out parameter,
                    // then trims the final comma. Arguments a=1 and b="x" give "a=1,b=x"; null
                    // inputs or no arguments give an empty list after "Parameters:".
                    for (int i = 0; i < inputs.Arguments.Count; i++)
                    {
                        ParameterInfo param = inputs.Arguments.GetParameterInfo(i);
                        if (!param.IsOut)
                        {
                            strBuilder.Append(String.Format("{0}={1},", param.Name, inputs.Arguments[i]));
                        }
                    }
                    if (strBuilder.Length > 0)
                        strBuilder.Remove(strBuilder.Length - 1, 1);

                }
                Logger.Info(String.Format("Method={0};Interval={1}(ms);Parameters:{2}", MethodName, times, strBuilder.ToString()));
            }
        }

        public static void Perf(String MethodName, Int64 times)
        {

            if (Logger.IsInfoEnabled)
            {
                Logger.Info(String.Format("Method={0};Interval={1}(ms)", MethodName, times));
            }
        }

        private static readonly ILog Logger = LogManager.GetLogger("PerfLogger");
    }
}
