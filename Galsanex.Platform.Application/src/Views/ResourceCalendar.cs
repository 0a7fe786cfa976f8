/*
 * Shows resource bookings on a calendar. CalendarsMethodConfiguration turns each resource type
 * with attached resources into one calendar, keyed by the type's Guid as a string.
 * ItemsMethodConfiguration takes the Calendars values the client sends back, parses them as those
 * Guids, and loads occurrences in the requested date range. Each occurrence becomes one item on
 * its resource type's calendar.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

#endregion

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class ResourceCalendar
        : CalendarViewBase
    {
        public override string CalendarTitle
        {
            get
            {
                return "Resource Calendar";
            }
        }

        /// <summary>
        /// The getter always returns null, and the setter discards any value, so assigning this
        /// property has no effect.
        /// </summary>
        public override Type EmptyClickViewName
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override LayoutConfiguration Calendar
        {
            get
            {
                var baseClass = base.Calendar;
                // The base calendar layout is kept except for its top toolbar, which is cleared.
                baseClass.TopToolbar = null;
                return baseClass;
            }
        }

        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                return
                    MethodConfiguration.LambdaMethod(a =>
                    {
                        var typesWithResources =
                            Resource.App.GetTypesWithAttachedResources();

                        // A null list from GetTypesWithAttachedResources gives null here, not an
                        // empty list.
                        if (typesWithResources == null)
                            return null;

                        var calendars = new List<CalendarUI>();
                        foreach (var item in typesWithResources)
                        {
                            // CalendarID must be the plain Guid string, because the items method
                            // parses the selected calendars back with new Guid.
                            calendars.Add(new CalendarUI
                            {
                                CalendarID = item.ResourceTypeID.ToString(),
                                Color = item.Color,
                                Title = item.Title,
                                Description = item.Description
                            });
                        }

                        return calendars;
                    });
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration
                    .LambdaMethod(p =>
                    {
                        var items = new List<CalendarItem>();

                        var qm = p.GetQueryModifiers();
                        // With no dates in the query, the window runs from two months before now
                        // (UTC) to one month after it.
                        var start = (qm.StartDate == null) ? DateTime.UtcNow.AddMonths(-2) : qm.StartDate.Value;
                        var end = (qm.EndDate == null) ? DateTime.UtcNow.AddMonths(1) : qm.EndDate.Value;

                        var calendars = p
                            .GetValueOr<object[]>("Calendars");

                        // With no calendars selected, an empty list is returned without querying.
                        if (calendars == null || calendars.Length == 0)
                            return items;

                        var resourceTypesToFetch = new List<Guid>();
                        foreach(var calendar in calendars)
                        {
                            // An entry that is not a string becomes null, and new Guid(null)
                            // throws ArgumentNullException. A malformed string throws
                            // FormatException.
                            resourceTypesToFetch.Add(new Guid(calendar as string));
                        }

                        var result = CalendarResource.GetListByDateRange(start, end, resourceTypesToFetch.ToArray());

                        // Only PagedData is read from the result.
                        foreach(var item in result.PagedData)
                        {
                            // The bar includes setup and teardown time. An occurrence from 10:00
                            // to 11:00, with 15 minutes of setup and 30 of teardown, shows from
                            // 9:45 to 11:30.
                            items.Add(new CalendarItem
                            {
                                ID = item.OccurrenceID.ToString(),
                                CalendarID = item.ResourceType.ResourceTypeID.ToString(),
                                Title = item.Resource.Title,
                                Description = string.Format("Being used for {0}.", item.Occurrence.Title),
                                StartDate = item.Occurrence.BeginDateTime.AddMinutes(-1*item.Resource.DefaultSetupTime),
                                EndDate = item.Occurrence.EndDateTime.AddMinutes(item.Resource.DefaultTeardownTime)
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
                ops.Add(typeof(Resource));
                ops.Add(typeof(ResourceJoinOccurrence));
                return ops;
            }
        }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                // Events get no context menu.
                return null;
            }
        }
    }
}
