/*
 * Defines the "Applications" chart column group. Each static column method carries a
 * ChartDataColumnMethod attribute with a fixed GUID and a label. It reads the UniqueCode from a
 * newly created lead status object and looks up the stored status with LeadStatus.App.GetByCode.
 * It then passes that LeadStatusID and the date range to ChartDataColumnHelper.GetSimpleForStatus.
 * All four columns pass false as the second argument.
 */
using System;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Charts.DataColumnGroups.Leads
{
    public class ApplicationDataColumnGroup : ChartDataColumnGroupBase
    {
        public override string Title => "Applications";

        /// <summary>
        /// Each column in this group has its own GUID in the attribute.
        /// </summary>
        [ChartDataColumnMethod("28A574A6-32D5-4E86-97A0-7B1401369423", "Application Submitted")]
        public static ChartDataColumnValueResult ApplicationSubmitted(ChartDateRange Range)
        {
            // The status object is created only to read its UniqueCode. The stored LeadStatusID
            // comes from the GetByCode lookup.
            var unique_code = new ApplicationSubmittedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            // Reading status.LeadStatusID requires GetByCode to have found a status; a null result
            // would throw a NullReferenceException here.
            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, false, Range);
        }

        [ChartDataColumnMethod("33BD1DD1-6F11-409C-AD8E-4FA5B5721AC5", "Application Accepted")]
        public static ChartDataColumnValueResult ApplicationAccepted(ChartDateRange Range)
        {
            var unique_code = new ApplicationDecisionAcceptedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, false, Range);
        }

        [ChartDataColumnMethod("C9FBF5D2-81D8-42E2-9C28-28451E43D946", "Application Failed")]
        public static ChartDataColumnValueResult ApplicationFailed(ChartDateRange Range)
        {
            var unique_code = new ApplicationFailedNotCompletedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, false, Range);
        }

        [ChartDataColumnMethod("7C75171E-F6C1-46A7-AE26-A43C250C6EC2", "Application Denied")]
        public static ChartDataColumnValueResult ApplicationDenied(ChartDateRange Range)
        {
            var unique_code = new ApplicationDecisionDeniedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, false, Range);
        }
    }
}
