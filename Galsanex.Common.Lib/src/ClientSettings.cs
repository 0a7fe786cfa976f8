using System;
using System.Configuration;
using System.Transactions;

namespace Galsanex.Common.Lib
{
    /// <summary>
    /// The client's own settings that this library needs: its time zone, kept as the CLIENT's
    /// "dates.timezone" setting and read through the ISettingProvider whose type the appSettings
    /// key names (as FilterProviderHelper does for filters).
    /// </summary>
    public static class ClientSettings
    {
        private const string _SETTING_PROVIDER_KEY = "Galsanex.Common.Lib.SettingProviderType";

        /// <summary>
        /// Null when no provider is set or the client has no time zone; callers then use the server's.
        /// </summary>
        public static TimeZoneInfo TimeZone
        {
            get
            {
                var id = Setting("dates.timezone");
                return string.IsNullOrEmpty(id) ? null : TimeZoneInfo.FindSystemTimeZoneById(id);
            }
        }

        private static string Setting(string key)
        {
            var provider_type = Type.GetType(ConfigurationManager.AppSettings[_SETTING_PROVIDER_KEY] ?? "");
            // Suppress keeps the read out of any ambient transaction (as SystemLog.Insert's write),
            // so it still answers inside a caller's transaction that an inner scope has aborted.
            using (new TransactionScope(TransactionScopeOption.Suppress))
                return provider_type == null ? null : ((ISettingProvider)Activator.CreateInstance(provider_type)).Get("CLIENT", key);
        }

        /// <summary>
        /// Sends a request that came in under another host name on to the same address on the
        /// client's own domain (the CLIENT's "jalmevo.client.domain" setting); with no domain set
        /// the request goes on as it is. "client_domain_not_set" is what ClientSettingView's SAVE
        /// stores when no domain is given, so it counts as no domain.
        /// </summary>
        public static void TryRedirect(System.Web.HttpRequest request, System.Web.HttpResponse response)
        {
            var domain = Setting("jalmevo.client.domain");
            if (string.IsNullOrEmpty(domain) || domain == "client_domain_not_set" || string.Equals(request.Url.Host, domain, StringComparison.OrdinalIgnoreCase)) return;
            response.Redirect(new UriBuilder(request.Url) { Host = domain }.Uri.ToString(), true);
        }

        public static DateTime ClientNow
        {
            get { return NormalizeToClientTimezone(DateTime.UtcNow); }
        }

        public static DateTime NormalizeToClientTimezone(DateTime utc_date)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc_date, DateTimeKind.Utc), TimeZone ?? TimeZoneInfo.Local);
        }

        public static DateTime NormalizeFromClientTimezone(this DateTime client_date)
        {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(client_date, DateTimeKind.Unspecified), TimeZone ?? TimeZoneInfo.Local);
        }
    }
}
