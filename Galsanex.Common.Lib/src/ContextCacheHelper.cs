/*
 * Stores per-user objects in the ASP.NET cache under the key "{UserID}-{Key}", so two users never
 * share an entry for the same Key. Add replaces any existing entry and gives the new one a sliding
 * expiration; Get and Remove read or drop it. Without a current HTTP context, every call does
 * nothing, and Get and Remove return null.
 */
using System;
using System.Collections.Generic;
using System.Web.Caching;

namespace Galsanex.Common.Lib
{
    public class ContextCacheHelper
    {
        public static void Add(Guid UserID, string Key, object Obj, int TimeoutMinutes)
        {
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Cache != null)
            {
                var i = System.Web.HttpContext.Current.Cache.Get(string.Format("{0}-{1}", UserID, Key));
                if (i != null)
                {
                    // The old entry is removed first because Cache.Add leaves an existing entry in
                    // place rather than overwriting it.
                    System.Web.HttpContext.Current.Cache.Remove(string.Format("{0}-{1}", UserID, Key));
                }

                // The cache takes no null value; a null leaves the key absent, which Get reads
                // back as null.
                if (Obj == null)
                    return;

                // With sliding expiration, every read resets the window; TimeoutMinutes 20 keeps
                // the entry alive while it is read at least every 20 minutes.
                System.Web.HttpContext.Current.Cache.Add(string.Format("{0}-{1}", UserID, Key),
                   Obj,
                   null,
                   Cache.NoAbsoluteExpiration,
                   new TimeSpan(0, TimeoutMinutes, 0),
                   CacheItemPriority.Normal,
                   null);
            }
        }
        public static object Get(Guid UserID,string Key)
        {
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Cache != null)
                return System.Web.HttpContext.Current.Cache.Get(string.Format("{0}-{1}", UserID, Key));

            return null;
        }

        public static object Remove(Guid UserID, string Key)
        {
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Cache != null)
                return System.Web.HttpContext.Current.Cache.Remove(string.Format("{0}-{1}", UserID, Key));

            return null;
        }
    }
}
