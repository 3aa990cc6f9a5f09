// Stand-in for Enterprise Library 5 Common and Policy Injection: the container locator, the
// configuration attribute types, and PolicyInjection.Create/Wrap. Create and Wrap return a remoting
// transparent proxy (targets derive from MarshalByRefObject) that runs the call handlers of the
// HandlerAttributes on the class and the method, ordered by Order, around the real call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; private set; }
    }

    public class EnterpriseLibraryContainer
    {
        private static readonly EnterpriseLibraryContainer current = new EnterpriseLibraryContainer();
        private readonly IUnityContainer container = new UnityContainer();

        public static EnterpriseLibraryContainer Current
        {
            get { return current; }
        }

        public T GetInstance<T>()
        {
            // Only a T that the Unity container itself is, such as IUnityContainer, works in this
            // stub; any other T throws InvalidCastException, while the real locator resolves T
            // from its container.
            return (T)container;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.PolicyInjection.Configuration
{
    /// <summary>
    /// Empty in this stub; the real CustomCallHandlerData is a configuration element that names the
    /// handler type and carries its attributes.
    /// </summary>
    public class CustomCallHandlerData
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.PolicyInjection
{
    using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

    public static class PolicyInjection
    {
        public static T Create<T>()
        {
            return (T)Wrap(typeof(T), Activator.CreateInstance(typeof(T)));
        }

        public static object Wrap(Type typeToReturn, object instance)
        {
            return new InterceptingProxy(typeToReturn, (MarshalByRefObject)instance).GetTransparentProxy();
        }

        private class InterceptingProxy : RealProxy
        {
            private readonly MarshalByRefObject target;

            public InterceptingProxy(Type type, MarshalByRefObject target) : base(type)
            {
                // An object wrapped again keeps one proxy: its handlers run once around the call.
                InterceptingProxy inner = RemotingServices.IsTransparentProxy(target) ? RemotingServices.GetRealProxy(target) as InterceptingProxy : null;
                this.target = inner != null ? inner.target : target;
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object[] args = call.Args;
                MethodBase method = Closed(call.MethodBase, target.GetType());
                MethodInvocation input = new MethodInvocation(method, target, args);
                List<ICallHandler> handlers = Handlers(method);
                int next = 0;
                GetNextHandlerDelegate getNext = null;
                getNext = () =>
                {
                    if (next < handlers.Count)
                        return handlers[next++].Invoke;
                    return (i, g) => input.InvokeTarget();
                };
                IMethodReturn result = getNext()(input, getNext);
                if (result.Exception != null)
                    return new ReturnMessage(result.Exception, call);
                return new ReturnMessage(result.ReturnValue, args, args.Length, call.LogicalCallContext, call);
            }

            /// <summary>
            /// A method of a generic base class can arrive as its open definition (Mono does so);
            /// it is taken from the closed base class of the target's type.
            /// </summary>
            private static MethodBase Closed(MethodBase method, Type type)
            {
                if (!method.DeclaringType.ContainsGenericParameters)
                    return method;
                for (; type != null; type = type.BaseType)
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == method.DeclaringType)
                        return MethodBase.GetMethodFromHandle(method.MethodHandle, type.TypeHandle);
                return method;
            }

            /// <summary>
            /// Only HandlerAttributes on the target's class and on the method count here, whereas
            /// the real block also applies policies from configuration. This stub also creates the
            /// handlers anew on every call, where Unity builds each method's pipeline once.
            /// </summary>
            private List<ICallHandler> Handlers(MethodBase method)
            {
                IUnityContainer container = EnterpriseLibraryContainer.Current.GetInstance<IUnityContainer>();
                IEnumerable<HandlerAttribute> attributes = target.GetType().GetCustomAttributes(typeof(HandlerAttribute), true)
                    .Concat(method.GetCustomAttributes(typeof(HandlerAttribute), true)).Cast<HandlerAttribute>();
                return attributes.Select(a => a.CreateHandler(container)).OrderBy(h => h.Order).ToList();
            }
        }

        private class MethodInvocation : IMethodInvocation, IParameterCollection
        {
            private readonly object[] args;

            public MethodInvocation(MethodBase method, object target, object[] args)
            {
                MethodBase = method;
                Target = target;
                this.args = args;
            }

            public MethodBase MethodBase { get; private set; }

            public object Target { get; private set; }

            public IParameterCollection Arguments
            {
                get { return this; }
            }

            public int Count
            {
                get { return args.Length; }
            }

            public object this[int index]
            {
                get { return args[index]; }
            }

            public ParameterInfo GetParameterInfo(int index)
            {
                return MethodBase.GetParameters()[index];
            }

            public IMethodReturn CreateExceptionMethodReturn(Exception ex)
            {
                return new MethodReturn(null, ex);
            }

            public IMethodReturn InvokeTarget()
            {
                try
                {
                    return new MethodReturn(MethodBase.Invoke(Target, BindingFlags.Default, null, args, null), null);
                }
                catch (TargetInvocationException ex)
                {
                    return new MethodReturn(null, ex.InnerException);
                }
            }
        }

        private class MethodReturn : IMethodReturn
        {
            public MethodReturn(object returnValue, Exception exception)
            {
                ReturnValue = returnValue;
                Exception = exception;
            }

            public object ReturnValue { get; private set; }

            public Exception Exception { get; private set; }
        }
    }
}
