using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Donations
{
    /// <summary>
    /// School directory by program with each family's donations. Rows come from ByTermAndProgramForDonationsQuery.
    /// </summary>
    public class SchoolDirectoryWithDonationsReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ByTermAndProgramForDonationsQuery(); } }

        public SchoolDirectoryWithDonationsReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
