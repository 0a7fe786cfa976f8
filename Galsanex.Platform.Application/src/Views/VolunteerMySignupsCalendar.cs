/*
 * Shows volunteer signups, one calendar per activity type. The calendars method lists activity
 * types from VolunteerSignup.App and gives each a numeric Color string. The items method fetches
 * available signups in the date window and files each under its ActivityTypeID, so those IDs must
 * match the calendar IDs. Clicking an item opens ActivityTimeSlotView.NiceView in
 * "SIGNUPOCCURRENCE" with the time slot and occurrence IDs. The layout override removes the
 * toolbar.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using static Galsanex.Common.Lib.ClientSettings;
using Galsanex.Platform.Application.Views;
using System.Runtime.CompilerServices;

namespace Galsanex.Platform.Application.Views
{
    public class VolunteerMySignupsCalendar : CalendarViewBase
    {

        public override Galsanex.Common.Admin.Views.LayoutConfiguration Calendar
        {
            get
            {
                // Takes the base layout and clears only its TopToolbar.
                var config = base.Calendar;
                config.TopToolbar = null;

                return config;
            }
        }


        public override Galsanex.Common.Admin.Views.MethodConfiguration CalendarsMethodConfiguration
        {
             get 
            { 
                return MethodConfiguration.LambdaMethod((p) =>
                    {
                        // The counter steps by two, so the types get Color values "1", "3", "5"
                        // and so on in list order.
                        int i = 1;
                        var ats = VolunteerSignup.App.GetActivityTypesWithOccurrence(true);
                        List<CalendarUI> schedules = new List<CalendarUI>();
                        foreach(var at in ats)
                        {
                            schedules.Add(new CalendarUI()
                            {
                                CalendarID = at.ActivityTypeID.ToString(),
                                Title = at.Title,
                                Color = i.ToString()
                            });
                            i += 2;
                        }

                        return schedules;
                    });
            }
        }

        public override Galsanex.Common.Admin.Views.MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod((p) =>
                    {
                        var query = p.GetQueryModifiers();
                        // Without query dates the window runs from one month before to one month
                        // after DateTime.Now.
                        var start = query.StartDate ?? DateTime.Now.AddMonths(-1);
                        var end = query.EndDate ?? DateTime.Now.AddMonths(1);

                        var signups = ActivityTimeSlot.App.GetAvailableSignupsForDateRange(start, end, true);
                        List<CalendarItem> items = new List<CalendarItem>();

                        foreach(var s in signups)
                        {
                            // The activity title is appended only when it is non-empty and
                            // differs: slot "Setup" in activity "Bake Sale" becomes "Setup (Bake
                            // Sale)".
                            string t = s.Title;
                            if (!string.IsNullOrEmpty(s.ActivityTitle) && t != s.ActivityTitle)
                            {
                                t = string.Format("{0} ({1})", t, s.ActivityTitle);
                            }

                            // The ID is a fresh GUID each load. ActivityTypeID and both occurrence
                            // times are read with .Value, so each signup must carry them.
                            items.Add(new CalendarItem()
                            {
                                ID = System.Guid.NewGuid().ToString(),
                                CalendarID = s.ActivityTypeID.Value.ToString(),
                                StartDate = s.OccurrenceBeginDateTime.Value,
                                EndDate = s.OccurrenceEndDateTime.Value,
                                Title = t,
                                ViewName = typeof(ActivityTimeSlotView.NiceView),
                                StateCommand = "SIGNUPOCCURRENCE",
                                Parameters = new ParameterDictionary().AddTo("ActivityTimeSlotID", s.ActivityTimeSlotID).AddTo("OccurrenceID", s.OccurrenceID)
                            });
                        }

                        return items;
                    });
            }
        }

        /// <summary>
        /// Names the volunteer signup and activity time slot types.
        /// </summary>
        public override List<Type> OperatingOnTypes
        {
            get
            {
                var types = new List<Type>();

                types.Add(typeof(VolunteerSignup));
                types.Add(typeof(ActivityTimeSlot));

                return types;
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Volunteers Signup Calendar";
            }
        }

        // No context menu
        public override List<ContextMenuConfiguration> EventContextMenu { get { return null; } }
    }
}
