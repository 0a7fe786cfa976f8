/*
 * Builds a calendar view of volunteer activity signups plus one extra "Events" calendar. The
 * calendar list has the fixed _EventsCalendarID entry followed by one entry per activity type. The
 * item query uses the selected IDs in two ways. It filters available signups by their activity
 * type, and it adds volunteer events only when the fixed events ID is among them. Each item
 * carries a view type, a state command and parameters, so opening it leads to either the signup
 * view or the event edit view.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using static Galsanex.Common.Admin.Views.MethodConfiguration;
using Parameters = Galsanex.Common.Lib.ParameterDictionary;


using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class VolunteerSignupCalendar : CalendarViewBase
    {
        /// <summary>
        /// Fixed ID for the "Events" calendar, which is not an activity type; the item query checks
        /// for it to decide whether to load volunteer events.
        /// </summary>
        public readonly Guid _EventsCalendarID = new Guid("9932F0B1-D4CF-4B8E-AC34-A0A237B00466"); //sort of random guid

        public override LayoutConfiguration Calendar
        {
            get
            {
                // Starts from the base layout and clears TopToolbar, so this view has no top
                // toolbar.
                var l = base.Calendar;
                l.TopToolbar = null;
                return l;
            }
        }

        public override MethodConfiguration CalendarsMethodConfiguration => LambdaMethod(p =>
        {
            // Colors are number strings. Events always gets "1", and activity types get 2, 4, 6
            // and so on; with three activity types they get "2", "4" and "6".
            var i = 1;
            var activities = VolunteerSignup.App.GetActivityTypesWithOccurrence(false);
            var cal = new List<CalendarUI> { new CalendarUI
            {
                CalendarID = _EventsCalendarID.ToString(),
                Title = "Events",
                Color = i.ToString()
            }};

            i++;

            foreach (var a in activities)
            {
                cal.Add(new CalendarUI
                {
                    CalendarID = a.ActivityTypeID.ToString(),
                    Title = a.Title,
                    Color = i.ToString()
                });
                i += 2;
            }
            return cal;


        });

        public override MethodConfiguration ItemsMethodConfiguration => LambdaMethod(p =>
        {
            var qm = p.GetQueryModifiers();
            var startDate = qm.StartDate ?? DateTime.Now.AddMonths(-1);   //I am being paranoid with always specifying query dates.
            var endDate = qm.EndDate ?? DateTime.Now.AddMonths(1);
            var calendarItems = new List<CalendarItem>();


            var calendars = p.GetValueOr<object[]>("Calendars");
            if (calendars == null || calendars.Length == 0)
                return calendarItems;
            
            var calendarIds = new List<Guid>();
            foreach (var calendar in calendars)
                calendarIds.Add(new Guid(calendar as string));

            var signups = ActivityTimeSlot.App.GetAvailableSignupsForDateRange(startDate, endDate, false);
            foreach (var s in signups)
            {
                // Signups without an activity type, or whose type is not selected, are skipped.
                // The Events ID never matches here, so events are only added in the later block.
                if (s.ActivityTypeID == null || !calendarIds.Contains(s.ActivityTypeID.Value))
                    continue;

                var title = s.Title;
                // The title is changed only when ActivityTitle is set and differs from Title. For
                // example, Title "Setup" with ActivityTitle "Gala" and HasSignup true becomes "*
                // Setup (Gala)". When the two titles match, no asterisk is added, even if the user
                // has signed up.
                if (!string.IsNullOrEmpty(s.ActivityTitle) && title != s.ActivityTitle)
                {
                    //adding asterisk for those events the user signed up for
                    title = $"{(s.HasSignup ? "* " : "")}{title} ({s.ActivityTitle})";
                }

                // Opening this item goes to the time-slot view with the SIGNUPOCCURRENCE command,
                // carrying the slot and occurrence IDs it needs. The occurrence begin and end
                // values are read with .Value, so each signup returned here must have both.
                calendarItems.Add(new CalendarItem
                {
                    ID = Guid.NewGuid().ToString(),
                    CalendarID = s.ActivityTypeID.Value.ToString(),
                    StartDate = s.OccurrenceBeginDateTime.Value,
                    EndDate = s.OccurrenceEndDateTime.Value,
                    Title = title,
                    ViewName = typeof(ActivityTimeSlotView.NiceView),
                    StateCommand = "SIGNUPOCCURRENCE",
                    Parameters = new ParameterDictionary()
                        .AddTo("ActivityTimeSlotID", s.ActivityTimeSlotID)
                        .AddTo("OccurrenceID", s.OccurrenceID)
                });
                
            }

            //events
            if (calendarIds.Contains(_EventsCalendarID))    //if this is our special "Events" calendar ID
            {
                var events = VolunteerEvent.App.GetForDateRange(startDate, endDate);

                // A null result from GetForDateRange is treated the same as no events.
                if (events != null)
                {
                    foreach (var e in events)
                    {
                        // Event items open the volunteer event view in EDIT state, passing the
                        // event ID and title.
                        calendarItems.Add(new CalendarItem
                        {
                            ID = Guid.NewGuid().ToString(),
                            CalendarID = _EventsCalendarID.ToString(),
                            StartDate = e.BeginDateTime,
                            EndDate = e.EndDateTime,
                            Title = e.Title,
                            ViewName = typeof(VolunteerEventView.NiceView),
                            StateCommand = "EDIT",
                            Parameters = new ParameterDictionary()
                                .AddTo("VolunteerEventID", e.VolunteerEventID)
                                .AddTo("VolunteerEventTitle", e.Title)
                        });
                    }
                }
            }


            return calendarItems;
        });

        public override List<Type> OperatingOnTypes
        {
            get
            {
                var l = new List<Type>();
                l.Add(typeof(VolunteerSignup));
                l.Add(typeof(ActivityTimeSlot));
                return l;
            }
        }

        public override string CalendarTitle => "Volunteers Signup Calendar";

        public override List<ContextMenuConfiguration> EventContextMenu => null;
    }
}
