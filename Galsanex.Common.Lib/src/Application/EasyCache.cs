/*
 * Caches objects in the current HttpContext's ASP.NET cache, keyed by type name and a unique
 * value, with an absolute expiry. GetOrSet reads an entry and, on a miss, calls the factory and
 * stores a non-null result. UpdateCache overwrites the entry of the object this attribute is bound
 * to, and DumpCache removes one entry. Outside a request there is no HttpContext, so reads miss,
 * writes do nothing, and GetOrSet calls the factory every time.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Caching;

namespace Galsanex.Common.Lib.Application
{
    public class EasyCache : TraitAttribute
    {
        // Galsanex.CacheDuration (in Minutes)
        private const string _CACHE_DURATION_KEY = "Galsanex.CacheDuration";

        public EasyCache()
        { }

        public EasyCache(string UniquePropertyName)
        {
            this.UniquePropertyName = UniquePropertyName;
        }

        /// <summary>
        /// The unique property name of the object being asked for
        /// </summary>
        public string UniquePropertyName
        { get; set; }

        // returns the object
        public static T GetOrSet<T>(object UniquePropertyValue, Func<T> OrSet)
        {
            var returnValue = TryGet<T>(UniquePropertyValue);

            if (returnValue == null)
            {
                returnValue = OrSet();
                if (returnValue != null)
                    DoChange<T>(returnValue, UniquePropertyValue);
            }

            return returnValue;
        }

        public static void DumpAll<T>()
        {
            return;
        }

        public void UpdateCache()
        {
            // Uses UniquePropertyName when it is set, otherwise the target's primary key if there
            // is exactly one. With no key or a compound key, nothing is cached. The key uses
            // This.GetType(), so it replaces a GetOrSet<T> entry only when T is that runtime type.
            var uniquePropertyName = UniquePropertyName;
            if (string.IsNullOrEmpty(uniquePropertyName))
            {
                var keynames = (This as IGalsanexLinqObject).PrimaryKeyNames;
                if (keynames == null || keynames.Length != 1) return;
                uniquePropertyName = keynames[0];
            }

            if (!string.IsNullOrEmpty(uniquePropertyName))
            {
                var value = This.GetValue<object>(uniquePropertyName);
                DoChange(This.GetType(), This, value);
            }
        }

        private static T TryGet<T>(object UniqueValue)
        {
            Cache cache = GetCacheObject();
            if (cache == null) return default(T);

            var key = BuildKey(typeof(T), UniqueValue);
            return (T)cache.Get(key);
        }

        private static void DoChange<T>(T Thing, object UniqueValue)
        {
            DoChange(typeof(T), Thing, UniqueValue);
        }

        private static void DoChange(Type Type, object Thing, object UniqueValue)
        {
            Cache cache = GetCacheObject();
            if (cache == null) return;

            var key = BuildKey(Type, UniqueValue);
            // it can be that the object already exists in the cache, so remove it
            cache.Remove(key);
            // Remove comes first because Cache.Add leaves an existing entry with the same key in
            // place. The expiry is absolute, CacheDuration minutes from now, with no sliding
            // window.
            cache.Add(key, Thing, null, DateTime.Now.AddMinutes(CacheDuration), TimeSpan.Zero, CacheItemPriority.Normal, null);
        }

        public static void DumpCache<T>(object UniqueValue)
        {
            Cache cache = GetCacheObject();
            if (cache == null) return;

            var key = BuildKey(typeof(T), UniqueValue);
            cache.Remove(key);
        }

        private static string BuildKey(Type Type, object UniqueValue)
        {
            // Example: a type named Item with value 42 gives the key Item-EASY_CACHE-42.
            return $"{Type.Name}-EASY_CACHE-{UniqueValue}";
        }

        private static Cache GetCacheObject()
        {
            HttpContext c = HttpContext.Current;
            if (c == null) return null;
            return c.Cache;
        }

        private static int CacheDuration
        {
            get
            {
                // Read on first use and then kept for the life of the process. A missing setting
                // gives 15, and a value Convert.ToInt16 rejects, such as "abc" or "40000", also
                // leaves 15.
                if (!_cache_duration.HasValue)
                {
                    var durationstr = ConfigurationManager.AppSettings[_CACHE_DURATION_KEY] ?? "15";

                    int duration = 15;
                    try
                    {
                        duration = Convert.ToInt16(durationstr);
                    }
                    catch { }

                    _cache_duration = duration;
                }

                return _cache_duration.Value;
            }
        }
        private static int? _cache_duration = null;
    }
}
