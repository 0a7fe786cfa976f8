/*
 * Builds weekly payment-plan reminder rows for each person and due date. The person datasource
 * loads online and offline plan schedules that were not reminded in the last seven days. For each
 * invoice it picks the earliest unpaid schedule due today or later and adds earlier unpaid
 * remainders. It then groups the invoices by person and date, adds card, ACH or offline fees per
 * plan, and renders HTML summaries. The family datasource turns selected families into the person
 * IDs of their active default members and passes them on. The invoice datasource declares metadata
 * and columns and reuses the person row type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using System.Web;
using System.Text;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// The class serves as both the datasource and its row type. Each instance that GetRawData
    /// returns is one reminder for one person on one payment date.
    /// </summary>
    public class PaymentPlanEndUserReminderByPersonQuery : GalsanexDatasourceBase<Person, PaymentPlanEndUserReminderByPersonQuery, PaymentPlanEndUserReminderByPersonQuery>
    {
        /// <summary>
        /// Selected holds person IDs, and a null or empty list applies no person filter. A row is
        /// returned only for a person and date with at least one plan block. Those rows are built
        /// in memory after the two schedule queries are materialized.
        /// </summary>
        public override List<PaymentPlanEndUserReminderByPersonQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // The data context is obtained through a new Payment entity and cast to
            // PlatformDataContext. Both search builders use it.
            using (PlatformDataContext dc = (PlatformDataContext)(new Payment()).GetDataContext())
            {
                // Keeps schedules never reminded, meaning a null or empty LastRemindedDate, or
                // last reminded at least seven days before now. For example, a reminder at 00:00
                // UTC on the 1st becomes eligible again at 00:00 UTC on the 8th.
                var unionPaymentPlans = PaymentSchedule.App.BuildSearchFullForPaymentPlanReminder(dc, modifier)
                .Where(x => x.LastRemindedDate == null || x.LastRemindedDate == "" || (Convert.ToDateTime(x.LastRemindedDate).AddDays(7) <= DateTime.UtcNow));

                //Union with Offline Payment Plans
                var offlinePaymentPlans = PaymentSchedule.App.BuildSearchFullForOfflinePaymentPlanReminder(dc, modifier, DateTime.Now)
                .Where(x => x.LastRemindedDate == null || x.LastRemindedDate == "" || (Convert.ToDateTime(x.LastRemindedDate).AddDays(7) <= DateTime.UtcNow));

                //only if recipients has been selected from report, otherwise generated daily generic
                if (Selected != null && Selected.Count > 0)
                {
                    // The same person filter is applied to both sources, so callers must pass
                    // person IDs rather than family IDs.
                    unionPaymentPlans = unionPaymentPlans.Where(x => Selected.Contains(x.PersonID));
                    offlinePaymentPlans = offlinePaymentPlans.Where(x => Selected.Contains(x.PersonID));
                }


                // ToList runs both queries here, so the grouping, sums and HTML building below all
                // run in memory on the combined list.
                var psList = unionPaymentPlans.ToList();
                var psList2 = offlinePaymentPlans.ToList();
                psList.AddRange(psList2);
                //first, figure out today's PaymentPlan item for each Invoice
                var todayPaymentPlans = psList
                .GroupBy(x => x.InvoiceID, (key, group) =>
                {
                    // first provides the invoice-level fields. It is then given the computed
                    // values below and returned as the invoice's single representative row.
                    PaymentSchedule.Full first = group.First();
                        // todays_ps is the earliest unpaid schedule whose parsed due date is on or
                        // after today's UTC date. next_ps is the second such schedule and is used
                        // only for the "Next Payment Date" line.
                        var todays_ps = group.Where(i => Convert.ToDateTime(i.PaymentDueDate) >= DateTime.UtcNow.Date && !i.Paid).OrderBy(i => i.PaymentDueDate).FirstOrDefault();
                        var next_ps = group.Where(i => Convert.ToDateTime(i.PaymentDueDate) >= DateTime.UtcNow.Date && !i.Paid).OrderBy(i => i.PaymentDueDate).ElementAtOrDefault(1);
                        // todays_ps is already unpaid because of the filter, so in effect an
                        // invoice with nothing due from today on returns null. Those nulls are
                        // dropped at mergedPS.
                        if (todays_ps == null || todays_ps.Paid)
                            return null;
                        decimal payment_amount;
                        // AmountRemaining takes priority over AmountDue, so a partly paid
                        // installment shows only what is left.
                        payment_amount = todays_ps.AmountRemaining ?? todays_ps.AmountDue;
                        //+ any unpaid remaining payment schedules before today and not the today's payment schedule

                        decimal past_unpaid_amount = group.Where(i => Convert.ToDateTime(i.PaymentDueDate) < DateTime.UtcNow && !i.Paid && i.PaymentScheduleID != todays_ps.PaymentScheduleID)
                        .Sum(i => i.AmountRemaining ?? 0m);
                        // Adds what is left on unpaid schedules due before now, other than
                        // todays_ps, and a null AmountRemaining adds 0. For example, 100 due next
                        // plus 40 left on a missed schedule gives 140.
                        payment_amount += past_unpaid_amount;

                        StringBuilder sb = new StringBuilder();
                        // Placeholders are positional: {5} is the invoice total, {2} the current
                        // balance, {3} the amount due now and {4} the balance minus it. For
                        // example, a balance of 500 with 140 due shows 360 after payment. The :C
                        // format uses the current culture's currency.
                        sb.AppendFormat("<ul><li>Invoice: {0}<ul><li>Invoice Description: {1}</li><li>Invoice Total: {5:C}</li><li>Invoice Balance: {2:C}</li><li>Payment Due: <strong>{3:C}</strong></li><li>Balance After Payment: {4:C}</li>",
                            first.InvoiceNumber, first.InvoiceDescription, first.InvoiceBalanceToday, payment_amount, first.InvoiceBalanceToday - payment_amount,
                            first.InvoiceAmount);
                        // The next payment line shows that schedule's full AmountDue, not its
                        // remainder.
                        if (next_ps != null)
                            sb.AppendFormat("<li>Next Payment Date: {0:d}: {1:C}</li>", Convert.ToDateTime(next_ps.PaymentDueDate), next_ps.AmountDue);
                        sb.Append("</ul></li></ul>");
                        // These four fields carry the per-invoice results into the person-level
                        // grouping. The HTML summary is appended into its plan's block there.
                        first.InvoiceEmailSummary = sb.ToString();
                        first.InvoiceDueToday = payment_amount;
                        first.InvoiceThisDueDate = todays_ps.PaymentDueDate;
                        first.InvoiceThisSchedulePaymentScheduleID = todays_ps.PaymentScheduleID;
                        return first;

                });
                //group for those not null
                var mergedPS = todayPaymentPlans.Where(r => r != null).ToList();

                // Groups by person and chosen due date, so a person with installments on two
                // different dates gets two rows.
                var q1 = mergedPS
                .GroupBy(x => new { x.PersonID, x.InvoiceThisDueDate }, (key, group) =>
                {
                    var first = group.First();
                    // total_amount starts as the sum of the invoices' amounts due now. The plan
                    // selector below adds each plan's fee to it as a side effect, and the ToList
                    // after that selector makes the additions happen before the row is built.
                    var total_amount = group.Sum(x => x.InvoiceDueToday);
                    // Within one person and date, each payment plan becomes one HTML block. The
                    // block lists the plan's invoices by invoice date and then invoice number,
                    // followed by the payment method and any fee.
                    var invoices = group.GroupBy(y => y.PaymentPlanID,
                    (key2, group2) =>
                    {
                        // The first invoice row of the plan supplies the saved payment method and
                        // the fee settings.
                        var sched = group2.First();
                        var invoice_sb = new StringBuilder();
                        var invs = group2.OrderBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNumber).Select(x => x.InvoiceEmailSummary).ToList();
                        invs = invs.Where(i => i != null).ToList();
                        // A plan with no non-null summaries yields null, and the Where after this
                        // selector removes it.
                        if (invs == null || invs.Count() == 0)
                            return null;
                        foreach (var i in invs)
                        {
                            invoice_sb.Append(i);
                        }

                        // The fee base is this plan's amount due on this date, not the person's
                        // total across plans.
                        var plan_amount = group2.Sum(x => x.InvoiceDueToday);
                        decimal fee = 0;
                        //Write statement about payment method and any fee
                        invoice_sb.AppendFormat("The payment will be run against your saved payment method {0}",
                            string.Format("{0} {1} Ending {2}", sched.EPPSubType, sched.EPPTypeOfPayment, sched.EPPQuickIdentifier));


                        // The payment type strings are matched exactly. Any type other than these
                        // three leaves the fee at 0 and adds no fee line.
                        if (sched.EPPTypeOfPayment == "Credit Card")
                        {
                            // The fee base is this plan's own amount due on this date.
                            fee = PaymentPlanPolicy.App.CalculateFee(sched.CreditCardFlatFee,
                                sched.CreditCardPercentage, plan_amount);

                            // The fee line is added only for a positive fee. BuildFeeString
                            // receives the same inputs as CalculateFee.
                            if (fee > 0)
                            {
                                invoice_sb.AppendFormat(
                                    "<ul><li>Using a {0} will incur a fee of {1}</li></ul>",
                                    sched.EPPTypeOfPayment,
                                    PaymentPlanPolicy.App.BuildFeeString(sched.CreditCardFlatFee,
                                        sched.CreditCardPercentage, plan_amount));
                            }
                        }
                        else if (sched.EPPTypeOfPayment == "eCheck")
                        {
                            // eCheck plans use the ACH flat fee and percentage.
                            fee = PaymentPlanPolicy.App.CalculateFee(sched.ACHFlatFee, sched.ACHPercentage,
                                                    plan_amount);
                            if (fee > 0)
                            {
                                invoice_sb.AppendFormat(
                                    "<ul><li>Using a {0} will incur a fee of {1}</li></ul>",
                                    sched.EPPTypeOfPayment,
                                    PaymentPlanPolicy.App.BuildFeeString(sched.ACHFlatFee, sched.ACHPercentage,
                                        plan_amount));
                            }
                        }
                        else if (sched.EPPTypeOfPayment == "Check")
                        {
                            // Check plans use the offline flat fee and percentage.
                            fee = PaymentPlanPolicy.App.CalculateFee(sched.OfflineFlatFee, sched.OfflinePercentage,
                                                   plan_amount);
                            if (fee > 0)
                            {
                                invoice_sb.AppendFormat(
                                    "<ul><li>Using a {0} will incur a fee of {1}</li></ul>",
                                    sched.EPPTypeOfPayment,
                                    PaymentPlanPolicy.App.BuildFeeString(sched.OfflineFlatFee, sched.OfflinePercentage,
                                        plan_amount));
                            }
                        }
                        // Adds this plan's fee to the person total captured from the outer lambda.
                        // For example, plans of 100 and 50 with a fee of 3 on the first give 153.
                        total_amount += fee;
                        return invoice_sb.ToString();
                    }
                    ).Where(p => p != null).ToList();

                    // A person and date with no plan blocks produces no row, and the Where after
                    // this grouping removes it.
                    if (invoices == null || invoices.Count() == 0)
                        return null;

                    string sp = "";
                    foreach (var q in invoices)
                    {
                        // Every block, the last included, is followed by a <br/>.
                        sp = sp + q + "<br/>";
                    }

                    // A total of zero or less blanks the email address and adds "(Zero balance
                    // due)" to the first name. Name, saved method, policy notes and InvoiceID come
                    // from the group's first invoice. PaymentScheduleIDs holds the distinct chosen
                    // schedule IDs. FamilyID is the first non-null family, or Guid.Empty when
                    // there is none.
                    return new PaymentPlanEndUserReminderByPersonQuery
                    {
                        PaymentDate = key.InvoiceThisDueDate,
                        PaymentDateFormatted = string.Format("{0:d}", Convert.ToDateTime(key.InvoiceThisDueDate)),
                        TotalPaymentAmount = string.Format("{0:C}", total_amount),
                        TotalPaymentAmountValue = total_amount,
                        PersonEmailAddress = total_amount <= 0 ? "" : group.Where(x => !string.IsNullOrEmpty(x.PersonEmailAddress)).Select(x => x.PersonEmailAddress).FirstOrDefault(),
                        PersonFirstname = total_amount <= 0 ? first.PersonFirstname + " (Zero balance due)" : first.PersonFirstname,
                        PersonLastname = first.PersonLastname,
                        PaymentPlans = sp, 
                        ClientName = ClientSettings.CompanyName.GetValue(),
                        SavedPaymentMethod = string.Format("{0} {1} Ending {2}", first.EPPSubType, first.EPPTypeOfPayment,
                                    first.EPPQuickIdentifier),
                        PaymentPlanPolicyNotes = first.PaymentPlanPolicyNotes,
                        PersonID = key.PersonID,
                        InvoiceID = first.InvoiceID,
                        PaymentScheduleIDs = group.GroupBy(g => g.InvoiceThisSchedulePaymentScheduleID).Select(x => x.Key).ToList(),
                        FamilyID = (group.Where(x => x.FamilyID != null).Select(x => x.FamilyID ?? Guid.Empty).FirstOrDefault())

                    };
                }).Where(r => r != null);

                // ToList forces the grouping, including the fee side effects, to run before the
                // method returns.
                return q1.ToList();
            }
        }

        public override Guid DatasourceID()
        {
            return new Guid("1CDE3F71-1AAE-405A-8F8A-C291A4B5634D");
        }
        public override Type ViewName()
        {
            return typeof(PersonView);
        }
        public override string DatasourceTitle()
        {
            return "Payment Plan End User Reminder";
        }
        public override SortBy SortIfNone()
        {
            SortBy sortBy = new SortBy();
            // When no sort is given, rows are sorted by the property name PaymentDueDate.
            sortBy.PropertyName = "PaymentDueDate";
            return sortBy;
        }
        public override string MetaDataParentPropertyName()
        {
            return null;
        }
        public override bool DontGetMetaDataForMe()
        {
            return true;
        }
        public Guid InvoiceID { get; set; }
        public Guid PersonID { get; set; }

        /// <summary>
        /// Guid.Empty when none of the grouped invoices has a family.
        /// </summary>
        public Guid FamilyID { get; set; }

        /// <summary>
        /// The schedule chosen as due now for each invoice in the row, with duplicates removed.
        /// </summary>
        public List<Guid> PaymentScheduleIDs { get; set; }
        /// <summary>
        /// The due date as it comes from the group key. PaymentDateFormatted is its short-date
        /// text.
        /// </summary>
        public string PaymentDate { get; set; }
        public string PaymentDateFormatted { get; set; }
        public string TotalPaymentAmount { get; set; }

        /// <summary>
        /// The numeric total including fees. TotalPaymentAmount holds the same value as currency
        /// text.
        /// </summary>
        [DoNotExport]
        public decimal TotalPaymentAmountValue { get; set; }
        /// <summary>
        /// Empty when the total is zero or less. Otherwise it is the first non-empty address among
        /// the grouped invoices.
        /// </summary>
        public string PersonEmailAddress { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        /// <summary>
        /// HTML blocks, one per payment plan, each followed by &lt;br/&gt;.
        /// </summary>
        public string PaymentPlans { get; set; }
        public string Invoices { get; set; }
        /// <summary>
        /// Read from ClientSettings.CompanyName while each row is built.
        /// </summary>
        public string ClientName { get; set; }
        /// <summary>
        /// Taken from the first invoice of the row, while each plan block names its own method.
        /// </summary>
        public string SavedPaymentMethod { get; set; }
        public string PaymentPlanPolicyNotes { get; set; }
    }


    /// <summary>
    /// Family-level datasource that returns the person query's row type. Its Selected list holds
    /// family IDs.
    /// </summary>
    public class PaymentPlanEndUserReminderByFamilyQuery : GalsanexDatasourceBase<PaymentSchedule, PaymentPlanEndUserReminderByPersonQuery, PaymentPlanEndUserReminderByFamilyQuery>
    {
        /// <summary>
        /// Without a selection it passes an empty list, so the person query returns every eligible
        /// person.
        /// </summary>
        public override List<PaymentPlanEndUserReminderByPersonQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            using (PlatformDataContext dc = (PlatformDataContext)(new Payment()).GetDataContext())
            {
                // Holds the person IDs of the selected families' active default members.
                var family_id_to_get_list = new List<Guid>();

                //only if recipients has been selected from report, otherwise generated daily generic
                if (Selected != null && Selected.Count > 0)
                {
                    //Only show default 
                    family_id_to_get_list = (from i in dc.tw_Families
                                             join fm in dc.tw_FamilyMembers on i.FamilyID equals fm.FamilyID
                                             where Selected.Contains(i.FamilyID) && fm.Active == true && fm.Default == true
                                             select fm.PersonID).ToList();
                    // If selected families have no active default member, this returns empty right
                    // away. Passing the empty list on would remove the person filter and return
                    // everyone.
                    if (family_id_to_get_list.Count == 0)
                        return new List<PaymentPlanEndUserReminderByPersonQuery>();
                }

                // A new person query instance does the work.
                return new PaymentPlanEndUserReminderByPersonQuery().GetRawData(Parameters, modifier, family_id_to_get_list);
            }
        }


        public override Guid DatasourceID()
        {
            return new Guid("CC4E52B3-E06E-49EC-969E-CB8A26309CC6");
        }
        public override Type ViewName()
        {
            return typeof(PaymentScheduleView);
        }
        public override string DatasourceTitle()
        {
            return "Payment Plan Email Reminder Query";
        }
        public override SortBy SortIfNone()
        {
            SortBy sortBy = new SortBy();
            sortBy.PropertyName = "PaymentDueDate";
            return sortBy;
        }
        public override string MetaDataParentPropertyName()
        {
            return null;
        }
        public override bool DontGetMetaDataForMe()
        {
            return true;
        }
        public Guid InvoiceID { get; set; }
        /// <summary>
        /// These properties mirror the person row's columns, although GetRawData returns
        /// person-query rows.
        /// </summary>
        public Guid FamilyID { get; set; }
        public Guid PersonID { get; set; }

        public List<Guid> PaymentScheduleIDs { get; set; }
        public string PaymentDate { get; set; }
        public string PaymentDateFormatted { get; set; }
        public string TotalPaymentAmount { get; set; }

        [DoNotExport]
        public decimal TotalPaymentAmountValue { get; set; }
        public string PersonEmailAddress { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        public string PaymentPlans { get; set; }
        public string Invoices { get; set; }
        public string ClientName { get; set; }
        public string SavedPaymentMethod { get; set; }
        public string PaymentPlanPolicyNotes { get; set; }
    }

    public partial class PaymentPlanEndUserReminderByInvoiceQuery : GalsanexDatasourceBase<PaymentSchedule, PaymentPlanEndUserReminderByPersonQuery, PaymentPlanEndUserReminderByInvoiceQuery>
    {

        /// <summary>
        /// This datasource has its own ID but the same title as the family datasource.
        /// </summary>
        public override Guid DatasourceID()
        {
            return new Guid("A9ECFA77-90DC-4459-9B57-03EFCB11486F");
        }
        public override Type ViewName()
        {
            return typeof(PaymentScheduleView);
        }
        public override string DatasourceTitle()
        {
            return "Payment Plan Email Reminder Query";
        }
        public override SortBy SortIfNone()
        {
            SortBy sortBy = new SortBy();
            sortBy.PropertyName = "PaymentDueDate";
            return sortBy;
        }
        public override string MetaDataParentPropertyName()
        {
            return null;
        }
        public override bool DontGetMetaDataForMe()
        {
            return true;
        }
        public Guid InvoiceID { get; set; }
        public Guid PersonID { get; set; }
        /// <summary>
        /// Like the person row, it lists the chosen schedule IDs.
        /// </summary>
        public List<Guid> PaymentScheduleIDs { get; set; }
        public string PaymentDate { get; set; }
        public string PaymentDateFormatted { get; set; }
        public string TotalPaymentAmount { get; set; }

        [DoNotExport]
        public decimal TotalPaymentAmountValue { get; set; }
        public string PersonEmailAddress { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        public string PaymentPlans { get; set; }
        public string Invoices { get; set; }
        public string ClientName { get; set; }
        public string SavedPaymentMethod { get; set; }
        public string PaymentPlanPolicyNotes { get; set; }
    }
}
