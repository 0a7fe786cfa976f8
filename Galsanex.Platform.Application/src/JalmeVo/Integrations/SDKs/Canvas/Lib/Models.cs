/*
 * Plain data shapes for talking to Canvas: the sign-in session and user, accounts, users and
 * courses to create, enrollment queries and results, grading periods, assignment groups, grading
 * standards, and, in a second namespace, per-student assignment analytics. The types hold only
 * settable properties; none of them keeps shared state or needs calls in any order.
 * Course.ToString is the only method with any behaviour. A few Newtonsoft.Json attributes change
 * the JSON key of a property or keep one out of the JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JalmeVo.Integrations.SDKs.Canvas.Lib.Models
{
    /// <summary>The tokens Canvas granted on sign-in and the user they belong to.</summary>
    public class OAuth2Session
    {
        /// <summary>
        /// Each argument is stored as given, with no checks, so null tokens or a null user pass
        /// straight through. Every property can still be changed after construction.
        /// </summary>
        public OAuth2Session(string accessToken, string refreshToken, int expiresIn, string tokenType, User authUser)
        {
            AccessToken = accessToken;
            RefreshToken = refreshToken;
            ExpiresIn = expiresIn;
            TokenType = tokenType;
            AuthUser = authUser;
        }

        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        /// <summary>
        /// Only the raw number is kept. No time of issue is stored beside it, so this object alone
        /// cannot tell whether the session has run out.
        /// </summary>
        public int ExpiresIn { get; set; }
        public string TokenType { get; set; }
        public User AuthUser { get; set; }
    }

    public class User
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Account
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A user to create; UniqueId is the login (an email), SisUserId ties it to the student.</summary>
    public class NewUser
    {
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string SortableName { get; set; }
        public string UniqueId { get; set; }
        public string SisUserId { get; set; }
        /// <summary>
        /// These three flags are plain bools, so any that is not set stays false.
        /// </summary>
        public bool SkipRegistration { get; set; }
        public bool TermsOfUse { get; set; }
        public bool SendConfirmation { get; set; }
    }

    public class Course
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so "no grading standard" (null) is kept apart from an id of 0.
        /// </summary>
        public int? GradingStandardId { get; set; }
        /// <summary>
        /// Newtonsoft reads and writes this property under the key "term" instead of its own name.
        /// </summary>
        [JsonProperty("term")]
        public EnrollmentTermRequest EnrollmentTerm { get; set; }

        public override string ToString()
        {
            // Null is treated as empty text here. For example, Name "Biology" with Id 12 gives
            // "Biology (12)", and a null Name gives " (12)".
            return String.Format("{0} ({1})", Name, Id);
        }
    }

    public class EnrollmentTermRequest
    {
        public string Name { get; set; }
        /// <summary>
        /// Null means no date was given, which is different from a default DateTime.
        /// </summary>
        public DateTime? StartAt { get; set; }
        public DateTime? EndAt { get; set; }
    }

    /// <summary>The fields of a course to create (Canvas "course[...]").</summary>
    public class NewCourseRequest
    {
        public string Name { get; set; }
        public string CourseCode { get; set; }
        public DateTime? StartAt { get; set; }
        public DateTime? EndAt { get; set; }
        /// <summary>
        /// The JSON key is "license" even though the property is spelled Licence.
        /// </summary>
        [JsonProperty("license")]
        public string Licence { get; set; }
        [JsonProperty("is_public")]
        public bool CanvasIsPublic { get; set; }
        public bool IsPublicToAuthUsers { get; set; }
        public bool PublicSyllabus { get; set; }
        public bool PublicSyllabusForAuthenticated { get; set; }
        public string PublicDescription { get; set; }
        public bool AllowStudentWikiEdits { get; set; }
        public bool AllowWikiComments { get; set; }
        public bool AllowStudentForumAttachments { get; set; }
        public bool OpenEnrollment { get; set; }
        public bool SelfEnrollment { get; set; }
        public bool RestrictEnrollmentsToCourseDates { get; set; }
        [JsonProperty("sis_course_id")]
        public string SISCourseId { get; set; }
        public bool HideFinalGrades { get; set; }
        public string CourseFormat { get; set; }
        public string DefaultView { get; set; }
        /// <summary>
        /// JsonIgnore keeps EnrollMe out of any JSON Newtonsoft writes, so it stays a flag on the
        /// object only.
        /// </summary>
        [JsonIgnore]
        public bool EnrollMe { get; set; }
    }

    /// <summary>Which enrollments of a course to list: one user's, one type's, one grading period's.</summary>
    public class EnrollmentRequest
    {
        public int CourseId { get; set; }
        /// <summary>
        /// A non-nullable int, so an unset UserId is 0 rather than absent.
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// This is free text, unlike Enrollment.Type, which must be one of the EnrollmentType
        /// members.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Null means the list is not limited to one grading period.
        /// </summary>
        public int? GradingPeriodId { get; set; }
    }

    public enum EnrollmentType
    {
        StudentEnrollment,
        TeacherEnrollment,
        TaEnrollment,
        DesignerEnrollment,
        ObserverEnrollment
    }

    public enum EnrollmentState
    {
        Active,
        Invited,
        Inactive
    }

    public class Enrollment
    {
        public int UserId { get; set; }
        public EnrollmentType Type { get; set; }
        public Grades Grades { get; set; }
    }

    public class Grades
    {
        public string FinalGrade { get; set; }
        /// <summary>
        /// The score is a number and the grade a separate string, and either can be missing. Null
        /// here means no score, not zero.
        /// </summary>
        public decimal? FinalScore { get; set; }
    }

    public class Permission
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
    }

    public class GradingPeriods
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IncludeGradingPeriod { get; set; }
    }

    /// <summary>The answer of a course's grading periods list.</summary>
    public class GradingPeriodsResponse
    {
        /// <summary>
        /// This stays null if the answer carries no list.
        /// </summary>
        public List<GradingPeriods> GradingPeriods { get; set; }
    }

    public class AssignmentGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<Assignment> Assignments { get; set; }
        public bool IncludeAssignmentGroup { get; set; }
    }

    public class Assignment
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class GradingStandard
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public List<GradingSchemeEntry> GradingScheme { get; set; }
    }

    /// <summary>A letter grade (Name) and the lowest fraction of the points (Value) that earns it.</summary>
    public class GradingSchemeEntry
    {
        public string Name { get; set; }
        /// <summary>
        /// For example, with entries A at 0.9 and B at 0.8, a result of 0.85 of the points meets
        /// B's lowest fraction but not A's.
        /// </summary>
        public decimal Value { get; set; }
    }
}

namespace JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Analytics
{
    /// <summary>One assignment of a student in the course analytics, with the student's submission.</summary>
    public class StudentAssignment
    {
        public int AssignmentId { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Null means no points value was given. It is kept apart from 0.
        /// </summary>
        public decimal? PointsPossible { get; set; }
        public Submission Submission { get; set; }
    }

    public class Submission
    {
        /// <summary>
        /// Score holds the number and Grade the text form. Both can be null when nothing has been
        /// graded.
        /// </summary>
        public decimal? Score { get; set; }
        public string Grade { get; set; }
    }
}
