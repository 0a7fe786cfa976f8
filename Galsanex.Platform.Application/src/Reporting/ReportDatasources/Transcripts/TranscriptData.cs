/*
 * Holds the data a transcript report is built from, as plain property bags with no logic or
 * validation of their own. TranscriptAdmission is the per-student root: it holds the person,
 * addresses, guardians and a list of TranscriptItem rows, and each row carries both standard and
 * college-admission GPA flags. TranscriptProgram groups TranscriptCourseLineItem rows with program
 * and department summaries. TranscriptProgramSummary holds credit and GPA totals and is marked for
 * XML serialization. No list property has an initializer, so every collection is null until the
 * filling code assigns it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Xml.XPath;
using Galsanex.Common;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts
{
    /// <summary>
    /// AdmissionID is a separate Guid beside the Admission reference, and TranscriptItem and
    /// TranscriptCourseLineItem carry the same field, so rows can be matched to their admission by
    /// value.
    /// </summary>
    public class TranscriptAdmission
    {
        public Guid AdmissionID { get; set; }
        public Admission Admission { get; set; }
        public Person Person { get; set; }
        public List<TranscriptItem> Items { get; set; }
        public List<Address> Addresses { get; set; }
        public List<Person> Guardians { get; set; }
        public String ClassOfTitle { get; set; }
        /// <summary>
        /// The graduation date is held as a string, so its format is whatever the filling code
        /// writes, and nothing here parses or compares it as a date.
        /// </summary>
        public String ClassOfGraduationDate { get; set; }
        public Address StudentAddress { get; set; }
        public Address StudentSecondaryAddress { get; set; }
        public String StudentIdentification { get; set; }
        public String GovernmentIdentification { get; set; }
        public String DiplomaTypeCode { get; set; }
        public String GraduationProgramOfStudyCode { get; set; }
        /// <summary>
        /// CurrentGradeLevel is a non-nullable int, so an unset value reads as 0, unlike the
        /// nullable ProgramGradeLevel on the row types.
        /// </summary>
        public int CurrentGradeLevel { get; set; }
        public bool IsGraduated { get; set; }
        /// <summary>
        /// Nullable, so a missing hours figure stays distinct from zero hours; the same property
        /// also appears on TranscriptItem, TranscriptProgram and TranscriptProgramSummary, and each
        /// is set independently.
        /// </summary>
        public decimal? CommunityServiceHours { get; set; }
    }

    /// <summary>
    /// Row type for TranscriptProgram.LineItems. It repeats the course, term, assessment and
    /// GPA-flag fields of TranscriptItem but drops the college-admission values and flags, the
    /// program and super-term titles, AssessmentEntryType and the object references.
    /// </summary>
    public class TranscriptCourseLineItem
    {
        public Guid AdmissionID { get; set; }

        public Guid ProgramID { get; set; }
        public Guid SuperTermID { get; set; }
        public Guid CourseID { get; set; }
        public Guid? MasterCourseID { get; set; }
        public string MasterCourseTitle { get; set; }
        public string MasterCourseNumber { get; set; }
        public string DepartmentTitle { get; set; }
        public int DepartmentOrder { get; set; }
        public Guid DepartmentID { get; set; }
        public string AdmissionNotes { get; set; }
        public string EnrollmentNotes { get; set; }

        public string ClassTitle { get; set; }
        public Guid TermID { get; set; }
        public string TermCode { get; set; }
        public string TermTranscriptAbbreviation { get; set; }
        public DateTime? TermBegins { get; set; }
        public Guid? AssessmentID { get; set; }
        public string AssessmentTitle { get; set; }
        public string AssessmentAbbreviation { get; set; }
        public decimal? AssessmentPercentWhenLetterGrade { get; set; }
        public decimal? AssessmentPercentageEntered { get; set; }

        /// <summary>
        /// AssessmentValue is non-nullable and defaults to 0, while AssessmentHonorsValue is
        /// nullable, so only the honors value can record that none was given.
        /// </summary>
        public decimal AssessmentValue { get; set; }
        public decimal? AssessmentHonorsValue { get; set; }
        public Guid? ClassAssessmentGroupID { get; set; }

        public string CourseProgramOfStudyCode { get; set; }
        public decimal CreditsEarned { get; set; }
        public decimal ClassCredits { get; set; }
        public bool ClassOnTranscript { get; set; }
        /// <summary>
        /// Separate booleans for class, registration, credit type and assessment each say whether a
        /// row counts toward GPA; nothing here combines them, so the consumer decides how they
        /// interact.
        /// </summary>
        public bool ClassInGPA { get; set; }
        public string ClassCourseNumber { get; set; }
        public bool RegOnTranscript { get; set; }
        public bool RegInGPA { get; set; }
        /// <summary>
        /// A decimal share of the class credit for this registration; this type does not fix
        /// whether it is a fraction or a percent, so that depends on the filling code.
        /// </summary>
        public decimal RegPercentOfCredit { get; set; }
        public bool CreditTypeInGPA { get; set; }
        public bool AssessmentInGPA { get; set; }
        public bool CreditTypeEarnCredit { get; set; }
        public bool IsHonors { get; set; }
        public bool IsWeighted { get; set; }
        public bool IsCollegePrep { get; set; }
        public bool IsRepeat { get; set; }
        public bool AssessmentEarnsCredit { get; set; }
        public Int32? ProgramGradeLevel { get; set; }
    }

    /// <summary>
    /// Flat transcript row that adds to the line-item fields: program and super-term titles, a
    /// program order, college-admission values and flags, and references to the Enrollment,
    /// Program, Terms and per-program Summary list.
    /// </summary>
    public class TranscriptItem
    {
        public Guid AdmissionID { get; set; }

        public Guid ProgramID { get; set; }
        public Guid SuperTermID { get; set; }
        public Guid CourseID { get; set; }
        public Guid? MasterCourseID { get; set; }
        public string MasterCourseTitle { get; set; }
        public string MasterCourseNumber { get; set; }
        public string SuperTermTitle { get; set; }
        /// <summary>
        /// Like ClassOfGraduationDate, the super-term begin date is text, so any ordering on it is
        /// string ordering, not date ordering.
        /// </summary>
        public string SuperTermBeginDate { get; set; }
        public string ProgramTitle { get; set; }
        public int? ProgramGradeLevel { get; set; }
        public int ProgramOrder { get; set; }
        public string DepartmentTitle { get; set; }
        public int DepartmentOrder { get; set; }
        public Guid DepartmentID { get; set; }
        public string AdmissionNotes { get; set; }
        public string EnrollmentNotes { get; set; }

        public string ClassTitle { get; set; }
        public Guid TermID { get; set; }
        public string TermCode { get; set; }
        public string TermTranscriptAbbreviation { get; set; }
        public DateTime? TermBegins { get; set; }
        public Guid? AssessmentID { get; set; }
        public string AssessmentTitle { get; set; }
        public string AssessmentAbbreviation { get; set; }
        public decimal? AssessmentPercentWhenLetterGrade { get; set; }
        public decimal? AssessmentPercentageEntered { get; set; }

        public decimal AssessmentValue { get; set; }
        public decimal? AssessmentHonorsValue { get; set; }
        /// <summary>
        /// College-admission counterparts of AssessmentValue and AssessmentHonorsValue; both are
        /// nullable, unlike AssessmentValue.
        /// </summary>
        public decimal? CollegeAdmissionAssessmentValue { get; set; }
        public decimal? CollegeAdmissionAssessmentHonorsValue { get; set; }

        public decimal CreditsEarned { get; set; }
        public decimal ClassCredits { get; set; }
        public bool ClassOnTranscript { get; set; }
        public bool ClassInGPA { get; set; }
        public bool ClassCollegeAdmissionInGPA { get; set; }
        public Guid? ClassAssessmentGroupID { get; set; }
        public string ClassCourseNumber { get; set; }
        public string CourseProgramOfStudyCode { get; set; }
        public bool RegOnTranscript { get; set; }
        public bool RegInGPA { get; set; }
        public bool RegCollegeAdmissionInGPA { get; set; }
        public decimal RegPercentOfCredit { get; set; }
        public bool CreditTypeInGPA { get; set; }
        public bool AssessmentInGPA { get; set; }
        public bool CreditTypeCollegeAdmissionInGPA { get; set; }
        public bool AssessmentCollegeAdmissionInGPA { get; set; }
        public bool CreditTypeEarnCredit { get; set; }
        public bool IsHonors { get; set; }
        public bool IsWeighted { get; set; }
        public bool IsCollegePrep { get; set; }
        public bool IsRepeat { get; set; }
        public bool AssessmentEarnsCredit { get; set; }
        public string AssessmentEntryType { get; set; }

        public Enrollment Enrollment { get; set; }
        public List<TranscriptProgramSummary> Summary { get; set; }
        public List<Term> Terms { get; set; }
        public Program Program { get; set; }
        public decimal? CommunityServiceHours { get; set; }
    }

    /// <summary>
    /// Per-program block carrying its own SuperTermID and title, total credits, a nullable GPA, and
    /// lists of full LineItems, ShortFormLineItems, and program and department summaries.
    /// </summary>
    public class TranscriptProgram
    {
        public Guid ProgramID { get; set; }
        public string Title { get; set; }
        public string ShortFormDisplay { get; set; }
        public string Abbreviation { get; set; }
        public int Order { get; set; }
        public string EnrollmentNotes { get; set; }
        public decimal TotalCreditsEarned { get; set; }
        public decimal? GPA { get; set; }
        public Guid SuperTermID { get; set; }
        public string SuperTermTitle { get; set; }
        public string SuperTermBeginDate { get; set; }
        public List<TranscriptCourseLineItem> LineItems { get; set; }
        public List<TranscriptMasterCourseLineItem> ShortFormLineItems { get; set; }
        public List<TranscriptProgramSummary> Summaries { get; set; }
        public List<TranscriptDepartmentSummary> DepartmentSummaries { get; set; }
        public bool IsOutside { get; set; }
        public string CourseHeaderTitle { get; set; }
        public string ProgramGPADescription { get; set; }

        public string ProgramTotalCreditsDesciprtion { get; set; }
        public decimal? CommunityServiceHours { get; set; }
    }

    /// <summary>
    /// XmlType fixes the type name and namespace that XmlSerializer writes for this class, so
    /// renaming the class leaves the serialized type unchanged, while editing the attribute changes
    /// it.
    /// </summary>
    [XmlType(TypeName = "TranscriptProgramSummary", Namespace = "https://www.jalmevo.com/schemas/TranscriptProgramSummary")]
    public class TranscriptProgramSummary
    {
        public decimal CreditsEarned { get; set; }
        public decimal? GPA { get; set; }
        /// <summary>
        /// Each GPA variant has its own credit total beside CreditsEarned; these totals are stored
        /// values, not derived from the GPA fields on this object.
        /// </summary>
        public decimal GPATotalCreditsUsed { get; set; }
        public decimal? WeightedGPA { get; set; }
        public decimal? CollegeAdmissionGPA { get; set; }
        public decimal CollegeAdmissionGPATotalCreditsUsed { get; set; }
        public decimal? CollegeAdmissionWeightedGPA { get; set; }
        public string ProgramTitle { get; set; }
        public string TermTitle { get; set; }
        /// <summary>
        /// Overall GPA fields sit beside the program and term GPA fields on the same object, all
        /// nullable, so a summary can carry a period value, an overall value, or both.
        /// </summary>
        public decimal? OverallGPA { get; set; }
        public decimal? WeightedOverallGPA { get; set; }
        public decimal? CollegeAdmissionOverallGPA { get; set; }
        public decimal? CollegeAdmissionWeightedOverallGPA { get; set; }
        public decimal? CommunityServiceHours { get; set; }
    }
}
