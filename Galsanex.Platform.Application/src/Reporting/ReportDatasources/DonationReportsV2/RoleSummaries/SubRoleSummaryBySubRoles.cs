/*
 * Builds donation report rows for sub-roles, one SubRoleSummaryBySubRoles per supplied summary.
 * Create makes two passes over the summaries. The first fills per-sub-role lookups of amount
 * donated, amount plus matched, and distinct donors, and sums them into grand totals. The second
 * computes each row's counts, averages, pledge figures and its share of those grand totals.
 * Population sizes come from SubRoleSummary helpers, and one filter text from
 * BuildFilterDescription is set on every row; the optional ID selection and the ordering by
 * priority are applied last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using JalmeVo.APIs.Reports.Development;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries
{
    /// <summary>
    /// One report row per sub-role. The Percent fields hold fractions, such as 0.4 for 4 of 10.
    /// </summary>
    public class SubRoleSummaryBySubRoles
    {
        public Guid SubRoleID { get; set; }
        public string SubRoleTitle { get; set; }
        public Int32 SubRolePriority { get; set; }
        public string RoleTitle { get; set; }
        public Int32 TotalNumberInSubRoleThatDonated { get; set; }
        public Int32 TotalNumberOfPeopleInSubRole { get; set; }
        public Int32 TotalNumberOfDonationsBySubRole { get; set; }
        public decimal TotalAmountDonatedBySubRole { get; set; }
        public decimal AverageDonatedAmountPerIndividualInSubRole { get; set; }
        public decimal AverageDonatedAmountPerDonation { get; set; }
        public decimal PledgeAmountPaid { get; set; }
        public decimal PledgeRemainingAmount { get; set; }
        public decimal AmountMatched { get; set; }
        public decimal AmountResponsible { get; set; }
        public decimal PercentOfSubRoleThatGave { get; set; }
        public decimal PercentOfAllSubRolesByQuantity { get; set; }
        public decimal PercentOfAllSubRolesByAmountDonated { get; set; }
        public decimal PercentOfAllSubRolesByAmountResponsible { get; set; }
        /// <summary>
        /// The Formatted properties are recomputed through TextHelper on every read, so they always
        /// match the current fraction.
        /// </summary>
        public string PercentOfSubRoleThatGaveFormatted { get { return TextHelper.FormatDecimalToTwoPlacesWithPercentageAndMultiply(PercentOfSubRoleThatGave); } }
        public string PercentOfAllSubRolesByQuantityFormatted { get { return TextHelper.FormatDecimalToTwoPlacesWithPercentageAndMultiply(PercentOfAllSubRolesByQuantity); } }
        public string PercentOfAllSubRolesByAmountDonatedFormatted { get { return TextHelper.FormatDecimalToTwoPlacesWithPercentageAndMultiply(PercentOfAllSubRolesByAmountDonated); } }
        public string PercentOfAllSubRolesByAmountResponsibleFormatted { get { return TextHelper.FormatDecimalToTwoPlacesWithPercentageAndMultiply(PercentOfAllSubRolesByAmountResponsible); } }
        public string FilterDescription { get; set; }

        public static List<SubRoleSummaryBySubRoles> Create(SubRoleSummary.Parameters Parameters, List<SubRoleSummaryBySubRole> SubRoleSummaries, string BeginDateProper, string EndDateProper, SubRolePriorities Priorities, List<Guid> SelectedIDs)
        {
            // All sub-roles and the donor sub-roles are loaded once and reused. SubRoleCounts
            // supplies each sub-role's population, which is the denominator for
            // PercentOfSubRoleThatGave.
            var AllSubRoles = SubRoleSummary.GetAllSubRoles();
            var DonorSubRoles = SubRoleSummary.GetDonorSubRoles(Parameters, false, Priorities, AllSubRoles);
            var SubRoleCounts = SubRoleSummary.GetSubRoleCounts(DonorSubRoles, AllSubRoles);

            var AmountDonatedBySubRole = new Dictionary<Guid, decimal>();
            var AmountResponsibleBySubRole = new Dictionary<Guid, decimal>();
            var TotalNumberThatDonatedBySubRoleLookup = new Dictionary<Guid, int>();

            // The first pass only fills lookups keyed by SubRoleID. If two summaries share an ID,
            // the later one overwrites the earlier, so that sub-role counts once in the grand
            // totals.
            foreach (var SubRoleSummary in SubRoleSummaries)
            {
                var SubRole = SubRoleSummary.SubRole;
                var Donations = SubRoleSummary.Donations;
                var DonationsList = Donations.ToList();

                AmountDonatedBySubRole[SubRole.SubRoleID] = DonationsList.Select(x => (decimal?)x.Amount).Sum() ?? 0;
                // Amount responsible for one donation is its amount plus its matched amount.
                AmountResponsibleBySubRole[SubRole.SubRoleID] = DonationsList.Select(x => (decimal?)x.Amount + x.MatchedAmount).Sum() ?? 0;

                // Donors are counted once per sub-role by grouping on DonorID, so three gifts from
                // one donor count as one.
                TotalNumberThatDonatedBySubRoleLookup[SubRole.SubRoleID] = Donations.GroupBy(x => x.DonorID).Count();
            }

            // Grand totals add the per-sub-role values, so a donor who appears in two sub-roles is
            // counted in both.
            var GrandTotalAmountDonated = AmountDonatedBySubRole.Select(x => (decimal?)x.Value).Sum() ?? 0;
            var GrandTotalAmountResponsible = AmountResponsibleBySubRole.Select(x => (decimal?)x.Value).Sum() ?? 0;
            var GrandTotalNumberThatDonated = TotalNumberThatDonatedBySubRoleLookup.Select(x => (int?)x.Value).Sum() ?? 0;

            // Built once, outside the loop, because the filter text is the same for every row.
            var FilterDescription = BuildFilterDescription(Parameters, AllSubRoles);

            var result = new List<SubRoleSummaryBySubRoles>();

            foreach (var SubRoleSummary in SubRoleSummaries)
            {
                var SubRole = SubRoleSummary.SubRole;
                var Donations = SubRoleSummary.Donations;

                var TotalNumberInSubRoleThatDonated = Donations.GroupBy(x => x.DonorID).Count();
                var AmountDonated = Donations.Select(x => (decimal?)x.Amount).Sum() ?? 0;
                var AmountMatched = Donations.Select(x => (decimal?)x.MatchedAmount).Sum() ?? 0;
                var AmountResponsible = AmountDonated + AmountMatched;

                var AverageDonatedAmountPerDonation = Donations.Count == 0 ? 0 : AmountDonated / Donations.Count;

                // Only donations typed "Completed Pledge" or "Open Pledge" count as pledges. Paid
                // is the sum of the payments applied to each pledge, so a pledge of 100 with
                // payments of 30 and 20 gives paid 50 and remaining 50.
                var TotalPledgesAmount = Donations.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.AppliedPayments.Select(p => (decimal?)p.Amount).Sum() ?? 0).Sum();
                var TotalPledges = Donations.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => (decimal?)x.Amount).Sum() ?? 0;

                var SubRoleSummaryBySubRoles = new SubRoleSummaryBySubRoles
                {
                    SubRoleID = SubRole.SubRoleID,
                    SubRoleTitle = SubRole.Title,
                    SubRolePriority = SubRole.Priority,
                    RoleTitle = SubRole.RoleTitle,
                    TotalNumberOfPeopleInSubRole = SubRoleCounts[SubRole.SubRoleID],
                    TotalNumberOfDonationsBySubRole = Donations.Count(),
                    TotalAmountDonatedBySubRole = Donations.Select(x => (decimal?)x.Amount).Sum() ?? 0,
                    TotalNumberInSubRoleThatDonated = TotalNumberInSubRoleThatDonated,
                    AverageDonatedAmountPerDonation = AverageDonatedAmountPerDonation,
                    PledgeAmountPaid = TotalPledgesAmount,
                    PledgeRemainingAmount = TotalPledges - TotalPledgesAmount,
                    AmountMatched = AmountMatched,
                    AmountResponsible = AmountResponsible,
                    FilterDescription = FilterDescription
                };

                // Each ratio falls back to 0 when its denominator is zero, which avoids a division
                // by zero for empty sub-roles.
                SubRoleSummaryBySubRoles.PercentOfSubRoleThatGave = SubRoleSummaryBySubRoles.TotalNumberOfPeopleInSubRole == 0 ? 0 : (decimal)SubRoleSummaryBySubRoles.TotalNumberInSubRoleThatDonated / (decimal)SubRoleSummaryBySubRoles.TotalNumberOfPeopleInSubRole;
                SubRoleSummaryBySubRoles.AverageDonatedAmountPerIndividualInSubRole = SubRoleSummaryBySubRoles.TotalNumberInSubRoleThatDonated == 0 ? 0 : SubRoleSummaryBySubRoles.TotalAmountDonatedBySubRole / (decimal)SubRoleSummaryBySubRoles.TotalNumberInSubRoleThatDonated;
                SubRoleSummaryBySubRoles.AverageDonatedAmountPerDonation = SubRoleSummaryBySubRoles.TotalNumberOfDonationsBySubRole == 0 ? 0 : SubRoleSummaryBySubRoles.TotalAmountDonatedBySubRole / (decimal)SubRoleSummaryBySubRoles.TotalNumberOfDonationsBySubRole;
                // Share of all donors: 3 donors here out of a grand total of 12 gives 0.25.
                SubRoleSummaryBySubRoles.PercentOfAllSubRolesByQuantity = GrandTotalNumberThatDonated == 0 ? 0 : SubRoleSummaryBySubRoles.TotalNumberInSubRoleThatDonated / (decimal)GrandTotalNumberThatDonated;
                // These shares read the first-pass lookups, so their numerators match the sums
                // that built the grand totals.
                SubRoleSummaryBySubRoles.PercentOfAllSubRolesByAmountDonated = GrandTotalAmountDonated == 0 ? 0 : AmountDonatedBySubRole[SubRole.SubRoleID] / GrandTotalAmountDonated;
                SubRoleSummaryBySubRoles.PercentOfAllSubRolesByAmountResponsible = GrandTotalAmountResponsible == 0 ? 0 : AmountResponsibleBySubRole[SubRole.SubRoleID] / GrandTotalAmountResponsible;

                result.Add(SubRoleSummaryBySubRoles);
            }

            // Rows are filtered only after the grand totals are fixed, so each selected row keeps
            // its share of all sub-roles, not of the selection. A null or empty list keeps every
            // row.
            if (SelectedIDs != null && SelectedIDs.Count > 0)
            {
                result = result.Where(x => SelectedIDs.Contains(x.SubRoleID)).ToList();
            }

            // OrderBy is stable, so rows with equal priority keep their input order.
            var ResultsInOrder = result.OrderBy(x => x.SubRolePriority).ToList();
             
            return ResultsInOrder;
        }

        /// <summary>
        /// Joins the filter phrases with ", ". The helper supplies the fund, campaign, appeal,
        /// in-kind, anonymous, type, credit and date parts. A term phrase is added when SuperTermID
        /// resolves to a term, and a sub-role list is added when any sub-roles are selected.
        /// </summary>
        public static string BuildFilterDescription(JalmeVo.APIs.Reports.Development.SubRoleSummary.Parameters parameters, List<SubRole> AllRolesCache)
        {
            // The donated-on dates are converted with ToDateTimeNullable before they reach the
            // helper.
            var Parts = Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.FilterDescriptionHelper.GetAllParts(parameters.FundID, parameters.CampaignID, parameters.AppealID, parameters.InKindChoice, parameters.AnonymousDonationChoice, parameters.DonationType, parameters.CreditType, parameters.DonatedOnBeginDate.ToDateTimeNullable(), parameters.DonatedOnEndDate.ToDateTimeNullable());

            // When the term lookup returns null, no term phrase is added.
            var Term = SuperTerm.App.Get(parameters.SuperTermID);
            if (Term != null)
            {
                Parts.Add(string.Format("Using Acacdemic Year {0}", Term.Title));
            }
            var SelectedSubRoles = SubRoleSummary.GetSubRolesFromParameters(parameters, AllRolesCache);
            if (SelectedSubRoles.Count > 0)
            {
                // Sub-roles are listed by priority as Title-RoleTitle. For example, A (priority 2,
                // role R) and B (priority 1, role S) give "B-S, A-R".
                var ListInOrder = string.Join(", ", SelectedSubRoles.OrderBy(x => x.Priority).Select(x => x.Title + "-" + x.RoleTitle));
                Parts.Add($"For Selected Sub-Roles: {ListInOrder}");
            }

            // With no parts, the result is an empty string.
            var Result = string.Join(", ", Parts);

            return Result;
        }
    }
}
