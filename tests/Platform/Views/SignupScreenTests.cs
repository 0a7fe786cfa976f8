/*
 * Builds a chain of records through the application's view handler: program, year, term, student,
 * admission, enrollment, courses and an activity with a time slot. It then checks the enrollment's
 * Available Courses list and the activity's signup form. Action makes an HttpRequest and
 * HttpResponse over a StringWriter, sets HttpContext.Current and runs a new handler from
 * SiteHandler. Add fills a NEW form and saves it, returning its key. The order of the Add calls
 * matters, because each record names keys made by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using Xunit;

namespace Galsanex.Tests.Platform.Views
{
    /// <summary>
    /// The lists a sign-up is made from: an enrollment's Available Courses (the courses of its
    /// term that it is not registered for) and the volunteer portal's signup form of an activity
    /// (its block time slots); action requests to the handler that Galsanex.Platform.Web's web.config registers
    /// for GalsanexFramework.ashx, signed in as the administrator.
    /// </summary>
    public class SignupScreenTests
    {
        /// <summary>
        /// Runs once, before any request, so the hosting types find an application path and a
        /// virtual root of "/".
        /// </summary>
        static SignupScreenTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>The handler type web.config names for the path (its system.web/httpHandlers entry).</summary>
        static IHttpHandler SiteHandler(string path)
        {
            // Walks up from the test output directory to the parent that holds the web project's
            // web.config.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")))
                dir = dir.Parent;
            var config = XDocument.Load(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config"));
            // Exactly one add entry may name the path; none or several throw here.
            var entry = config.Root.Element("system.web").Element("httpHandlers").Elements("add").Single(e => (string)e.Attribute("path") == path);
            // A new handler instance on every call; throwOnError makes a misnamed type fail at
            // once.
            return (IHttpHandler)Activator.CreateInstance(Type.GetType((string)entry.Attribute("type"), true));
        }

        /// <summary>
        /// The view name is expanded to an assembly-qualified type name, and each JSON part is
        /// URL-encoded.
        /// </summary>
        static Dictionary<string, object> Action(string view, string command, object parameters)
        {
            var json = new JavaScriptSerializer();
            var query = "action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command }))
                      + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters));
            var output = new StringWriter();
            // The response writes straight into output, which is read once the handler returns.
            var context = new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            // Set for the handler's static access to the request; the finally clears it even when
            // the handler throws.
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            var result = json.Deserialize<Dictionary<string, object>>(output.ToString());
            // A FailureMessage in the answer fails the test, with the whole body as the message.
            Assert.False(result.ContainsKey("FailureMessage"), output.ToString());
            return result;
        }

        static Dictionary<string, object> First(Dictionary<string, object> result)
        {
            // Gives null, not an exception, when the List is empty.
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().FirstOrDefault();
        }

        static bool Saved(Dictionary<string, object> result)
        {
            // Reports the save's outcome without asserting, so callers choose how to check it.
            return (bool)((Dictionary<string, object>)result["Validations"])["WasSuccessful"];
        }

        /// <summary>A new record of the view, filled and saved as new; its key.</summary>
        static string Add(string view, string key, object fill)
        {
            // The NEW form keeps the server's defaults and key; the fill's fields replace only the
            // matching entries.
            var record = First(Action(view, "NEW", new { }));
            var json = new JavaScriptSerializer();
            foreach (var field in json.Deserialize<Dictionary<string, object>>(json.Serialize(fill)))
                record[field.Key] = field.Value;
            var result = Action(view, "SAVENEWANDCLOSE", record);
            // A refused save fails with the whole answer, which shows the validation text.
            Assert.True(Saved(result), json.Serialize(result));
            // The key comes from the NEW form, since the record was saved with it.
            return (string)record[key];
        }

        static List<string> Available(string enrollment, string showAll)
        {
            // ShowAll goes as the string "null" or "true", as the client sends it, and every
            // listed course must be for the enrollment asked about.
            return ((System.Collections.IEnumerable)Action("RegistrationView", "AVAILABLE", new { EnrollmentID = enrollment, ShowAll = showAll })["List"])
                .Cast<Dictionary<string, object>>().Select(x => { Assert.Equal(enrollment, x["EnrollmentID"]); return (string)x["Title"]; }).ToList();
        }

        [Fact]
        public void AvailableCoursesAndTheActivitysSignupFormListWhatCanBeSignedUpFor()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var program = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" });
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var periodType = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" });
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = Guid.NewGuid(), AssessmentPeriodTypeID = periodType, AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = program }
            });
            // The term was saved with a nested Program. Single requires exactly one join row for
            // the term in the grid, and the enrollment is made against that row.
            var termJoinProgram = (string)((System.Collections.IEnumerable)Action("TermJoinProgramView", "GRID", new { })["List"]).Cast<Dictionary<string, object>>().Single(x => (string)x["TermID"] == term)["TermJoinProgramID"];
            var classOf = Add("ClassOfView", "ClassOfID", new { Title = "Class of " + stamp });
            var creditType = Add("CreditTypeView", "CreditTypeID", new { Title = "Credit " + stamp });
            var student = Add("StudentView", "StudentID", new { PersonID = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Byron " + stamp }) });
            // AlsoEnroll is false, so the enrollment is made explicitly on the next line.
            var admission = Add("AdmissionView", "AdmissionID", new { StudentID = student, AdmittedTermID = term, ProgramID = program, ClassOfID = classOf, AlsoEnroll = false });
            var enrollment = Add("EnrollmentView", "EnrollmentID", new { AdmissionID = admission, TermJoinProgramID = termJoinProgram, CreditTypeID = creditType, EnrollmentDate = "2026-08-20" });
            var math = Add("CourseView", "CourseID", new { Title = "Math " + stamp, TermID = term });
            // Only Math is joined to the program; Art stays in the term without it.
            Add("ProgramJoinCourseView", "ProgramJoinCourseID", new { CourseID = math, ProgramID = program });
            Add("CourseView", "CourseID", new { Title = "Art " + stamp, TermID = term });

            // Without ShowAll, only the course joined to the enrollment's program is offered.
            Assert.Equal(new[] { "Math " + stamp }, Available(enrollment, "null"));
            // With ShowAll, both of the term's courses are listed; they are sorted because their
            // order is not checked.
            Assert.Equal(new[] { "Art " + stamp, "Math " + stamp }, Available(enrollment, "true").OrderBy(x => x));
            Assert.True(Saved(Action("RegistrationView", "ADD", new { CourseID = math, EnrollmentID = enrollment })));
            // Once registered for Math, the enrollment has nothing left to be offered.
            Assert.Empty(Available(enrollment, "null"));

            var activity = Add("ActivityView", "ActivityID", new { Title = "Paint " + stamp, ActivityTypeID = Add("ActivityTypeView", "ActivityTypeID", new { Title = "Grounds " + stamp }), DefaultBlockSizeMinutes = 60 });
            Add("ActivityTimeSlotView", "ActivityTimeSlotID", new { ActivityID = activity, Title = "Saturday", TypeChoice = "Use Blocks", NeededBlocks = 3, MinimumBlocks = 1, MaximumBlocks = 2 });
            // "ActivityView+NiceView" names a nested type, written with the CLR's + separator
            // inside the view's type name.
            var form = First(Action("ActivityView+NiceView", "SIGNUP", new { ActivityID = activity }));
            Assert.Equal("Paint " + stamp, form["Title"]);
            // The activity has the one Saturday slot, so Single requires exactly one slot on the
            // form.
            Assert.Equal("Saturday", ((System.Collections.IEnumerable)form["Slots"]).Cast<Dictionary<string, object>>().Single()["Title"]);
        }
    }
}
