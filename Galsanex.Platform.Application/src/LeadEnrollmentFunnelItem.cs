/*
 * Plain data holders for a lead enrollment funnel report: one row per program and lead phase, with
 * nested breakdowns by status type and by status, and a separate totals row. None of the types has
 * behavior; every property is auto-implemented with no validation. Nothing ties a count to its
 * matching percentage, so whoever fills these objects has to keep them consistent. Percentages are
 * held as strings, so their formatting comes from the code that sets them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A helper class for holding leads stats information by status type in each lead phase.
    /// 
    /// </summary>
    public class LeadStatusTypesInPhase
    {
        public Guid LeadPhaseID { get; set; }
        public string LeadPhaseTitle { get; set; }
        public Guid LeadStatusTypeID { get; set; }
        public string LeadStatusTypeTitle { get; set; }
        /// <summary>
        /// Nullable, so an unset count stays distinct from a count of zero.
        /// </summary>
        public int? NumberOfLeadsInStatusType { get; set; }
        /// <summary>
        /// Held as text rather than a number, and not derived here from the count above.
        /// </summary>
        public string PercentOfLeadsInStatusType { get; set; }
        public Guid LeadID { get; set; }
    }

    /// <summary>
    /// A helper class for holding leads stats information lead statuses in each phase.
    /// </summary>
    public class LeadStatusesInPhase
    {
        public Guid LeadStatusID { get; set; }
        public string LeadStatusTitle { get; set; }
        public int? NumberOfLeadsInStatus { get; set; }
        public string PercentOfLeadsInStatus { get; set; }
    }

    /// <summary>
    /// A helper class for holding enrollment information by LeadPhaseID and ProgramID.
    /// </summary>
    public class LeadEnrollmentFunnelItem
    {
        public Guid ProgramID { get; set; }
        public string ProgramDisplayTitle { get; set; }
        /// <summary>
        /// The spelling stands as declared and is the name callers must use. It pairs with
        /// SuperTermTitle.
        /// </summary>
        public Guid SupertTermID { get; set; }
        public string SuperTermTitle { get; set; }
        public Guid LeadPhaseID { get; set; }
        public string LeadPhaseTitle { get; set; }
        /// <summary>
        /// Unlike the other counts this one is non-nullable, so an unset value reads as 0.
        /// </summary>
        public int LeadsInPhaseCount { get; set; }
        public string LeadsInPhaseAsPercentOfPreviousPhase { get; set; }
        /// <summary>
        /// Neither list is initialized, so both stay null until assigned and callers must check
        /// before iterating.
        /// </summary>
        public List<LeadStatusTypesInPhase> LeadStatusTypesInPhase { get; set; }
        public List<LeadStatusesInPhase> LeadStatusesInPhase { get; set; }
        public int? LeadsNumberOfAccepted { get; set; }
        public int? LeadsNumberOfFailedAfterAcceptance { get; set; }
        public string LeadsPercentOfFailedAfterAcceptance { get; set; }
        public int? LeadsNumberOfDeferredAfterAcceptance { get; set; }
        public string LeadsPercentOfDeferredAfterAcceptance { get; set; }
        public int? LeadsNumberOfEnrolledAfterAcceptance { get; set; }
        public string LeadsPercentOfEnrolledAfterAcceptance { get; set; }
        public string LeadsPercentOfEnrolledOfAllLeads { get; set; }
        public int? LeadWaitlistCount { get; set; }
        public int? LeadOnHoldCount { get; set; }
        public int? TotalLeadsCount { get; set; }
    }

    /// <summary>
    /// Repeats the outcome, waitlist, on-hold and total properties of the per-phase row, but has no
    /// IDs, titles, lists, accepted count or percent enrolled of all leads.
    /// </summary>
    public class LeadEnrollmentFunnelItemTotals
    {
        public int? LeadsNumberOfFailedAfterAcceptance { get; set; }
        public string LeadsPercentOfFailedAfterAcceptance { get; set; }
        public int? LeadsNumberOfDeferredAfterAcceptance { get; set; }
        public string LeadsPercentOfDeferredAfterAcceptance { get; set; }
        public int? LeadsNumberOfEnrolledAfterAcceptance { get; set; }
        public string LeadsPercentOfEnrolledAfterAcceptance { get; set; }
        public int? LeadWaitlistCount { get; set; }
        public int? LeadOnHoldCount { get; set; }
        public int? TotalLeadsCount { get; set; }
    }
}
