using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Enrollment
    {
        public partial class App
        {
            /// <summary>
            /// All the student's enrollments, each with its academic year's and term's codes.
            /// </summary>
            public static List<Full> GetListForStudent(Guid StudentID)
            {
                var enrollments = GetByStudentID(StudentID).PagedData ?? new List<Full>();
                using (var ctx = NewDataContext)
                {
                    var codes = ctx.tw_Enrollments.Where(e => e.tw_Admission.StudentID == StudentID)
                        .Select(e => new { e.EnrollmentID, SuperTermCode = e.tw_TermJoinProgram.tw_Term.tw_SuperTerm.Code, TermCode = e.tw_TermJoinProgram.tw_Term.Code })
                        .ToDictionary(x => x.EnrollmentID);
                    foreach (var e in enrollments.Where(e => codes.ContainsKey(e.EnrollmentID)))
                    {
                        e.SuperTermCode = codes[e.EnrollmentID].SuperTermCode;
                        e.TermCode = codes[e.EnrollmentID].TermCode;
                    }
                }
                return enrollments;
            }

            /// <summary>
            /// The enrollments that can register in the course and have not yet: in the course's
            /// term, with a program linked to the course (as DeriveForRegistration finds them).
            /// </summary>
            public static List<Full> GetCanRegisterForCourse(Guid CourseID)
            {
                using (var ctx = NewDataContext)
                {
                    var ids = from e in ctx.tw_Enrollments
                              from c in ctx.tw_Courses
                              where c.CourseID == CourseID && c.TermID == e.tw_TermJoinProgram.TermID
                                  && ctx.tw_ProgramJoinCourses.Any(pjc => pjc.CourseID == CourseID && pjc.ProgramID == e.tw_TermJoinProgram.ProgramID)
                                  && !ctx.tw_Registrations.Any(r => r.CourseID == CourseID && r.EnrollmentID == e.EnrollmentID)
                              select e.EnrollmentID;
                    return search_query(ctx).Where(x => ids.Contains(x.EnrollmentID)).ToList();
                }
            }
        }
    }
}
