using System;
using System.Configuration;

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
                var provider_type = Type.GetType(ConfigurationManager.AppSettings[_SETTING_PROVIDER_KEY] ?? "");
                var id = provider_type == null ? null : ((ISettingProvider)Activator.CreateInstance(provider_type)).Get("CLIENT", "dates.timezone");
                return string.IsNullOrEmpty(id) ? null : TimeZoneInfo.FindSystemTimeZoneById(id);
            }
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
