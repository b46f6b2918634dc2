using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Integration.Mvc;
using BRARERIX.Entity.Configuration;
using BRARERIX.Entity.Infrastructure.DependencyManagement;
using System.Web.Mvc;

namespace BRARERIX.Entity.Infrastructure
{
    /// <summary>
    /// Represents the engine
    /// </summary>
    public class BrarerixEngine : IEngine
    {
        #region Fields

        private ContainerManager _containerManager;

        #endregion

        #region Utilities

        /// <summary>
        /// Register dependencies
        /// </summary>
        protected virtual void RegisterDependencies(BrarerixConfig config)
        {
            //we create new instance of ContainerBuilder
            //because Build() or Update() method can only be called once on a ContainerBuilder.

            //main container build
            var builder = new ContainerBuilder();
            // Builds an empty container first so ContainerManager exists. Later builders add to it
            // through Update.
            var initialContainer = builder.Build();
            _containerManager = new ContainerManager(initialContainer);

            //find dependency registrars provided by other assemblies
            var typeFinder = new WebAppTypeFinder();

            //other register
            builder = new ContainerBuilder();
            // Exposes the config, the engine and the type finder so that registrars and services
            // can take them as dependencies.
            builder.RegisterInstance(config).As<BrarerixConfig>().SingleInstance();
            builder.RegisterInstance(this).As<IEngine>().SingleInstance();
            builder.RegisterInstance(typeFinder).As<ITypeFinder>().SingleInstance();
            builder.Update(initialContainer);

            //register dependencies provided by other assemblies
            builder = new ContainerBuilder();
            var drTypes = typeFinder.FindClassesOfType<IDependencyRegistrar>();
            var drInstances = new List<IDependencyRegistrar>();
            // Each registrar needs a public parameterless constructor, or Activator.CreateInstance
            // throws.
            drInstances.AddRange(drTypes.Select(drType => (IDependencyRegistrar)Activator.CreateInstance(drType)));
            // Sorted by ascending Order. In Autofac the last registration of a service wins by
            // default, so a higher Order overrides a lower one.
            drInstances = drInstances.AsQueryable().OrderBy(t => t.Order).ToList();

            foreach (var dependencyRegistrar in drInstances)
                dependencyRegistrar.Register(builder, typeFinder, config);
            // Commits every registrar's registrations in one update, after all of them have run.
            // MVC is then pointed at this same container.
            builder.Update(initialContainer);

            //set dependency resolver
            DependencyResolver.SetResolver(new AutofacDependencyResolver(initialContainer));
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initialize engine
        /// </summary>
        public void Initialize(BrarerixConfig config)
        {
            //register dependencies
            RegisterDependencies(config);
        }

        /// <summary>
        /// Get resolves dependency
        /// </summary>
        /// <returns>Resolved service</returns>
        public T Resolve<T>() where T : class
        {
            // ContainerManager stays null until Initialize has run.
            return ContainerManager.Resolve<T>();
        }

        /// <summary>
        /// Resolves dependency
        /// </summary>
        /// <param name="type">Type of service</param>
        /// <returns>Resolved service</returns>
        public object Resolve(Type type)
        {
            return ContainerManager.Resolve(type);
        }

        /// <summary>
        /// Resolve all
        /// </summary>
        public T[] ResolveAll<T>()
        {
            return ContainerManager.ResolveAll<T>();
        }
        #endregion

        #region Properties

        public ContainerManager ContainerManager
        {
            get { return _containerManager; }
        }
        #endregion

    }
}
