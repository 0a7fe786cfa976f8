/*
 * Fixed list of pricing units for extended care. The constants are the stored values, and the
 * quoted strings are only display labels, so a label can change without affecting stored data.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ExtendedCarePerTypePicklist : PickList
    {
        public const string PER_HOUR = "PER_HOUR";
        public const string PER_OCCURRENCE = "PER_OCCURRENCE";
        public const string PER_MINUTE = "PER_MINUTE";
        /// <summary>
        /// In the list, the per-session rate is labelled as covering the whole year.
        /// </summary>
        public const string PER_SESSION = "PER_SESSION";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>(new PickListItem[] {

                new PickListItem("Per Hour", PER_HOUR),
                new PickListItem("Per Occurrence", PER_OCCURRENCE),
                new PickListItem("Per Minute", PER_MINUTE),
                new PickListItem("Per Session (Whole Year)", PER_SESSION),
            });
        }
    }
}
