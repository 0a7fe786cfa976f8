/*
 * Lists the layouts of a named view. ViewName from the key is turned into a view instance, and the
 * view's layout dictionary is read. Each entry becomes an item labelled by the layout's
 * PropertyName, with the dictionary key as its value.
 */
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ViewLayoutsPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            var items = new List<PickListItem>();
            var parms = key as ParameterDictionary ?? new ParameterDictionary();

            if (parms != null)
            {
                var viewName = parms.GetValueOr( "ViewName", (string)null );

                // Any missing step, whether no name, no instance, or null or empty layouts, gives
                // an empty list rather than null.
                if (!string.IsNullOrEmpty( viewName ))
                {
                    var view = ViewConfiguration.CreateInstance( viewName );

                    if (view != null)
                    {
                        var layouts = view.GetLayouts();

                        if (layouts != null && layouts.Count > 0)
                        {
                            // Items follow the dictionary's enumeration order and are not sorted;
                            // the label is taken from each layout while the value is the key used
                            // to look it up.
                            foreach (var lo in layouts.Keys)
                                items.Add( new PickListItem( layouts[lo].PropertyName, lo ) );
                        }
                    }
                }
            }

            return items;
        }
    }
}
