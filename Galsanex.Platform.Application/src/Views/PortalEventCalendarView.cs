/*
 * Public event calendar. Both calendars and items come from static methods that are named by
 * string and invoked by name. Events get a context menu for adding one event, or the event with
 * its future occurrences, to an external calendar. The view operates on events, recurrence rules
 * and occurrences.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class PortalEventCalendarView : CalendarViewBase
    {
        /// <summary>
        /// The getter always returns PublicEventCalendarView and the setter ignores its value; only
        /// an override changes it.
        /// </summary>
        public virtual Type EventEditViewName
        {
            get
            {
                return typeof(PublicEventCalendarView);
            }
            set
            {
            }
        }

        /// <summary>
        /// Always DETAIL; assignments are discarded.
        /// </summary>
        public virtual string EventEditStateCommand
        {
            get
            {
                return "DETAIL";
            }
            set
            {
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                // The target method is named by string, so the compiler will not catch a rename of
                // it.
                return MethodConfiguration.MethodInvoke(typeof(CalendarUIHelper), "GetPublicEventsAndPrivateWithPermission");
            }
        }

        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Calendar.App), "GetPublicAndWithPermission");
            }
        }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                List<ContextMenuConfiguration> conts = new List<ContextMenuConfiguration>();

                // Single-event export: the iCal/Outlook entry downloads a file from the
                // EXPORTEVENT state, and the Google and Yahoo entries fill the base class URL
                // templates.
                conts.Add(new ContextMenuConfiguration {
                    Title = "Add to My Calendar",
                    Children = new List<ContextMenuConfiguration> {
                        new ContextMenuConfiguration {
                            Title = "to iCal/Outlook",
                            ViewName = typeof(PublicEventCalendarView),
                            StateCommand = "EXPORTEVENT",
                            IsFileDownload = true
                        },
                        new ContextMenuConfiguration {
                            Title = "to Google Calendar",
                            UrlTemplate = CalendarViewBase.GetGoogleCalendarEventImportUrlString
                        },
                        new ContextMenuConfiguration {
                            Title = "to Yahoo Calendar",
                            UrlTemplate = CalendarViewBase.GetYahooCalendarEventImportUrlString
                        }
                        
                    }
                });
                // The recurring export offers only a file download, through the
                // EXPORTEVENTOCCURRENCES state; no URL template is given.
                conts.Add(new ContextMenuConfiguration
                {
                    Title = "Add this event and future occurrences to my calendar",
                    Children = new List<ContextMenuConfiguration> {
                        new ContextMenuConfiguration {
                            Title = "to iCal/Outlook (.ics File)",
                            ViewName = typeof(PublicEventCalendarView),
                            StateCommand = "EXPORTEVENTOCCURRENCES",
                            IsFileDownload = true
                        }
                    }
                });

                return conts;
            }
        }

        public override List<Type> OperatingOnTypes
        {
            get
            {
                // A new list on each read; the Items state passes it on as its OperatingOnTypes.
                List<Type> types = new List<Type>();

                types.Add(typeof(Event));

                types.Add(typeof(Galsanex.Platform.Application.RecurrenceRule));

                types.Add(typeof(Occurrence));

                return types;
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Event Calendar";
            }
        }
    }
}
