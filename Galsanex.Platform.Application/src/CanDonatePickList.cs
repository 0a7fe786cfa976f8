/*
 * Lists the record kinds a donor can be, Person or Company, after a prompt entry.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CanDonatePickList : PickList {
        public override List<PickListItem> GetItems(object key)
        {   
            // Each value is the class id of a throwaway instance, turned into a string.
            return new List<PickListItem>
            {
                new PickListItem("Choose..."),
                new PickListItem("Person",new Person().GetSystemClassId().ToString()),
                new PickListItem("Company",new Company().GetSystemClassId().ToString()),
            };
        }
    }
}
