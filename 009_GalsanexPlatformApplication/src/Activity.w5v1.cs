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
            /// The open volunteer opportunities: activities with block time slots (slots not using
            /// occurrences), each with BlocksTotal (the blocks those slots need) and BlocksAvailable
            /// (those not yet taken by signups, withdrawn ones aside). With a volunteer, HasSignups
            /// tells whether that volunteer has signed up for the activity.
            /// </summary>
            public static PagedResult<Full> GetNonOccurrenceVolunteerOpportunities(Guid? VolunteerID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var activityIDs = ctx.tw_ActivityTimeSlots.Where(ts => !ts.UseOccurrences).Select(ts => ts.ActivityID);
                    return search_query(ctx, modifier).Where(a => activityIDs.Contains(a.ActivityID)).Apply(ctx, modifier, a =>
                    {
                        var slots = ctx.tw_ActivityTimeSlots.Where(ts => ts.ActivityID == a.ActivityID && !ts.UseOccurrences);
                        var signups = ctx.tw_VolunteerSignups.Where(s => s.OccurrenceID == null && s.WithdrawnOn == null && slots.Select(ts => ts.ActivityTimeSlotID).Contains(s.ActivityTimeSlotID));
                        a.BlocksTotal = slots.Sum(ts => (int?)ts.NeededBlocks) ?? 0;
                        a.BlocksAvailable = Math.Max(0, a.BlocksTotal - (signups.Sum(s => (int?)s.NumberOfBlocks) ?? 0));
                        if (VolunteerID.HasValue)
                            a.HasSignups = signups.Any(s => s.VolunteerID == VolunteerID.Value);
                        return a;
                    });
                }
            }
        }
    }
}
