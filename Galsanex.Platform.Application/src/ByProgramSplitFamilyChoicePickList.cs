/*
 * Offers the two rules for when a family spread across programs counts as 100% giving. Callers
 * compare a saved selection against the public constants, because those constants are the stored
 * values and the long sentences are only labels.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ByProgramSplitFamilyChoicePickList : PickList
    {
        public const string OnlyOneSideNeeded = "OnlyOneSideNeeded";
        public const string AllSidesNeeded = "AllSidesNeeded";
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>() 
            { 
                new PickListItem("Only One Side Is Needed for Family to be 100% Giving", OnlyOneSideNeeded),
                new PickListItem("All Sides Are Needed for Family to be 100% Giving", AllSidesNeeded), 
            };
        }
    }
}
