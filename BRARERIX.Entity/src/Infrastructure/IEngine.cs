using System;
using BRARERIX.Entity.Configuration;
using BRARERIX.Entity.Infrastructure.DependencyManagement;

namespace BRARERIX.Entity.Infrastructure
{
    /// <summary>
    /// The engine: builds the container and resolves services from it.
    /// </summary>
    public interface IEngine
    {
        ContainerManager ContainerManager { get; }
        void Initialize(BrarerixConfig config);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        T[] ResolveAll<T>();
    }
}
