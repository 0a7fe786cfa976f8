/*
 * Builds a DevExpress report whose constructor lays out its bands and margins through the
 * designer-generated InitializeComponent.
 */
namespace Galsanex.Platform.Application.Reporting.DonationReports.ByPrograms
{
    public partial class GivingSummaryByProgramReport : DevExpress.XtraReports.UI.XtraReport
    {
        public GivingSummaryByProgramReport()
        {
            InitializeComponent();
        }
    }
}
