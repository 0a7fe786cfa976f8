/*
 * Lists multi-part forms that have requests, with no class argument, sorted by title, labelled by
 * title and valued by form ID; a null lookup returns null.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormsAnyWithRequestPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var data = MultiPartForm.App.GetWithRequests();

            if(data != null)
            {
                return data.OrderBy(x => x.Title).Select(x => new PickListItem(x.Title, x.MultiPartFormID.ToString())).ToList();
            }

            return null;
        }
    }
}
