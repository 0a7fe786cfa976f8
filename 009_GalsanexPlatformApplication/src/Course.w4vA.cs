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
            /// The occurrences of the courses the given students are registered in that overlap
            /// StartDate..EndDate, one per student and occurrence, each with the course's title and
            /// the StudentID the student calendars key their items on.
            /// </summary>
            public static List<Occurrence.Full> GetForStudents(List<Guid> StudentIDs, DateTime StartDate, DateTime EndDate)
            {
                using (var ctx = NewDataContext)
                {
                    var occurrences = (
                        from a in ctx.tw_Admissions
                        join e in ctx.tw_Enrollments on a.AdmissionID equals e.AdmissionID
                        join r in ctx.tw_Registrations on e.EnrollmentID equals r.EnrollmentID
                        join c in ctx.tw_Courses on r.CourseID equals c.CourseID
                        join o in ctx.tw_Occurrences on c.CourseID equals o.ParentID
                        where StudentIDs.Contains(a.StudentID)
                           && (o.BeginDateTime < EndDate && o.EndDateTime > StartDate)
                        select new Occurrence.Full(o)
                        {
                            Title = c.Title
                            , Description = c.Description
                            , ParentID = c.CourseID
                            , StudentID = a.StudentID
                        });

                    return occurrences.ToList();
                }
            }
        }
    }
}
