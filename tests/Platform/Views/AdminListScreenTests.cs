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
    /// Admin screens a new installation could not open (Submitted/Pending Contracts, Quick Add
    /// Student), Quick Add Student's save of a parent's phone, the Assessment Averaging Utility's
    /// periods and courses of the chosen term and its message for a missing destination, Quick Add New Course's periods, Add Course's block dates, and the People Reconcile import's
    /// search for a person on file, each an action request to the handler that Galsanex.Platform.Web's web.config
    /// registers for GalsanexFramework.ashx, signed in as the administrator, on the replacement
    /// for SQL Server that .ci/run starts.
    /// </summary>
    public class AdminListScreenTests
    {
        static AdminListScreenTests()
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

        static Dictionary<string, object> Action(string view, string command, object parameters, object modifiers = null)
        {
            var json = new JavaScriptSerializer();
            var query = "action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command }))
                      + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters))
                      + (modifiers == null ? "" : "&modifiers=" + HttpUtility.UrlEncode(json.Serialize(modifiers)));
            // A worker request, so the request has the address that a donation's activity log keeps.
            var output = new StringWriter();
            var context = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("GalsanexFramework.ashx", query, output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            var result = json.Deserialize<Dictionary<string, object>>(output.ToString());
            Assert.False(result.ContainsKey("FailureMessage"), output.ToString());
            return result;
        }

        /// <summary>The view request a menu entry sends first (the view's layouts, states and picklists), as its text.</summary>
        static string View(string view)
        {
            var json = new JavaScriptSerializer();
            var output = new StringWriter();
            var context = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("GalsanexFramework.ashx",
                "view=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application" })), output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            Assert.DoesNotContain("\"Failure\":true", output.ToString());
            return output.ToString();
        }

        static List<Dictionary<string, object>> Rows(Dictionary<string, object> result)
        {
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().ToList();
        }

        static Dictionary<string, object> Validations(Dictionary<string, object> result)
        {
            return (Dictionary<string, object>)result["Validations"];
        }

        /// <summary>A new record of the view, filled and saved with the given command; its key.</summary>
        static string Add(string view, string key, object fill, string command = "SAVENEWANDCLOSE", object open = null)
        {
            var record = Rows(Action(view, open == null ? "NEW" : "MAIN", open ?? new { })).First();
            var json = new JavaScriptSerializer();
            foreach (var field in json.Deserialize<Dictionary<string, object>>(json.Serialize(fill)))
                record[field.Key] = field.Value;
            var result = Action(view, command, record);
            Assert.True((bool)Validations(result)["WasSuccessful"], json.Serialize(result));
            return (string)record[key];
        }

        [Fact]
        public void ANewMatriculationStatusIsStoredWithJustTheTickedFlags()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var id = Add("MatriculationStatusView", "MatriculationStatusID", new { Title = "Withdrew " + stamp, UniqueCode = "W" + stamp, Withdrawn = true, Order = 9 });

            var status = Galsanex.Platform.Application.MatriculationStatus.App.Get(Guid.Parse(id));
            Assert.Equal(new[] { false, true }, new[] { status.Graduated, status.Withdrawn });
        }

        [Fact]
        public void TheContractsListAndTheQuickAddStudentFormOpen()
        {
            Assert.True(Action("LeadContractView", "GRID", new { }).ContainsKey("List"));
            var student = Rows(Action("StudentView+QuickAdd", "NEW", new { })).Single();
            Assert.NotNull(student["Parent1RelativeTypeID"]);
        }

        [Fact]
        public void QuickAddStudentsParentPhoneHasThePhoneTypeMarkedDefault()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var student = Rows(Action("StudentView+QuickAdd", "NEW", new { })).Single();
            student["StudentFirstName"] = "Ada";
            student["StudentLastName"] = "Byron " + stamp;
            student["DoAdmission"] = false;
            student["RelatedPersons"] = new[] { new { PersonChoice = "New", Firstname = "Anne", Lastname = "Milbanke " + stamp, QuickRelativeTypeID = student["Parent1RelativeTypeID"], AddressChoice = "New", PhoneNumber = "555-" + stamp.Substring(stamp.Length - 4) } };
            Assert.True((bool)Validations(Action("StudentView+QuickAdd", "SAVEQUICKADD", student))["WasSuccessful"]);

            var parent = Rows(Action("PersonView", "GRID", new { }, new { Start = 0, Limit = 25, Search = new Dictionary<string, object> { { "Lastname", "Milbanke " + stamp } } })).Single();
            var phone = Rows(Action("PhoneNumberJoinView", "FORPARENT", new { ParentID = parent["PersonID"] })).Single();
            Assert.Equal(Galsanex.Platform.Application.PhoneNumberType.App.GetDefault().Title, phone["PhoneNumberTypeTitle"]);
        }

        [Fact]
        public void AnImportRowWithoutAPhoneFindsThePersonOnFile()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Grace", Lastname = stamp });

            var found = Galsanex.Platform.Application.Person.App.FindPeople(new Galsanex.Platform.Application.Person.App.FindPerson { Firstname = "Grace", Lastname = stamp });
            Assert.Equal(person, found.Single().PersonID.ToString());
        }

        [Fact]
        public void TheUserScreensOpen()
        {
            foreach (var view in new[] { "UsersInRolesView", "MembershipUserView", "UserView" }) View(view);
            Assert.True(Action("UsersInRolesView", "BIGSISROLESUMMARY", new { }).ContainsKey("List"));
            Assert.Contains(Rows(Action("MembershipUserView", "GRID", new { }, new { Start = 0, Limit = 100 })), r => (string)r["UserName"] == "admin");
            Assert.NotEmpty(Rows(Action("UserView", "GRID", new { })));
        }

        [Fact]
        public void TheDocumentMetaDataAndSessionGroupOccurrenceSubviewsOpen()
        {
            Assert.Contains("NEWFORDOCUMENTFORM", View("DocumentMetaDataView"));
            Assert.Contains("NEWFOROCCURRENCEFORM", View("ExtendedCareSessionGroupJoinOccurrenceView"));
        }

        [Fact]
        public void TheEmailTypesAndImportColumnMapScreensOpen()
        {
            View("EmailTypeView");
            View("ImportColumnMapView");
            Assert.True(Action("EmailTypeView", "GRID", new { }).ContainsKey("List"));
        }

        [Fact]
        public void TheSubmittedFormsGridsList()
        {
            // in their layouts' InitialSort, Completed On newest first, as the client asks, and by the By Form Status pick list's Started and Not Started
            foreach (var view in new[] { "MPFEnrollmentBatchRequestView", "MPFPeopleBatchRequestView", "MultiPartFormRequestView" })
                foreach (var status in new[] { null, "Started", "Not Started" })
                    Assert.True(Action(view, "GRID", new { MPFInstanceStatus = status }, new { Start = 0, Limit = 25, Sort = new Dictionary<string, string> { { "CompletedOn", "descending" } } }).ContainsKey("List"));
        }

        [Fact]
        public void AssessmentAveragingOpensBeforeAnAcademicYearIsChosen()
        {
            Assert.Contains("TermsInSuperTermPickList", View("AssessmentAveragingUtilityView"));
        }

        [Fact]
        public void AssessmentAveragingOffersTheChosenYearsProgramsAndTermsAssessmentPeriods()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var program = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" });
            var period = Guid.NewGuid().ToString();
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = period, AssessmentPeriodTypeID = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" }), AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = program }
            });

            // Choosing the term refreshes the Assessment Periods part (the ASSESSMENTPERIODS subview), which ASSESSMENTPERIODSFORM shows by these names.
            var periods = Rows(Action("AssessmentAveragingUtilityView", "ASSESSMENTPERIODS", new { SuperTermID = year, TermID = term })).Single();
            Assert.True((bool)periods["HasAssessmentPeriods"]);
            Assert.Equal(period, ((System.Collections.IEnumerable)periods["PossibleAssessmentPeriods"]).Cast<Dictionary<string, object>>().Single()["AssessmentPeriodID"]);
            // The year's programs (PROGRAMS), which PROGRAMSFORM lists as PossiblePrograms, the same way.
            Assert.Single((System.Collections.IEnumerable)Rows(Action("AssessmentAveragingUtilityView", "PROGRAMS", new { SuperTermID = year })).Single()["PossiblePrograms"]);
            // Once the program is chosen, COURSES lists the term's courses in COURSESFORM's check boxes, which the client hides only
            // while HasCoursesWithoutTerms is true (IsFalsey, Value true: a hide).
            var course = Add("CourseView", "CourseID", new { Title = "Math " + stamp, TermID = term });
            Add("ProgramJoinCourseView", "ProgramJoinCourseID", new { CourseID = course, ProgramID = program });
            var courses = Rows(Action("AssessmentAveragingUtilityView", "COURSES", new { SuperTermID = year, TermID = term, ProgramID = program })).Single();
            Assert.False((bool)courses["HasCoursesWithoutTerms"]);
            Assert.Contains(((System.Collections.IEnumerable)courses["PossibleCourses"]).Cast<Dictionary<string, object>>(), c => (string)c["CourseID"] == course);
            Assert.Matches("\"DataAwareness\":{\"PropertyName\":\"HasCoursesWithoutTerms\",\"Value\":true,\"Type\":\"hide\"}[^{}]*\"PropertyName\":\"CoursesSelections\"", View("AssessmentAveragingUtilityView"));
        }

        /// <summary>Create Averages with no Assessment Period to put the averages into answers its own message on that field.</summary>
        [Fact]
        public void AssessmentAveragingWithNoDestinationSaysSoOnItsField()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var refused = Validations(Action("AssessmentAveragingUtilityView", "MAKEMAGICHAPPEN", new { SuperTermID = year, AssessmentEntryType = "Percentage" }));
            Assert.False((bool)refused["WasSuccessful"]);
            Assert.Contains(((System.Collections.IEnumerable)refused["ExceptionsWarningsAndFatals"]).Cast<Dictionary<string, object>>(),
                r => (string)r["PropertyCode"] == "AssessmentPeriodID" && ((string)r["Message"]).StartsWith("Missing an Assessment Period"));
        }

        /// <summary>
        /// Quick Add New Course (Courses' New menu): its Assessment Periods part (HasValue on TermID, a hide
        /// while TermID is null) is drawn once a term is chosen, and the save keeps only the periods ticked.
        /// </summary>
        [Fact]
        public void QuickAddNewCourseOffersTheChosenTermsPeriodsAndSavesTheTickedOne()
        {
            Assert.Matches("\"StateCommand\":\"ASSESSMENTPERIODS\"(,\"\\w+\":(\\w+|{[^{}]*}))*,\"DataAwareness\":{\"PropertyName\":\"TermID\",\"Type\":\"hide\"}", View("CourseView"));
            var stamp = DateTime.Now.Ticks.ToString();
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var type = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Quarter " + stamp, Abbreviation = "Q" });
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = Guid.NewGuid(), AssessmentPeriodTypeID = type, AssessmentDueDate = "2026-10-15T00:00:00" },
                Program = new { ProgramID = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" }) }
            });
            var second = Add("AssessmentPeriodView", "AssessmentPeriodID", new { TermID = term, AssessmentPeriodTypeID = type, AssessmentDueDate = "2026-12-20T00:00:00" });

            var course = Rows(Action("CourseView", "QUICKNEW", new { })).Single();
            course["Title"] = "Math " + stamp; course["TermID"] = term;
            course["AssessmentPeriodsInfo"] = new { AssessmentPeriodsSelections = "{\"" + second + "\":true}" };
            Assert.True((bool)Validations(Action("CourseView", "SAVEQUICKNEWANDCLOSE", course))["WasSuccessful"]);
            Assert.Equal(second, Rows(Action("CourseJoinAssessmentPeriodView", "FORCOURSE", new { CourseID = course["CourseID"] })).Single()["AssessmentPeriodID"]);
        }

        /// <summary>
        /// Add Course (Courses' New > New): the container of its Block Information dates reaches the client as an Enable
        /// rule on IsBlock (CourseView's Disabled, Value true), so the dates are locked until Is Block Course? is ticked.
        /// </summary>
        [Fact]
        public void AddCourseLocksTheBlockDatesUntilIsBlockIsTicked()
        {
            Assert.Matches("\"PropertyName\":\"BlockBeginDate\"((?!\"PropertyName\":\"IsBlock\").)*\"DataAwareness\":{\"PropertyName\":\"IsBlock\",\"Value\":true,\"Type\":\"enable\"}", View("CourseView"));
        }

        /// <summary>
        /// Medication Check's form: each term field's ValueIsNot rule reaches the client as a Show of its own choice (Term while
        /// By Term is picked); Household 2's guardians (ValueIsNotEqual "None") stay a hide.
        /// </summary>
        [Fact]
        public void MedicationCheckShowsTheFieldOfTheChosenTermType()
        {
            Assert.Contains("\"DataAwareness\":{\"PropertyName\":\"ChooseTermType\",\"Value\":\"By Term\",\"Type\":\"show\"}", View("HealthMedicationCategoryView"));
            Assert.Contains("\"DataAwareness\":{\"PropertyName\":\"Household2Choice\",\"Value\":\"None\",\"Type\":\"hide\"}", View("PublicLeadContactView"));
        }

        /// <summary>Send Email's Send From (an Anchored list) comes with no items of its own, so the client asks the signed-in user's accounts when the form opens.</summary>
        [Fact]
        public void SendFromIsAskedWhenTheFormOpens()
        {
            Assert.DoesNotMatch("SendFromEmailAccountPickList, Galsanex.Platform.Application\":{[^{}]*\"Items\"", View("PersonSendEmailView"));
        }

        [Fact]
        public void EventQuickAddOffersTheCalendarsAndPutsTheEventOnTheTickedOne()
        {
            // Its calendar group is drawn from the form's Calendars; the ticked ones come back as IncludeCalendars.
            // The time fields send their HHmm numbers (9:00 as 900), as the client does.
            var calendar = Add("CalendarView", "CalendarID", new { Title = "School Events" });
            var ev = Rows(Action("EventView", "QUICKADD", new { })).Single();
            Assert.Contains(((System.Collections.IEnumerable)ev["Calendars"]).Cast<Dictionary<string, object>>(), c => (string)c["CalendarID"] == calendar);
            var saved = Action("EventView", "SAVEQUICKADD", new { EventID = ev["EventID"], Title = "Science Fair", Choice = "SINGLE", BeginDate = "2026-12-18T00:00:00", BeginTime = 900,
                EndDate = "2026-12-18T00:00:00", EndTime = 1130, IncludeCalendars = "{\"" + calendar + "\":true}" });
            Assert.True((bool)Validations(saved)["WasSuccessful"]);
            Assert.Contains(calendar, (string)Rows(Action("EventView", "EDIT", new { EventID = ev["EventID"] })).Single()["IncludeCalendars"]);
        }

        /// <summary>
        /// Academic Year > School Days > Create All School Days: the year's 334 days are made well within the
        /// site's request time limit (httpRuntime's default executionTimeout, 110 s); each day's save and lookups scanned
        /// all of Galsanex.Platform.Application's types again, about a third of a second a day on Mono, so the request was aborted.
        /// </summary>
        [Fact]
        public void CreateAllSchoolDaysAnswersWellWithinTheRequestTimeLimit()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var clock = System.Diagnostics.Stopwatch.StartNew();
            Assert.True((bool)Validations(Action("SchoolDayView", "RECONCILEFORPARENT", new { ParentID = year, ParentSystemClassID = 102 }))["WasSuccessful"]);
            Assert.InRange(clock.Elapsed.TotalSeconds, 0, 55);
        }

        /// <summary>
        /// Academic Year > Status of a year whose school days are all of a type that takes no daily attendance (a
        /// holiday): the status says so (the first and last attendance days were null, so the status request failed).
        /// </summary>
        [Fact]
        public void TheYearsStatusOpensWhenNoSchoolDayTakesDailyAttendance()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2026-08-16", WorkBeginDate = "2026-08-01", WorkEndDate = "2026-08-31" });
            var holiday = Add("SchoolDayTypeView", "SchoolDayTypeID", new { Title = "Holiday " + stamp, TakeDailyAttendance = false, TakeClassAttendance = false });
            Add("SchoolDayView", "SchoolDayID", new { ParentID = year, ParentSystemClassID = 102, Date = "2026-08-15", SchoolDayTypeID = holiday });
            var status = Rows(Action("SuperTermView", "STATUS", new { SuperTermID = year })).Single();
            Assert.Contains("No School Days take daily attendance", (string)status["SchoolDaysStatus"]);
        }

        [Fact]
        public void AMembershipUserIsAddedChangedAndDeleted()
        {
            var name = "member" + DateTime.Now.Ticks;
            var refused = Validations(Action("MembershipUserView", "SAVENEW", new { UserName = "", Password = "Pass-1234", PasswordConfirm = "Pass-1234" }));
            Assert.False((bool)refused["WasSuccessful"]);

            Assert.True((bool)Validations(Action("MembershipUserView", "SAVENEW", new { UserName = name, Password = "Pass-1234", PasswordConfirm = "Pass-1234" }))["WasSuccessful"]);
            var key = (string)Rows(Action("MembershipUserView", "GRID", new { }, new { Start = 0, Limit = 100 })).Single(r => (string)r["UserName"] == name)["ProviderUserKey"];

            Action("MembershipUserView", "LOCKOUT", new { ProviderUserKey = key });
            Assert.True((bool)Rows(Action("MembershipUserView", "EDIT", new { ProviderUserKey = key })).Single()["LockedOut"]);
            Action("MembershipUserView", "SAVE", new { ProviderUserKey = key, Roles = new[] { new { RoleName = "Galsanex Administrator", InRole = true } } });
            Assert.True((bool)Rows(Action("UsersInRolesView", "GRIDFORUSER", new { ProviderUserKey = key })).Single(r => (string)r["RoleName"] == "Galsanex Administrator")["InRole"]);

            // The screen has no delete: Manage Users' Delete removes the membership user.
            Action("UnifiedUserView", "DELETE", new { UserID = key, Confirmed = true });
            Assert.DoesNotContain(Rows(Action("MembershipUserView", "GRID", new { }, new { Start = 0, Limit = 100 })), r => (string)r["UserName"] == name);
        }

        /// <summary>
        /// Manage Users' Change Password with a new password that the membership provider refuses (no
        /// symbol) is refused before the old password is reset, so the user still signs in with it.
        /// </summary>
        [Fact]
        public void ARefusedNewPasswordLeavesTheOldOne()
        {
            var name = "chpw" + DateTime.Now.Ticks;
            var user = Add("UnifiedUserView", "UserID", new { UserName = name, Password = "Pass-1234", Password2 = "Pass-1234", PersonID = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = name }) }, "SAVE");
            Assert.False((bool)Validations(Action("UnifiedUserView", "CHANGEPASSWORD", new { UserID = user, NewPassword1 = "Bluebird2468", NewPassword2 = "Bluebird2468" }))["WasSuccessful"]);
            Assert.True(System.Web.Security.Membership.ValidateUser(name, "Pass-1234"));
        }

        /// <summary>
        /// Settings > Alert Distribution Lists, a list's members: Remove, once the browser's question is answered
        /// (Confirmed), takes that member off the list and leaves the other.
        /// </summary>
        [Fact]
        public void RemovingADistributionListsMemberLeavesTheOther()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var list = Add("DistributionListView", "DistributionListID", new { Title = "Office " + stamp });
            Func<string, string> member = name => Add("DistributionListJoinUserView", "DistributionListJoinUserID", new { DistributionListID = list,
                UserID = Add("UnifiedUserView", "UserID", new { UserName = name + stamp, Password = "Pass-1234", Password2 = "Pass-1234", PersonID = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = name + stamp }) }, "SAVE") });
            var kept = member("kept");
            var removed = member("removed");
            Assert.True((bool)Validations(Action("DistributionListJoinUserView", "DELETEFORDISTRIBUTIONLIST", new { DistributionListJoinUserID = removed, Confirmed = true }))["WasSuccessful"]);
            Assert.Equal(kept, Rows(Action("DistributionListJoinUserView", "FORDISTRIBUTIONLIST", new { DistributionListID = list })).Single()["DistributionListJoinUserID"]);
        }

        /// <summary>
        /// Task Templates' Deep Copy of a template whose follow-up cannot be copied (its title with " - Copy" passes 100
        /// letters) answers that failure and stores no copy (the failure was passed over).
        /// </summary>
        [Fact]
        public void ADeepCopyWhoseFollowUpFailsAnswersTheFailureAndStoresNoCopy()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var first = Add("TaskTemplateView", "TaskTemplateID", new { Title = "Call " + stamp });
            var followup = Add("TaskTemplateView", "TaskTemplateID", new { Title = ("Follow up " + stamp).PadRight(95, 'o') });
            Add("TaskTriggerView", "TaskTriggerID", new { TriggeredTaskTemplateID = first, FollowupTaskTemplateID = followup });
            Assert.False((bool)Validations(Action("TaskTemplateView", "DODEEPCOPY", new { TaskTemplateID = first, Deep = true, Find = "", Replace = "" }))["WasSuccessful"]);
            Assert.Equal(2, Rows(Action("TaskTemplateView", "GRID", new { }, new { Start = 0, Limit = 25, Search = new Dictionary<string, object> { { "ALL", stamp } } })).Count);
        }

        /// <summary>A custom form's Reference Request Templates > Add offers Save and Add Another on Enter (the new form's
        /// adjustment had taken off the Save and Continue that it becomes, so Enter named no button).</summary>
        [Fact]
        public void AddingReferenceTemplatesToACustomFormSavesAndAddsAnotherOnEnter()
        {
            var bar = new Galsanex.Platform.Application.Views.ReferenceRequestTemplateView().NewForMetaDataGroupForm.TopToolbar;
            Assert.Contains(bar, x => x.PropertyName == "SaveNewAndNew" && x.ENTER);
        }

        /// <summary>
        /// A task made from a task template whose trigger fires on creation saves the trigger's follow-up task (it was
        /// built and dropped).
        /// </summary>
        [Fact]
        public void ATaskFromATemplateWithACreationTriggerSavesItsFollowUp()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var first = Add("TaskTemplateView", "TaskTemplateID", new { Title = "Call " + stamp });
            var followup = Add("TaskTemplateView", "TaskTemplateID", new { Title = "Follow up " + stamp });
            Add("TaskTriggerView", "TaskTriggerID", new { TriggeredTaskTemplateID = first, FollowupTaskTemplateID = followup, TriggerOnCompletion = false });
            var parent = Guid.NewGuid();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter())) { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
            try { Assert.True(Galsanex.Platform.Application.Task.App.CreateAndSaveFromTemplate(Guid.Parse(first), null, null, parent, null).WasSuccessful); }
            finally { HttpContext.Current = null; }
            Assert.Single(Galsanex.Platform.Application.TaskTemplate.App.GetTasksFor(Guid.Parse(followup), parent));
        }

        /// <summary>
        /// A forced reconcile of an outside ID that an import linked to one record moves its link to the record given
        /// (the link stayed and success was answered).
        /// </summary>
        [Fact]
        public void AForcedReconcileOfAnOutsideIdMovesItsLink()
        {
            var outside = "Ext" + DateTime.Now.Ticks;
            var record = Guid.NewGuid();
            Galsanex.Platform.Application.ImportLogMap.App.Force(outside, "Import", "tw_Person", Guid.NewGuid());
            Assert.True(Galsanex.Platform.Application.ImportLogMap.App.ForceReconcileForOutsideSystemID(outside, "Import", "tw_Person", record).WasSuccessful);
            Assert.Equal(record, Galsanex.Platform.Application.ImportLogMap.App.Get(outside, "Import", "tw_Person").OurID);
        }
    }
}
