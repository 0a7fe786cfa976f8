/*
 * Lists the courses of one term that are linked to two different assessment periods, returned as a
 * page. It checks the arguments first, then confirms that both periods belong to the term. A
 * single LINQ query over one data context then keeps only courses linked to both periods and adds
 * per-course registration and assessment counts. Apply builds the page from that query.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Platform.Application.Data;
using System;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public partial class Course : GalsanexPlatformObject<Course, tw_Course>, IFilterable, ITitleAndDescription
    {
        public partial class App : GalsanexCrudApplicationLogic<Course, tw_Course, Course.Full, Guid, Course.App>
        {
            /// <summary>
            /// Returns null rather than an empty page when any argument is missing or when both
            /// period IDs are the same.
            /// </summary>
            public static PagedResult<Course.Full> GetCoursesWithBothAssessmentPeriods(Guid? TermID, Guid? AssessmentPeriodID, Guid? OtherAssessmentPeriodID, QueryModifier modifier = null)
            {
                if (TermID.HasValue == false || AssessmentPeriodID.HasValue == false || OtherAssessmentPeriodID.HasValue == false ||
                    AssessmentPeriodID == OtherAssessmentPeriodID) return null;

                // Each period must appear among those GetByTermID returns for the term, so a
                // period from another term yields null.
                var aps = AssessmentPeriod.App.GetByTermID(TermID.Value, null);
                if (aps.Where(x => x.AssessmentPeriodID == AssessmentPeriodID).Count() == 0 ||
                    aps.Where(x => x.AssessmentPeriodID == OtherAssessmentPeriodID).Count() == 0) return null;

                using (var ctx = Course.NewDataContext)
                {
                    // search_query supplies the base query, which the comprehension below narrows
                    // and reshapes without running it.
                    var results = search_query(ctx, modifier);
                    results = from c in results
                              where c.TermID == TermID &&
                              ctx.tw_CourseJoinAssessmentPeriods.Where(x => x.CourseID == c.CourseID && x.AssessmentPeriodID == AssessmentPeriodID).Count() > 0 &&
                              ctx.tw_CourseJoinAssessmentPeriods.Where(x => x.CourseID == c.CourseID && x.AssessmentPeriodID == OtherAssessmentPeriodID).Count() > 0
                              select new Course.Full(c)
                              {
                                  // LackingAssessmentCount subtracts the OtherAssessmentPeriodID
                                  // entries that have an AssessmentID or PercentageEntered from
                                  // the course's registrations; for example, 20 registrations and
                                  // 14 such entries give 6. HasAssessmentCount counts the same
                                  // kind of entries for AssessmentPeriodID.
                                  TermID = c.TermID,
                                  CourseID = c.CourseID,
                                  Title = c.Title,
                                  RegistrationCount = ctx.tw_Registrations.Where(x => x.CourseID == c.CourseID).Count(),
                                  LackingAssessmentCount = ctx.tw_Registrations.Where(x => x.CourseID == c.CourseID).Count() -
                                  (from r in ctx.tw_Registrations
                                   join rjap in ctx.tw_RegistrationJoinAssessmentPeriods on r.RegistrationID equals rjap.RegistrationID
                                   where r.CourseID == c.CourseID && rjap.AssessmentPeriodID == OtherAssessmentPeriodID &&
                                   (rjap.AssessmentID != null || rjap.PercentageEntered != null)
                                   select rjap.RegistrationJoinAssessmentPeriodID).Count(),
                                  HasAssessmentCount = (from r in ctx.tw_Registrations
                                                        join rjap in ctx.tw_RegistrationJoinAssessmentPeriods on r.RegistrationID equals rjap.RegistrationID
                                                        where r.CourseID == c.CourseID && rjap.AssessmentPeriodID == AssessmentPeriodID &&
                                                        (rjap.AssessmentID != null || rjap.PercentageEntered != null)
                                                        select rjap.RegistrationJoinAssessmentPeriodID).Count()
                              };
                    // Apply runs inside the using block, so ctx is still open when the query is
                    // enumerated.
                    return results.Apply(ctx, modifier);
                }
            }
        }
    }
}
