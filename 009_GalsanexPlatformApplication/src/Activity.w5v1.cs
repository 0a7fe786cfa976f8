using System;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Activity
    {
        public partial class App
        {
            /// <summary>
            /// The activities with block time slots (slots not using occurrences), of the volunteer's
            /// signups when a volunteer is given, else all of them.
            /// </summary>
            public static PagedResult<Full> GetNonOccurrenceVolunteerOpportunities(Guid? VolunteerID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var activityIDs = ctx.tw_ActivityTimeSlots
                        .Where(ts => !ts.UseOccurrences && (VolunteerID == null || ts.tw_VolunteerSignups.Any(s => s.VolunteerID == VolunteerID)))
                        .Select(ts => ts.ActivityID);
                    return search_query(ctx, modifier).Where(a => activityIDs.Contains(a.ActivityID)).Apply(ctx, modifier);
                }
            }
        }
    }
}
