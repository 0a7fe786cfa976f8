/*
 * Static operations on invoices: lookups and filtered searches, status and amount-due figures
 * worked out from applied payments and payment schedules, invoice-number generation, and the
 * building of new invoices (ad hoc, tuition, split, credit memo). The search helpers share one
 * pattern: they create a QueryModifier if none was passed, add a column filter and hand it to
 * Search or BuildSearch. Writes that touch several records run inside one read-committed
 * TransactionHelper scope. Each step's ValidationResultCollection is added to a running total, and
 * the scope is completed only when that total still succeeds. Every path that creates an invoice
 * through New(owner...) or NewAdHoc takes a number from GenerateInvoiceNumber. That number is
 * saved outside the caller's transaction.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    [JoinTrait( typeof( tw_Invoice ), typeof( InvoicesTrait ) )]
	[IPAddressTrackingTrait]
	[Galsanex.Common.Admin.Views.GenerateOrder( new string[] { "InvoiceID", "InvoiceNumber", "ExternalInvoiceNumber", "PurchaseOrderNumber", "OwnerID", "OwnerSystemClassID", "OwnerDescription", "Terms", "ShippingAmount", "TaxAmount1", "TaxAmount2", "SubTotal", "Amount", "PaidInFull", "Deleted", "InvoiceDate", "DueDate", "DisplayNote", "DeliveryMethodType", "ToSend", "InvoiceTemplateID", "StatementTemplateID", "AllowOnlinePayments", "BillingFirstName", "BillingLastName", "BillingPhoneNumber", "BillingEmail", "BillingCompany", "BillingAddress1", "BillingAddress2", "BillingCity", "BillingRegion", "BillingPostalCode", "BillingCountry", "ShippingFirstName", "ShippingLastName", "ShippingPhoneNumber", "ShippingEmail", "ShippingCompany", "ShippingAddress1", "ShippingAddress2", "ShippingCity", "ShippingRegion", "ShippingPostalCode", "ShippingCountry" } )]
	[Invoice.CascadingDelete]
	public partial class Invoice : GalsanexPlatformObject<Invoice, tw_Invoice>, IFilterable, ITitleExpression<tw_Invoice>
    {
        public partial class App : GalsanexCrudApplicationLogic<Invoice, tw_Invoice, Full, Guid, App>
        {
            /// <summary>
            /// Returns null when GetFull finds no invoice. A paid-in-full invoice reports its whole
            /// Amount as paid and 0 remaining, and no payment is looked up. Otherwise AmountPaid is
            /// TotalPaid, or 0 when that is null, and AmountRemaining is the difference: Amount 500
            /// with 120 paid gives 380 remaining. The type and an identifier of the latest applied
            /// payment are then added.
            /// </summary>
            public static InvoiceLatestStatus GetLatestStatus(Guid InvoiceID)
            {
                var invoice = Invoice.App.GetFull(InvoiceID);
                if (invoice != null)
                {
                    InvoiceLatestStatus status = new InvoiceLatestStatus();
                    status.Amount = invoice.Amount;
                    // The stored PaidInFull flag decides the branch; TotalPaid is not compared
                    // with Amount here.
                    if (invoice.PaidInFull)
                    {
                        status.Status = InvoiceLatestStatusEnum.PaidInFull;
                        status.AmountPaid = invoice.Amount;
                        status.AmountRemaining = 0m;
                    }
                    else
                    {
                        status.Status = InvoiceLatestStatusEnum.RequiresPayment;
                        status.AmountPaid = invoice.TotalPaid.GetValueOrDefault();
                        status.AmountRemaining = invoice.Amount - status.AmountPaid;
                        // When no payment has been applied, TypeOfPayment and PaymentIdentifier
                        // stay unset on the returned status.
                        var lastPayment = Payment.App.GetLatestAppliedToInvoice(InvoiceID);
                        if (lastPayment != null)
                        {
                            status.TypeOfPayment = lastPayment.PaymentType;
                            // The type is matched by exact string comparison. Each branch reads
                            // the first detail record of that kind for the payment. A type not
                            // listed here leaves PaymentIdentifier unset.
                            if (status.TypeOfPayment == "eCheck")
                            {
                                var ach = PaymentTypeAch.App.GetByPaymentID(lastPayment.PaymentID).PagedData.FirstOrDefault();
                                // Bank name and account type, joined by a single space.
                                status.PaymentIdentifier = string.Format("{0} {1}", ach.BankName, ach.AccountType);
                            }
                            else if (status.TypeOfPayment == "Check")
                            {
                                var check = PaymentTypeCheck.App.GetByPaymentID(lastPayment.PaymentID).PagedData.FirstOrDefault();
                                status.PaymentIdentifier = string.Format("Check number {0}", check.CheckNumber);
                            }
                            else if (status.TypeOfPayment == "Cash")
                            {
                                var cash = PaymentTypeCash.App.GetByPaymentID(lastPayment.PaymentID).PagedData.FirstOrDefault();
                                status.PaymentIdentifier = string.Format("Taken by {0}", cash.TakenByName);
                            }
                            else if (status.TypeOfPayment == "Credit Card")
                            {
                                var cc = PaymentTypeCreditCard.App.GetByPaymentID(lastPayment.PaymentID).PagedData.FirstOrDefault();
                                status.PaymentIdentifier = string.Format("Last four: {0}", cc.LastFour);
                            }
                            else if (status.TypeOfPayment == "Other")
                            {
                                var oth = PaymentTypeOther.App.GetByPaymentID(lastPayment.PaymentID).PagedData.FirstOrDefault();
                                status.PaymentIdentifier = oth.OtherPaymentType;
                            }
                            else if (status.TypeOfPayment == "Adjustment")
                            {
                                var adj = PaymentTypeAdjustment.App.GetByPaymentID(lastPayment.PaymentID).PagedData.FirstOrDefault();
                                // "C2" formats the amount as currency with two decimals in the
                                // current culture; 25 shows as "$25.00" under en-US.
                                status.PaymentIdentifier = string.Format("{0:C2}", adj.AdjustmentAmount);
                            }
                        }
                    }
                    return status;
                }
                return null;
            }

            /// <summary>
            /// The full invoice plus NextDueDate, taken from the first waiting automatic payment
            /// that belongs to this invoice.
            /// </summary>
            public static Invoice.Full GetFullForApplyExternalPayment( Guid InvoiceID )
            {
                var invoice = Invoice.App.GetFull( InvoiceID );

                var waitingForAutoPayments = PaymentAutoInformationOther.App.GetWaitingAutoPayments();
                // The match is made in memory over the PagedData of the waiting payments, so only
                // entries in the returned page are considered.
                var firstAutoPaymentForThis = waitingForAutoPayments.PagedData.Where( x => x.InvoiceID == InvoiceID ).FirstOrDefault();
                // With no waiting automatic payment, NextDueDate keeps whatever GetFull set.
                if ( firstAutoPaymentForThis != null )
                {
                    invoice.NextDueDate = firstAutoPaymentForThis.PaymentDue.ToProperString();
                }

                return invoice;
            }


            /// <summary>
            /// Invoices whose applied payments add up to less than their Amount.
            /// </summary>
            public static List<Invoice> GetUnpaid()
            {
                using ( var dc = NewDataContext )
                {
                    // Casting to decimal? makes Sum over no applied rows give null instead of
                    // failing, and ?? 0 then counts it as nothing paid. Amount 100 with no
                    // payments gives 0 < 100, so it is included. A negative-amount invoice with no
                    // payments gives 0 < -50, so it is excluded. The list is built with ToList
                    // before the data context is disposed.
                    return dc.tw_Invoices.Where( x => ( x.tw_PaymentAppliedToInvoices.Sum( p => (decimal?)p.Amount ) ?? 0 ) < x.Amount ).Select( x => new Invoice( x ) ).ToList();
                }
            }


            /// <summary>
            /// Records a reminder time and saves it, returning the Update results. The ID must not
            /// be empty.
            /// </summary>
            public static ValidationResultCollection MarkAsReminded( Guid InvoiceID, DateTime? RemindedOn )
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Invoice.App>( InvoiceID, "InvoiceID", "MarkAsReminded", true );
                var invoice = Invoice.App.Get( InvoiceID );
                // A null RemindedOn means the current UTC time; the value is stored in the
                // ToProperString form.
                invoice.LastRemindedDate = ( RemindedOn ?? DateTime.UtcNow ).ToProperString();
                return Invoice.App.Update( invoice );
            }


            /// <summary>
            /// Changes the invoice amount to NewAmount, moves its first line item to that amount,
            /// and trims the unpaid payment schedule, all in one read-committed scope. If any step
            /// fails, the scope is disposed without Complete, so none of the changes are committed.
            /// </summary>
            public static ValidationResultCollection CancelAndChangeAmountForPledge( Guid InvoiceID, decimal NewAmount )
            {
                using ( var scope = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted() )
                {
                    var invoice = Invoice.App.Get( InvoiceID );
                    invoice.Amount = NewAmount;
                    // The later steps run only when this update succeeded; each later result is
                    // added to the same collection.
                    var results = Invoice.App.Update( invoice );

                    if ( results.WasSuccessful )
                    {
                        // update the first line item to the new amount.
                        var InvoiceLineItems = InvoiceLineItem.App.GetByInvoiceID( InvoiceID ).PagedData;
                        // Only the first line item returned is changed. Its Quantity and every
                        // other item keep their values, so other items still count toward the line
                        // totals.
                        if ( InvoiceLineItems != null && InvoiceLineItems.Count > 0 )
                        {
                            var invoiceLineItem = InvoiceLineItems.FirstOrDefault();
                            invoiceLineItem.Rate = NewAmount;
                            invoiceLineItem.TotalAmount = NewAmount;
                            results = results + InvoiceLineItem.App.Update( invoiceLineItem );
                        }
                    }


                    if ( results.WasSuccessful )
                    {
                        // Reads the schedule entries together with their status, so paid entries
                        // can be told apart.
                        var findCurrent = PaymentSchedule.App.GetByInvoiceIDWithStatusIntact( InvoiceID ).PagedData;
                        if ( findCurrent != null )
                        {
                            foreach ( var item in findCurrent )
                            {
                                // Entries already marked "Paid" are left as they are.
                                if ( item.Status == "Paid" ) continue;
                                // An entry that has received money is cut down to what it
                                // received: AmountDue 200 with 50 applied becomes AmountDue 50. An
                                // entry with nothing applied is deleted.
                                if ( item.AmountAppliedTo != null && item.AmountAppliedTo > 0M )
                                {
                                    item.AmountDue = item.AmountAppliedTo.Value;
                                    results = results + PaymentSchedule.App.Update( item );
                                }
                                else
                                {
                                    results = results + PaymentSchedule.App.Delete( item.PaymentScheduleID, true );
                                }

                                // Returning here leaves the scope without Complete, so disposing
                                // it rolls back the invoice, line-item and earlier schedule
                                // changes.
                                if ( !results.WasSuccessful ) return results;
                            }
                        }
                    }

                    if ( results.WasSuccessful )
                    {
                        // Complete only marks the scope; the commit happens when the using block
                        // disposes it.
                        scope.Complete();
                    }

                    return results;
                }

            }


            /// <summary>
            /// Wraps the plain invoice in a Full and fills TotalPaid and StillDue from the total
            /// applied to it.
            /// </summary>
            public static Invoice.Full GetPaymentInformation( Guid InvoiceID )
            {
                var invoice = new Full( Invoice.App.Get( InvoiceID ) );
                var totalApplied = PaymentAppliedToInvoice.App.GetTotalAppliedToInvoice( InvoiceID );
                invoice.TotalPaid = totalApplied;
                // No clamp is applied: Amount 300 with 120 applied gives StillDue 180, and an
                // overpaid invoice gets a negative StillDue.
                invoice.StillDue = invoice.Amount - totalApplied;
                return invoice;
            }


            /// <summary>
            /// Sums what the payment schedule has made due strictly before the as-of point, takes
            /// away everything applied to the invoice, and never returns less than 0.
            /// </summary>
            public static decimal GetAmountDueAsOf( Guid InvoiceID, DateTime AsOf )
            {
                // AsOf is moved by MakeEndDate before the comparison, so entries due on that date
                // are judged against the adjusted point.
                AsOf = AsOf.MakeEndDate();
                // This is the total applied on any date, including payments made after AsOf.
                var totalApplied = PaymentAppliedToInvoice.App.GetTotalAppliedToInvoice( InvoiceID );
                var assignments = PaymentSchedule.App.GetByInvoiceIDWithStatusIntact( InvoiceID );
                var dueAmounts = assignments.Where( x => x.PaymentDueDate.ToDateTime() < AsOf ).Sum( x => x.AmountDue );

                // Entries of 100 due Jan 1 and 100 due Feb 1, with AsOf Jan 15 and 30 applied,
                // give 100 - 30 = 70. With 150 applied the result is -50, which becomes 0.
                decimal result = dueAmounts - totalApplied;
                if ( result < 0 ) result = 0;
                return result;
            }


            /// <summary>
            /// This is the magical way to generate an invoice number.
            /// This will look at the SettingValue "NextInvoiceNumber" and
            /// generate the invoice number as on that is next increment.
            /// </summary>
            public static string GenerateInvoiceNumber( string PrefixOverride = null )
            {
                // Reads the stored counter, finds the next number not yet used by an invoice,
                // writes the counter back and returns the number.
                string invoicenumber = "";

                // The client's prefix setting is used; an empty value falls back to "INV", and a
                // non-empty PrefixOverride replaces either.
                string prefix = ClientSettings.InvoiceNumberPrefix.GetValue();
                SettingValue next;
                using ( var db = NewDataContext )
                {
                    // The lock serializes the read, search and write for the threads of this
                    // process that take the same lock object.
                    lock ( _invoice_number_lock )
                    {
                        // Finds the value row of the NextInvoiceNumber setting by joining values
                        // to settings on the setting key.
                        next = ( from sv in db.tw_SettingValues
                                     join s in db.tw_Settings on sv.SettingID equals s.SettingID
                                     where s.Key == new ClientSettings.NextInvoiceNumber().Key
                                     select new SettingValue( sv ) ).FirstOrDefault();

                        // A site with no such setting value cannot issue numbers, so generation
                        // stops here with an exception.
                        if ( next == null ) throw new Exception( "Invoices are not configured for this site. Contact Support" );

                        // Convert.ToInt32 throws a FormatException when the stored value is not a
                        // whole number.
                        int nv = Convert.ToInt32( next.Value );

                        if ( String.IsNullOrEmpty( prefix ) )
                        {
                            prefix = "INV";
                        }

                        if ( !String.IsNullOrEmpty( PrefixOverride ) ) prefix = PrefixOverride;

                        bool isValid = false;
                        while ( isValid == false )
                        {
                            // A counter of 0 or less is seeded from the highest existing invoice
                            // number, chosen by descending string order, with "INV" or the prefix
                            // stripped: "INV001234" gives 1234. With no invoices at all, the seed
                            // is 1000.
                            if ( nv <= 0 )
                            {
                                var invoice = ( from i in db.tw_Invoices orderby i.InvoiceNumber descending select i.InvoiceNumber ).Take( 1 ).FirstOrDefault();
                                if ( invoice != null )
                                {
                                    if ( invoice.Contains( "INV" ) ) nv = Convert.ToInt32( invoice.Replace( "INV", "" ) );
                                    else nv = Convert.ToInt32( invoice.Replace( prefix, "" ) );
                                }
                                else nv = 1000;
                            }

                            // Incrementing before formatting means the stored counter always holds
                            // the last number issued: a stored 1041 issues INV001042 and stores
                            // 1042.
                            nv++;
                            // "000000" pads to at least six digits and keeps any longer number
                            // whole: 42 gives INV000042, and 1234567 gives INV1234567.
                            invoicenumber = String.Format( "{0}{1:000000}", prefix,  nv );

                            // If an invoice already has this number, the loop goes on to the next
                            // one; with INV001042 taken, INV001043 is tried.
                            var itest = ( from i in db.tw_Invoices where i.InvoiceNumber == invoicenumber select i ).FirstOrDefault();
                            if ( itest == null )
                            {
                                isValid = true;
                            }
                        }

                        next.Value = nv.ToString();

                        // The Suppress scope saves the counter outside any ambient transaction. A
                        // number is therefore consumed even when the caller's transaction later
                        // rolls back, and a rolled-back invoice does not lead to the same number
                        // being issued again.
                        using ( TransactionScope clean_room = new TransactionScope( TransactionScopeOption.Suppress ) )
                        {
                            SettingValue.App.Update( next );
                            clean_room.Complete();
                        }
                    }
                }
                return invoicenumber;
            }


            /// <summary>
            /// An unsaved invoice for the owner, with a new invoice number. The counter advances
            /// even if the invoice is never saved.
            /// </summary>
            public static Invoice New( Guid OwnerID, int OwnerSystemClassID, string OwnerDescription )
            {
                var retVal = Invoice.App.New();
                retVal.OwnerID = OwnerID;
                retVal.OwnerSystemClassID = OwnerSystemClassID;
                retVal.InvoiceNumber = GenerateInvoiceNumber();
                retVal.OwnerDescription = OwnerDescription;

                return retVal;
            }


            /// <summary>
            /// Returns null when nobody is logged in. Otherwise it returns an unsaved ad hoc
            /// invoice owned by that person. It is dated and due today (UTC), due on receipt and
            /// not a credit memo. Each of the five line-item quantities starts at 1, and the
            /// schedule choice pays everything on one date.
            /// </summary>
            public static Invoice.Full NewAdHoc()
            {
                var person = Person.App.GetLoggedInPerson();
                if ( person != null )
                {
                    var retval = new Full( Invoice.App.New() );
                    retval.OwnerID = person.PersonID;
                    retval.OwnerSystemClassID = person.GetSystemClassId();
                    retval.InvoiceNumber = GenerateInvoiceNumber();
                    retval.DueDate = DateTime.UtcNow.ToProperString();
                    retval.InvoiceDate = DateTime.UtcNow.ToProperString();
                    retval.Terms = "Due on Receipt";
                    retval.LineItemQuantity = 1M;
                    retval.LineItemQuantity2 = 1M;
                    retval.LineItemQuantity3 = 1M;
                    retval.LineItemQuantity4 = 1M;
                    retval.LineItemQuantity5 = 1M;
                    retval.IsCreditMemo = false;
                    // Unlike the UTC dates above, this default uses DateTime.Now, the server's
                    // local time.
                    retval.PaymentScheduleDateChoice = DateTime.Now.ToProperString();
                    retval.ScheduleTypeChoice = "Paid all on one Date";
                    return retval;
                }
                return null;
            }



            /// <summary>
            /// The first invoice with this external number, or null. No ordering is given, so which
            /// of several matches is returned is not fixed.
            /// </summary>
            public static Invoice GetByExternalInvoiceNumber( string number )
            {
                using ( var dc = NewDataContext )
                {
                    var q = ( from i in dc.tw_Invoices where i.ExternalInvoiceNumber == number select new Invoice( i ) );
                    return q.FirstOrDefault();
                }
            }


            /// <summary>
            /// Like the GetBy... searches below, this adds an equality column filter, with the
            /// value passed as text and the CLR type name, to the modifier. The modifier is created
            /// when null; a passed-in modifier is changed in place, so the filter stays on it after
            /// the call.
            /// </summary>
            public static PagedResult<Full> GetByOwnerSystemClassID( int OwnerSystemClassID, QueryModifier modifier = null )
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter( new ColumnFilter( "OwnerSystemClassID", "System.Int32", OwnerSystemClassID.ToString() ) );
                return App.Search( modifier );
            }

            /// <summary>
            /// Unlike its neighbours, this one also passes StatusCodeFilter on to Search.
            /// </summary>
            public static PagedResult<Full> GetByFamilyID( Guid FamilyID, QueryModifier modifier = null, string StatusCodeFilter = null )
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter( new ColumnFilter( "FamilyID", "System.Guid", FamilyID.ToString() ) );
                return App.Search( StatusCodeFilter, modifier );
            }

            public static PagedResult<Full> GetByBillingInvoiceContactInformationID( Guid BillingInvoiceContactInformationID, QueryModifier modifier = null )
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter( new ColumnFilter( "BillingInvoiceContactInformationID", "System.Guid", BillingInvoiceContactInformationID.ToString() ) );
                return App.Search( modifier );
            }

            public static PagedResult<Full> GetByShippingInvoiceContactInformationID( Guid ShippingInvoiceContactInformationID, QueryModifier modifier = null )
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter( new ColumnFilter( "ShippingInvoiceContactInformationID", "System.Guid", ShippingInvoiceContactInformationID.ToString() ) );
                return App.Search( modifier );
            }

            public static PagedResult<Full> GetByStatementTemplateID( Guid StatementTemplateID, QueryModifier modifier = null )
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter( new ColumnFilter( "StatementTemplateID", "System.Guid", StatementTemplateID.ToString() ) );
                return App.Search( modifier );
            }

            public static PagedResult<Full> GetByInvoiceTemplateID( Guid InvoiceTemplateID, QueryModifier modifier = null )
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter( new ColumnFilter( "InvoiceTemplateID", "System.Guid", InvoiceTemplateID.ToString() ) );
                return App.Search( modifier );
            }

            public static PagedResult<Full> GetByPaymentPlanID( Guid PaymentPlanID, QueryModifier modifier = null )
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter( new ColumnFilter( "PaymentPlanID", "System.Guid", PaymentPlanID.ToString() ) );
                return App.Search( modifier );
            }

            /// <summary>
            /// The invoices a credit memo's credit can go to: those of its family (of its owner when
            /// it has no family) that are not credit memos or deleted and still have something due.
            /// </summary>
            public static PagedResult<Full> GetForCreditMemoApply( Guid InvoiceID, QueryModifier modifier = null )
            {
                // Returns null when the memo ID matches no invoice.
                var memo = Get( InvoiceID );
                if ( memo == null )
                    return null;
                using ( var ctx = NewDataContext )
                {
                    // Starts from the normal search with no status filter. It excludes the memo
                    // itself, other credit memos, deleted invoices, and invoices that are paid or
                    // overpaid (StillDue 0 or less).
                    var query = BuildSearch( ctx, null, modifier )
                        .Where( x => x.InvoiceID != InvoiceID && !x.IsCreditMemo && !x.Deleted && x.StillDue > 0 );
                    // The memo's family is preferred; the owner is used only when the memo has no
                    // FamilyID.
                    query = memo.FamilyID.HasValue ? query.Where( x => x.FamilyID == memo.FamilyID ) : query.Where( x => x.OwnerID == memo.OwnerID );
                    // Paging and sorting from the modifier are applied with an identity
                    // projection, inside the using block because the query needs the open context.
                    return query.Apply( ctx, modifier, f => f );
                }
            }

            public static Invoice NewWithFamilyID( Guid FamilyID )
            {
                // Passes FamilyID as a named parameter to the generic New.
                return App.New( new ParameterDictionary().AddTo( "FamilyID", FamilyID ) );
            }

            /// <summary>
            /// The invoices owned by the object with this ID (for example a form instance).
            /// </summary>
            public static List<Invoice> GetByOwnerID( Guid OwnerID )
            {
                using ( var dc = NewDataContext )
                {
                    // Materialized with ToList before the data context is disposed.
                    return ( from i in dc.tw_Invoices where i.OwnerID == OwnerID select new Invoice( i ) ).ToList();
                }
            }


            /// <summary>
            /// The invoices that the payment of this transaction was applied to.
            /// </summary>
            public static List<Full> GetByTransactionDetailID( Guid TransactionDetailID )
            {
                using ( var dc = NewDataContext )
                {
                    // Distinct keeps one ID per invoice, however many applications of the payment
                    // it has. Each invoice is then loaded with a separate GetFull call.
                    var ids = ( from t in dc.tw_TransactionDetails
                                join p in dc.tw_PaymentAppliedToInvoices on t.PaymentID equals p.PaymentID
                                where t.TransactionDetailID == TransactionDetailID
                                select p.InvoiceID ).Distinct().ToList();
                    return ids.Select( id => GetFull( id ) ).ToList();
                }
            }

            /// <summary>
            /// The first payment applied to the invoices of this owner (for example a form instance), or null.
            /// </summary>
            public static Payment.Full GetInitialPaymentInfoForOwner( Guid OwnerID )
            {
                using ( var dc = NewDataContext )
                {
                    // Ordering by payment Created ascending makes the first row the earliest
                    // payment.
                    var paymentID = ( from i in dc.tw_Invoices
                                      join a in dc.tw_PaymentAppliedToInvoices on i.InvoiceID equals a.InvoiceID
                                      join p in dc.tw_Payments on a.PaymentID equals p.PaymentID
                                      where i.OwnerID == OwnerID
                                      orderby p.Created
                                      select (Guid?)p.PaymentID ).FirstOrDefault();
                    return paymentID.HasValue ? Payment.App.GetFull( paymentID.Value ) : null;
                }
            }

            public static Invoice GetByInvoiceNumber( string number )
            {
                using ( var dc = NewDataContext )
                {
                    var q = ( from i in dc.tw_Invoices where i.InvoiceNumber == number select new Invoice( i ) );
                    return q.FirstOrDefault();
                }
            }


            public static Galsanex.Common.Lib.PagedResult<Invoice.Full> SearchWithOwner( Guid? OwnerID, string StatusCodeFilter = null, QueryModifier modifier = null)
            {
               
                // Without an OwnerID, no owner filter is added and the modifier may stay null, so
                // the search covers every owner.
                if (OwnerID.HasValue)
                {
                    modifier = modifier ?? new QueryModifier();
                    modifier.AddColumnFilter(  new ColumnFilter( "OwnerID", typeof( Guid ).FullName, OwnerID.Value.ToString() )  );
                }

                return Search(StatusCodeFilter, modifier);
            }


            /// <summary>
            /// Searches for invoices and tags each result with the given transaction detail.
            /// </summary>
            public static Galsanex.Common.Lib.PagedResult<Invoice.Full> SearchForTransactionDetailWithout(Guid? TransactionDetailID, string StatusCodeFilter, QueryModifier modifier = null)
            {
                using ( var dc = NewDataContext )
                {
                    // Add the transaction detail id to each result.
                    var found = BuildSearch( dc, StatusCodeFilter, modifier );
                    // Each projected result gets the given TransactionDetailID (null included)
                    // before it is returned.
                    return found.Apply( dc, modifier, f =>
                    {
                        f.TransactionDetailID = TransactionDetailID;
                        return f;
                    } );
                }
            }

            /// <summary>
            /// The full invoice with its payment schedules, earliest due first; null when no
            /// invoice has the ID.
            /// </summary>
            public static Full GetByWithPaymentSchedules(Guid InvoiceID)
            {
                // Returns null when no invoice has the ID; otherwise it loads the schedules for it
                // in a separate context.
                var invoice = GetFull(InvoiceID);
                if (invoice == null)
                    return null;
                using (var ctx = NewDataContext)
                {
                    // search_query_full supplies the full schedule rows, which are filtered to
                    // this invoice and ordered by PaymentDueDate.
                    invoice.PaymentSchedules = PaymentSchedule.App.search_query_full(ctx).Where(ps => ps.InvoiceID == InvoiceID).OrderBy(ps => ps.PaymentDueDate).ToList();
                }
                return invoice;
            }

            /// <summary>
            /// The invoice as the search reads it (what is paid and still due), with HasPayments set
            /// when any payment is applied to it; null when no invoice has the ID.
            /// </summary>
            public static Full GetWithOverdue(Guid InvoiceID)
            {
                // Loading through SearchForIDs yields the Full with the fields the search
                // computes, which GetFull may not fill the same way.
                var invoice = SearchForIDs(new List<Guid> { InvoiceID }).FirstOrDefault();
                if (invoice == null)
                    return null;
                var payments = PaymentAppliedToInvoice.App.GetByInvoiceID(InvoiceID).PagedData;
                // HasPayments is true once at least one applied-payment record exists, whatever
                // its amount.
                invoice.HasPayments = payments != null && payments.Count > 0;
                return invoice;
            }

            /// <summary>
            /// Fills the invoice's billing name, address, phone and email from the person's name
            /// and default address, phone number and email address (APE).
            /// </summary>
            public static T ApplyAPEInformationToInvoice<T>(Guid PersonID, T invoice) where T : Invoice
            {
                // Each source is applied independently. A missing person, address, phone or email
                // leaves those billing fields as they were. A found address overwrites all six
                // address fields, empty ones included. The same invoice instance is returned, so T
                // keeps its type for the caller.
                var person = Person.App.Get(PersonID);
                if (person != null)
                {
                    invoice.BillingFirstName = person.Firstname;
                    invoice.BillingLastName = person.Lastname;
                }
                var address = Address.App.GetDefaultForParent(PersonID);
                if (address != null)
                {
                    invoice.BillingAddress1 = address.Address1;
                    invoice.BillingAddress2 = address.Address2;
                    invoice.BillingCity = address.City;
                    invoice.BillingRegion = address.Region;
                    invoice.BillingPostalCode = address.PostalCode;
                    invoice.BillingCountry = address.CountryCode;
                }
                var phone = PhoneNumberJoin.App.GetDefaultForParent(PersonID);
                if (phone != null)
                    invoice.BillingPhoneNumber = phone.Number;
                var email = EmailAddress.App.GetDefaultForParent(PersonID);
                if (email != null)
                    invoice.BillingEmail = email.Email;
                return invoice;
            }

            /// <summary>
            /// Builds (unsaved) the tuition invoice of a lead contract for its responsible person:
            /// line items from the contract summary, due on the contract's due date, with the
            /// selected payment schedule's instalments; and, when the contract carries tuition
            /// insurance, a separate insurance invoice due on the insurance due date.
            /// UserConfigValuesSetupRequired is true when a payment plan policy is given but the
            /// contract has no payment schedule chosen yet.
            /// </summary>
            public static Full CreateTuitionInvoice(out Full InsuranceInvoice, Guid LeadContractID, Guid ResponsiblePersonID, PaymentPlanPolicy ppp, out bool UserConfigValuesSetupRequired)
            {
                // The contract and person are used below without null checks, so both IDs must
                // resolve.
                var summary = LeadContract.App.GetLeadContractSummary(LeadContractID);
                var contract = LeadContract.App.GetFull(LeadContractID);
                var person = Person.App.Get(ResponsiblePersonID);
                var today = DateTime.Now.ToProperString();
                // True only when a policy is passed and the contract has no payment schedule ID.
                UserConfigValuesSetupRequired = ppp != null && !contract.LeadContractPaymentScheduleID.HasValue;

                // Creating the invoice through New takes an invoice number now, although the
                // invoice is not saved here.
                var invoice = new Full(New(ResponsiblePersonID, person.GetSystemClassId(), person.Firstname + " " + person.Lastname));
                invoice = ApplyAPEInformationToInvoice(ResponsiblePersonID, invoice);
                invoice.FamilyID = summary.FamilyID;
                invoice.InvoiceDate = today;
                // A non-empty DueDateOverride wins over the contract's default due date.
                invoice.DueDate = !string.IsNullOrEmpty(contract.DueDateOverride) ? contract.DueDateOverride : contract.DefaultDueDate;
                invoice.InvoiceDescription = $"Tuition for {summary.LeadFirstname} {summary.LeadLastname}";
                invoice.LineItems = LeadContract.App.GetInvoiceLineItemsFromSummary(summary, invoice.InvoiceID);
                // SubTotal and Amount are both the rounded sum of the line totals, with no tax or
                // shipping added.
                invoice.SubTotal = invoice.Amount = invoice.LineItems.Sum(x => x.TotalAmount).RoundForMoney();
                invoice.PaymentSchedules = new List<PaymentSchedule.Full>();
                // Only the first selected schedule is used.
                var schedule = summary.SelectedPaymentSchedule == null ? null : summary.SelectedPaymentSchedule.FirstOrDefault();
                if (schedule != null && schedule.Items != null)
                {
                    // Deposit items are skipped. Each remaining item becomes an unsaved schedule
                    // entry with its due date and amount, and with the reminder lead time from the
                    // PaymentReminderDays client setting.
                    foreach (var item in schedule.Items.Where(x => !x.IsPaymentScheduleItemForContractDepositPayment))
                    {
                        var ps = new PaymentSchedule.Full(PaymentSchedule.App.New());
                        ps.InvoiceID = invoice.InvoiceID;
                        ps.PaymentDueDate = item.DueDate;
                        ps.AmountDue = item.Amount;
                        ps.NotifyDaysBefore = ClientSettingBase<int, ClientSettings.PaymentReminderDays>.GetValue();
                        invoice.PaymentSchedules.Add(ps);
                    }
                }

                InsuranceInvoice = null;
                // The insurance invoice is made only when the insurance total is positive and the
                // section exists. It takes a second invoice number. Otherwise InsuranceInvoice
                // stays null.
                if (summary.TuitionInsuranceTotal > 0 && summary.TuitionInsuranceSection != null)
                {
                    InsuranceInvoice = new Full(New(ResponsiblePersonID, person.GetSystemClassId(), person.Firstname + " " + person.Lastname));
                    InsuranceInvoice = ApplyAPEInformationToInvoice(ResponsiblePersonID, InsuranceInvoice);
                    InsuranceInvoice.FamilyID = summary.FamilyID;
                    InsuranceInvoice.InvoiceDate = today;
                    // A non-empty insurance due date from the summary wins over the contract's
                    // default.
                    InsuranceInvoice.DueDate = !string.IsNullOrEmpty(summary.TuitionInsuranceDueDate) ? summary.TuitionInsuranceDueDate : contract.TuitionInsuranceDefaultDueDate;
                    InsuranceInvoice.InvoiceDescription = $"Tuition insurance for {summary.LeadFirstname} {summary.LeadLastname}";
                    InsuranceInvoice.LineItems = new List<InvoiceLineItem>();
                    // Required lines, and optional lines the family opted into, become one-unit
                    // line items at their total.
                    foreach (var lcli in summary.TuitionInsuranceSection.Where(x => !x.Optional || x.OptedIn))
                    {
                        var ili = InvoiceLineItem.App.NewWithInvoiceID(InsuranceInvoice.InvoiceID);
                        ili.Quantity = 1;
                        ili.Rate = lcli.Total;
                        ili.TotalAmount = lcli.Total;
                        ili.AccountingItemID = lcli.AccountingItemID;
                        ili.AccountingClassID = lcli.AccountingClassID;
                        ili.Description = lcli.Title;
                        // Lines whose total is 0 are built but not added.
                        if (ili.TotalAmount != 0) InsuranceInvoice.LineItems.Add(ili);
                    }
                    InsuranceInvoice.SubTotal = InsuranceInvoice.Amount = InsuranceInvoice.LineItems.Sum(x => x.TotalAmount).RoundForMoney();
                    // The insurance invoice starts with an empty schedule.
                    InsuranceInvoice.PaymentSchedules = new List<PaymentSchedule.Full>();
                }
                return invoice;
            }

            /// <summary>
            /// Takes Amount out of the invoice's schedule items due after PaymentDate (in equal shares,
            /// or in proportion to each one's AmountDue when WeightedSchedule) and adds one item due on
            /// PaymentDate for Amount, so the invoice's schedule still adds up to its amount. An invoice
            /// with nothing left to come keeps its schedule.
            /// </summary>
            /// <summary>
            /// Applies AmountToApply of the family's unapplied payments to the invoice (oldest
            /// payment first), spreading it over the invoice's remaining schedule when ScheduleChoice
            /// says so; no more than the invoice still owes or the family has available.
            /// </summary>
            public static ValidationResultCollection ApplyAvailableCredit(Guid InvoiceID, Guid FamilyID, decimal AmountToApply, string ScheduleChoice)
            {
                // Validation runs before any write. Only the first failing check is reported: with
                // 80 still due, a request for 100 gets the invoice message even when family credit
                // is also short.
                ValidationResultCollection results = ValidationResultCollection.Success;
                var invoice = GetPaymentInformation(InvoiceID);
                // The sum of the positive unapplied amounts across the family's payments; a null
                // list counts as no credit.
                var available = (Payment.App.GetListForFamilyWithAppliedInfo(FamilyID) ?? new List<Payment.Full>()).Where(x => x.AmountUnapplied > 0M).Sum(x => x.AmountUnapplied);
                if (AmountToApply <= 0M) results.AddResult("AmountToApply", "Please enter an amount to apply.");
                else if (AmountToApply > invoice.StillDue) results.AddResult("AmountToApply", string.Format("The invoice only has {0:C} outstanding.", invoice.StillDue));
                else if (AmountToApply > available) results.AddResult("AmountToApply", string.Format("The family only has {0:C} of credit available.", available));
                if (!results.WasSuccessful)
                    return results;

                // The optional schedule spread and the application of credits share this scope. A
                // failure in either leaves it without Complete.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // The spread is dated at the client's current time and weighted by each
                    // entry's AmountDue.
                    if (ScheduleChoice == PaymentScheduleApplyChoicePickList.SPREAD_OVER_SCHEDULE)
                        results += SpreadOverSchedule(InvoiceID, AmountToApply, ClientSettings.ClientSettingsHelper.ClientNow(), true);
                    Dictionary<Guid, decimal> applied;
                    if (results.WasSuccessful)
                        results += Payment.App.ApplyUnappliedCredits(FamilyID, InvoiceID, AmountToApply, out applied);
                    if (results.WasSuccessful)
                        scope.Complete();
                    return results;
                }
            }

            /// <summary>
            /// Subtracts Amount from the schedule entries due strictly after PaymentDate and adds
            /// one new entry due on PaymentDate for Amount, so the schedule total does not change.
            /// When Amount is 0 or nothing falls due later, the schedule is left unchanged and
            /// success is returned. The entries are processed in the order GetByInvoiceID returns
            /// them.
            /// </summary>
            public static ValidationResultCollection SpreadOverSchedule(Guid InvoiceID, decimal Amount, DateTime PaymentDate, bool WeightedSchedule)
            {
                ValidationResultCollection retVal = ValidationResultCollection.Success;
                var remaining = PaymentSchedule.App.GetByInvoiceID(InvoiceID).PagedData
                    .Where(s => s.PaymentDueDate.ToDateTime() > PaymentDate).ToList();
                if (Amount == 0 || remaining.Count == 0)
                    return retVal;

                // Weights use the sum of the later entries. When that sum is 0, the share falls
                // back to equal parts, which avoids dividing by zero.
                decimal total = remaining.Sum(s => s.AmountDue);
                decimal left = Amount;
                for (int i = 0; i < remaining.Count; i++)
                {
                    // The last item takes what rounding left over.
                    decimal share = i == remaining.Count - 1 ? left
                        : Math.Round(WeightedSchedule && total != 0 ? Amount * remaining[i].AmountDue / total : Amount / remaining.Count, 2);
                    remaining[i].AmountDue -= share;
                    left -= share;
                    retVal += PaymentSchedule.App.Update(remaining[i]);
                }

                // The new entry is saved through Update, like the changed entries, and its result
                // joins the same collection.
                var paidNow = PaymentSchedule.App.NewWithInvoiceID(InvoiceID);
                paidNow.AmountDue = Amount;
                paidNow.PaymentDueDate = PaymentDate.ToProperString();
                retVal += PaymentSchedule.App.Update(paidNow);
                return retVal;
            }

            /// <summary>
            /// Splits an invoice that has no payments: NewPercentage of each line, of its amounts and
            /// of each payment due goes to a new invoice (for the new owner, as a person, and family
            /// when given, else the invoice's own; on the payment plan given), the rest stays.
            /// </summary>
            public static ValidationResultCollection Split(Guid InvoiceID, decimal NewPercentage, Guid? NewFamilyID, Guid? NewOwnerID, Guid? PaymentPlanID)
            {
                // Nothing is written unless the invoice has no applied payments and the percentage
                // is strictly between 0 and 100.
                var results = ValidationResultCollection.Success;
                var invoice = GetPaymentInformation(InvoiceID);
                if (invoice.TotalPaid != 0M) results.AddResult("", "Invoice Has Payments and cannot be split");
                if (NewPercentage <= 0M || NewPercentage >= 100M) results.AddResult("NewPercentage", "Please choose a percentage between 0 and 100 for the new invoice.");
                if (!results.WasSuccessful)
                    return results;
                decimal share = NewPercentage / 100M;
                // Each split part is rounded to cents, and the kept invoice takes the exact
                // remainder, so the two always add back to the original. At 25%, 333.33 gives
                // 83.33 for the new invoice and 250.00 kept.
                Func<decimal, decimal> part = x => Math.Round(x * share, 2);

                // If NewOwnerID does not find a person, the new invoice keeps the original owner's
                // ID, class and description.
                var owner = NewOwnerID.HasValue ? Person.App.Get(NewOwnerID.Value) : null;
                // New takes a fresh invoice number for the split invoice.
                var split = owner == null ? New(invoice.OwnerID, invoice.OwnerSystemClassID, invoice.OwnerDescription) : New(owner.PersonID, owner.GetSystemClassId(), owner.Firstname + " " + owner.Lastname);
                split.FamilyID = NewFamilyID ?? invoice.FamilyID;
                split.PaymentPlanID = PaymentPlanID;
                split.InvoiceDate = invoice.InvoiceDate;
                split.DueDate = invoice.DueDate;
                split.Terms = invoice.Terms;
                split.InvoiceDescription = invoice.InvoiceDescription;
                split.SubTotal = part(invoice.SubTotal);
                split.TaxAmount1 = part(invoice.TaxAmount1);
                split.TaxAmount2 = part(invoice.TaxAmount2);
                split.ShippingAmount = part(invoice.ShippingAmount);
                split.Amount = part(invoice.Amount);
                // The kept invoice is loaded again as a plain Invoice and reduced by the rounded
                // parts, instead of reusing the Full from GetPaymentInformation.
                Invoice kept = Get(InvoiceID);
                kept.SubTotal -= split.SubTotal;
                kept.TaxAmount1 -= split.TaxAmount1;
                kept.TaxAmount2 -= split.TaxAmount2;
                kept.ShippingAmount -= split.ShippingAmount;
                kept.Amount -= split.Amount;

                // Each line is copied to the new invoice with the same Quantity, and with Rate and
                // TotalAmount scaled by the share. The original line is reduced by the copied
                // amounts.
                var keptItems = InvoiceLineItem.App.GetByInvoiceID(InvoiceID).PagedData.Select(x => (InvoiceLineItem)x).ToList();
                var splitItems = new List<InvoiceLineItem>();
                foreach (var item in keptItems)
                {
                    var copy = InvoiceLineItem.App.NewWithInvoiceID(split.InvoiceID);
                    copy.Description = item.Description;
                    copy.Quantity = item.Quantity;
                    copy.Rate = part(item.Rate);
                    copy.TotalAmount = part(item.TotalAmount);
                    copy.AccountingItemID = item.AccountingItemID;
                    copy.AccountingClassID = item.AccountingClassID;
                    item.Rate -= copy.Rate;
                    item.TotalAmount -= copy.TotalAmount;
                    splitItems.Add(copy);
                }

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // The new invoice and its items are saved first; the kept invoice is saved
                    // only if that succeeded.
                    results += Update(split, splitItems);
                    if (results.WasSuccessful)
                        results += Update(kept, keptItems);
                    // Each schedule entry is split the same way: the copy takes the rounded part
                    // and the original keeps the rest.
                    foreach (var due in PaymentSchedule.App.GetByInvoiceID(InvoiceID).PagedData)
                    {
                        // Stops at the first failure; the scope is then left without Complete, so
                        // nothing is committed.
                        if (!results.WasSuccessful) break;
                        var copy = PaymentSchedule.App.NewWithInvoiceID(split.InvoiceID);
                        copy.PaymentDueDate = due.PaymentDueDate;
                        copy.AmountDue = part(due.AmountDue);
                        due.AmountDue -= copy.AmountDue;
                        results += PaymentSchedule.App.Update(copy);
                        results += PaymentSchedule.App.Update(due);
                    }
                    if (results.WasSuccessful)
                        scope.Complete();
                }
                // Data carries the new invoice's ID, and it is set whether or not the saves
                // succeeded, so callers check WasSuccessful first.
                results.Data = split.InvoiceID;
                return results;
            }

            /// <summary>
            /// A new credit memo for the invoice's owner, family and billing details: its lines and
            /// amounts negated (a credit memo's are negative), the most negative line saved first.
            /// </summary>
            public static Invoice CreateCreditMemoFromInvoice(Guid InvoiceID)
            {
                // A missing invoice raises an exception instead of returning null.
                var invoice = App.Get(InvoiceID);
                if (invoice == null)
                    throw new Exception("The invoice indicated does not exist!");

                // The memo gets a new invoice number, the source's owner and family, today's
                // dates, due-on-receipt terms and a copy of the billing details.
                var memo = New(invoice.OwnerID, invoice.OwnerSystemClassID, invoice.OwnerDescription);
                memo.IsCreditMemo = true;
                memo.FamilyID = invoice.FamilyID;
                memo.InvoiceDate = DateTime.Now.ToProperString();
                memo.DueDate = DateTime.Now.ToProperString();
                memo.Terms = "Due on Receipt";
                memo.InvoiceDescription = "Credit Memo for Invoice " + invoice.InvoiceNumber;
                memo.BillingFirstName = invoice.BillingFirstName;
                memo.BillingLastName = invoice.BillingLastName;
                memo.BillingCompany = invoice.BillingCompany;
                memo.BillingPhoneNumber = invoice.BillingPhoneNumber;
                memo.BillingEmail = invoice.BillingEmail;
                memo.BillingAddress1 = invoice.BillingAddress1;
                memo.BillingAddress2 = invoice.BillingAddress2;
                memo.BillingCity = invoice.BillingCity;
                memo.BillingRegion = invoice.BillingRegion;
                memo.BillingPostalCode = invoice.BillingPostalCode;
                memo.BillingCountry = invoice.BillingCountry;
                // Each amount is negated: an invoice Amount of 120 gives a memo Amount of -120.
                memo.SubTotal = -invoice.SubTotal;
                memo.TaxAmount1 = -invoice.TaxAmount1;
                memo.TaxAmount2 = -invoice.TaxAmount2;
                memo.ShippingAmount = -invoice.ShippingAmount;
                memo.Amount = -invoice.Amount;

                var items = new List<InvoiceLineItem>();
                foreach (var item in InvoiceLineItem.App.GetByInvoiceID(InvoiceID).PagedData)
                {
                    var copy = InvoiceLineItem.App.NewWithInvoiceID(memo.InvoiceID);
                    copy.Description = item.Description;
                    copy.Quantity = item.Quantity;
                    copy.Rate = -item.Rate;
                    // Adjustment is negated along with Rate and TotalAmount, and Order is copied
                    // unchanged.
                    copy.Adjustment = -item.Adjustment;
                    copy.TotalAmount = -item.TotalAmount;
                    copy.Order = item.Order;
                    copy.AccountingItemID = item.AccountingItemID;
                    copy.AccountingClassID = item.AccountingClassID;
                    items.Add(copy);
                }

                // The items are saved ordered by TotalAmount ascending, so the largest credit
                // comes first.
                var results = Update(memo, items.OrderBy(x => x.TotalAmount).ToList());
                // A failed save becomes an exception built by MakeNiceException, so callers get
                // either a saved memo or an exception.
                if (!results.WasSuccessful)
                    throw results.MakeNiceException();
                return memo;
            }

            /// <summary>
            /// The full invoice with its TrueAdjustments: the transaction details (resolved returns
            /// and refunds) whose Adjustment payment is applied to it; null when no invoice has the ID.
            /// </summary>
            public static Full NEWGetFull(Guid InvoiceID)
            {
                // Returns null when no invoice has the ID; otherwise it loads the adjustments in a
                // separate context.
                var invoice = GetFull(InvoiceID);
                if (invoice == null)
                    return null;
                using (var ctx = NewDataContext)
                {
                    // Picks the transaction details whose payment has an application to this
                    // invoice with payment type "Adjustment". The rows are fetched with ToList
                    // first, so wrapping them in TransactionDetail happens in memory.
                    invoice.TrueAdjustments = ctx.tw_TransactionDetails
                        .Where(t => ctx.tw_PaymentAppliedToInvoices.Any(a => a.PaymentID == t.PaymentID && a.InvoiceID == InvoiceID && a.tw_Payment.PaymentType == "Adjustment"))
                        .ToList().Select(t => new TransactionDetail(t)).ToList();
                }
                return invoice;
            }
        }
    }
}
