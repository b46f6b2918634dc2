using System;
using System.IO;
using Autofac;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Caching;
using BRARERIX.Stubs.WebHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BRARERIX.Tests
{
    /// <summary>
    /// Gives each test a fresh stand-in database, and the services as the engine wires them.
    /// </summary>
    public abstract class TestDatabase : IDisposable
    {
        /// <summary>
        /// A new database with every table, made once per run; each test starts from a copy.
        /// </summary>
        private static readonly Lazy<string> Template = new Lazy<string>(() =>
        {
            var folder = Path.Combine(Path.GetTempPath(), "brarerix-tests", "template-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder + Path.DirectorySeparatorChar);
            using (var context = new DataContext())
                context.Database.Initialize(true);
            return Directory.GetFiles(folder)[0];
        });

        private readonly string _folder;
        private ILifetimeScope _scope;

        protected TestDatabase()
        {
            _folder = Path.Combine(Path.GetTempPath(), "brarerix-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            File.Copy(Template.Value, Path.Combine(_folder, Path.GetFileName(Template.Value)));
            AppDomain.CurrentDomain.SetData("DataDirectory", _folder + Path.DirectorySeparatorChar);
            SignIn(null);
        }

        /// <summary>
        /// A service resolved from the engine, in a scope of this test (its own DataContext).
        /// </summary>
        protected T Resolve<T>() where T : class
        {
            if (_scope == null)
            {
                EngineContext.Current.Resolve<ICacheManager>().Clear();
                _scope = EngineContext.Current.ContainerManager.Container.BeginLifetimeScope();
            }
            return _scope.Resolve<T>();
        }

        /// <summary>
        /// A context of its own for putting test data in and reading what was stored.
        /// </summary>
        protected static DataContext NewContext()
        {
            return new DataContext();
        }

        protected static T Add<T>(T entity) where T : class
        {
            using (var context = NewContext())
            {
                context.Set<T>().Add(entity);
                context.SaveChanges();
            }
            return entity;
        }

        /// <summary>
        /// Sets the request's user, as the web application's sign-in did; null for anonymous.
        /// </summary>
        protected static void SignIn(string userName, params string[] roles)
        {
            WebRequestHost.SignIn(userName, roles);
        }

        public void Dispose()
        {
            if (_scope != null)
                _scope.Dispose();
            WebRequestHost.SignOut();
            try
            {
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
