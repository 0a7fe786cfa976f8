/*
 * Lists multi-part forms with requests for the Person class, sorted by title, labelled by title
 * and valued by form ID.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PersonMultiPartFormsAnyWithRequestPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var data = MultiPartForm.App.GetWithRequests(new Person().GetSystemClassId());

            if(data != null)
            {
                return data.OrderBy(x => x.Title).Select(x => new PickListItem(x.Title, x.MultiPartFormID.ToString())).ToList();
            }

            // A null lookup result is returned as null.
            return null;
        }
    }
}
