/*
 * Data shapes for transcripts that put a school's own graded classes beside transfer credit from
 * outside schools. One shared parameter class and one shared base transcript carry the student,
 * school and overall summary fields. Four namespaces each derive an empty parameter class and a
 * transcript with its own grouping: by core requirement area, by department, by program and school
 * year with term columns, and by program and school year split by department. In the column
 * layouts, an assessment belongs under the column whose TermID equals its own TermID.
 */
using System;
using System.Collections.Generic;

namespace JalmeVo.APIs.Reports.Transcripts.TransferCredit
{
    /// <summary>
    /// The parameters of the transcripts with transfer credit: the term and program gathered, and
    /// whether the chosen GPA is stored on each admission and the class ranks recalculated.
    /// </summary>
    public class TranscriptAdmissionParameters
    {
        /// <summary>
        /// The run methods pass this term and this program to TranscriptsQuery.GetTranscriptItems
        /// when gathering admissions; the core requirement run also matches core requirement joins
        /// on RunForProgramID.
        /// </summary>
        public Guid? GatherTermID { get; set; }
        public Guid? RunForProgramID { get; set; }
        public bool? UpdateOverallGPAInStudentRecord { get; set; }
        public string SelectGPAToStoreInStudentRecord { get; set; }
        public bool? RecalculateClassRanks { get; set; }
    }

    /// <summary>A regular and a weighted GPA.</summary>
    public class GPAValues
    {
        /// <summary>
        /// Summary sets both values to null when no class and no outside year carries a GPA, and to
        /// 0 when some do but the credits they count add up to zero.
        /// </summary>
        public decimal? RegularGPA { get; set; }
        public decimal? WeightedGPA { get; set; }
    }

    /// <summary>Credits earned with the GPA and the college admissions (academic) GPA.</summary>
    public class TranscriptSummary
    {
        /// <summary>
        /// In the overall summary this includes the credits of every outside course, even from
        /// outside years left out of the GPA; in a core requirement area it adds each linked
        /// transfer assessment's CreditsWorth.
        /// </summary>
        public decimal CreditsEarned { get; set; }
        public GPAValues GPA { get; set; }
        public GPAValues CollegeAdmissionsGPA { get; set; }
    }

    /// <summary>The school as the transcript header shows it.</summary>
    public class SchoolInfo
    {
        public string PhoneNumber { get; set; }
        public string SchoolAddressForDisplay { get; set; }
    }

    /// <summary>A term column of a course table: its term, when it begins and its header text.</summary>
    public class TermColumnBase
    {
        /// <summary>
        /// For an outside school year this holds the outside term's ID, so it still matches the
        /// TermID of that year's assessments.
        /// </summary>
        public Guid TermID { get; set; }
        /// <summary>
        /// Taken from the class's TermBegins or the outside term's begin date; the runs do not sort
        /// columns by it, so columns keep the order in which their terms first appear.
        /// </summary>
        public DateTime? BeginDate { get; set; }
        /// <summary>
        /// The term's transcript abbreviation, or its TermCode when that is null; for an outside
        /// term, its abbreviation.
        /// </summary>
        public string ColumnHeaderDisplay { get; set; }
    }

    /// <summary>A course's assessment in one term column.</summary>
    public class TermAssessmentBase
    {
        /// <summary>
        /// Equal to the TermID of a column in the same group; a course has one entry per class, so
        /// one course can fill several columns.
        /// </summary>
        public Guid TermID { get; set; }
        public string AssessmentDisplay { get; set; }
    }

    /// <summary>What every transcript with transfer credit shows of the student and the school.</summary>
    public class TranscriptBase
    {
        public Guid AdmissionID { get; set; }
        public Guid PersonID { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentLastName { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Set in short date format, and only when the admission has an admitted date;
        /// GraduationDate follows the same rule.
        /// </summary>
        public string AdmissionDate { get; set; }
        /// <summary>
        /// "N/A" when the person has no date of birth; stays null when the admission has no person.
        /// </summary>
        public string DateOfBirth { get; set; }
        /// <summary>
        /// "M" gives "Male", "NB" gives "Non-Binary", and any other value, null included, gives
        /// "Female".
        /// </summary>
        public string Gender { get; set; }
        public string GraduationDate { get; set; }
        public string WithdrawDate { get; set; }
        public string GuardianForDisplay { get; set; }
        public string StudentPrimaryAddressForDisplay { get; set; }
        public decimal? OverallCommunityServiceHours { get; set; }
        public TranscriptSummary OverallSummary { get; set; }
        public SchoolInfo SchoolInfo { get; set; }
        /// <summary>
        /// The local date at the time the transcript is filled, in short date format.
        /// </summary>
        public string TodaysDateShort { get; set; }
        public string TranscriptMessage { get; set; }
        public string TranscriptNotes { get; set; }
        /// <summary>
        /// The distinct non-empty enrollment notes of the admission's classes, joined with "; ".
        /// </summary>
        public string EnrollmentTranscriptNotes { get; set; }
        /// <summary>
        /// True when at least one outside course was gathered for the student.
        /// </summary>
        public bool HasTransferCourses { get; set; }
        /// <summary>
        /// The distinct non-empty outside school names, joined with ", ".
        /// </summary>
        public string OutsideSchoolNamesForDisplay { get; set; }
    }
}

namespace JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByCoreRequirement
{
    public class TranscriptAdmissionParameters : TransferCredit.TranscriptAdmissionParameters { }

    /// <summary>A transcript grouped by core requirement area.</summary>
    public class TranscriptByCoreRequirement : TranscriptBase
    {
        /// <summary>
        /// Kept in the areas' Order, with one entry per area even when the area has no lines.
        /// </summary>
        public List<CoreRequirementAreaGroup> CoreRequirementAreas { get; set; }
    }

