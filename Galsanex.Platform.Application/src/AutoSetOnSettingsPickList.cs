/*
 * Offers two fixed choices, Self and Parent, and each item uses the constant text as both label
 * and value.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class AutoSetOnSettingsPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// These constants are exactly the values the items carry, so code that checks a stored
        /// selection should compare against them.
        /// </summary>
        public const string SELF = "Self";
        public const string PARENT = "Parent";

        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Galsanex.Common.Admin.Views.PickListItem>()
            {
                new Galsanex.Common.Admin.Views.PickListItem(SELF, SELF),
                new Galsanex.Common.Admin.Views.PickListItem(PARENT, PARENT),
            };
        }
    }

}
