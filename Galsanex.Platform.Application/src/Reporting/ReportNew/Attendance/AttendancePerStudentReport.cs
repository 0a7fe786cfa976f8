using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// Attendance detail per student, one row per student and month. Rows come from ByStudentAndMonthQuery,
    /// over the parameters of the attendance by program (AttendanceByProgramReport), but for its display styles.
    /// </summary>
    public class AttendancePerStudentReport : PlainReportLike<AttendanceByProgramReport>
    {
        public override IReportDatasource ReportDatasource { get { return new ByStudentAndMonthQuery(); } }

        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                var radios = base.RadioGroups;
                radios["DisplayStyle"] = new[] { ByStudentAndMonthQuery._FULL, ByStudentAndMonthQuery._TRUANCIES_ONLY }.Select(x => new PickListItem(x, x)).ToList();
                return radios;
            }
        }

        public override Dictionary<string, object> InitialValues
        {
            get
            {
                var values = base.InitialValues;
                values["DisplayStyle"] = ByStudentAndMonthQuery._FULL;
                return values;
            }
        }
    }
}
