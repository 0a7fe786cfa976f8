/*
 * A flat row that puts term, program, student and course fields side by side, with no behavior.
 */
using System;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class FlatCourseStudent
    {
        /// <summary>
        /// Most IDs and dates are nullable, so any of these parts can be absent from a row.
        /// </summary>
        public Guid? TermID { get; set; }
        public string TermTitle { get; set; }
        public DateTime? TermBeginDate { get; set; }
        public DateTime? TermEndDate { get; set; }
        public Guid? ProgramID { get; set; }
        public string ProgramTitle { get; set; }
        public string ProgramAbbreviation { get; set; }
        /// <summary>
        /// These two ints cannot be null and default to 0 when unset.
        /// </summary>
        public int ProgramOrder { get; set; }
        public int StudentProgramRowNumber { get; set; }
        public DateTime? StudentDob { get; set; }
        /// <summary>
        /// The date of birth is kept both as a value and as a string, and nothing here links the
        /// two.
        /// </summary>
        public string StudentDobString { get; set; }
        public Guid? StudentID { get; set; }
        public string StudentTitle { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentLastName { get; set; }
        public Guid? CourseID { get; set; }
        public string CourseTitle { get; set; }
        public string StudentNickName { get; set; }
    }
}
