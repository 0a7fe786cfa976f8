/*
 * Checks the report's term selection and builds its per-student program status rows through
 * BuildCounts.
 */
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance
{
    public partial class AttendanceHoursQuery : GalsanexReportDatasourceBase<ByProgramQuery.Parameters, AttendanceHourStudentProgramStatus> 
    {
        public override ValidationResultCollection ValidateParameters(ByProgramQuery.Parameters Parameters)
        {
            var v = ValidationResultCollection.Success;
            // Starting from Success, only this term-choice check on type, TermID and SuperTermID
            // shapes the returned result.
            v += TermChoiceWithDatePickList.ValidateWithRequireWithThrow(Parameters.ChooseTermType, Parameters.TermID, Parameters.SuperTermID, null);
            return v;
        }

        /// <summary>
        /// Run does not call ValidateParameters; it returns the list from BuildCounts as is.
        /// </summary>
        public override List<AttendanceHourStudentProgramStatus> Run(ByProgramQuery.Parameters Parameters) => BuildCounts(Parameters);
    }
}
