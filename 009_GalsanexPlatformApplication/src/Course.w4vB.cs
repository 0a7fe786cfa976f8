using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Course
    {
        public partial class App
        {
            /// <summary>
            /// The occurrences of the courses the given persons (students) are registered in that
            /// overlap StartDate..EndDate, one per person and occurrence, each with the course's
            /// title and the student's PersonID. Same overlap test as GetForAttendanceCalendar.
            /// </summary>
            public static List<Occurrence.Full> GetForPersons(List<Guid> PersonIDs, DateTime StartDate, DateTime EndDate)
            {
                using (var ctx = NewDataContext)
                {
                    var occurrences = (
                        from s in ctx.tw_Students
                        join a in ctx.tw_Admissions on s.StudentID equals a.StudentID
                        join e in ctx.tw_Enrollments on a.AdmissionID equals e.AdmissionID
                        join r in ctx.tw_Registrations on e.EnrollmentID equals r.EnrollmentID
                        join c in ctx.tw_Courses on r.CourseID equals c.CourseID
                        join o in ctx.tw_Occurrences on c.CourseID equals o.ParentID
                        where PersonIDs.Contains(s.PersonID)
                           && (o.BeginDateTime < EndDate && o.EndDateTime > StartDate)
                        select new Occurrence.Full(o)
                        {
                            Title = c.Title
                            , Description = c.Description
                            , ParentID = c.CourseID
                            , PersonID = s.PersonID
                        });

                    return occurrences.ToList();
                }
            }
        }
    }
}
