/*
 * Runs the application's admin views end to end, in process, by sending requests straight to the
 * HTTP handler that web.config registers, with no web server involved. Send builds an HttpContext
 * whose query string carries a serialized action or reaction, runs the handler and returns the
 * JSON it wrote. Action, Reaction and Add sit on top of Send, and First and Saved read the usual
 * List and Validations parts of an answer. Each test seeds its records through Add with a tick
 * stamp, then checks the results both through view answers and through direct calls to the
 * application layer. HttpContext.Current is static state that Send sets only for the length of one
 * handler call.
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
    /// A child admitted as the admin screens' scripts do it, on a new installation: a program, an
    /// academic year and its term, a graduating class, a person made a student, the student's
    /// admission (which opens on the default matriculation status), then an invoice for the
    /// person saved and deleted; each an action request to the handler that Galsanex.Platform.Web's web.config
    /// registers for GalsanexFramework.ashx, signed in as the administrator, on the replacement
    /// for SQL Server that .ci/run starts.
    /// </summary>
    public class AdmissionScreenTests
    {
        /// <summary>
        /// Runs once before any test, giving System.Web an application root (the test output
        /// folder) and the virtual root "/" so that contexts and requests can be built outside a
        /// hosting server.
        /// </summary>
        static AdmissionScreenTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>The handler type web.config names for the path (its system.web/httpHandlers entry).</summary>
        static IHttpHandler SiteHandler(string path)
        {
            // Walks up from the test output folder until some ancestor holds
            // Galsanex.Platform.Web/web.config; if no ancestor does, dir becomes null at the root
            // and the next check throws.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")))
                dir = dir.Parent;
            var config = XDocument.Load(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config"));
            // Single throws when there is no add entry for the path, or more than one, so the
            // handler is never chosen ambiguously.
            var entry = config.Root.Element("system.web").Element("httpHandlers").Elements("add").Single(e => (string)e.Attribute("path") == path);
            // The type attribute is loaded by name with throwOnError set, so a type that cannot be
            // resolved fails here. A new handler instance is made for each request, so requests
            // share no handler fields.
            return (IHttpHandler)Activator.CreateInstance(Type.GetType((string)entry.Attribute("type"), true));
        }

        /// <summary>An action ("action") or a layout's reaction ("reaction", sent when a watched field changes) to the handler; its answer.</summary>
        static string Send(string kind, object request, object parameters)
        {
            // One serializer both builds the request and parameters JSON; the same JSON shape is
            // what the answer is parsed from in the callers.
            var json = new JavaScriptSerializer();
            // The kind becomes the query key, so the handler finds the request under "action" or
            // "reaction". Both JSON values are URL-encoded; for example, empty parameters
            // serialize to "{}" and travel encoded after "&parameters=".
            var query = kind + "=" + HttpUtility.UrlEncode(json.Serialize(request)) + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters));
            // The response writes into this StringWriter, which is how the handler's answer is
            // read back as text after ProcessRequest returns.
            var output = new StringWriter();
            // The request's file and URL name the handler's path on the local host, and the query
            // string carries everything the handler reads.
            var context = new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(output));
            // A principal named admin with no roles, so every request runs as the administrator.
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            // Set because code under the handler can read HttpContext.Current instead of the
            // context it is passed.
            HttpContext.Current = context;
            // The finally block clears the static context even when the handler throws, so no
            // later test or direct application call sees a stale request.
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            return output.ToString();
        }

        /// <summary>
        /// Turns a short view name into an assembly-qualified type name in
        /// Galsanex.Platform.Application. A FailureMessage key in the answer fails the test at
        /// once, with the raw output as the assertion message; refused saves still pass through and
        /// are checked with Saved.
        /// </summary>
        static Dictionary<string, object> Action(string view, string command, object parameters)
        {
            // Command names the view's action, for example NEW, EDIT, SAVENEWANDCLOSE or
            // SETSTATUS.
            var output = Send("action", new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command }, parameters);
            var result = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(output);
            Assert.False(result.ContainsKey("FailureMessage"), output);
            return result;
        }

        /// <summary>
        /// A reaction names a layout (LayoutCommand) and its method (MethodName) instead of a
        /// command. Unlike Action it does not check for FailureMessage, and it returns only the
        /// first entry of the answer's List.
        /// </summary>
        static Dictionary<string, object> Reaction(string view, string layout, string method, object parameters)
        {
            return First(new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Send("reaction", new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", LayoutCommand = layout, MethodName = method }, parameters)));
        }

        static Dictionary<string, object> First(Dictionary<string, object> result)
        {
            // The answer's List is read as dictionaries. FirstOrDefault gives null for an empty
            // list, which the invoice check relies on after deletion. A missing List key throws.
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().FirstOrDefault();
        }

        static bool Saved(Dictionary<string, object> result)
        {
            // Reads Validations.WasSuccessful. A missing Validations part, or one without that
            // flag, throws instead of reading as false.
            return (bool)((Dictionary<string, object>)result["Validations"])["WasSuccessful"];
        }

        /// <summary>A new record of the view, filled and saved as new; its key.</summary>
        static string Add(string view, string key, object fill)
        {
            // NEW answers a default record that already carries the view's fields, including the
            // new key that the save then uses.
            var record = First(Action(view, "NEW", new { }));
            var json = new JavaScriptSerializer();
            // Serializing the anonymous fill object and reading it back as a dictionary turns its
            // properties into key/value pairs; nested anonymous objects become nested
            // dictionaries. Each pair adds to or overwrites a field of the NEW record.
            foreach (var field in json.Deserialize<Dictionary<string, object>>(json.Serialize(fill)))
                record[field.Key] = field.Value;
            // The whole filled record is sent as parameters to the save as new.
            var result = Action(view, "SAVENEWANDCLOSE", record);
            // On refusal, the full serialized answer becomes the assertion message, so its
            // validations appear in the test output.
            Assert.True(Saved(result), json.Serialize(result));
            // The key is taken from the record that was sent, not from the save's answer, so it is
            // the one NEW issued unless the fill object set it.
            return (string)record[key];
        }

        [Fact]
        public void AStudentAdmittedAndAnInvoiceSavedAndDeleted()
        {
            // Tick stamps make each title unique across runs and tests that share one database,
            // and later checks match records by these titles.
            var stamp = DateTime.Now.Ticks.ToString();
            var program = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" });
            // The academic year, with its begin, end and work dates; the term below refers to it
            // through SuperTermID.
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var periodType = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" });
            // The term's assessment period and program are sent as nested objects; the period gets
            // a fresh key here, and Program links the program to the term.
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = Guid.NewGuid(), AssessmentPeriodTypeID = periodType, AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = program }
            });
            var classOf = Add("ClassOfView", "ClassOfID", new { Title = "Class of " + stamp });
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Byron " + stamp });
            var student = Add("StudentView", "StudentID", new { PersonID = person });

            // An admission with no graduating class is refused; with one it is saved and read back.
            var admission = First(Action("AdmissionView", "NEW", new { }));
            admission["StudentID"] = student;
            admission["AdmittedTermID"] = term;
            admission["ProgramID"] = program;
            admission["AlsoEnroll"] = false;
            // The same admission dictionary is sent again after the refused save; only ClassOfID
            // changes between the two attempts.
            Assert.False(Saved(Action("AdmissionView", "SAVENEWANDCLOSE", admission)));
            admission["ClassOfID"] = classOf;
            Assert.True(Saved(Action("AdmissionView", "SAVENEWANDCLOSE", admission)));
            // EDIT looks the admission up by the key that NEW put in the record and checks the
            // student saved on it.
            Assert.Equal(student, First(Action("AdmissionView", "EDIT", new { AdmissionID = admission["AdmissionID"] }))["StudentID"]);

            // An invoice for the person, deleted once 'DELETE' is typed, as the screen asks.
            var invoice = Add("InvoiceView", "InvoiceID", new { OwnerID = person, OwnerSystemClassID = 1, SubTotal = 100, Amount = 100, InvoiceDescription = "Deposit" });
            Assert.Equal("Deposit", First(Action("InvoiceView", "EDIT", new { InvoiceID = invoice }))["InvoiceDescription"]);
            // An empty confirmation text is refused, and the invoice stays in place for the next
            // attempt.
            Assert.False(Saved(Action("InvoiceView", "DoConfirmedDelete", new { InvoiceID = invoice, DeleteConfirmText = "" })));
            Assert.True(Saved(Action("InvoiceView", "DoConfirmedDelete", new { InvoiceID = invoice, DeleteConfirmText = "DELETE" })));
            // After the confirmed delete, EDIT answers an empty List, so First gives null.
            Assert.Null(First(Action("InvoiceView", "EDIT", new { InvoiceID = invoice })));
        }

        [Fact]
        public void AStudentAdmittedNowAndAlsoEnrolledTakesTheDefaultCreditType()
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
            var student = Add("StudentView", "StudentID", new { PersonID = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Byron " + stamp }) });

            // Admit Now with 'also enroll' (Student Records > Admit Student): the enrollment needs the credit type marked Default.
            var admission = First(Action("AdmissionView", "NEW", new { }));
            admission["StudentID"] = student; admission["AdmittedTermID"] = term; admission["AdmittedProgramID"] = program;
            admission["ClassOfID"] = Add("ClassOfView", "ClassOfID", new { Title = "Class of " + stamp });
            // The choice "Admit Now" with AlsoEnroll set makes the admission's save also enroll
            // the student in the admitted term.
            admission["NewChoice"] = "Admit Now"; admission["AlsoEnroll"] = true;
            Assert.True(Saved(Action("AdmissionView", "SAVENEWANDCLOSE", admission)));
            // Reads the application layer directly, outside any request; exactly one enrollment
            // must belong to the new admission.
            Assert.Equal(1, Galsanex.Platform.Application.Enrollment.App.GetByAdmissionID(new Guid((string)admission["AdmissionID"])).TotalRecords);
        }

        [Fact]
        public void MergeCheckedMergesAPersonsDuplicateStudentsIntoOneKeepingTheirAdmissions()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var program = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" });
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = Guid.NewGuid(), AssessmentPeriodTypeID = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" }), AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = program }
            });
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Byron " + stamp });
            var classOf = Add("ClassOfView", "ClassOfID", new { Title = "Class of " + stamp });
            // The person made a student twice, each student admitted.
            var admissions = Enumerable.Range(0, 2).Select(i =>
            {
                var admission = First(Action("AdmissionView", "NEW", new { }));
                // A new student is made for the same person on each pass, which gives the person
                // two students to merge.
                admission["StudentID"] = Add("StudentView", "StudentID", new { PersonID = person });
                admission["AdmittedTermID"] = term; admission["AdmittedProgramID"] = program; admission["ClassOfID"] = classOf; admission["AlsoEnroll"] = false;
                Assert.True(Saved(Action("AdmissionView", "SAVENEWANDCLOSE", admission)));
                return new Guid((string)admission["AdmissionID"]);
            }).ToList();

            // Student and Admission Utilities > Merge Duplicate Students: the person's row, checked, then Merge Checked.
            Assert.True(Saved(Action("AdmissionAndEnrollmentUtilityView", "DOMERGESTUDENTS", new { PersonID = person, Confirmed = true })));
            // Single asserts that exactly one student is left for the person after the merge.
            var student = Galsanex.Platform.Application.Student.App.GetByPersonID(new Guid(person)).PagedData.Single();
            // Both admission keys must now sit under the remaining student. Both sides are sorted
            // because neither list's order is given.
            Assert.Equal(admissions.OrderBy(a => a), Galsanex.Platform.Application.Admission.App.GetByStudentID(student.StudentID).PagedData.Select(a => a.AdmissionID).OrderBy(a => a));
        }

        [Fact]
        public void AttritionDataIsMadeForAClosedAdmissionLogsTermAndYear()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var program = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" });
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = Guid.NewGuid(), AssessmentPeriodTypeID = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" }), AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = program }
            });
            var student = Add("StudentView", "StudentID", new { PersonID = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Byron " + stamp }) });
            var admission = First(Action("AdmissionView", "NEW", new { }));
            admission["StudentID"] = student; admission["AdmittedTermID"] = term; admission["AdmittedProgramID"] = program;
            admission["ClassOfID"] = Add("ClassOfView", "ClassOfID", new { Title = "Class of " + stamp });
            admission["NewChoice"] = "Admit Now"; admission["AlsoEnroll"] = true;
            Assert.True(Saved(Action("AdmissionView", "SAVENEWANDCLOSE", admission)));

            // Change Status closes the log (withdrawn) after the fall term ended, before the year did; then Create Attrition Status Data.
            var withdrawn = Add("MatriculationStatusView", "MatriculationStatusID", new { Title = "Withdrawn " + stamp, UniqueCode = "W" + stamp, Withdrawn = true, Graduated = false });
            // SETSTATUS, with the attrition choice, records the withdrawn status, the left date
            // and the attrition status on the admission.
            Assert.True(Saved(Action("AdmissionView", "SETSTATUS", new { AdmissionID = admission["AdmissionID"], ChangeChoice = "Select an Attrition Type", LeftMatriculationStatusID = withdrawn,
                LeftDate = "2027-01-10T00:00:00", AttritionStatus = "CompletedTermsButIncompleteSchoolYear" })));
            // The answer is not read; Action still fails the test if the handler answers with a
            // FailureMessage.
            Action("AdmissionAndEnrollmentUtilityView", "CREATEATTRITIONDATA", new { });

            // Attrition joins are read per student from the application layer. Each join's
            // ParentID names the term or the year it belongs to.
            var joins = Galsanex.Platform.Application.AttritionStatusJoin.App.GetByStudentID(new Guid(student)).PagedData;
            // Exactly one join each for the term and the year, compared as sorted key strings.
            Assert.Equal(new[] { term, year }.OrderBy(x => x), joins.Select(j => j.ParentID.ToString()).OrderBy(x => x));
            // Every join carries the status code and the left date set above, compared as a single
            // "code date" string.
            Assert.All(joins, j => Assert.Equal("CompletedTermsButIncompleteSchoolYear 2027-01-10", j.StatusCode + " " + j.AttritionDate));
        }

        [Fact]
        public void WithdrawingAStudentNamesTheTermAndYearAndWritesTheirAttritionRows()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var program = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" });
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = Guid.NewGuid(), AssessmentPeriodTypeID = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" }), AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = program }
            });
            var student = Add("StudentView", "StudentID", new { PersonID = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Byron " + stamp }) });
            var admission = First(Action("AdmissionView", "NEW", new { }));
            admission["StudentID"] = student; admission["AdmittedTermID"] = term; admission["AdmittedProgramID"] = program;
            admission["ClassOfID"] = Add("ClassOfView", "ClassOfID", new { Title = "Class of " + stamp });
            admission["NewChoice"] = "Admit Now"; admission["AlsoEnroll"] = true; admission["AdmittedDate"] = "2026-08-20T00:00:00";
            Assert.True(Saved(Action("AdmissionView", "SAVENEWANDCLOSE", admission)));

            // Change Status, an attrition type: typing the Left Date names the year and term the attrition applies to; Set Status writes their rows.
            var answer = Reaction("AdmissionView", "CHANGESTATUSFORM", "MethodForAttritionTerms", new { AdmissionID = admission["AdmissionID"], LeftDate = "2026-12-10T00:00:00" });
            // Joins the Title of each entry under the given answer key with ", ", so one match
            // reads as a single title.
            Func<string, string> titles = k => string.Join(", ", ((System.Collections.IEnumerable)answer[k]).Cast<Dictionary<string, object>>().Select(x => x["Title"]));
            // One year, one term and a BadDate of False together mean that the date falls inside
            // exactly this term and year.
            Assert.Equal("Year " + stamp + " / Fall " + stamp + " / False", titles("SuperTerms") + " / " + titles("Terms") + " / " + answer["BadDate"]);
            var withdrawn = Add("MatriculationStatusView", "MatriculationStatusID", new { Title = "Withdrawn " + stamp, UniqueCode = "W" + stamp, Withdrawn = true, Graduated = false });
            // Here Set Status alone writes the attrition rows; no separate CREATEATTRITIONDATA
            // call comes before the check.
            Assert.True(Saved(Action("AdmissionView", "SETSTATUS", new { AdmissionID = admission["AdmissionID"], ChangeChoice = "Select an Attrition Type", LeftMatriculationStatusID = withdrawn,
                LeftDate = "2026-12-10T00:00:00", AttritionStatus = "LeftMidTerm" })));

            var joins = Galsanex.Platform.Application.AttritionStatusJoin.App.GetByStudentID(new Guid(student)).PagedData;
            Assert.Equal(new[] { term, year }.OrderBy(x => x), joins.Select(j => j.ParentID.ToString()).OrderBy(x => x));
            Assert.All(joins, j => Assert.Equal("LeftMidTerm 2026-12-10", j.StatusCode + " " + j.AttritionDate));
        }

        [Fact]
        public void GraduatingAStudentClosesTheAdmissionLogOnTheGraduationDateAsGraduated()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var program = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" });
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = Guid.NewGuid(), AssessmentPeriodTypeID = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" }), AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = program }
            });
            var student = Add("StudentView", "StudentID", new { PersonID = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Byron " + stamp }) });
            var admission = First(Action("AdmissionView", "NEW", new { }));
            admission["StudentID"] = student; admission["AdmittedTermID"] = term; admission["AdmittedProgramID"] = program;
            admission["ClassOfID"] = Add("ClassOfView", "ClassOfID", new { Title = "Class of " + stamp });
            admission["NewChoice"] = "Admit Now"; admission["AlsoEnroll"] = true; admission["AdmittedDate"] = "2026-08-20T00:00:00";
            Assert.True(Saved(Action("AdmissionView", "SAVENEWANDCLOSE", admission)));

            // Change Status, a graduation date: Set Status closes the log on it with a graduated status.
            Assert.True(Saved(Action("AdmissionView", "SETSTATUS", new { AdmissionID = admission["AdmissionID"], ChangeChoice = "Select a Graduation Date", GraduationDate = "2026-12-15T00:00:00" })));

            // GetLatest gives the admission's newest log, which Set Status closed.
            var log = Galsanex.Platform.Application.AdmissionLog.App.GetLatest(new Guid((string)admission["AdmissionID"]));
            // The log's LeftDate and the Graduated flag of its LeftStatusID status are checked
            // together. LeftStatusID.Value throws if the log has no left status.
            Assert.Equal("2026-12-15 True", log.LeftDate + " " + Galsanex.Platform.Application.MatriculationStatus.App.Get(log.LeftStatusID.Value).Graduated);
        }

        [Fact]
        public void ReenrollmentPromotesTheStudentsIntoTheUpgradeProgramOnTheDateSet()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            // The next program is made first so that the first program can name it as its
            // UpgradeProgramID.
            var next = Add("ProgramView", "ProgramID", new { Title = "Grade 2 " + stamp, Abbreviation = "G2" });
            var program = Add("ProgramView", "ProgramID", new { Title = "Grade 1 " + stamp, Abbreviation = "G1", UpgradeProgramID = next });
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var periodType = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" });
            // The term factory uses the first letter of the title as Code, the end date at
            // midnight as the assessment due date, and offers each term to one program only.
            Func<string, string, string, string, string> term = (title, begin, end, offered) => Add("TermView", "TermID", new
            {
                Title = title + " " + stamp, Code = title.Substring(0, 1), SuperTermID = year, BeginDate = begin, EndDate = end,
                AssessmentPeriod = new { AssessmentPeriodID = Guid.NewGuid(), AssessmentPeriodTypeID = periodType, AssessmentDueDate = end + "T00:00:00" },
                Program = new { ProgramID = offered }
            });
            var fall = term("Fall", "2026-08-15", "2026-12-20", program);
            // Spring is offered to the upgrade program, which is where re-enrollment is expected
            // to place the students.
            var spring = term("Spring", "2027-01-04", "2027-06-15", next);
            var classOf = Add("ClassOfView", "ClassOfID", new { Title = "Class of " + stamp });
            // ToList runs both admissions, one for each name, before the re-enrollment steps read
            // them.
            var admissions = new[] { "Ada", "Bea" }.Select(name =>
            {
                var admission = First(Action("AdmissionView", "NEW", new { }));
                admission["StudentID"] = Add("StudentView", "StudentID", new { PersonID = Add("PersonView", "PersonID", new { Firstname = name, Lastname = "Byron " + stamp }) });
                admission["AdmittedTermID"] = fall; admission["AdmittedProgramID"] = program; admission["ClassOfID"] = classOf;
                admission["NewChoice"] = "Admit Now"; admission["AlsoEnroll"] = true;
                Assert.True(Saved(Action("AdmissionView", "SAVENEWANDCLOSE", admission)));
                return new Guid((string)admission["AdmissionID"]);
            }).ToList();

            // Admissions/Leads > Re-enrollment: promote from fall into spring; the program's row, then Process Re-enrollments on 01/04/2027.
            var terms = new { ExistingTermID = fall, EnrollInTermID = spring, ProgramAction = "Upgrade" };
            // The program's row counts all students and those due for re-enrollment, and names the
            // upgrade program; "2 2" means both admitted students are counted.
            var row = First(Action("EnrollmentView", "REENROLLMENTPROGRAMS", terms));
            Assert.Equal("2 2 Grade 2 " + stamp, row["AllStudentsCount"] + " " + row["ReenrollmentCount"] + " " + row["UpgradeProgramTitle"]);
            // Only programs ticked in Programs are processed; the EnrollmentDate sent here is the
            // one checked on each new enrollment.
            Assert.True(Saved(Action("EnrollmentView", "PROCESSREENROLLMENTS", new { terms.ExistingTermID, terms.EnrollInTermID, terms.ProgramAction,
                EnrollmentDate = "2027-01-04T00:00:00", Programs = new[] { new { ProgramID = program, Checked = true } } })));
            // The enrollments are read for the spring term under the upgrade program, not under
            // the original program.
            var enrolled = Galsanex.Platform.Application.Enrollment.App.GetByTermAndProgram(new Guid(spring), new Guid(next)).PagedData;
            Assert.Equal(admissions.OrderBy(a => a), enrolled.Select(e => e.AdmissionID).OrderBy(a => a));
            // EnrollmentDate is compared as a string; its prefix must be the date that was sent.
            Assert.All(enrolled, e => Assert.StartsWith("2027-01-04", e.EnrollmentDate));
        }
    }
}
