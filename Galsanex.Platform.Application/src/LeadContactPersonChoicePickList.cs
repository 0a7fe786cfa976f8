/*
 * Offers a fixed choice between an existing and a new person, with "Existing" and "New" stored
 * behind the longer labels.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class LeadContactPersonChoicePickList : PickList
    {
        public const string NEW = "New";
        public const string EXISTING = "Existing";

        public override List<PickListItem> GetItems(object key)
        {
            // Existing Person is listed first.
            return new List<PickListItem>
            {
                new PickListItem("Existing Person", EXISTING),
                new PickListItem("New Person", NEW)
            };
        }
    }
}
