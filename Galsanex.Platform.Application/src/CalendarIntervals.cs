/*
 * Supplies fixed option lists for scheduling forms: four calendar interval units, plus numeric
 * day, hour and minute choices. Each list ignores the key and is rebuilt on every call.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CalendarIntervals : PickList {
        public const string DAY = "DAY";
        public const string WEEK = "WEEK";
        public const string MONTH = "MONTH";
        public const string YEAR = "YEAR";
        /// <summary>
        /// Labels are for display only; the stored value is the matching constant, so code reading
        /// a saved value should compare against DAY, WEEK, MONTH or YEAR.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem("Day(s)", DAY),
                new PickListItem("Week(s)", WEEK),
                new PickListItem("Month(s)", MONTH),
                new PickListItem("Year(s)", YEAR),
            };
        }
    }

    public class DaysPickList : PickList {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();
            // Yields 90 entries, 0 through 89, with the number as both label and value, so zero is
            // a valid choice.
            for (int i = 0; i < 90; i++)
            {
                items.Add(new PickListItem(i.ToString(), i.ToString()));
            }
            return items;
        }
    }
    public class HoursPickList : PickList {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();
            // Hours run 0 to 23 here and minutes 0 to 59 below, each starting at zero.
            for (int i = 0; i < 24; i++)
            {
                items.Add(new PickListItem(i.ToString(), i.ToString()));
            }
            return items;
        }
    }
    public class MinutesPickList : PickList {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();
            for (int i = 0; i < 60; i++)
            {
                items.Add(new PickListItem(i.ToString(), i.ToString()));
            }
            return items;
        }
    }
}
