/*
 * Defines the single "Inquiries" chart column. It looks up the inquiry-submitted status by its
 * UniqueCode and counts it through GetSimpleForStatus with false as the second argument, the same
 * way the application columns do.
 */
using System;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Charts.DataColumnGroups.Leads
{
    public class InquiryDataColumnGroup : ChartDataColumnGroupBase
    {
        public override string Title => "Inquiries";

        [ChartDataColumnMethod("3B99F31A-865B-4074-BA86-24213A3D16B4", "Inquiry Submitted")]
        public static ChartDataColumnValueResult InquirySubmitted(ChartDateRange Range)
        {
            var unique_code = new InquirySubmittedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, false, Range);
        }
    }
}
