using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public partial class Course
    {
        public partial class App
        {
            /// <summary>
            /// The term's courses (of the program, when one is given) that have the assessment
            /// period and that the document template is not yet attached to, by title.
            /// </summary>
            public static List<Course.Full> GetCoursesWithoutDocumentTemplate(Guid TermID, Guid AssessmentPeriodID, Guid? ProgramID, Guid DocumentTemplateID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var withPeriod = ctx.tw_CourseJoinAssessmentPeriods.Where(x => x.AssessmentPeriodID == AssessmentPeriodID).Select(x => x.CourseID);
                    var attached = ctx.tw_DocumentTemplateJoins.Where(dtj => dtj.DocumentTemplateID == DocumentTemplateID).Select(dtj => dtj.ParentID);
                    var q = search_query(ctx, modifier).Where(c => c.TermID == TermID && withPeriod.Contains(c.CourseID) && !attached.Contains(c.CourseID));
                    if (ProgramID.HasValue)
                        q = q.Where(c => ctx.tw_ProgramJoinCourses.Any(pjc => pjc.CourseID == c.CourseID && pjc.ProgramID == ProgramID.Value));
                    return q.ToList().OrderBy(c => c.Title).ToList();
                }
            }

            /// <summary>
            /// The courses of the terms covering the date (today, client time, when null), of the
            /// program and teacher when given, by title, each with its first active meeting
            /// (occurrence) that day: OccurrenceID, and AttendanceTakenToday when it meets that day.
            /// Only the courses meeting that day unless IncludeAllCourses.
            /// </summary>
            public static List<Course.Full> GetCoursesForDailyAttendance(DateTime? Date, Guid? ProgramID, Guid? TeacherID = null, bool IncludeAllCourses = false)
            {
                var day = (Date ?? ClientSettingsHelper.ClientNow()).Date;
                var dayText = day.ToProperString();
                var begin = ClientSettingsHelper.NormalizeFromClientTimezone(day);
                var end = begin.AddDays(1);
                using (var ctx = NewDataContext)
                {
                    var termIDs = ctx.tw_Terms.Where(t => string.Compare(t.BeginDate, dayText) <= 0 && string.Compare(t.EndDate, dayText) >= 0).Select(t => (Guid?)t.TermID);
                    var q = search_query(ctx, null).Where(c => termIDs.Contains(c.TermID));
                    if (ProgramID.HasValue)
                        q = q.Where(c => ctx.tw_ProgramJoinCourses.Any(pjc => pjc.CourseID == c.CourseID && pjc.ProgramID == ProgramID.Value));
                    if (TeacherID.HasValue)
                        q = q.Where(c => ctx.tw_CourseJoinTeachers.Any(cjt => cjt.CourseID == c.CourseID && cjt.TeacherID == TeacherID.Value));
                    var courses = q.ToList().OrderBy(c => c.Title).ToList();

                    var courseIDs = courses.Select(c => c.CourseID).ToList();
                    var meetings = ctx.tw_Occurrences
                        .Where(o => courseIDs.Contains(o.ParentID) && o.Active == true && o.BeginDateTime >= begin && o.BeginDateTime < end)
                        .OrderBy(o => o.BeginDateTime).ToList();
                    foreach (var c in courses)
                    {
                        var meeting = meetings.FirstOrDefault(o => o.ParentID == c.CourseID);
                        c.OccurrenceID = meeting == null ? (Guid?)null : meeting.OccurrenceID;
                        c.AttendanceTakenToday = meeting != null;
                    }
                    return IncludeAllCourses ? courses : courses.Where(c => c.AttendanceTakenToday).ToList();
                }
            }
        }
    }
}
