/*
 * Provides a fixed list of six invoice status filters, each with the same constant as text and
 * value, in the order Paid in Full, Open, Current, Outstanding, Past Due, then the combined
 * Outstanding + Past Due choice.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class InvoiceStatusPickList : PickList
    {
        /// <summary>
        /// Public constants let other code compare against the exact status strings that the items
        /// carry.
        /// </summary>
        public const string PAID_IN_FULL = "Paid in Full";
        public const string CURRENT = "Current";
        public const string OUTSTANDING = "Outstanding";
        public const string PAST_DUE = "Past Due";
        public const string OPEN = "Open";
        public const string OUTSTANDING_OR_PAST_DUE = "Outstanding + Past Due";

        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            list.Add(new PickListItem(PAID_IN_FULL, PAID_IN_FULL));
            list.Add(new PickListItem(OPEN, OPEN));
            list.Add(new PickListItem(CURRENT, CURRENT));
            list.Add(new PickListItem(OUTSTANDING, OUTSTANDING));
            list.Add(new PickListItem(PAST_DUE, PAST_DUE));
            list.Add(new PickListItem(OUTSTANDING_OR_PAST_DUE, OUTSTANDING_OR_PAST_DUE));
            return list;
        }
    }
}
