using System;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Courses
{
    /// <summary>
    /// Datasource for the course schedule report; each instance is one output row and the nested
    /// Parameters holds the inputs.
    /// </summary>
    public class CourseScheduleQuery : GalsanexReportDatasourceBase<CourseScheduleQuery.Parameters, CourseScheduleQuery>
    {
        public class Parameters
        {           
            public Guid? GatherTermID { get; set; }
            public Guid? RunForProgramID { get; set; }
            public Guid? AdmissionID { get; set; }
        }

        /// <summary>
        /// Term and program are both required. Every missing one is reported, each keyed by its
        /// property name. AdmissionID is not checked.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(CourseScheduleQuery.Parameters Parameters)
        {
            var Collection = ValidationResultCollection.Success;

            if (!Parameters.GatherTermID.HasValue)
            {
                Collection.AddResult(nameof(Parameters.GatherTermID), "Please provide a term");
            }
            if (!Parameters.RunForProgramID.HasValue)
            {
                Collection.AddResult(nameof(Parameters.RunForProgramID), "Please provide a program");
            }

            return Collection;
        }

        public Guid? StudentID { get; set; }
        public string StudentNameDisplay { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string TermTitle { get; set; }
        public string ProgramTitle { get; set; }
        public int DepartmentOrder { get; set; }
        public string DepartmentTitle { get; set; }
        public Guid DepartmentID { get; set; }
        public string CourseTitle { get; set; }
        public decimal CourseCredits { get; set; }
        public string SchoolTitle { get; set; }
        public string SchoolAddressDisplay { get; set; }
        public string ClassOfTitle { get; set; }
        public string Graduated { get; set; }
        public string DateOfBirth { get; set; }
    }
}
