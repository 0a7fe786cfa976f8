/*
 * Lists the other-payment type names from GetUniqueTypes, sorted with the current culture's
 * default string comparison; a null lookup result becomes an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class PaymentTypeOtherTypesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            var types = PaymentTypeOther.App.GetUniqueTypes() ?? new List<string>();

            foreach (var type in types.OrderBy(x => x))
            {
                list.Add(new PickListItem(type, type));
            }
            return list;
        }
    }
}
