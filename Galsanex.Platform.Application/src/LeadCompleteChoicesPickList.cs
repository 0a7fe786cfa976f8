/*
 * Offers three fixed lead completion filters, each using the same text as its label and its stored
 * value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class LeadCompleteChoicesPickList : PickList
    {
        public const string COMPLETE = "Complete";
        public const string INCOMPLETE_NONFAILED = "Active (Incomplete/Non-Failed)";
        public const string INCOMPLETE_ALL = "Incomplete/All";

        public override List<PickListItem> GetItems(object key)
        {
            // Active (Incomplete/Non-Failed) is listed first, then Incomplete/All, then Complete,
            // which differs from the order the constants are declared in.
            return new List<PickListItem>()
            {
                new PickListItem(INCOMPLETE_NONFAILED, INCOMPLETE_NONFAILED),
                new PickListItem(INCOMPLETE_ALL, INCOMPLETE_ALL),
                new PickListItem(COMPLETE, COMPLETE)
            };            
        }
    }
}