    public class CoreRequirementAreaGroup
    {
        public string CoreRequirementAreaTitle { get; set; }
        /// <summary>
        /// Its GPA comes from the school's own classes only; credits from linked transfer
        /// assessments are added to CreditsEarned.
        /// </summary>
        public TranscriptSummary CoreRequirementSummary { get; set; }
        public List<CourseLineGroup> Courses { get; set; }
    }

    /// <summary>One course line of a core requirement area; in-progress courses print in italics.</summary>
    public class CourseLineGroup
    {
        public string CourseTitleDisplay { get; set; }
        /// <summary>
        /// Credits formatted to two decimals, so 0.5 prints as "0.50".
        /// </summary>
        public string CreditDisplay { get; set; }
        public string AssessmentDisplay { get; set; }
        /// <summary>
        /// The program title for the school's own classes, or the outside school's name for
        /// transfer lines.
        /// </summary>
        public string ProgramDisplay { get; set; }
        public string TermDisplay { get; set; }
        public string SuperTermDateDisplay { get; set; }
        public bool IsInProgress { get; set; }
    }
}

namespace JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartment
{
    public class TranscriptAdmissionParameters : TransferCredit.TranscriptAdmissionParameters { }

    /// <summary>A transcript grouped by department.</summary>
    public class TranscriptByDepartment : TranscriptBase
    {
        public List<DepartmentGroup> Departments { get; set; }
    }

    public class DepartmentGroup
    {
        public string Title { get; set; }
        /// <summary>
        /// Own classes come first and transfer rows after them, because the rows are grouped in the
        /// order they were built.
        /// </summary>
        public List<CourseAssessment> CourseAssessments { get; set; }
    }

    /// <summary>One course's assessment; transfer credit rows print in italics.</summary>
    public class CourseAssessment
    {
        public string CourseTitle { get; set; }
        public decimal CreditsEarned { get; set; }
        public string AssessmentDisplay { get; set; }
        public string ProgramAbbreviation { get; set; }
        /// <summary>
        /// For a transfer row, the code of the school year the outside year is linked to; TermCode
        /// then holds the outside year's abbreviation.
        /// </summary>
        public string SuperTermCode { get; set; }
        public string TermCode { get; set; }
        public bool IsTransferCredit { get; set; }
    }
}

namespace JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm
{
    public class TranscriptAdmissionParameters : TransferCredit.TranscriptAdmissionParameters { }
    public class TermColumn : TermColumnBase { }
    public class TermAssessment : TermAssessmentBase { }

    /// <summary>A transcript grouped by program and school year, each with its term columns.</summary>
    public class TranscriptByProgramAndSuperTerm : TranscriptBase
    {
        public List<ProgramAndSuperTermGroup> ProgramAndSuperTerms { get; set; }
    }

    public class ProgramAndSuperTermGroup
    {
        /// <summary>
        /// True for groups built from outside school years; these always come after every group of
        /// the school's own classes.
        /// </summary>
        public bool IsTransferCredit { get; set; }
        /// <summary>
        /// Set only on transfer credit groups.
        /// </summary>
        public string SchoolName { get; set; }
        public string ProgramTitle { get; set; }
        public string SuperTermTitle { get; set; }
        public List<TermColumn> TermColumns { get; set; }
        public List<CourseGroup> Courses { get; set; }
        public TranscriptSummary ProgramAndSuperTermSummary { get; set; }
    }

    public class CourseGroup
    {
        public string Title { get; set; }
        public string CourseNumber { get; set; }
        /// <summary>
        /// The credits the classes earned, by GatheredTranscript.CreditsOf; CreditsAttempted adds
        /// up their full class credits, and transfer courses leave it at 0.
        /// </summary>
        public decimal CreditsEarned { get; set; }
        public decimal CreditsAttempted { get; set; }
        /// <summary>
        /// True when any class of the course is honors; always false for transfer courses.
        /// </summary>
        public bool IsHonors { get; set; }
        public List<TermAssessment> TermAssessments { get; set; }
    }
}

namespace JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartmentAndProgramAndSuperTerm
{
    public class TranscriptAdmissionParameters : TransferCredit.TranscriptAdmissionParameters { }
    public class TermColumn : TermColumnBase { }
    public class TermAssessment : TermAssessmentBase { }

    /// <summary>A transcript grouped by program and school year, then by department.</summary>
    public class TranscriptByDepartmentAndProgramAndSuperTerm : TranscriptBase
    {
        /// <summary>
        /// Own program and school year groups first, then one group per outside school year.
        /// </summary>
        public List<DepartmentAndProgramAndSuperTermGroup> DepartmantAndProgramAndSuperTerms { get; set; }
    }

    public class DepartmentAndProgramAndSuperTermGroup
    {
        public bool IsTransferCredit { get; set; }
        public string SchoolName { get; set; }
        public string ProgramTitle { get; set; }
        public string SuperTermTitle { get; set; }
        public List<TermColumn> TermColumns { get; set; }
        public List<DepartmentAndCourseGroup> DepartmentAndCourses { get; set; }
        public TranscriptSummary ProgramAndSuperTermSummary { get; set; }
    }

    public class DepartmentAndCourseGroup
    {
        public string DepartmentTitle { get; set; }
        /// <summary>
        /// True for department groups built from an outside school year's courses.
        /// </summary>
        public bool IsTransfer { get; set; }
        public List<CourseGroup> Courses { get; set; }
    }

    public class CourseGroup
    {
        public string Title { get; set; }
        public string CourseNumber { get; set; }
        public decimal CreditsEarned { get; set; }
        public decimal CreditsAttempted { get; set; }
        public bool IsHonors { get; set; }
        public List<TermAssessment> TermAssessments { get; set; }
    }
}
