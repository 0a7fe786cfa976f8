/*
 * Builds a map from extra field names to LINQ expressions that compute a derived value for each
 * course row: registration count, default teacher name and ID, the current day's occurrence and
 * the first program title. Every expression captures the same DataContext and the day bounds
 * computed once per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Course : GalsanexPlatformObject<Course, tw_Course>, IFilterable, ITitleAndDescription
    {
        public partial class App : GalsanexCrudApplicationLogic<Course, tw_Course, Full, System.Guid, App>
        {
            /// <summary>
            /// Handling for any additional fields that will be returned by the 
            /// common CRUD handler Index() method.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_Course, object>>> AdditionalSelections(DataContext Context)
            {
                var localTime = DateTimeHelper.ConvertUTCTimeToClientTime(DateTime.UtcNow);

                var hours = localTime.Hour;
                // Subtracting the client's local hour gives a 24-hour window. For example, at
                // local 14:35 the window runs from UtcNow minus 14 hours to UtcNow plus 10 hours.
                var begin = DateTime.UtcNow.AddHours(-hours);
                var end = DateTime.UtcNow.AddHours(24 - hours);

                var mapping = new Dictionary<string, Expression<Func<tw_Course, object>>>();

                mapping.Add("RegistrationCount", (x) => Context.GetTable<tw_Registration>().Where(r => r.CourseID == x.CourseID).Count());
                // Follows the default teacher link to the teacher and then to the person, joining
                // first and last name with a space.
                mapping.Add("TeacherTitle", (x) => x.tw_CourseJoinTeachers.Where(c => c.Default)
                    .Join(Context.GetTable<tw_Teacher>(), a => a.TeacherID, a => a.TeacherID, (a, b) => b)
                    .Join(Context.GetTable<tw_Person>(), a => a.PersonID, a => a.PersonID, (a, b) => b.Firstname + " " + b.Lastname).FirstOrDefault());
                mapping.Add("TeacherID", (x) => x.tw_CourseJoinTeachers.Where(c => c.Default).FirstOrDefault().TeacherID);
                // An occurrence qualifies only if it both begins and ends inside the window. The
                // one with the earliest begin is chosen.
                mapping.Add("TodayOccurrenceID",
                    (x) => Context.GetTable<tw_Occurrence>().Where(o => o.ParentID == x.CourseID).Where(o => begin <= o.BeginDateTime && end >= o.EndDateTime).OrderBy(o => o.BeginDateTime).Select(o => o.OccurrenceID).FirstOrDefault());
                // Of the programs holding this course, the one with the lowest Order supplies the
                // title.
                mapping.Add("ProgramTitle", (x) => 
                    Context.GetTable<tw_ProgramJoinCourse>()
                    .Where(j => j.CourseID == x.CourseID)
                    .OrderBy(o => o.tw_Program.Order)
                    .Select(o => o.tw_Program.Title).FirstOrDefault());

                return mapping;
            }
        }
    }
}
