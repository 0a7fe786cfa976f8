using System.Collections.Generic;

using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application
{
    /// <summary>
    ///Returns a picklist of all the avaliable Icon Sets
    /// </summary>
    public class IconSetsSetting : PickList
    {
        /// <summary>
        /// Returns a picklist of all the avaliable Icon Sets
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();
            // Values are lowercase keys separate from the labels. UIThemesSetting uses the same
            // keys plus "blue".
            list.Add(new PickListItem("Default", "default"));
            list.Add(new PickListItem("Green", "green"));
            list.Add(new PickListItem("Red", "red"));
            list.Add(new PickListItem("Yellow", "yellow"));

            return list;
        }
    }
}
