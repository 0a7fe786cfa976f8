using Galsanex.Platform.Application.Reporting.ReportDatasources.Donations;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Donations
{
    /// <summary>
    /// Donations grouped by campaign. Rows come from ByDonationCampaignQuery.
    /// </summary>
    public class DonationsByCampaign : DonationReports.DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new ByDonationCampaignQuery(); } }
    }
}
