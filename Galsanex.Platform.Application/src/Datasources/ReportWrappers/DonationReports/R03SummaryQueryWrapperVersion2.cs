/*
 * Builds the R03 role summary. Validate and GetRawData both go through R03SummaryQueryVersion2:
 * the first checks the parameter dictionary, and the second runs the query and returns its
 * RoleSummaryByRoles rows. GetRawData does the same dictionary and custom-filter setup as the
 * other R03 wrappers first. Unlike those wrappers, the role selection is put on the query object
 * rather than on Parameters, LoadAdditionalData is left unset, and DontGetMetaDataForMe turns
 * metadata off. The properties are per-role counts, money totals, averages and percentages.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using JalmeVo.APIs.Reports.Development;
using Parameters = JalmeVo.APIs.Reports.Development.RoleSummary.Parameters;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// Datasource pairing the Donation model with RoleSummaryByRoles rows, one per role.
    /// </summary>
    public class R03SummaryQueryWrapperVersion2
        :
            GalsanexDatasourceBase<
                Donation, //Model -- Can be any type of object you have a rule for serializing
                RoleSummaryByRoles,
                R03SummaryQueryWrapperVersion2>
    {
        /// <summary>
        /// A new query instance does the checking, so no query object is shared with GetRawData.
        /// </summary>
        public override ValidationResultCollection Validate(ParameterDictionary parameters)
        {
            return new R03SummaryQueryVersion2().ValidateParameters(parameters);
        }


        public override List<RoleSummaryByRoles> GetRawData(
            ParameterDictionary Parameters,
            Galsanex.Common.Lib.QueryModifier modifier,
            List<Guid> Selected)
        {
            var parameters = new Parameters();
            parameters.ApplyDictionary(Parameters);
            // Values from the nested ReportParameters dictionary are applied after the top-level
            // ones.
            var reportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (reportParameters != null)
                parameters.ApplyDictionary(reportParameters);

            // Each filter is set from its client setting only when IsFlagSet finds a boxed true.
            // This comes after both ApplyDictionary calls, so it replaces any dictionary-supplied
            // filter.
            parameters.CustomFilter1 = IsFlagSet(reportParameters, "IncludeCustomFilter1")
                ? ClientSettingBase<Guid?, CustomRole1FilterID>.GetValue()
                : null;
            parameters.CustomFilter2 = IsFlagSet(reportParameters, "IncludeCustomFilter2")
                ? ClientSettingBase<Guid?, CustomRole2FilterID>.GetValue()
                : null;
            parameters.CustomFilter3 = IsFlagSet(reportParameters, "IncludeCustomFilter3")
                ? ClientSettingBase<Guid?, CustomRole3FilterID>.GetValue()
                : null;

            // Selected goes on the query's SelectedIDs instead of parameters.RunForTheseRolesOnly.
            var query = new R03SummaryQueryVersion2() { SelectedIDs = Selected };
            var dataToShow = query.Run(parameters);

            // The query's rows are returned unchanged, with no Create step and no role priorities
            // supplied from here.
            return dataToShow;
        }

        /// <summary>
        /// True only when the dictionary is non-null and the key exists with a boxed bool true; any
        /// other case gives false without throwing.
        /// </summary>
        private static bool IsFlagSet(Dictionary<string, object> values, string key)
        {
            object value;
            return values != null && values.TryGetValue(key, out value) && value as bool? == true;
        }

        #region base overrides

        public override Type ViewName()
        {
            return typeof (DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            // The same fixed GUID is returned on every call.
            return new Guid("017A76C5-70C7-4B45-B687-B9202D694AD5");
        }
        
        public override string DatasourceTitle()
        {
            return "R03: Role Summary";
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        public override bool DontGetMetaDataForMe()
        {
            //Never want to get metadata for this because its TOTALLy useless for this kind of query!
            return true;
        }

        #endregion

        #region member properties

        public Guid RoleID { get; set; }
        public string RoleTitle { get; set; }
        public int RolePriority { get; set; }
        /// <summary>
        /// Role counts are ints, while the money and percentage columns below are decimals.
        /// </summary>
        public int TotalNumberInRoleThatDonated { get; set; }
        public int TotalNumberOfPeopleInRole { get; set; }
        public int TotalNumberOfDonationsByRole { get; set; }
        /// <summary>
        /// Money columns carry IsMoney and percentage columns carry IsPercentage.
        /// </summary>
        [IsMoney] public decimal TotalAmountDonatedByRole { get; set; }
        [IsMoney] public decimal AverageDonatedAmountPerIndividualInRole { get; set; }
        [IsMoney] public decimal AverageDonatedAmountPerDonation { get; set; }
        [IsMoney] public decimal PledgeAmountPaid { get; set; }
        [IsMoney] public decimal PledgeRemainingAmount { get; set; }
        [IsMoney] public decimal AmountMatched { get; set; }
        [IsMoney] public decimal AmountResponsible { get; set; }
        [IsPercentage] public decimal PercentOfRoleThatGave { get; set; }
        [IsPercentage] public decimal PercentOfAllRolesByQuantity { get; set; }
        [IsPercentage] public decimal PercentOfAllRolesByAmountDonated { get; set; }
        [IsPercentage] public decimal PercentOfAllRolesByAmountResponsible { get; set; }
        /// <summary>
        /// Each percentage has both a decimal column and a string Formatted column with a plain
        /// setter, so nothing in this class derives the string from the decimal.
        /// </summary>
        [IsPercentage] public string PercentOfRoleThatGaveFormatted { get; set; }
        [IsPercentage] public string PercentOfAllRolesByQuantityFormatted { get; set; }
        [IsPercentage] public string PercentOfAllRolesByAmountDonatedFormatted { get; set; }
        [IsPercentage] public string PercentOfAllRolesByAmountResponsibleFormatted { get; set; }
        public string FilterDescription { get; set; }


        #endregion


    }
}
