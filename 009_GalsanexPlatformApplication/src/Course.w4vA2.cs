using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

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
        }
    }
}
