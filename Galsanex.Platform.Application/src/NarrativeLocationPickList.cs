/*
 * Returns a fixed two-entry list whose values, Above and Below, place a narrative relative to the
 * matrix. The constants let callers compare a stored choice without repeating the strings.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class NarrativeLocationPickList : PickList
    {
        public const string Above = "Above";
        public const string Below = "Below";

        public override List<PickListItem> GetItems(object key)
        {
            var items = new List<PickListItem>();
            items.Add(new PickListItem("Above Matrix", Above));
            items.Add(new PickListItem("Below Matrix", Below));
            return items;
        }
    }
}
