/*
 * Reuses the invoice payment type list for donations but drops the adjustment choice.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class DonationPaymentTypePickList : InvoicePaymentTypePickList {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = base.GetItems(key);
            // Filtering compares values against the inherited ADJUSTMENT constant.
            items = items.Where(x => x.Value != ADJUSTMENT).ToList();
            return items;
        }
    }
}
