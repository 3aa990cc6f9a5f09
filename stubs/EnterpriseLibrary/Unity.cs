// Stand-in for the Unity 2 container (Microsoft.Practices.Unity): the members LanveNo calls.
// Registrations are kept by type and name and resolved by name; ContainerControlledLifetimeManager
// keeps one instance per registration.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer
    {
        IUnityContainer RegisterType<TFrom, TTo>(string name, LifetimeManager lifetimeManager) where TTo : TFrom;

        T Resolve<T>(string name);
    }

    public abstract class LifetimeManager
    {
        public abstract object GetValue(Func<object> create);
    }

    public class ContainerControlledLifetimeManager : LifetimeManager
    {
        private readonly object sync = new object();
        private object value;

        public override object GetValue(Func<object> create)
        {
            lock (sync)
            {
                if (value == null)
                    value = create();
                return value;
            }
        }
    }

    public class UnityContainer : IUnityContainer
    {
        private readonly Dictionary<string, KeyValuePair<Type, LifetimeManager>> registrations =
            new Dictionary<string, KeyValuePair<Type, LifetimeManager>>();

        public IUnityContainer RegisterType<TFrom, TTo>(string name, LifetimeManager lifetimeManager) where TTo : TFrom
        {
            lock (registrations)
                registrations[Key(typeof(TFrom), name)] = new KeyValuePair<Type, LifetimeManager>(typeof(TTo), lifetimeManager);
            return this;
        }

        public T Resolve<T>(string name)
        {
            KeyValuePair<Type, LifetimeManager> registration;
            lock (registrations)
            {
                // An unregistered type throws InvalidOperationException here. Unity instead builds
                // an unregistered concrete class itself.
                if (!registrations.TryGetValue(Key(typeof(T), name), out registration))
                    throw new InvalidOperationException(string.Format("No registration of {0} named \"{1}\".", typeof(T).FullName, name));
            }
            // Only a public parameterless constructor is used here, where Unity also resolves
            // constructor arguments from the container.
            Func<object> create = () => Activator.CreateInstance(registration.Key);
            return (T)(registration.Value == null ? create() : registration.Value.GetValue(create));
        }

        private static string Key(Type type, string name)
        {
            return type.AssemblyQualifiedName + "|" + name;
        }
    }
}
