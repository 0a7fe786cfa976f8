/*
 * Defines the choices for when extended-care billing begins and ends: at the scheduled occurrence
 * time, or at the actual check-in or check-out time. Each class pairs GetItems with a static
 * ValidItem that rebuilds the list on every call. ValidItem accepts a value only if it exactly
 * equals one item's value.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareBillingTimePicklistBegin : PickList
    {
        public const string OCCURRENCE_START_TIME = "OCCURRENCE_START_TIME";
        public const string CHECKED_IN_TIME = "CHECKED_IN_TIME";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Common.Admin.Views.PickListItem>(new Common.Admin.Views.PickListItem[] { 
                                                                 new Common.Admin.Views.PickListItem("At Occurrence Start Time", OCCURRENCE_START_TIME), 
                                                                 new Common.Admin.Views.PickListItem("At Checked in Time", CHECKED_IN_TIME)});
        }

        /// <summary>
        /// For example, "CHECKED_IN_TIME" passes, while "checked_in_time", an end-time code or null
        /// returns false, since string == is exact and no item value is null.
        /// </summary>
        public static Boolean ValidItem(String item)
        {
            List<PickListItem> items = new ExtendedCareBillingTimePicklistBegin().GetItems(null);
            foreach (PickListItem i in items)
            {
                if (i.Value == item)
                    return true;
            }
            return false;
        }
    }

    public class ExtendedCareBillingTimePicklistEnd : PickList
    {
        public const string OCCURRENCE_END_TIME = "OCCURRENCE_END_TIME";
        public const string CHECKED_OUT_TIME = "CHECKED_OUT_TIME";

        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Common.Admin.Views.PickListItem>(new Common.Admin.Views.PickListItem[] { 
                                                                 new Common.Admin.Views.PickListItem("At Occurrence End Time", OCCURRENCE_END_TIME), 
                                                                 new Common.Admin.Views.PickListItem("At Checked out Time", CHECKED_OUT_TIME)});
        }

        /// <summary>
        /// Checks against the end list, so a begin code such as OCCURRENCE_START_TIME fails here.
        /// </summary>
        public static Boolean ValidItem(String item)
        {
            List<PickListItem> items = new ExtendedCareBillingTimePicklistEnd().GetItems(null);
            foreach (PickListItem i in items)
            {
                if (i.Value == item)
                    return true;
            }
            return false;
        }
    }
}
