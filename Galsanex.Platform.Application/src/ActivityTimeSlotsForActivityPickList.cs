/*
 * Lists the time slots of the activity named by the ActivityID parameter in the key, sorted by
 * title, with the slot ID as the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ActivityTimeSlotsForActivityPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var parms = key as ParameterDictionary ?? new ParameterDictionary();
            var activityID = parms?.GetValueOr<Guid?>( "ActivityID" );

            // A missing ActivityID, or a null lookup result, gives a null list rather than an
            // empty one.
            if (!activityID.HasValue) return null;

            var obs = ActivityTimeSlot.App.GetByActivityID( activityID.Value );

            if (obs == null) return null;

            return obs.OrderBy( x => x.Title ).Select( x => new PickListItem( x.Title, x.ActivityTimeSlotID.ToString() ) ).ToList();
        }
    }
}
