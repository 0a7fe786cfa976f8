/*
 * Supplies the seven weekday names as choices and turns those names into sort keys. The names come
 * from DayOfWeek.ToString, so the stored values are the enum names, such as "Monday".
 * GetOrderValue compares against the same static fields, so the listed values and the ordering
 * stay in step.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareDaysOfWeekPicklist : PickList
    {
        /// <summary>
        /// These fields are public static but not readonly, so assigning a new value to one changes
        /// both the items listed and the matches made in GetOrderValue.
        /// </summary>
        public static string Sunday = DayOfWeek.Sunday.ToString();
        public static string Monday = DayOfWeek.Monday.ToString();
        public static string Tuesday = DayOfWeek.Tuesday.ToString();
        public static string Wednesday = DayOfWeek.Wednesday.ToString();
        public static string Thursday = DayOfWeek.Thursday.ToString();
        public static string Friday = DayOfWeek.Friday.ToString();
        public static string Saturday = DayOfWeek.Saturday.ToString();

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>(new PickListItem[] {
                new PickListItem(Sunday, Sunday),
                new PickListItem(Monday, Monday),
                new PickListItem(Tuesday, Tuesday),
                new PickListItem(Wednesday, Wednesday),
                new PickListItem(Thursday, Thursday),
                new PickListItem(Friday, Friday),
                new PickListItem(Saturday, Saturday),
            });
        }

        /// <summary>
        /// Any direction other than Descending ranks Sunday 0 through Saturday 6, and Descending
        /// reverses this to Saturday 0 through Sunday 6. For example, "Tuesday" gives 2 when
        /// ascending and 4 when descending.
        /// </summary>
        public static int GetOrderValue(string day, Galsanex.Common.Lib.Linq.SortDirection Direction)
        {
            if (Direction != Galsanex.Common.Lib.Linq.SortDirection.Descending)
            {
                if (day == Sunday) return 0;
                if (day == Monday) return 1;
                if (day == Tuesday) return 2;
                if (day == Wednesday) return 3;
                if (day == Thursday) return 4;
                if (day == Friday) return 5;
                if (day == Saturday) return 6;
            }
            else
            {
                if (day == Sunday) return 6;
                if (day == Monday) return 5;
                if (day == Tuesday) return 4;
                if (day == Wednesday) return 3;
                if (day == Thursday) return 2;
                if (day == Friday) return 1;
                if (day == Saturday) return 0;
            }

            // A string that matches no day, including null, gets 7, which sorts it after every
            // weekday in either direction.
            return 7;
        }
    }
}
