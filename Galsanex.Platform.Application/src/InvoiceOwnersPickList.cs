/*
 * Supplies invoice owner choices, optionally narrowed by a Search text from the key's parameters,
 * and reports Invoice as the type it operates on.
 */
using System;
using System.Web;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Linq = Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public class InvoiceOwnersPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            QueryModifier qmod = new QueryModifier();
            Linq.SortBy sort = new Linq.SortBy {PropertyName = "Lastname", Direction = Linq.SortDirection.Ascending};
            qmod.Sorts = new List<Linq.SortBy>() { sort };

            // A key that is not a ParameterDictionary, or that lacks Search, leaves search as an
            // empty string; a Search value that is not a string becomes null through the as cast.
            var parameters = key as ParameterDictionary;
            var search = "";
            if (parameters != null && parameters.ContainsKey("Search"))
            {
                search = parameters["Search"] as string;
            }

            list = Invoice.App.GetInvoiceOwnersAsPickListItems(search);

            return list;
        }

        public override Type OperatingOnType
        {
            get { return typeof(Invoice); }
            // The setter discards assignments, so this property always returns Invoice.
            set { }
        }
    }
}
