/*
 * Offers the single adjustment reason Credit Memo, shown and stored as the public constant, so
 * stored values can be compared against CreditMemo.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class PaymentTypeAdjustmentReasonPickList : Galsanex.Common.Admin.Views.PickList
    {
		public const string CreditMemo = "Credit Memo";

        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
			
			List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>() {
				new Common.Admin.Views.PickListItem(CreditMemo, CreditMemo),
				
			};
			
			return items;
        }
    }
}
