/*
 * Lists the donations of the logged-in person, limited to donor profiles linked to that person,
 * and works out balances inside one database query. The person and the client's current time are
 * read first, the query is built over search_query, and the result is paged by the modifier before
 * the data context is disposed.
 */
using System;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The donation business object.
    /// </summary>
    public partial class Donation : GalsanexPlatformObject<Donation, tw_Donation>, IDonation, IFilterable, IUserAware<Donation.Full>
    {
        /// <summary>
        /// The business logic class for <see cref="Donation"/>.
        /// </summary>
        public partial class App : GalsanexCrudApplicationLogic<Donation, Data.tw_Donation, Full, Guid, App>
		{
            /// <summary>
            /// Returns null, not an empty page, when no person is logged in.
            /// </summary>
            public static PagedResult<Donation.Full> GetForLoggedIn(QueryModifier modifier = null)
            {
                var p = Person.App.GetLoggedInPerson();
                if (p != null)
                {
                    // This is the reference time: a schedule row counts as due once its due date
                    // is before now plus its NotifyDaysBefore days. For example, a due date of the
                    // 10th with 3 notice days counts from the 8th, because the 8th plus 3 is the
                    // 11th.
                    var due = ClientSettingsHelper.ClientNow();
                    var personid = p.PersonID;
                    using (var ctx = NewDataContext)
                    {
                        // Amountdue is the sum of due schedule amounts minus the payments applied
                        // to the donation's invoice. An empty sum counts as 0. The where clause
                        // keeps only donations whose donor profile has a join row naming this
                        // person as parent.
                        var r = from d in search_query(ctx, modifier)
                                let amountdue =
                                    ((from ps in ctx.tw_PaymentSchedules
                                      where (Convert.ToDateTime(ps.PaymentDueDate) < due.AddDays((double)ps.NotifyDaysBefore)) && (ps.InvoiceID == d.InvoiceID)
                                      select (decimal?)ps.AmountDue).Sum() ?? 0)
                                    -
                                    ((from i in ctx.tw_Invoices
                                      join pai in ctx.tw_PaymentAppliedToInvoices on i.InvoiceID equals pai.InvoiceID
                                      where d.InvoiceID == i.InvoiceID
                                      select (decimal?)pai.Amount).Sum() ?? 0)
                                where
                                    (
                                        from dpj in ctx.tw_DonorProfileJoins
                                        where (dpj.ParentID == personid) && (dpj.DonorProfileID == d.DonorProfileID)
                                        select dpj.DonorProfileID
                                    ).Count() > 0
                                select new Donation.Full(d)
                                {
                                    // Outstanding takes the full amount minus payments and is not
                                    // floored. For example, amount 100, 60 due and 80 paid gives
                                    // Outstanding 20 and AmountDue 0, because -20 is raised to 0.
                                    // NextDueDate is the latest due date among the due rows.
                                    Outstanding = (decimal?)((d.Amount) - ((from i in ctx.tw_Invoices
                                                                           join pai in ctx.tw_PaymentAppliedToInvoices on i.InvoiceID equals pai.InvoiceID
                                                                           where d.InvoiceID == i.InvoiceID
                                                                           select (decimal?)pai.Amount).Sum() ?? 0)),
                                    NextDueDate =
                                        (from ps in ctx.tw_PaymentSchedules
                                         where (Convert.ToDateTime(ps.PaymentDueDate) < due.AddDays((double)ps.NotifyDaysBefore)) && (ps.InvoiceID == d.InvoiceID)
                                         orderby ps.PaymentDueDate descending
                                         select Convert.ToDateTime(ps.PaymentDueDate)).FirstOrDefault(),
                                    DonatedOn = d.DonatedOn,
                                    Amount = d.Amount,
                                    AmountDue = (decimal?)(amountdue < 0 ? 0 : amountdue),
                                    DonationType = d.DonationType
                                };
                        // This runs inside the using block because the query is deferred and needs
                        // the open context.
                        return r.Apply(ctx, modifier);
                    }
                }
                return null;
            }
        }
	}
}
