using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// Date helpers for the datasources.
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// Start dates of fiscal periods. The current period starts on the latest fiscal start day
        /// (month and day of the setting, today's month and day when empty) on or before today;
        /// each pair gives the months back from that start (Item1) and the period's length in
        /// months (Item2), and one date is returned per pair, in order.
        /// </summary>
        public static List<DateTime> NthDatesFrom(string FiscalStart, IEnumerable<Tuple<int, int>> Sequence)
        {
            var start_day = String.IsNullOrEmpty(FiscalStart) ? DateTime.Now : Convert.ToDateTime(FiscalStart);
            var starter = new DateTime(DateTime.Now.Year, start_day.Month, start_day.Day);
            if (starter > DateTime.Now)
                starter = starter.AddYears(-1);
            var ret = new List<DateTime>();
            foreach (var item in Sequence)
                ret.Add(starter.AddMonths(-item.Item1));
            return ret;
        }
    }
}
