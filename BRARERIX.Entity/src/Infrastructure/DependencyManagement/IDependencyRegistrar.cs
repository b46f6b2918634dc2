using Autofac;
using BRARERIX.Entity.Configuration;

namespace BRARERIX.Entity.Infrastructure.DependencyManagement
{
    /// <summary>
    /// Registers an assembly's services with the container; found by the engine's type finder.
    /// </summary>
    public interface IDependencyRegistrar
    {
        void Register(ContainerBuilder builder, ITypeFinder typeFinder, BrarerixConfig config);

        /// <summary>
        /// Registrars run by ascending order.
        /// </summary>
        int Order { get; }
    }
}
