/*
 * Gives the site typed access to the Canvas REST API through a single shared AuthRepository.
 * Client creates one manager per area, and each manager builds a path under /api/v1 with its query
 * string and hands it to auth.Call. Call adds the configured base address and the session's token,
 * writes any body in snake_case, and reads the answer back as the requested type. An empty answer
 * comes back as null. Each request reads exactly one page; Link headers are never followed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Auth;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Models;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Analytics;
using Newtonsoft.Json.Linq;

namespace JalmeVo.Integrations.SDKs.Canvas.Lib
{
    /// <summary>The Canvas REST API (/api/v1) as the site uses it, reached through its signed-in connection.</summary>
    public class Client
    {
        /// <summary>
        /// All four managers hold this same AuthRepository. A session replaced on it, by
        /// Authenticate or by setting Session, is used by every manager's next call.
        /// </summary>
        public Client(AuthRepository auth)
        {
            Auth = auth;
            UsersManager = new UsersManager(auth);
            CoursesManager = new CoursesManager(auth);
            AccountsManager = new AccountsManager(auth);
            AnalyticsManager = new AnalyticsManager(auth);
        }

        public AuthRepository Auth { get; private set; }
        public UsersManager UsersManager { get; private set; }
        public CoursesManager CoursesManager { get; private set; }
        public AccountsManager AccountsManager { get; private set; }
        public AnalyticsManager AnalyticsManager { get; private set; }
    }

    public class UsersManager
    {
        private readonly AuthRepository auth;

        public UsersManager(AuthRepository auth)
        {
            this.auth = auth;
        }

        public User Get(string id)
        {
            // The id is URL-encoded, so characters such as '/' or '&' stay inside this one path
            // segment.
            return auth.Call<User>("GET", "/api/v1/users/" + HttpUtility.UrlEncode(id));
        }

        public IEnumerable<User> UserSearch(string searchTerm)
        {
            // No per_page is sent and only one request is made, so only the first page of matches
            // comes back.
            return auth.Call<List<User>>("GET", "/api/v1/accounts/self/users?search_term=" + HttpUtility.UrlEncode(searchTerm));
        }

        public User CreateNewUser(NewUser user)
        {
            // Canvas expects the body nested under "user" and "pseudonym". The converter turns
            // ShortName into short_name and omits null members, so fields that are not set are not
            // sent.
            return auth.Call<User>("POST", "/api/v1/accounts/self/users", new
            {
                user = new { user.Name, user.ShortName, user.SortableName, user.TermsOfUse, user.SkipRegistration },
                pseudonym = new { user.UniqueId, user.SisUserId, user.SendConfirmation }
            });
        }
    }

    public class CoursesManager
    {
        private readonly AuthRepository auth;

        public CoursesManager(AuthRepository auth)
        {
            this.auth = auth;
        }

        /// <summary>The signed-in user's courses where they have the given enrollment type (e.g. "teacher").</summary>
        public IEnumerable<Course> GetCourses(string enrollmentType)
        {
            // A single request asking for 100 per page, so at most that first page of courses is
            // returned.
            return auth.Call<List<Course>>("GET", "/api/v1/courses?per_page=100&enrollment_type=" + HttpUtility.UrlEncode(enrollmentType));
        }

        /// <summary>The course, with its enrollment term unless includeTerm is false.</summary>
        public Course Get(int courseId, bool includeTerm = true)
        {
            // For example, courseId 42 with includeTerm true asks for
            // /api/v1/courses/42?include[]=term.
            return auth.Call<Course>("GET", "/api/v1/courses/" + courseId + (includeTerm ? "?include[]=term" : ""));
        }

        /// <summary>The course's enrollments matching the request; null when there are none.</summary>
        public IEnumerable<Enrollment> GetEnrollment(EnrollmentRequest request, int page = 1, int perPage = 10)
        {
            // Filters are added only when set. For example, page 2, perPage 10, UserId 7 and no
            // Type or GradingPeriodId give ?page=2&per_page=10&user_id=7. A UserId of 0 means no
            // user filter.
            var query = "?page=" + page + "&per_page=" + perPage;
            if (request.UserId != 0) query += "&user_id=" + request.UserId;
            if (!String.IsNullOrEmpty(request.Type)) query += "&type[]=" + HttpUtility.UrlEncode(request.Type);
            if (request.GradingPeriodId.HasValue) query += "&grading_period_id=" + request.GradingPeriodId.Value;
            var enrollments = auth.Call<List<Enrollment>>("GET", "/api/v1/courses/" + request.CourseId + "/enrollments" + query);
            // A null answer and an empty list both become null, so callers test for null rather
            // than for Count.
            return enrollments == null || enrollments.Count == 0 ? null : enrollments;
        }

        public Enrollment EnrollUser(int courseId, int userId, string type, string state)
        {
            // The state is lowercased, and a null state is sent as an empty string because only
            // null members are omitted. A null type is omitted.
            return auth.Call<Enrollment>("POST", "/api/v1/courses/" + courseId + "/enrollments", new
            {
                enrollment = new { UserId = userId, Type = type, EnrollmentState = (state ?? "").ToLower() }
            });
        }

        public Enrollment EnrollUser(int courseId, int userId, EnrollmentType type, EnrollmentState state)
        {
            // The enum names are sent as written, and the state is lowercased by the string
            // overload.
            return EnrollUser(courseId, userId, type.ToString(), state.ToString());
        }

        public GradingPeriodsResponse GetGradingPeriods(int courseId, int page = 1, int perPage = 10)
        {
            return auth.Call<GradingPeriodsResponse>("GET", "/api/v1/courses/" + courseId + "/grading_periods?page=" + page + "&per_page=" + perPage);
        }

        /// <summary>A grading standard of the account (e.g. "self"); null when the course has none.</summary>
        public GradingStandard GetGradingStandard(int? gradingStandardId, string accountId)
        {
            // Without an id, null is returned and no request is made. accountId goes into the path
            // unencoded.
            if (!gradingStandardId.HasValue) return null;
            return auth.Call<GradingStandard>("GET", "/api/v1/accounts/" + accountId + "/grading_standards/" + gradingStandardId.Value);
        }

        public List<AssignmentGroup> GetAssignmentGroups(int courseId, bool includeAssignments, int? gradingPeriodId = null)
        {
            // For example, includeAssignments true with period 5 gives
            // ?per_page=100&include[]=assignments&grading_period_id=5. Only that first page is
            // read.
            var query = "?per_page=100";
            if (includeAssignments) query += "&include[]=assignments";
            if (gradingPeriodId.HasValue) query += "&grading_period_id=" + gradingPeriodId.Value;
            return auth.Call<List<AssignmentGroup>>("GET", "/api/v1/courses/" + courseId + "/assignment_groups" + query);
        }
    }

    public class AccountsManager
    {
        private readonly AuthRepository auth;

        public AccountsManager(AuthRepository auth)
        {
            this.auth = auth;
        }

        /// <summary>The accounts the signed-in user can administer.</summary>
        public IEnumerable<Account> GetAll()
        {
            // A single page of up to 100 accounts.
            return auth.Call<List<Account>>("GET", "/api/v1/accounts?per_page=100");
        }

        /// <summary>The signed-in user's permissions on the account, each with whether it is enabled.</summary>
        public List<Permission> GetPermissionsForCurrentUser()
        {
            // Canvas answers with one JSON object whose property names are the permissions. It is
            // read as a JObject so that any set of names can be taken.
            var answer = auth.Call<JObject>("GET", "/api/v1/accounts/self/permissions");
            // An empty answer gives an empty list, not null.
            if (answer == null) return new List<Permission>();
            // A permission is enabled only when its value is the JSON boolean true. A string
            // "true", null or any other type counts as disabled.
            return answer.Properties().Select(p => new Permission() { Name = p.Name, Enabled = p.Value.Type == JTokenType.Boolean && (bool)p.Value }).ToList();
        }

        public Course CreateNewCourse(NewCourseRequest course)
        {
            // The top-level enroll_me value is taken from the request's EnrollMe.
            return auth.Call<Course>("POST", "/api/v1/accounts/self/courses", new { Course = course, EnrollMe = course.EnrollMe });
        }

        /// <summary>Ends the signed-in session at Canvas (the access token is given up).</summary>
        public void ExpireSession()
        {
            // The answer is discarded. The Session on the shared AuthRepository is left unchanged,
            // so later calls still send the same token until Session is replaced.
            auth.Call<JObject>("DELETE", "/login/oauth2/token");
        }
    }

    public class AnalyticsManager
    {
        private readonly AuthRepository auth;

        public AnalyticsManager(AuthRepository auth)
        {
            this.auth = auth;
        }

        public IEnumerable<StudentAssignment> GetStudentAssignments(string courseId, string userId)
        {
            return auth.Call<List<StudentAssignment>>("GET", "/api/v1/courses/" + HttpUtility.UrlEncode(courseId) + "/analytics/users/" + HttpUtility.UrlEncode(userId) + "/assignments");
        }
    }
}
