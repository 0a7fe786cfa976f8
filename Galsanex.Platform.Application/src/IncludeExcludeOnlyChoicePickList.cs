/*
 * Offers Include, Exclude or Only as the way a condition applies to a selection. Each entry uses
 * its constant as both label and value, so saved choices compare directly with these constants.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class IncludeExcludeOnlyChoicePickList : PickList
    {
        public const string Include = "Include";
        public const string Exclude = "Exclude";
        public const string Only = "Only";
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>() 
            { 
                new PickListItem(Include, Include),
                new PickListItem(Exclude, Exclude),
                new PickListItem(Only, Only)
            };
        }
    }
}
