/*
 * Answers JSON API requests that are routed by module and action. The route handler sets
 * RequestContext before ProcessRequest runs, and every read comes from it rather than from the
 * context argument. Under module "events", "latest" lists the next events of one public calendar,
 * "latest_feed" lists those of a calendar feed, and "detail" returns one occurrence with its
 * template filled in; any module accepts action "echo". Each branch serializes its result with
 * SimpleJSON, writes it and ends the response.
 */
using System.Linq;
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Serialization;

using Galsanex.Platform.Application.ClientSettings;
using System.Web.Routing;
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Handlers
{
    public class GalsanexAPIHandler : IHttpHandler
    {
        /// <summary>
        /// False, so a new instance is needed for each request, which fits the per-request
        /// RequestContext held in a property.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        public RequestContext RequestContext { get; set; }

        public void ProcessRequest(System.Web.HttpContext context)
        {
            var rc = this.RequestContext;
            var response = rc.HttpContext.Response;

            // Both values are read with "as string", so a missing route value gives null and
            // matches none of the cases below.
            var module = rc.RouteData.Values["module"] as string;
            var action = rc.RouteData.Values["action"] as string;

            var QueryString = rc.HttpContext.Request.QueryString;

            // Added before any branch, so every response, even one that matches no action, allows
            // requests from any origin.
            response.Headers.Add("Access-Control-Allow-Origin", "*");

            switch (module)
            {
                case "events":
                    if (action == "latest")
                    {
                        // The Guid constructor throws when "cal" is missing or malformed, so such
                        // a request fails rather than returning an empty list.
                        var cal = new Guid(QueryString["cal"]);

                        //cutoff period -- EXPRESSED IN DAYS (from TODAY) that will determine hte cutoff
                        //for events to be included. This prevents us from pulling the next 50 events that are in
                        //5000 years..... not realistic.
                        var days = QueryString["cutoffdays"];
                        // Defaults to 365 days when cutoffdays is absent or empty. Convert.ToInt32
                        // throws on a non-numeric value, and a negative value puts EndDate before
                        // StartDate.
                        int iDays = 365;
                        if (!string.IsNullOrEmpty(days))
                            iDays = Convert.ToInt32(days);

                        var n = QueryString["count"];
                        // Defaults to five events. With count=3 at most three are returned, and
                        // Take returns fewer when the window holds fewer.
                        int count = 5;
                        if (!string.IsNullOrEmpty(n))
                            count = Convert.ToInt32(n);

                        // The window runs forward from the current UTC time, so with the default
                        // of 365 it ends one year after the request.
                        var qm = new QueryModifier()
                        {
                            StartDate = DateTime.UtcNow,
                            EndDate = DateTime.UtcNow.AddDays(iDays)
                        };

                        var ids = new List<Guid>() { cal };
                        // GetPublicEvents takes a list of calendar IDs, so the single requested
                        // calendar is wrapped in a one-item list.
                        var events = CalendarUIHelper.GetPublicEvents(ids, qm);

                        // Sorting happens before Take, so the earliest events in the window are
                        // the ones kept.
                        var calendarItems = (from x in events.OrderBy(x => x.StartDate).Take(count)
                                             select new SimpleCalendarItem
                                             {
                                                 // BeginDateTime and EndDateTime use the sortable "s"
                                                 // pattern on the raw dates. The Client fields are
                                                 // converted to the client time zone and split into
                                                 // the current culture's short date ("d") and short
                                                 // time ("t").
                                                 OccurrenceID = x.ID,
                                                 Title = x.Title,
                                                 TemplatedDescription = null,
                                                 Link = x.Link,
                                                 Description = x.Description,
                                                 BeginDateTime = string.Format("{0:s}", x.StartDate),
                                                 EndDateTime = string.Format("{0:s}", x.EndDate),
                                                 BeginDateClient = string.Format("{0:d}", Convert.ToDateTime(x.StartDate).NormalizeToClientTimezone()),
                                                 EndDateClient = string.Format("{0:d}", Convert.ToDateTime(x.EndDate).NormalizeToClientTimezone()),
                                                 BeginTimeClient = string.Format("{0:t}", Convert.ToDateTime(x.StartDate).NormalizeToClientTimezone()),
                                                 EndTimeClient = string.Format("{0:t}", Convert.ToDateTime(x.EndDate).NormalizeToClientTimezone())
                                             }).ToList();

                        response.Write(SimpleJSON.Serialize(calendarItems));
                        // In ASP.NET, Response.End stops the request by raising a thread abort.
                        // That is what keeps execution from reaching the latest_feed and detail
                        // checks that follow, since this if is not chained to them with else.
                        response.End();
                    }

                    if (action == "latest_feed")
                    {
                        var feed = new Guid(QueryString["feed"]);

                        //cutoff period -- EXPRESSED IN DAYS (from TODAY) that will determine hte cutoff
                        //for events to be included. This prevents us from pulling the next 50 events that are in
                        //5000 years..... not realistic.
                        var days = QueryString["cutoffdays"];
                        int iDays = 365;
                        if (!string.IsNullOrEmpty(days))
                            iDays = Convert.ToInt32(days);

                        var n = QueryString["count"];
                        int count = 5;
                        if (!string.IsNullOrEmpty(n))
                            count = Convert.ToInt32(n);

                        var qm = new QueryModifier()
                        {
                            StartDate = DateTime.UtcNow,
                            EndDate = DateTime.UtcNow.AddDays(iDays)
                        };

                        // Unlike "latest", events come straight from CalendarFeed.App.GetEvents
                        // for one feed ID, which is passed the window bounds rather than the
                        // QueryModifier.
                        var events = CalendarFeed.App.GetEvents(feed, qm.StartDate, qm.EndDate);

                        var calendarItems = (from x in events.OrderBy(x => x.StartDate).Take(count)
                                             select new SimpleCalendarItem
                                             {
                                                 OccurrenceID = x.ID,
                                                 Title = x.Title,
                                                 TemplatedDescription = null,
                                                 Link = x.Link,
                                                 Description = x.Description,
                                                 BeginDateTime = string.Format("{0:s}", x.StartDate),
                                                 EndDateTime = string.Format("{0:s}", x.EndDate),
                                                 BeginDateClient = string.Format("{0:d}", Convert.ToDateTime(x.StartDate).NormalizeToClientTimezone()),
                                                 EndDateClient = string.Format("{0:d}", Convert.ToDateTime(x.EndDate).NormalizeToClientTimezone()),
                                                 BeginTimeClient = string.Format("{0:t}", Convert.ToDateTime(x.StartDate).NormalizeToClientTimezone()),
                                                 EndTimeClient = string.Format("{0:t}", Convert.ToDateTime(x.EndDate).NormalizeToClientTimezone())
                                             }).ToList();

                        response.Write(SimpleJSON.Serialize(calendarItems));
                        response.End();
                    }
                    else if (action == "detail")
                    {
                        // As with "cal", a missing or malformed id makes the Guid constructor
                        // throw.
                        var id = new Guid(QueryString["id"]);

                        var item = CalendarUIHelper.GetEventDetails(id);

                        var template = "";

                        // Without a template, TemplatedDescription stays the empty string. With
                        // one, the template text is filled from the item's own values plus a
                        // "MetaData" entry.
                        if (item.Template != null)
                        {
                            template = item.Template.TemplateText;

                            var p = new ParameterDictionary(item);
                            p["MetaData"] = item.MetaData;
                            template = TextHelper.PerformSimpleTemplating(template, p);
                        }

                        // The single item is still wrapped in a list, so detail returns the same
                        // list shape as the other events actions.
                        var list = new List<SimpleCalendarItem>
                             {
                                 new SimpleCalendarItem
                                 {
                                     // Here the dates are formatted directly, without the
                                     // Convert.ToDateTime calls used in the list actions.
                                     OccurrenceID = item.OccurrenceID.ToString(),
                                     Title = item.Title,
                                     Description = item.Title,
                                     TemplatedDescription = template,
                                     Link = item.Link,
                                     BeginDateTime = string.Format("{0:s}", item.StartDate),
                                     EndDateTime = string.Format("{0:s}", item.EndDate),
                                     BeginDateClient = string.Format("{0:d}", item.StartDate.NormalizeToClientTimezone()),
                                     EndDateClient = string.Format("{0:d}", item.EndDate.NormalizeToClientTimezone()),
                                     BeginTimeClient = string.Format("{0:t}", item.StartDate.NormalizeToClientTimezone()),
                                     EndTimeClient = string.Format("{0:t}", item.EndDate.NormalizeToClientTimezone())
                                 }
                             };

                        response.Write(SimpleJSON.Serialize(list));
                        response.End();
                    }


                    break;

                default: break;
            }

            // Checked after the switch for any module, including unknown ones, so it runs only
            // when no earlier branch has ended the response.
            if (action == "echo")
            {
                // The echo reply carries the module, the action and the query-string key names
                // joined with ", ", but not the key values.
                var obj = new Tuple<string, string, string>(module, action, String.Join(", ", QueryString.AllKeys));
                response.Write(SimpleJSON.Serialize(obj));
                response.End();
            }
        }
    }
}
