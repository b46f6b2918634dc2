/*
 * Checks the test container: each service type registered under the service namespaces resolves,
 * and the cache-clearing task empties the engine's shared cache.
 */
using System.Linq;
using Autofac;
using Autofac.Core;
using BRARERIX.Entity;
using BRARERIX.Entity.Caching;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Service.Caching;
using BRARERIX.Service.RoundReference;
using Xunit;

namespace BRARERIX.Tests
{
    public class EngineTests : TestDatabase
    {
        [Fact]
        public void EveryRegisteredServiceResolves()
        {
            // Collects the distinct service types of all typed registrations in the service
            // namespaces. Asserting that IRoundService is among them keeps an empty list from
            // passing.
            var container = EngineContext.Current.ContainerManager.Container;
            var services = container.ComponentRegistry.Registrations
                .SelectMany(r => r.Services).OfType<TypedService>()
                .Select(s => s.ServiceType)
                .Where(t => t.Namespace != null && t.Namespace.StartsWith("BRARERIX.Service"))
                .Distinct().ToList();

            Assert.Contains(typeof(IRoundService), services);
            // Resolves each type inside one fresh lifetime scope, which is disposed at the end.
            using (var scope = container.BeginLifetimeScope())
                foreach (var service in services)
                    Assert.NotNull(scope.Resolve(service));
        }

        [Fact]
        public void ClearCacheTaskEmptiesTheEnginesCache()
        {
            var cache = EngineContext.Current.Resolve<ICacheManager>();
            cache.Get("key", () => 1);

            new ClearCacheTask().Execute();

            // Had the entry survived, Get would return the cached 1 instead of calling the factory
            // for 2.
            Assert.Equal(2, cache.Get("key", () => 2));
        }
    }
}
