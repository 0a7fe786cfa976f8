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
            /// The entries due between Start and End in the courses the persons (students) are
            /// registered in, one per person and entry, with PersonID, course and registration set.
            /// </summary>
            public static List<Full> GetForPersons(List<Guid> PersonIDs, DateTime Start, DateTime End)
            {
                using (var ctx = NewDataContext)
                {
                    var query = from r in ctx.tw_Registrations
                                let personID = r.tw_Enrollment.tw_Admission.tw_Student.PersonID
                                where PersonIDs.Contains(personID)
                                join gb in ctx.tw_Gradebooks on r.CourseID equals gb.CourseID
                                join ge in ctx.tw_GradebookEntries on gb.GradebookID equals ge.GradebookID
                                where ge.DueDate >= Start && ge.DueDate <= End
                                orderby ge.DueDate, ge.Title
                                select new { ge, personID, r.RegistrationID, r.CourseID, CourseTitle = r.tw_Course.Title, GradebookTitle = gb.Title };
                    return query.ToList().Select(x => new Full(x.ge)
                    {
                        PersonID = x.personID,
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
