/*
 * Returns a page of invoices the logged-in person may see: those they own, plus those linked
 * through a donation to a donor profile that lists them as parent. The query is built and run
 * against one data context.
 */
using System;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using tw = Galsanex.Common.Lib.Application;
using twav = Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib.Application;
using System.Data.SqlClient;
using Galsanex.Common.Excel.Lib;
using System.Security.Cryptography;

namespace Galsanex.Platform.Application
{
    public partial class Invoice : GalsanexPlatformObject<Invoice, tw_Invoice>, IFilterable, tw.ITitleExpression<tw_Invoice>
    {
        public partial class App : tw.GalsanexCrudApplicationLogic<Invoice, tw_Invoice, Invoice.Full, Guid, Invoice.App>
        {
            public static PagedResult<Full> GetInvoicesForCurrentUser(QueryModifier modifier = null)
            {
                var person = Person.App.GetLoggedInPerson();
                // With nobody logged in, callers get null rather than an empty page.
                if (person == null)
					return null;

                using (var ctx = Invoice.NewDataContext)
                {
                    var result = Invoice.App.BuildSearch(ctx, null, modifier);
                    // An invoice is kept if the person owns it, or if a donation on it joins to a
                    // donor profile whose join row names this person as ParentID; Count() > 0
                    // tests that such a pair exists.
                    result = result.Where(i => i.OwnerID == person.PersonID || ctx.tw_DonorProfileJoins.Join(ctx.tw_Donations,
                                dpj => dpj.DonorProfileID,
                                d => d.DonorProfileID,
                                (dpj, d) => new { dpj, d }).Where(h => h.d.InvoiceID == i.InvoiceID && h.dpj.ParentID == person.PersonID).Select(h => h.dpj.DonorProfileID).Count() > 0);
                    // Apply runs inside the using block because the query is deferred and needs
                    // the context before it is disposed.
                    return result.Apply(ctx, modifier);
                }
            }
        }
    }
}
