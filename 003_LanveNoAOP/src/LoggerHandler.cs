/*
 * Writes debug log lines before and after each intercepted call, logs errors, and reports calls
 * slower than 10 ms through the ILoggerProvider given at construction. Special-name methods pass
 * straight through unlogged. Methods marked IgnorePerformanceAttribute take an untimed path, and
 * all others are timed with a Stopwatch. On both paths, an exception the pipeline returns is
 * thrown, logged through Provider.Error and rethrown to the caller instead of being returned.
 */
using System;
using Microsoft.Practices.Unity.InterceptionExtension;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection.Configuration;
using System.Diagnostics;

namespace LanveNo.AOP
{
    /// <summary>
    /// 日志记录
    /// </summary>
    [ConfigurationElementType(typeof(CustomCallHandlerData))]
    public class LoggerHandler : ICallHandler
    {
        /// <summary>
        /// 初始化日志处理类
        /// </summary>
        public LoggerHandler(int order, ILoggerProvider provider)
        {
            Order = order;
            Provider = provider;
        }

        /// <summary>
        /// 执行切面
        /// </summary>
        public IMethodReturn Invoke(IMethodInvocation input, GetNextHandlerDelegate getNext)
        {
            //参数检查
            if (input == null)
                throw new ArgumentNullException("input");
            if (getNext == null)
                throw new ArgumentNullException("getNext");

            //属性方法过渡
            if (input.MethodBase.IsSpecialName)
            {
                return getNext()(input, getNext);
            }


            //日志信息
            string methodInfo = string.Format("{0}.{1}", input.Target.GetType().FullName, input.MethodBase.Name);
            string msg = string.Format("{0} method starting ", methodInfo);
            Provider.Debug(msg);

            IMethodReturn value = null;

            object[] attributes = input.MethodBase.GetCustomAttributes(false);
            // The first IgnorePerformanceAttribute found returns from inside the loop, so the
            // timed path below runs only when none is present.
            for (int i = 0; i < attributes.Length; i++)
            {
                Attribute item = (Attribute)attributes[i];
                // Methods marked IgnorePerformanceAttribute still get start, end and error logging
                // but are not timed. Their returned exception is rethrown as it is, as below.
                if (item as IgnorePerformanceAttribute != null)
                {
                    try
                    {
                        value = getNext()(input, getNext);

                        if (value.Exception != null)
                        {
                            throw value.Exception;
                        }

                        msg = string.Format("{0} method end ", methodInfo);
                        Provider.Debug(msg);

                        return value;
                    }
                    catch (Exception ex)
                    {
                        msg = string.Format("method : {0} error:{1}", methodInfo, ex.ToString());
                        Provider.Error(msg); 
                        // A bare throw rethrows the same exception object that the try block
                        // threw, also when it came from value.Exception.
                        throw;
                    }
                }
            }

            //监控时间
            Stopwatch watch = new Stopwatch();
            try
            {
                watch.Start();
                value = getNext()(input, getNext);

                // A returned exception is thrown, logged and passed to the caller as it is, also
                // when it has an inner exception.
                if (value.Exception != null)
                {
                    throw value.Exception;
                }

                msg = string.Format("{0} method end ", methodInfo);
                Provider.Debug(msg);
            }
            catch (Exception ex)
            {
                msg = string.Format("method : {0} error:{1}", methodInfo, ex.ToString());
                Provider.Error(msg);
                throw;
            }
            finally
            {
                // The finally block runs on success and on error, so slow failing calls are
                // reported as well.
                watch.Stop();
                // ElapsedMilliseconds counts whole milliseconds: a call of 10 ms is not reported
                // and one of 11 ms is.
                if (watch.ElapsedMilliseconds > 10)
                    Provider.ExcuteTime(methodInfo, watch.ElapsedMilliseconds, input);
            }

            // Reached only when no exception was returned or thrown.
            return value;
        }

        public int Order
        {
            get;
            set;
        }

        public ILoggerProvider Provider
        {
            get;
            // The private setter leaves the provider as passed to the constructor.
            private set;
        }
    }
}
