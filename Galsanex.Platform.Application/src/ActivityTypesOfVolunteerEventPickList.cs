/*
 * Lists the activity types that GetShapeForVolunteerEvent returns for the VolunteerEventID in the
 * key, sorted by title, with the type ID as the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ActivityTypesOfVolunteerEventPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var parms = key as ParameterDictionary ?? new ParameterDictionary();
            var volunteerEventID = parms.GetValueOr<Guid?>( "VolunteerEventID" );

            // A missing event ID gives a null list.
            if (!volunteerEventID.HasValue) return null;

            var types = ActivityType.App.GetShapeForVolunteerEvent( volunteerEventID.Value );

            return types.OrderBy( x => x.Title ).Select( x => new PickListItem( x.Title, x.ActivityTypeID.ToString() ) ).ToList();
        }

        /// <summary>
        /// The getter always returns null while the setter still stores to the base, so a read
        /// through this class never sees a security setting.
        /// </summary>
        public override Common.Admin.Views.ViewSecurity SecureWith { get { return null; } set { base.SecureWith = value; } }
    }
}
