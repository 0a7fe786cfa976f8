/*
 * Builds the list of payment plans to charge on a run date. GetRawData first loads the active
 * plans with their active payment profile, customer profile and family in one query, then narrows
 * them in memory by the parameters. A second query loads every non-credit-memo invoice of the
 * remaining plans, with its applied payments and its schedule. Each plan becomes one row whose
 * amount is the sum of what its invoices owe by the run date, and plans that owe nothing are
 * dropped. Each row also carries the per-invoice amounts that policy fee grouping reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// One payment plan charged to its saved payment method on a run date: the unpaid amounts of
    /// its invoices scheduled on or before that date, and the payment profile that pays them.
    /// GetRawData lists them.
    /// </summary>
    public class PaymentPlanBaseQuery
    {
        public bool Selected { get; set; }
        public Guid PaymentPlanID { get; set; }
        public string Title { get; set; }
        public string PaymentPlanType { get; set; }
        public bool IsPaidOffline { get; set; }
        public Guid FamilyID { get; set; }
        public string FamilyTitle { get; set; }
        public Guid ExternalPaymentProfileID { get; set; }
        public string ExternalPaymentProfileTitle { get; set; }
        public string CustomerProfileID { get; set; }
        public string JalmeVoCustomerProfileID { get; set; }
        public string PaymentProfileID { get; set; }
        public string JalmeVoPaymentProfileID { get; set; }
        public bool IsJalmeVo { get; set; }
        public Guid PersonID { get; set; }
        public string PersonFirstname { get; set; }
        public string PersonLastname { get; set; }
        /// <summary>
        /// Set from the first key the InvoicesAndAmounts dictionary enumerates, so a row that
        /// covers several invoices names only one of them here.
        /// </summary>
        public Guid InvoiceID { get; set; }
        public string InvoiceNumber { get; set; }
        public string InvoiceSummary { get; set; }
        /// <summary>
        /// The sum of the values in InvoicesAndAmounts. It is set only on rows that are returned.
        /// </summary>
        public decimal AmountToRun { get; set; }
        /// <summary>
        /// Keyed by InvoiceID. Each value is that invoice's positive amount due by the run date.
        /// </summary>
        public Dictionary<Guid, decimal> InvoicesAndAmounts { get; set; }
        public List<PaymentPlanPolicy.ProcessingFeeGrouping> PaymentPlanPolicyProcessingGrouping { get; set; }

        /// <summary>
        /// The active plans with a saved payment method that have an amount due by "RunDate",
        /// narrowed by "FamilyFilter" (part of the family title) and "PaymentPlanTypeFilter". When
        /// SelectedExternalPaymentProfileIDs is given (a run), only those profiles' plans are
        /// returned, and plans paid offline are left out.
        /// </summary>
        public List<PaymentPlanBaseQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> SelectedExternalPaymentProfileIDs = null)
        {
            // Only the date part is kept, so a schedule due at any time on the run date counts as
            // due.
            var runDate = Parameters.GetValueOr<DateTime>("RunDate", DateTime.Today).Date;
            var familyFilter = Parameters.GetValueOr<string>("FamilyFilter", null);
            var typeFilter = Parameters.GetValueOr<string>("PaymentPlanTypeFilter", null);

            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // The inner joins drop any plan whose payment profile, customer profile or family
                // row is missing. A family name override that is null or empty falls back to the
                // calculated name.
                var plans = (from pp in ctx.tw_PaymentPlans
                             join epp in ctx.tw_ExternalPaymentProfiles on pp.ExternalPaymentProfileID equals epp.ExternalPaymentProfileID
                             join ecp in ctx.tw_ExternalCustomerProfiles on epp.ExternalCustomerProfileID equals ecp.ExternalCustomerProfileID
                             join f in ctx.tw_Families on pp.FamilyID equals f.FamilyID
                             where pp.Active && !pp.Hidden && epp.Active
                             select new { pp, epp, ecp, FamilyTitle = f.FamilyNameOverride != null && f.FamilyNameOverride != "" ? f.FamilyNameOverride : f.FamilyNameCalculated }).ToList();

                // These filters run in memory on the loaded list. The family match is a
                // case-insensitive substring test, and a null title counts as empty.
                if (!string.IsNullOrEmpty(familyFilter))
                    plans = plans.Where(x => (x.FamilyTitle ?? "").IndexOf(familyFilter, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                if (!string.IsNullOrEmpty(typeFilter))
                    plans = plans.Where(x => x.pp.PaymentPlanType == typeFilter).ToList();
                // Without a profile list, plans paid offline stay in. With a list, only plans on
                // listed profiles pass, so an empty list returns no plans.
                if (SelectedExternalPaymentProfileIDs != null)
                    plans = plans.Where(x => SelectedExternalPaymentProfileIDs.Contains(x.epp.ExternalPaymentProfileID) && !x.pp.IsPaidOffline).ToList();

                var planIDs = plans.Select(x => x.pp.PaymentPlanID).ToList();
                // One query fetches the invoices for all plans. Paid is summed as a nullable
                // value, so an invoice with no applied payments gets 0 rather than a null sum.
                var invoices = ctx.tw_Invoices.Where(i => i.PaymentPlanID != null && planIDs.Contains(i.PaymentPlanID.Value) && !i.IsCreditMemo)
                    .Select(i => new
                    {
                        i.InvoiceID,
                        i.InvoiceNumber,
                        PaymentPlanID = i.PaymentPlanID.Value,
                        i.Amount,
                        Paid = ctx.tw_PaymentAppliedToInvoices.Where(a => a.InvoiceID == i.InvoiceID).Sum(a => (decimal?)a.Amount) ?? 0,
                        Schedule = ctx.tw_PaymentSchedules.Where(s => s.InvoiceID == i.InvoiceID).Select(s => new { s.PaymentDueDate, s.AmountDue }).ToList()
                    }).ToList();

                var ret = new List<PaymentPlanBaseQuery>();
                foreach (var plan in plans)
                {
                    var row = new PaymentPlanBaseQuery
                    {
                        PaymentPlanID = plan.pp.PaymentPlanID,
                        Title = plan.pp.Title,
                        PaymentPlanType = plan.pp.PaymentPlanType,
                        IsPaidOffline = plan.pp.IsPaidOffline,
                        FamilyID = plan.pp.FamilyID,
                        FamilyTitle = plan.FamilyTitle,
                        ExternalPaymentProfileID = plan.epp.ExternalPaymentProfileID,
                        ExternalPaymentProfileTitle = string.IsNullOrEmpty(plan.epp.Nickname) ? string.Format("{0} ({1})", plan.epp.QuickIdentifier, plan.epp.SubType) : plan.epp.Nickname,
                        CustomerProfileID = plan.ecp.CustomerProfileID,
                        JalmeVoCustomerProfileID = plan.ecp.JalmeVoCustomerProfileID,
                        PaymentProfileID = plan.epp.PaymentProfileID,
                        JalmeVoPaymentProfileID = plan.epp.JalmeVoPaymentProfileID,
                        IsJalmeVo = !string.IsNullOrEmpty(plan.epp.JalmeVoPaymentProfileID),
                        PersonID = plan.ecp.PersonID,
                        InvoicesAndAmounts = new Dictionary<Guid, decimal>(),
                        PaymentPlanPolicyProcessingGrouping = new List<PaymentPlanPolicy.ProcessingFeeGrouping>()
                    };
                    // This runs one extra query per plan. A missing person leaves both name fields
                    // null.
                    var person = ctx.tw_Persons.Where(p => p.PersonID == row.PersonID).Select(p => new { p.Firstname, p.Lastname }).FirstOrDefault();
                    if (person != null)
                    {
                        row.PersonFirstname = person.Firstname;
                        row.PersonLastname = person.Lastname;
                    }

                    var numbersAndAmounts = new Dictionary<string, decimal>();
                    var summary = new List<string>();
                    foreach (var inv in invoices.Where(i => i.PaymentPlanID == row.PaymentPlanID))
                    {
                        // What is scheduled by the run date and not yet covered by payments, never
                        // more than the invoice's balance.
                        var scheduled = inv.Schedule.Where(s => (s.PaymentDueDate.ToDateTimeNullable() ?? DateTime.MaxValue).Date <= runDate).Sum(s => s.AmountDue);
                        // For example, an invoice of 300 with 200 scheduled by the run date and 50
                        // paid gives min(150, 250) = 150. With 250 paid it gives min(-50, 50) =
                        // -50, and the invoice is skipped. A schedule whose ToDateTimeNullable
                        // result is null is compared as DateTime.MaxValue, so it never counts.
                        var due = Math.Min(scheduled - inv.Paid, inv.Amount - inv.Paid);
                        if (due <= 0) continue;
                        row.InvoicesAndAmounts.Add(inv.InvoiceID, due);
                        // Keyed by invoice number, or by the InvoiceID text when the number is
                        // null. The indexer means a repeated number keeps only the last amount, so
                        // this can hold fewer entries than InvoicesAndAmounts.
                        numbersAndAmounts[inv.InvoiceNumber ?? inv.InvoiceID.ToString()] = due;
                        // A null InvoiceNumber formats as empty here, unlike the fallback used for
                        // the key above.
                        summary.Add(string.Format("{0}: {1:C}", inv.InvoiceNumber, due));
                    }
                    // A plan with nothing due on any invoice is left out of the result entirely.
                    if (row.InvoicesAndAmounts.Count == 0) continue;

                    row.AmountToRun = row.InvoicesAndAmounts.Sum(x => x.Value);
                    row.InvoiceID = row.InvoicesAndAmounts.First().Key;
                    row.InvoiceNumber = string.Join(", ", numbersAndAmounts.Keys);
                    row.InvoiceSummary = string.Join(", ", summary);
                    // Only plans with a policy get a grouping. The grouping holds the same
                    // dictionary instance as numbersAndAmounts, not a copy.
                    if (plan.pp.PaymentPlanPolicyID.HasValue)
                        row.PaymentPlanPolicyProcessingGrouping.Add(new PaymentPlanPolicy.ProcessingFeeGrouping
                        {
                            PaymentPlanPolicyID = plan.pp.PaymentPlanPolicyID.Value,
                            PaymentPlanID = row.PaymentPlanID,
                            InvoiceNumbersAndAmountsForPercentage = numbersAndAmounts
                        });
                    ret.Add(row);
                }
                // Sorting happens after all rows are built. OrderBy is stable, so plans of the
                // same family keep their load order.
                return ret.OrderBy(x => x.FamilyTitle).ToList();
            }
        }
    }
}
