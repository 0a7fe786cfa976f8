/*
 * Defines a public calendar view of events, recurrence rules and occurrences, built on
 * CalendarViewBase. The grid's items come from CalendarUIHelper and its calendars from
 * Calendar.App. Both are looked up by method name. Opening an event runs the DETAIL state: it
 * loads the event, flattens it with its metadata into one dictionary, and shows it in the
 * DETAILFORM layout. That layout renders the event's template text and a fieldset of export
 * buttons. Each button is bound by name to an action property here: single-event .ics, Google,
 * Yahoo, or an .ics of the event's occurrences, plus Close. State and layout commands, button
 * names and template field names are plain strings, so each must match its counterpart exactly.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Net;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Marked as a public view. Most of its properties return fixed values or read from
    /// TransformObject, the item currently being shown, and ignore assignments, so the class itself
    /// keeps almost no state.
    /// </summary>
    [PublicView]
    public class PublicEventCalendarView: CalendarViewBase
    {
        /// <summary>
        /// Stored as given, with no logic of its own; DoNotEncode is applied to it.
        /// </summary>
        [DataField,DoNotEncode]
        public string Url
        {
            get;set;
        }

        /// <summary>
        /// Plain stored value; it is one of the names listed in DetailForm's DataFields.
        /// </summary>
        [DataField]
        public string Resources
        {
            get;set;
        }
        #region Custom Virtual View Properties
        /// <summary>
        /// Always returns this same view type, so event editing is routed back here. The setter
        /// discards assignments, which keeps the value fixed even if the base or a caller sets it.
        /// </summary>
        public virtual Type EventEditViewName
        {
            get
            {
                return typeof(PublicEventCalendarView);
            }
            set
            {
                //do nothing.
            }
        }

        /// <summary>
        /// Fixed to "DETAIL", which matches the Command of the EventDetail state. Changing one
        /// without the other would stop events from opening their detail form. Assignments are
        /// ignored.
        /// </summary>
        public virtual string EventEditStateCommand
        {
            get
            {
                return "DETAIL";
            }
            set
            {
                //do nothing.
            }
        }

        /// <summary>
        /// Calendar items are fetched by invoking a static method by name, so renaming
        /// GetPublicEventsAndPrivateWithPermission on CalendarUIHelper breaks this only at run
        /// time.
        /// </summary>
        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(CalendarUIHelper),"GetPublicEventsAndPrivateWithPermission");
            }
        }

        /// <summary>
        /// The calendar list is resolved the same way, by method name on Calendar.App.
        /// </summary>
        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Calendar.App),"GetPublicAndWithPermission");
            }
        }

        /// <summary>
        /// Builds a new menu on every read. It has two top-level entries. The .ics children route
        /// back to this view with state commands EXPORTEVENT and EXPORTEVENTOCCURRENCES, the
        /// Command values of the ExportEvent and ExportEventOccurrences actions. The Google and
        /// Yahoo children only fill a URL template taken from the base class.
        /// </summary>
        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                var contextConfig = new List<ContextMenuConfiguration>();
                contextConfig.Add(new ContextMenuConfiguration()
                {
                    Title = "Add to My Calendar",
                    Children = new List<ContextMenuConfiguration>()
                    {
                        new ContextMenuConfiguration()
                        {
                            // IsFileDownload makes this entry a file download, which ExportEvent's
                            // GetDownloadData supplies as a single .ics file.
                            Title = "to iCal/Outlook",
                            ViewName = typeof(PublicEventCalendarView),
                            StateCommand = "EXPORTEVENT",
                            IsFileDownload = true
                        },
                        new ContextMenuConfiguration()
                        {
                            Title = "to Google Calendar",
                            UrlTemplate = CalendarViewBase.GetGoogleCalendarEventImportUrlString
                        },
                        new ContextMenuConfiguration()
                        {
                            Title = "to Yahoo Calendar",
                            UrlTemplate = CalendarViewBase.GetYahooCalendarEventImportUrlString
                        }
                    }
                });
                // Second entry: export the whole series from this occurrence on. It has only an
                // .ics option, since the URL-template exports carry a single event.
                contextConfig.Add(new ContextMenuConfiguration()
                {
                    Title = "Add this event and future occurrences to my calendar",
                    Children = new List<ContextMenuConfiguration>()
                    {
                        new ContextMenuConfiguration()
                        {
                            Title = "to iCal/Outlook (.ics File)",
                            ViewName = typeof(PublicEventCalendarView),
                            StateCommand = "EXPORTEVENTOCCURRENCES",
                            IsFileDownload = true
                        }
                    }
                });

                return contextConfig;
            }
        }

        /// <summary>
        /// Returns a new list of exactly three types on each call: Event, RecurrenceRule and
        /// Occurrence.
        /// </summary>
        public override List<Type> OperatingOnTypes
        {
            get
            {
                var types = new List<Type>();
                types.Add(typeof(Event));
                types.Add(typeof(RecurrenceRule));
                types.Add(typeof(Occurrence));
                
                return types;
            }
        }

        /// <summary>
        /// Fixed title; it does not come from the calendar being viewed.
        /// </summary>
        public override string CalendarTitle
        {
            get { return "Public Event Calendar"; }
        }

        /// <summary>
        /// Compact timestamp built from the "StartDate" value of the transform object. The "s"
        /// format yields yyyy-MM-ddTHH:mm:ss. Removing dashes and colons and appending Z gives
        /// yyyyMMddTHHmmssZ, for example 14:30:00 becomes 143000 in the time part. The date value
        /// is formatted as it stands; it is not converted first. When StartDate is null, the result
        /// is an empty string rather than null.
        /// </summary>
        [DataField]
        public string StartDateUtcFormatted
        {
            get 
            { 
                var date = GetFromTransformObject<DateTime?>("StartDate");
                if (date != null)
                {
                    var dateString = String.Format("{0:s}", date.Value);
                    dateString = dateString.Replace("-", "").Replace(":", "") + "Z";
                    return dateString;
                }

                return "";
            }
            set
            {
                //do nothing.
            }
        }

        /// <summary>
        /// Same transformation as StartDateUtcFormatted, applied to "EndDate".
        /// </summary>
        [DataField]
        public string EndDateUtcFormatted
        {
            get
            {
                var date = GetFromTransformObject<DateTime?>("EndDate");
                if (date != null)
                {
                    var dateString = String.Format("{0:s}", date.Value);
                    dateString = dateString.Replace("-", "").Replace(":", "") + "Z";
                    return dateString;
                }

                return "";
            }
            set
            {
                //do nothing.
            }
        }

        /// <summary>
        /// Read live from PermissionHelper on every access, so it reflects the current request;
        /// assignments are ignored.
        /// </summary>
        [DataField]
        public bool LoggedIn
        {
            get
            {
                return PermissionHelper.LoggedIn;
            }
            set
            {
                //do nothing.
            }
        }
        #endregion

        #region Detail Data
        /// <summary>
        /// Hidden data field, stored as assigned.
        /// </summary>
        [DataField,Hidden]
        public Guid EventOccurrenceID
        {
            get;set;
        }

        /// <summary>
        /// Stored as given; DoNotEncode is applied here and to Description.
        /// </summary>
        [DataField,DoNotEncode]
        public string Title
        {
            get;set;
        }

        [DataField,DoNotEncode]
        public string Description
        {
            get;set;
        }

        [DataField,Hidden]
        public Guid EventID
        {
            get;set;
        }

        /// <summary>
        /// Event duration as an "HHMM" string. Example: start 09:00 and end 10:30 gives a 1.5 hour
        /// difference, so hours = 1. Minutes = floor(90 - 60) = 30, and the result is "0130". Hours
        /// are not capped at 24, so a 26 hour event gives "2600". Returns null when the transform
        /// object is not a CalendarEvent.
        /// </summary>
        [DataField]
        public string Difference
        {
            get
            {
                var calEvent = TransformObject as CalendarEvent;
                if (calEvent != null)
                {
                    var diff = calEvent.EndDate - calEvent.StartDate;
                    var hours = (int)Math.Floor(diff.TotalHours);
                    var minutes = (int)Math.Floor(diff.TotalMinutes - (hours * 60));
                    return String.Format("{0:00}{1:00}", hours, minutes);
                }
                return null;
            }
        }
        #endregion
        #region Template Data
        /// <summary>
        /// Copies the event's FinishedContentTemplates key by key into a fresh ParameterDictionary,
        /// so callers get a separate container. An empty dictionary is returned when there is no
        /// CalendarEvent or no templates, never null. Assignments are ignored.
        /// </summary>
        [Hidden]
        public ParameterDictionary ContentFileInformation
        {
            get
            {
                var calEvent = TransformObject as CalendarEvent;
                if (calEvent != null)
                {
                    if (calEvent.FinishedContentTemplates != null && calEvent.FinishedContentTemplates.Count > 0)
                    {
                        var info = new ParameterDictionary();
                        foreach (var key in calEvent.FinishedContentTemplates.Keys)
                            info.Add(key, calEvent.FinishedContentTemplates[key]);

                        return info;
                    }
                }

                return new ParameterDictionary();
            }
            set
            {
                //do nothing.
            }
        }

        /// <summary>
        /// Returns the event's own MetaData dictionary instance, not a copy. Only when the
        /// transform object is not a CalendarEvent does it return a new empty dictionary.
        /// </summary>
        [DataField,Hidden]
        public Dictionary<string, object> MetaData
        {
            get
            {
                var calEvent = TransformObject as CalendarEvent;
                if (calEvent != null)
                {
                    return calEvent.MetaData;
                }
                return new Dictionary<string, object>();
            }
            set
            {
                //do nothing.
            }
        }
        
        [DataField,TemplateField]
        public string TemplateText
        {
            get;set;
        }

        /// <summary>
        /// Lazily cached time zone for TimeZoneInfoForExport; it is filled on first read and then
        /// reused for the life of this view instance.
        /// </summary>
        private TimeZoneInfo _timezone = null;

        /// <summary>
        /// Fixed HTML horizontal rule placed under the template text in DetailForm. The template
        /// fields below are also fixed markup, referenced from the layouts by their property names.
        /// </summary>
        [TemplateField]
        public string Separator
        {
            get
            {
                return "<div class=\"tw-separator\" style='clear:both;height:25px;border-bottom:solid 1px #999;margin:5px 0 10px 0;'>&nbsp;</div>";
            }
        }

        [TemplateField]
        public string ExportSeparator
        {
            get 
            {
                return "<hr width=\"90%\"/>";
            }
        }

        [TemplateField]
        public string AddExportFieldsetSeparator
        {
            get 
            {
                return "<div class=\"tw-add-export-separator\" style='clear:both;border-bottom:solid 1px #999;margin:1px 20px 10px 20px;'>&nbsp;</div>";
            }
        }

        [TemplateField]
        public string ExportAllDescription
        {
            get 
            {
                return "<div class=\"tw-export-all-description\">Export this and all future occurrences of this event to Outlook:</div>";
            }
        }

        /// <summary>
        /// The double-brace date placeholders stay in the returned string. They are left for
        /// template rendering to fill with StartDate and EndDate.
        /// </summary>
        [TemplateField]
        public string ExportSingleDescription
        {
            get
            {
                return "<div class=\"tw-export-single-description\" style='margin-bottom: 10px'>{{date StartDate \"m/d/Y g:ia\"}} to {{date EndDate \"m/d/Y g:ia\"}}<br/>Add this event to:</div>";
            }
        }

        /// <summary>
        /// Uses Timezone.GetValue() when it yields a zone, otherwise the server's local zone.
        /// StandardName is shown even while daylight saving is in effect. The export separator rule
        /// is appended to the same string.
        /// </summary>
        [TemplateField]
        public string TimeZoneInfoForExport
        {
            get 
            {
                if (_timezone == null)
                    _timezone = Timezone.GetValue() ?? TimeZoneInfo.Local;

                return String.Format("Times are in {0}<hr width=\"90%\"/>", _timezone.StandardName);
            }
        }
        #endregion
        #region Custom States
        //EventEdit Configurations
        public virtual StateConfiguration EventDetail
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "DETAIL",
                    LayoutCommand = "DETAILFORM",
                    OperatingOnTypes = new List<Type>(){typeof(Event)},
                    Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) => {
                        // Event details are fetched by method name on CalendarUIHelper, with the
                        // request parameters passed straight through.
                        var actual = MethodConfiguration.MethodInvoke(typeof(CalendarUIHelper),"GetEventDetails").Invoke(p);
                        var calEvent = actual as CalendarEvent;
                        // Wraps the result in a ParameterDictionary so that template and form
                        // bindings can read event fields and metadata keys from one flat
                        // dictionary.
                        var wrappedEvent = new ParameterDictionary(calEvent);
                        
                        if(calEvent != null && calEvent.MetaData != null)
                        {
                            // MetaData is merged into the wrapper only after wrapping, so metadata
                            // keys sit beside the event's own fields. This is skipped when the
                            // event or its metadata is null.
                            wrappedEvent.ApplyDictionary(calEvent.MetaData);
                        }

                        // Set last so CalendarTitle always reflects the request parameter, and is
                        // null when the request has none.
                        wrappedEvent["CalendarTitle"] = p.GetValueOr<string>("CalendarTitle", null);

                        // The state expects a list, so the single event is returned as a
                        // one-element list.
                        return new List<object>() { wrappedEvent };
                    })
                };
            }
        }
        #endregion
        #region Custom Layouts
        /// <summary>
        /// Starts from the base class layout and removes its top toolbar, leaving the public
        /// calendar without the base toolbar.
        /// </summary>
        public override LayoutConfiguration Calendar
        {
            get
            {
                var layout = base.Calendar;
                layout.TopToolbar = null;
                return layout;
            }
        }
        
        /// <summary>
        /// Form for the DETAILFORM layout command. DataFields lists every name the detail data may
        /// carry, several of them properties of this view, and ends with "*". Items renders the
        /// event's template text, then the separator, then the shared export and close controls.
        /// </summary>
        public virtual LayoutConfiguration DetailForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "DETAILFORM",
                    Size = SizeConfiguration.Box(500, 600),
                    Label = LabelConfiguration.TextOnly("{{Title}}"),
                    ListenForDataChanges = true,
                    DataFields = new List<String>(){ "EventID", "ParentID", "ParentSystemClassID","ContentFileInformation", "MetaData", "StartDate", 
                        "EndDate", "TemplateText", "Title", "Description", "Difference", "LoggedIn", "StartDateUtcFormatted", "EndDateUtcFormatted",
                        "CalendarTitle", "StartDateTimeString", "EndDateTimeString", "StartTimeString", "EndTimeString", "StartDateString", "EndDateString", "Resources",
                        "*"
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("TemplateText", true),
                        FieldConfiguration.TemplateField("Separator"),
                        GetCloseAndExportControls()
                    }
                };
            }
        }

        /// <summary>
        /// Static so other views can reuse the same controls. Each Button name must match an
        /// ActionConfiguration property on the view (ExportEvent, ExportGoogle, ExportYahoo,
        /// ExportEventOccurrences, Close). Each TemplateField name must match a TemplateField
        /// property. The export fieldset starts collapsed.
        /// </summary>
        public static LayoutFieldConfiguration GetCloseAndExportControls()
        {
            return ContainerConfiguration.Horizontal(
                SizeConfiguration.Anchor95AndHeight(140),
                new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Fieldset("Add to My Calendar",
                        new FieldSetConfiguration(){
                            Size = SizeConfiguration.FlexValue(5),
                            Collapsed = true,
                            Collapsible = true,
                            CssClass = "tw-add-to-cal-wrapper",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("TimeZoneInfoForExport").WithCssClass("tw-add-to-cal-time-zone"),
                                ContainerConfiguration.Horizontal(
                                    SizeConfiguration.AnchorAndHeight(98, 26),
                                    new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.TemplateField("ExportSingleDescription").WithSize(SizeConfiguration.FlexValue(14))
                                    }
                                ),
                                ContainerConfiguration.Horizontal(
                                    SizeConfiguration.AnchorAndHeight(98, 26),
                                    new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.Button("ExportEvent").WithSize(SizeConfiguration.FlexValue(2)),
                                        FieldConfiguration.Button("ExportGoogle").WithSize(SizeConfiguration.FlexValue(2)),
                                        FieldConfiguration.Button("ExportYahoo").WithSize(SizeConfiguration.FlexValue(2)),
                                    }
                                ).WithCssClass("tw-add-to-cal-options"),
                                FieldConfiguration.TemplateField("ExportSeparator"),
                                ContainerConfiguration.Horizontal(
                                    SizeConfiguration.AnchorAndHeight(98, 26),
                                    new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.TemplateField("ExportAllDescription").WithSize(SizeConfiguration.FlexValue(14))
                                    }
                                ),
                                ContainerConfiguration.Horizontal(
                                    SizeConfiguration.AnchorAndHeight(98, 26),
                                    new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.Button("ExportEventOccurrences").WithSize(SizeConfiguration.FlexValue(5)),
                                    }
                                ).WithCssClass("tw-add-to-cal-outlook"),
                                FieldConfiguration.TemplateField("AddExportFieldsetSeparator"),
                            }
                        }
                    ),
                    ContainerConfiguration.Horizontal(
                        SizeConfiguration.AnchorValue(100),
                        new List<LayoutFieldConfiguration>(){
                            FieldConfiguration.Button("Close").WithSize(SizeConfiguration.FlexValue(1))
                        }
                    ).WithCssClass("tw-cal-event-close")
                }
            ).WithCssClass("tw-cal-event-close-and-export-wrapper");
        }
        #endregion
        #region Custom Actions
        /// <summary>
        /// Opens a Google Calendar import URL built from the base template. A selected item is
        /// required, so the template has an event to fill from.
        /// </summary>
        public ActionConfiguration ExportGoogle
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "EXPORTGOOGLE",
                    UrlTemplate = CalendarViewBase.GetGoogleCalendarEventImportUrlString,
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextAndIcon("Export to Google Calendar", "tw-icon-export")
                };
            }
        }
        
        /// <summary>
        /// Same as ExportGoogle but uses the Yahoo URL template.
        /// </summary>
        public ActionConfiguration ExportYahoo
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "EXPORTYAHOO",
                    UrlTemplate = CalendarViewBase.GetYahooCalendarEventImportUrlString,
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextAndIcon("Export to Yahoo Calendar", "tw-icon-export")
                };
            }
        }

        /// <summary>
        /// Downloads one .ics file. It reuses EventDetail's Method to load the event, then
        /// GetDownloadData turns the first result into iCalendar text.
        /// </summary>
        public virtual ActionConfiguration ExportEvent
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "EXPORTEVENT",
                    Label = LabelConfiguration.TextAndIcon("Export to Outlook/iCal", "tw-icon-export"),
                    Method = EventDetail.Method,
                    IsFileDownload = true,
                    DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension(".ics"),
                    DownloadFilename = "calendar-event.ics",
                    GetDownloadData = (ResultConfiguration result) => 
                    {
                        // Only the first item in the result list is used: it either returns bytes
                        // or hits the break. A missing list, an empty list, or a first item that
                        // is neither a CalendarEvent nor a Dictionary<string, object> yields an
                        // empty byte array.
                        if (result.List != null)
                        {
                            foreach (var item in result.List)
                            {
                                var calEvent = item as CalendarEvent;
                                var calEventDict = item as Dictionary<string, object>;
                                // Items that are Dictionary<string, object> rather than
                                // CalendarEvent are copied onto a new CalendarEvent so
                                // ConvertToICS can read them.
                                if(calEvent == null && calEventDict != null) {
                                    calEvent = new CalendarEvent();
                                    calEvent.ApplyDictionary(calEventDict);
                                }
                                if(calEvent != null)
                                {
                                    string icsText = CalendarUIHelper.ConvertToICS(calEvent);
                                    // The text is encoded as UTF-8; this UTF8Encoding constructor
                                    // emits no byte order mark, so the file starts directly with
                                    // the calendar text.
                                    UTF8Encoding encoding = new UTF8Encoding();
                                    byte[] bytes = encoding.GetBytes(icsText);
                                    return bytes;
                                }
                                break;
                            }
                        }
                        //empty string.
                        return new byte[0];
                    }
                };
            }
        }

        /// <summary>
        /// Exports the event's occurrences as one .ics file. The Method picks the parent event and
        /// a date range; GetDownloadData merges the resulting occurrences into a single calendar.
        /// </summary>
        public virtual ActionConfiguration ExportEventOccurrences
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "EXPORTEVENTOCCURRENCES",
                    Label = LabelConfiguration.TextAndIcon("Export all to Outlook", "tw-icon-export"),
                    Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                        {
                            // At least one of OccurrenceID or ParentID must be supplied. ParentID
                            // wins when both are present, and OccurrenceID is used only to look up
                            // the parent.
                            var eventOccurrenceId = p.GetValueOr<Guid>("OccurrenceID", Guid.Empty);
                            var eventId = p.GetValueOr<Guid>("ParentID", Guid.Empty);
                            if (eventOccurrenceId == Guid.Empty && eventId == Guid.Empty)
                                throw new Exception("Exporting event occurrences requires an EventOccurrenceID or ParentID!");
                            
                            if (eventId == Guid.Empty)
                            {
                                var occurrence = Occurrence.App.Get(eventOccurrenceId);
                                if (occurrence != null)
                                    eventId = occurrence.ParentID;
                                else
                                    throw new Exception("The event occcurrence specified by " + eventOccurrenceId.ToString() + " does not exist!");
                            }
                            
                            // If neither bound is given, the range starts at the current UTC time
                            // with no end, which covers the "this and future occurrences" case. If
                            // either bound is given, both are passed as they are, including a null
                            // end.
                            var beginDateTime = p.GetValueOr<DateTime?>("BeginDateTime", null);
                            var endDateTime = p.GetValueOr<DateTime?>("EndDateTime", null);
                            if(beginDateTime == null && endDateTime == null) beginDateTime = DateTime.UtcNow;
                            
                            return Occurrence.App.GetListByDateRangeAndEvent(eventId, beginDateTime, endDateTime);
                        }
                    ),
                    IsFileDownload = true,
                    DownloadMimeType = MimeTypes.GetMimeTypeByFileExtension(".ics"),
                    DownloadFilename = "calendar-event.ics",
                    GetDownloadData = (ResultConfiguration result) => 
                    {
                        // Each occurrence is mapped to a CalendarEvent using only title,
                        // description, begin and end. Its VCALENDAR wrapper lines are removed so
                        // the pieces can be joined. The removal matches only those exact lines
                        // ending in CRLF.
                        var allICSData = "";
                        if (result.List != null)
                        {
                            foreach (var item in result.List)
                            {
                                Occurrence occurrence = item as Occurrence;
                                var calEvent = new CalendarEvent() { Title = occurrence.Title, Description = occurrence.Description, StartDate = occurrence.BeginDateTime, EndDate = occurrence.EndDateTime };
                                string icsText = CalendarUIHelper.ConvertToICS(calEvent);
                                icsText = icsText.Replace("BEGIN:VCALENDAR\r\n","").Replace("END:VCALENDAR\r\n","");
                                allICSData += icsText;
                            }
                        }

                        // The joined events are rewrapped in one VCALENDAR. An empty or missing
                        // list still produces a calendar with just the wrapper lines.
                        string compiledICS = String.Format("BEGIN:VCALENDAR\r\n{0}END:VCALENDAR\r\n", allICSData);
                        UTF8Encoding encoding = new UTF8Encoding();
                        byte[] bytes = encoding.GetBytes(compiledICS);
                        return bytes;
                    }
                };
            }
        }
        
        /// <summary>
        /// Standard close action from ActionLibrary; it is bound to the Close button by its
        /// property name.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Close");
            }
        }
        #endregion
    }

}
