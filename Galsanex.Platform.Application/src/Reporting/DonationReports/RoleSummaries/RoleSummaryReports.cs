/*
 * Eight giving-summary reports, R01 to R04 by role and S01 to S04 by sub-role, each built on
 * DonationPlainReport, so they share its plain layout, pick lists and radio groups. Each class
 * supplies a fresh summary datasource and a title naming its counting rule, turns on Excel export,
 * and hands the exported rows to CompleteBuilder under its own export name. The R reports export
 * RoleSummaryByRoles rows and the S reports export SubRoleSummaryBySubRoles rows.
 */
using System.Collections.Generic;
using Galsanex.Common.Excel.Lib;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;

namespace Galsanex.Platform.Application.Reporting.DonationReports.RoleSummaries
{
    /// <summary>
    /// The giving summaries by role (R01-R04) and by sub-role (S01-S04): each runs its summary
    /// datasource and exports its rows.
    /// </summary>
    public class R01SummaryReport : DonationPlainReport
    {
        /// <summary>
        /// A new datasource object is made on every read of this property. The class does no
        /// counting itself; the rule its title names comes from what R01SummaryQueryVersion2
        /// returns.
        /// </summary>
        public override IReportDatasource ReportDatasource { get { return new R01SummaryQueryVersion2(); } }
        public override string NiceReportTitle { get { return "R01: Only Highest Role of Hard Credit Donors Counted"; } }
        public override bool CanExportToExcel { get { return true; } }
        /// <summary>
        /// ObjectData is cast with as, so data of any type other than
        /// List&lt;RoleSummaryByRoles&gt; reaches CompleteBuilder as null instead of throwing here.
        /// The first argument is the export name, which differs for each report.
        /// </summary>
        public override LantaDexBuilder GetExportBuilder(object ObjectData) { return CompleteBuilder("R01Summary", ObjectData as List<RoleSummaryByRoles>, null); }
    }

    /// <summary>
    /// R02 differs from R01 only in its datasource, title and export name; the row type and the
    /// export switch are the same.
    /// </summary>
    public class R02SummaryReport : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new R02SummaryQueryVersion2(); } }
        public override string NiceReportTitle { get { return "R02: All Roles of Hard Credit Donors Counted"; } }
        public override bool CanExportToExcel { get { return true; } }
        public override LantaDexBuilder GetExportBuilder(object ObjectData) { return CompleteBuilder("R02Summary", ObjectData as List<RoleSummaryByRoles>, null); }
    }

    /// <summary>
    /// R03 and R04 count over the members of each donor profile, as their titles say, and still
    /// export RoleSummaryByRoles rows.
    /// </summary>
    public class R03SummaryReport : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new R03SummaryQueryVersion2(); } }
        public override string NiceReportTitle { get { return "R03: Highest Role of Each Member in Donor Profiles Counted"; } }
        public override bool CanExportToExcel { get { return true; } }
        public override LantaDexBuilder GetExportBuilder(object ObjectData) { return CompleteBuilder("R03Summary", ObjectData as List<RoleSummaryByRoles>, null); }
    }

    public class R04SummaryReport : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new R04SummaryQueryVersion2(); } }
        public override string NiceReportTitle { get { return "R04: All Roles of All Members in Donor Profile Counted"; } }
        public override bool CanExportToExcel { get { return true; } }
        public override LantaDexBuilder GetExportBuilder(object ObjectData) { return CompleteBuilder("R04Summary", ObjectData as List<RoleSummaryByRoles>, null); }
    }

    /// <summary>
    /// The S reports follow the same pattern as R01 to R04, with sub-roles in place of roles, and
    /// their rows are exported as SubRoleSummaryBySubRoles.
    /// </summary>
    public class S01SummaryReport : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new S01SummaryQueryVersion2(); } }
        public override string NiceReportTitle { get { return "S01: Only Highest Sub-Role of Hard Credit Donors Counted"; } }
        public override bool CanExportToExcel { get { return true; } }
        /// <summary>
        /// Here the as cast targets List&lt;SubRoleSummaryBySubRoles&gt;, so a list of
        /// RoleSummaryByRoles passed to an S report arrives at CompleteBuilder as null.
        /// </summary>
        public override LantaDexBuilder GetExportBuilder(object ObjectData) { return CompleteBuilder("S01Summary", ObjectData as List<SubRoleSummaryBySubRoles>, null); }
    }

    public class S02SummaryReport : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new S02SummaryQueryVersion2(); } }
        public override string NiceReportTitle { get { return "S02: All Sub-Roles of Hard Credit Donors Counted"; } }
        public override bool CanExportToExcel { get { return true; } }
        public override LantaDexBuilder GetExportBuilder(object ObjectData) { return CompleteBuilder("S02Summary", ObjectData as List<SubRoleSummaryBySubRoles>, null); }
    }

    public class S03SummaryReport : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new S03SummaryQueryVersion2(); } }
        public override string NiceReportTitle { get { return "S03: Highest Sub-Role of Each Member in Donor Profiles Counted"; } }
        public override bool CanExportToExcel { get { return true; } }
        public override LantaDexBuilder GetExportBuilder(object ObjectData) { return CompleteBuilder("S03Summary", ObjectData as List<SubRoleSummaryBySubRoles>, null); }
    }

    public class S04SummaryReport : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new S04SummaryQueryVersion2(); } }
        public override string NiceReportTitle { get { return "S04: All Sub-Roles of All Members in Donor Profile Counted"; } }
        public override bool CanExportToExcel { get { return true; } }
        public override LantaDexBuilder GetExportBuilder(object ObjectData) { return CompleteBuilder("S04Summary", ObjectData as List<SubRoleSummaryBySubRoles>, null); }
    }
}
