/*
 * Paged course searches that all start from the shared BuildSearch query for a QueryModifier,
 * optionally narrow it, and pass it with the same modifier to Apply, which yields a PagedResult of
 * Full. Each method opens its own data context and calls Apply inside the using block, while that
 * context is still open.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Course : GalsanexPlatformObject<Course, tw_Course>, IFilterable, ITitleAndDescription
    {
        public partial class App : GalsanexCrudApplicationLogic<Course, tw_Course, Full, Guid, App>
        {
            
            public static PagedResult<Full> SearchNotInCoreRequirementArea(QueryModifier modifier, Guid CoreRequirementAreaID)
            {
                using (var ctx = Course.NewDataContext)
                {
                    // Keeps only courses whose CourseID is absent from the join rows of the given
                    // area, so courses with no join rows at all stay in and an unknown area ID
                    // removes nothing.
                    var q = BuildSearch(ctx, modifier)
                        .Where(x => ctx.tw_CoreRequirementAreaJoinCourses.Where(j => j.CoreRequirementAreaID == CoreRequirementAreaID).Select(j => j.CourseID).Contains(x.CourseID) == false);
                    return q.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// The courses under no master course, for a master course's Mass Add.
            /// </summary>
            public static PagedResult<Full> GetWithoutMasterCourse(QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // The null test is applied before Apply, so paging covers only courses without
                    // a master course.
                    return BuildSearch(ctx, modifier).Where(x => x.MasterCourseID == null).Apply(ctx, modifier);
                }
            }

            public static PagedResult<Full> Search(QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var q = BuildSearch(ctx, modifier);
                    // No filter is added here, so the result rests on BuildSearch and the modifier
                    // alone.
                    return q.Apply(ctx, modifier);
                }
            }

            #region Start_GenPlatformManOverrides_App

            #endregion

            #region End_GenPlatformManOverrides_App

            #endregion
        }
    }
}
