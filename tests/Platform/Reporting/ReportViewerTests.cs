/*
 * Runs reports as the viewer does and checks the text of their PDF output.
 * SetupAndPrepareReportForRun takes a report type name and a ParameterDictionary; the tests export
 * the result to PDF, decode the bytes as UTF-8 and search them. Most tests first make their own
 * data, tagged with a random last name so that rows from other runs can't match. NewEmployee
 * writes its rows with direct SQL. Other tests use HeldQueryTests' helpers to enroll a student and
 * then add relatives, contacts or courses. Two tests check settings rather than rows: the top
 * margin a report ends up with, and which count the days-present table shows.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance.DailyAndCourseForTerm;
using Galsanex.Platform.Application.Reporting.ReportNew.Attendance;
using Galsanex.Platform.Application.Reporting.ReportNew.Employees;
using Galsanex.Platform.Application.Reporting.ReportNew.Students;
using Xunit;

namespace Galsanex.Tests.Platform.Reporting
{
    /// <summary>
    /// What /admin/reports/viewer runs for a ticket (DevExpressReportHelper.SetupAndPrepareReportForRun,
    /// then the report's document), on the replacement for SQL Server that .ci/run starts.
    /// </summary>
    public class ReportViewerTests
    {
        /// <summary>
        /// An employee of its own for the first person (the administrator of the first rows), written with
        /// plain INSERTs: the data objects' saves stop in their TransactionScope here (the replacement
        /// refuses the promotion SqlClient asks for).
        /// </summary>
        private static string NewEmployee()
        {
            // The random eight-hex-digit suffix makes the title unique, so the assertion finds
            // this run's employee and no other.
            var title = "Head of Computing " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var c = new SqlConnection(ConfigurationManager.ConnectionStrings["jalmevo.com"].ConnectionString))
            {
                c.Open();
                Guid role = Guid.NewGuid();
                // One batch inserts a role type under the new id, then an employee for the
                // earliest-created person that points to that role. If there are no person rows,
                // the SELECT inserts no employee and the title assertion below fails.
                var cmd = new SqlCommand("INSERT INTO [dbo].[tw_ApplicationRoleType] ([ApplicationRoleTypeID],[ApplicationRoleCode],[Title],[Default],[Order],[Active],[Created],[Modified]) VALUES (@role,@code,'Staff',0,1,1,GETDATE(),GETDATE());"
                    + " INSERT INTO [dbo].[tw_Employee] ([EmployeeID],[PersonID],[Title],[ApplicationRoleTypeID],[ShowInDirectory],[Active],[Created],[Modified])"
                    + " SELECT TOP 1 NEWID(),[PersonID],@title,@role,1,1,GETDATE(),GETDATE() FROM [dbo].[tw_Person] ORDER BY [Created]", c);
                cmd.Parameters.AddWithValue("@role", role);
                // The code is built from the role id, so each call uses a code of its own.
                cmd.Parameters.AddWithValue("@code", "STAFF-" + role.ToString("N").Substring(0, 8));
                cmd.Parameters.AddWithValue("@title", title);
                cmd.ExecuteNonQuery();
            }
            // The caller looks for this title in the printed report.
            return title;
        }

        [Fact]
        public void EmployeeDirectoryPrintsTheEmployeesItsDatasourceReads()
        {
            var title = NewEmployee();

            // An empty ParameterDictionary runs the directory with no filters.
            var report = DevExpressReportHelper.SetupAndPrepareReportForRun(typeof(EmployeeDirectoryReport).GetFullName(), new ParameterDictionary());
            string text;
            using (var ms = new MemoryStream())
            {
                report.ExportToPdf(ms);
                // The assertions search the PDF bytes decoded as UTF-8 for plain strings.
                text = Encoding.UTF8.GetString(ms.ToArray());
            }

            Assert.Contains(title, text);
            Assert.Contains("Administrator", text);
        }

        /// <summary>
        /// Prepares, exports and decodes a report the same way as the employee directory test, for
        /// the tests that need only the text.
        /// </summary>
        static string Printed(string reportType, ParameterDictionary parameters)
        {
            var report = DevExpressReportHelper.SetupAndPrepareReportForRun(reportType, parameters);
            using (var ms = new MemoryStream())
            {
                report.ExportToPdf(ms);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        [Fact]
        public void EmergencyContactsPrintsEachContactOfTheStudentOnce()
        {
            HeldQueryTests.AsAdministrator(() =>
            {
                string lastname = "Contact" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Guid termID = HeldQueryTests.EnrollStudent(lastname);
                // Follows the term's only enrollment to its admission, student and person; Single
                // throws if the term has no enrollment or more than one.
                var student = Person.App.Get(Student.App.Get(Admission.App.Get(Enrollment.App.GetByTerm(termID).Single().AdmissionID).StudentID).PersonID);
                foreach (var firstname in new[] { "Mary", "John" })
                {
                    // Two parents share the student's last name and are each joined as an
                    // emergency contact of type Parent.
                    var parent = Person.App.New(); parent.Firstname = firstname; parent.Lastname = lastname; Assert.True(Person.App.Update(parent).WasSuccessful);
                    var pj = PersonJoin.App.New(); pj.PersonID = parent.PersonID; pj.OtherPersonID = student.PersonID; pj.RelativeTypeID = RelativeType.App.Get("Parent").RelativeTypeID; pj.IsEmergency = true;
                    Assert.True(PersonJoin.App.Update(pj).WasSuccessful);
                }

                var text = Printed(typeof(EmergencyContactsReport).GetFullName(), new ParameterDictionary { { "TermID", termID } });

                // Exactly one match per contact is required, so a contact printed twice fails. The
                // last name holds only letters and hex digits, so the regex matches it literally.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, lastname + ", Mary").Cast<object>());
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, lastname + ", John").Cast<object>());
            });
        }

        [Fact]
        public void ByHouseholdPrintsEachGuardiansEmailAndPhone()
        {
            HeldQueryTests.AsAdministrator(() =>
            {
                string lastname = "Household" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Guid termID = HeldQueryTests.EnrollStudent(lastname);
                var student = Person.App.Get(Student.App.Get(Admission.App.Get(Enrollment.App.GetByTerm(termID).Single().AdmissionID).StudentID).PersonID);
                var parent = Person.App.New(); parent.Firstname = "Hanna"; parent.Lastname = lastname; Assert.True(Person.App.Update(parent).WasSuccessful);
                var pj = PersonJoin.App.New(); pj.PersonID = parent.PersonID; pj.OtherPersonID = student.PersonID; pj.RelativeTypeID = RelativeType.App.Get("Parent").RelativeTypeID; pj.IsGuardian = true;
                Assert.True(PersonJoin.App.Update(pj).WasSuccessful);
                // The person class id marks the parent as owner of the phone and email composites
                // below.
                int personClass = new Person().GetSystemClassId();
                var phone = PhoneNumberJoin.App.NewComposite(parent.PersonID, personClass); phone.Number = "555-0147"; phone.Default = true;
                var email = EmailAddress.App.NewComposite(parent.PersonID, personClass); email.Email = lastname + "@example.org"; email.Default = true; email.ParentID = parent.PersonID; email.ParentSystemClassID = personClass;
                // The two save results are added together and checked at once.
                Assert.True((PhoneNumberJoin.App.UpdateComposite(phone) + EmailAddress.App.UpdateComposite(email)).WasSuccessful);

                var text = Printed(typeof(SchoolDirectoryByStudentLastNameReport).GetFullName(), new ParameterDictionary { { "TermID", termID } });

                Assert.Contains(lastname + "@example.org", text);
                Assert.Contains("555-0147", text);
            });
        }

        [Fact]
        public void ByProgramWithParentsInternalPrintsEachStudentOnce()
        {
            HeldQueryTests.AsAdministrator(() =>
            {
                string lastname = "Internal" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Guid termID = HeldQueryTests.EnrollStudent(lastname);

                var text = Printed(typeof(SchoolDirectoryByProgramWithParentsInternalReport).GetFullName(), new ParameterDictionary { { "TermID", termID } });

                // A single match for the enrolled student's "lastname, Ada" line means the student
                // was not repeated, for example once per parent.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, lastname + ", Ada").Cast<object>());
            });
        }

        [Fact]
        public void DailyArrivalByCoursePrintsTheStudentRegisteredInTheCourse()
        {
            HeldQueryTests.AsAdministrator(() =>
            {
                string lastname = "Arrival" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Guid termID = HeldQueryTests.EnrollStudent(lastname);
                var course = Course.App.New(); course.Title = "Mathematics " + lastname; course.TermID = termID; Assert.True(Course.App.Update(course).WasSuccessful);
                // Courses > Registrations (and Auto Register) put the enrolled student in the course.
                Assert.True(Registration.App.RegisterStudentForCourse(Enrollment.App.GetByTerm(termID).Single().EnrollmentID, course.CourseID).WasSuccessful);

                var text = Printed(typeof(DailyArrivalByCourseReport).GetFullName(), new ParameterDictionary { { "TermID", termID } });

                Assert.Contains("Mathematics " + lastname, text);
                // Removing the course title first means the last name must appear somewhere else,
                // on the student's own line. For example, "Mathematics Arrival1a2b3c4d" alone
                // would leave no match.
                Assert.Contains(lastname, text.Replace("Mathematics " + lastname, ""));
            });
        }

        /// <summary>
        /// Daily Arrival Monthly By Course prints with the top margin typed in its form, or the designer's when the field is
        /// cleared (an empty or decimal margin threw, and the report did not print).
        /// </summary>
        [Theory]
        [InlineData("", 11)]
        [InlineData("30.4", 30)]
        public void DailyArrivalMonthlyByCoursePrintsWithTheTopMarginTyped(string topMargin, int top)
        {
            HeldQueryTests.AsAdministrator(() =>
            {
                string lastname = "Monthly" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Guid termID = HeldQueryTests.EnrollStudent(lastname);
                var course = Course.App.New(); course.Title = "Mathematics " + lastname; course.TermID = termID; Assert.True(Course.App.Update(course).WasSuccessful);
                Assert.True(Registration.App.RegisterStudentForCourse(Enrollment.App.GetByTerm(termID).Single().EnrollmentID, course.CourseID).WasSuccessful);

                // TopMargin is passed as typed: "" expects the designer's 11, and "30.4" expects
                // 30.
                var report = DevExpressReportHelper.SetupAndPrepareReportForRun(typeof(DailyArrivalMonthlyByCourseReport).GetFullName(),
                    new ParameterDictionary { { "TermID", termID }, { "CourseID", course.CourseID }, { "Month", "9" }, { "TopMargin", topMargin } });
                using (var ms = new MemoryStream())
                    report.ExportToPdf(ms);

                // The margin is read after the export, from the report object that was printed.
                Assert.Equal(top, report.Margins.Top);
            });
        }

        /// <summary>
        /// The days-present table of the attendance summary per student, on one student's row with
        /// a course of two present groups: each group's column shows the count the user chose.
        /// </summary>
        [Theory]
        [InlineData("Arrivals", "Algebra\t31\t42")]
        [InlineData("Departures", "Algebra\t73\t84")]
        public void DaysPresentShowsTheChosenCountUnderEachPresentGroup(string attendanceTypes, string courseRow)
        {
            var report = new DailyAndCourseAttendancePerTermReport { SingleReportOverrideMode = true };
            // Builds a present status group with its arrival and departure counts.
            Func<string, int, int, AttendanceStatusGroupRow> group = (title, arrival, departure) => new AttendanceStatusGroupRow { Title = title, IsPresent = true, Arrival = arrival, Departure = departure };
            // The datasource is set directly, with one student and one course in two present
            // groups, so no database is used.
            report.DataSource = new List<DailyAndCourseAttendanceForTermQuery>
            {
                new DailyAndCourseAttendanceForTermQuery { StudentName = "Lovelace, Ada", CourseDaysPresentSummary = new List<CourseAttendance>
                {
                    new CourseAttendance { Title = "Algebra", Groups = new List<AttendanceStatusGroupRow> { group("On Time", 31, 73), group("Late", 42, 84) } }
                } }
            };
            report.Parameters["DisplayCoursePresentCounts"].Value = true;
            report.Parameters["AttendanceTypes"].Value = attendanceTypes;
            string text;
            using (var ms = new MemoryStream())
            {
                report.ExportToPdf(ms);
                text = Encoding.UTF8.GetString(ms.ToArray());
            }

            Assert.Contains("Course\tOn Time\tLate", text);
            // The row shows the counts for the chosen type. Arrivals gives 31 for On Time and 42
            // for Late; Departures gives 73 and 84.
            Assert.Contains(courseRow, text);
        }

        [Fact]
        public void AMissingReportGivesNoReportSoTheViewerShowsItsMessage()
        {
            // An unknown type name gives null instead of an exception.
            Assert.Null(DevExpressReportHelper.SetupAndPrepareReportForRun("No.Such.Report", new ParameterDictionary()));
        }
    }
}
