using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class GradebookEntry
    {
        public partial class App : GalsanexCrudApplicationLogic<GradebookEntry, tw_GradebookEntry, GradebookEntry.Full, System.Guid, GradebookEntry.App>
        {
            /// <summary>
            /// The entries due between Start and End in those of the courses (of the term) the
            /// logged-in person is registered in as a student; none when no one is logged in.
            /// </summary>
            public static List<Full> GetForLoggedInStudent(Guid TermID, List<Guid> CourseIDs, DateTime Start, DateTime End)
            {
                Person person = Person.App.GetLoggedInPerson();
                if (person == null) return new List<Full>();
                using (var ctx = NewDataContext)
                {
                    var query = from r in ctx.tw_Registrations
                                where r.tw_Enrollment.tw_Admission.tw_Student.PersonID == person.PersonID
                                      && CourseIDs.Contains(r.CourseID) && r.tw_Course.TermID == TermID
                                join gb in ctx.tw_Gradebooks on r.CourseID equals gb.CourseID
                                join ge in ctx.tw_GradebookEntries on gb.GradebookID equals ge.GradebookID
                                where ge.DueDate >= Start && ge.DueDate <= End
                                orderby ge.DueDate, ge.Title
                                select new { ge, r.RegistrationID, r.CourseID, CourseTitle = r.tw_Course.Title, GradebookTitle = gb.Title };
                    return query.ToList().Select(x => new Full(x.ge)
                    {
                        PersonID = person.PersonID,
                        RegistrationID = x.RegistrationID,
                        CourseID = x.CourseID,
                        CourseTitle = x.CourseTitle,
                        GradebookTitle = x.GradebookTitle
                    }).ToList();
                }
            }
        }
    }
}
