/*
 * Lets a call through the interception pipeline only when its target implements
 * IAuthorizationProvider and its IsAuthority is true. Special-name methods such as property
 * accessors, and methods carrying IgnoreAuthorizationAttribute, skip the check. A failed check
 * does not throw. It returns an UnauthorizedAccessException inside the method return, so later
 * handlers and the target method never run.
 */
using System;
using Microsoft.Practices.Unity.InterceptionExtension;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection.Configuration;
using System.Reflection;

namespace LanveNo.AOP
{
    /// <summary>
    /// 权限检查
    /// </summary>
    [ConfigurationElementType(typeof(CustomCallHandlerData))]
    public class AuthorizationHandler : ICallHandler
    {
        /// <summary>
        /// The parameterless constructor places this handler at order 1.
        /// </summary>
        public AuthorizationHandler()
            : this(1)
        {
        }

        public AuthorizationHandler(int order)
        {
            Order = order;
        }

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
                // IsSpecialName is true for property and event accessors and operators, so these
                // pass unchecked.
                return getNext()(input, getNext);
            }

            //特性检查 考录特性权限忽略检查
            object[] attributes = input.MethodBase.GetCustomAttributes(false);
            for (int i = 0; i < attributes.Length; i++)
            {
                Attribute item = (Attribute)attributes[i];
                // A single IgnoreAuthorizationAttribute is enough to skip the check.
                if (item as IgnoreAuthorizationAttribute != null)
                {
                    return getNext()(input, getNext);
                }
            }

            //检查当前调用者是否是权限管理者
            IAuthorizationProvider authorizationer = input.Target as IAuthorizationProvider;

            //强制约定当前执行者为权限管理者
            if (authorizationer == null)
            {
                UnauthorizedAccessException exception = new UnauthorizedAccessException("Call Class Not Implement IAuthorizationProvider");
                // The caller receives this exception as the call's result.
                return input.CreateExceptionMethodReturn(exception);
            }

            //权限验证
            if (authorizationer.IsAuthority == false)
            {
                UnauthorizedAccessException exception = new UnauthorizedAccessException("Authorization Failed");
                return input.CreateExceptionMethodReturn(exception);
            }

            // Reached only when the target is a provider and IsAuthority is true.
            return getNext()(input, getNext);
        }

        public int Order
        {
            get;
            set;
        }

    }
}
