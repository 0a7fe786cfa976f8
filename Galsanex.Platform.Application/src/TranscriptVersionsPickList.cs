/*
 * Offers four transcript report variants, each valued by its report class's full type name. The
 * list is then passed through CommonReportHelper.AdjustReportTypesPickListItems under the name
 * "Transcripts (Modern Engine)", and callers receive what that helper returns.
 */
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.Transcripts;

namespace Galsanex.Platform.Application
{
    public class TranscriptVersionsPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            System.Collections.Generic.List<PickListItem> reportsList;
            System.Collections.Generic.List<PickListItem> tempReportsList = new System.Collections.Generic.List<PickListItem>();

            // Values are full type names, so renaming or moving a report class changes the value
            // that identifies it, and stored selections would no longer match.
            tempReportsList.Add( new PickListItem( "Transcript w/ Logo", typeof( TranscriptsReport ).GetFullName() ) );
            tempReportsList.Add( new PickListItem( "Transcript w/ Weighted GPAs", typeof( TranscriptsHonorsWeightedReport ).GetFullName() ) );
            tempReportsList.Add( new PickListItem( "Summary Transcript", typeof( SummaryTranscriptsReport ).GetFullName() ) );
            tempReportsList.Add( new PickListItem( "Summary Transcript w/ Weighted GPAs", typeof( SummaryTranscriptsHonorsWeightedReport ).GetFullName() ) );
            reportsList = tempReportsList;

            // The returned list replaces the one built above, so any items the helper adds, drops
            // or relabels are what callers see.
            reportsList = CommonReportHelper.AdjustReportTypesPickListItems( "Transcripts (Modern Engine)", reportsList );

            return reportsList;
        }
    }
}
