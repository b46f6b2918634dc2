/*
 * Wraps the built Autofac container so that callers can resolve services by type, and optionally
 * by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;

namespace BRARERIX.Entity.Infrastructure.DependencyManagement
{
    /// <summary>
    /// Resolves services from the Autofac container.
    /// </summary>
    public class ContainerManager
    {
        private readonly IContainer _container;

        public ContainerManager(IContainer container)
        {
            _container = container;
        }

        public IContainer Container
        {
            get { return _container; }
        }

        public T Resolve<T>(string key = "") where T : class
        {
            // A null or empty key resolves the default registration. Any other key resolves only
            // registrations made with that key, and Autofac throws when there is none.
            if (string.IsNullOrEmpty(key))
                return _container.Resolve<T>();
            return _container.ResolveKeyed<T>(key);
        }

        public object Resolve(Type type)
        {
            return _container.Resolve(type);
        }

        public T[] ResolveAll<T>(string key = "")
        {
            // Resolving IEnumerable<T> yields every registration of T, so the result is an empty
            // array when there are none.
            if (string.IsNullOrEmpty(key))
                return _container.Resolve<IEnumerable<T>>().ToArray();
            return _container.ResolveKeyed<IEnumerable<T>>(key).ToArray();
        }
    }
}
