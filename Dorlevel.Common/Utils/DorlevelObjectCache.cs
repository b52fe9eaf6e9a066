using System;
using System.Runtime.Caching;

namespace Dorlevel.Utils
{
    /// <summary>
    /// One in-memory cache for the process, keyed by name.
    /// </summary>
    public class DorlevelObjectCache
    {
        public static DorlevelObjectCache Instance { get; } = new DorlevelObjectCache();

        private readonly MemoryCache fCache = new MemoryCache("Dorlevel");

        public bool Contains(string pKey)
        {
            return fCache.Contains(pKey);
        }

        public void Remove(string pKey)
        {
            fCache.Remove(pKey);
        }

        /// <summary>
        /// Keeps the value for the given minutes; 0 keeps it until it is removed.
        /// </summary>
        public void Add(string pKey, object pValue, int pMinutes)
        {
            var policy = new CacheItemPolicy();
            if (pMinutes > 0)
                policy.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(pMinutes);
            fCache.Set(pKey, pValue, policy);
        }

        public T Get<T>(string pKey)
        {
            return (T)fCache.Get(pKey);
        }
    }
}
