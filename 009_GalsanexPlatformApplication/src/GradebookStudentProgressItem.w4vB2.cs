using System;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class GradebookStudentProgressItem
    {
        public partial class App : GalsanexCrudApplicationLogic<GradebookStudentProgressItem, tw_GradebookStudentProgressItem, Full, Guid, App>
        {
            /// <summary>
            /// The progress item with its categories and entries worked out (ProcessGetFullStudentDetail).
            /// </summary>
            public static Full GetFullStudentDetail(Guid GradebookStudentProgressItemID)
            {
                var item = GetFull(GradebookStudentProgressItemID);
                var entries = GradebookStudentProgressItemEntry.App.GetByGradebookStudentProgressItemID(GradebookStudentProgressItemID).PagedData;
                return ProcessGetFullStudentDetail(GradebookStudentProgressItemID, item, entries);
            }

            /// <summary>
            /// As GetFullStudentDetail, counting only the entries of gradebook entries in that course
            /// assessment period.
            /// </summary>
            public static Full GetFullStudentDetailWithAssessmentPeriod(Guid GradebookStudentProgressItemID, Guid CourseJoinAssessmentPeriodID)
            {
                var item = GetFull(GradebookStudentProgressItemID);
                var inPeriod = GradebookEntry.App.GetByCourseJoinAssessmentPeriodID(CourseJoinAssessmentPeriodID).Select(x => x.GradebookEntryID).ToList();
                var entries = GradebookStudentProgressItemEntry.App.GetByGradebookStudentProgressItemID(GradebookStudentProgressItemID).PagedData
                    .Where(x => inPeriod.Contains(x.GradebookEntryID)).ToList();
                return ProcessGetFullStudentDetail(GradebookStudentProgressItemID, item, entries);
            }
        }
    }
}
