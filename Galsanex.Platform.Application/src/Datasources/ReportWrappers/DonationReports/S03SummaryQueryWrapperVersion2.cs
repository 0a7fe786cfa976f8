/*
 * Builds the sub-role level of the S03 summary by handing both validation and the query to
 * S03SummaryQueryVersion2. Parameters are merged as in the donation and donor-profile wrappers,
 * and the selected IDs are set on a new query object whose Run result is returned unchanged. No
 * SubRoleSummary.Parameters is built and no inclusion flags are translated here. The properties
 * hold per-sub-role counts, money totals, averages and percentages, tagged with IsMoney and
 * IsPercentage.
 */
using System;
using System.Web.UI;

using DevExpress.XtraReports.UI;
using System.Data.Linq;
using Galsanex.Common.Lib;

using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;

using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports {
    public class S03SummaryQueryWrapperVersion2
        : GalsanexDatasourceBase<Donation, SubRoleSummaryBySubRoles, S03SummaryQueryWrapperVersion2> {

        /// <summary>
        /// Validation uses its own fresh S03SummaryQueryVersion2 instance, separate from the one
        /// GetRawData creates, so no state passes between validating and running.
        /// </summary>
        public override ValidationResultCollection Validate(ParameterDictionary parameters) {
            return new S03SummaryQueryVersion2().ValidateParameters(parameters);
        }

        public override List<SubRoleSummaryBySubRoles> GetRawData(Galsanex.Common.Lib.ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected) {
            S01SummaryQueryVersion2.Parameters CallParams = new S01SummaryQueryVersion2.Parameters();
            CallParams.ApplyDictionary(Parameters);

            // The nested report dictionary is applied after the top-level values and skipped when
            // GetValueOr yields null.
            var reportParams = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (reportParams != null) {
                CallParams.ApplyDictionary(reportParams);
            }
            // Run is given only CallParams, so the selection reaches the query through
            // SelectedIDs, which is set on the instance before Run is called.
            var thisReport = new S03SummaryQueryVersion2();
            thisReport.SelectedIDs = Selected;
            var results = thisReport.Run(CallParams);
            return results;
        }


        /// <summary>
        /// Returns DonorProfileView, unlike the PersonView returned by the other two wrappers.
        /// </summary>
        public override Type ViewName() {
            return typeof(DonorProfileView);
        }
        public override Guid DatasourceID() { return new Guid("52A3169D-5EC0-459B-B84D-638EDA8EA88C"); }
        public override string DatasourceTitle() { return "S03: SubRole Summary"; }

        public override string MetaDataParentPropertyName() { return null; }
        /// <summary>
        /// Returns true, and this class declares neither a MetaDatas list nor an
        /// ExplicitMetaDataListPropertyName override.
        /// </summary>
        public override bool DontGetMetaDataForMe() { return true; }

        public Guid SubRoleID { get; set; }
        public string SubRoleTitle { get; set; }
        public int SubRolePriority { get; set; }

        /// <summary>
        /// These three counts are plain integers, separate from the money and percentage fields
        /// below.
        /// </summary>
        public int TotalNumberInSubRoleThatDonated { get; set; }
        public int TotalNumberOfPeopleInSubRole { get; set; }
        public int TotalNumberOfDonationsBySubRole { get; set; }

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
        /// The percentages are stored as decimals, and the Formatted strings further down are
        /// separate settable properties, not computed from them, so each is filled independently.
        /// </summary>
        [IsPercentage]
        public decimal PercentOfSubRoleThatGave { get; set; }

        [IsPercentage]
        public decimal PercentOfAllSubRolesByQuantity { get; set; }

        [IsPercentage]
        public decimal PercentOfAllSubRolesByAmountDonated { get; set; }

        [IsPercentage]
        public decimal PercentOfAllSubRolesByAmountResponsible { get; set; }

        [IsPercentage]
        public string PercentOfSubRoleThatGaveFormatted { get; set; }

        [IsPercentage]
        public string PercentOfAllSubRolesByQuantityFormatted { get; set; }

        [IsPercentage]
        public string PercentOfAllSubRolesByAmountDonatedFormatted { get; set; }

        [IsPercentage]
        public string PercentOfAllSubRolesByAmountResponsibleFormatted { get; set; }

        public string FilterDescription { get; set; }
    }

}
