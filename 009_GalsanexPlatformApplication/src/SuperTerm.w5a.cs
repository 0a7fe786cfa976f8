using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class SuperTerm
    {
        public partial class App
        {
            /// <summary>
            /// The academic years of the courses that have progress snapshots released to parents
            /// and in which a ward of the logged-in guardian is registered. Null when nobody is
            /// logged in.
            /// </summary>
            public static List<SuperTerm> GetUsedBySnapshotsForLoggedInGuardian()
            {
                var person = Person.App.GetLoggedInPerson();
                if (person == null) return null;
                using (var ctx = NewDataContext)
                {
                    var wards = ctx.tw_Guardians.Where(g => g.PersonID == person.PersonID && g.Active).Select(g => g.GuardianOfPersonID);
                    var courses = ctx.tw_Registrations.Where(r => wards.Contains(r.tw_Enrollment.tw_Admission.tw_Student.PersonID)).Select(r => r.CourseID);
                    var years = ctx.tw_GradebookStudentProgresses.Where(s => s.ReleaseToParents && courses.Contains(s.CourseID)).Select(s => s.tw_Course.tw_Term.SuperTermID);
                    return ctx.tw_SuperTerms.Where(t => years.Contains((Guid?)t.SuperTermID)).ToList().Select(t => new SuperTerm(t)).ToList();
                }
            }
        }
    }
}
