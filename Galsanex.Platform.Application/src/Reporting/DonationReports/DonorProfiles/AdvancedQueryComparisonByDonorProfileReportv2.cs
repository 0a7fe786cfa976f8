using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Excel.Lib;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

namespace Galsanex.Platform.Application.Reporting.DonationReports.DonorProfiles
{
    /// <summary>
    /// The Advanced Donor Profile Comparison report, and the base of the LYBUNT, SYBUNT and recency
    /// reports: donor profiles that gave according to one set of parameters compared with another.
    /// Its maps start as a donation report's (the campaign, fund, appeal and school year lists, the
    /// donation choices) or empty, so the derived reports can add to them.
    /// </summary>
    public class AdvancedQueryComparisonByDonorProfileReportv2 : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new DonorProfileAdvancedComparisonQueryVersion2(); } }

        public override string NiceReportTitle { get { return "Advanced Donor Profile Comparison"; } }

        public override Dictionary<string, string> PropertyNiceNameMap { get { return base.PropertyNiceNameMap ?? new Dictionary<string, string>(); } }

        public override Dictionary<string, object> InitialValues { get { return base.InitialValues ?? new Dictionary<string, object>(); } }

        public override Dictionary<string, List<PickListItem>> RadioGroups { get { return base.RadioGroups ?? new Dictionary<string, List<PickListItem>>(); } }

        public override Dictionary<string, Type> PropertyPickListMap { get { return base.PropertyPickListMap ?? new Dictionary<string, Type>(); } }

        public override LantaDexBuilder GetExportBuilder(object ObjectData)
        {
            return CompleteBuilder("DonorProfileAdvancedComparisonExport", ObjectData as List<DonorProfileAdvancedComparisonQueryVersion2>, null);
        }
    }
}
