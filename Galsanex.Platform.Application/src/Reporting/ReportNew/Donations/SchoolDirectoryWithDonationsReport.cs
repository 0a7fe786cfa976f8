using System;
using System.Collections.Generic;
using DevExpress.XtraReports.Parameters;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Donations
{
    /// <summary>
    /// School directory by program with each family's donations. Rows come from ByTermAndProgramForDonationsQuery.
    /// </summary>
    public class SchoolDirectoryWithDonationsReport : TermAndProgramPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new ByTermAndProgramForDonationsQuery(); } }

        public SchoolDirectoryWithDonationsReport()
        {
            // The donations' dates and campaign (ByTermAndProgramForDonationsQuery reads them), the
            // campaign from its list as the tax receipt (DonationTaxReceiptByDonorProfileReport) asks for it.
            Parameters.Add(new Parameter { Name = "BeginDate", Visible = false, Type = typeof(DateTime?) });
            Parameters.Add(new Parameter { Name = "EndDate", Visible = false, Type = typeof(DateTime?) });
            Parameters.Add(new Parameter { Name = "CampaignID", Visible = false, Type = typeof(string) });
        }

        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                var map = base.PropertyPickListMap;
                map.Add("CampaignID", typeof(DonationCampaign.DonationCampaignPickList));
                return map;
            }
        }
    }
}
