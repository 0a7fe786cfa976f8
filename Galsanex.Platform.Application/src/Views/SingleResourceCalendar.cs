/*
 * Shows the bookings of one resource as a single calendar. The calendars method requires
 * ResourceID, loads that resource and returns one CalendarUI keyed by the bare resource GUID. The
 * items method uses ResourceID, or else the first GUID in "Calendars". It lists the occurrences
 * using the resource in the date window, widening each by the resource's setup and teardown
 * minutes. The layout and EmptyClickViewName overrides strip the toolbar and the click-to-add
 * view.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
    // Not registered as a public view...this shouldn't be available by default.
    public class SingleResourceCalendar : CalendarViewBase
    {
        public override string CalendarTitle
        {
            get
            {
                return "Single Resource Calendar";
            }
        }

        public override Type EmptyClickViewName { get { return null; } set { } } // Disable the click to add

        // Remove the view selector
        public override Galsanex.Common.Admin.Views.LayoutConfiguration Calendar
        {
            get
            {
                // Takes the base layout and clears only its TopToolbar before returning it.
                var config = base.Calendar;
                config.TopToolbar = null;

                return config;
            }
        }

        public override Galsanex.Common.Admin.Views.MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                return Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod((a) => 
                {
                    var resourceID = a.GetValueOr<Guid?>("ResourceID", null);

                    // Unlike the items method, which returns an empty list when no resource is
                    // found, this method throws when ResourceID is absent.
                    if (!resourceID.HasValue) throw new Exception("A ResourceID was not provided, I cannot continue!");

                    var resource = GalsanexCrudApplicationLogic<Resource, Data.tw_Resource, Resource.Full, Guid, Resource.App>.Get(resourceID.Value);

                    // The calendar ID is the plain resource GUID, so the items method can parse it
                    // back with new Guid.
                    var cals = new List<CalendarUI>()
                        {
                            new CalendarUI() { CalendarID = resource.ResourceID.ToString(), Color = "#994433", Title = resource.Title }
                        };

                    return cals;
                });
            }
        }

        public override Galsanex.Common.Admin.Views.MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod((p) => 
                    {
                        var resourceID = p.GetValueOr<Guid?>("ResourceID", null);

                        var items = new List<CalendarItem>();

                        // If the resourceID is still null, try to load the first calendar item that was passed in, otherwise error
                        if (!resourceID.HasValue)
                        {
                            // This fallback expects "Calendars" to be present and each entry to be
                            // a GUID string; "as string" yields null for any other type, and new
                            // Guid then throws.
                            var calendars = p.GetValueOr<object[]>("Calendars", null);
                            List<Guid> calendarIDs = new List<Guid>();
                            foreach (var calendar in calendars)
                            {
                                calendarIDs.Add(new Guid(calendar as string));
                            }

                            if (calendarIDs.Count == 0) return items;

                            // Only the first calendar ID is used; any others are ignored.
                            resourceID = calendarIDs[0];
                        }

                        if (!resourceID.HasValue) return items;

                        // Get items
                        var query = p.GetQueryModifiers();
                        // Without query dates the window runs from two months before to one month
                        // after UtcNow.
                        var start = query.StartDate == null ? DateTime.UtcNow.AddMonths(-2) : query.StartDate.Value;
                        var end = query.EndDate == null ? DateTime.UtcNow.AddMonths(1) : query.EndDate.Value;

                        var res = CalendarResource.GetListByDateRangeForResource(start, end, resourceID.Value);
                        foreach (var item in res.PagedData)
                        {
                            var description = new List<string>();
                            // Each occurrence is widened by the resource's setup and teardown
                            // times: an occurrence from 10:00 to 11:00 with 15 setup and 30
                            // teardown minutes shows from 9:45 to 11:30. The item ID is the
                            // occurrence ID.
                            items.Add(new CalendarItem()
                            {
                                ID = item.OccurrenceID.ToString(),
                                CalendarID = resourceID.Value.ToString(),
                                Title = item.Resource.Title,
                                Description = string.Format("Being used for {0}.", item.Occurrence.Title),
                                StartDate = item.Occurrence.BeginDateTime.AddMinutes(-item.Resource.DefaultSetupTime),
                                EndDate = item.Occurrence.EndDateTime.AddMinutes(item.Resource.DefaultTeardownTime),
                            });
                        }

                        return items;
                    });
            }
        }

        /// <summary>
        /// Names the resource and resource-occurrence join types.
        /// </summary>
        public override List<Type> OperatingOnTypes
        {
            get
            {
                var types = new List<Type>();

                types.Add(typeof(Resource));
                types.Add(typeof(ResourceJoinOccurrence));

                return types;
            }
        }

        // No context menu
        public override List<Galsanex.Common.Admin.Views.ContextMenuConfiguration> EventContextMenu { get { return null; } }
    }
}
