/*
 * Offers Person and Company as invoice owner kinds, each valued by the system class ID that a
 * fresh instance reports, as text.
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
    public class InvoiceOwnerSystemClassIDPickList : PickList
    {

        public override List<PickListItem> GetItems(object key)
        {
            
            // The Person value here comes from the same call that InvoiceOwnerIDPickList compares
            // OwnerSystemClassID against.
            return new List<PickListItem>() { 
                new PickListItem("Person",new Person().GetSystemClassId().ToString()), 
                new PickListItem("Company",new Company().GetSystemClassId().ToString())
            };
        }
    }
}
