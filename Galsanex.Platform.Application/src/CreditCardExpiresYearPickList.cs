/*
 * Offers ten expiry years starting with the current year on the server's local clock, so a current
 * year Y gives Y through Y+9.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CreditCardExpiresYearPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            for (int i = DateTime.Now.Year; i < DateTime.Now.Year + 10; i++)
            {
                list.Add(new PickListItem(i.ToString(), i.ToString()));
            }
            return list;
        }
    }
}
