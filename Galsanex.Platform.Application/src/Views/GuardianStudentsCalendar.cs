/*
 * Shows course occurrences for a guardian's wards. The calendar list comes from
 * Guardian.App.GetWardsOfForCalendars. The items method parses each selected calendar ID as a
 * person Guid and loads course occurrences for those persons between the query bounds. Each
 * occurrence becomes an item under its person's calendar. The toolbar is cleared and
 * EmptyClickViewName stays null.
 */
#region using

using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

#endregion

namespace Galsanex.Platform.Application.Views
{
    public class GuardianStudentsCalendar
        : CalendarViewBase
    {
        public override LayoutConfiguration Calendar
        {
            get
            {
                var baseClass = base.Calendar;
                // Clears only the top toolbar of the base layout.
                baseClass.TopToolbar = null;
                return baseClass;
            }
        }

        public override Type EmptyClickViewName
        {
            get
            {
                return null;
            }
            // The setter ignores assignments, so the property stays null.
            set
            {
            }
        }

        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                return MethodConfiguration
                    .MethodInvoke(typeof(Guardian.App), "GetWardsOfForCalendars");
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration
                    .LambdaMethod(p =>
                    {
                        var calendars = p
                            .GetValueOr<object[]>("Calendars");

                        // No selected calendars means a null return before any lookup.
                        if (calendars == null || calendars.Length == 0)
                            return null;

                        var studentIDs = new List<Guid>();
                        foreach (var c in calendars)
                        {
                            // Calendar IDs must be Guid text, or the Guid constructor throws
                            // FormatException.
                            studentIDs.Add(new Guid(Convert.ToString(c)));
                        }

                        var qm = p.GetQueryModifiers();
                        // Missing bounds default to one month before and one month after the local
                        // current time.
                        var start = (qm.StartDate == null) ? DateTime.Now.AddMonths(-1) : (DateTime)qm.StartDate;
                        var end = (qm.EndDate == null) ? DateTime.Now.AddMonths(1) : (DateTime)qm.EndDate;
                        var occurrences = Course.App.GetForPersons(studentIDs, start, end);
                        var items = new List<CalendarItem>();
                        foreach(var o in occurrences)
                        {
                            // Item IDs are freshly random on every call. CalendarID is the
                            // occurrence's PersonID text, matching the Guid parsed from the
                            // calendar list.
                            items.Add(new CalendarItem
                            {
                                ID = Guid.NewGuid().ToString(),
                                CalendarID = o.PersonID.Value.ToString(),
                                StartDate = o.BeginDateTime,
                                EndDate = o.EndDateTime,
                                Title = o.Title
                            });
                        }

                        return items;
                    });
            }
        }

        public override List<Type> OperatingOnTypes
        {
            get
            {
                var ops = new List<Type>();
                ops.Add(typeof(Occurrence));
                ops.Add(typeof(Course));
                return ops;
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Student Calendar";
            }
        }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                return null;
            }
        }
    }
}
