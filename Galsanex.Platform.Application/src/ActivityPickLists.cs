/*
 * Pick lists for volunteer screens: each GetItems builds label/value pairs, some from the
 * ParameterDictionary passed as key, some from the logged-in volunteer or a client setting, and a
 * few from fixed values. Event time slots are grouped into one entry per date in the client
 * timezone. Activities come either from one event or from those with no event. Supervisors are
 * sorted by surname, and work-log dates are folded into yearly periods that begin on the
 * configured volunteer year start. The classes share no state, and each call reads fresh data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public class DaysOfVolunteerEventPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // A null key or a key that is not a dictionary becomes an empty dictionary, so a
            // missing VolunteerEventID returns null instead of throwing.
            ParameterDictionary kv = (key as ParameterDictionary) ?? new ParameterDictionary();
            Guid? volunteerEventID = kv.GetValueOr<Guid?>("VolunteerEventID", null);
            if (volunteerEventID.HasValue)
            {
                const String none = "General Activities with No Time";
                List<PickListItem> items = new List<PickListItem>();
                var acts = ActivityTimeSlot.App.GetShapeForVolunteerEvent(volunteerEventID.Value,null,null,null,null,null,false);
                foreach (var item in acts)
                {
                    // All slots without a begin time collapse into a single "none" entry, which is
                    // added the first time such a slot is seen.
                    if (!item.OccurrenceBeginDateTime.HasValue)
                    {
                        PickListItem existing = items.Where(x => x.Text == none).FirstOrDefault();
                        if (existing == null)
                            items.Add(new PickListItem(none, "none"));
                    }
                    else
                    {
                        // Begin times are converted to the client timezone before formatting, so
                        // slots on the same local day share one entry; e.g. slots at 9:00 and
                        // 14:00 on one day give one item, whose value is the time of the first
                        // slot seen.
                        var begin = ClientSettingsHelper.NormalizeToClientTimezone(item.OccurrenceBeginDateTime.Value);
                        String datetext = String.Format("{0:dddd, MMMM d, yyyy}", begin);
                        PickListItem existing = items.Where(x => x.Text == datetext).FirstOrDefault();
                        if (existing == null)
                            items.Add(new PickListItem(datetext, begin.ToProperString()));
                    }

                }
                return items;
            }
            // No event ID gives null, unlike an event with no slots, which gives an empty list.
            return null;
        }
        /// <summary>
        /// The getter returns null whatever was assigned, while the setter still passes the value
        /// to the base.
        /// </summary>
        public override ViewSecurity SecureWith
        {
            get { return null; }
            set { base.SecureWith = value; }
        }
    }

    public class ActivitiesForVolunteerEventPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            ParameterDictionary kv = (key as ParameterDictionary) ?? new ParameterDictionary();
            Guid? volunteerEventID = kv.GetValueOr<Guid?>("VolunteerEventID", null);
            // Without an event ID this lists the activities that have no event; with one, it lists
            // the paged activities of that event.
            List<Activity.Full> res = !volunteerEventID.HasValue 
                ? Activity.App.GetLackingEvent()
                : Activity.App.GetByVolunteerEventID(volunteerEventID.Value, null).PagedData;
            if (res == null)
                return null;
            return res.OrderBy(x=>x.Title).Select(x => new PickListItem(x.Title,x.ActivityID.ToString())).ToList();
        }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            // Combo mode is set on the configuration passed in, and that same object is returned.
            config.Mode = PicklistMode.Combo;
            return config;
        }
    }

    public class VolunteerSupervisorPersonsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            var items = Person.App.GetVolunteerSupervisors();
            if (items == null)
                return null;
            

            // Sorted by last name and then first name, while the label puts the first name first.
            return items
               .OrderBy(x => x.Lastname)
               .ThenBy(x => x.Firstname)
               .Select(x => new PickListItem($"{x.Firstname} {x.Lastname}", x.PersonID.ToString())).ToList();
        }

    }

    public class VolunteerTotalDatesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // Null when no volunteer is logged in.
            Volunteer.Full volunteer = Volunteer.App.GetLoggedIn();
            if (volunteer == null)
                return null;

            Guid volunteerID = volunteer.VolunteerID;
            List<DateTime> dates = Volunteer.App.GetAllUniqueWorkLogDates(volunteerID);
            if (dates == null || dates.Count == 0)
            {
                dates = new List<DateTime>();
            }
            // The current client date is always added, so the current period is listed even with
            // no work logs; e.g. no logs still gives one item.
            dates.Add(ClientSettingsHelper.ClientNow());
            var offsetConfigValue = ClientSettingBase<string, VolunteerYearStart>.GetValue();
            if(string.IsNullOrEmpty(offsetConfigValue))
                offsetConfigValue = new DateTime(2000, 1, 1).ToProperString();
            var offsetValue = offsetConfigValue.ToDateTime();
            var day = offsetValue.Day;
            var month = offsetValue.Month;
            List<int> values = new List<int>();
            foreach (var item in dates)
            {
                // Each date maps to the period year whose start it falls on or after: with a 1
                // July start, 15 March 2024 is before 1 July 2024 and belongs to 2023, while 1
                // July 2024 belongs to 2024.
                var dateInterval2 = new DateTime(item.Year, month, day);
                var intervalYear = item < dateInterval2 ? item.Year - 1 : dateInterval2.Year;
                if(!values.Contains(intervalYear))
                    values.Add(intervalYear);
            }

            // Newest period first; each period ends the day before the next one starts, e.g. 1
            // July 2023 – 30 June 2024 in short date format, and the start date is the value.
            return values.OrderByDescending(x=>x).Select(x => {
                var dateValue1 = new DateTime(x, month, day);
                var dateValue2 = dateValue1.AddYears(1).AddDays(-1);
                return new PickListItem($"{dateValue1:d} - {dateValue2:d}",dateValue1.ToProperString());
            } ).ToList();
        }
    }

    public class VolunteerSupervisorPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // The values are the strings "true" and "false", not booleans.
            return new List<PickListItem>
            {
                new PickListItem("Supervised by Me", "true"),
                new PickListItem("Supervised by Anyone", "false"),
            };
        }
        
    }

    public class VolunteerWorkLogApprovedPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // "All" carries a null value instead of a string.
            return new List<PickListItem>
            {
                new PickListItem("Unapproved", "false"),
                new PickListItem("Approved", "true"),
                new PickListItem("All", null),
            };
        }

    }
}
