/*
 * Lists every minute of the day as a time choice.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// TimePickList
    /// </summary>
    public class TimePickList : PickList
    {
        /// <summary>
        /// GetItems
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            for (int h = 0; h < 24; h++)
            {
                for (int m = 0; m < 60; m++)
                {
                    // Encodes hours times 100 plus minutes, e.g. 13:05 becomes 1305, so values run
                    // 0 to 2359, never end in 60 to 99, and 1440 entries result.
                    int value = (h * 100) + m;

                    string display = DateTimeHelper.MakeHumanTime(value);

                    items.Add(new PickListItem(display, value.ToString()));
                }
            }

            return items;
        }
    }
}
