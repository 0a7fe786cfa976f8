/*
 * Defines the record layouts of a fixed-format transcript export: header, school, student, term,
 * course and college-exam records. Each class has a RecordID whose getter returns one constant
 * two-character code and whose setter discards any assigned value. Assignment therefore compiles
 * and runs, but the code never changes. Every other field is a string whose maximum width is
 * declared with StringLength. Dates, counts, grades and averages are all held as text, already in
 * the form the layout expects.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.XAPTranscript
{
    /// <summary>
    /// A course record, coded "04", carrying credit hours, the grade awarded and course indicator
    /// flags.
    /// </summary>
    public class XAPCourseRecord
    {
        public string RecordID
        {
            // Always "04"; the empty setter makes any assignment a no-op.
            get { return "04"; }
            set { }
        }
        [StringLength(7)]
        public string CourseAcademicCreditHours { get; set; }
        [StringLength(7)]
        public string CourseAcademicCreditHoursEarned { get; set; }
        [StringLength(3)]
        public string AcademicGradeAwarded { get; set; }
        /// <summary>
        /// The one-character indicator fields hold a single flag character each.
        /// </summary>
        [StringLength(1)]
        public string CourseHonorsIndicator { get; set; }
        [StringLength(1)]
        public string CourseCollegePrepIndicator { get; set; }
        [StringLength(60)]
        public string CourseTitle { get; set; }
        [StringLength(30)]
        public string CourseNumber { get; set; }
        [StringLength(1)]
        public string CourseRepeatIndicator { get; set; }
        [StringLength(50)]
        public string CourseSubjectArea { get; set; }
        [StringLength(10)]
        public string CreditQualifierIndicator { get; set; }
        [StringLength(10)]
        public string OtherHighSchoolIndicator { get; set; }
        [StringLength(50)]
        public string ProgramofStudy { get; set; }
        [StringLength(15)]
        public string WeightingIndicator { get; set; }
    }

    /// <summary>
    /// A college-exam record, coded "05", holding a test name, a date, a score, a subtest name and
    /// a note.
    /// </summary>
    public class XAPCollegeExamRecord
    {
        public string RecordID
        {
            get { return "05"; }
            set { }
        }
        [StringLength(60)]
        public string TestName { get; set; }
        /// <summary>
        /// TestDate allows six characters, while StartDate, EndDate and the student dates allow
        /// eight.
        /// </summary>
        [StringLength(6)]
        public string TestDate { get; set; }
        [StringLength(80)]
        public string TestScore { get; set; }
        [StringLength(60)]
        public string SubtestName { get; set; }
        [StringLength(80)]
        public string TestNote { get; set; }
    }

    /// <summary>
    /// A term record, coded "03", naming the school, the term and its dates.
    /// </summary>
    public class XAPTermRecord
    {
        public string RecordID
        {
            get { return "03"; }
            set { }
        }
        [StringLength(60)]
        public string SchoolName { get; set; }
        [StringLength(6)]
        public string SessionDate { get; set; }
        [StringLength(2)]
        public string StudentLevel { get; set; }
        [StringLength(60)]
        public string TermName { get; set; }
        [StringLength(8)]
        public string StartDate { get; set; }
        [StringLength(8)]
        public string EndDate { get; set; }
    }

    /// <summary>
    /// A student record, coded "02", with identity, address, academic standing, enrollment dates,
    /// parent contact and counselor fields.
    /// </summary>
    public class XAPStudentRecord
    {
        public string RecordID
        {
            get { return "02"; }
            set { }
        }
        [StringLength(1)]
        public string RemoveStudentIndicator { get; set; }
        [StringLength(30)]
        public string StudentID { get; set; }
        /// <summary>
        /// Limited to 11 characters.
        /// </summary>
        [StringLength(11)]
        public string StudentSocialSecurityNumber { get; set; }
        [StringLength(60)]
        public string StudentLastName { get; set; }
        [StringLength(60)]
        public string StudentFirstName { get; set; }
        [StringLength(60)]
        public string StudentMiddleName { get; set; }
        [StringLength(20)]
        public string StudentAddress { get; set; }
        [StringLength(30)]
        public string StudentCity { get; set; }
        [StringLength(2)]
        public string StudentState { get; set; }
        [StringLength(15)]
        public string StudentZipCode { get; set; }
        [StringLength(80)]
        public string StudentPhoneNumber { get; set; }
        [StringLength(8)]
        public string DateofBirth { get; set; }
        [StringLength(1)]
        public string GenderCode { get; set; }
        [StringLength(80)]
        public string RaceEthnicity { get; set; }
        [StringLength(4)]
        public string HighSchoolGraduationDate { get; set; }
        [StringLength(2)]
        public string CurrentGradeLevel { get; set; }
        /// <summary>
        /// Each of the A and B averages has its own 80-character label property further down. This
        /// lets the record state what each average measures.
        /// </summary>
        [StringLength(7)]
        public string GradePointAverageA { get; set; }
        [StringLength(7)]
        public string GradePointAverageB { get; set; }
        [StringLength(4)]
        public string ClassRank { get; set; }
        [StringLength(5)]
        public string ClassSize { get; set; }
        /// <summary>
        /// ClassRank2 has the same four-character width as ClassRank.
        /// </summary>
        [StringLength(4)]
        public string ClassRank2 { get; set; }
        [StringLength(8)]
        public string EnterDate { get; set; }
        [StringLength(8)]
        public string LeaveDate { get; set; }
        [StringLength(8)]
        public string GraduationDate { get; set; }
        [StringLength(60)]
        public string ParentName { get; set; }
        [StringLength(55)]
        public string ParentAddress1 { get; set; }
        [StringLength(55)]
        public string ParentAddress2 { get; set; }
        [StringLength(30)]
        public string ParentCity { get; set; }
        [StringLength(2)]
        public string ParentStateCode { get; set; }
        [StringLength(15)]
        public string ParentZipCode { get; set; }
        [StringLength(80)]
        public string ParentPhoneNumber { get; set; }
        [StringLength(80)]
        public string StudentsCounselorName { get; set; }
        [StringLength(3)]
        public string StudentStatus { get; set; }
        [StringLength(3)]
        public string DiplomaType { get; set; }
        [StringLength(3)]
        public string GraduationProgramofStudy { get; set; }
        [StringLength(80)]
        public string GradePointAverageALabel { get; set; }
        [StringLength(80)]
        public string GradePointAverageBLabel { get; set; }
    }

    /// <summary>
    /// A school record, coded "01", holding the school's code, name and contact details.
    /// </summary>
    public class XAPSchoolRecord
    {
        public string RecordID
        {
            get { return "01"; }
            set { }
        }
        [StringLength(7)]
        public string SchoolCEEBCode { get; set; }
        [StringLength(60)]
        public string SchoolName { get; set; }
        [StringLength(55)]
        public string SchoolAddress { get; set; }
        [StringLength(30)]
        public string SchoolCity { get; set; }
        [StringLength(2)]
        public string SchoolState { get; set; }
        [StringLength(15)]
        public string SchoolZipCode { get; set; }
        [StringLength(80)]
        public string SchoolPhone { get; set; }
        [StringLength(80)]
        public string SchoolFax { get; set; }
    }

    /// <summary>
    /// The header record: both RecordID and LayoutVersion return fixed values and ignore
    /// assignment. Only ExtractDate is settable.
    /// </summary>
    public class XAPHeaderRecord
    {
        public string RecordID
        {
            get { return "HR"; }
            set { }
        }
        public string LayoutVersion
        {
            get { return "XSTFF1.1"; }
            set { }
        }
        /// <summary>
        /// Eight characters wide, the same width as the term and student date fields.
        /// </summary>
        [StringLength(8)]
        public string ExtractDate { get; set; }
    }
}
