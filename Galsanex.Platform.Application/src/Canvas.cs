/*
 * Links platform courses and students to Canvas through the JalmeVo Canvas SDK client returned by
 * CanvasClient.Current. Links between local records and Canvas objects are stored as
 * IntegrationData rows. Each row holds the local parent id, the full name of the matching SDK
 * model type as its Namespace, a Key of "id" or "login_id", and a string Value.
 * CreateCourseAndRegisterStudents and AddRegistrationToCanvas create Canvas courses, users and
 * enrollments and write these rows. GetForRoster, GetGradeSummary and GetFinalAssessment read the
 * rows back to query Canvas. The enrollment flows gather problems in a ValidationResultCollection,
 * while the grade paths throw exceptions; local database reads open a fresh PlatformDataContext
 * for each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalmeVo.Integrations.SDKs.Canvas.Lib;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Auth;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Config;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Models;
using System.Configuration;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using JalmeVo.Common;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Analytics;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using CanvasEnrollment = JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Enrollment;

namespace Galsanex.Platform.Application
{
    public partial class Canvas
    {
        /// <summary>
        /// Each read builds a new data context from IntegrationData, so every caller owns the
        /// instance it gets and must dispose it, as the using blocks below do; the property never
        /// hands out a shared context.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // The "as" cast gives null rather than throwing when the context is not a
                // PlatformDataContext, so a caller would then fail at its first query instead of
                // here.
                return new IntegrationData().GetDataContext() as PlatformDataContext;

            }
        }

        /// <summary>
        /// Nested holder for the SDK Client used by every Canvas call in this file; callers only
        /// use the static Current property.
        /// </summary>
        public class CanvasClient
        {
            private Client Client;

            /// <summary>
            /// Reads the "Canvas.Client" entry from the ASP.NET cache of the current request, so it
            /// depends on System.Web.HttpContext.Current being present, which holds only while a
            /// web request is being handled.
            /// </summary>
            public static Client Current
            {
                get
                {
                    var client = (System.Web.HttpContext.Current.Cache["Canvas.Client"]) as Client;
                    throw new Exception("Canvas Not Implemented Error");
                }
            }
        }

        public partial class App
        {
            /// <summary>
            /// The two public static strings are joined with a space whenever no Canvas connection
            /// is available, both in exception messages and in the text GetGradeSummary returns;
            /// they are mutable fields, so any assignment changes every later message.
            /// </summary>
            public static String CANVAS_NO_AUTH_MESSAGE = "Canvas Connection has not been established.";
            public static String CANVAS_NO_AUTH_INSTRUCTIONS = "In the portal, under the teacher tab, select a course from 'Current Courses' and head to the Canvas tab.";

            /// <summary>
            /// Returns if Canvas is configured to work with this site
            /// </summary>
            /// <returns></returns>
            public static Boolean CanvasConfiguredForSite()
            {
                // All five values come from the appSettings section under keys with the SDK's
                // namespace prefix; the method only checks that they exist and never checks their
                // format.
                var domain = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.Domain"];
                var oauth_path = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.OauthPath"];
                var client_id = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.ClientID"];
                var client_secret = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.ClientSecret"];
                var redirect_uri = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.RedirectUri"];

                // All five settings must be non-null and non-empty for a true result; one blank
                // value, for example an empty RedirectUri, makes the site count as not configured.
                if (!String.IsNullOrEmpty(domain) && !String.IsNullOrEmpty(oauth_path) && !String.IsNullOrEmpty(client_id) &&
                    !String.IsNullOrEmpty(client_secret) && !String.IsNullOrEmpty(redirect_uri)) return true;
                else return false;
            }

            /// <summary>
            /// Walks client, Auth, Session and AuthUser in order and stops at the first missing
            /// link. The first three cases share the no-connection message plus the instructions. A
            /// missing AuthUser gets its own message, because the session exists but carries no
            /// user. Only when all four are present is the Canvas user id of the signed-in Canvas
            /// session returned.
            /// </summary>
            public static int GetCurrentUserCanvasUserID()
            {
                var client = CanvasClient.Current;

                // Check for a Valid Client
                if (client == null) throw new Exception(CANVAS_NO_AUTH_MESSAGE + " " + CANVAS_NO_AUTH_INSTRUCTIONS);
                else if (client.Auth == null) throw new Exception(CANVAS_NO_AUTH_MESSAGE + " " + CANVAS_NO_AUTH_INSTRUCTIONS);
                else if (client.Auth.Session == null) throw new Exception(CANVAS_NO_AUTH_MESSAGE + " " + CANVAS_NO_AUTH_INSTRUCTIONS);
                else if (client.Auth.Session.AuthUser == null) throw new Exception("Unable to find user ID for Canvas Connection");
                else return client.Auth.Session.AuthUser.Id;
            }

            /// <summary>
            /// Returns if the Canvas Client is authenticated
            /// </summary>
            /// <returns></returns>
            public static Boolean IsAuthenticated()
            {
                throw new Exception("Canvas Not Implemented Error");
            }


            /// <summary>
            /// Loads the local student row by its Guid and wraps it in Student.Full. The Canvas
            /// name and user id given by the caller are laid over it, and the first and last names
            /// are replaced with the given values. FirstOrDefault yields the default value when no
            /// row matches, and the context is disposed before the method returns.
            /// </summary>
            public static Student.Full GetCanvasStudent(Guid StudentID, string NameCanvas, string CanvasUserID, string FirstnameJalmeVo, string LastnameJalmeVo)
            {

                using (var ctx = NewDataContext)
                {
                    return ctx.tw_Students
                        .Where(s => s.StudentID == StudentID)
                        .Select(s =>
                            new Student.Full(s)
                            {
                                NameCanvas = NameCanvas,
                                CanvasUserId = CanvasUserID,
                                Firstname = FirstnameJalmeVo,
                                Lastname = LastnameJalmeVo,
                            }
                        ).FirstOrDefault();
                }
            }

            /// <summary>
            /// Adds a registration (enrollment) to canvas.
            /// </summary>
            /// <param name="CanvasCourseID"></param>
            /// <param name="CanvasUserID"></param>
            /// <param name="FirstnameJalmeVo"></param>
            /// <param name="LastnameJalmeVo"></param>
            /// <param name="JalmeVoEmail"></param>
            /// <param name="CanvasEnrollmentType"> SKELETON SHOULD BE GIVEN AS THE "StudentEnrollment.*"</param>
            /// <param name="StudentID"></param>
            /// <exception cref="Exception"></exception>
            /// <returns></returns>
            public static ValidationResultCollection AddRegistrationToCanvas(int CanvasCourseID, int? CanvasUserID, string FirstnameJalmeVo, string LastnameJalmeVo, string JalmeVoEmail, string CanvasEnrollmentType, Guid StudentID)
            {
                // Starts from the success collection. Each AddResult call below records a problem,
                // and the later WasSuccessful checks then decide which Canvas calls still run.
                var result = ValidationResultCollection.Success;

                // A Canvas course id of 0 means no Canvas course is linked yet, so nothing is
                // created or enrolled and the single message is returned at once.
                if (CanvasCourseID == 0)
                {
                    result.AddResult("No Canvas Course Found", "Please create a canvas course before adding enrollments");
                    return result;
                }

                // The email that becomes the Canvas UniqueId depends on the configured environment
                // name. Null, empty, "QA" and "Dev" always use a plus-tagged address built from
                // the EmailForCanvasUserID client setting, or from a built-in fallback, so test
                // runs never use a student's own email. "Production" keeps the given email when
                // one is present. Any other environment name gets a lowercased built-in address.
                var environment = Galsanex.Platform.Application.Environments.EnvironmentsConfig.Environment;
                switch (environment)
                {
                    case null:
                    case "":
                    case "QA":
                    case "Dev":
                        string setting = Galsanex.Platform.Application.ClientSettings.EmailForCanvasUserID.GetValue();
                        if (string.IsNullOrEmpty(setting)) setting = "csr@mail.example";

                        // The setting is split on '@'. Part 0 is the local part and part 1 the
                        // domain, and the student's names are inserted after a plus sign. For a
                        // setting of L@D and a student Ann Lee, the result is L+Ann.Lee@D. This
                        // relies on the setting containing an '@'.
                        var settingLocalPart = setting.Split('@');
                        JalmeVoEmail = string.Format("{0}+{1}.{2}@{3}", settingLocalPart[0], FirstnameJalmeVo, LastnameJalmeVo, settingLocalPart[1]);

                        break;
                    // In production a real email passed by the caller is used unchanged. Only a
                    // blank one falls back to the plus-tagged form of the client setting, and if
                    // that setting is also blank a result entry is added and the method stops
                    // before any Canvas call.
                    case "Production":
                        if (string.IsNullOrEmpty(JalmeVoEmail))
                        {
                            string defaultSetting = Galsanex.Platform.Application.ClientSettings.EmailForCanvasUserID.GetValue();
                            if (string.IsNullOrEmpty(defaultSetting))
                            {
                                result.AddResult("", string.Format("No email provided to use for students without email addresses. {0} {1} does not have an email. Either add one to the person record, or contact support to add a default email",
                                    FirstnameJalmeVo,
                                    LastnameJalmeVo
                                    ));
                            }
                            else
                            {
                                var defaultSettingLocalPart = defaultSetting.Split('@');
                                JalmeVoEmail = string.Format("{0}+{1}.{2}@{3}", defaultSettingLocalPart[0], FirstnameJalmeVo, LastnameJalmeVo, defaultSettingLocalPart[1]);
                            }

                        }
                        break;
                    // Environments outside the listed names get a built-in plus-tagged address
                    // from first and last name. ToLower runs on the whole formatted string, so
                    // "Ann" and "Lee" become "ann.lee" in the local part.
                    default:
                        JalmeVoEmail = string.Format("csr+{0}.{1}@mail.example", FirstnameJalmeVo, LastnameJalmeVo, DateTime.Now.Ticks).ToLower();
                        break;
                }

                // Stops here only when production had neither a student email nor a default
                // setting; no other step above records a result.
                if (!result.WasSuccessful) return result;

                var client = CanvasClient.Current;

                // A blank enrollment type falls back to "StudentEnrollment", the same value
                // GetForRoster shows for students who are not yet enrolled.
                if (String.IsNullOrEmpty(CanvasEnrollmentType))
                    CanvasEnrollmentType = "StudentEnrollment";

                // A missing id and an id of 0 are both treated as "no Canvas user yet". Only then
                // is a user created or looked up and the link rows written; a caller that already
                // knows the id goes straight to enrollment.
                if (!CanvasUserID.HasValue || CanvasUserID == 0)
                {
                    JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User canvasUser = null;
                    // Create new user
                    try
                    {
                        // Creates the Canvas user with the chosen email as its unique login id and
                        // with terms of use accepted. Any exception, for example because the login
                        // is already taken, falls through to the lookups below.
                        canvasUser = client.UsersManager.CreateNewUser(new NewUser()
                        {
                            Name = String.Format("{0} {1}", FirstnameJalmeVo, LastnameJalmeVo),
                            ShortName = FirstnameJalmeVo,
                            TermsOfUse = true,
                            UniqueId = JalmeVoEmail
                        });

                        CanvasUserID = canvasUser.Id;
                    }
                    catch
                    {
                        // Look up user 
                        try
                        {
                            // The first fallback searches Canvas by the email. FirstOrDefault
                            // takes the first match, or null when the search returns an empty
                            // list, and an empty list does not lead to the name search.
                            canvasUser = client.UsersManager.UserSearch(JalmeVoEmail).FirstOrDefault();
                        }
                        catch
                        {
                            try
                            {
                                // The name search runs only if the email search itself threw. A
                                // result entry is recorded only when both searches throw; an empty
                                // search result leaves canvasUser null without any message.
                                canvasUser = client.UsersManager.UserSearch(string.Format("{0} {1}",FirstnameJalmeVo, LastnameJalmeVo)).FirstOrDefault();
                            }
                            catch
                            {
                                result.AddResult("", string.Format("{0} {1} appears to have a canvas user already, but we were unable to retrieve it. Possibly due to inadequate Canvas permissions",
                                    FirstnameJalmeVo,
                                    LastnameJalmeVo));

                            }
                        }

                    }

                    // Overwrites the id only when a user object was obtained, whether created or
                    // found. Otherwise CanvasUserID keeps the value the caller passed, which may
                    // be null or 0.
                    if (canvasUser != null) CanvasUserID = canvasUser.Id;

                    if (result.WasSuccessful)
                        {
                            // The "id" link row is written only when an id is known. The login row
                            // below is written whenever the results are still successful, even if
                            // no id was found.
                            if (CanvasUserID.HasValue)
                            {
                                // Set relationship
                                var user_id = IntegrationData.App.New();
                                // The link row hangs off the local student through ParentID and
                                // the Student system class id. Namespace is the SDK User type's
                                // full name, which is the filter that
                                // CreateCourseAndRegisterStudents and the roster use to find it
                                // again.
                                user_id.ParentID = StudentID;
                                user_id.ParentSystemClassID = (new Student().GetSystemClassId());
                                user_id.Namespace = typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User).FullName;
                                user_id.Value = (CanvasUserID).ToString();
                                // Type 4 goes with every "id" row this file writes and Type 1 with
                                // every "login_id" row; new rows should keep the same pairs so
                                // that existing readers still match.
                                user_id.Type = 4;
                                user_id.Key = "id";
                                // The += merges the save's validation results into result, so a
                                // failed save stops both the login row and the enrollment step
                                // below.
                                result += IntegrationData.App.Update(user_id);
                            }

                            if (result.WasSuccessful)
                            {
                                // Set login_id
                                var login_id = IntegrationData.App.New();
                                login_id.ParentID =
                                    StudentID;
                                login_id.ParentSystemClassID = (new Student().GetSystemClassId());
                                login_id.Namespace = typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User).FullName;
                                login_id.Key = "login_id";
                                // Stores the email used as the Canvas UniqueId. Here it is written
                                // for a user found by search as well as for a newly created one,
                                // while CreateCourseAndRegisterStudents only writes it for newly
                                // created users.
                                login_id.Value = JalmeVoEmail;
                                login_id.Type = 1;
                                result += IntegrationData.App.Update(login_id);
                            }

                        }

                }


                // Enrollment is attempted only if every earlier step succeeded. It runs for
                // callers that passed an existing id as well as after a new user was created or
                // found.
                if (result.WasSuccessful)
                {
                    // The message is recorded when no usable id is available; the enrollment call
                    // below is still reached in that case.
                    if (!CanvasUserID.HasValue || CanvasUserID.Value == 0) result.AddResult("Canvas User", "An error occured with the student's canvas user");

                    try
                    {
                        // The enrollment state is passed as its enum name, the string "Active",
                        // together with the type string chosen above. Any failure from Canvas
                        // becomes a single generic result entry instead of an exception.
                        client.CoursesManager.EnrollUser(CanvasCourseID, CanvasUserID.Value, CanvasEnrollmentType, Enum.GetName(typeof(EnrollmentState), EnrollmentState.Active));
                    }
                    catch
                    {
                        result.AddResult("New Canvas Enrollment", "An error occured while trying to create a new student enrollment for the user");
                    }


                }


                // The returned collection carries every problem recorded on the way; no exception
                // escapes from the Canvas user or enrollment calls.
                return result;
            }

            /// <summary>
            /// Returns a new canvas course request
            /// </summary>
            /// <param name="CourseID"></param>
            /// <returns></returns>
            public static NewCourseRequest NewCanvasCourse(Guid CourseID)
            {
                // Builds an unsent Canvas course request from the local course. Title becomes the
                // name and CourseNumber the course code, and the course Guid string becomes the
                // SIS course id so that the Canvas course can be traced back to this record.
                var course = Course.App.Get(CourseID);

                Term term = null;
                // The term is optional. Without a TermID both start and end dates stay null, so
                // Canvas gets a course without dates.
                if (course.TermID != null) term = Term.App.Get(course.TermID.Value);

                // Fixed settings: a private course that is not public, but whose syllabus and
                // course are visible to authenticated users, with no open or self enrollment, an
                // on-campus format and a feed default view. EnrollMe asks Canvas to enroll the
                // requesting user in the new course.
                var newCourse = new NewCourseRequest()
                {
                    Name = course.Title,
                    CourseCode = course.CourseNumber,
                    StartAt = term != null ? term.BeginDate.ToDateTimeNullable() : null,
                    EndAt = term != null ? term.EndDate.ToDateTimeNullable() : null,
                    Licence = "private",
                    CanvasIsPublic = false,
                    IsPublicToAuthUsers = true,
                    PublicSyllabus = false,
                    PublicSyllabusForAuthenticated = true,
                    PublicDescription = course.Description,
                    AllowStudentWikiEdits = true,
                    AllowWikiComments = true,
                    AllowStudentForumAttachments = true,
                    OpenEnrollment = false,
                    SelfEnrollment = false,
                    RestrictEnrollmentsToCourseDates = false,
                    SISCourseId = CourseID.ToString(),
                    HideFinalGrades = false,
                    CourseFormat = "on_campus",
                    DefaultView = "feed",
                    EnrollMe = true,

                };

                return newCourse;
            }

            public static String GetGradeSummary(Guid StudentID, Guid CourseID, List<AssignmentGroup> AssignmentGroups, List<GradingPeriods> GradingPeriods, Boolean IncludeCategoryPercentage, Boolean IncludeGradingPeriodAverage, Boolean IncludeIndividualAssignments)
            {
                // Loads the integration rows for both the student and the course in one call, then
                // splits them by ParentID. The Value of the first row matching each Guid is
                // converted to an int Canvas id, and a missing row yields 0 through
                // FirstOrDefault.
                var integration_data = IntegrationData.App.GetForCanvasSummary(StudentID, CourseID);
                // Delegates to the Canvas-id overload. A student or course without a stored link
                // reaches Canvas with id 0 instead of failing here.
                return GetGradeSummary(
                    integration_data
                        .Where(x => x.ParentID == StudentID)
                        .Select(x => Convert.ToInt32(x.Value)).FirstOrDefault(),
                    integration_data
                        .Where(x => x.ParentID == CourseID)
                        .Select(x => Convert.ToInt32(x.Value)).FirstOrDefault(),
                    AssignmentGroups,
                    GradingPeriods,
                    IncludeCategoryPercentage,
                    IncludeGradingPeriodAverage,
                    IncludeIndividualAssignments
                );
            }
            public static Tuple<Guid?, decimal> GetFinalAssessment(Guid StudentID, Guid CourseID, Int32 GetAssessmentGradeFrom, Guid? AssessmentGroupID)
            {
                // Resolves the Canvas user and course ids exactly as the Guid overload of
                // GetGradeSummary does, including 0 for a missing link, then delegates.
                var integration_data = IntegrationData.App.GetForCanvasSummary(StudentID, CourseID);
                return GetFinalAssessment(
                    integration_data
                        .Where(x => x.ParentID == StudentID)
                        .Select(x => Convert.ToInt32(x.Value)).FirstOrDefault(),
                    integration_data
                        .Where(x => x.ParentID == CourseID)
                        .Select(x => Convert.ToInt32(x.Value)).FirstOrDefault(),
                    GetAssessmentGradeFrom,
                    AssessmentGroupID
                );
            }

            /// <summary>
            /// Turns a Canvas score into a local assessment id. The current Canvas user must be a
            /// teacher of the course with read_roster. The score is then taken from Canvas
            /// according to GetAssessmentGradeFrom. Finally the local assessment with the highest
            /// PercentAtLeast not above that score is picked, and the pair (assessment id or null,
            /// score) is returned.
            /// </summary>
            public static Tuple<Guid?, decimal> GetFinalAssessment(Int32 UserId, Int32 CourseId, Int32 GetAssessmentGradeFrom, Guid? AssessmentGroupID)
            {
                var client = CanvasClient.Current;
                // A missing client returns null instead of a tuple, so callers must handle a null
                // result as well as a null key.
                if (client == null) return null;

                // Track the assessment position to report to the final result
                decimal? percentage_result = 0;
                // Grade is filled from the Canvas final grade but never returned; only the numeric
                // score goes into the tuple.
                String Grade = "";

                // Get the user
                var currentUserID = client.Auth.Session.AuthUser.Id;

                // Verify this user is allowed to see this course
                var params_filter = new EnrollmentRequest()
                {
                    CourseId = CourseId,
                    UserId = currentUserID,
                    Type = "TeacherEnrollment"
                };

                // Checks the signed-in Canvas user's teacher enrollment in the course, reading
                // only the first page of up to 10 rows. Only a null response throws here; the code
                // does not inspect the returned rows.
                var enrollments = client.CoursesManager.GetEnrollment(params_filter, 1, 10);
                if (enrollments == null)
                    throw new Exception("Currently Authenticated Canvas User is not enrolled as a teacher in this course");

                var permissions = client.AccountsManager.GetPermissionsForCurrentUser();
                // Passes only if a permission named "read_roster" exists and the first such entry
                // has Enabled set; a missing entry and a disabled entry give the same exception.
                if (permissions.Where(x => x.Name == "read_roster").Count() < 1 || !permissions.Where(x => x.Name == "read_roster").FirstOrDefault().Enabled)
                {
                    throw new Exception("Missing Permission: read_roster");
                }

                // -1 selects the student's overall course score, 0 skips Canvas and keeps the
                // score at 0, and any other value is used as a grading period id. So with 0 only
                // scheme entries whose PercentAtLeast is at most 0 can match.
                if (GetAssessmentGradeFrom == -1)
                {
                    var output = "<strong>Overall Summary Not Available</strong>";

                    var enrollments_summary = client.CoursesManager.GetEnrollment(
                        new EnrollmentRequest() {CourseId = CourseId, UserId = UserId},
                        1,
                        10
                    );

                    if (enrollments_summary != null)
                    {
                        output =
                            String.Format("<strong>Overall Summary: {0} {1}%</strong>",
                                enrollments_summary.FirstOrDefault().Grades.FinalGrade,
                                enrollments_summary.FirstOrDefault().Grades.FinalScore);

                        Grade = enrollments_summary.FirstOrDefault().Grades.FinalGrade;
                        percentage_result = enrollments_summary.FirstOrDefault().Grades.FinalScore;

                    }
                }
                else if (GetAssessmentGradeFrom != 0)
                {
                    // A grading period id filters the student's enrollment to that period, so
                    // FinalScore is the period score rather than the course score.
                    var enrollments_summary = client.CoursesManager.GetEnrollment(
                        new EnrollmentRequest() { CourseId = CourseId, UserId = UserId, GradingPeriodId = GetAssessmentGradeFrom},
                        1,
                        10
                    );

                    if (enrollments_summary != null)
                    {
                        var enrollment = enrollments_summary.FirstOrDefault();
                        Grade = enrollment.Grades.FinalGrade;
                        percentage_result = enrollment.Grades.FinalScore;
                    }
                }

                // Loop through available schemes
                Guid? key = null;
                // The scheme query and its disposal happen inside this block, so the context is
                // disposed before the tuple is built.
                using (var ctx = NewDataContext)
                {
                    List<Assessment> scheme = null;

                    // With a group id, only active assessments of that group that have a threshold
                    // are used. Without one, active thresholded assessments from every group
                    // flagged Default are used, which can mix several default groups.
                    if (AssessmentGroupID.HasValue)
                    {
                        // Get the scheme for the specific assessment group
                        scheme =
                            (from a in ctx.tw_Assessments
                             where a.PercentAtLeast != null
                                   && a.AssessmentGroupID == AssessmentGroupID
                                   && a.Active == true
                             select new Assessment(a)).ToList();
                    }
                    else
                    {
                        // Get the default scheme for the default assessment group
                        scheme =
                            (from a in ctx.tw_Assessments
                            join ag in ctx.tw_AssessmentGroups on a.AssessmentGroupID equals ag.AssessmentGroupID
                            where a.PercentAtLeast != null
                                  && ag.Default == true
                                  && a.Active == true
                            select new Assessment(a)).ToList();
                    }

                    // Worked example: thresholds 90, 80 and 70 with a score of 85 leave 80 and 70;
                    // descending order puts 80 first. If the score is null, every comparison is
                    // false and nothing matches.
                    var schemes =
                        (from x in scheme
                         where x.PercentAtLeast <= percentage_result
                         orderby x.PercentAtLeast descending
                         select x);

                    // Get Key
                    var accomplishment = schemes.FirstOrDefault();
                    // No matching threshold, for example a score below every PercentAtLeast,
                    // leaves the key null while the score is still returned; GetValueOrDefault
                    // turns a null score into 0.
                    if (accomplishment != null)
                        key = accomplishment.AssessmentID;
                }


                // Return Tuple
                return new Tuple<Guid?, decimal>(key, percentage_result.GetValueOrDefault());
            }

            /// <summary>
            /// Given a userid, course id, sequence of assignment groups, 
            /// sequence of grading periods, and flags to determine what
            /// information should be included, this will return a preformatted
            /// html string that can be integrated with assessment comments.
            /// </summary>
            /// <param name="UserId"></param>
            /// <param name="CourseId"></param>
            /// <param name="AssignmentGroups"></param>
            /// <param name="GradingPeriods"></param>
            /// <param name="IncludeCategoryPercentage"></param>
            /// <param name="IncludeGradingPeriodAverage"></param>
            /// <param name="IncludeIndividualAssignments"></param>
            /// <exception cref="Exception"></exception>
            /// <returns></returns>
            public static String GetGradeSummary(Int32 UserId, Int32 CourseId, List<AssignmentGroup> AssignmentGroups, List<GradingPeriods> GradingPeriods, Boolean IncludeCategoryPercentage, Boolean IncludeGradingPeriodAverage, Boolean IncludeIndividualAssignments)
            {
                // Unlike GetFinalAssessment, a missing client here gives back the no-connection
                // text as the summary instead of null.
                var client = CanvasClient.Current;
                if (client == null) return CANVAS_NO_AUTH_MESSAGE + " " + CANVAS_NO_AUTH_INSTRUCTIONS;

                // Get the user
                var currentUserID = client.Auth.Session.AuthUser.Id;

                // Verify this user is allowed to see this course
                var params_filter = new EnrollmentRequest()
                {
                    CourseId = CourseId,
                    UserId = currentUserID,
                    Type = "TeacherEnrollment"
                };

                // The same teacher-enrollment gate as GetFinalAssessment: first page of 10 rows,
                // and only a null response throws.
                var enrollments = client.CoursesManager.GetEnrollment(params_filter, 1, 10);
                if (enrollments == null)
                    throw new Exception("Currently Authenticated Canvas User is not enrolled as a teacher in this course");

                //verify selected course exists and we have access to it
                var course = client.CoursesManager.Get(CourseId, false);

                // Get Grading Periods if not already provided
                var gradingPeriods = GradingPeriods;
                // Caller-supplied grading periods are used as given; a null or empty list makes
                // the method fetch the course's periods from Canvas, only the first page of up to
                // 10.
                if (GradingPeriods == null || GradingPeriods.Count == 0)
                    gradingPeriods = client.CoursesManager.GetGradingPeriods(CourseId, 1, 10).GradingPeriods.ToList();

                // Get All Assignments
                IEnumerable<JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Analytics.StudentAssignment> assignments = null;

                // Any failure while fetching the student's analytics assignments is replaced by a
                // generic "no assignments" exception, which drops the original Canvas error.
                try
                {
                    assignments = client.AnalyticsManager.GetStudentAssignments(CourseId.ToString(), UserId.ToString());
                }
                catch
                {
                    throw new Exception("No Canvas assignments found for this course.");

                }

                // Get Course Grading Scheme
                var gradingScheme = client.CoursesManager.GetGradingStandard(course.GradingStandardId, "self");

                //look for the permission to read the roster
                var permissions = client.AccountsManager.GetPermissionsForCurrentUser();
                // The read_roster check runs after the assignments and grading standard have been
                // fetched, so those calls are made even when the permission is missing.
                if (permissions.Where(x => x.Name == "read_roster").Count() < 1 || !permissions.Where(x => x.Name == "read_roster").FirstOrDefault().Enabled)
                {
                    throw new Exception("Missing Permission: read_roster");
                }

                // Create a StringBuilder to append information
                var output = new StringBuilder();

                // Loop each Grading Period
                if (gradingPeriods == null || gradingPeriods.Count == 0)
                {
                    // Used when the course has no grading periods at all: every assignment group
                    // of the course is listed once, with no period headings and no period
                    // averages.
                    var allGroups = client.CoursesManager.GetAssignmentGroups(CourseId, true, null);

                    // Loop Each Assignment Group
                    foreach (var group in allGroups)
                    {
                        // Get all assignments within this group
                        var group_assignments =
                            (from x in assignments
                             where @group.Assignments.Select(s => s.Id).Contains(x.AssignmentId)
                             select x);

                        //do not add tot he output if there are no assignments for this grading period
                        if (group_assignments != null && group_assignments.Count() == 0)
                            continue;

                        // Get Score
                        var score = group_assignments.Sum(x => x.Submission.Score);
                        // Points earned and points possible are summed over the student's
                        // assignments in the group. The ratio is a fraction, not a percent: 17 of
                        // 20 points gives 0.85.
                        var outOf = group_assignments.Sum(x => x.PointsPossible);
                        // The ratio is taken without checking that outOf is above zero.
                        var percentage = score/outOf;

                        // Get Category
                        var letter_grade = "";
                        if (gradingScheme != null)
                        {

                            // Picks the highest scheme cut-off the fraction reaches, then the name
                            // that carries that cut-off. With A at 0.9 and B at 0.8, a fraction of
                            // 0.85 gives the cut-off 0.8 and the letter B.
                            var min_value =
                                gradingScheme.GradingScheme.Where(x => percentage >= x.Value)
                                    .Select(x => x.Value)
                                    .Max();
                            letter_grade =
                                gradingScheme.GradingScheme.Where(x => x.Value == min_value)
                                    .Select(x => x.Name)
                                    .FirstOrDefault();
                        }

                        // P2 formats the fraction as a percent with two decimals, so 0.85 prints
                        // as about "85.00%" and the line reads "B 85.00%". Without a scheme name
                        // only the percent is shown.
                        if (String.IsNullOrEmpty(letter_grade)) letter_grade = String.Format("{0:P2}", percentage);
                        else  letter_grade = String.Format("{0} {1:P2}", letter_grade, percentage);

                        // Group names and grades are HTML-encoded before they go into the markup;
                        // the numeric score and outOf are inserted as they are.
                        output.AppendLine(String.Format("<blockquote>Grade for {0}: {1} ({2}/{3})</blockquote>", HttpUtility.HtmlEncode(group.Name), HttpUtility.HtmlEncode(letter_grade), score, outOf));
                    }

                }
                else
                {
                    // Periods are printed in start-date order, each with an encoded title heading,
                    // followed by its groups inside a pre/blockquote block.
                    foreach (var period in gradingPeriods.OrderBy(x => x.StartDate))
                    {
                        // Include Grading Period Title
                        output.AppendLine(String.Format("<strong>{0}:</strong><br/>", HttpUtility.HtmlEncode(period.Title)));

                        // Get Assignment Group IDs available
                        var assignment_group_ids = AssignmentGroups.Select(x => x.Id);

                        // Get Valid Assignment Groups for the current Grading Period
                        var groups =
                            client.CoursesManager.GetAssignmentGroups(CourseId, true, period.Id)
                                .Where(x => assignment_group_ids.Contains(x.Id));

                        output.Append("<pre><blockquote>");
                        // Loop Each Assignment Group
                        foreach (var group in groups)
                        {
                            // Skips groups without usable assignment data instead of failing.
                            // Groups are also limited to those in AssignmentGroups and returned by
                            // Canvas for this period.
                            if (assignments == null) continue;
                            if (group.Assignments == null) continue;
                            // Get all assignments within this group
                            var group_assignments =
                                (from x in assignments
                                 where @group.Assignments.Select(s => s.Id).Contains(x.AssignmentId)
                                 select x);

                            //do not add tot he output if there are no assignments for this grading period
                            if (group_assignments != null && group_assignments.Count() == 0)
                                continue;

                            // Get Score
                            var score = group_assignments.Sum(x => x.Submission.Score);
                            // Same arithmetic as the no-period path: the sums are over the
                            // student's assignments in this group for this period, and the
                            // fraction is score over possible points.
                            var outOf = group_assignments.Sum(x => x.PointsPossible);
                            var percentage = score / outOf;

                            // Get Category
                            var letter_grade = "";
                            if (gradingScheme != null)
                            {

                                // Same cut-off lookup as the no-period path: the highest scheme
                                // value not above the fraction, then its name.
                                var min_value =
                                    gradingScheme.GradingScheme.Where(x => percentage >= x.Value)
                                        .Select(x => x.Value)
                                        .Max();
                                letter_grade =
                                    gradingScheme.GradingScheme.Where(x => x.Value == min_value)
                                        .Select(x => x.Name)
                                        .FirstOrDefault();
                            }

                            // Without a scheme name the percent is always shown. With a name, the
                            // percent is appended only when IncludeCategoryPercentage is set.
                            if (String.IsNullOrEmpty(letter_grade)) letter_grade = String.Format("{0:P2}", percentage);
                            else
                            {
                                if (IncludeCategoryPercentage)    
                                    letter_grade = String.Format("{0} {1:P2}", letter_grade, percentage);
                                else
                                    letter_grade = String.Format("{0}", letter_grade);
                            }

                            // In detail mode the group line is followed by a nested block with one
                            // line per assignment; otherwise only a "Grade for" line is written
                            // per group.
                            if (IncludeIndividualAssignments)
                            {
                                if(IncludeCategoryPercentage)
                                    output.Append(String.Format("{0}: {1} {4:P2} ({2}/{3})<br>", HttpUtility.HtmlEncode(group.Name), HttpUtility.HtmlEncode(letter_grade), score, outOf, percentage));
                                else
                                    output.Append(String.Format("{0}: {1} ({2}/{3})<br>", HttpUtility.HtmlEncode(group.Name), HttpUtility.HtmlEncode(letter_grade), score, outOf));

                                output.Append("<pre><blockquote>");

                                foreach (var assignment in group_assignments)
                                {
                                    // Per-assignment values come straight from the submission:
                                    // score, possible points and the grade text Canvas recorded,
                                    // not a grade computed from the local scheme.
                                    var a_score = assignment.Submission.Score;
                                    var a_out_of = assignment.PointsPossible;
                                    // a_percentage is only printed when IncludeCategoryPercentage
                                    // is set; like the group ratio, it is not checked against zero
                                    // possible points.
                                    var a_percentage = a_score / a_out_of;
                                    var a_letter_grade = assignment.Submission.Grade;

                                    if (IncludeCategoryPercentage)
                                        output.Append(String.Format("{0}: {3} {4:P2} ({1}/{2})<br>", HttpUtility.HtmlEncode(assignment.Title), a_score, a_out_of, HttpUtility.HtmlEncode(a_letter_grade), a_percentage));
                                    else
                                        output.Append(String.Format("{0}: {3} ({1}/{2})<br>", HttpUtility.HtmlEncode(assignment.Title), a_score, a_out_of, HttpUtility.HtmlEncode(a_letter_grade)));

                                }

                                output.Append("</blockquote></pre>");
                            }
                            else
                            {
                                // Without the detail flag each group is written as one "Grade for"
                                // line. The {4:P2} placeholder adds the percent a second time
                                // after a letter grade that may already include it.
                                if (IncludeCategoryPercentage)
                                    output.Append(String.Format("Grade for {0}: {1} {4:P2} ({2}/{3})<br>", HttpUtility.HtmlEncode(group.Name), HttpUtility.HtmlEncode(letter_grade), score, outOf, percentage));
                                else
                                    output.Append(String.Format("Grade for {0}: {1} ({2}/{3})<br>", HttpUtility.HtmlEncode(group.Name), HttpUtility.HtmlEncode(letter_grade), score, outOf));
                            }
                        }

                        // The period average comes from Canvas's enrollment grades filtered by the
                        // period id, not from the group sums above; a null response leaves the
                        // "not available" text.
                        if (IncludeGradingPeriodAverage)
                        {
                            var grading_per_grade_output = String.Format("<strong>Average for {0} not available</strong>", HttpUtility.HtmlEncode(period.Title));
                            // Only the first enrollment row of the first page is used for the
                            // average.
                            var grading_period_summary = client.CoursesManager.GetEnrollment(
                                new EnrollmentRequest() { CourseId = CourseId, UserId = UserId, GradingPeriodId = period.Id },
                                1,
                                10
                            );
                            if (grading_period_summary != null)
                            {
                                var summary_score = grading_period_summary.FirstOrDefault();
                                if(IncludeCategoryPercentage)
                                    grading_per_grade_output =
                                        String.Format("<strong>Average for {0}: {1} {2}%</strong>", HttpUtility.HtmlEncode(period.Title), HttpUtility.HtmlEncode(summary_score.Grades.FinalGrade), summary_score.Grades.FinalScore);
                                else 
                                    grading_per_grade_output =
                                        String.Format("<strong>Average for {0}: {1} </strong>", HttpUtility.HtmlEncode(period.Title), HttpUtility.HtmlEncode(summary_score.Grades.FinalGrade));

                            }

                            // Add Output Line
                            output.AppendLine(grading_per_grade_output);
                        }

                        // Closes the period block and adds a line break before the next period's
                        // heading.
                        output.Append("</blockquote></pre>");
                        output.AppendLine("<br/>");
                    }
                }
                // Get Overall Summary
                var output_final = "<strong>Overall Summary Not Available</strong>";
                // The closing overall line always comes from the student's course-level enrollment
                // grades, whatever the flags, and falls back to "Overall Summary Not Available"
                // when Canvas returns null.
                var enrollments_summary = client.CoursesManager.GetEnrollment(
                    new EnrollmentRequest() { CourseId = CourseId, UserId = UserId },
                    1,
                    10
                );

                if (enrollments_summary != null)
                {
                    output_final =
                        String.Format("<strong>Overall Summary: {0} {1}%</strong>",
                            HttpUtility.HtmlEncode(enrollments_summary.FirstOrDefault().Grades.FinalGrade),
                            enrollments_summary.FirstOrDefault().Grades.FinalScore);
                }
                output.AppendLine(output_final);

                // Returns HTML fragments, with names and grades encoded, meant to be embedded in
                // assessment comments.
                return output.ToString();
            }

            /// <summary>
            /// Get the canvas course that is attached to the given course id from JalmeVo course, if no canvas course is found,
            /// it will create and attach a new one. The teach information will be integration data is TeacherID is provided.
            /// All students in the course will be assigned canvas users and registered into the canvas course
            /// </summary>
            /// <param name="CourseID"></param>
            /// <param name="TeacherID"></param>
            /// <exception cref="Exception">Sometimes a Canvas Exception, referring to a lack of perms.</exception>
            /// <returns></returns>
            public static ValidationResultCollection CreateCourseAndRegisterStudents(Guid CourseID, Guid? TeacherID)
            {
                // The collection's Message builds up an HTML report with <br> separators, while
                // AddResult entries carry the problems; later steps check WasSuccessful to decide
                // whether to go on.
                ValidationResultCollection result = ValidationResultCollection.Success;
                result.Message = "Result of Canvas Reconcile:";
                // A missing client ends the method at once with the no-connection message and
                // instructions as a result entry.
                var client = CanvasClient.Current;

                if (client == null)
                {
                    result.AddResult(CANVAS_NO_AUTH_MESSAGE, CANVAS_NO_AUTH_INSTRUCTIONS);
                    return result;
                }

                // Get the current user
                var user = User.App.GetLoggedIn();
                // A logged-in platform user is required, but the user object is not used after
                // this check.
                if (user == null)
                {
                    result.AddResult("User", "No User logged in");
                    return result;
                }


               // Find the Course ID in Integration Data
                var integration_data = IntegrationData.App.GetByParentID(CourseID);


                JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course canvas_course = null;

                // The course and its registered students are loaded up front; the student list
                // drives the loop that creates users and enrollments.
                var jalmevo_course = Course.App.Get(CourseID);
                var jalmevo_course_students =Student.App.GetListByCourseID(CourseID);

            
                var course_fully_qualified = typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course).FullName;
                // Looks for the stored Canvas course id row: the SDK Course type's full name as
                // Namespace and Key "id", the same rows the roster reads.
                var filtered_data = integration_data.Where(x => x.Namespace == course_fully_qualified && x.Key == "id");
                // Exactly one stored row means the course is already linked and is fetched from
                // Canvas. Zero rows, and also more than one, lead to creating a new Canvas course
                // below.
                if (filtered_data.Count() == 1)
                {
                    var lookup_course = filtered_data.FirstOrDefault().Value;
                    int courseID = 0;
                    // A Value that does not parse leaves courseID at 0, and Canvas is then asked
                    // for course 0.
                    int.TryParse(lookup_course, out courseID);
                    canvas_course = client.CoursesManager.Get(courseID);
                }
                else
                {
                    // The request made here is smaller than NewCanvasCourse's: name, code, private
                    // licence, not public, and the caller enrolled. No term dates or SIS id are
                    // sent.
                    var newCourse = new NewCourseRequest()
                    {
                        Name = jalmevo_course.Title,
                        CourseCode = jalmevo_course.CourseNumber,
                        Licence = "private",
                        CanvasIsPublic = false,
                        EnrollMe = true,
                    };

                    try
                    {
                        // Any failure while creating the course becomes one result entry that
                        // mentions admin permissions, and canvas_course then stays null.
                        canvas_course = client.AccountsManager.CreateNewCourse(newCourse);
                    }
                    catch
                    {
                        result.AddResult("", "Error Creating a new Course in Canvas. Check that canvas user has the appropriate Admin permissions. ()");
                    }

                    // Set Canvas Course ID
                    if (result.WasSuccessful)
                    {
                        // Runs only after a successful creation. It reports the new course's
                        // encoded name and id, then stores the link row so that the next call
                        // finds the course instead of creating another.
                        result.Message += String.Format("<br>New course created in Canvas. Name: {0}. ID: {1}",
                            HttpUtility.HtmlEncode(canvas_course.Name), canvas_course.Id);

                        var course_id = IntegrationData.App.New();
                        course_id.ParentID = jalmevo_course.CourseID;
                        course_id.ParentSystemClassID = (jalmevo_course.GetSystemClassId());
                        course_id.Namespace = typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course).FullName;
                        course_id.Value = (canvas_course.Id).ToString();
                        course_id.Type = 4;
                        course_id.Key = "id";
                        result += IntegrationData.App.Update(course_id);
                    }
                }

                // If the fetched or created course lacks its enrollment term, it is fetched again
                // by id so the term check below has data.
                if (canvas_course != null && canvas_course.EnrollmentTerm == null)
                {
                    canvas_course = client.CoursesManager.Get(canvas_course.Id);
                }
            
                if (canvas_course != null && canvas_course.EnrollmentTerm != null)
                {
                    var startAt = canvas_course.EnrollmentTerm.StartAt;
                    var endAt = canvas_course.EnrollmentTerm.EndAt;

                    // Enrollment is blocked when the Canvas term has not started yet or has
                    // already ended, compared with local DateTime.Now. A term with no start or no
                    // end is open on that side.
                    if ((startAt.HasValue && DateTime.Now < startAt.Value) || 
                        (endAt.HasValue && endAt.Value < DateTime.Now))
                    {
                        result.AddResult("", String.Format("The Canvas term ({0}) that the Canvas course is enrolled in does has past or is in the future, please change the term to be able to enroll students",
                            canvas_course.EnrollmentTerm.Name));

                    }
                }


                // If the call was unsuccessful then return the object
                if (!result.WasSuccessful) return result;

                // If the teacher id is provided, register the teacher with the canvas course
                if (TeacherID.HasValue)
                {
                    // The teacher's Canvas link is looked up by the User namespace and Key "id"
                    // only; unlike the student lookup below, there is no IntegrationCode filter.
                    var query_modifier = new QueryModifier();
                    query_modifier.AddColumnFilter(new ColumnFilter("Namespace", "System.String", typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User).FullName));
                    query_modifier.AddColumnFilter(new ColumnFilter("Key", "System.String", "id"));

                    var integration_data_ids = IntegrationData.App.GetByParentID(TeacherID.Value, query_modifier).FirstOrDefault();

                    // A link is created only when none exists, and it maps the given teacher to
                    // the currently authenticated Canvas session user, not to a looked-up Canvas
                    // account.
                    if (integration_data_ids == null)
                    {
                        // Create Relationship
                        var user_id = IntegrationData.App.New();
                        user_id.Key = "id";
                        user_id.Value = (client.Auth.Session.AuthUser.Id).ToString();
                        user_id.Type = 4;
                        user_id.Namespace = typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User).FullName;
                        user_id.ParentID = TeacherID.Value;
                        user_id.ParentSystemClassID = (new Teacher().GetSystemClassId());

                        result += IntegrationData.App.Update(user_id);
                    }
                }

                // Counters for the closing summary; they are reported only if the whole run ends
                // successfully.
                int usersCreated = 0;
                int usersEnrolled = 0;

                // Get All Students in course
                foreach (var student in jalmevo_course_students)
                {
                    // Look for canvas ids in integration data
                    var student_query_modifier = new QueryModifier();
                    // Student links are filtered by IntegrationCode "CANVAS" and the SDK User
                    // namespace; the "id" key is picked from the results in memory just below.
                    student_query_modifier.AddColumnFilter(new ColumnFilter("IntegrationCode", "System.String", "CANVAS"));
                    student_query_modifier.AddColumnFilter(new ColumnFilter("Namespace", "System.String", typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User).FullName));
                    var studentIntegrationData = IntegrationData.App.GetByParentID(
                        student.StudentID,
                        student_query_modifier
                    );

                    // Get an Existing Data
                    var user_id = studentIntegrationData.Where(x => x.Key == "id").Select(x => x.Value).FirstOrDefault();

                    // Both a missing row and a stored "0" mean the student has no Canvas user yet;
                    // any other value is used as-is for the enrollment check.
                    if (user_id == null || user_id == "0")
                    {

                        var email = "";
                        var environment = Galsanex.Platform.Application.Environments.EnvironmentsConfig.Environment;
                        // The same environment rules as AddRegistrationToCanvas, except that
                        // production reads the student's default email address from the person
                        // record instead of a caller argument.
                        switch (environment)
                        {
                            case null:
                            case "":
                            case "QA":
                            case "Dev":
                            
                                //when working with galsanex environments other than production
                                //we want to set up an integration settings in the database so that we can
                                //have a specific email to use for these emails
                                string setting = Galsanex.Platform.Application.ClientSettings.EmailForCanvasUserID.GetValue();
                                if (string.IsNullOrEmpty(setting)) setting = "csr@mail.example";

                                var settingLocalPart = setting.Split('@');
                                email = string.Format("{0}+{1}.{2}@{3}", settingLocalPart[0], student.Firstname, student.Lastname, settingLocalPart[1]);

                                break;
                            case "Production":
                                if (string.IsNullOrEmpty(student.DefaultEmailAddressTitle))
                                {
                                    //we can't have blanks, but we can have a hard coded value from a setting
                                    string defaultSetting = Galsanex.Platform.Application.ClientSettings.EmailForCanvasUserID.GetValue();

                                    if (string.IsNullOrEmpty(defaultSetting)){
                                        result.AddResult("", string.Format("No email provided to use for students without email addresses. {0} {1} does not have an email. Either add one to the person record, or contact support to add a default email",
                                            student.Firstname,
                                            student.Lastname
                                            ));
                                    }
                                    else {
                                        var defaultSettingLocalPart = defaultSetting.Split('@');
                                        email = string.Format("{0}+{1}.{2}@{3}", defaultSettingLocalPart[0], student.Firstname, student.Lastname, defaultSettingLocalPart[1]);
                                    }

                                }
                                 else email = student.DefaultEmailAddressTitle;
                                break;
                            default:
                                email = string.Format("csr+{0}.{1}@mail.example", student.Firstname, student.Lastname, DateTime.Now.Ticks).ToLower();
                                break;
                        }

                        // A blank email only adds a message while the run is still successful, so
                        // a student without an email does not produce a second message when a
                        // problem was already recorded.
                        if (result.WasSuccessful && string.IsNullOrEmpty(email)) result.AddResult("",String.Format("Unable to create a username for student {0} {1}. Please provide an email address in their person record", student.Firstname, student.Lastname));

                        // Once any problem is recorded, every later student without a Canvas user
                        // is skipped here. Students who already have one still reach the
                        // enrollment step, but the WasSuccessful check there stops them from being
                        // enrolled.
                        if (!result.WasSuccessful) continue;

                        // The student Guid goes in as the SIS user id and the email as the unique
                        // login id. SendConfirmation asks Canvas to send its confirmation message.
                        var new_user = new NewUser()
                        {
                            Name = student.Firstname + " " + student.Lastname,
                            ShortName = student.Firstname,
                            SortableName = student.Lastname + ", " + student.Firstname,
                            UniqueId = email,
                            SisUserId = student.StudentID.ToString(),
                            SkipRegistration = false,
                            TermsOfUse = true,
                            SendConfirmation = true
                        };
                        JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User new_created_user = null;
                        int existing_user_id = 0;

                        try
                        {
                            new_created_user = client.UsersManager.CreateNewUser(new_user);
                        }
                        catch (Exception ex)
                        {
                            var message = ex.Message;
                            // Only Canvas's "ID already in use" error is handled, by searching for
                            // the user by email; any other failure propagates out of the method.
                            if (message.Contains("ID already in use for this account and authentication provider"))

                            {
                                //look up the user by the given email address
                                var users = client.UsersManager.UserSearch(email);
                                // A search that finds users takes the first match's id; a null or
                                // empty result adds a message, which also stops the link row below
                                // from being saved.
                                if (users != null && users.Any())
                                {
                                    existing_user_id = users.FirstOrDefault().Id;
                                }
                                else
                                    result.AddResult("", String.Format("JalmeVo Student {0} {1} already has a canvas user, but we were unable to find it", student.Firstname, student.Lastname));
                            }

                            else throw ex;

                        }

                        // Increment
                        usersCreated++;

                        // Store New User
                        if (result.WasSuccessful)
                        {
                            var user_id_data = IntegrationData.App.New();
                            user_id_data.ParentID = student.StudentID;
                            user_id_data.ParentSystemClassID = (student.GetSystemClassId());
                            user_id_data.Namespace = typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User).FullName;
                            // The stored id is the new user's id when creation succeeded,
                            // otherwise the id found by the email search.
                            user_id_data.Value = (new_created_user == null ? existing_user_id.ToString(): new_created_user.Id.ToString());
                            user_id_data.Type = 4;
                            user_id_data.Key = "id";
                            result += IntegrationData.App.Update(user_id_data);

                            // Get User ID, so we can register the user to the correct course
                            user_id = user_id_data.Value;

                            // The login row is written only for users created in this run; a user
                            // found through the duplicate-id search gets only the "id" row.
                            if (new_created_user != null)
                            {
                                var login_id = IntegrationData.App.New();
                                login_id.ParentID = student.StudentID;
                                login_id.ParentSystemClassID = (student.GetSystemClassId());
                                login_id.Namespace = typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.User).FullName;
                                login_id.Key = "login_id";
                                login_id.Value = email;
                                login_id.Type = 1;
                                result += IntegrationData.App.Update(login_id);
                            }

                        }

                    }
                    // Try to get Enrollment
                    if (user_id == null) continue;
                    // Checks for an existing enrollment of this user in the linked course. The
                    // code treats a null response as "not enrolled", which is the only case where
                    // it enrolls the student.
                    var isStudentEnrolled = client.CoursesManager.GetEnrollment(
                        new EnrollmentRequest() {
                            UserId = int.Parse(user_id),
                            CourseId = canvas_course.Id
                        },
                        1,
                        10);

                    // if the course is successful AND the student is not yet enrolled in the course then
                    // We need to associate the student to the course.
                    if (result.WasSuccessful && isStudentEnrolled == null)
                    {
                        // Associate user to canvas course
                        // If the student is not enrolled in this course, add them to it
                        try
                        {
                            // Enrolls the student as an active student; unlike
                            // AddRegistrationToCanvas, this passes enum values instead of strings.
                            // A failure becomes a per-student message instead of an exception.
                            client.CoursesManager.EnrollUser(
                                        canvas_course.Id,
                                        Convert.ToInt32(user_id),
                                        EnrollmentType.StudentEnrollment,
                                        EnrollmentState.Active
                                     );
                        }
                        catch
                        {
                            result.AddResult("", String.Format("An error occured while enrolling student {0} {1} in the canvas course", student.Firstname, student.Lastname));
                        }

                        // Counted only while the whole run is still successful, so the total stays
                        // at the number reached before the first problem.
                        if(result.WasSuccessful) usersEnrolled++;
                    }
                }

                if (result.WasSuccessful)
                {
                    // The created and enrolled counts are added to the report only when no problem
                    // was recorded in the run.
                    result.Message += String.Format("<br>{0} new canvas users created for students.", usersCreated);
                    result.Message += String.Format("<br>{0} canvas student enrollments created for the canvas course", usersEnrolled);
                }

                return result;
            }

            /// <summary>
            /// The course roster: one row per student registered in the course, matched by Canvas
            /// user ID against the linked Canvas course's enrollments. A student not enrolled there
            /// gets the "Add to Canvas" action.
            /// </summary>
            public static List<CanvasRosterItem> GetForRoster(Guid CourseID)
            {
                // No null check is made on the client here, unlike the other entry points of this
                // class.
                var client = CanvasClient.Current;

                // The linked Canvas course id is stored under the Canvas Course type's full name
                // with key "id", as CreateCourseAndRegisterStudents writes it.
                var course_fully_qualified = typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course).FullName;
                // Takes the first stored course link row even if there are several. Without a row,
                // or with a value that does not parse, canvasCourseID stays 0.
                var stored = IntegrationData.App.GetByParentID(CourseID).Where(x => x.Namespace == course_fully_qualified && x.Key == "id").FirstOrDefault();
                int canvasCourseID = 0;
                if (stored != null) int.TryParse(stored.Value, out canvasCourseID);

                var enrollments = new List<CanvasEnrollment>();
                // With a linked course, up to 500 enrollments from the first page are loaded in
                // one call, and a null response becomes an empty list. With no link the list stays
                // empty and every student shows as not enrolled.
                if (canvasCourseID != 0)
                    enrollments = (client.CoursesManager.GetEnrollment(new EnrollmentRequest { CourseId = canvasCourseID }, 1, 500) ?? Enumerable.Empty<CanvasEnrollment>()).ToList();

                var rows = new List<CanvasRosterItem>();
                foreach (var s in Student.App.GetListByCourseID(CourseID))
                {
                    int canvasUserID;
                    // Matching uses the student's CanvasUserId parsed as an int; a blank or
                    // non-numeric id counts as not enrolled.
                    var enrollment = int.TryParse(s.CanvasUserId, out canvasUserID) ? enrollments.FirstOrDefault(e => e.UserId == canvasUserID) : null;
                    // Each row carries both the local ids, the student Guid being used as
                    // StudentID and ParentID, and the Canvas course id, so that the "Add to
                    // Canvas" command can call AddRegistrationToCanvas. A missing enrollment shows
                    // the default StudentEnrollment type.
                    var row = new CanvasRosterItem
                    {
                        FirstnameJalmeVo = s.Firstname,
                        LastnameJalmeVo = s.Lastname,
                        NameCanvas = s.NameCanvas,
                        CanvasUserID = s.CanvasUserId,
                        JalmeVoRole = "Student",
                        JalmeVoEmail = s.DefaultEmailAddressTitle,
                        CourseID = CourseID,
                        CanvasCourseID = canvasCourseID,
                        StudentID = s.StudentID,
                        ParentID = s.StudentID,
                        ParentSystemClassID = s.GetSystemClassId(),
                        CanvasEnrollmentType = enrollment == null ? EnrollmentType.StudentEnrollment.ToString() : enrollment.Type.ToString(),
                        CanvasEnrollmentStatus = enrollment == null ? "Not Enrolled" : "Enrolled",
                    };
                    // Only students not enrolled get an action; it points to CanvasCourseView with
                    // the "AddToCanvas" command and the "Add to Canvas" button title.
                    if (enrollment == null)
                    {
                        row.ViewNameForAction = typeof(Views.CanvasCourseView).GetFullName();
                        row.CommandForAction = "AddToCanvas";
                        row.AppButtonTitle = "Add to Canvas";
                    }
                    rows.Add(row);
                }
                // One row is returned for each student registered in the local course, in the
                // order the student list came back; Canvas enrollments without a matching local
                // student are not shown.
                return rows;
            }
        }
    }
}
