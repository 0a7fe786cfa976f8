/*
 * Lists the time zones known to the machine running the code, so results can differ between
 * servers.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class TimeZonePickList : PickList {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();
            var all = TimeZoneInfo.GetSystemTimeZones();
            foreach(var tz in all)
            {
                // The zone Id is stored; DisplayName is only shown.
                items.Add(new PickListItem(tz.DisplayName, tz.Id));
            }
            return items;
        }
    }
}
