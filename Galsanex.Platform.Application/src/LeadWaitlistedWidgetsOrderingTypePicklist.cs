/*
 * Offers four orderings for waitlisted leads: by waitlisted date or by lead creation date, each
 * oldest or newest first.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class LeadWaitlistedWidgetsOrderingTypePicklist : PickList
    {
        /// <summary>
        /// Each constant is both the shown text and the item value, so rewording a label also
        /// changes the value callers compare against.
        /// </summary>
        public const string OldestWaitlistedDateFirst = "By Oldest Waitlisted Date";
        public const string NewestWaitlistedDateFirst = "By Newest Waitlisted Date";
        public const string OldestLeadDateFirst = "By Oldest Lead Creation Date";
        public const string NewestLeadDateFirst = "By Newest Lead Creation Date";

        /// <summary>
        /// Items are added in declaration order, and the key is ignored.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            var results = new List<PickListItem>();
            results.Add(new PickListItem(OldestWaitlistedDateFirst, OldestWaitlistedDateFirst));
            results.Add(new PickListItem(NewestWaitlistedDateFirst, NewestWaitlistedDateFirst));
            results.Add(new PickListItem(OldestLeadDateFirst, OldestLeadDateFirst));
            results.Add(new PickListItem(NewestLeadDateFirst, NewestLeadDateFirst));
            return results;
        }
    }
}
