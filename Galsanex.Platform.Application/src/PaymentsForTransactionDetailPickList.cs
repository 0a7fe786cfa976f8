/*
 * Lists payments from a search sorted by PaymentType. Each item is shown by its payment type text
 * and valued by its payment ID.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
	public class PaymentsForTransactionDetailPickList : Galsanex.Common.Admin.Views.PickList{
		
		public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
		{
			List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();

            // EnsureDefaultSorting receives null and PaymentType as the default sort field, and
            // the resulting modifier is what Search uses to order the payments.
            var sort = QueryModifier.EnsureDefaultSorting(null, "PaymentType");

            var records = (PagedResult <Payment.Full>) null;
            bool cont = true;
            
            Galsanex.Common.Lib.ParameterDictionary pd = (key as Galsanex.Common.Lib.ParameterDictionary) ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (pd != null)
            {
                Guid? val = pd.GetValueOr<Guid?>("PaymentID", null);
            }

            if(cont)
                records = Payment.App.Search(sort);

            // A null result or zero TotalRecords yields a single "None to display" placeholder
            // with a null value instead of an empty list.
            if (records == null || records.TotalRecords == 0)
            {
                List<Common.Admin.Views.PickListItem> none = new List<Common.Admin.Views.PickListItem>();
                none.Add(new Common.Admin.Views.PickListItem("None to display", null));
                return none;
            }

            // Items follow the order in which the search result enumerates them.
            foreach (Payment.Full item in records)
            {
                items.Add(new Common.Admin.Views.PickListItem(item.PaymentType.ToString(), item.PaymentID.ToString()));
            }

            return items;
		}
	}
}
