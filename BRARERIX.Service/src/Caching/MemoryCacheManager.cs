using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text.RegularExpressions;
using BRARERIX.Entity.Caching;

namespace BRARERIX.Service.Caching
{
    /// <summary>
    /// Cache held in the memory of the process for its lifetime.
    /// </summary>
    public class MemoryCacheManager : ICacheManager
    {
        private readonly ConcurrentDictionary<string, object> _entries = new ConcurrentDictionary<string, object>();

        public T Get<T>(string key, Func<T> acquire)
        {
            object value;
            if (_entries.TryGetValue(key, out value))
                return (T)value;
            var result = acquire();
            _entries[key] = result;
            return result;
        }

        /// <summary>
        /// Removes every entry whose key matches the regular expression.
        /// </summary>
        public void RemoveByPattern(string pattern)
        {
            var regex = new Regex(pattern, RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);
            object removed;
            foreach (var key in _entries.Keys.Where(k => regex.IsMatch(k)).ToList())
                _entries.TryRemove(key, out removed);
        }

        public void Clear()
        {
            _entries.Clear();
        }
    }
}
