/*
 * Defines three flat data shapes for a donor portal: a recurring-gift summary, a completed
 * donation, and an active donation with its schedule and payment progress. They contain no logic.
 * Dates arrive as preformatted strings, and money uses decimal, nullable where a figure may be
 * absent. Completed and active donations point to their source record through ParentID plus
 * ParentSystemClassID. Both carry lists of applied payments and payment schedules built from the
 * shared admin types.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Portals.DonorPortal
{
    /// <summary>
    /// Summarizes one recurring-gift template for display.
    /// </summary>
    public class OpenRecurringGift
    {
        public Guid? DonationRecurTemplateID { get; set; }
        public Guid? DonorProfileID { get; set; }
        /// <summary>
        /// Not initialized, so it is null until a caller assigns a list.
        /// </summary>
        public List<RecentRecurDonation> LatestTransactions { get; set; }

        public string DonorSearchName { get; set; }
        public decimal? TotalDonated { get; set; }
        public string StartDate { get; set; }
        public string GivingName { get; set; }
        public decimal? Amount { get; set; }
        /// <summary>
        /// A display string, presumably computed elsewhere. Nothing in this class updates it when
        /// the schedule fields change.
        /// </summary>
        public string CalculatedNextRecurDate { get; set; }
        public string RecurDescription { get; set; }
        public string PaymentDescription { get; set; }
        public bool OfflinePayments { get; set; }
        public string CanceledDate { get; set; }
    }

    /// <summary>
    /// Describes one donation for the portal's history. It covers both one-time and scheduled
    /// gifts, and an in-kind gift is flagged with a description.
    /// </summary>
    public class CompletedDonation
    {
        public Guid DonationID { get; set; }
        public Guid DonorProfileID { get; set; }
        public string DonorProfileTitle { get; set; }
        public string GivingName { get; set; }

        /// <summary>
        /// The Guid and the integer class code together reference the record this donation belongs
        /// to. The ID is stored with its class code rather than on its own.
        /// </summary>
        public Guid ParentID { get; set; }
        public int ParentSystemClassID { get; set; }

        public string Type { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }

        public string StartedOnDate { get; set; }
        /// <summary>
        /// The schedule is kept as interval names with counts and a DaysOfMonth string, exactly as
        /// supplied, not as a computed series of dates.
        /// </summary>
        public string ScheduleType { get; set; }
        public string EveryInterval { get; set; }
        public int EveryCount { get; set; }
        public string ForInterval { get; set; }
        public int ForCount { get; set; }
        public string DaysOfMonth { get; set; }
        public string LastPaymentDate { get; set; }
        public decimal? LastPaymentAmount { get; set; }
        public string CanceledOnDate { get; set; }
        public Guid? DonationRecurTemplateID { get; set; }
        public Guid? DonationCampaignID { get; set; }
        public string DonationCampaignTitle { get; set; }

        public string DonatedOn { get; set; }
        public bool InKind { get; set; }
        public string InKindDescription { get; set; }
        public string PaymentType { get; set; }

        /// <summary>
        /// Both lists start null and must be assigned before they are enumerated.
        /// </summary>
        public List<PaymentAppliedToInvoice.Full> Payments { get; set; }
        public List<PaymentSchedule.Full> PaymentSchedules { get; set; }

        public bool DonateAnonymously { get; set; }
    }

    /// <summary>
    /// Extends the completed-donation fields with the next payment due, overdue state, pledge
    /// progress and stored payment-method details. EditViewName and EditCommand name the view and
    /// command used to edit the donation.
    /// </summary>
    public class ActiveDonation
    {
        public Guid ParentID { get; set; }
        public int ParentSystemClassID { get; set; }

        public string Type { get; set; }
        public string Description { get; set; }
        public string PaymentDescription { get; set; }
        public string Progress { get; set; }
        public decimal Amount { get; set; }

        public string StartedOnDate { get; set; }
        public string ScheduleType { get; set; }
        public string EveryInterval { get; set; }
        public int EveryCount { get; set; }
        public string ForInterval { get; set; }
        public int ForCount { get; set; }
        public string DaysOfMonth { get; set; }
        public string LastPaymentDate { get; set; }
        public decimal? LastPaymentAmount { get; set; }
        public string NextPaymentDate { get; set; }
        public decimal? NextPaymentAmount { get; set; }
        /// <summary>
        /// Overdue is a separate flag from OverdueAmount. Nothing here keeps the two consistent.
        /// </summary>
        public decimal? OverdueAmount { get; set; }
        public bool Overdue { get; set; }
        public string EditCommand { get; set; }
        public string EditViewName { get; set; }

        public Guid? DonationCampaignID { get; set; }
        public string DonationCampaignTitle { get; set; }

        /// <summary>
        /// Only the last four card digits and the name on the card are held, along with the check
        /// account name and type.
        /// </summary>
        public string CreditCardLastFour { get; set; }
        public string CreditCardNameOnCard { get; set; }
        public string CheckNameOnAccount { get; set; }
        public string CheckTypeOfAccount { get; set; }

        public bool HasSubscriptions { get; set; }
        public decimal? FirstScheduleAmount { get; set; }

        public Guid? DonationID { get; set; }
        public Guid? DonationRecurTemplateID { get; set; }
        public Guid? DonorProfileID { get; set; }

        public List<PaymentAppliedToInvoice.Full> Payments { get; set; }
        public List<PaymentSchedule.Full> PaymentSchedules { get; set; }

        /// <summary>
        /// A whole-number percentage, so any fractional progress is lost before it reaches this
        /// field.
        /// </summary>
        public int PledgeCompletePercent { get; set; }
        public string PledgeDescription { get; set; }

        public string TypeDescription { get; set; }
        public decimal? AmountRemaining { get; set; }
        public string GivingName { get; set; }
        public decimal? AmountPaid { get; set; }
        public decimal? ApplyPledgeAmount { get; set; }
    }

}
