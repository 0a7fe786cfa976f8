/*
 * Builds twelve month items, 1 through 12, each with the same unpadded text and value, so the
 * first month is "1", not "01".
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CreditCardExpiresMonthPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            for (int i = 1; i < 13; i++)
            {
                list.Add(new PickListItem(i.ToString(), i.ToString()));
            }
            return list;
        }
    }
}
