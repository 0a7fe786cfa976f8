using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The rows a teacher prints reports from.
    /// </summary>
    public static class TeacherReportLogic
    {
        /// <summary>
        /// One row per enrollment of the students registered in the course (CourseID), or only the
        /// selected EnrollmentID's row, sorted by last name. The data layer is disposed here. The
        /// student of each row is loaded only when the one held in student is null or another
        /// student, and the last one loaded is handed back. A program, when given, keeps only the
        /// enrollments in it.
        /// </summary>
        public static List<ClientTeacherReportGridShape> GetStudentTeacherReportList(PlatformDataContext DataLayer, ParameterDictionary Values, Program Program, ref Student student)
        {
            var CourseID = Values.GetValueOr<Guid?>("CourseID", null);
            if (!CourseID.HasValue) throw new Exception("Unable to locate Course Record");
            var EnrollmentID = Values.GetValueOr<Guid?>("EnrollmentID", null);
            var ProgramID = Program?.ProgramID;

            using (DataLayer)
            {
                var rows = DataLayer.tw_Registrations
                    .Where(r => r.CourseID == CourseID.Value && (EnrollmentID == null || r.EnrollmentID == EnrollmentID)
                        && (ProgramID == null || r.tw_Enrollment.tw_TermJoinProgram.ProgramID == ProgramID))
                    .Select(r => new
                    {
                        r.RegistrationID, r.EnrollmentID, r.tw_Course.Title, r.tw_Course.CourseNumber,
                        r.tw_Enrollment.tw_TermJoinProgram.ProgramID, ProgramTitle = r.tw_Enrollment.tw_TermJoinProgram.tw_Program.Title,
                        r.tw_Enrollment.tw_Admission.StudentID, r.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Firstname, r.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Lastname
                    })
                    .OrderBy(r => r.Lastname).ThenBy(r => r.Firstname).ToList();

                var results = new List<ClientTeacherReportGridShape>();
                foreach (var r in rows)
                {
                    if (student == null || student.StudentID != r.StudentID) student = Student.App.Get(r.StudentID);
                    // The report's other fields (availability, due dates, certificates, roster,
                    // accounts ...) are held by nothing here, so they stay at their defaults.
                    results.Add(new ClientTeacherReportGridShape
                    {
                        CourseCode = r.CourseNumber,
                        CourseTitle = r.Title,
                        DefaultProgramID = r.ProgramID,
                        EnrollmentID = r.EnrollmentID,
                        FirstName = r.Firstname,
                        FullStudentName = r.Firstname + " " + r.Lastname,
                        LastName = r.Lastname,
                        PersonID = student.PersonID,
                        ProgramYearTitle = r.ProgramTitle,
                        RegistrationID = r.RegistrationID,
                        StudentID = student.StudentID
                    });
                }
                return results;
            }
        }
    }
}
