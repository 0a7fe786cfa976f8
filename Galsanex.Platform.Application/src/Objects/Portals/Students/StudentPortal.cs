/*
 * Collects the final course assessments for one student in one assessment period. It looks up the
 * student's courses for that period and joins each course's final assessments into one list.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using System.Data.Linq;

using Galsanex.Common.AuthNet.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;


using Newtonsoft.Json;


using Galsanex.Platform.Application.Objects.Shapes;

namespace Galsanex.Platform.Application.Objects.Portals.Students
{
    public static class StudentPortal
    {
        /// <summary>
        /// Returns null when the student has no courses in the assessment period, so callers must
        /// check for null.
        /// </summary>
        public static List<Course.Full> GetAssessmentPeriodReport(Guid StudentID, Guid AssessmentPeriodID)
        {
            var Courses = StudentAssessment.App.GetCoursesForStudentAssessmentPeriod(StudentID, AssessmentPeriodID);
            List<Course.Full> Result = null;
            foreach (var Course in Courses)
            {
                var Assessments = CourseJoinAssessmentPeriod.App.GetFinalCourseAssessments(Course.CourseID, false);
                // The list is created at the first course even when that course's assessments are
                // null, so a student with courses but no assessments gets an empty list, not null.
                if (Result == null) Result = new List<Course.Full>();
                if (Assessments != null) Result.AddRange(Assessments);
            }
            return Result;
        }
    }
}
