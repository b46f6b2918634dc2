using System;

namespace BRARERIX.Entity.Caching
{
    /// <summary>
    /// Cache of computed values by key.
    /// </summary>
    public interface ICacheManager
    {
        /// <summary>
        /// The cached value of the key, or the value of acquire, which is then cached.
        /// </summary>
        T Get<T>(string key, Func<T> acquire);
        void RemoveByPattern(string pattern);
        void Clear();
    }
}
