using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries
{
    public static class ListExtensions
    {
        /// <summary>True when the list holds at least one item (false for null).</summary>
        public static bool NotEmpty<T>(this IEnumerable<T> list)
        {
            return list != null && list.Any();
        }
    }
}
