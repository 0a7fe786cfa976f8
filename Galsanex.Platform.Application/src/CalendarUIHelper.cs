/*
 * Builds lists of calendar items for the UI and renders events as iCalendar text and RSS XML.
 * GetEvents does the core work, and the four list methods call it with different visibility flags.
 * The two edit variants then point every item at EventView with an EDIT command. The feed
 * renderers take those CalendarItem lists and rebuild a CalendarEvent for each item. Each event is
 * rendered by ConvertToICS or ConvertToRSSItem, and the joined text is put into a calendar-level
 * template through {{Name}} placeholders. ConvertToICS changes the event passed to it when the
 * event is all-day, so the renderers hand it newly built events.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Net;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using AppData = Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Transactions;
using System.Data.SqlClient;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
  public partial class CalendarUIHelper
  {

    /// <summary>
    /// Calendar-level iCalendar wrapper, filled by TextHelper.PerformSimpleTemplating in
    /// ConvertCalendarToICS. {{Events}} sits directly before END:VCALENDAR, so each event block
    /// must end with its own line break.
    /// </summary>
    private const string _calendar_format =
      @"BEGIN:VCALENDAR
PRODID:-//Google Inc//Google Calendar 70.9054//EN
VERSION:2.0
CALSCALE:GREGORIAN
METHOD:PUBLISH
X-WR-CALNAME:{{CalendarName}}
X-WR-CALDESC:{{CalendarDescription}}
X-WR-RELCALID:{{CalendarID}}
{{Events}}END:VCALENDAR";

    /// <summary>
    /// RSS channel wrapper, filled in ConvertCalendarToRSS, where the title and description are
    /// HTML-encoded before insertion because they land in XML text.
    /// </summary>
    private const string _rss_calendar_format =
 @"<?xml version='1.0' encoding='UTF-8' ?>
<rss version='2.0'>
<channel>
<title>{{CalendarName}}</title>
<link>{{ClientLink}}</link>
<description>{{CalendarDescription}}</description>
{{Events}}</channel></rss>";

    public static List<CalendarItem> GetPublicEvents(List<Guid> Calendars, QueryModifier modifier = null)
    {
      // PublicOnly is true and the other three flags are false, so only public events are
      // requested.
      return GetEvents(Calendars, modifier, true, false, false, false);
    }

    public static List<CalendarItem> GetPublicEventsAndPrivateWithPermission(List<Guid> Calendars, QueryModifier modifier = null)
    {
      // Adds IncludeNonPublicWithPermission to the public filter; GetEventsFor decides which
      // non-public events the current permissions allow.
      return GetEvents(Calendars, modifier, true, true, false, false);
    }

    public static List<CalendarItem> GetEventsWithEdit(List<Guid> Calendars, QueryModifier modifier = null)
    {
      // All four flags are false; GetEventsFor decides what filtering that combination leaves.
      // Every item is then redirected from the public detail view to editing.
      var items = GetEvents(Calendars, modifier, false, false, false, false);
      foreach (var i in items)
      {
        i.ViewName = typeof(EventView);
        i.StateCommand = "EDIT";
      }

      return items;

    }

    public static List<CalendarItem> GetAllEventsWithEditForAdmin(List<Guid> Calendars, QueryModifier modifier = null)
    {
      // Requests every event regardless of visibility; resources are attached only when the client
      // setting is on, and GetEvents then shows them in the titles.
      var items = GetEvents(Calendars, modifier, false, false, true, ClientSettings.CalendarShowResourcesInAdmin.GetValue());

      foreach (var i in items)
      {
        i.ViewName = typeof(EventView);
        i.StateCommand = "EDIT";
      }

      return items;

    }

    /// <summary>
    /// Queries the occurrences for a date window and maps each one to a CalendarItem for the public
    /// detail view. A null or empty calendar list returns an empty list without querying.
    /// </summary>
    public static List<CalendarItem> GetEvents(List<Guid> Calendars, QueryModifier modifier, bool PublicOnly,
      bool IncludeNonPublicWithPermission,
      bool IncludeAllEventsRegardlessOfAnything,
      bool AttachResources)
    {
      var items = new List<CalendarItem>();

      // Each missing bound is defaulted on its own to one month before or after now, in UTC. With
      // no modifier, a call made mid-March queries mid-February to mid-April; a modifier with only
      // StartDate still ends one month ahead of now.
      DateTime startDate = (modifier == null || !(modifier.StartDate.HasValue)) ? DateTime.UtcNow.AddMonths(-1) : modifier.StartDate.Value;
      DateTime endDate = (modifier == null || !(modifier.EndDate.HasValue)) ? DateTime.UtcNow.AddMonths(1) : modifier.EndDate.Value;

      List<CalendarEvent> evs;

      if (Calendars == null || Calendars.Count == 0)
      {
        return items;
      }

      evs = CalendarJoinEvent.App.GetEventsFor(startDate, endDate, Calendars, PublicOnly, IncludeNonPublicWithPermission, IncludeAllEventsRegardlessOfAnything, AttachResources);

      foreach (var ev in evs)
      {
        // If the query yields the same OccurrenceID more than once, only the first row is kept, so
        // its CalendarID and CalendarTitle win. The check scans the whole list for every row.
        if (items.Where(x => x.ID == ev.OccurrenceID.ToString()).Count() > 0) continue;

        // A non-empty Resources value is appended to the title, so "Staff meeting" with Resources
        // "Room A" becomes "Staff meeting (Room A)". The description is cut to 215 characters with
        // a pointer to the full event.
        var item = new CalendarItem
        {
          ID = ev.OccurrenceID.ToString(),
          CalendarID = ev.CalendarID,
          CalendarTitle = ev.CalendarTitle,
          Title = ev.Title + (!String.IsNullOrEmpty(ev.Resources) ? String.Format(" ({0})", ev.Resources) : ""),
          Description = TextHelper.AbbreviateContentNoHTMLStrip(ev.Description, 215, "... (click event to read more)"),
          StartDate = ev.StartDate,
          EndDate = ev.EndDate,
          //it is a known issue that this named this way but returns a different time
          //the calendar start date and time zone needs to be locked so you can't 
          //set a different start date when the occurrence was created in a different
          //time zone
          StartDateUtcFormatted = String.Format("{0:yyyyMMddTHHmmssZ}", ev.StartDate),
          EndDateUtcFormatted = String.Format("{0:yyyyMMddTHHmmssZ}", ev.EndDate),

          ViewName = typeof(PublicEventCalendarView),
          StateCommand = "DETAIL",
          AllDay = ev.AllDay,
          Parameters = new ParameterDictionary()
                    .AddTo("EventID", ev.ParentID)
                    .AddTo("ParentSystemClassID", ev.ParentSystemClassID)
                    .AddTo("OccurrenceID", ev.OccurrenceID)
                    .AddTo("CalendarTitle", ev.CalendarTitle)
        };

        items.Add(item);

      }

      return items;
    }

    /// <summary>
    /// Fixed list of calendar event field names; it includes fields such as Color, Launch and
    /// LayoutCommand that GetEvents leaves unset.
    /// </summary>
    public static List<String> GetCalendarEventDataFields()
    {
      return new List<string> { "ID",
      "CalendarID", "CalendarTitle", "StartDate", "EndDate", "Title", "Description", "ViewName", 
        "StateCommand", "LayoutCommand", 
        "Parameters", "Color", "Launch", "StartOff", "AllDay", "HideByDefault" };
    }

    public static string ConvertToRSSItem(CalendarEvent ev)
    {
      // {0} is the start converted from the client time zone to UTC, written in RFC 822 style with
      // a literal GMT suffix. {2} and {3} take the title and description, which
      // ConvertCalendarToRSS has already HTML-encoded.
      string ev_format =
     @"<item>
<title>{2}</title>
<description>{3}</description>
<pubDate>{0} GMT</pubDate>
</item>
";

      return String.Format(ev_format,
                           DateTimeHelper.ConvertClientTimeToUTC(ev.StartDate, ClientSettings.Timezone.GetValue()).ToString("ddd, dd MMM yyyy HH:mm:ss"),
                           ev.EndDate,
                           ev.Title,
                           ev.Description,
                           ev.OccurrenceID);
    }

    /// <summary>
    /// Timed events are written with a literal Z suffix on StartDate and EndDate as given. All-day
    /// events are moved to the client time zone and written as DATE values.
    /// </summary>
    public static string ConvertToICS(CalendarEvent ev)
    {
      string ev_format =
    @"BEGIN:VCALENDAR
BEGIN:VEVENT
UID:{4}@vendor.example
DTSTART:{0:yyyyMMdd}T{0:HHmmss}Z
DTEND:{1:yyyyMMdd}T{1:HHmmss}Z
SUMMARY:{2}
DESCRIPTION:{3}
END:VEVENT
END:VCALENDAR
";

      // The dates are shifted before .Date is taken so that an all-day event falls on the client's
      // calendar day rather than the UTC day. The shift is written back into ev, so the caller's
      // object changes.
      if (ev.AllDay)
      {
        //needs to convert to client TZ
        ev.StartDate = ClientSettingsHelper.NormalizeToClientTimezone(ev.StartDate);
        ev.EndDate = ClientSettingsHelper.NormalizeToClientTimezone(ev.EndDate);


        // When start and end fall on the same client-local day, only DTSTART is emitted. An event
        // spanning several days also gets DTEND as a date.
        if (ev.StartDate.Date == ev.EndDate.Date)
          ev_format =
      @"BEGIN:VCALENDAR
BEGIN:VEVENT
UID:{4}@vendor.example
DTSTART;VALUE=DATE:{0:yyyyMMdd}
SUMMARY:{2}
DESCRIPTION:{3}
END:VEVENT
END:VCALENDAR
";
        else
          ev_format =
      @"BEGIN:VCALENDAR
BEGIN:VEVENT
UID:{4}@vendor.example
DTSTART;VALUE=DATE:{0:yyyyMMdd}
DTEND;VALUE=DATE:{1:yyyyMMdd}
SUMMARY:{2}
DESCRIPTION:{3}
END:VEVENT
END:VCALENDAR
";
      }


      // Argument positions match the template indexes: {0} start, {1} end, {2} title, {3}
      // description, {4} occurrence ID used in the UID.
      return String.Format(ev_format,
                            ev.StartDate,
                            ev.EndDate,
                            ev.Title,
                            ev.Description,
                            ev.OccurrenceID);
    }



    /// <summary>
    /// Turns UI items back into CalendarEvents and renders them into one calendar. Each c.ID must
    /// parse as a Guid, as GetEvents produces, and a null Title or Description throws on Replace.
    /// </summary>
    public static string ConvertCalendarToICS(CalendarFeed CalendarFeed, List<CalendarItem> Events)
    {
      StringBuilder buff = new StringBuilder();

      foreach (CalendarItem c in Events)
      {

        CalendarEvent ev = new CalendarEvent
        {
          Title = c.Title.Replace("\n", "<br/>"),
          Description = c.Description.Replace("\n", "<br/>"),
          StartDate = Convert.ToDateTime(c.StartDate),
          EndDate = Convert.ToDateTime(c.EndDate),
          OccurrenceID = new Guid(c.ID),
          AllDay = c.AllDay
        };

        // The per-event VCALENDAR wrapper lines are stripped so all events share one calendar,
        // whichever line ends the templates hold.
        string newString = System.Text.RegularExpressions.Regex.Replace(ConvertToICS(ev), "(BEGIN|END):VCALENDAR\r?\n", "");

        buff.Append(newString);
      }

      string c_format = _calendar_format;
      // The feed title, description and ID fill the wrapper; {{Events}} receives the concatenated
      // VEVENT blocks.
      string rendered_c_format = TextHelper.PerformSimpleTemplating(c_format, new ParameterDictionary
                                                        {
                                                          {"CalendarName",CalendarFeed.Title},
                                                          {"CalendarDescription",CalendarFeed.Description},
                                                          {"CalendarID",CalendarFeed.CalendarFeedID.ToString()},
                                                          {"Events",buff.ToString()},
                                                        });

      return rendered_c_format;
    }

    /// <summary>
    /// RSS version of the feed: titles and descriptions are HTML-encoded, and the dates are
    /// normalized to the client time zone before each item is rendered.
    /// </summary>
    public static string ConvertCalendarToRSS(CalendarFeed CalendarFeed, List<CalendarItem> Events)
    {
      StringBuilder buff = new StringBuilder();

      foreach (CalendarItem c in Events)
      {

        CalendarEvent ev = new CalendarEvent
        {
          Title = WebUtility.HtmlEncode(c.Title.Replace("\n", "<br/>")),
          Description = WebUtility.HtmlEncode(c.Description.Replace("\n", "<br/>")),
          StartDate = ClientSettingsHelper.NormalizeToClientTimezone(Convert.ToDateTime(c.StartDate)),
          EndDate = ClientSettingsHelper.NormalizeToClientTimezone(Convert.ToDateTime(c.EndDate)),
          OccurrenceID = new Guid(c.ID),
          AllDay = c.AllDay
        };

        string newString = ConvertToRSSItem(ev);

        buff.Append(newString);
      }

      string c_format = _rss_calendar_format;
      // FeedUrl removes every "/admin" from the admin URL and appends the feed path; it is empty
      // when no admin URL is set.
      string rendered_c_format = TextHelper.PerformSimpleTemplating(c_format, new ParameterDictionary
                                                        {
                                                          {"CalendarName",WebUtility.HtmlEncode(CalendarFeed.Title)},
                                                          {"CalendarDescription",WebUtility.HtmlEncode(CalendarFeed.Description)},
                                                          {"CalendarID",CalendarFeed.CalendarFeedID.ToString()},
                                                          {"Events",buff.ToString()},
                                                          {"ClientLink",ClientSettings.PublicWebsiteUrl.GetValue()},
                                                          {"FeedUrl",(!String.IsNullOrEmpty(ClientSettings.AdminUrl.GetValue()) ? ClientSettings.AdminUrl.GetValue().Replace("/admin","") + CalendarFeed.App.GetRSSCalendarFeedUrlFor(CalendarFeed.CalendarFeedID) : "")},
                                                        });

      return rendered_c_format;
    }


  }
}
