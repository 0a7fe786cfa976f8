/*
 * Offers a three-way lead filter: new leads only, re-enrollment leads only, or both.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application
{
    public class NewOrReenrollmentLeadsPickList : PickList
    {
        /// <summary>
        /// These phrases are both label and value, so a selection must be compared with the
        /// constants exactly, including the hyphen in "Re-Enrollment".
        /// </summary>
        public const string NewOnly = "New Leads Only";
        public const string ReenrollmentOnly = "Re-Enrollment Leads Only";
        public const string Both = "Both";

        public override List<PickListItem> GetItems(object key)
        {
            var result = new List<PickListItem>();

            // Items follow declaration order, and the key is ignored.
            result.Add(new PickListItem(NewOnly, NewOnly)); 
            result.Add(new PickListItem(ReenrollmentOnly, ReenrollmentOnly));
            result.Add(new PickListItem(Both, Both));

            return result;
            
        }
    }
}
