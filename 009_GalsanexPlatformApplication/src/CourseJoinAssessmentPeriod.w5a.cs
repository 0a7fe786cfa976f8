using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class CourseJoinAssessmentPeriod
    {
        public partial class App
        {
            /// <summary>
            /// The course's assessment periods.
            /// </summary>
            public static List<Full> GetFullForCourse(Guid CourseID) { return GetByCourseID(CourseID).PagedData; }
        }
    }
}
