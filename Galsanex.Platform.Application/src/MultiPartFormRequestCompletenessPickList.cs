/*
 * Offers three completeness states for a request, in the order not started, incomplete, complete.
 * Each state uses the same constant as its display text and its stored value, so stored values can
 * be compared directly with NOTSTARTED, INCOMPLETE and COMPLETE.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormRequestCompletenessPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string NOTSTARTED  = "Not Started";
        public const string INCOMPLETE = "Incomplete";
        public const string COMPLETE = "Complete";

        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Common.Admin.Views.PickListItem>() {
                new Common.Admin.Views.PickListItem(NOTSTARTED, NOTSTARTED),
                new Common.Admin.Views.PickListItem(INCOMPLETE, INCOMPLETE),
                new Common.Admin.Views.PickListItem(COMPLETE, COMPLETE),
            };
        }
    }
}
