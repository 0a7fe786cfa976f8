/*
 * Builds donation payment lists from pledge schedules, invoices and payments applied to invoices,
 * returning rows either as DonationPayment or as DonationPledgesDueQuery. Each method opens its
 * own PlatformDataContext, loads donations, invoices, schedules and applied payments into memory
 * and does most of its joining and filtering there with LINQ to Objects. The pledge queries work
 * out schedule statuses by handing each invoice's total applied payments to
 * PaymentSchedule.App.ApplyStatusTo and writing the results back into the loaded schedule list,
 * which later rows of the same invoice read. GetPledgePaymentsDueByCampaign calls
 * GetPledgePaymentsDue twice and splits the rows by status, while Search reads applied payments
 * directly. The paged methods pass their in-memory results to Apply with a QueryModifier while the
 * context is still open.
 */
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib.Application;
using System.Data.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// One row of a donation payment list: Search fills the payment, invoice, fund, campaign and
    /// appeal fields from an applied payment, while GetPledgePaymentsDueByCampaign fills only the
    /// donation, donor, due date, amount due and campaign fields from a pledge schedule and leaves
    /// the rest at their defaults.
    /// </summary>
    public class DonationPayment
    {
        public Guid DonationID { get; set; }
        public string DonationType { get; set; }
        /// <summary>
        /// Text, not a DateTime: Search puts the payment's date here,
        /// GetPledgePaymentsDueByCampaign the schedule's due date.
        /// </summary>
        public string PaymentDate { get; set; }
        public string InvoiceNumber { get; set; }
        public string DonorTitle { get; set; }
        public string PaymentType { get; set; }
        /// <summary>
        /// In Search the part of the payment applied to this donation's invoice, which can be less
        /// than the whole payment; in GetPledgePaymentsDueByCampaign the schedule's amount due.
        /// </summary>
        public decimal? Amount { get; set; }
        public string DonorProfileTitle { get; set; }
        public Guid? FundID { get; set; }
        public string FundTitle { get; set; }
        public Guid? DonationCampaignID { get; set; }
        public string DonationCampaignTitle { get; set; }
        public Guid? DonationAppealID { get; set; }
        public string DonationAppealTitle { get; set; }
        public DateTime DonatedOn { get; set; }
        public decimal DonationAmount { get; set; }
        /// <summary>
        /// Set only by Search; rows from GetPledgePaymentsDueByCampaign keep Guid.Empty here.
        /// </summary>
        public Guid PaymentAppliedToInvoiceID { get; set; }
        public List<string> Invoices { get; set; }
        /// <summary>
        /// Search sets this to the row's single invoice number, the same value as InvoiceNumber.
        /// </summary>
        public string InvoicesAppliedTo { get; set; }
        /// <summary>
        /// Returns pledge schedule rows from two calls to GetPledgePaymentsDue over the same date
        /// range: campaigns in PaidDonationCampaignIDs contribute only rows whose status is exactly
        /// "Paid", campaigns in UnpaidDonationCampaignIDs only rows with any other status. A null
        /// or empty list skips its call, so its IncludeEmpty flag then has no effect, and both
        /// lists empty give an empty result. Rows come back as a plain list, Paid rows first.
        /// </summary>
        public static List<DonationPayment> GetPledgePaymentsDueByCampaign(List<Guid> PaidDonationCampaignIDs, List<Guid> UnpaidDonationCampaignIDs, DateTime BeginDate, DateTime EndDate, bool PaidIncludeEmpty, bool UnPaidIncludeEmpty, QueryModifier modifier = null)
        {
            using (PlatformDataContext ctx = new PlatformDataContext(Data.Connection.GetConnectionString()))
            {
                List<DonationPayment> retVal = new List<DonationPayment>();
                if (PaidDonationCampaignIDs != null && PaidDonationCampaignIDs.Count > 0)
                {
                    // No selection, status or single-campaign filter is passed: the campaign list
                    // and the empty-campaign flag alone decide which pledges come back, and the
                    // status split happens in the loop.
                    var result = GetPledgePaymentsDue(null,
                        BeginDate: BeginDate,
                        EndDate: EndDate,
                        DonationCampaignID: null,
                        FundID: null,
                        DonationAppealID: null,
                        Status: null,
                        modifier: null,
                        DonationCampaignIDs: PaidDonationCampaignIDs,
                        IncludeEmptyDonationCampaign: PaidIncludeEmpty);
                    foreach (var donationPledge in result)
                    {
                        // Exact, case-sensitive match on the computed status; a campaign in both
                        // lists yields its Paid rows here and its other rows in the second pass.
                        if (donationPledge.Status == "Paid")
                            retVal.Add(new DonationPayment()
                            {
                                DonationID = donationPledge.DonationID,
                                PaymentDate = donationPledge.PaymentDueDate,
                                Amount = donationPledge.PaymentScheduleAmountDue,
                                DonorProfileTitle = donationPledge.DonorProfile,
                                DonorTitle = donationPledge.ParentTitle,
                                DonationAmount = donationPledge.DonationAmount,
                                DonatedOn = donationPledge.DonatedOn.ToDateTime(),
                                DonationCampaignID = donationPledge.DonationCampaignID
                            });
                    }
                }
                
                if (UnpaidDonationCampaignIDs != null && UnpaidDonationCampaignIDs.Count > 0)
                {
                    var result = GetPledgePaymentsDue(null,
                        BeginDate: BeginDate,
                        EndDate: EndDate,
                        DonationCampaignID: null,
                        FundID: null,
                        DonationAppealID: null,
                        Status: null,
                        modifier: null,
                        DonationCampaignIDs: UnpaidDonationCampaignIDs,
                        IncludeEmptyDonationCampaign: UnPaidIncludeEmpty);
                    foreach (var donationPledge in result)
                    {
                        // Everything not exactly "Paid", whether overdue, current or otherwise,
                        // counts as unpaid here.
                        if (donationPledge.Status != "Paid")
                            retVal.Add(new DonationPayment()
                            {
                                DonationID = donationPledge.DonationID,
                                PaymentDate = donationPledge.PaymentDueDate,
                                Amount = donationPledge.PaymentScheduleAmountDue,
                                DonorProfileTitle = donationPledge.DonorProfile,
                                DonorTitle = donationPledge.ParentTitle,
                                DonationAmount = donationPledge.DonationAmount,
                                DonatedOn = donationPledge.DonatedOn.ToDateTime(),
                                DonationCampaignID = donationPledge.DonationCampaignID
                            });
                    }
                }
                
                return retVal;
            }
        }
        /// <summary>
        /// Lists open-pledge invoices that need a manual payment reminder: invoices with
        /// AutoPayments false and no active payment subscription, one row per invoice, naming the
        /// first schedule in ApplyStatusTo's order that falls due by now plus the reminder window
        /// and is not yet paid. Invoices with no such schedule get status "Paid" and are dropped.
        /// SelectedIDs, when non-empty, keeps only invoices with a selected schedule.
        /// </summary>
        public static PagedResult<DonationPledgesDueQuery> GetManualPledgePaymentsDue(List<Guid> SelectedIDs, QueryModifier modifier = null)
        {
            using (PlatformDataContext ctx = new PlatformDataContext(Data.Connection.GetConnectionString()))
            {
                // The cut-off is today plus the PaymentReminderDays client setting, as text; a
                // setting of 7 reaches schedules due up to a week ahead as well as all past ones.
                string end = DateTime.Now.AddDays(ClientSettingBase<int, ClientSettings.PaymentReminderDays>.GetValue()).ToProperString();

                List<tw_Invoice> invoices = ctx.tw_Invoices.Where(x => x.AutoPayments == false).ToList();
                List<tw_PaymentAppliedToInvoice> payment_applies_to_invoices = ctx.tw_PaymentAppliedToInvoices.ToList();

                List<PaymentSchedule.Full> ps = ctx.tw_PaymentSchedules.Select(x => new PaymentSchedule.Full(x)).ToList();

                // Invoice IDs with a running payment subscription: not complete, CanceledDate null
                // or empty, and parent class Invoice; pledges on these invoices are left out of
                // the query below.
                List<Guid> donation_subscriptions = ctx.tw_PaymentSubscriptions.Where(x => x.Complete == false && (x.CanceledDate == null || x.CanceledDate.Equals("")) && x.ParentSystemClassID == (new Invoice()).GetSystemClassId()).Select(x => x.ParentID).ToList();

                // One candidate row per schedule of each open-pledge invoice. remaining is the
                // invoice amount minus all payments applied to that invoice, or the full amount
                // when none are: an invoice of 300 with applied payments of 100 and 50 gives 150.
                // The due-date test compares text, so it follows date order only when both strings
                // share a sortable layout.
                var query = from a in
                                (from d in Donation.App.search_query(ctx, null).ToList()
                                 join i in invoices
                                 on d.InvoiceID equals i.InvoiceID
                                 select new { d, i })
                            join schedule in ps
                            on a.i.InvoiceID equals schedule.InvoiceID
                            let remaining = a.i.Amount - (invoices.Join(payment_applies_to_invoices, i2 => i2.InvoiceID, pai => pai.InvoiceID, (i2, pai) => new { i2, pai }).Where(x => a.d.InvoiceID == x.i2.InvoiceID).Select(x => (decimal?)x.pai.Amount).Sum() ?? 0)
                            where (end == null || string.Compare(schedule.PaymentDueDate, end) <= 0) &&
                            a.d.DonationType == "Open Pledge" && !donation_subscriptions.Contains(a.i.InvoiceID)
                            select new DonationPledgesDueQuery
                            {
                                // InvoiceAmountDue is always 0 and InvoicePaidToDate always true
                                // in these rows; only AmountRemaining carries the balance.
                                DonationID = a.d.DonationID,
                                PaymentScheduleID = schedule.PaymentScheduleID,
                                PaymentDueDate = schedule.PaymentDueDate,
                                PaymentScheduleAmountDue = schedule.AmountDue,
                                DonorProfile = a.d.DonorProfileTitle,
                                ActualGivingName = a.d.GivingName,
                                Status = null,
                                //can't set until after you load all the pledges
                                Fund = a.d.FundTitle,
                                Appeal = a.d.DonationAppealTitle,
                                Campaign = a.d.DonationCampaignTitle,
                                InvoiceID = a.i.InvoiceID,
                                InvoiceNumber = a.i.InvoiceNumber,
                                InvoiceAmount = a.i.Amount,
                                InvoiceAmountDue = 0,
                                InvoiceBillingAddress = a.i.BillingAddress1 + " " + a.i.BillingAddress2 + ", " + a.i.BillingCity + ", " + a.i.BillingRegion + " " + a.i.BillingPostalCode + " " + a.i.BillingCountry,
                                InvoiceBillingEmail = a.i.BillingEmail,
                                InvoiceBillingName = a.i.BillingFirstName + " " + a.i.BillingLastName,
                                InvoiceDate = a.i.InvoiceDate,
                                InvoicePaidToDate = true,
                                AmountRemaining = remaining,
                                OwnerDescription = a.i.OwnerDescription,
                                Notes = a.d.Note,
                                DonationAmount = a.d.Amount,
                                ParentTitle = a.d.ParentTitle,
                                DonatedOn = a.d.DonatedOn,
                                DonationCampaignID = a.d.DonationCampaignID
                            };
                
                // Filters on schedule IDs before invoices are collapsed to one row, so an invoice
                // stays if any selected schedule of it qualifies, but the schedule the row finally
                // shows is chosen again below and may be a different one.
                if (SelectedIDs != null && SelectedIDs.Count > 0)
                    query = query.Where(x => SelectedIDs.Contains(x.PaymentScheduleID));

                // Ordering by due-date text before DistinctBy keeps, for each invoice, the row of
                // its earliest schedule as the starting point.
                var rawList = query.OrderBy(x => x.PaymentDueDate).DistinctBy(x => x.InvoiceID).ToList();
                foreach (var obj in rawList)
                {
                    List<PaymentSchedule.Full> obj_ps = ps.Where(x => x.InvoiceID == obj.InvoiceID).ToList();

                    // Equals the sum of payments applied to the invoice; with 300 invoiced and 150
                    // remaining this is 150, which ApplyStatusTo spreads over the invoice's
                    // schedules.
                    decimal total_payments = obj.InvoiceAmount - obj.AmountRemaining;

                    // The invoice's schedules come back with a status each, and the loop below
                    // walks them in the returned order.
                    obj_ps = PaymentSchedule.App.ApplyStatusTo(total_payments, obj_ps);
                    
                    bool found_past_due = false;
                    bool found_current_due = false;
                    foreach (var p in obj_ps)
                    {
                        // The computed status is copied onto the matching entry of the shared ps
                        // list, and that entry's fields are what the row takes.
                        PaymentSchedule.Full ps_to_check = ps.Where(x => x.PaymentScheduleID == p.PaymentScheduleID).FirstOrDefault();
                        ps_to_check.Status = p.Status;
                        // The first schedule that is neither paid, paid in full nor current and
                        // falls due by the cut-off becomes the row's schedule; such schedules due
                        // later are passed over without stopping the loop.
                        if (ps_to_check.Status.ToLower() != "paid" && ps_to_check.Status.ToLower() != "paid in full" && ps_to_check.Status.ToLower() != "current")
                        {
                            //if payment date is in past or nearly past, you need to notify on this.
                            if (end == null || string.Compare(ps_to_check.PaymentDueDate, end) <= 0)
                            {
                                obj.Status = ps_to_check.Status;
                                obj.PaymentScheduleID = ps_to_check.PaymentScheduleID;
                                obj.PaymentDueDate = ps_to_check.PaymentDueDate;
                                obj.PaymentScheduleAmountDue = ps_to_check.AmountDue;
                                found_past_due = true;
                                break;
                            }
                        }
                        else if (ps_to_check.Status.ToLower() == "current")
                        {
                            // A current schedule due by the cut-off also ends the search, so
                            // whichever of an overdue or a current schedule comes first in the
                            // list wins.
                            if (end == null || string.Compare(ps_to_check.PaymentDueDate, end) <= 0)
                            {
                                obj.Status = ps_to_check.Status;
                                obj.PaymentScheduleID = ps_to_check.PaymentScheduleID;
                                obj.PaymentDueDate = ps_to_check.PaymentDueDate;
                                obj.PaymentScheduleAmountDue = ps_to_check.AmountDue;
                                found_current_due = true;
                                break;
                            }
                        }
                    }

                    // No qualifying schedule due by the cut-off: the invoice is marked Paid so the
                    // filter below drops it, even when its unpaid schedules simply fall due later.
                    if (!found_past_due && !found_current_due)
                        obj.Status = "Paid";
                }

                // Exact match, so only rows set to "Paid" just above are removed.
                rawList = rawList.Where(x => x.Status != "Paid").ToList();

                // Apply gets the in-memory list together with the still-open context and the
                // modifier.
                return rawList.AsQueryable().Apply(ctx, modifier);
            }
        }
        /// <summary>
        /// Lists every open-pledge schedule due within the range that passes the donation filters,
        /// one row per schedule, each row's Status taken from its schedule. Null dates, IDs and
        /// Status leave that filter open. DonationCampaignIDs null means any campaign; a list, even
        /// an empty one, keeps only donations in it, plus donations without a campaign when
        /// IncludeEmptyDonationCampaign is set.
        /// </summary>
        public static PagedResult<DonationPledgesDueQuery> GetPledgePaymentsDue(List<Guid> SelectedIDs, DateTime? BeginDate, DateTime? EndDate, Guid? DonationCampaignID, Guid? FundID, Guid? DonationAppealID, string Status, QueryModifier modifier, List<Guid> DonationCampaignIDs, bool IncludeEmptyDonationCampaign)
        {
            using (PlatformDataContext ctx = new PlatformDataContext(Data.Connection.GetConnectionString()))
            {
                // Both bounds are compared as text with the due dates, inclusive at each end; the
                // where clause treats a null string as an open bound.
                string begin = BeginDate.ToProperString();
                string end = EndDate.ToProperString();

                DateTime now = DateTime.Now;

                var donations = Donation.App.search_query(ctx, null).ToList();
                // All invoices are loaded here, including ones with automatic payments, unlike the
                // manual-reminder list.
                List<tw_Invoice> invoices = ctx.tw_Invoices.ToList();

                List<tw_PaymentAppliedToInvoice> payment_applies_to_invoices = ctx.tw_PaymentAppliedToInvoices.ToList();

                List<PaymentSchedule.Full> ps = ctx.tw_PaymentSchedules.Select(x => new PaymentSchedule.Full(x)).ToList();

                // Same shape as the manual list: one candidate per schedule, with remaining being
                // the invoice amount less all payments applied to it.
                var query = from a in
                                (from d in donations
                                 join i in invoices
                                 on d.InvoiceID equals i.InvoiceID
                                 select new { d, i })
                            join schedule in ps
                            on a.i.InvoiceID equals schedule.InvoiceID
                            let remaining = a.i.Amount - (invoices.Join(payment_applies_to_invoices, i2 => i2.InvoiceID, pai => pai.InvoiceID, (i2, pai) => new { i2, pai }).Where(x => a.d.InvoiceID == x.i2.InvoiceID).Select(x => (decimal?)x.pai.Amount).Sum() ?? 0)
                            where (begin == null || string.Compare(schedule.PaymentDueDate, begin) >= 0) &&
                            (end == null || string.Compare(schedule.PaymentDueDate, end) <= 0) &&
                            a.d.DonationType == "Open Pledge" &&
                            (DonationCampaignID == null || DonationCampaignID == a.d.DonationCampaignID) &&
                            (FundID == null || FundID == a.d.FundID) &&
                            (DonationAppealID == null || DonationAppealID == a.d.DonationAppealID) &&
                            (DonationCampaignIDs == null || (a.d.DonationCampaignID.HasValue && DonationCampaignIDs.Contains(a.d.DonationCampaignID.Value)) || (IncludeEmptyDonationCampaign && a.d.DonationCampaignID == null))
                            select new DonationPledgesDueQuery
                            {
                                DonationID = a.d.DonationID,
                                PaymentScheduleID = schedule.PaymentScheduleID,
                                PaymentDueDate = schedule.PaymentDueDate,
                                PaymentScheduleAmountDue = schedule.AmountDue,
                                DonorProfile = a.d.DonorProfileTitle,
                                ActualGivingName = a.d.GivingName,
                                Status = null,
                                //can't set until after you load all the pledges
                                Fund = a.d.FundTitle,
                                Appeal = a.d.DonationAppealTitle,
                                Campaign = a.d.DonationCampaignTitle,
                                InvoiceID = a.i.InvoiceID,
                                InvoiceNumber = a.i.InvoiceNumber,
                                InvoiceAmount = a.i.Amount,
                                InvoiceAmountDue = 0,
                                InvoiceBillingAddress = a.i.BillingAddress1 + " " + a.i.BillingAddress2 + ", " + a.i.BillingCity + ", " + a.i.BillingRegion + " " + a.i.BillingPostalCode + " " + a.i.BillingCountry,
                                InvoiceBillingEmail = a.i.BillingEmail,
                                InvoiceBillingName = a.i.BillingFirstName + " " + a.i.BillingLastName,
                                InvoiceDate = a.i.InvoiceDate,
                                InvoicePaidToDate = true,
                                AmountRemaining = remaining,
                                OwnerDescription = a.i.OwnerDescription,
                                Notes = a.d.Note,
                                DonationAmount = a.d.Amount,
                                ParentTitle = a.d.ParentTitle,
                                DonatedOn = a.d.DonatedOn,
                                DonationCampaignID = a.d.DonationCampaignID
                            };
                
                // Keeps only the selected schedule rows; unlike the manual list, rows are not
                // collapsed per invoice afterwards.
                if (SelectedIDs != null && SelectedIDs.Count > 0)
                    query = query.Where(x => SelectedIDs.Contains(x.PaymentScheduleID));
                
                var rawList = query.ToList();
                foreach (var obj in rawList)
                { 
                    // Looked up in the shared ps list, so a status written while handling an
                    // earlier row of the same invoice is reused.
                    var paymentSchedule = ps.Where(x => x.PaymentScheduleID == obj.PaymentScheduleID).FirstOrDefault();
                    // Statuses are worked out for a whole invoice at once, only when this schedule
                    // has none yet: an invoice with three schedules in range computes all three on
                    // its first row, and the next two rows skip this block.
                    if (string.IsNullOrEmpty(paymentSchedule.Status))
                    {
                        List<PaymentSchedule.Full> obj_ps = ps.Where(x => x.InvoiceID == obj.InvoiceID).ToList();

                        decimal total_payments = obj.InvoiceAmount - obj.AmountRemaining;

                        obj_ps = PaymentSchedule.App.ApplyStatusTo(total_payments, obj_ps);
                        foreach (var p in obj_ps)
                        {
                            // Every schedule of the invoice is written back into ps, including
                            // ones outside the date range, so none is recomputed for later rows.
                            PaymentSchedule.Full ps_to_check = ps.Where(x => x.PaymentScheduleID == p.PaymentScheduleID).FirstOrDefault();
                            ps_to_check.Status = p.Status;
                            if (paymentSchedule.PaymentScheduleID == p.PaymentScheduleID)
                                paymentSchedule.Status = p.Status;
                        }
                    }
                    // The row takes the schedule's status as it stands, whether found already set
                    // or just computed.
                    obj.Status = paymentSchedule.Status;
                }
                
                // Exact, case-sensitive match on the row status; a null or empty Status keeps
                // every row.
                if (!string.IsNullOrEmpty(Status))
                {
                    rawList = rawList.Where(x => x.Status == Status).ToList();
                }

                return rawList.AsQueryable().Apply(ctx, modifier);
            }
        }
            /// <summary>
        /// The payments applied to donations' invoices (the Completed Donation Payments list and
        /// its export): one row per payment applied to an invoice, kept to the payment dates in
        /// the range and to the toolbar's type, campaign, fund and appeal; with
        /// PaymentAppliedToInvoiceIDs only those rows (the export's selection).
        /// </summary>
        public static PagedResult<DonationPayment> Search(List<Guid> PaymentAppliedToInvoiceIDs, DateTime? BeginDate, DateTime? EndDate, string DonationType, Guid? DonationCampaignID, Guid? FundID, Guid? DonationAppealID, QueryModifier modifier = null)
        {
            using (PlatformDataContext ctx = new PlatformDataContext(Data.Connection.GetConnectionString()))
            {
                // Payment dates, not due dates, are bounded here, as text and inclusive at each
                // end.
                string begin = BeginDate.ToProperString();
                string end = EndDate.ToProperString();

                // As the pledge lists above: donations and payments are loaded, then joined in memory.
                var donations = Donation.App.search_query(ctx, null).Where(d => d.InvoiceID != null).ToList();
                // Runs in the database: each applied-payment row with its payment and its
                // invoice's number; the inner joins leave out rows whose payment or invoice is not
                // found.
                var applied = (from pai in ctx.tw_PaymentAppliedToInvoices
                               join p in ctx.tw_Payments on pai.PaymentID equals p.PaymentID
                               join i in ctx.tw_Invoices on pai.InvoiceID equals i.InvoiceID
                               select new { pai, p, i.InvoiceNumber }).ToList();

                // One row per payment application on a donation's invoice, so a donation paid in
                // three parts gives three rows. Unlike GetPledgePaymentsDue's campaign list, an
                // empty PaymentAppliedToInvoiceIDs list means no selection, and an empty
                // DonationType means any type.
                var query = from d in donations
                            join a in applied on d.InvoiceID equals a.pai.InvoiceID
                            where (begin == null || string.Compare(a.p.PaymentDate, begin) >= 0) &&
                            (end == null || string.Compare(a.p.PaymentDate, end) <= 0) &&
                            (string.IsNullOrEmpty(DonationType) || d.DonationType == DonationType) &&
                            (DonationCampaignID == null || DonationCampaignID == d.DonationCampaignID) &&
                            (FundID == null || FundID == d.FundID) &&
                            (DonationAppealID == null || DonationAppealID == d.DonationAppealID) &&
                            (PaymentAppliedToInvoiceIDs == null || PaymentAppliedToInvoiceIDs.Count == 0 || PaymentAppliedToInvoiceIDs.Contains(a.pai.PaymentAppliedToInvoiceID))
                            select new DonationPayment
                            {
                                // Amount is the applied portion only; the payment's own total is
                                // not carried, and Invoices is left unset.
                                DonationID = d.DonationID,
                                DonationType = d.DonationType,
                                PaymentDate = a.p.PaymentDate,
                                InvoiceNumber = a.InvoiceNumber,
                                DonorTitle = d.ParentTitle,
                                PaymentType = a.p.PaymentType,
                                Amount = a.pai.Amount,
                                DonorProfileTitle = d.DonorProfileTitle,
                                FundID = d.FundID,
                                FundTitle = d.FundTitle,
                                DonationCampaignID = d.DonationCampaignID,
                                DonationCampaignTitle = d.DonationCampaignTitle,
                                DonationAppealID = d.DonationAppealID,
                                DonationAppealTitle = d.DonationAppealTitle,
                                DonatedOn = d.DonatedOn.ToDateTime(),
                                DonationAmount = d.Amount,
                                PaymentAppliedToInvoiceID = a.pai.PaymentAppliedToInvoiceID,
                                InvoicesAppliedTo = a.InvoiceNumber
                            };

                // The in-memory rows go to Apply with the open context and the modifier, as in the
                // pledge lists.
                return query.AsQueryable().Apply(ctx, modifier);
            }
        }
    }
}
