/*
 * Lists the occurrences of the activity time slot named by the key's ActivityTimeSlotID, ordered
 * by begin time. Each item is labelled by MakeNiceDisplayTitleWithNormalizeToClient and valued by
 * its occurrence ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
	public class OccurrencesForActivityTimeSlotPickList : Galsanex.Common.Admin.Views.PickList{
		
		public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
		{
			
			Galsanex.Common.Lib.ParameterDictionary pd = (key as Galsanex.Common.Lib.ParameterDictionary) ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (pd != null)
            {
                Guid? atsid = pd.GetValueOr<Guid?>("ActivityTimeSlotID", null);
                if (atsid.HasValue)
                {
                    // Only the PagedData of the GetByParentID result is used. A missing ID, null
                    // data or zero occurrences all lead to null rather than an empty list.
                    var occurrences = Occurrence.App.GetByParentID(atsid.Value,null).PagedData;
                    if (occurrences != null && occurrences.Count > 0)
                    {
                        return occurrences.OrderBy(x=>x.BeginDateTime).Select(x => new Galsanex.Common.Admin.Views.PickListItem(Occurrence.App.MakeNiceDisplayTitleWithNormalizeToClient(x), x.OccurrenceID.ToString())).ToList();
                    }
                }
            }
            return null;
			
		}
	}
}
