/*
 * Builds one donation-summary row per role for a report. Create fetches all roles once and derives
 * donor roles and per-role head counts from them. A first pass over the role summaries totals
 * amounts and donation counts across every role. The second pass builds each row's counts, sums,
 * averages and pledge figures, and uses those totals to express the role as a share of all roles.
 * Every row carries the same filter text from BuildFilterDescription, and rows are returned
 * ordered by priority.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Helpers;

    /// <summary>
    /// Percent properties hold fractions, such as 0.25 for one quarter, and the Formatted getters
    /// hand them to TextHelper for display.
    /// </summary>
    public class RoleSummaryByRoles
    {
        public Guid RoleID { get; set; }
        public string RoleTitle { get; set; }
        public int RolePriority { get; set; }
        /// <summary>
        /// Counts distinct DonorIDs among the role's donations, so a donor with three gifts counts
        /// once.
        /// </summary>
        public int TotalNumberInRoleThatDonated { get; set; }
        /// <summary>
        /// Taken from the role head counts, not from the donations, so it can exceed the number who
        /// donated.
        /// </summary>
        public int TotalNumberOfPeopleInRole { get; set; }

        public int TotalNumberOfDonationsByRole { get; set; }
        public decimal TotalAmountDonatedByRole { get; set; }

        /// <summary>
        /// Total amount divided by distinct donors, or 0 when nobody in the role donated.
        /// </summary>
        public decimal AverageDonatedAmountPerIndividualInRole { get; set; }
        public decimal AverageDonatedAmountPerDonation { get; set; }

        /// <summary>
        /// Sum of payments applied to pledges whose payment date falls inside the report's date
        /// range.
        /// </summary>
        public decimal PledgeAmountPaid { get; set; }
        /// <summary>
        /// Pledge amounts minus only the in-range payments, so payments outside the range still
        /// count as remaining.
        /// </summary>
        public decimal PledgeRemainingAmount { get; set; }

        public decimal AmountMatched { get; set; }
        /// <summary>
        /// Donated amount plus matched amount for the role.
        /// </summary>
        public decimal AmountResponsible { get; set; }

        public decimal PercentOfRoleThatGave { get; set; }
        public decimal PercentOfAllRolesByQuantity { get; set; }
        public decimal PercentOfAllRolesByAmountDonated { get; set; }
        public decimal PercentOfAllRolesByAmountResponsible { get; set; }

        public string PercentOfRoleThatGaveFormatted
        {
            get
            {
                return TextHelper.FormatDecimalToTwoPlacesWithPercentageAndMultiply(this.PercentOfRoleThatGave);
            }
        }

        public string PercentOfAllRolesByQuantityFormatted
        {
            get
            {
                return TextHelper.FormatDecimalToTwoPlacesWithPercentageAndMultiply(this.PercentOfAllRolesByQuantity);
            }
        }

        public string PercentOfAllRolesByAmountDonatedFormatted
        {
            get
            {
                return TextHelper.FormatDecimalToTwoPlacesWithPercentageAndMultiply(this.PercentOfAllRolesByAmountDonated);
            }
        }

        public string PercentOfAllRolesByAmountResponsibleFormatted
        {
            get
            {
                return TextHelper.FormatDecimalToTwoPlacesWithPercentageAndMultiply(this.PercentOfAllRolesByAmountResponsible);
            }
        }

        public string FilterDescription { get; set; }

        /// <summary>
        /// Returns one row per role summary, filtered by SelectedIDs when that list has entries and
        /// sorted by RolePriority.
        /// </summary>
        public static List<RoleSummaryByRoles> Create(
            JalmeVo.APIs.Reports.Development.RoleSummary.Parameters Parameters,
            List<JalmeVo.APIs.Reports.Development.RoleSummaryByRole> RoleSummaries,
            string BeginDateProper,
            string EndDateProper,
            JalmeVo.APIs.Reports.Development.RolePriorities Priorities,
            List<Guid> SelectedIDs)
        {
            // The full role list is loaded once and reused for donor roles, head counts and the
            // filter description.
            var AllRoles = JalmeVo.APIs.Reports.Development.RoleSummary.GetAllRoles();
            var DonorRoles = JalmeVo.APIs.Reports.Development.RoleSummary.GetDonorRoles(Parameters, false, Priorities, AllRoles);
            var RoleCounts = JalmeVo.APIs.Reports.Development.RoleSummary.GetRoleCounts(DonorRoles, AllRoles);
            var RoleAmounts = new Dictionary<Guid, decimal>();
            var RoleAmountsResponsibilities = new Dictionary<Guid, decimal>();

            // First pass: builds cross-role totals that the percentages below divide by; a
            // repeated RoleID overwrites its dictionary amount but TotalDonationCount still adds
            // both.
            var TotalDonationCount = 0;
            foreach (var RoleSummary in RoleSummaries)
            {
                var Role = RoleSummary.Role;
                var Donations = RoleSummary.Donations;
                var Donations2 = Donations.ToList();
                RoleAmounts[Role.RoleID] = Donations2.Select(x => (Decimal?)x.Amount).Sum() ?? 0;
                // The responsibility total adds each donation's MatchedAmount to its Amount.
                RoleAmountsResponsibilities[Role.RoleID] = Donations2.Select(x => (Decimal?)(x.Amount + x.MatchedAmount)).Sum() ?? 0;
                TotalDonationCount += Donations.Count;
            }

            // The bounds stay as strings and are compared as text against pledge payment dates
            // below.
            var begindate = Parameters.DonatedOnBeginDate;
            var enddate = Parameters.DonatedOnEndDate;

            var TotalValueDonationsAndPledges = RoleAmounts.Select(x => (Decimal?)x.Value).Sum() ?? 0;
            var TotalValueDonationsAndPledgesResponsibility = RoleAmountsResponsibilities.Select(x => (Decimal?)x.Value).Sum() ?? 0;
            var FilterDescription = BuildFilterDescription(Parameters, AllRoles);
            var response = new List<RoleSummaryByRoles>();

            foreach (var RoleSummary in RoleSummaries)
            {
                var Role = RoleSummary.Role;
                var Donations = RoleSummary.Donations;
                // Grouping by DonorID yields the number of distinct donors.
                var UniqueIndividualsWhoDonated = Donations.GroupBy(x => x.DonorID).Count();
                var TotalAmount = Donations.Select(x => (Decimal?)x.Amount).Sum() ?? 0;
                var TotalMatchedAmount = Donations.Select(x => (Decimal?)x.MatchedAmount).Sum() ?? 0;
                var TotalAmountResponsible = TotalAmount + TotalMatchedAmount;
                var AverageDonationAmount = Donations.Count == 0 ? 0m : TotalAmount / Donations.Count;

                // For each completed or open pledge, sums only the applied payments whose Date
                // falls between the bounds inclusive; this text comparison follows date order only
                // when both sides share a sortable format. Example: pledge 1000 with payments of
                // 200 in range and 100 outside gives 200 paid and 800 remaining.
                var TotalOpenPledgesAmount = Donations.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.AppliedPayments.Where(y => String.Compare(y.Date, begindate) >= 0).Where(y => String.Compare(y.Date, enddate) <= 0).Select(p => (Decimal?)p.Amount).Sum() ?? 0).Sum();
                var TotalPledgesAmount = Donations.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => (Decimal?)x.Amount).Sum() ?? 0;

                var RoleSummaryByRole = new RoleSummaryByRoles
                {
                    RoleID = Role.RoleID,
                    RoleTitle = Role.Title,
                    RolePriority = Role.Priority,

                    TotalNumberOfPeopleInRole = RoleCounts[Role.RoleID],
                    TotalNumberOfDonationsByRole = Donations.Count(),
                    TotalAmountDonatedByRole = Donations.Select(x => (Decimal?)x.Amount).Sum() ?? 0,

                    TotalNumberInRoleThatDonated = UniqueIndividualsWhoDonated,
                    AverageDonatedAmountPerDonation = AverageDonationAmount,

                    PledgeAmountPaid = TotalOpenPledgesAmount,
                    PledgeRemainingAmount = TotalPledgesAmount - TotalOpenPledgesAmount,
                    AmountMatched = TotalMatchedAmount,
                    AmountResponsible = TotalAmountResponsible,
                    FilterDescription = FilterDescription
                };
                // Each ratio falls back to 0 when its divisor is zero. Example: 3 donors in a role
                // of 12 gives 0.25.
                RoleSummaryByRole.PercentOfRoleThatGave = RoleSummaryByRole.TotalNumberOfPeopleInRole == 0 ? 0m : (decimal)RoleSummaryByRole.TotalNumberInRoleThatDonated / RoleSummaryByRole.TotalNumberOfPeopleInRole;
                RoleSummaryByRole.AverageDonatedAmountPerIndividualInRole = RoleSummaryByRole.TotalNumberInRoleThatDonated == 0 ? 0m : RoleSummaryByRole.TotalAmountDonatedByRole / RoleSummaryByRole.TotalNumberInRoleThatDonated;
                RoleSummaryByRole.AverageDonatedAmountPerDonation = RoleSummaryByRole.TotalNumberOfDonationsByRole == 0 ? 0m : RoleSummaryByRole.TotalAmountDonatedByRole / RoleSummaryByRole.TotalNumberOfDonationsByRole;
                RoleSummaryByRole.PercentOfAllRolesByQuantity = TotalDonationCount == 0 ? 0m : (decimal)RoleSummaryByRole.TotalNumberOfDonationsByRole / TotalDonationCount;
                // Share of the cross-role donated total; a role with 300 of 1200 gives 0.25.
                RoleSummaryByRole.PercentOfAllRolesByAmountDonated = TotalValueDonationsAndPledges == 0 ? 0 : RoleAmounts[Role.RoleID] / TotalValueDonationsAndPledges;
                RoleSummaryByRole.PercentOfAllRolesByAmountResponsible = TotalValueDonationsAndPledges == 0 ? 0 : RoleAmountsResponsibilities[Role.RoleID] / TotalValueDonationsAndPledgesResponsibility;

                response.Add(RoleSummaryByRole);
            }

            // Filtering happens after all shares are computed, so percentages stay relative to
            // every role and not only the selected ones.
            if (SelectedIDs != null && SelectedIDs.Count > 0)
                response = response.Where(x => SelectedIDs.Contains(x.RoleID)).ToList();

            // OrderBy is stable, so roles with equal priority keep the order of the summaries
            // passed in.
            return response
                .OrderBy(x => x.RolePriority)
                .ToList();
        }

        /// <summary>
        /// Joins filter phrases with commas: the common fund, campaign, appeal and date parts, then
        /// the academic year when one is found, then the searched role titles.
        /// </summary>
        public static string BuildFilterDescription(
            JalmeVo.APIs.Reports.Development.RoleSummary.Parameters parameters,
            List<Role> AllRolesCache)
        {
            // Begin and end dates are converted from strings to nullable dates before being
            // described.
            var parts = Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.FilterDescriptionHelper.
                GetAllParts(
                    parameters.FundID,
                    parameters.CampaignID,
                    parameters.AppealID,
                    parameters.InKindChoice,
                    parameters.AnonymousDonationChoice,
                    parameters.DonationType,
                    parameters.CreditType,
                    parameters.DonatedOnBeginDate.ToDateTimeNullable(),
                    parameters.DonatedOnEndDate.ToDateTimeNullable());

            // The year phrase is added only when the lookup returns a record.
            var AcademicYear = SuperTerm.App.Get(parameters.SuperTermID);
            if (AcademicYear != null)
            {
                parts.Add($"Using Acacdemic Year {AcademicYear.Title}");
            }

            var SearchedRoles = JalmeVo.APIs.Reports.Development.RoleSummary.GetRolesFromParameters(parameters, AllRolesCache);
            if (SearchedRoles.Count > 0)
            {
                // Titles are sorted alphabetically so the text does not depend on the order the
                // roles were found in.
                var RoleTitles = string.Join(
                    ", ",
                    SearchedRoles
                    .Select(x => x.Title)
                    .OrderBy(x => x)
                );

                parts.Add($"For Selected Roles: {RoleTitles}");
            }

            var description = string.Join(", ", parts);
            return description;
        }
    }
}
