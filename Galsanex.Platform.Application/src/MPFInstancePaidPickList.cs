/*
 * Offers four payment-state filters. The last one covers two states together rather than naming a
 * single state.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class MPFInstancePaidPickList : PickList
    {
        /// <summary>
        /// nameof yields the identifier itself, so these values are "Unpaid" and "Paid", and they
        /// also serve as their own labels.
        /// </summary>
        public const string Unpaid = nameof(Unpaid);
        public const string Paid = nameof(Paid);
        /// <summary>
        /// Stored as "NotRequired" but shown as "Payment not required". PaidOrNotRequired likewise
        /// differs from its label.
        /// </summary>
        public const string PaymentNotRequired = "NotRequired";
        public const string PaidOrNotRequired = "PaidOrNotRequired";
        
        public override List<PickListItem> GetItems(object key)
        {
            var result = new List<PickListItem>();

            result.Add(new PickListItem(Unpaid, Unpaid));
            result.Add(new PickListItem(Paid, Paid));
            result.Add(new PickListItem("Payment not required", PaymentNotRequired));
            result.Add(new PickListItem("Paid or Payment not required", PaidOrNotRequired));

            return result;
        }
    }
}
