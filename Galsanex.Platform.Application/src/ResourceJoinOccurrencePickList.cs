/*
 * Supplies pick-list entries for links, each using the link's ID as both its text and its value; a
 * ParameterDictionary key can narrow the list to one ID.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class ResourceJoinOccurrence : GalsanexPlatformObject<ResourceJoinOccurrence, tw_ResourceJoinOccurrence>
    {
        public class ResourceJoinOccurrencePickList : PickList
        {
            public override List<PickListItem> GetItems(Object key)
            {
                var results = new List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "ResourceJoinOccurrenceID");
                PagedResult<ResourceJoinOccurrence.Full> p = null;
                bool Search = true;

                // A null key, or a key that is not a ParameterDictionary, becomes an empty
                // dictionary. In that case no search term is added, and the default-sorted search
                // runs unfiltered.
                var pars = ((key as ParameterDictionary) ?? new ParameterDictionary());

                if (pars != null && pars.ContainsKey("ResourceJoinOccurrenceID"))
                {
                    var ResourceJoinOccurrenceID = pars["ResourceJoinOccurrenceID"];
                    if (ResourceJoinOccurrenceID != null)
                        modifier.AddSearch("ResourceJoinOccurrenceID", ResourceJoinOccurrenceID.ToString());
                }

                if (Search) p = ResourceJoinOccurrence.App.Search(modifier);
                if (p == null || p.TotalRecords == 0)
                {
                    // When the search returns nothing, the list gets one placeholder with a null
                    // value instead of being empty.
                    return new List<PickListItem> { new PickListItem("None to display", null) };

                }

                foreach (var item in p) results.Add(new PickListItem(Convert.ToString(item.ResourceJoinOccurrenceID), Convert.ToString(item.ResourceJoinOccurrenceID)));
                return results;
            }

            public override Type OperatingOnType
            {
                get { return typeof(ResourceJoinOccurrence); }
                // Assignments are ignored; the type is fixed.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(ResourceJoinOccurrenceView); }
            }

        }
    }
}
