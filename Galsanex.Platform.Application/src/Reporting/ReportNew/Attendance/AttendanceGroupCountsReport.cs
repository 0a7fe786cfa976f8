using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// Counts of arrivals per attendance status group. Rows come from ByAttendanceStatusGroupCountQuery,
    /// whose academic year, status group and program group are chosen from their lists.
    /// </summary>
    public class AttendanceGroupCountsReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ByAttendanceStatusGroupCountQuery(); } }

        public AttendanceGroupCountsReport()
        {
            PlainDetailLayout.Build(this);
        }

        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                return new Dictionary<string, Type>
                {
                    { "SuperTermID", typeof(SuperTerm.SuperTermPickList) },
                    { "AttendanceStatusGroupID", typeof(AttendanceStatusGroup.AttendanceStatusGroupPickList) },
                    { "ProgramGroupID", typeof(ProgramGroup.ProgramGroupPickList) }
                };
            }
        }

        public override Dictionary<string, string> PropertyNiceNameMap { get { return new Dictionary<string, string> { { "SuperTermID", "Academic Year" } }; } }
    }
}
