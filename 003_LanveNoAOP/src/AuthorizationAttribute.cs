/*
 * AuthorizationAttribute, placed on a method or class, has Unity build an AuthorizationHandler
 * that receives the attribute's Order, which defaults to 1. IgnoreAuthorizationAttribute is a
 * member-less method marker with no behavior of its own here.
 */
using System;
using System.Linq;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace LanveNo.AOP
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public class AuthorizationAttribute : HandlerAttribute
    {
        public AuthorizationAttribute()
        {
            this.Order = 1;
        }

        public override ICallHandler CreateHandler(IUnityContainer container)
        {
            return new AuthorizationHandler(this.Order);
        }
    }

    /// <summary>
    /// 忽略权限限制属性，用于修饰方法;
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class IgnoreAuthorizationAttribute : Attribute
    {
        public IgnoreAuthorizationAttribute() { }
    }
}
