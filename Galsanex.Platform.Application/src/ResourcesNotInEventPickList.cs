/*
 * Lists the resources not yet joined to an event, sorted by title. It loads every resource, loads
 * the event's resource joins, and keeps only the resources whose ResourceID is absent from those
 * joins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class ResourcesNotInEventPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<Guid> guids;

            var dictionary = key as ParameterDictionary ?? new ParameterDictionary();
            if(dictionary == null) return null;

            var eventId = dictionary.GetValueOr<Guid?>("EventID", null);
            // Without an EventID in the key, or with a key that is not a dictionary, the method
            // returns null rather than an empty list.
            if (eventId == null) return null;


            //get allavailable resoruces
            var availableResources = Resource.App.Search().PagedData;

            if (availableResources == null || availableResources.Count == 0)
            {
                return null;

            }



            //get the resources already in the event

            var resourcesInEventList = ResourceJoinEvent.App.GetByEventID(eventId.Value).PagedData;

            // guids starts empty, so when the joins come back null no resource is excluded.
            guids = new List<Guid>();
            if(resourcesInEventList !=null)
                guids = resourcesInEventList.Select(x => x.ResourceID).ToList();

            return availableResources.Where(x => !guids.Contains(x.ResourceID)).OrderBy(x => x.Title)
                                     .Select(x => new PickListItem(x.Title, x.ResourceID.ToString())).ToList(); 

        }
    }
}
