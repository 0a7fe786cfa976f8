using System.Collections.Generic;

using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application
{
    /// <summary>
    ///Returns a picklist of all the avaliable UI Themes
    /// </summary>
    public class UIThemesSetting : PickList
    {
        /// <summary>
        /// Returns a picklist of all the avaliable UI Themess
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();
            // Values are lowercase theme keys and labels may differ freely, e.g. "Banana Boat"
            // selects "yellow".
            list.Add(new PickListItem("Default", "default"));
            list.Add(new PickListItem("Martin Green", "green"));
            list.Add(new PickListItem("Martian Red", "red"));
            list.Add(new PickListItem("Blue Steel", "blue"));
            list.Add(new PickListItem("Banana Boat", "yellow"));

            return list;
        }
    }
}
