/*
 * Supplies the sub-role summary rows of the S01 report. Both Validate and GetRawData delegate to
 * S01SummaryQueryVersion2. GetRawData merges the parameter dictionary with any nested
 * "ReportParameters" dictionary, hands the selected IDs to a new query instance, and returns its
 * Run result unchanged. The other overrides return fixed metadata and opt out of metadata loading.
 * The mapper properties carry per-sub-role counts, money totals, averages and percentages, with
 * each percentage also given as a formatted string.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    public class S01SummaryQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, SubRoleSummaryBySubRoles, S01SummaryQueryWrapperVersion2>
    {
        #region QueryWrapper Specifics

        public override ValidationResultCollection Validate(ParameterDictionary parameters)
        {
            // A fresh query instance is created on each call only to validate the dictionary.
            return new S01SummaryQueryVersion2().ValidateParameters(parameters);
        }

        public override List<SubRoleSummaryBySubRoles> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {

            #region Copy
            S01SummaryQueryVersion2.Parameters baseValues = new S01SummaryQueryVersion2.Parameters();
            //Valid Parameters Definition with default dates
            baseValues.ApplyDictionary(Parameters);
            // Nested "ReportParameters" values are applied after the top-level ones, and this step
            // is skipped when that entry is absent.
            Dictionary<string, object> reportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (reportParameters != null)
                baseValues.ApplyDictionary(reportParameters);

            var summaryByRole = new S01SummaryQueryVersion2();
            // SelectedIDs must be set before Run, because Run receives only the merged parameters.
            summaryByRole.SelectedIDs = Selected;
            List<SubRoleSummaryBySubRoles> Result = summaryByRole.Run(baseValues);


            return Result;
            #endregion
        }
        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            // The literal is parsed on every call, so the identifier stays constant for this type.
            return new Guid("3e6d2108-85f3-49ac-9b5a-b96059cf7e09");
        }
        public override string DatasourceTitle()
        {
            return "S01: Sub Role Summary";
        }
        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        /// <summary>
        /// Returning true marks this datasource as one whose metadata is not fetched.
        /// </summary>
        public override bool DontGetMetaDataForMe()
        {
            return true;
        }


        #endregion

        #region Mapper Specifics

        // Role Info
        public Guid SubRoleID { get; set; }
        public string SubRoleTitle { get; set; }
        public int SubRolePriority { get; set; }
        public string RoleTitle { get; set; }

        // Casting this as int so number formatting works in report designer
        public int TotalNumberInSubRoleThatDonated { get; set; }
        public int TotalNumberOfPeopleInSubRole { get; set; }
        public int TotalNumberOfDonationsBySubRole { get; set; }

        /// <summary>
        /// Money figures are decimals tagged IsMoney, while the counts above are ints.
        /// </summary>
        [IsMoney]
        public decimal TotalAmountDonatedBySubRole { get; set; }

        [IsMoney]
        public decimal AverageDonatedAmountPerIndividualInSubRole { get; set; }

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

        /// <summary>
        /// The percentage values are decimals tagged IsPercentage; the string versions below carry
        /// the same attribute.
        /// </summary>
        [IsPercentage]
        public decimal PercentOfSubRoleThatGave { get; set; }
        
        [IsPercentage]
        public decimal PercentOfAllSubRolesByQuantity { get; set; }
        
        [IsPercentage]
        public decimal PercentOfAllSubRolesByAmountDonated { get; set; }

        [IsPercentage]
        public decimal PercentOfAllSubRolesByAmountResponsible { get; set; }
        
        /// <summary>
        /// Each formatted string sits beside its decimal counterpart and is also tagged
        /// IsPercentage.
        /// </summary>
        [IsPercentage]
        public string PercentOfSubRoleThatGaveFormatted { get; set; }
        
        [IsPercentage]
        public string PercentOfAllSubRolesByQuantityFormatted { get; set; }
        
        [IsPercentage]
        public string PercentOfAllSubRolesByAmountDonatedFormatted { get; set; }
        
        [IsPercentage]
        public string PercentOfAllSubRolesByAmountResponsibleFormatted { get; set; }

        public string FilterDescription { get; set; }
        #endregion

        
    }
}
