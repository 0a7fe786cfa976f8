/*
 * Lists every status in the departure groups as one flat list, and renders each item as an HTML
 * div with its group's colour as the background.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    public class DepartureAttendanceStatusPickList : Galsanex.Common.Admin.Views.PickList
    {

        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> Ret_Val = new List<PickListItem>();

            var departGroups = AttendanceStatusGroup.App.GetDepartures();

            foreach (var item in departGroups)
            {
                // Order follows the groups, then the statuses within each group. The title comes
                // from Attendance.App.ConstructTitle using the group's Display, inactive statuses
                // get " (Inactive)" appended, and the value is the status ID.
                foreach (var status in item.AttendanceStatuses)
                    Ret_Val.Add(new PickListItem(
                        string.Format(
                            "<div class=\"tw-depart-attendance-status tw-attendance-status-field\" style=\"background-color:{0}\">{1}{2}</div>",
                            item.Color,
                            Attendance.App.ConstructTitle(item.Display, status.Title),
                            status.Active ? "": " (<em>Inactive</em>)"),
                        status.AttendanceStatusID.ToString()));
            }

            return Ret_Val;
        }
    }

}
