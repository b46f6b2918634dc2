using BRARERIX.Entity;
using BRARERIX.Entity.Caching;

namespace BRARERIX.Service.Caching
{
    /// <summary>
    /// Clears every entry in the cache manager resolved from the engine context at call time; the
    /// task holds no state of its own.
    /// </summary>
    public class ClearCacheTask
    {
        /// <summary>
        /// Executes a task
        /// </summary>
        public void Execute()
        {
            //clear cache
            EngineContext.Current.Resolve<ICacheManager>().Clear();
        }
    }
}
