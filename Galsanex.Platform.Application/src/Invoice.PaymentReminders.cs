/*
 * Builds payment reminders in two stages: one database query works out each invoice's paid total,
 * whether it has a payment schedule, and the scheduled amount due so far, keeping only invoices
 * paid below their amount. In memory, each row becomes a PaymentReminder, and rows with nothing
 * due yet are dropped. The modifier is applied last, to the finished list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Invoice
    {
        public partial class App : GalsanexCrudApplicationLogic<Invoice, tw_Invoice, Full, Guid, App>
        {
            /// <summary>
            /// Reminder rows for invoices (not deleted) that still owe money by DueDate (now when
            /// null): what the payment schedule asks for up to that day (the whole amount when the
            /// invoice has no schedule) less what has been applied. InvoiceIDs, when given, limits
            /// the invoices looked at.
            /// </summary>
            public static PagedResult<PaymentReminder> GetPaymentReminders(DateTime? DueDate, List<Guid> InvoiceIDs, QueryModifier modifier = null)
            {
                // PaymentDueDate is a string compared with CompareTo, so this cutoff must use the
                // same sortable format as the stored dates.
                var due_str = (DueDate ?? DateTime.Now).ToProperString();
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var invoices = ctx.tw_Invoices.Where(x => !x.Deleted);
                    // A null or empty list does not filter, so every invoice that is not deleted
                    // is checked.
                    if (InvoiceIDs != null && InvoiceIDs.Count > 0)
                        invoices = invoices.Where(x => InvoiceIDs.Contains(x.InvoiceID));
                    // The casts to decimal? make an empty Sum give null, which ?? turns into 0.
                    var rows = invoices.Select(x => new
                    {
                        Invoice = x,
                        Paid = x.tw_PaymentAppliedToInvoices.Sum(p => (decimal?)p.Amount) ?? 0,
                        HasSchedule = ctx.tw_PaymentSchedules.Any(ps => ps.InvoiceID == x.InvoiceID),
                        Scheduled = ctx.tw_PaymentSchedules.Where(ps => ps.InvoiceID == x.InvoiceID && ps.PaymentDueDate.CompareTo(due_str) <= 0).Sum(ps => (decimal?)ps.AmountDue) ?? 0
                    }).Where(x => x.Paid < x.Invoice.Amount).ToList();

                    // Example: amount 1000, paid 300, schedule 400 due by the cutoff and 600 later
                    // gives AmountDue 100 and AmountRemaining 700. If 500 had been paid, AmountDue
                    // would be -100 and the row dropped.
                    var reminders = rows.Select(x => new PaymentReminder
                    {
                        InvoiceID = x.Invoice.InvoiceID,
                        InvoiceNumber = x.Invoice.InvoiceNumber,
                        InvoiceAmount = x.Invoice.Amount,
                        OwnerDescription = x.Invoice.OwnerDescription,
                        InvoiceDate = x.Invoice.InvoiceDate.ToDateTimeNullable() ?? DateTime.MinValue,
                        PaidToDate = x.Paid,
                        AmountDue = (x.HasSchedule ? x.Scheduled : x.Invoice.Amount) - x.Paid,
                        BillingEmailAddress = x.Invoice.BillingEmail,
                        DueBy = x.Invoice.DueDate.ToDateTimeNullable() ?? DateTime.MinValue,
                        LastRemindedOn = x.Invoice.LastRemindedDate.ToDateTimeNullable(),
                        AmountRemaining = x.Invoice.Amount - x.Paid,
                        BillingName = (x.Invoice.BillingFirstName + " " + x.Invoice.BillingLastName).Trim(),
                        BillingAddress = string.Join(", ", new[] { x.Invoice.BillingAddress1, x.Invoice.BillingAddress2, x.Invoice.BillingCity, x.Invoice.BillingRegion, x.Invoice.BillingPostalCode, x.Invoice.BillingCountry }.Where(s => !string.IsNullOrEmpty(s)))
                    }).Where(x => x.AmountDue > 0).ToList();

                    // Sorting and paging run over the in-memory list.
                    return reminders.AsQueryable().Apply(ctx, modifier);
                }
            }
        }
    }
}
