/*
 * Holds transcript summary rows per department and program. It tracks class credits, earned
 * credits and the credits counted toward GPA, along with plain, weighted and college-admission GPA
 * values. A department summary nests a list of program summaries and carries ordering fields for
 * sorting.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting
{
    public class TranscriptDepartmentSummary
    {
        public decimal ClassCredits { get; set; }
        public decimal CreditsEarned { get; set; }
        /// <summary>
        /// The GPA values here are nullable, so null can mean no value, whereas the
        /// program-department type below always holds a number.
        /// </summary>
        public decimal? GPA { get; set; }
        public decimal? CollegeAdmissionGPA { get; set; }
        public string DepartmentTitle { get; set; }
        /// <summary>
        /// DepartmentOrder and ProgramOrder are plain integers that callers can sort by.
        /// </summary>
        public int DepartmentOrder { get; set; }
        public decimal GPACredits { get; set; }
        public decimal CollegeAdmissionGPACredits { get; set; }
        public string AverageAssessmentAbbrev { get; set; }
        public string CollegeAdmissionAverageAssessmentAbbrev { get; set; }
        public string ProgramTitle { get; set; }
        public Guid ProgramID { get; set; }
        public int ProgramOrder { get; set; }
        public List<TranscriptProgramSummary> Summary { get; set; }
        public decimal? WeightedGPA { get; set; }
        public decimal? CollegeAdmissionWeightedGPA { get; set; }
        public String EnrollmentNotes { get; set; }
    }

    /// <summary>
    /// A smaller shape with non-nullable GPA fields and no ordering or nested summary list.
    /// </summary>
    public class TranscriptProgramDepartmentSummary
    {
        public decimal ClassCredits { get; set; }
        public decimal CreditsEarned { get; set; }
        public decimal GPA { get; set; }
        public decimal WeightedGPA { get; set; }
        public decimal GPACredits { get; set; }
        public string ProgramTitle { get; set; }
        public String EnrollmentNotes { get; set; }
    }
}
