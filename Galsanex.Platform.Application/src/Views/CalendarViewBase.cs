/*
 * Abstract calendar view configuration that subclasses fill in with the methods that load
 * calendars and events, the types those events touch, a title and an event context menu. From
 * these the base builds two states, CALENDARS for loading calendars and POPULATE for loading
 * items, and both name the CALENDAR layout. That layout is the Calendar form built here, which
 * wraps a single calendar field. Every property getter builds new objects on each read, so a
 * subclass may change what it gets back without affecting later reads. It also holds URL templates
 * for sending an event to Google or Yahoo calendars.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public abstract class CalendarViewBase : ViewConfiguration
    {
        public abstract MethodConfiguration CalendarsMethodConfiguration { get; }
        public abstract MethodConfiguration ItemsMethodConfiguration { get; }
        public abstract List<Type> OperatingOnTypes { get; }
        public abstract string CalendarTitle { get; }
        public abstract List<ContextMenuConfiguration> EventContextMenu { get; }

        [DoNotEncode]
        [DataField]
        public string Description { get; set; }

        #region Settings

        /// <summary>
        /// The getter always returns null and the setter discards its value, so empty-click
        /// navigation stays off unless a subclass overrides this.
        /// </summary>
        public virtual Type EmptyClickViewName
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Same pattern as EmptyClickViewName: always null here, and only an override can supply a
        /// state command.
        /// </summary>
        public virtual string EmptyClickStateCommand
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public virtual bool ShowToolbar { get; set; } 

        public virtual string EmptyClickLayoutCommand { get; set; }

        public virtual bool HideFeeds { get; set; } 

        /// <summary>
        /// Returned as a fixed string; tokens in double braces, such as {{Title}} and
        /// {{StartDateUtcFormatted}}, name event values, and PortalEventCalendarView passes the
        /// string as a context menu UrlTemplate.
        /// </summary>
        public static string GetGoogleCalendarEventImportUrlString
        {
            get
            {
                return
                    "https://www.google.com/calendar/event?action=TEMPLATE&sprop=www.calendar-host.example&text={{Title}}&dates={{StartDateUtcFormatted}}/{{EndDateUtcFormatted}}&details={{Description}}";
            }
        }


        /// <summary>
        /// Like the Google template, but it sends a start plus a {{Difference}} duration token
        /// instead of an end date.
        /// </summary>
        public static string GetYahooCalendarEventImportUrlString
        {
            get
            {
                return "https://calendar.yahoo.com/?v=60&DUR={{Difference}}&ST={{StartDateUtcFormatted}}&TITLE={{Title}}&DESC={{Description}}";
            }
        }


        
        #endregion

        #region State Configurations

        /// <summary>
        /// Link to the feed view's FEEDS state, shown with its FEEDSFORM layout.
        /// </summary>
        public ViewLinkConfiguration ViewFeeds
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(CalendarFeedView.NiceView),
                    Command = "FEEDS",
                    LayoutCommand = "FEEDSFORM"
                };
            }
        }

        /// <summary>
        /// Its command matches the CalendarStateCommand set in the Calendar layout, which ties the
        /// calendar field back to this state.
        /// </summary>
        public StateConfiguration Calendars
        {
            get
            {
                return new StateConfiguration {
                    Command = "CALENDARS",
                    LayoutCommand = "CALENDAR",
                    Method = CalendarsMethodConfiguration

                };
            }
        }

        /// <summary>
        /// Uses the same CALENDAR layout as Calendars but runs the items method, and it asks for
        /// dates to be passed on without conversion to the client's UTC offset.
        /// </summary>
        public StateConfiguration Items
        {
            get
            {
                return new StateConfiguration {
                    Command = "POPULATE",
                    LayoutCommand = "CALENDAR",
                    Method = ItemsMethodConfiguration,
                    OperatingOnTypes = OperatingOnTypes,
                    DoNotConvertDatesForClientUtcOffset = true
                };
            }
        }

        /// <summary>
        /// Calendar layout lives inside the Calendar state
        /// </summary>
        public virtual LayoutConfiguration Calendar
        {
            get
            {
                // The calendar field names this view's own runtime type, so a subclass's states
                // are the ones it points at.
                CalendarConfiguration calLayout = new CalendarConfiguration
                {
                    CalendarViewName = this.GetType(),
                    CalendarStateCommand = "CALENDARS",
                    EventContextMenu = this.EventContextMenu,
                    ShowToolbar = this.ShowToolbar,
                    HideFeeds = this.HideFeeds
                };

                // Anonymous users get none of the three empty-click settings, so they stay unset
                // on the field whatever the subclass returns.
                if (PermissionHelper.LoggedIn)
                {
                    calLayout.EmptyClickViewName = this.EmptyClickViewName;
                    calLayout.EmptyClickStateCommand = this.EmptyClickStateCommand;
                    calLayout.EmptyClickLayoutCommand = this.EmptyClickLayoutCommand;
                }

                FormConfiguration formConfig = new FormConfiguration
                {
                    LayoutCommand = "CALENDAR",
                    Label = LabelConfiguration.TextOnly(CalendarTitle),
                    PanelLayout = "fit", // do not change, calendars from certain views inside of this view may try to change this to "anchor"
                    DataFields = CalendarUIHelper.GetCalendarEventDataFields(),
                    ListenForDataChanges = true,
                    CssClass = "tw-view-calendar",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        calLayout
                    }
                };

                return formConfig;
            }
        }

        #endregion

    }
}
