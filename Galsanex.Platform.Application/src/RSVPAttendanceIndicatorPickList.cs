/*
 * Exposes a fixed map of RSVP attendance codes to their labels and turns that map into picklist
 * items.
 */
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class RSVPAttendanceIndicatorPickList : PickList
    {
        public static readonly Dictionary<int, string> AttendanceIndicator = new Dictionary<int, string>()
        {
            {0, "Unknown"},
            {1, "Attending"},
            {2, "Not attending"},
            {3, "Unsure"},
        };
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            foreach (var item in AttendanceIndicator.Keys)
            {
                // Each label becomes the text and its integer code, as a string, becomes the
                // value; key 2 gives ("Not attending", "2").
                list.Add(new PickListItem(AttendanceIndicator[item], item.ToString()));
            }

            return list;
                
            
        }
    }
}
