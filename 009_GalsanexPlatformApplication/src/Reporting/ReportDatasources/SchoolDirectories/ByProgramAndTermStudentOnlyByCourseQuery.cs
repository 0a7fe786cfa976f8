using System;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class ByProgramAndTermStudentOnlyByCourseQuery : GalsanexReportDatasourceBase<ByProgramAndTermStudentOnlyByCourseQuery.Parameters, FlatCourseStudent>
    {
        // CourseID can be null, because user doesn't have to choose a course.
        public class Parameters
        {
            public Guid? CourseID { get; set; }
            public Guid? TermID { get; set; }
            public string ChooseProgramType { get; set; }
            public string ChooseTermType { get; set; }
            public Guid? ProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }
            /// <summary>
            /// ShowStudentBirthday, ShowAttritionStudents and UseOccurrences default to false when
            /// not set.
            /// </summary>
            public bool ShowStudentBirthday { get; set; }
            public string Month { get; set; }
            public bool ShowAttritionStudents { get; set; }
            public bool UseOccurrences { get; set; }
        }

        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var results = ValidationResultCollection.Success;

            // Only TermID is required. CourseID, every program choice and Month may be null and
            // still pass.
            if (!Parameters.TermID.HasValue)
                results.AddResult("TermID", "Please select a term!");
            
            return results;
        }
    }
}
