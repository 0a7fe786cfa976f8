/*
 * Exposes the S02 sub-role summary as a datasource. Unlike the donation and donor wrappers, it
 * does no sub-role parameter mapping itself. GetRawData merges the top-level and nested
 * "ReportParameters" dictionaries, hands the caller's Selected list to an S02SummaryQueryVersion2
 * instance, and returns that query's rows unchanged. Validate delegates to a fresh instance of the
 * same query type. The overrides also select DonorProfileView and turn off metadata loading, and
 * the properties declare per-sub-role counts, money totals and percentages.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    public class S02SummaryQueryWrapperVersion2
                : GalsanexDatasourceBase<Donation, SubRoleSummaryBySubRoles, S02SummaryQueryWrapperVersion2>
    {

        /// <summary>
        /// The raw dictionary is passed through unchanged. The nested "ReportParameters" merge done
        /// in GetRawData does not happen here.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection Validate(ParameterDictionary parameters)
        {
            var query = new S02SummaryQueryVersion2();
            var Results = query.ValidateParameters(parameters);
            return Results;
        }

        /// <summary>
        /// The modifier argument is not read.
        /// </summary>
        public override List<SubRoleSummaryBySubRoles> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {

            var parameters = new S01SummaryQueryVersion2.Parameters();

            parameters.ApplyDictionary(Parameters);
            var reportParameters = Parameters.GetValueOr("ReportParameters", (Dictionary<string, object>)null);
            // The nested dictionary is applied second, so its entries are applied after the
            // top-level ones.
            if (reportParameters != null) parameters.ApplyDictionary(reportParameters);

            var query = new S02SummaryQueryVersion2();
            // SelectedIDs must be set before Run, because Run receives only the parameters object.
            query.SelectedIDs = Selected;
            var parentData = query.Run(parameters);

            return parentData;

        }

        public override Type ViewName()
        {
            // This datasource uses DonorProfileView, while the donation and donor wrappers use
            // PersonView.
            return typeof(DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            return "0ED3E8B9-6BBD-4B48-BC62-A7CA768A6F83".AsGuid();
        }

        public override string DatasourceTitle()
        {
            return "S02: Sub Role Summary";
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        /// <summary>
        /// Returning true opts this datasource out of metadata retrieval; it declares no metadata
        /// list property.
        /// </summary>
        public override bool DontGetMetaDataForMe()
        {
            return true;
        }

        public Guid SubRoleID { get; set; }
        public string SubRoleTitle { get; set; }
        public int SubRolePriority { get; set; }
        public string RoleTitle { get; set; }
        public int TotalNumberInSubRoleThatDonated { get; set; }
        public int TotalNumberOfPeopleInSubRole { get; set; }
        public int TotalNumberOfDonationsBySubRole { get; set; }


        /// <summary>
        /// The IsMoney attribute marks the decimal totals and averages below as currency values.
        /// Nothing in this class computes them.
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
        /// The percentage values are plain settable decimals filled by the query. No arithmetic
        /// happens in this class.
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
        /// These formatted strings are settable properties, not computed from the decimals above,
        /// so they hold whatever the query assigns. They also carry IsPercentage.
        /// </summary>
        [IsPercentage]
        public string PercentOfSubRoleThatGaveFormatted { get; set; }

        [IsPercentage]
        public string PercentOfAllSubRolesByQuantityFormatted { get; set; }
        [IsPercentage]
        public string PercentOfAllSubRolesByAmountDonatedFormatted { get; set; }
        [IsPercentage]
        public string PercentOfAllSubRolesByAmountResponsibleFormatted { get; set; }



        
        /// <summary>
        /// The same property name appears on the donation and donor wrappers.
        /// </summary>
        public string FilterDescription { get; set; }
    }
}
