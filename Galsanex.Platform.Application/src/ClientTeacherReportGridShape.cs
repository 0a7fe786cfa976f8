/*
 * Carries one row of a teacher's report grid: the student and person, the enrollment and course
 * section, and flags for which reports, certificates and previews apply. It has only
 * auto-properties and no behavior, so whatever fills it must set every value it needs.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// One row of the teacher's report selection: a student's enrollment in the course and what can
    /// be printed for it.
    /// </summary>
    public class ClientTeacherReportGridShape
    {
        public string ActiveStatus { get; set; }
        public bool CanDownloadCertificate { get; set; }
        public string CourseCode { get; set; }
        public string CourseTitle { get; set; }
        public string CourseSectionCode { get; set; }
        public bool CoverPagePrinting { get; set; }
        public Guid? DefaultProgramID { get; set; }
        public bool EmailAvailability { get; set; }
        /// <summary>
        /// Nullable IDs such as this one are null when unset, while the non-nullable PersonID and
        /// StudentID default to Guid.Empty.
        /// </summary>
        public Guid? EnrollmentID { get; set; }
        /// <summary>
        /// Several values come in pairs, such as EnrollmentTypeText with EnrollmentTypeValue or
        /// FreeReceiveUnits with FreeReceiveUnitsText. Nothing here keeps the two halves of a pair
        /// in step.
        /// </summary>
        public string EnrollmentTypeText { get; set; }
        public string EnrollmentTypeValue { get; set; }
        public int? ExigoClientID { get; set; }
        public int? ExigoCustomerID { get; set; }
        public int? ExigoCustomerTypeID { get; set; }
        public bool FinalGradePosting { get; set; }
        public string FirstName { get; set; }
        public string FixItItem { get; set; }
        public int FreeReceiveUnits { get; set; }
        public string FreeReceiveUnitsText { get; set; }
        public int FreeServicePickupUnits { get; set; }
        public string FreeServicePickupUnitsText { get; set; }
        public string FullStudentName { get; set; }
        public string GradeLevelDescription { get; set; }
        public bool GrantsContextCredit { get; set; }
        public string GroupText { get; set; }
        /// <summary>
        /// IsRosterCompleted and RosterCompleted are separate properties, and nothing here links
        /// them.
        /// </summary>
        public bool IsRosterCompleted { get; set; }
        public string Canvas { get; set; }
        public string LastName { get; set; }
        public Guid? LegalEntityID { get; set; }
        public string LegalEntityText { get; set; }
        public bool LoginProvisioned { get; set; }
        public string NotificationItem { get; set; }
        public string ParentNameText { get; set; }
        public string Password { get; set; }
        public string PersonReferenceLogic { get; set; }
        public Guid PersonID { get; set; }
        /// <summary>
        /// This single ID is independent of the PlannedAssessmentIDs and PlannedAssessmentTitles
        /// lists. Those lists have no initializer, so they are null until assigned, and nothing
        /// here ties a title to an ID by position.
        /// </summary>
        public Guid? PlannedAssessmentID { get; set; }
        public List<Guid> PlannedAssessmentIDs { get; set; }
        public List<string> PlannedAssessmentTitles { get; set; }
        public bool PreviewCertificate { get; set; }
        public bool PreviewNoCoverPagePDFReport { get; set; }
        public bool PreviewPDFReport { get; set; }
        public string ProgramYearTitle { get; set; }
        public bool ReceiveContextCredit { get; set; }
        public Guid? RegistrationID { get; set; }
        public string Report { get; set; }
        public bool ReportAvailability { get; set; }
        public bool ReportExHidden { get; set; }
        /// <summary>
        /// Held as a string, so any date formatting must happen before it is set.
        /// </summary>
        public string ReportDueDate { get; set; }
        public bool RosterCompleted { get; set; }
        public string RosterText { get; set; }
        public string TeacherResponsibility { get; set; }
        public bool ServicePickupContextCredit { get; set; }
        public Guid? StudentEnrollID { get; set; }
        public string StudentEnrollCode { get; set; }
        public Guid StudentID { get; set; }
        public bool TeacherDashboardOnJalmeVo { get; set; }
        public string UserName { get; set; }
    }
}
