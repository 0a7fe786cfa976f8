/*
 * Returns a new empty list on every call and ignores the key.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq.Expressions;
using System.Web;

namespace Galsanex.Platform.Application
{
    public class InvoiceParentTypePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> dl = new List<PickListItem>();


            return dl;
        }


    }
}
