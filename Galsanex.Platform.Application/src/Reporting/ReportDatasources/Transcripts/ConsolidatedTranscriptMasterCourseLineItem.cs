/*
 * Data holders for a consolidated transcript line. Each line names a course or master course, its
 * earned credits and honors flag, and owns a list of per-term entries. Each entry carries term and
 * course identity and the assessment as display text, abbreviation, or a percentage, either
 * entered or tied to a letter grade. These classes contain no logic.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts
{
    public class TranscriptMasterCourseTerm
    {
        public Guid TermID { get; set; }
        public int TermOrder { get; set; }
        public Guid CourseID { get; set; }
        public string CourseNumber { get; set; }
        public string CourseTitle { get; set; }
        public decimal CourseCredits { get; set; }
        public string TermAbbreviation { get; set; }
        public string AssessmentDisplay { get; set; }
        public Guid? AssessmentID { get; set; }
        public string AssessmentAbbreviation { get; set; }
        /// <summary>
        /// Both percentages are nullable, so an entry may carry either one, both, or neither.
        /// </summary>
        public Decimal? AssessmentPercentWhenLetterGrade { get; set; }
        public Decimal? AssessmentPercentageEntered { get; set; }
        public Guid? ClassAssessmentGroupID { get; set; }
        public bool IsCourseNumber { get; set; }
        public string AssessmentPercentageAsLetterGrade { get; set; }
        public string DepartmentTitle { get; set; }
    }

    /// <summary>
    /// TermAssessments has no initializer, so it is null until a caller assigns a list.
    /// </summary>
    public class TranscriptMasterCourseLineItem
    {
        public Guid? CourseOrMasterCourseID { get; set; }
        public string CourseTitle { get; set; }
        public string CourseNumber { get; set; }
        public decimal CreditsEarned { get; set; }
        public bool IsHonors { get; set; }
        public List<TranscriptMasterCourseTerm> TermAssessments { get; set; }
        public bool DoAverage { get; set; }
        public Guid? AssessmentGroupID { get; set; }
    }
}
