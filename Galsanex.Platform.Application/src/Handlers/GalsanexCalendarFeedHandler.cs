/*
 * Serves a calendar feed chosen by the TagFilterID route value as plain text, in RSS when the
 * lowercased URL contains ".rss" and in ICS otherwise. The feed covers a window from one month
 * before to two years after the current local time. It is added to the ASP.NET cache for fifteen
 * minutes under a key built by CreateCacheKey.
 */
using System.Linq;
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Serialization;

using Galsanex.Platform.Application.ClientSettings;
using System.Web.Routing;
using System;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Handlers
{
    public class GalsanexCalendarFeedHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public RequestContext RequestContext { get; set; }

        public void ProcessRequest(System.Web.HttpContext context)
        {
            var rc = this.RequestContext;
            var response = rc.HttpContext.Response;

            var format = rc.HttpContext.Request.Url.ToString().ToLower().Contains(".rss") ? CalendarFeed.App.FeedFormat.RSS : CalendarFeed.App.FeedFormat.ICS;

            var TagFilterID = rc.RouteData.Values["TagFilterID"] as string;
            // Without a TagFilterID nothing is written, and the response ends empty with the same
            // content type.
            if (!string.IsNullOrEmpty(TagFilterID))
            {

                // Throws when the route value is not a valid Guid.
                var ufID = new Guid(TagFilterID);

                string results = "";
                var cache = rc.HttpContext.Cache;
                string key = CreateCacheKey(ufID);

                if (string.IsNullOrEmpty(results))
                {
                    var start = DateTime.Now.AddMonths(-1);
                    var end = DateTime.Now.AddYears(2);

                    results = CalendarFeed.App.GetFeedFor(ufID, start, end, format);

                    // Sets an absolute expiry fifteen minutes ahead, with TimeSpan.Zero for
                    // sliding expiry. Cache.Add leaves any existing entry under the same key in
                    // place rather than replacing it.
                    if (cache != null)
                        cache.Add(key, results, null, DateTime.Now.AddMinutes(15), TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null);
                }

                response.Write(results);
            }

            response.ContentType = "text/plain";
            response.End();
        }

        public string CreateCacheKey(Guid CalendarFeedID)
        {
            // A Guid formats with hyphens by default, so the key is "CalendarFeedCache_" followed
            // by the 36-character ID.
            return string.Format("CalendarFeedCache_{0}", CalendarFeedID);
        }
    }
}
