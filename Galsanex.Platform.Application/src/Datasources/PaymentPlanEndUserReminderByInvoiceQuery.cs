/*
 * Reuses the person reminder row type to build one reminder per invoice. The list overload
 * forwards to the override with null Parameters and modifier. The override collects online and
 * offline payment schedule rows, keeps only the selected invoices when a selection is given, and
 * loads both into memory. It then groups the rows by invoice to work out the amount due and an
 * HTML summary. Invoices with no unpaid instalment due today or later produce no row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// Invoice-level reminder rows: one per invoice of an online or offline payment plan that has
    /// an unpaid instalment due today or later, built like the person query's per-invoice step.
    /// </summary>
    public partial class PaymentPlanEndUserReminderByInvoiceQuery
    {
        /// <summary>
        /// The reminder rows of these invoices (all invoices when the list is null or empty).
        /// </summary>
        public List<PaymentPlanEndUserReminderByPersonQuery> GetRawData(List<Guid> invoiceIDs)
        {
            // The override never reads Parameters, so only the null modifier reaches the two
            // schedule searches.
            return GetRawData(null, null, invoiceIDs);
        }

        public override List<PaymentPlanEndUserReminderByPersonQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // Both searches share this context. It is disposed when the using block ends, so the
            // ToList calls below must run inside it.
            using (PlatformDataContext dc = (PlatformDataContext)(new Payment()).GetDataContext())
            {
                // Instalments never reminded, or last reminded at least 7 days ago, as in the
                // person query.
                var online = PaymentSchedule.App.BuildSearchFullForPaymentPlanReminder(dc, modifier)
                    .Where(x => x.LastRemindedDate == null || x.LastRemindedDate == "" || (Convert.ToDateTime(x.LastRemindedDate).AddDays(7) <= DateTime.UtcNow));
                var offline = PaymentSchedule.App.BuildSearchFullForOfflinePaymentPlanReminder(dc, modifier, DateTime.Now)
                    .Where(x => x.LastRemindedDate == null || x.LastRemindedDate == "" || (Convert.ToDateTime(x.LastRemindedDate).AddDays(7) <= DateTime.UtcNow));
                // A null or empty selection leaves every invoice in both queries.
                if (Selected != null && Selected.Count > 0)
                {
                    online = online.Where(x => Selected.Contains(x.InvoiceID));
                    offline = offline.Where(x => Selected.Contains(x.InvoiceID));
                }
                // Both queries run here. Online rows come first, then offline rows, and all
                // grouping after this point is done in memory.
                var psList = online.ToList();
                psList.AddRange(offline.ToList());

                // A group that returns null is removed by the Where at the end, so the result
                // holds only invoices that need a reminder.
                return psList.GroupBy(x => x.InvoiceID, (key, group) =>
                {
                    // Invoice, person and saved payment method fields are all read from this first
                    // row of the group.
                    PaymentSchedule.Full first = group.First();
                    // The earliest unpaid instalment due today or later, plus any unpaid ones
                    // already past due.
                    var todays_ps = group.Where(i => Convert.ToDateTime(i.PaymentDueDate) >= DateTime.UtcNow.Date && !i.Paid).OrderBy(i => i.PaymentDueDate).FirstOrDefault();
                    if (todays_ps == null)
                        return null;
                    decimal payment_amount = todays_ps.AmountRemaining ?? todays_ps.AmountDue;
                    // Excluding todays_ps avoids counting it twice. An instalment due at midnight
                    // today is both at or after today's date and before the current UTC time.
                    // Example: 100 due next, plus past-due remainders of 25 and null, gives 125.
                    payment_amount += group.Where(i => Convert.ToDateTime(i.PaymentDueDate) < DateTime.UtcNow && !i.Paid && i.PaymentScheduleID != todays_ps.PaymentScheduleID)
                        .Sum(i => i.AmountRemaining ?? 0m);

                    StringBuilder sb = new StringBuilder();
                    // {4} is the balance minus the payment. For example, a balance of 500 and a
                    // payment of 125 print 375. The C format follows the current culture.
                    sb.AppendFormat("<ul><li>Invoice: {0}<ul><li>Invoice Description: {1}</li><li>Invoice Total: {5:C}</li><li>Invoice Balance: {2:C}</li><li>Payment Due: <strong>{3:C}</strong></li><li>Balance After Payment: {4:C}</li></ul></li></ul>",
                        first.InvoiceNumber, first.InvoiceDescription, first.InvoiceBalanceToday, payment_amount, first.InvoiceBalanceToday - payment_amount,
                        first.InvoiceAmount);

                    // The email is left empty when nothing is owed, which leaves such a row
                    // without a recipient. Only todays_ps is recorded in PaymentScheduleIDs, even
                    // though past-due amounts are added to the total.
                    return new PaymentPlanEndUserReminderByPersonQuery
                    {
                        PaymentDate = todays_ps.PaymentDueDate,
                        PaymentDateFormatted = string.Format("{0:d}", Convert.ToDateTime(todays_ps.PaymentDueDate)),
                        TotalPaymentAmount = string.Format("{0:C}", payment_amount),
                        TotalPaymentAmountValue = payment_amount,
                        PersonEmailAddress = payment_amount <= 0 ? "" : group.Where(x => !string.IsNullOrEmpty(x.PersonEmailAddress)).Select(x => x.PersonEmailAddress).FirstOrDefault(),
                        PersonFirstname = first.PersonFirstname,
                        PersonLastname = first.PersonLastname,
                        Invoices = sb.ToString(),
                        ClientName = ClientSettings.CompanyName.GetValue(),
                        SavedPaymentMethod = string.Format("{0} {1} Ending {2}", first.EPPSubType, first.EPPTypeOfPayment, first.EPPQuickIdentifier),
                        PaymentPlanPolicyNotes = first.PaymentPlanPolicyNotes,
                        PersonID = first.PersonID,
                        InvoiceID = key,
                        PaymentScheduleIDs = new List<Guid> { todays_ps.PaymentScheduleID },
                        FamilyID = first.FamilyID ?? Guid.Empty
                    };
                }).Where(r => r != null).ToList();
            }
        }
    }
}
