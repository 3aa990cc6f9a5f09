/*
 * Attribute for a method or class that has Unity build a LoggerHandler, passing it the attribute's
 * Order, which defaults to 1, and a logger provider.
 */
using System;
using System.Linq;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace LanveNo.AOP
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public class LoggerAttribute : HandlerAttribute
    {
        public const string DefaultProviderName = "LoggerProvider";  

        public LoggerAttribute()
        {
            this.Order = 1;
            this.ProviderName = DefaultProviderName;
        }

        /// <summary>
        /// 获取或设置操作提供者名称;
        /// </summary>
        public string ProviderName { get; set; }

        public override ICallHandler CreateHandler(IUnityContainer container)
        {
            // This is a named resolve, so the container needs an ILoggerProvider registered under
            // ProviderName ("LoggerProvider" unless it is set); otherwise the resolve fails.
            ILoggerProvider providers = container.Resolve<ILoggerProvider>(ProviderName);
            return new LoggerHandler(this.Order, providers);
        }
    }
}
