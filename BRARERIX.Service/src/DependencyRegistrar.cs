using System.Linq;
using Autofac;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Caching;
using BRARERIX.Entity.Configuration;
using BRARERIX.Entity.Data;
using BRARERIX.Entity.Infrastructure;
using BRARERIX.Entity.Infrastructure.DependencyManagement;
using BRARERIX.Service.Caching;
using BRARERIX.Service.Common;
using BRARERIX.Service.Logging;
using MvcMembership;

namespace BRARERIX.Service
{
    /// <summary>
    /// Registers the data layer and every service of this library with the engine's container.
    /// </summary>
    public class DependencyRegistrar : IDependencyRegistrar
    {
        public void Register(ContainerBuilder builder, ITypeFinder typeFinder, BrarerixConfig config)
        {
            builder.RegisterType<DataContext>().As<IDbContext>().InstancePerLifetimeScope();
            builder.RegisterGeneric(typeof(RepositoryService<>)).As(typeof(IRepository<>)).InstancePerLifetimeScope();
            builder.RegisterType<DataProvider>().As<IDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<MemoryCacheManager>().As<ICacheManager>().SingleInstance();
            builder.RegisterType<WebHelper>().As<IWebHelper>().InstancePerLifetimeScope();
            builder.RegisterType<MembershipUserService>().As<IUserService>().InstancePerLifetimeScope();
            builder.RegisterType<MembershipRolesService>().As<IRolesService>().InstancePerLifetimeScope();

            // Every service class as the interfaces of this library it implements. NullLogger
            // stands aside for DefaultLogger, and the remote trainee service client is not a service.
            var assembly = typeof(DependencyRegistrar).Assembly;
            var services = assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract
                && t != typeof(NullLogger) && t != typeof(ImportRawAttendance.TraineeServiceClient)
                && t.GetInterfaces().Any(i => i.Assembly == assembly));
            foreach (var service in services)
                builder.RegisterType(service).As(service.GetInterfaces().Where(i => i.Assembly == assembly).ToArray()).InstancePerLifetimeScope();
        }

        public int Order
        {
            get { return 0; }
        }
    }
}
