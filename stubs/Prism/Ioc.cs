// Stand-in for Prism's container (Prism.Ioc): a small working container that keeps a factory per
// registered type; Register makes a new instance at each Resolve, RegisterSingleton one instance.
using System;
using System.Collections.Generic;

namespace Prism.Ioc
{
    public partial interface IContainerRegistry
    {
        IContainerRegistry Register<T>(Func<T> factory);

        IContainerRegistry RegisterSingleton<T>(Func<T> factory);

        bool IsRegistered<T>();
    }

    public partial interface IContainerProvider
    {
        T Resolve<T>();
    }

    public interface IContainerExtension : IContainerRegistry, IContainerProvider
    {
    }

    public partial class ContainerExtension : IContainerExtension
    {
        private readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();

        public IContainerRegistry Register<T>(Func<T> factory)
        {
            lock (this.factories)
            {
                this.factories[typeof(T)] = () => factory();
            }

            return this;
        }

        public IContainerRegistry RegisterSingleton<T>(Func<T> factory)
        {
            var instance = new Lazy<T>(factory);
            lock (this.factories)
            {
                this.factories[typeof(T)] = () => instance.Value;
            }

            return this;
        }

        public bool IsRegistered<T>()
        {
            lock (this.factories)
            {
                return this.factories.ContainsKey(typeof(T));
            }
        }

        public T Resolve<T>()
        {
            Func<object> factory;
            lock (this.factories)
            {
                // Only types registered with a factory resolve here, and nothing is built by
                // reflection, so an unregistered concrete class throws, where Prism's containers
                // can construct one.
                if (!this.factories.TryGetValue(typeof(T), out factory))
                {
                    throw new InvalidOperationException($"{typeof(T).FullName} is not registered in the container.");
                }
            }

            return (T)factory();
        }
    }
}
