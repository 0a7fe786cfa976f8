/*
 * Offers a two-item paid filter whose values are "True" and "False" from bool.ToString, which
 * bool.Parse can read back.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PaidInFullPickList: PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            list.Add(new PickListItem("Paid In Full", true.ToString()));
            list.Add(new PickListItem("Not Paid", false.ToString()));

            return list;
        }
    }
}
