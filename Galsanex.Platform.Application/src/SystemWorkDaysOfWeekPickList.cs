/*
 * Holds two fixed picklists for scheduled system work: one for the days of the week and one for
 * the repeat intervals.
 */
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Get a picklist of the days of the week
    /// </summary>
    public class SystemWorkDaysOfWeekPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // Values run from Sunday as "0" to Saturday as "6", which matches the numbering of
            // System.DayOfWeek.
            return new List<PickListItem>() {
                 new PickListItem("Sunday", "0"),
                    new PickListItem("Monday", "1"),
                    new PickListItem("Tuesday", "2"),
                    new PickListItem("Wednesday", "3"),
                    new PickListItem("Thursday", "4"),
                    new PickListItem("Friday", "5"),
                    new PickListItem("Saturday", "6"),

            };
        }
    }


    /// <summary>
    /// Get a picklist of the interval types
    /// </summary>
    public class SystemWorkIntervalTypePickList : PickList
    {
       
        /// <summary>
        /// Callers compare stored interval values against these constants.
        /// </summary>
        public const string DAILY = "Daily";
        public const string WEEKLY = "Weekly";
        public const string MONTHLY = "Monthly";
        public const string HOURLY = "Hourly";
        public const string TWELVE_HOURS = "Every Twelve Hours";
        public const string SIX_HOURS = "Every Six Hours";
        /// <summary>
        /// Each constant serves as both text and value, so a stored selection equals one of these
        /// strings. The list offers them in the order Daily, Weekly, Hourly, every six hours, every
        /// twelve hours.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>() {
                 new PickListItem(DAILY, DAILY),
                    new PickListItem(WEEKLY, WEEKLY),                   
                    new PickListItem(HOURLY, HOURLY),
                    new PickListItem(SIX_HOURS, SIX_HOURS),
                    new PickListItem(TWELVE_HOURS, TWELVE_HOURS),

            };
        }
    }


}
