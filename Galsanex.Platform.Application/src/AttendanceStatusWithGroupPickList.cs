/*
 * Lists every status of every group returned by SearchWithStatuses, labelled with the group and
 * status together and coloured by group.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class AttendanceStatusWithGroupPickList : Galsanex.Common.Admin.Views.PickList
    {

        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> Ret_Val = new List<PickListItem>();

            var groups = AttendanceStatusGroup.App.SearchWithStatuses();

            foreach (var item in groups)
            {
                // The label reads "group - status (arrival)" or "(departure)", chosen by the
                // group's IsArrival flag. Only the status ID is stored, so the group is not part
                // of the value.
                foreach (var status in item.AttendanceStatuses)
                    Ret_Val.Add(new PickListItem(string.Format("<div class=\"tw-arrival-attendance-status-with-group tw-attendance-status-field\" style=\"background-color:{0}\">{1} - {2} ({3})</div>", item.Color, item.Title, status.Title, item.IsArrival ? "arrival" : "departure"), status.AttendanceStatusID.ToString()));
            }

            return Ret_Val;
        }
    }

}
