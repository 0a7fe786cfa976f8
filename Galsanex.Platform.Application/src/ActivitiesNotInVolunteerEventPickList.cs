/*
 * Lists the activities returned by Activity.App.GetLackingEvent, sorted by title, as pick-list
 * items whose value is the activity ID as a string. SetDefaults marks the list as static.
 */
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ActivitiesNotInVolunteerEventPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var parms = key as ParameterDictionary ?? new ParameterDictionary();

            if (parms == null) return null;

            var activities = Activity.App.GetLackingEvent();

            // A null lookup result gives a null list rather than an empty one, so callers must
            // handle both.
            if (activities == null) return null;

            return activities.OrderBy( x => x.Title ).Select( x => new PickListItem( x.Title, x.ActivityID.ToString() ) ).ToList();
        }

        /// <summary>
        /// Mode is set on the configuration object passed in, and that same object is returned.
        /// </summary>
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.Mode = PicklistMode.Static;

            return config;
        }
    }
}
