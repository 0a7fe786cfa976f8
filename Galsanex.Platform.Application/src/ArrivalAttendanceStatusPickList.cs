/*
 * Lists every attendance status that belongs to an arrival group as one flat pick list, and
 * renders each item as an HTML div with its group's colour as the background.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Present ArrivalAttendanceStatus options in a picklist control
    /// </summary>
    public class ArrivalAttendanceStatusPickList : Galsanex.Common.Admin.Views.PickList
    {

        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> Ret_Val = new List<PickListItem>();

            var arrivalGroups = AttendanceStatusGroup.App.GetArrivals();

            foreach (var item in arrivalGroups)
            {
                // Statuses are flattened group by group, so the list keeps the group order and
                // then each group's status order. The value is the status ID, not the group ID.
                // Inactive statuses remain in the list, with an "(Inactive)" marker placed
                // directly after the title.
                foreach (var status in item.AttendanceStatuses)
                    Ret_Val.Add(new PickListItem(
                        string.Format(
                            "<div class=\"tw-arrival-attendance-status tw-attendance-status-field\" style=\"background-color:{0}\">{1}{2}</div>",
                            item.Color,
                            Attendance.App.ConstructTitle(item.Display, status.Title),
                            status.Active ? "" : "(<em style='background-color: transparent'>Inactive</em>)"),
                        status.AttendanceStatusID.ToString()));
            }

            return Ret_Val;
        }
    }

}
