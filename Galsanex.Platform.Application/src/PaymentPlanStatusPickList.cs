/*
 * Offers filters over payment plans: all, some, all or some, or none; at least one offline or
 * online plan; or an unapplied balance. Each phrase is both text and value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PaymentPlanStatusPickList : PickList
    {
        public const string ALL = "All Plans";
        public const string SOME = "Some Plans";
        public const string All_OR_SOME = "All or Some Plans";
        public const string NONE = "No Plans";
        public const string OFFLINE = "Has at least one Offline Plan";
        public const string ONLINE = "Has at least one Online Plan";
        /// <summary>
        /// The value is spelled "Unaplied". Because it is also the value, comparisons should use
        /// this constant rather than a retyped string.
        /// </summary>
        public const string HAS_UNAPPLIED = "Has Unaplied Balance";

        public override List<PickListItem> GetItems(object key)
        {
            // The list order differs from the declarations: NONE comes last, after HAS_UNAPPLIED.
            var result = new List<PickListItem>()
            {
                new PickListItem(ALL, ALL),
                new PickListItem(SOME, SOME),
                new PickListItem(All_OR_SOME, All_OR_SOME),
                new PickListItem(OFFLINE, OFFLINE),
                new PickListItem(ONLINE, ONLINE),
                new PickListItem(HAS_UNAPPLIED, HAS_UNAPPLIED),
                new PickListItem(NONE, NONE),
            };

            return result;
            
        }
    }
}
