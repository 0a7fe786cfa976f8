/*
 * Fixed list of family billing statuses. Each constant serves as both label and stored value, so a
 * saved status reads exactly as shown.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{

    public class FamilyStatusPickList : PickList
    {
        public const string PAID_IN_FULL = "Paid in Full";
        public const string CURRENT = "Current";
        public const string OUTSTANDING = "Outstanding";
        public const string PAST_DUE = "Past Due";
        public const string OPEN = "Open";
        public const string NO_BILLING = "No Billing";
        /// <summary>
        /// Its text joins two other status labels with a plus sign, but it is stored as one
        /// separate string.
        /// </summary>
        public const string OUTSTANDING_OR_PAST_DUE = "Outstanding + Past Due";

        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> dl = new List<PickListItem>();

            // The list order differs from the constant order: Open follows Paid in Full, and No
            // Billing comes last.
            dl.Add(new PickListItem(PAID_IN_FULL, PAID_IN_FULL));
            dl.Add(new PickListItem(OPEN, OPEN));

            dl.Add(new PickListItem(CURRENT, CURRENT));
            dl.Add(new PickListItem(OUTSTANDING, OUTSTANDING));
            dl.Add(new PickListItem(PAST_DUE, PAST_DUE));
            dl.Add(new PickListItem(OUTSTANDING_OR_PAST_DUE, OUTSTANDING_OR_PAST_DUE));
            dl.Add(new PickListItem(NO_BILLING, NO_BILLING));

            return dl;
        }
    }
}
