/*
 * Lists the taken-by names returned by the cash payment lookup, each used as both text and value,
 * in the order returned.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PaymentTypeCashTakenByNamesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            // The lookup's result is enumerated directly, with no null check before the loop.
            List<string> taken_by_names = Galsanex.Platform.Application.PaymentTypeCash.App.GetUniqueTakenByNames();
            foreach (var taken_by in taken_by_names)
            {
                list.Add(new PickListItem(taken_by, taken_by));
            }

            return list;
        }
    }
}
