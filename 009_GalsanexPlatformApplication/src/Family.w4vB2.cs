using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Family
    {
        public partial class App
        {
            /// <summary>
            /// The families with the billing summary of their client invoices (every type but
            /// JalmeVo), narrowed by the status picklists, then paged.
            /// </summary>
            public static PagedResult<Family.Full> SearchFull(string FamilyStatusFilter, string PaymentPlanStatusFilter, bool? ExternalPaymentProfileExists, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                    return Page(search_full(ctx, FamilyStatusFilter, PaymentPlanStatusFilter, ExternalPaymentProfileExists, modifier, false), modifier);
            }

            /// <summary>As SearchFull, over the families' JalmeVo invoices.</summary>
            public static PagedResult<Family.Full> SearchFullJalmeVo(string FamilyStatusFilter, string PaymentPlanStatusFilter, bool? ExternalPaymentProfileExists, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                    return Page(search_full(ctx, FamilyStatusFilter, PaymentPlanStatusFilter, ExternalPaymentProfileExists, modifier, true), modifier);
            }

            /// <summary>The family (GetFull) with the billing summary of its JalmeVo invoices.</summary>
            public static Family.Full GetFullJalmeVo(Guid FamilyID)
            {
                var full = GetFull(FamilyID);
                if (full == null)
                    return null;
                using (PlatformDataContext ctx = NewDataContext)
                    Summarize(ctx, new List<Full> { full }, true, FamilyID);
                return full;
            }

            public static List<Family.Full> search_full(PlatformDataContext dc, string FamilyStatusFilter, string PaymentPlanStatusFilter, bool? ExternalPaymentProfileExists, QueryModifier modifier)
            {
                return search_full(dc, FamilyStatusFilter, PaymentPlanStatusFilter, ExternalPaymentProfileExists, modifier, false);
            }

            /// <summary>
            /// Every family the modifier's filters, searches and sorts give (paging is left to the
            /// caller, as the statuses are worked out once the rows are read), summarized and
            /// narrowed by the status choices.
            /// </summary>
            static List<Family.Full> search_full(PlatformDataContext dc, string FamilyStatusFilter, string PaymentPlanStatusFilter, bool? ExternalPaymentProfileExists, QueryModifier modifier, bool JalmeVo)
            {
                var paging = modifier == null ? null : modifier.Paging;
                List<Full> families;
                try
                {
                    if (modifier != null) modifier.Paging = null;
                    families = search_query(dc, modifier).Apply(dc, modifier).PagedData ?? new List<Full>();
                }
                finally
                {
                    if (modifier != null) modifier.Paging = paging;
                }
                Summarize(dc, families, JalmeVo, null);

                if (!string.IsNullOrEmpty(FamilyStatusFilter))
                    families = families.Where(f => FamilyStatusFilter == FamilyStatusPickList.OPEN ? f.Balance > 0
                        : FamilyStatusFilter == FamilyStatusPickList.OUTSTANDING_OR_PAST_DUE ? (f.HasPastDue || f.HasOutstanding)
                        : StatusOf(f) == FamilyStatusFilter).ToList();

                if (!string.IsNullOrEmpty(PaymentPlanStatusFilter))
                {
                    var plans = dc.tw_PaymentPlans.Where(p => p.Active).Select(p => new { p.FamilyID, HasMethod = p.ExternalPaymentProfileID != null, p.IsPaidOffline }).ToList().ToLookup(p => p.FamilyID);
                    families = families.Where(f =>
                    {
                        var mine = plans[f.FamilyID].ToList();
                        switch (PaymentPlanStatusFilter)
                        {
                            case PaymentPlanStatusPickList.ALL: return mine.Count > 0 && mine.All(p => p.HasMethod);
                            case PaymentPlanStatusPickList.SOME: return mine.Any(p => p.HasMethod) && mine.Any(p => !p.HasMethod);
                            case PaymentPlanStatusPickList.All_OR_SOME: return mine.Any(p => p.HasMethod);
                            case PaymentPlanStatusPickList.NONE: return !mine.Any(p => p.HasMethod);
                            case PaymentPlanStatusPickList.OFFLINE: return mine.Any(p => p.IsPaidOffline);
                            case PaymentPlanStatusPickList.ONLINE: return mine.Any(p => !p.IsPaidOffline);
                            case PaymentPlanStatusPickList.HAS_UNAPPLIED: return GetUnappliedBalance(f.FamilyID) > 0;
                            default: return true;
                        }
                    }).ToList();
                }

                if (ExternalPaymentProfileExists.HasValue)
                {
                    // A head of household with an active saved payment method.
                    var withProfile = new HashSet<Guid>((from m in dc.tw_FamilyMembers
                                                         where m.Active && m.Role == FamilyMemberRolePickList.HEADOFHOUSEHOLD
                                                            && dc.tw_ExternalPaymentProfiles.Any(e => e.Active && e.tw_ExternalCustomerProfile.PersonID == m.PersonID)
                                                         select m.FamilyID).Distinct().ToList());
                    families = families.Where(f => withProfile.Contains(f.FamilyID) == ExternalPaymentProfileExists.Value).ToList();
                }
                return families;
            }

            /// <summary>Past Due, then Outstanding, then Current, then Paid in Full, else No Billing.</summary>
            static string StatusOf(Full f)
            {
                return f.HasPastDue ? FamilyStatusPickList.PAST_DUE : f.HasOutstanding ? FamilyStatusPickList.OUTSTANDING : f.HasCurrent ? FamilyStatusPickList.CURRENT
                    : f.HasPaidInFull ? FamilyStatusPickList.PAID_IN_FULL : FamilyStatusPickList.NO_BILLING;
            }

            static PagedResult<Full> Page(List<Full> all, QueryModifier modifier)
            {
                var page = modifier != null && modifier.HasPaging ? all.Skip(modifier.Paging.Start).Take(modifier.Paging.Limit).ToList() : all;
                return new PagedResult<Full> { PagedData = page, TotalRecords = all.Count };
            }

            /// <summary>
            /// Sets each family's Balance (billed less applied), and from the unpaid part of its
            /// invoices' payment schedules (payments cover the earliest first; an invoice without
            /// schedules is due whole on its DueDate): PastDue (due more than 7 days ago),
            /// CurrentDue (due from 7 days ago until today), the earliest unpaid date and amount
            /// (NextDue, NextAmount) and the status flags.
            /// </summary>
            static void Summarize(PlatformDataContext dc, List<Full> families, bool JalmeVo, Guid? OnlyFamilyID)
            {
                var invoices = (from i in dc.tw_Invoices
                                where i.FamilyID != null && !i.Deleted && (i.TypeCode == InvoiceTypeCodePickList.JALMEVO) == JalmeVo
                                   && (OnlyFamilyID == null || i.FamilyID == OnlyFamilyID)
                                select new { FamilyID = i.FamilyID.Value, i.InvoiceID, i.Amount, i.DueDate, Paid = i.tw_PaymentAppliedToInvoices.Sum(p => (decimal?)p.Amount) ?? 0m }).ToList().ToLookup(i => i.FamilyID);
                var schedules = (from s in dc.tw_PaymentSchedules
                                 join i in dc.tw_Invoices on s.InvoiceID equals i.InvoiceID
                                 where i.FamilyID != null && !i.Deleted && (i.TypeCode == InvoiceTypeCodePickList.JALMEVO) == JalmeVo
                                    && (OnlyFamilyID == null || i.FamilyID == OnlyFamilyID)
                                 select new { s.InvoiceID, s.PaymentDueDate, s.AmountDue }).ToList()
                                 .ToLookup(s => s.InvoiceID, s => Tuple.Create(s.PaymentDueDate.ToDateTimeNullable(), s.AmountDue));
                var today = DateTime.Today;
                var weekAgo = today.AddDays(-7);

                foreach (var f in families)
                {
                    var mine = invoices[f.FamilyID].ToList();
                    decimal past = 0, current = 0, future = 0, nextAmount = 0;
                    DateTime? next = null;
                    foreach (var i in mine.Where(x => x.Amount - x.Paid > 0))
                    {
                        var dues = schedules[i.InvoiceID].OrderBy(d => d.Item1).ToList();
                        if (dues.Count == 0)
                            dues.Add(Tuple.Create(i.DueDate.ToDateTimeNullable(), i.Amount));
                        var covered = i.Paid;
                        foreach (var due in dues)
                        {
                            var paidOff = Math.Min(covered, due.Item2);
                            covered -= paidOff;
                            var open = due.Item2 - paidOff;
                            if (open <= 0)
                                continue;
                            var date = due.Item1 ?? today;
                            if (date < weekAgo) past += open;
                            else if (date <= today) current += open;
                            else future += open;
                            if (next == null || date < next) { next = date; nextAmount = open; }
                            else if (date == next) nextAmount += open;
                        }
                    }
                    f.Balance = mine.Sum(x => x.Amount) - mine.Sum(x => x.Paid);
                    f.PastDue = past;
                    f.CurrentDue = current;
                    f.NextDue = next.HasValue ? next.Value.ToProperString() : null;
                    f.NextAmount = next.HasValue ? nextAmount : (decimal?)null;
                    f.HasPastDue = past > 0;
                    f.HasOutstanding = current > 0;
                    f.HasCurrent = future > 0;
                    f.HasPaidInFull = mine.Count > 0 && f.Balance <= 0;
                }
            }
        }

        public partial class Full
        {
            // The grid's summary strip, written on the first row (FamilyView).
            public string BigStatus { get; set; }
            public decimal BigBalance { get; set; }
            public decimal BigCurrentDue { get; set; }
            public decimal BigPastDue { get; set; }
            public string BigNextDue { get; set; }
            public decimal BigNextAmount { get; set; }
        }
    }
}
