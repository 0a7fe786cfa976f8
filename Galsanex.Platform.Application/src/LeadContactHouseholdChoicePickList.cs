/*
 * Offers a fixed choice between an existing and a new household, with the short constants as the
 * values behind the longer labels.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class LeadContactHouseholdChoicePickList : PickList
    {
        public const string NEW = "New";
        public const string EXISTING = "Existing";
        public const string NONE = "None";


        public override List<PickListItem> GetItems(object key)
        {
            // Existing is listed before New, so the first item is the existing household.
            return new List<PickListItem>
            {
                new PickListItem("Existing Household", EXISTING),
                new PickListItem("New Household", NEW)
            };
        }
    }
}
