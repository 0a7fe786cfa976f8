/*
 * Builds a paged list of invoices for the logged-in person, or returns null when no one is logged
 * in. It totals the payments applied to each invoice and keeps invoices the person owns, plus
 * those tied through a donation to a donor profile whose ParentID is the person, but only while
 * such invoices are unpaid. Each kept row becomes an Invoice.Full, and QueryModifier.Apply runs
 * against the same context.
 */
using System;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using Galsanex.Common.MailChimp.Lib;

namespace Galsanex.Platform.Application
{
    [JoinTrait( typeof( tw_Invoice ), typeof( InvoicesTrait ) )]
    public partial class Invoice : GalsanexPlatformObject<Invoice, tw_Invoice>, IFilterable, ITitleExpression<tw_Invoice>
    {
        public new partial class App : GalsanexCrudApplicationLogic<Invoice, tw_Invoice, Full, Guid, Invoice.App>
        {
            public static PagedResult<Full> GetOustandingInvoicesForCurrentUser( QueryModifier modifier = null )
            {
                Person person = Person.App.GetLoggedInPerson();
                if ( person != null )
                {
                    using ( PlatformDataContext ctx = NewDataContext )
                    {
                        // Casting to decimal? makes Sum yield null when no payments exist, which
                        // ?? turns into 0. The unpaid check (paid < Amount) binds only to the
                        // donation branch, so owned invoices pass whether paid or not.
                        var q1 = ctx.tw_Invoices.Select( i => new { i, paid = ctx.tw_PaymentAppliedToInvoices.Where( x => x.InvoiceID == i.InvoiceID ).Select( x => (decimal?)x.Amount ).Sum() ?? 0 } )
                            .Where( i => i.i.OwnerID == person.PersonID || 
                                ( ctx.tw_DonorProfileJoins.Join( ctx.tw_Donations, dpj => dpj.DonorProfileID, d => d.DonorProfileID, ( dpj, d ) => new { dpj, d } )
                                    .Where( j => ( System.Guid? ) i.i.InvoiceID == j.d.InvoiceID && j.dpj.ParentID == person.PersonID )
                                    .Select( j => j.dpj.DonorProfileID ).Count() > 0 && i.paid < i.i.Amount )  );
                        // StillDue is Amount minus paid, e.g. 150 - 100 = 50. PaidInFull needs an
                        // exact match, so an overpaid invoice shows false.
                        var q3 = q1.Select( i => new Invoice.Full( i.i )
                        {
                            Amount = i.i.Amount,
                            InvoiceDate = i.i.InvoiceDate,
                            InvoiceNumber = i.i.InvoiceNumber,
                            PaidInFull = i.paid == i.i.Amount,
                            DueDate = i.i.DueDate,
                            BillingEmail = i.i.BillingEmail,
                            StillDue = (decimal?) (i.i.Amount - i.paid),
                            TotalPaid = (decimal?) i.paid
                        } );
                        // This stays inside the using block, so the query runs while ctx is open.
                        // The modifier parameter defaults to null.
                        return QueryModifier.Apply<Invoice.Full>( ctx, q3, modifier );
                    }
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
