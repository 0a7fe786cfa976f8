/*
 * Tests that run report queries, export queries and data-object methods against records saved
 * through the application's own `App.New`/`App.Update` calls, then check the rows that come back.
 * Each test runs inside `AsAdministrator`, which installs an HTTP context signed in as "admin" for
 * the duration of the test body and clears it afterwards. Most tests build their data with
 * `EnrollStudent`, which saves the chain year → term → program → term-program join → admission →
 * enrollment and returns the new term's ID. Every title, code and last name carries a random
 * suffix, so tests sharing one database select only their own records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Hosting;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;
using Xunit;
using AttendanceByProgram = Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance.ByProgramQuery;

namespace Galsanex.Tests.Platform.Reporting
{
    /// <summary>
    /// Queries held in a variable and used inside another query (the enrollments of a term, the
    /// calendars a user may see), on the replacement for SQL Server that .ci/run starts, with records
    /// saved through the data objects as the admin screens save them.
    /// </summary>
    public class HeldQueryTests
    {
        /// <summary>
        /// The worker request built in `AsAdministrator` runs outside an ASP.NET host. So the
        /// application's physical and virtual paths are stored in the AppDomain data here, once,
        /// before any test builds a request.
        /// </summary>
        static HeldQueryTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// Runs `run` with `HttpContext.Current` set to a request for "admin/", with an empty query
        /// string and output thrown away. The `finally` puts the context back to null even when an
        /// assertion throws, so no later test inherits this user.
        /// </summary>
        internal static void AsAdministrator(Action run)
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "admin/", "", new StringWriter()));
            // The user is named "admin" and is given no roles.
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            try { run(); }
            finally { HttpContext.Current = null; }
        }

        /// <summary>
        /// Fails the test when a save reports failure. The message joins every exception, warning
        /// and fatal as "PropertyCode: Message", separated by " | ", so the failing property is
        /// shown in the test output.
        /// </summary>
        static void Saved(ValidationResultCollection result)
        {
            Assert.True(result.WasSuccessful, string.Join(" | ", result.ExceptionsWarningsAndFatals.Select(r => r.PropertyCode + ": " + r.Message)));
        }

        /// <summary>A student enrolled in a new term and program; the term's ID.</summary>
        internal static Guid EnrollStudent(string lastname)
        {
            // Six characters taken from the 32-digit "N" form of a new GUID. They are appended to
            // titles and codes, so repeated calls never reuse a code; for example, the year code
            // is "Y" plus six characters.
            string u = Guid.NewGuid().ToString("N").Substring(0, 6);
            // The order of saves matters: each record takes the ID of the one saved just before
            // it. `Saved` stops the test at the first save that fails, rather than letting a later
            // record point at an unsaved ID.
            var year = SuperTerm.App.New(); year.Title = "Year " + u; year.Code = "Y" + u; year.BeginDate = "08/15/2026"; year.EndDate = "06/15/2027"; year.WorkBeginDate = "08/01/2026"; year.WorkEndDate = "06/30/2027"; Saved(SuperTerm.App.Update(year));
            var term = Term.App.New(); term.Title = "Fall " + u; term.Code = "F" + u; term.Description = "Fall"; term.TranscriptAbbreviation = "F"; term.SuperTermID = year.SuperTermID; term.BeginDate = "08/20/2026"; term.EndDate = "12/18/2026"; Saved(Term.App.Update(term));
            var program = Program.App.New(); program.Title = "Grade 5 " + u; program.Abbreviation = "G5"; program.Description = "Fifth grade"; program.Order = 5; program.Active = true; Saved(Program.App.Update(program));
            // The enrollment references this term-program join, not the term, so the term and
            // program are only connected through it.
            var tjp = TermJoinProgram.App.New(); tjp.TermID = term.TermID; tjp.ProgramID = program.ProgramID; Saved(TermJoinProgram.App.Update(tjp));
            var credit = CreditType.App.New(); credit.Title = "Standard " + u; credit.Default = true; Saved(CreditType.App.Update(credit));
            var classOf = ClassOf.App.New(); classOf.Title = "Class of " + u; classOf.Description = u; Saved(ClassOf.App.Update(classOf));
            var role = ApplicationRoleType.App.New(); role.ApplicationRoleCode = "STUDENT" + u; role.Title = "Student"; role.Order = 2; role.Active = true; Saved(ApplicationRoleType.App.Update(role));
            var person = Person.App.New(); person.Firstname = "Ada"; person.Lastname = lastname; Saved(Person.App.Update(person));
            var student = Student.App.New(); student.PersonID = person.PersonID; student.StudentIdentification = "S" + u; student.ApplicationRoleTypeID = role.ApplicationRoleTypeID; Saved(Student.App.Update(student));
            var admission = Admission.App.New(); admission.StudentID = student.StudentID; admission.ClassOfID = classOf.ClassOfID; admission.AdmittedTermID = term.TermID; admission.AdmittedDate = "08/20/2026"; Saved(Admission.App.Update(admission));
            // The enrollment is saved last, once its admission and term-program join both have
            // IDs. Callers find it again with `GetByTerm(termID).Single()`, which relies on the
            // brand-new term having only this one enrollment.
            var enrollment = Enrollment.App.New(); enrollment.AdmissionID = admission.AdmissionID; enrollment.TermJoinProgramID = tjp.TermJoinProgramID; enrollment.EnrollmentDate = "08/20/2026"; Saved(Enrollment.App.Update(enrollment));
            return term.TermID;
        }

        [Fact]
        public void TheDirectoryOfATermListsItsEnrolledStudent()
        {
            AsAdministrator(() =>
            {
                // "Held" plus eight random characters is the surname the assertions match on.
                string lastname = "Held" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Guid termID = EnrollStudent(lastname);

                var rows = new ByTermThenProgramQuery().Run(new ByTermThenProgramQuery.Parameters { TermID = termID });

                // Exactly one row is expected because the term is new and holds only the student
                // just enrolled.
                var row = Assert.Single(rows);
                Assert.Equal(lastname, row.StudentLastName);
                // The student title is built as "Lastname, Ada".
                Assert.Equal(lastname + ", Ada", row.StudentTitle);
                // No guardian is saved in this test, so the row carries no parent ID.
                Assert.Null(row.ParentID);
            });
        }

        [Fact]
        public void ExportStudentsCarriesTheEnrolledStudent()
        {
            AsAdministrator(() =>
            {
                string lastname = "Held" + Guid.NewGuid().ToString("N").Substring(0, 8);
                var enrollment = Enrollment.App.GetByTerm(EnrollStudent(lastname)).Single();

                // The export takes an empty parameter dictionary and the list of enrollment IDs to
                // include; here that list holds just the one enrollment.
                var row = Assert.Single(new EnrollmentStudentQuery().Run(new ParameterDictionary(), new List<Guid> { enrollment.EnrollmentID }));
                Assert.Equal("Ada", row.Firstname);
                Assert.Equal(lastname, row.Lastname);
                Assert.NotEqual(Guid.Empty, row.PersonID);
            });
        }

        [Fact]
        public void ExportGuardiansCarriesTheEnrolledStudentsGuardian()
        {
            AsAdministrator(() =>
            {
                string lastname = "Held" + Guid.NewGuid().ToString("N").Substring(0, 8);
                var enrollment = Enrollment.App.GetByTerm(EnrollStudent(lastname)).Single();
                var parent = Person.App.New(); parent.Firstname = "Ben"; parent.Lastname = lastname; Saved(Person.App.Update(parent));
                // The guardian record links the parent's person to the student's person, which is
                // looked up through the enrollment.
                var guardian = Guardian.App.NewWithAppRole(null); guardian.PersonID = parent.PersonID; guardian.GuardianOfPersonID = Person.App.GetForEnrollment(enrollment.EnrollmentID).PersonID; guardian.Active = true; Saved(Guardian.App.Update(guardian));

                var row = Assert.Single(new EnrollmentGuardianQuery().Run(new ParameterDictionary(), new List<Guid> { enrollment.EnrollmentID }));
                // All four names are compared as one array, so a failure shows every mismatched
                // field at once.
                Assert.Equal(new[] { "Ben", lastname, "Ada", lastname }, new[] { row.GuardianFirstname, row.GuardianLastname, row.StudentFirstname, row.StudentLastname });
                Assert.Equal(parent.PersonID, row.GuardianPersonID);
            });
        }

        [Fact]
        public void ExportStudentsCarriesTheStudentsSchoolDistrictAndMatriculationStatus()
        {
            AsAdministrator(() =>
            {
                string lastname = "Held" + Guid.NewGuid().ToString("N").Substring(0, 8);
                var enrollment = Enrollment.App.GetByTerm(EnrollStudent(lastname)).Single();
                // An admission log entry is written for the enrollment's admission. The test then
                // expects the row's matriculation status to equal the title of the default status.
                Saved(AdmissionLog.App.InsertForNewAdmission(enrollment.AdmissionID, "2026-08-20", false, null));
                // The district is fetched or created by a name unique to this test, set on the
                // enrollment, and the enrollment is saved again.
                enrollment.SchoolDistrictID = SchoolDistrict.App.GetOrCreate("District " + lastname).SchoolDistrictID; Saved(Enrollment.App.Update(enrollment));

                var row = Assert.Single(new EnrollmentStudentQuery().Run(new ParameterDictionary(), new List<Guid> { enrollment.EnrollmentID }));
                Assert.Equal(new[] { "District " + lastname, MatriculationStatus.App.GetDefault().Title }, new[] { row.StudentSchoolDistrict, row.MatriculationStatus });
            });
        }

        /// <summary>Export People's Payment Schedule Query names the person whose plan's instalment is due, and the plan's family (both were left empty).</summary>
        [Fact]
        public void ExportPaymentSchedulesNamesThePerson()
        {
            // Builds person → family → payment plan → invoice owned by the person → payment
            // schedule. The query is then run with the person's ID.
            AsAdministrator(() =>
            {
                string lastname = "Held" + Guid.NewGuid().ToString("N").Substring(0, 8);
                var person = Person.App.New(); person.Firstname = "Ada"; person.Lastname = lastname; Saved(Person.App.Update(person));
                var family = Family.App.GetOrCreateFamilyForPersonID(person.PersonID);
                var plan = PaymentPlan.App.New(); plan.FamilyID = family.FamilyID; plan.Title = "Plan " + lastname; plan.PaymentPlanType = "Tuition"; plan.Active = true; Saved(PaymentPlan.App.Update(plan));
                // The owner is identified by both the person's ID and the person's system class
                // ID. The chained assignment sets both `SubTotal` and `Amount` to 100.
                var invoice = Invoice.App.New(); invoice.OwnerID = person.PersonID; invoice.OwnerSystemClassID = person.GetSystemClassId(); invoice.SubTotal = invoice.Amount = 100; invoice.PaymentPlanID = plan.PaymentPlanID; Saved(Invoice.App.Update(invoice));
                var schedule = PaymentSchedule.App.New(); schedule.InvoiceID = invoice.InvoiceID; schedule.PaymentDueDate = "01/15/2027"; schedule.AmountDue = 100; Saved(PaymentSchedule.App.Update(schedule));

                var row = Assert.Single(new PaymentScheduleQuery().Run(new ParameterDictionary(), new List<Guid> { person.PersonID }));
                Assert.Equal(new[] { "Ada", lastname }, new[] { row.Firstname, row.Lastname });
                // The family in the row must be the one `GetOrCreateFamilyForPersonID` returned
                // for this person.
                Assert.Equal(family.FamilyID, row.FamilyID);
            });
        }

        [Fact]
        public void AttendanceByProgramRunsWithoutACourse()
        {
            AsAdministrator(() =>
            {
                Guid termID = EnrollStudent("Held" + Guid.NewGuid().ToString("N").Substring(0, 8));

                // No course or attendance is saved for the new term, so the query must return no
                // rows and must not throw.
                Assert.Empty(new AttendanceByProgram().Run(new AttendanceByProgram.Parameters { ChooseTermType = "By Term", TermID = termID }));
            });
        }

        [Fact]
        public void ConditionCheckListsTheTermsStudentsWithTheirConditions()
        {
            AsAdministrator(() =>
            {
                string lastname = "Held" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Guid termID = EnrollStudent(lastname);
                // A condition is attached to the student in three saves: the condition itself, the
                // student's health info, and the join between the two, with severity 1.
                var condition = HealthCondition.App.New(); condition.Title = "Asthma " + lastname; condition.Type = "Chronic"; Saved(HealthCondition.App.Update(condition));
                var info = HealthInfo.App.New(); info.PersonID = Person.App.GetForEnrollment(Enrollment.App.GetByTerm(termID).Single().EnrollmentID).PersonID; Saved(HealthInfo.App.Update(info));
                var join = HealthConditionJoinHealthInfo.App.New(); join.HealthConditionID = condition.HealthConditionID; join.HealthInfoID = info.HealthInfoID; join.Severity = 1; join.Active = true; Saved(HealthConditionJoinHealthInfo.App.Update(join));

                // Runs twice: once with a list holding only the saved condition, and once with
                // null in place of the list. Both runs must yield the student's single row.
                foreach (var chosen in new[] { new List<HealthCondition.Full> { HealthCondition.App.GetFull(condition.HealthConditionID) }, null })
                {
                    // Only the term and the choice "By Term" are given; every other filter is
                    // null.
                    var row = Assert.Single(Student.App.GetStudentsWithConditions(termID, null, null, "By Term", null, null, null, null, null, null, chosen, null));
                    Assert.Equal(new[] { lastname, condition.Title }, new[] { row.Lastname, row.HealthConditionTitle });
                }
            });
        }

        /// <summary>Condition Check's View Records with a Severity chosen on its form lists only the conditions of that severity
        /// (the choice was never read, and every severity was listed).</summary>
        [Fact]
        public void ConditionCheckListsOnlyTheChosenSeverity()
        {
            AsAdministrator(() =>
            {
                string lastname = "Held" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Guid termID = EnrollStudent(lastname);
                var enrollment = Enrollment.App.GetByTerm(termID).Single();
                var info = HealthInfo.App.New(); info.PersonID = Person.App.GetForEnrollment(enrollment.EnrollmentID).PersonID; Saved(HealthInfo.App.Update(info));
                // Two conditions, one mild and one severe, are joined to the same health info. A
                // severity filter can then be checked by which of the two comes back.
                foreach (var severity in new[] { HealthConditionSeverityPickList.Mild, HealthConditionSeverityPickList.Severe })
                {
                    var condition = HealthCondition.App.New(); condition.Title = "Allergy " + severity + " " + lastname; condition.Type = "Allergy"; Saved(HealthCondition.App.Update(condition));
                    var join = HealthConditionJoinHealthInfo.App.New(); join.HealthConditionID = condition.HealthConditionID; join.HealthInfoID = info.HealthInfoID; join.Severity = severity; join.Active = true; Saved(HealthConditionJoinHealthInfo.App.Update(join));
                }

                // The view's `StudentConditionStatus` method is invoked directly with the
                // parameters its form supplies. The severity is passed as the enum's string form,
                // and the result is cast to student rows.
                var rows = (IEnumerable<Student.Full>)new Galsanex.Platform.Application.Views.HealthConditionView().StudentConditionStatus.Method.Invoke(
                    new ParameterDictionary { { "ChooseTermType", "By Term" }, { "TermID", termID }, { "ChooseProgramType", "By Program" }, { "ProgramID", TermJoinProgram.App.Get(enrollment.TermJoinProgramID).ProgramID },
                        { "Severity", HealthConditionSeverityPickList.Severe.ToString() } });

                // Rows are narrowed to this test's surname, and exactly one must remain: the
                // severe allergy, not the mild one.
                var row = Assert.Single(rows.Where(x => x.Lastname == lastname));
                Assert.Equal("Allergy " + HealthConditionSeverityPickList.Severe + " " + lastname, row.HealthConditionTitle);
            });
        }

        /// <summary>People > Other > ParentSquare Zip Download gives the zip (its students, parents and sections files,
        /// which name no parent property, took the key of a null name and threw).</summary>
        [Fact]
        public void TheParentSquareZipIsMade()
        {
            // Builds the zip from whatever data the database holds at that moment and only checks
            // that it is not empty.
            AsAdministrator(() => Assert.NotEmpty(Student.App.GetParentSquareZipFile()));
        }

        /// <summary>The ParentSquare students file is made of the students (it was made of the employees).</summary>
        [Fact]
        public void TheParentSquareStudentsAreTheStudents()
        {
            AsAdministrator(() =>
            {
                string lastname = "Held" + Guid.NewGuid().ToString("N").Substring(0, 8);
                var enrollment = Enrollment.App.GetByTerm(EnrollStudent(lastname)).Single();
                // A column filter on `PersonID`, typed as `System.Guid` and given as the GUID's
                // string, is passed to the datasource through the query modifiers of the parameter
                // dictionary.
                var modifier = new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("PersonID", "System.Guid", Person.App.GetForEnrollment(enrollment.EnrollmentID).PersonID.ToString()));
                var parameters = new ParameterDictionary();
                parameters.AddQueryModifiers(modifier);

                // Exactly one row is expected: the student whose person ID was filtered on.
                Assert.Single(new Galsanex.Platform.Application.Datasources.ParentSquare.ParentSquareStudentsDatasource().Run(parameters));
            });
        }

        /// <summary>Each row of a lead's checklist names the lead's class as its parent's (it named class 0).</summary>
        [Fact]
        public void TheChecklistOfALeadCarriesTheLeadsClass()
        {
            AsAdministrator(() =>
            {
                // The lead class number comes from a new `Lead` object's system class ID.
                int leadClass = new Lead().GetSystemClassId();
                // A top-level workflow step (empty parent ID) whose `WorkflowType` is the lead
                // class number written as a string.
                var step = Workflow.App.New(); step.Title = "Held " + Guid.NewGuid().ToString("N").Substring(0, 8); step.WorkflowType = leadClass.ToString(); step.ParentWorkflowID = Guid.Empty; step.Order = 1; Saved(Workflow.App.Update(step));

                // The lead ID is random and matches no saved lead, yet the checklist is still
                // expected to include the new step.
                var rows = new Galsanex.Platform.Application.Reporting.ReportDatasources.Leads.ForChecklistQuery().Run(new Galsanex.Platform.Application.Reporting.ReportDatasources.Leads.ForChecklistQuery.Parameters { LeadID = Guid.NewGuid() });

                // The step is picked out by its unique title, and its parent class must be the
                // lead class.
                Assert.Equal(leadClass, rows.Single(r => r.Title == step.Title).ParentSystemClassID);
            });
        }

        [Fact]
        public void ThePublicCalendarsIncludeANewPublicCalendar()
        {
            AsAdministrator(() =>
            {
                var calendar = Calendar.App.New();
                calendar.Title = "Held " + Guid.NewGuid().ToString("N").Substring(0, 8);
                calendar.Active = true;
                // The calendar is both active and public.
                calendar.IsPublic = true;
                Saved(Calendar.App.Update(calendar));

                // The new calendar must appear among those returned for the administrator.
                Assert.Contains(Calendar.App.GetPublicAndWithPermission(), c => c.Title == calendar.Title);
            });
        }
    }
}
