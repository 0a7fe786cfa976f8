/*
 * Lists the resources joined to one event, sorted by resource title. The event is named by the
 * EventID entry of a ParameterDictionary key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class ResourcesForEventPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // A key that is not a ParameterDictionary is treated as an empty one, so it reaches
            // the missing-EventID branch and returns null.
            var dictionary = key as ParameterDictionary ?? new ParameterDictionary();
            if(dictionary == null) return null;

            var eventId = dictionary.GetValueOr<Guid?>("EventID", null);
            if (eventId == null) return null;

            var resourcesInEvent = ResourceJoinEvent.App.GetByEventID(eventId.Value);

            // No joined resources gives null, not an empty list.
            if (resourcesInEvent == null || resourcesInEvent.Count == 0)
            {
                return null;

            }



            return resourcesInEvent.PagedData.OrderBy(x => x.ResourceTitle)
                                     .Select(x => new PickListItem(x.ResourceTitle, x.ResourceID.ToString())).ToList();
           

        }
    }
}
