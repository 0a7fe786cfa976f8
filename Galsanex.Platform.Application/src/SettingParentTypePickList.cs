using System.Collections.Generic;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Returns a PickList of possible ParentTypes for a given settings.
    /// </summary>
    public class SettingParentTypePickList : PickList
    {
        /// <summary>
        /// Returns a PickList of possible ParentTypeValues for a given settings.
        /// </summary>
        /// <param name="key">Any -- there is no parameter required for this pick list as it is a defined value.</param>
        /// <returns>Collection of PickListItems()</returns>
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();
            foreach (var item in SettingParentTypePickList._types.Keys)
            {
                // The label is the dictionary key and the value is the uppercase code, e.g.
                // "Client" gives "CLIENT".
                list.Add(new PickListItem(item, _types[item]));

            }

            return list;
        }

        /// <summary>
        /// Maps a label to its code. An unknown or differently cased label throws
        /// KeyNotFoundException, and null throws ArgumentNullException.
        /// </summary>
        public static string GetValue(string Key)
        {
            return SettingParentTypePickList._types[Key];
        }

        private static Dictionary<string, string> _types = new Dictionary<string, string>()
        {
            {"User", "USER"},
            {"Client", "CLIENT"},
            {"Galsanex", "GALSANEX"}
        };
    }
}
