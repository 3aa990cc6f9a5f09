// Stand-in for Unity 2 interception (Microsoft.Practices.Unity.InterceptionExtension): the handler
// pipeline types that LanveNo's call handlers use.
using System;
using System.Reflection;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public delegate IMethodReturn InvokeHandlerDelegate(IMethodInvocation input, GetNextHandlerDelegate getNext);

    public delegate InvokeHandlerDelegate GetNextHandlerDelegate();

    public interface ICallHandler
    {
        IMethodReturn Invoke(IMethodInvocation input, GetNextHandlerDelegate getNext);

        int Order { get; set; }
    }

    public interface IMethodReturn
    {
        object ReturnValue { get; }

        Exception Exception { get; }
    }

    public interface IParameterCollection
    {
        int Count { get; }

        object this[int index] { get; }

        ParameterInfo GetParameterInfo(int index);
    }

    /// <summary>
    /// Unity's IMethodInvocation also has Inputs, InvocationContext and CreateMethodReturn; this
    /// stub lacks them.
    /// </summary>
    public interface IMethodInvocation
    {
        MethodBase MethodBase { get; }

        object Target { get; }

        IParameterCollection Arguments { get; }

        IMethodReturn CreateExceptionMethodReturn(Exception ex);
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Interface)]
    public abstract class HandlerAttribute : Attribute
    {
        public int Order { get; set; }

        public abstract ICallHandler CreateHandler(IUnityContainer container);
    }
}
