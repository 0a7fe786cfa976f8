using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public partial class CourseJoinAssessmentPeriod
    {
        public partial class App
        {
            /// <summary>
            /// The course/assessment-period joins of the term's courses (of the program, when one
            /// is given) for the assessment period that the document template is not yet attached
            /// to: the rows offered for attaching it, by course title.
            /// </summary>
            public static List<Full> GetWithoutDocumentTemplate(Guid TermID, Guid AssessmentPeriodID, Guid? ProgramID, Guid DocumentTemplateID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var courseIDs = ctx.tw_Courses.Where(c => c.TermID == TermID).Select(c => c.CourseID);
                    if (ProgramID.HasValue)
                        courseIDs = courseIDs.Where(id => ctx.tw_ProgramJoinCourses.Any(pjc => pjc.CourseID == id && pjc.ProgramID == ProgramID.Value));
                    var attached = ctx.tw_DocumentTemplateJoins.Where(dtj => dtj.DocumentTemplateID == DocumentTemplateID).Select(dtj => dtj.ParentID);

                    var list = search_query(ctx, modifier)
                        .Where(x => x.AssessmentPeriodID == AssessmentPeriodID && courseIDs.Contains(x.CourseID) && !attached.Contains(x.CourseJoinAssessmentPeriodID))
                        .ToList().OrderBy(x => x.CourseTitle).ToList();
                    foreach (var x in list)
                    {
                        x.TermID = TermID;
                        x.ProgramID = ProgramID;
                    }
                    return list;
                }
            }
        }
    }
}
