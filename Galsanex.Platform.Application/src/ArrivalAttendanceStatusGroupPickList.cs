/*
 * Builds a pick list of arrival attendance status groups, with one item per group returned by
 * AttendanceStatusGroup.App.GetArrivals, in the order that call returns them.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    public class ArrivalAttendanceStatusGroupPickList : Galsanex.Common.Admin.Views.PickList
    {

        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> Ret_Val = new List<PickListItem>();

            var arrivalGroups = AttendanceStatusGroup.App.GetArrivals();

            foreach (var item in arrivalGroups)
            {
                // The group title is what the user sees, and the group ID as a string is the
                // stored value.
                Ret_Val.Add(new PickListItem(item.Title, item.AttendanceStatusGroupID.ToString()));
            }

            return Ret_Val;
        }

    }

}
