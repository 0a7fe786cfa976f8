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
    /// Courses > Other > Auto-Register: the programs of a term with auto-register courses and
    /// enrolled students are listed and registered; Add Course offers the chosen term's
    /// assessment periods and saves the chosen one; Quick Assessment names each student and keeps
    /// the grade typed under her on her registration, as an enrollment's does for its periods; a gradebook
    /// entry's registrations name the student;
    /// each an action request to the handler that Galsanex.Platform.Web's web.config registers for
    /// GalsanexFramework.ashx, signed in as the administrator.
    /// </summary>
    public class CourseScreenTests
    {
        static CourseScreenTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>The handler type web.config names for the path (its system.web/httpHandlers entry).</summary>
        static IHttpHandler SiteHandler(string path)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")))
                dir = dir.Parent;
            var config = XDocument.Load(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config"));
            var entry = config.Root.Element("system.web").Element("httpHandlers").Elements("add").Single(e => (string)e.Attribute("path") == path);
            return (IHttpHandler)Activator.CreateInstance(Type.GetType((string)entry.Attribute("type"), true));
        }

        static Dictionary<string, object> Action(string view, string command, object parameters, bool? explainMode = null, object modifiers = null)
        {
            var json = new JavaScriptSerializer();
            var query = "action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command, ExplainMode = explainMode }))
                      + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters))
                      + (modifiers == null ? "" : "&modifiers=" + HttpUtility.UrlEncode(json.Serialize(modifiers)));
            var output = new StringWriter();
            var context = new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            var result = json.Deserialize<Dictionary<string, object>>(output.ToString());
            Assert.False(result.ContainsKey("FailureMessage"), output.ToString());
            return result;
        }

        /// <summary>A layout's reaction (reaction= with the form's values), as the client runs it; its answer.</summary>
        static Dictionary<string, object> Reaction(string view, string layout, string method, object parameters)
        {
            var json = new JavaScriptSerializer();
            var query = "reaction=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", LayoutCommand = layout, MethodName = method }))
                      + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters));
            var output = new StringWriter();
            var context = new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            return First(json.Deserialize<Dictionary<string, object>>(output.ToString()));
        }

        static Dictionary<string, object> First(Dictionary<string, object> result)
        {
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().FirstOrDefault();
        }

        static bool Saved(Dictionary<string, object> result)
        {
            return (bool)((Dictionary<string, object>)result["Validations"])["WasSuccessful"];
        }

        /// <summary>A new record of the view, filled and saved as new; its key.</summary>
        static string Add(string view, string key, object fill)
        {
            var record = First(Action(view, "NEW", new { }));
            var json = new JavaScriptSerializer();
            foreach (var field in json.Deserialize<Dictionary<string, object>>(json.Serialize(fill)))
                record[field.Key] = field.Value;
            var result = Action(view, "SAVENEWANDCLOSE", record);
            Assert.True(Saved(result), json.Serialize(result));
            return (string)record[key];
        }

        [Fact]
        public void AutoRegisterListsTheTermsQualifyingProgramAndRegistersItsStudents()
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
            var termJoinProgram = (string)((System.Collections.IEnumerable)Action("TermJoinProgramView", "GRID", new { })["List"]).Cast<Dictionary<string, object>>().Single(x => (string)x["TermID"] == term)["TermJoinProgramID"];
            var classOf = Add("ClassOfView", "ClassOfID", new { Title = "Class of " + stamp });
            var creditType = Add("CreditTypeView", "CreditTypeID", new { Title = "Credit " + stamp });
            var student = Add("StudentView", "StudentID", new { PersonID = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Byron " + stamp }) });
            var admission = Add("AdmissionView", "AdmissionID", new { StudentID = student, AdmittedTermID = term, ProgramID = program, ClassOfID = classOf, AlsoEnroll = false });
            Add("EnrollmentView", "EnrollmentID", new { AdmissionID = admission, TermJoinProgramID = termJoinProgram, CreditTypeID = creditType, EnrollmentDate = "2026-08-20" });
            var course = Add("CourseView", "CourseID", new { Title = "Math " + stamp, TermID = term, AutoRegister = true });
            Add("ProgramJoinCourseView", "ProgramJoinCourseID", new { CourseID = course, ProgramID = program });

            var row = First(Action("AutoRegisterView", "PROGRAMS", new { TermID = term }));
            Assert.Equal(program, row["ProgramID"]);
            Assert.Equal(1, row["CourseCount"]);
            Assert.Equal(1, row["StudentCount"]);
            Assert.Equal(program, First(Action("AutoRegisterView", "PROGRAMSFORCOURSE", new { CourseID = course }))["ProgramID"]);

            Assert.True(Saved(Action("AutoRegisterView", "REGISTER", new { TermID = term, IncludePrograms = new[] { new { Include = true, ProgramID = program } } })));
            Assert.Single(((System.Collections.IEnumerable)Action("RegistrationView", "FORCOURSE", new { CourseID = course })["List"]).Cast<object>());
        }

        /// <summary>A term with a period, a program, Ada enrolled in it and a course with Auto-Register registered for
        /// the program; the course's key, Ada's enrollment and her registration.</summary>
        static (string Course, string Enrollment, string Registration) Registered(string stamp)
        {
            var program = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" });
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var period = Guid.NewGuid().ToString();
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = period, AssessmentPeriodTypeID = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" }), AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = program }
            });
            var termJoinProgram = (string)((System.Collections.IEnumerable)Action("TermJoinProgramView", "GRID", new { })["List"]).Cast<Dictionary<string, object>>().Single(x => (string)x["TermID"] == term)["TermJoinProgramID"];
            var student = Add("StudentView", "StudentID", new { PersonID = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Byron" + stamp, DateOfBirth = "2015-03-01" }) });
            var admission = Add("AdmissionView", "AdmissionID", new { StudentID = student, AdmittedTermID = term, ProgramID = program, ClassOfID = Add("ClassOfView", "ClassOfID", new { Title = "Class of " + stamp }), AlsoEnroll = false });
            var enrollment = Add("EnrollmentView", "EnrollmentID", new { AdmissionID = admission, TermJoinProgramID = termJoinProgram, CreditTypeID = Add("CreditTypeView", "CreditTypeID", new { Title = "Credit " + stamp }), EnrollmentDate = "2026-08-20" });
            var course = First(Action("CourseView", "NEW", new { }));
            course["Title"] = "Math " + stamp; course["TermID"] = term; course["AutoRegister"] = true;
            course["AssessmentPeriodsInfo"] = new { AssessmentPeriodsSelections = "{\"" + period + "\":true}" };
            Assert.True(Saved(Action("CourseView", "SAVENEWANDCLOSENODIRTY", course)));
            Add("ProgramJoinCourseView", "ProgramJoinCourseID", new { CourseID = course["CourseID"], ProgramID = program });
            Assert.True(Saved(Action("AutoRegisterView", "REGISTER", new { TermID = term, IncludePrograms = new[] { new { Include = true, ProgramID = program } } })));
            return ((string)course["CourseID"], enrollment, (string)First(Action("RegistrationView", "FORCOURSE", new { CourseID = course["CourseID"] }))["RegistrationID"]);
        }

        /// <summary>Taking a period off one course (its period links reconciled) keeps the student records of another course that uses the same period.</summary>
        [Fact]
        public void RemovingAPeriodFromOneCourseKeepsTheOtherCoursesStudentRecords()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, registration) = Registered(stamp);
            var period = Galsanex.Platform.Application.CourseJoinAssessmentPeriod.App.GetFullForCourse(Guid.Parse(course)).Single().AssessmentPeriodID;
            Assert.NotNull(Galsanex.Platform.Application.RegistrationJoinAssessmentPeriod.App.GetByRegistrationIDAndAssessmentPeriodID(Guid.Parse(registration), period));
            var other = First(Action("CourseView", "NEW", new { }));
            other["Title"] = "Latin " + stamp; other["TermID"] = Galsanex.Platform.Application.Course.App.Get(Guid.Parse(course)).TermID.ToString();
            other["AssessmentPeriodsInfo"] = new { AssessmentPeriodsSelections = "{\"" + period + "\":true}" };
            Assert.True(Saved(Action("CourseView", "SAVENEWANDCLOSENODIRTY", other)));

            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter())) { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
            try { Assert.True(Galsanex.Platform.Application.CourseJoinAssessmentPeriod.App.ReconcileByCourseIDAndAssessmentPeriodIDs(Guid.Parse((string)other["CourseID"]), new List<Guid>(), true).WasSuccessful); }
            finally { HttpContext.Current = null; }
            Assert.NotNull(Galsanex.Platform.Application.RegistrationJoinAssessmentPeriod.App.GetByRegistrationIDAndAssessmentPeriodID(Guid.Parse(registration), period));
        }

        /// <summary>Quick Assessment names each tile by its registration's student (RegistrationTitle, Registration's title, the student's SearchName), and a grade typed under it is kept on that registration.</summary>
        [Fact]
        public void QuickAssessmentNamesTheStudentAndKeepsTheGradeOnHerRegistration()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, registration) = Registered(stamp);

            var tile = ((System.Collections.IEnumerable)First(Action("CourseView", "QUICKASSESSMENT", new { CourseID = course }))["QuickAssessments"]).Cast<Dictionary<string, object>>().Single();
            Assert.Equal("Ada Byron" + stamp, tile["RegistrationTitle"]);
            tile["PercentageEntered"] = 91.5m;
            Assert.True(Saved(Action("CourseView", "SAVEQUICKASSESSMENT", new { Assessments = new[] { new { QuickAssessments = new[] { tile } } } })));
            var kept = ((System.Collections.IEnumerable)First(Action("CourseView", "QUICKASSESSMENT", new { CourseID = course }))["QuickAssessments"]).Cast<Dictionary<string, object>>().Single();
            Assert.Equal(registration, kept["RegistrationID"]);
            Assert.Equal(91.5m, Convert.ToDecimal(kept["PercentageEntered"]));
        }

        /// <summary>A teacher's course Students tab (StudentView FORCOURSE, its form sorted by Lastname) lists the course's student
        /// with her date of birth and her registration and enrollment (what View Report and Print Reports read).</summary>
        [Fact]
        public void TheCoursesStudentsTabListsItsStudentSortedByLastName()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, enrollment, registration) = Registered(stamp);

            var rows = Galsanex.Platform.Application.Student.App.GetListByCourseID(new Guid(course), Galsanex.Common.Lib.QueryModifier.SingleSort("Lastname", Galsanex.Common.Lib.Linq.SortDirection.Ascending));
            var row = Assert.Single(rows);
            Assert.Equal(new object[] { "Byron" + stamp, "2015-03-01", registration, enrollment }, new object[] { row.Lastname, row.DateOfBirth, row.RegistrationID.ToString(), row.EnrollmentID.ToString() });
        }

        /// <summary>A student's calendar holds the due date of an assignment in a course she is registered in, on her calendar.</summary>
        [Fact]
        public void TheStudentCalendarShowsHerAssignmentsDueDate()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, enrollment, _) = Registered(stamp);
            var gradebook = Add("GradebookView", "GradebookID", new { CourseID = course, Title = "Gradebook " + stamp, UseGradebookCategories = false, GradebookScaleTemplateID = Add("GradebookScaleTemplateView", "GradebookScaleTemplateID", new { Title = "Scale " + stamp }) });
            Add("GradebookEntryView", "GradebookEntryID", new { GradebookID = gradebook, Title = "Quiz " + stamp, TotalPoints = 10, DueDate = DateTime.Today.AddDays(3).ToString("yyyy-MM-ddT00:00:00") });
            var student = Galsanex.Platform.Application.Admission.App.Get(Galsanex.Platform.Application.Enrollment.App.Get(Guid.Parse(enrollment)).AdmissionID).StudentID.ToString();

            var items = ((System.Collections.IEnumerable)Action("StudentCalendar", "POPULATE", new { Calendars = new[] { student } }, null, new { StartDate = DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd"), EndDate = DateTime.Today.AddDays(30).ToString("yyyy-MM-dd") })["List"]).Cast<Dictionary<string, object>>();
            Assert.Contains(items, i => (string)i["Title"] == "Quiz " + stamp && (string)i["CalendarID"] == student);
        }

        /// <summary>A gradebook entry's Belongs to Registrations grid names each row by its registration's student (RegistrationTitle, Registration's title, the student's SearchName).</summary>
        [Fact]
        public void GradebookEntryRegistrationsNameTheStudent()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, registration) = Registered(stamp);
            var gradebook = Add("GradebookView", "GradebookID", new { CourseID = course, Title = "Gradebook " + stamp, UseGradebookCategories = false, GradebookScaleTemplateID = Add("GradebookScaleTemplateView", "GradebookScaleTemplateID", new { Title = "Scale " + stamp }) });
            var entry = Add("GradebookEntryView", "GradebookEntryID", new { GradebookID = gradebook, Title = "Quiz " + stamp, TotalPoints = 10 });
            Add("RegistrationJoinGradebookEntryView", "RegistrationJoinGradebookEntryID", new { RegistrationID = registration, GradebookEntryID = entry, Points = 9 });

            Assert.Equal("Ada Byron" + stamp, First(Action("RegistrationJoinGradebookEntryView", "FORGRADEBOOKENTRY", new { GradebookEntryID = entry }))["RegistrationTitle"]);
        }

        /// <summary>Edit Course > Gradebook: a grade typed in a cell answers its scale grade, points and percentage and the row's
        /// subtotal, and the grid drawn again names the student and shows her grades and subtotal (B, 26 of 30, 86.67%); Explain
        /// Calculations lists the steps of her grades.</summary>
        [Fact]
        public void GradingGridNamesTheStudentAndShowsHerGradesAndSubtotal()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, registration) = Registered(stamp);
            var scale = Add("GradebookScaleTemplateView", "GradebookScaleTemplateID", new { Title = "Scale " + stamp });
            foreach (var (letter, atLeast) in new[] { ("A", 90), ("B", 80), ("C", 70), ("F", 0) })
                Add("GradebookScaleItemTemplateView", "GradebookScaleItemTemplateID", new { GradebookScaleTemplateID = scale, Abbreviation = letter, AtLeast = atLeast, WhenEntered = atLeast + 5, Active = true });
            var gradebook = Add("GradebookView", "GradebookID", new { CourseID = course, Title = "Gradebook " + stamp, UseGradebookCategories = false, GradebookScaleTemplateID = scale });
            var quiz = Add("GradebookEntryView", "GradebookEntryID", new { GradebookID = gradebook, Title = "Quiz " + stamp, TotalPoints = 10, DueDate = "2026-09-01T00:00:00" });
            var test = Add("GradebookEntryView", "GradebookEntryID", new { GradebookID = gradebook, Title = "Test " + stamp, TotalPoints = 20, DueDate = "2026-09-02T00:00:00" });

            Reaction("GradingView", "BYCOURSEEMBEDFORM", "GradeOrPoints Method", new { GradebookEntryID = quiz, RegistrationID = registration, GradeOrPoints = "8" });
            var typed = Reaction("GradingView", "BYCOURSEEMBEDFORM", "GradeOrPoints Method", new { GradebookEntryID = test, RegistrationID = registration, GradeOrPoints = "18" });
            Assert.Equal(new object[] { "A", "18/20", "90%" }, new[] { typed["GradebookScaleItemTitle"], typed["PointsDisplay"], typed["PercentageDisplay"] });
            var subtotal = (Dictionary<string, object>)typed["Summary"];
            Assert.Equal(new object[] { "B", "26", 30, "86.67%" }, new[] { subtotal["Title"], subtotal["PointsDisplay"], subtotal["TotalPoints"], subtotal["PercentageDisplay"] });

            var row = ((System.Collections.IEnumerable)First(Action("GradingView", "BYCOURSEEMBED", new { CourseID = course }))["Registrations"]).Cast<Dictionary<string, object>>().Single(r => r.TryGetValue("RegistrationID", out var id) && (string)id == registration);
            Assert.Equal("Byron" + stamp + ", Ada", row["EnrollmentTitle"]);
            var cells = ((System.Collections.IEnumerable)row["Entries"]).Cast<Dictionary<string, object>>().ToList();
            Assert.Equal(new object[] { "8", "B", "8/10", "80%", "18", "A" }, new[] { cells[0]["GradeOrPoints"], cells[0]["GradebookScaleItemTitle"], cells[0]["PointsDisplay"], cells[0]["PercentageDisplay"], cells[1]["GradeOrPoints"], cells[1]["GradebookScaleItemTitle"] });
            subtotal = (Dictionary<string, object>)row["Summary"];
            Assert.Equal(new object[] { "B", "26", 30, "86.67%" }, new[] { subtotal["Title"], subtotal["PointsDisplay"], subtotal["TotalPoints"], subtotal["PercentageDisplay"] });

            // Explain Calculations (EXPLAIN, in ExplainMode) answers the steps of her grades as its form's Explanations.
            var steps = ((System.Collections.IEnumerable)First(Action("GradingView", "EXPLAIN", new { CourseID = course }, true))["Explanations"]).Cast<Dictionary<string, object>>().ToList();
            Assert.Contains(steps, s => (string)s["Message"] == "Assessment entered: 8.00000 (Points)");
        }

        /// <summary>Edit Course > Gradebook > By Left Status: a student marked left (Change Status, an attrition) is hidden by default
        /// and listed by Hide Active Students.</summary>
        [Fact]
        public void GradingGridHidesTheStudentWhoLeftAndListsHerUnderOnlyLeft()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, enrollment, registration) = Registered(stamp);
            Add("GradebookView", "GradebookID", new { CourseID = course, Title = "Gradebook " + stamp, UseGradebookCategories = false, GradebookScaleTemplateID = Add("GradebookScaleTemplateView", "GradebookScaleTemplateID", new { Title = "Scale " + stamp }) });
            var attrition = Add("MatriculationStatusView", "MatriculationStatusID", new { Title = "Attrition " + stamp, UniqueCode = "W" + stamp, Withdrawn = true, Graduated = false });
            Assert.True(Saved(Action("AdmissionView", "SETSTATUS", new { AdmissionID = First(Action("EnrollmentView", "EDIT", new { EnrollmentID = enrollment }))["AdmissionID"],
                ChangeChoice = "Select an Attrition Type", LeftMatriculationStatusID = attrition, LeftDate = DateTime.Today.ToString("yyyy-MM-ddT00:00:00"), AttritionStatus = "LeftMidTerm" })));

            Func<string, IEnumerable<object>> listed = show => ((System.Collections.IEnumerable)First(Action("GradingView", "BYCOURSEEMBED", new { CourseID = course, ShowLeft = show }))["Registrations"])
                .Cast<Dictionary<string, object>>().Where(r => !(bool)r["IsBreakRow"]).Select(r => r["RegistrationID"]);
            Assert.Empty(listed("Hide"));
            Assert.Equal(new object[] { registration }, listed("OnlyLeft"));
        }

        /// <summary>Edit Course > Gradebook: the header row's assignment cell carries its entry's key, which its EditEntry link sends.</summary>
        [Fact]
        public void GradingGridHeaderCellCarriesItsEntry()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, _) = Registered(stamp);
            var gradebook = Add("GradebookView", "GradebookID", new { CourseID = course, Title = "Gradebook " + stamp, UseGradebookCategories = false, GradebookScaleTemplateID = Add("GradebookScaleTemplateView", "GradebookScaleTemplateID", new { Title = "Scale " + stamp }) });
            var quiz = Add("GradebookEntryView", "GradebookEntryID", new { GradebookID = gradebook, Title = "Quiz " + stamp, TotalPoints = 10 });

            var header = ((System.Collections.IEnumerable)First(Action("GradingView", "BYCOURSEEMBED", new { CourseID = course }))["Registrations"]).Cast<Dictionary<string, object>>().First(r => (bool)r["IsBreakRow"]);
            Assert.Equal(quiz, ((System.Collections.IEnumerable)header["Entries"]).Cast<Dictionary<string, object>>().Single()["GradebookEntryID"]);
        }

        /// <summary>Gradebooks > Copy From: the copy from course's gradebook is copied only when it is left ticked in its list.</summary>
        [Fact]
        public void CopyFromCopiesOnlyATickedGradebook()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (from, _, _) = Registered(stamp);
            var (to, _, _) = Registered(stamp + "b");
            var gradebook = Add("GradebookView", "GradebookID", new { CourseID = from, Title = "Gradebook " + stamp, UseGradebookCategories = false, GradebookScaleTemplateID = Add("GradebookScaleTemplateView", "GradebookScaleTemplateID", new { Title = "Scale " + stamp }) });
            Func<bool, IEnumerable<object>> copied = include =>
            {
                Action("GradebookView+NiceView", "DOCOPYFROM", new { FromCourseID = from, CourseID = to, IncludeAssignments = false, Gradebooks = new[] { new { GradebookID = gradebook, Include = include } } });
                return ((System.Collections.IEnumerable)Action("GradebookView", "FORCOURSE", new { CourseID = to })["List"]).Cast<Dictionary<string, object>>().Select(g => g["Title"]);
            };

            Assert.Empty(copied(false));
            Assert.Equal(new object[] { "Gradebook " + stamp }, copied(true));
        }

        /// <summary>Enrollments > Request Info (Alert Student) about Enrollment: the students listed are named by first and last name.</summary>
        [Fact]
        public void RequestInfoAlertingTheStudentNamesHerByFirstAndLastName()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (_, enrollment, _) = Registered(stamp);

            var summary = (Dictionary<string, object>)Reaction("MultiPartFormRequestBatchTypeEnrollmentsSendToStudentsView", "GENERATEFORM", "Summary", new { Choice = "New", TargetIDs = new[] { enrollment } })["Summary"];
            Assert.Equal("Ada Byron" + stamp, ((System.Collections.IEnumerable)summary["HasNoEmail"]).Cast<Dictionary<string, object>>().Single()["Name"]);
        }

        /// <summary>Quick Snapshot keeps under each student only her grades: another course's grade is in no entry of the snapshot.</summary>
        [Fact]
        public void QuickSnapshotKeepsOnlyTheStudentsOwnGrades()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            Func<string, (string, string)> graded = s =>
            {
                var (course, _, registration) = Registered(s);
                var gradebook = Add("GradebookView", "GradebookID", new { CourseID = course, Title = "Gradebook " + s, UseGradebookCategories = false, GradebookScaleTemplateID = Add("GradebookScaleTemplateView", "GradebookScaleTemplateID", new { Title = "Scale " + s }) });
                var quiz = Add("GradebookEntryView", "GradebookEntryID", new { GradebookID = gradebook, Title = "Quiz " + s, TotalPoints = 10 });
                Add("RegistrationJoinGradebookEntryView", "RegistrationJoinGradebookEntryID", new { RegistrationID = registration, GradebookEntryID = quiz, Points = 8 });
                return (course, quiz);
            };
            var (course, quiz) = graded(stamp);
            var (_, other) = graded(stamp + "b");

            // The action answers its success as a failure message.
            Assert.Contains("The Snapshot was created successfully.", Assert.ThrowsAny<Xunit.Sdk.XunitException>(() => Action("GradingView", "QUICKSNAPSHOT", new { CourseID = course })).Message);
            Func<string, System.Collections.IEnumerable> kept = entry => (System.Collections.IEnumerable)Action("GradebookStudentProgressItemEntryView", "FORGRADEBOOKENTRY", new { GradebookEntryID = entry })["List"];
            Assert.Single(kept(quiz));
            Assert.Empty(kept(other));
        }

        /// <summary>An enrollment's Quick Assessment lists the assessment periods of her courses, each with her registrations' tiles, and the assessment chosen under one is kept on that registration.</summary>
        [Fact]
        public void EnrollmentQuickAssessmentListsHerPeriodsAndKeepsTheGradeOnHerRegistration()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (_, enrollment, registration) = Registered(stamp);
            var grade = Add("AssessmentView", "AssessmentID", new { Title = "A " + stamp, Abbreviation = "A", Value = 4, AssessmentGroupID = Add("AssessmentGroupView", "AssessmentGroupID", new { Title = "Letters " + stamp }) });

            var period = First(Action("EnrollmentView", "QUICKASSESSMENT", new { EnrollmentID = enrollment }));
            Assert.Equal("Semester " + stamp, period["AssessmentPeriodTypeTitle"]);
            var tile = ((System.Collections.IEnumerable)period["QuickAssessments"]).Cast<Dictionary<string, object>>().Single();
            Assert.Equal(registration, tile["RegistrationID"]);
            tile["AssessmentID"] = grade;
            Assert.True(Saved(Action("EnrollmentView", "SAVEQUICKASSESSMENT", new { Assessments = new[] { new { QuickAssessments = new[] { tile } } } })));
            Assert.Equal(grade, ((System.Collections.IEnumerable)First(Action("EnrollmentView", "QUICKASSESSMENT", new { EnrollmentID = enrollment }))["QuickAssessments"]).Cast<Dictionary<string, object>>().Single()["AssessmentID"]);
        }

        /// <summary>Auto-Register opens with the working term in its Term field (MAIN answers the form's TermID); a term
        /// that exists, as an admission's form clears a working term that names none.</summary>
        [Fact]
        public void AutoRegisterOpensOnTheWorkingTerm()
        {
            var admin = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter())) { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
            HttpContext.Current = admin;
            var before = Galsanex.Platform.Application.ClientSettings.WorkingTerm.GetValue();
            HttpContext.Current = null;
            var stamp = DateTime.Now.Ticks.ToString();
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var term = Guid.Parse(Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = Guid.NewGuid(), AssessmentPeriodTypeID = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" }), AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" }) }
            }));
            HttpContext.Current = admin;
            Galsanex.Platform.Application.ClientSettings.WorkingTerm.SetValue(term);
            try { Assert.Equal(term.ToString(), First(Action("AutoRegisterView", "MAIN", new { }))["TermID"]); }
            finally { HttpContext.Current = admin; Galsanex.Platform.Application.ClientSettings.WorkingTerm.SetValue(before); HttpContext.Current = null; }
        }

        /// <summary>Edit Student's name line ({{SearchName}}): the database keeps it as the person's "Firstname Lastname", also once the person is renamed.</summary>
        [Fact]
        public void EditStudentShowsThePersonsNameAlsoAfterARename()
        {
            var lastname = "Byron" + DateTime.Now.Ticks;
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = lastname });
            var student = Add("StudentView", "StudentID", new { PersonID = person });
            Assert.Equal("Ada " + lastname, First(Action("StudentView", "EDIT", new { StudentID = student }))["SearchName"]);
            var edit = First(Action("PersonView", "EDIT", new { PersonID = person }));
            edit["Firstname"] = "Augusta";
            Assert.True(Saved(Action("PersonView", "SAVE", edit)));
            Assert.Equal("Augusta " + lastname, First(Action("StudentView", "EDIT", new { StudentID = student }))["SearchName"]);
        }

        [Fact]
        public void AddCourseOffersTheTermsAssessmentPeriodsAndSavesTheChosenOne()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var period = Guid.NewGuid().ToString();
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = period, AssessmentPeriodTypeID = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" }), AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" }) }
            });

            // Add Course: choosing the term fills the Assessment Periods part (the ASSESSMENTPERIODS subview), whose selections the save reads.
            var periods = First(Action("CourseView", "ASSESSMENTPERIODS", new { TermID = term }));
            Assert.True((bool)periods["HasAssessmentPeriods"]);
            Assert.Equal(period, ((System.Collections.IEnumerable)periods["PossibleAssessmentPeriods"]).Cast<Dictionary<string, object>>().Single()["AssessmentPeriodID"]);
            var course = First(Action("CourseView", "NEW", new { }));
            course["Title"] = "Math " + stamp; course["TermID"] = term;
            course["AssessmentPeriodsInfo"] = new { AssessmentPeriodsSelections = periods["AssessmentPeriodsSelections"] };
            Assert.True(Saved(Action("CourseView", "SAVENEWANDCLOSENODIRTY", course)));
            Assert.Equal(period, First(Action("CourseJoinAssessmentPeriodView", "FORCOURSE", new { CourseID = course["CourseID"] }))["AssessmentPeriodID"]);
        }

        /// <summary>Add Course with no term (the form opens on the working term, cleared here) asks whether to add assessment periods anyway; its Yes (Confirmed) saves the course.</summary>
        [Fact]
        public void AddCourseWithNoTermSavesOnceTheQuestionIsAnsweredYes()
        {
            var course = First(Action("CourseView", "NEW", new { }));
            course["Title"] = "Art " + DateTime.Now.Ticks; course["TermID"] = null;
            course["AssessmentPeriodsInfo"] = new { AssessmentPeriodsSelections = "" };
            Assert.Contains("has not been assigned to a Term yet", new JavaScriptSerializer().Serialize(Action("CourseView", "SAVENEWANDCLOSENODIRTY", course)));
            course["Confirmed"] = true;
            Assert.True(Saved(Action("CourseView", "SAVENEWANDCLOSENODIRTY", course)));
            Assert.Equal(course["Title"], First(Action("CourseView", "EDIT", new { CourseID = course["CourseID"] }))["Title"]);
        }

        /// <summary>Quick Add New Course with no term asks the same question; its Yes reaches the course's save through the quick shape.</summary>
        [Fact]
        public void QuickAddNewCourseWithNoTermSavesOnceTheQuestionIsAnsweredYes()
        {
            var course = First(Action("CourseView", "QUICKNEW", new { }));
            course["Title"] = "Music " + DateTime.Now.Ticks; course["TermID"] = null;
            course["AssessmentPeriodsInfo"] = new { AssessmentPeriodsSelections = "" };
            Assert.Contains("has not been assigned to a Term yet", new JavaScriptSerializer().Serialize(Action("CourseView", "SAVEQUICKNEWANDCLOSE", course)));
            course["Confirmed"] = true;
            Assert.True(Saved(Action("CourseView", "SAVEQUICKNEWANDCLOSE", course)));
            Assert.Equal(course["Title"], First(Action("CourseView", "EDIT", new { CourseID = course["CourseID"] }))["Title"]);
        }

        /// <summary>Course Templates > Add to Master Course with no master course chosen answers that the id is missing
        /// (the action answered with its own parameters, so the message never reached the screen).</summary>
        [Fact]
        public void AddingACourseTemplateToNoMasterCourseSaysTheIdIsMissing()
        {
            var template = Add("CourseTemplateView", "CourseTemplateID", new { Title = "Latin " + DateTime.Now.Ticks, Credits = 1 });
            var result = Action("CourseTemplateView", "DoMassAdd", new { CourseTemplateID = template });
            Assert.False(Saved(result));
            Assert.Contains("Missing a course template or master course id", new JavaScriptSerializer().Serialize(result));
        }

        /// <summary>Course Templates > Copy of a template whose title leaves no room for " (Copy)" fails and adds no curriculum
        /// link (the links were copied onto the key of the copy that was never saved).</summary>
        [Fact]
        public void ACopyThatFailsToSaveAddsNoCurriculumLink()
        {
            var template = Add("CourseTemplateView", "CourseTemplateID", new { Title = ("Latin " + DateTime.Now.Ticks).PadRight(100, 'x'), Credits = 1 });
            var curricula = Guid.NewGuid();
            Add("CurriculaJoinCourseTemplateView", "CurriculaJoinCourseTemplateID", new { CourseTemplateID = template, CurriculaID = curricula, CreditTypeID = Guid.NewGuid() });

            Assert.False(Saved(Action("CourseTemplateView", "COPY", new { CourseTemplateID = template })));
            Assert.Single(Galsanex.Platform.Application.CurriculaJoinCourseTemplate.App.GetByCurriculaID(curricula).PagedData);
        }

        /// <summary>Edit Course shows Hide Gradebook as the course was saved (a new course starts with it ticked; the course's search left it out, so it showed unticked).</summary>
        [Fact]
        public void EditCourseShowsHideGradebookAsSaved()
        {
            var course = First(Action("CourseView", "NEW", new { }));
            course["Title"] = "Art " + DateTime.Now.Ticks; course["TermID"] = null; course["Confirmed"] = true;
            course["AssessmentPeriodsInfo"] = new { AssessmentPeriodsSelections = "" };
            Assert.True(Saved(Action("CourseView", "SAVENEWANDCLOSENODIRTY", course)));
            Assert.Equal(true, First(Action("CourseView", "EDIT", new { CourseID = course["CourseID"] }))["HideGradebook"]);
        }

        /// <summary>Edit Course > Recurrence Rules > Delete: its Yes (Confirmed) deletes the rule and its occurrences without attendance.</summary>
        [Fact]
        public void DeleteForCourseDeletesTheRecurrenceRuleOnceTheQuestionIsAnsweredYes()
        {
            var (course, _, _) = Registered(DateTime.Now.Ticks.ToString());
            var rule = First(Action("RecurrenceRuleView", "NEWFORPARENT", new { ParentID = course, ParentSystemClassID = 100 }));
            rule["BeginDate"] = "2026-12-14"; rule["UntilDateTime"] = "2026-12-25"; rule["ByDay"] = "{\"1\":true,\"3\":true}";
            Assert.True(Saved(Action("RecurrenceRuleView", "SAVENEWANDCLOSE", rule)));
            Func<string, string, System.Collections.IEnumerable> listed = (view, command) => (System.Collections.IEnumerable)Action(view, command, new { ParentID = course })["List"];
            Assert.NotEmpty(listed("OccurrenceView", "FORCOURSEOCCURRENCES"));

            Assert.True(Saved(Action("RecurrenceRuleView", "DeleteForCourse", new { RecurrenceRuleID = rule["RecurrenceRuleID"], Confirmed = true })));
            Assert.Empty(listed("RecurrenceRuleView", "FORCOURSE"));
            Assert.Empty(listed("OccurrenceView", "FORCOURSEOCCURRENCES"));
        }

        /// <summary>A teacher's Take Attendance on a class of the course (Attendance Taken For By Course) lists the registered student,
        /// and her status saved is listed again (Occurrence's attendees came from no method, so the class listed no one).</summary>
        [Fact]
        public void TakeAttendanceListsTheClasssStudentAndKeepsHerStatus()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, _) = Registered(stamp);
            var rule = First(Action("RecurrenceRuleView", "NEWFORPARENT", new { ParentID = course, ParentSystemClassID = 100 }));
            rule["BeginDate"] = "2026-12-14"; rule["UntilDateTime"] = "2026-12-15"; rule["ByDay"] = "{\"1\":true}";
            Assert.True(Saved(Action("RecurrenceRuleView", "SAVENEWANDCLOSE", rule)));
            var occurrence = First(Action("OccurrenceView", "FORCOURSEOCCURRENCES", new { ParentID = course }))["OccurrenceID"];
            var year = Galsanex.Platform.Application.Term.App.Get(Galsanex.Platform.Application.Course.App.Get(Guid.Parse(course)).TermID.Value).SuperTermID;
            var dayType = Add("SchoolDayTypeView", "SchoolDayTypeID", new { Title = "School Day " + stamp, TakeDailyAttendance = true, TakeClassAttendance = true });
            Add("SchoolDayView", "SchoolDayID", new { ParentID = year, ParentSystemClassID = new Galsanex.Platform.Application.SuperTerm().GetSystemClassId(), Date = "2026-12-14", SchoolDayTypeID = dayType });
            // Statuses as a school sets them: a default arrival group (first by its order) whose default status departs by an auto setting.
            var arrival = Add("AttendanceStatusGroupView", "AttendanceStatusGroupID", new { Title = "Arrival " + stamp, Default = true, IsArrival = true, Order = -1000 });
            var present = Add("AttendanceStatusView", "AttendanceStatusID", new { AttendanceStatusGroupID = arrival, Title = "Present", Default = true });
            var absent = Add("AttendanceStatusView", "AttendanceStatusID", new { AttendanceStatusGroupID = arrival, Title = "Absent", Present = false });
            var departed = Add("AttendanceStatusView", "AttendanceStatusID", new { AttendanceStatusGroupID = Add("AttendanceStatusGroupView", "AttendanceStatusGroupID", new { Title = "Departure " + stamp, IsArrival = false }), Title = "Departed", Default = true });
            Add("AttendanceStatusGroupAutoSetView", "AttendanceStatusGroupAutoSetID", new { OnType = "Self", AttendanceStatusID = present, DepartureAttendanceStatusID = departed });

            var taking = new { ParentID = occurrence, ParentSystemClassID = 510 };
            var result = Action("AttendanceView", "FORPARENTLIST", taking);
            Assert.True(result.ContainsKey("List"), new JavaScriptSerializer().Serialize(result));
            var ada = First(result);
            Assert.Equal("Byron" + stamp + ", Ada", ada["AttendeeTitle"]);
            ada["ArrivalStatusID"] = absent;
            Assert.True(Saved(Action("AttendanceView", "SAVEATTENDANCE", new { Attendances = new[] { ada } })));
            Assert.Equal(absent, First(Action("AttendanceView", "FORPARENTLIST", taking))["ArrivalStatusID"]);
        }

        /// <summary>The rows a Take Attendance makes name who made them, the signed-in user, as the course he added does
        /// (the creator was set after each row was copied for saving, so they were saved without one).</summary>
        [Fact]
        public void TakeAttendanceSavesItsNewRowsWithTheirCreator()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, _) = Registered(stamp);
            var rule = First(Action("RecurrenceRuleView", "NEWFORPARENT", new { ParentID = course, ParentSystemClassID = 100 }));
            rule["BeginDate"] = "2026-12-14"; rule["UntilDateTime"] = "2026-12-15"; rule["ByDay"] = "{\"1\":true}";
            Assert.True(Saved(Action("RecurrenceRuleView", "SAVENEWANDCLOSE", rule)));
            var occurrence = First(Action("OccurrenceView", "FORCOURSEOCCURRENCES", new { ParentID = course }))["OccurrenceID"];
            var year = Galsanex.Platform.Application.Term.App.Get(Galsanex.Platform.Application.Course.App.Get(Guid.Parse(course)).TermID.Value).SuperTermID;
            var dayType = Add("SchoolDayTypeView", "SchoolDayTypeID", new { Title = "School Day " + stamp, TakeDailyAttendance = true, TakeClassAttendance = true });
            Add("SchoolDayView", "SchoolDayID", new { ParentID = year, ParentSystemClassID = new Galsanex.Platform.Application.SuperTerm().GetSystemClassId(), Date = "2026-12-14", SchoolDayTypeID = dayType });
            var arrival = Add("AttendanceStatusGroupView", "AttendanceStatusGroupID", new { Title = "Arrival " + stamp, Default = true, IsArrival = true, Order = -1000 });
            var present = Add("AttendanceStatusView", "AttendanceStatusID", new { AttendanceStatusGroupID = arrival, Title = "Present", Default = true });
            var departed = Add("AttendanceStatusView", "AttendanceStatusID", new { AttendanceStatusGroupID = Add("AttendanceStatusGroupView", "AttendanceStatusGroupID", new { Title = "Departure " + stamp, IsArrival = false }), Title = "Departed", Default = true });
            Add("AttendanceStatusGroupAutoSetView", "AttendanceStatusGroupAutoSetID", new { OnType = "Self", AttendanceStatusID = present, DepartureAttendanceStatusID = departed });

            var ada = First(Action("AttendanceView", "FORPARENTLIST", new { ParentID = occurrence, ParentSystemClassID = 510 }));
            var saved = Galsanex.Platform.Application.Attendance.App.Get(Guid.Parse((string)ada["AttendanceID"]));
            Assert.NotNull(saved.CreatedBy);
            Assert.Equal(Galsanex.Platform.Application.Course.App.Get(Guid.Parse(course)).CreatedBy, saved.CreatedBy);
        }

        /// <summary>The portal's Current Courses (Teachers tab) gives the teacher's course with its program, its meeting today and
        /// Take Attendance (the rows came without them, so the Program column was empty and every course said no attendance today).</summary>
        [Fact]
        public void TeachersCurrentCoursesNameTheProgramAndTodaysMeeting()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, _) = Registered(stamp);
            var today = Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNow().Date;
            var rule = First(Action("RecurrenceRuleView", "NEWFORPARENT", new { ParentID = course, ParentSystemClassID = 100 }));
            rule["BeginDate"] = today.ToString("yyyy-MM-dd"); rule["UntilDateTime"] = today.AddDays(1).ToString("yyyy-MM-dd"); rule["ByDay"] = "{\"" + (int)today.DayOfWeek + "\":true}";
            Assert.True(Saved(Action("RecurrenceRuleView", "SAVENEWANDCLOSE", rule)));
            var person = Add("PersonView", "PersonID", new { Firstname = "Emmy", Lastname = "Noether" + stamp });
            Add("CourseJoinTeacherView", "CourseJoinTeacherID", new { CourseID = course, TeacherID = Add("TeacherView", "TeacherID", new { PersonID = person }) });

            var row = Galsanex.Platform.Application.CourseJoinTeacher.App.ForTeacherForToday(Guid.Parse(person)).PagedData.Single();
            Assert.Equal("Program " + stamp, row.ProgramTitles);
            Assert.Equal(First(Action("OccurrenceView", "FORCOURSEOCCURRENCES", new { ParentID = course }))["OccurrenceID"], row.TodayOccurrenceID.ToString());
            Assert.True(row.TakeAttendance);
        }

        /// <summary>The cells of a workbook's first sheet, a row a list.</summary>
        static List<string[]> Sheet(byte[] xlsx)
        {
            using (var doc = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(new MemoryStream(xlsx), false))
                return doc.WorkbookPart.WorksheetParts.First().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>()
                    .Select(r => r.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c => c.CellValue != null ? c.CellValue.Text : c.InnerText).ToArray()).ToList();
        }

        /// <summary>A course's export for its period, as its screen's Export runs it (signed in as the administrator).</summary>
        static List<string[]> Exported(Func<Guid?, Guid?, Guid?, byte[]> export, string course)
        {
            var period = Galsanex.Platform.Application.CourseJoinAssessmentPeriod.App.GetFullForCourse(Guid.Parse(course)).Single();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter())) { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
            try { return Sheet(export(Galsanex.Platform.Application.Course.App.Get(Guid.Parse(course)).TermID, Guid.Parse(course), period.CourseJoinAssessmentPeriodID)); }
            finally { HttpContext.Current = null; }
        }

        /// <summary>Import/Export Reflections' Export Single Course Reflections gives the registered student's row: her registration's
        /// period join and her name (the students came without their period join, and the export threw).</summary>
        [Fact]
        public void ExportSingleCourseReflectionsGivesEachStudentsRow()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, registration) = Registered(stamp);
            var period = Galsanex.Platform.Application.CourseJoinAssessmentPeriod.App.GetFullForCourse(Guid.Parse(course)).Single().AssessmentPeriodID;
            var row = Exported(Galsanex.Platform.Application.CourseFeedbackImportExport.ExportSingleFile, course)[1];
            Assert.Equal(Galsanex.Platform.Application.RegistrationJoinAssessmentPeriod.App.GetByRegistrationIDAndAssessmentPeriodID(Guid.Parse(registration), period).RegistrationJoinAssessmentPeriodID.ToString(), row[3]);
            Assert.Equal("Ada Byron" + stamp, row[5]);
        }

        /// <summary>The teacher portal's Student Reflection: a new prompt's Save and Close asks each student ticked in its Students in
        /// Course (only the prompt was saved, and no student was asked).</summary>
        [Fact]
        public void NewReflectionPromptAsksEachTickedStudent()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, _) = Registered(stamp);
            var period = Galsanex.Platform.Application.CourseJoinAssessmentPeriod.App.GetFullForCourse(Guid.Parse(course)).Single().AssessmentPeriodID;
            var students = ((System.Collections.IEnumerable)Action("FeedbackCourseReceiverPortalView", "STUDENTS", new { CourseID = course })["List"]).Cast<Dictionary<string, object>>().ToList();
            // Her row ticked, as the grid sends its tick (IncludeBulkCheckAsPropertyName).
            students.ForEach(x => x["Include"] = true);

            Assert.True(Saved(Action("FeedbackCourseReceiverPortalView", "SaveNewAndClose", new { CourseID = course, AssessmentPeriodID = period, Inquiry = "What did you learn?", Students = students })));

            var receiver = Assert.Single(Galsanex.Platform.Application.FeedbackReceiver.App.GetByCourseID(Guid.Parse(course)));
            var provider = Assert.Single(Galsanex.Platform.Application.FeedbackProvider.App.GetByFeedbackReceiverID(receiver.FeedbackReceiverID));
            Assert.Equal(students.Single()["StudentID"], provider.StudentID.ToString());
            // Asked, she is Not Done on the prompt's Students until she answers.
            Assert.False(Galsanex.Platform.Application.FeedbackProvider.App.GetDoneAndNotDoneProviders(receiver.FeedbackReceiverID, Guid.Parse(course)).Single().StatusBool);
        }

        /// <summary>Import/Export Evaluation Matrices' Export Single Course names the student on her rows (the names were blank).</summary>
        [Fact]
        public void EvaluationMatrixExportNamesEachStudent()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, _) = Registered(stamp);
            var sheet = Exported(Galsanex.Platform.Application.EvalMatrixImportExport.ExportSingleFile, course);
            Assert.Equal("Byron" + stamp + ", Ada", sheet[1][Array.IndexOf(sheet[0], "Student Last, First")]);
        }

        /// <summary>Edit Course > Write Reports lists the registered student with her registration, and its Edit opens her narrative and
        /// saves it, shown then under her (the students came without their registration, so Edit opened nothing).</summary>
        [Fact]
        public void WriteReportsListsTheStudentWithAnEditThatOpensAndSavesHerNarrative()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var (course, _, registration) = Registered(stamp);
            var period = Galsanex.Platform.Application.CourseJoinAssessmentPeriod.App.GetFullForCourse(Guid.Parse(course)).Single();
            var row = First(Action("StudentAssessmentView", "WRITEREPORTSSUB", new { period.CourseJoinAssessmentPeriodID }));
            Assert.Equal(registration, row["RegistrationID"]);

            var narrative = First(Action("StudentAssessmentView", "EDITNARRATIVE", new { CourseID = course, period.AssessmentPeriodID, RegistrationID = row["RegistrationID"] }));
            narrative["NarrativeText"] = "Ada reasons well " + stamp;
            Assert.True(Saved(Action("StudentAssessmentView", "SAVENARRATIVE", narrative)));
            Assert.Equal("Ada reasons well " + stamp, First(Action("StudentAssessmentView", "WRITEREPORTSSUB", new { period.CourseJoinAssessmentPeriodID }))["AssessmentNarrativeText"]);
        }

        /// <summary>A student's Registrations screen hands her key to its Available Courses and Courses Registered For
        /// lists, whose ParentID is the form's PersonID (the form had only StudentID, so both lists were empty).</summary>
        [Fact]
        public void RegistrationsScreenGivesItsListsTheStudent()
        {
            var student = Guid.NewGuid().ToString();
            var form = First(Action("RegistrationView", "REGISTRATIONS", new { StudentID = student, EnrollmentID = Guid.NewGuid() }));
            Assert.Equal(student, form["PersonID"]);
        }

        /// <summary>Edit Outside Course (a core requirement area's transfer course): its Transfer School is a picker, as
        /// its Edit Relationship asks; the new form's hidden term had taken its place.</summary>
        [Fact]
        public void EditOutsideCourseOffersItsTransferSchool()
        {
            var field = new Galsanex.Platform.Application.Views.OutsideCourseView().EditForm.Items.Single(x => x.PropertyName == "OutsideSuperTermID");
            Assert.Equal(Galsanex.Common.Admin.Views.FieldType.Auto, ((Galsanex.Common.Admin.Views.FieldConfiguration)field).FieldType);
            Assert.Equal("Transfer School", field.Label.Text);
        }
    }
}
