/*
 * Builds role-summary rows for one school year. ValidateParameters flags an empty SuperTermID, and
 * Run takes RolePriorities.DefaultRoles, lets
 * RoleSummaryAllRolesOfEachMemberInDonorProfileCounted.RunRoleSummary compute the figures, then
 * shapes them with RoleSummaryByRoles.Create. Run trusts its input without checking it, so
 * validation must pass first. Apart from the calculation class, it is the same as the R01, R02 and
 * R03 datasources.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries
{
    using JalmeVo.APIs.Reports.Development;
    using System;
    using System.Collections.Generic;
    using Galsanex.Common.Lib.Validation;
    using Parameters = JalmeVo.APIs.Reports.Development.RoleSummary.Parameters;
    using Galsanex.Common.Lib;
    using System.Data.Linq.SqlClient;

    public class R04SummaryQueryVersion2 : GalsanexReportDatasourceBase<Parameters, RoleSummaryByRoles>
    {
        /// <summary>
        /// Returns any problems as a collection instead of throwing; only SuperTermID is tested, so
        /// the donation dates are not validated here.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;
            // A missing year is detected only as Guid.Empty; every other ID is accepted.
            if (Parameters.SuperTermID == Guid.Empty) Results.AddResult(nameof(Parameters.SuperTermID), "Please provide a School Year.");
            return Results;
        }

        public override List<RoleSummaryByRoles> Run(Parameters parameters)
        {
            // First, let's get our Role priorities list
            var rolePriorities = RolePriorities.DefaultRoles;

            // This call and Create both receive the same rolePriorities object, so they work from
            // one role list.
            var answer = RoleSummaryAllRolesOfEachMemberInDonorProfileCounted.RunRoleSummary(parameters, rolePriorities);

            // SelectedIDs comes from the base datasource, since this class does not declare it.
            return RoleSummaryByRoles.Create(parameters, answer, parameters.DonatedOnBeginDate, parameters.DonatedOnEndDate, rolePriorities, SelectedIDs);
        }

        public Guid RoleID { get; set; }
        public String RoleTitle { get; set; }
        public int RolePriority { get; set; }
        public int TotalNumberInRoleThatDonated { get; set; }
        public int TotalNumberOfPeopleInRole { get; set; }
        public int TotalNumberOfDonationsByRole { get; set; }
        public decimal TotalAmountDonatedByRole { get; set; }
        public decimal AverageDonatedAmountPerIndividualInRole { get; set; }
        public decimal AverageDonatedAmountPerDonation { get; set; }
        public decimal PledgeAmountPaid { get; set; }
        public decimal PledgeRemainingAmount { get; set; }
        public decimal AmountMatched { get; set; }
        public decimal AmountResponsible { get; set; }
        public decimal PercentOfRoleThatGave { get; set; }
        public decimal PercentOfAllRolesByQuantity { get; set; }
        public decimal PercentOfAllRolesByAmountDonated { get; set; }
        public decimal PercentOfAllRolesByAmountResponsible { get; set; }
        public string PercentOfRoleThatGaveFormatted { get; set; }
        public string PercentOfAllRolesByQuantityFormatted { get; set; }
        public string PercentOfAllRolesByAmountDonatedFormatted { get; set; }
        public string PercentOfAllRolesByAmountResponsibleFormatted { get; set; }
        public string FilterDescription { get; set; }

    }
}
