/*
 * Lists the attendance states of an extended-care sign-up and maps each stored code to the rules
 * that depend on it: whether check-in or check-out is allowed, whether it counts on the calendar
 * or for billing, and its display text. The static helpers compare strings with ==, so they are
 * case-sensitive and return false, or "" in GetDisplay, for null or unknown input.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareAttendanceTypePicklist : Common.Admin.Views.PickList
    {
        public const string SIGNED_UP = "SIGNED_UP";
        public const string CHECKED_IN = "CHECKED_IN";
        public const string CHECKED_OUT = "CHECKED_OUT";
        public const string NO_SHOW = "NO_SHOW";
        public const string OPT_OUT = "OPT_OUT";
        public const string WAITLIST = "WAITLIST";
        public const string NO_BILLING = "NO_BILLING";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Common.Admin.Views.PickListItem>(new Common.Admin.Views.PickListItem[] { 
                                                                 new Common.Admin.Views.PickListItem("Signed Up", SIGNED_UP), 
                                                                 new Common.Admin.Views.PickListItem("Checked In", CHECKED_IN), 
                                                                 new Common.Admin.Views.PickListItem("Checked Out", CHECKED_OUT),
                                                                 new Common.Admin.Views.PickListItem("No Show", NO_SHOW),
                                                                 new Common.Admin.Views.PickListItem("Opted Out", OPT_OUT),
                                                                 new Common.Admin.Views.PickListItem("Waitlisted", WAITLIST),
                                                                 new Common.Admin.Views.PickListItem("No Billing", NO_BILLING)});
        }

        /// <summary>
        /// Only SIGNED_UP can be checked in, and only CHECKED_IN can be checked out, so the states
        /// advance in that order.
        /// </summary>
        public static Boolean CanCheckIn(String item)
        {
            if (item == SIGNED_UP)
                return true;
            return false;
        }
        public static Boolean CanCheckOut(String item)
        {
            if (item == CHECKED_IN)
                return true;
            return false;
        }

        /// <summary>
        /// Counts signed up, checked in and checked out. NO_SHOW, OPT_OUT, WAITLIST and NO_BILLING
        /// are left out.
        /// </summary>
        public static Boolean CountTowardsSignedUpOnCalendar(String item)
        {
            if (item == SIGNED_UP || item == CHECKED_IN || item == CHECKED_OUT)
                return true;
            return false;
        }

        public static Boolean CountForBilling(String Item)
        {
            if (Item == CHECKED_OUT)
                return true;
            return false;
        }

        /// <summary>
        /// Matches the display text "Checked Out", "Opt Out" and "No Billing" that GetDisplay
        /// returns, not the codes, so passing the code CHECKED_OUT returns false.
        /// </summary>
        public static Boolean DoNotPrune(String Item)
        {
            if (Item == "Checked Out" || Item == "Opt Out" || Item == "No Billing")
                return true;
            return false;
        }

        /// <summary>
        /// OPT_OUT is shown as "Opt Out" here but as "Opted Out" in GetItems.
        /// </summary>
        public static string GetDisplay(string item)
        {
            if (item == SIGNED_UP)
                return "Signed Up";
            else if (item == CHECKED_IN)
                return "Checked In";
            else if (item == CHECKED_OUT)
                return "Checked Out";
            else if (item == NO_SHOW)
                return "No Show";
            else if (item == WAITLIST)
                return "Waitlisted";
            else if (item == OPT_OUT)
                return "Opt Out";
            else if (item == NO_BILLING)
                return "No Billing";
            else
                return "";

        }



    }
}
