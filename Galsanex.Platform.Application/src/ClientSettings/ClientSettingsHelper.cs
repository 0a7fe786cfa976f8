/*
 * Wraps the client timezone conversions from Galsanex.Common.Lib. It builds the client-local
 * current time and its short and long text forms, and rewrites a QueryModifier's date filters into
 * stored text form. Both formatted methods go through ClientNow, which converts DateTime.UtcNow.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public static partial class ClientSettingsHelper
    {
        /// <summary>
        /// This is an extension method, so any DateTime can call it directly; the reverse
        /// conversion below is a plain static method.
        /// </summary>
        public static DateTime NormalizeToClientTimezone(this DateTime utc_date)
        {
            return Galsanex.Common.Lib.ClientSettings.NormalizeToClientTimezone(utc_date);
        }

        public static DateTime NormalizeFromClientTimezone(DateTime client_date)
        {
            return Galsanex.Common.Lib.ClientSettings.NormalizeFromClientTimezone(client_date);
        }

        public static DateTime ClientNow()
        {
            return NormalizeToClientTimezone(DateTime.UtcNow);
        }

        public static string ClientNowShortFormatted()
        {
            // "d" is the current culture's short date pattern, so the output changes with culture.
            return ClientNow().ToString("d");
        }

        public static string ClientNowLongFormatted()
        {
            // The pattern gives the full month name, the day without a leading zero and a
            // four-digit year; month names still follow the current culture.
            return string.Format("{0:MMMM d, yyyy}", ClientNow());
        }

        /// <summary>
        /// Puts the modifier's date column filters in the text form dates are stored in
        /// (ToProperString), so they compare with the stored date strings.
        /// </summary>
        public static void ProcessDateFilter(QueryModifier modifier)
        {
            if (modifier == null || !modifier.HasColumnFilters)
                return;
            foreach (var filter in modifier.ColumnFilters)
            {
                DateTime date;
                // Only filters whose Type contains "DateTime" and whose Value parses are
                // rewritten. A null Type or an unparseable Value leaves the filter unchanged, and
                // parsing uses the current culture.
                if (filter.Type != null && filter.Type.Contains("DateTime") && DateTime.TryParse(filter.Value, out date))
                    filter.Value = date.ToProperString();
            }
        }
    }
}
