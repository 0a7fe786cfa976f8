/*
 * Backs the "R01: Role Summary" report by giving both parameter validation and data retrieval to
 * R01SummaryQueryVersion2, each through a fresh instance. GetRawData layers the outer and nested
 * ReportParameters dictionaries onto one Parameters object and sets the three custom role filters
 * from client settings when their include flags are true. It then returns the query's result list
 * directly. The other overrides fix the view type, ID and title and return true from
 * DontGetMetaDataForMe. The properties hold one role's donation totals, averages and percentages,
 * tagged IsMoney or IsPercentage.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Parameters = JalmeVo.APIs.Reports.Development.RoleSummary.Parameters;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    public class R01SummaryQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, RoleSummaryByRoles, R01SummaryQueryWrapperVersion2>
    {
        #region "Methods"

        public override ValidationResultCollection Validate(ParameterDictionary parameters)
        {
            // Validation uses a new instance of the same query type that GetRawData runs.
            return new R01SummaryQueryVersion2().ValidateParameters(parameters);
        }

        /// <summary>
        /// Selected goes to the query's SelectedIDs rather than into the Parameters object, and
        /// LoadAdditionalData is not set here.
        /// </summary>
        public override List<RoleSummaryByRoles> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            Parameters rolePriorities = new Parameters();
            rolePriorities.ApplyDictionary(Parameters);

           
            Dictionary<string, object> parameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);

            if (parameters != null) rolePriorities.ApplyDictionary(parameters);

           

            Parameters arguments = rolePriorities;

            // Each include flag is checked by IsFilterIncluded; a missing nested dictionary or a
            // missing flag leaves the filter null.
            arguments.CustomFilter1 = IsFilterIncluded(parameters, "IncludeCustomFilter1") ? ClientSettingBase<Guid?, CustomRole1FilterID>.GetValue() : default(Guid?);

            arguments.CustomFilter2 = IsFilterIncluded(parameters, "IncludeCustomFilter2") ? ClientSettingBase<Guid?, CustomRole2FilterID>.GetValue() : default(Guid?);

            arguments.CustomFilter3 = IsFilterIncluded(parameters, "IncludeCustomFilter3") ? ClientSettingBase<Guid?, CustomRole3FilterID>.GetValue() : default(Guid?);

            var query = new R01SummaryQueryVersion2() { SelectedIDs = Selected };

            var raw = query.Run(rolePriorities);

            return raw;
        }

        /// <summary>
        /// TryGetValue does one lookup, and the as bool? cast yields null for any non-bool value,
        /// so only a boxed true returns true; a boxed false or the integer 1 both return false.
        /// </summary>
        private static bool IsFilterIncluded(Dictionary<string, object> parameters, string key)
        {
            object value;
            return parameters != null && parameters.TryGetValue(key, out value) && value as bool? == true;
        }

        public override Type ViewName()
        {            
            return typeof(DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("DD14B9C8-DCD7-495B-8FBF-9323A6067BA9");
        }

        public override string DatasourceTitle()
        {
            return "R01: Role Summary";
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        public override bool DontGetMetaDataForMe()
        {
            // Always true, and this class declares no metadata list property.
            return true;
        }

        #endregion

        #region "Properties"

        public Guid RoleID { get; set; }
        public string RoleTitle { get; set; }
        public int RolePriority { get; set; }
        public int TotalNumberInRoleThatDonated { get; set; }
        public int TotalNumberOfPeopleInRole { get; set; }
        public int TotalNumberOfDonationsByRole { get; set; }
        /// <summary>
        /// The IsMoney and IsPercentage attributes tag values by kind; this class applies no
        /// formatting itself.
        /// </summary>
        [IsMoney]
        public decimal TotalAmountDonatedByRole { get; set; }
        [IsMoney]
        public decimal AverageDonatedAmountPerIndividualInRole { get; set; }
        [IsMoney]
        public decimal AverageDonatedAmountPerDonation { get; set; }
        [IsMoney]
        public decimal PledgeAmountPaid { get; set; }
        [IsMoney]
        public decimal PledgeRemainingAmount { get; set; }
        [IsMoney]
        public decimal AmountMatched { get; set; }
        [IsMoney]
        public decimal AmountResponsible { get; set; }
        [IsPercentage]
        public decimal PercentOfRoleThatGave { get; set; }
        [IsPercentage]
        public decimal PercentOfAllRolesByQuantity { get; set; }
        [IsPercentage]
        public decimal PercentOfAllRolesByAmountDonated { get; set; }
        [IsPercentage]
        public decimal PercentOfAllRolesByAmountResponsible { get; set; }
        /// <summary>
        /// These Formatted strings are plain settable properties, not computed from the decimal
        /// percentages above, so whatever fills a row must set them separately.
        /// </summary>
        [IsPercentage]
        public string PercentOfRoleThatGaveFormatted { get; set; }
        [IsPercentage]
        public string PercentOfAllRolesByQuantityFormatted { get; set; }
        [IsPercentage]
        public string PercentOfAllRolesByAmountDonatedFormatted { get; set; }
        [IsPercentage]
        public string PercentOfAllRolesByAmountResponsibleFormatted { get; set; }
        public string FilterDescription { get; set; }
        #endregion



    }
}
