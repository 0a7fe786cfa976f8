/*
 * Finds the courses a student is registered in that are linked to the given assessment period, and
 * returns them in the shape the course search produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class StudentAssessment
    {
        public static partial class App
        {
            /// <summary>The courses the student is registered in that are assessed in the assessment period.</summary>
            public static List<Course.Full> GetCoursesForStudentAssessmentPeriod(Guid StudentID, Guid AssessmentPeriodID)
            {
                using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
                {
                    // Registrations reach the student through their enrollment's admission and are
                    // kept only for courses linked to the period. Distinct removes repeats, such
                    // as a course registered through two enrollments.
                    var courseIDs = (from r in ctx.tw_Registrations
                                     join e in ctx.tw_Enrollments on r.EnrollmentID equals e.EnrollmentID
                                     join cjap in ctx.tw_CourseJoinAssessmentPeriods on r.CourseID equals cjap.CourseID
                                     where e.tw_Admission.StudentID == StudentID && cjap.AssessmentPeriodID == AssessmentPeriodID
                                     select r.CourseID).Distinct().ToList();
                    // Both queries run on the same context and are materialized before it is
                    // disposed. An empty ID list gives an empty result.
                    return Course.App.search_query(ctx, null).Where(c => courseIDs.Contains(c.CourseID)).ToList();
                }
            }
        }
    }
}
