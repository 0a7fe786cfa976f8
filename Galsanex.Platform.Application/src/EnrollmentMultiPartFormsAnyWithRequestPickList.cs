/*
 * Lists multi-part forms that have requests for the Enrollment class, ordered by title, with the
 * form title as label and its ID as value.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class EnrollmentMultiPartFormsAnyWithRequestPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var data = MultiPartForm.App.GetWithRequests(new Enrollment().GetSystemClassId());

            if (data != null)
            {
                return data.OrderBy(x => x.Title).Select(x => new PickListItem(x.Title, x.MultiPartFormID.ToString())).ToList();
            }

            // A null lookup result is passed on as null, not as an empty list.
            return null;
        }
    }
}
