/*
 * Offers the distinct stored values of other payment types as choices, sorted alphabetically, with
 * each string used as both label and value.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareCheckedOutByPicklist : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> results = new List<PickListItem>();

            // A null result from the lookup becomes an empty list, so the loop still runs.
            List<string> existing_types = PaymentTypeOther.App.GetUniqueTypes() ?? new List<string>();

            foreach (string value in existing_types.OrderBy(x => x))
            {
                results.Add(new PickListItem(value, value));
            }

            return results;
        }
    }
}
