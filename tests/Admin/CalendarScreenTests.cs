/*
 * Runs CalendarView's NEW, SAVE, GRID and DELETE commands through the framework handler as a
 * signed-in user, and checks the ICS text built for a calendar feed. Run wraps a command and its
 * parameters as an action request and returns the response with every space removed. For that
 * reason the expected strings, including the title, are written without spaces. The first test
 * relies on a saved calendar still being there on later requests, and it deletes the calendar in a
 * finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Web;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Platform.Application.Views;
using Xunit;

namespace Galsanex.Tests.Admin
{
    /// <summary>The admin menu's Calendars Table (CalendarView) as the framework handler serves it to the
    /// administrator: the list, a new calendar saved, one saved without its title refused, and the delete.</summary>
    public class CalendarScreenTests
    {
        static CalendarScreenTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>An action request from the signed-in administrator, as the framework's scripts post it.</summary>
        static string Run(string command, string parameters)
        {
            var output = new StringWriter();
            string action = "{\"View\":\"" + typeof(CalendarView).AssemblyQualifiedName + "\",\"Command\":\"" + command + "\"}";
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", "action=" + HttpUtility.UrlEncode(action) + "&parameters=" + HttpUtility.UrlEncode(parameters)), new HttpResponse(output));
            // The user is a GenericPrincipal named "admin" with an empty role list.
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            try { new GalsanexFrameworkHandler().ProcessRequest(HttpContext.Current); }
            finally { HttpContext.Current = null; }
            return output.ToString().Replace(" ", "");
        }

        [Fact]
        public void CalendarIsListedSavedCheckedAndDeleted()
        {
            string fresh = Run("NEW", "{}");
            // The regex pulls out the 36-character lower-case guid that NEW puts in CalendarID. If
            // none is found, the assertion message shows the whole response.
            string id = Regex.Match(fresh, "\"CalendarID\":\"([0-9a-f-]{36})\"").Groups[1].Value;
            Assert.True(id != "", fresh);

            // The title takes the first 8 characters of the id, for example "Calendar 1a2b3c4d",
            // so each run saves a different title.
            string title = "Calendar " + id.Substring(0, 8);
            string saved = Run("SAVE", "{\"PrimaryKeyID\":\"" + id + "\",\"CalendarID\":\"" + id + "\",\"Title\":\"" + title + "\",\"Active\":true}");
            Assert.Contains("\"WasSuccessful\":true", saved);
            try
            {
                Assert.Contains("\"Title\":\"" + title.Replace(" ", "") + "\"", Run("GRID", "{}"));

                // Saving the same record with an empty Title is expected to be refused with a
                // validation entry on the Title property.
                string refused = Run("SAVE", "{\"PrimaryKeyID\":\"" + id + "\",\"CalendarID\":\"" + id + "\",\"Title\":\"\"}");
                Assert.Contains("\"PropertyCode\":\"Title\",\"Message\":\"Cannotbeempty.\"", refused);
            }
            finally
            {
                // Deleting in finally removes the saved calendar even when a check in the try
                // block fails.
                Assert.Contains("\"WasSuccessful\":true", Run("DELETE", "{\"PrimaryKeyID\":\"" + id + "\",\"CalendarID\":\"" + id + "\",\"Confirmed\":true}"));
            }
            // After the delete, the grid must no longer contain the id.
            Assert.DoesNotContain(id, Run("GRID", "{}"));
        }

        [Fact]
        public void AFeedsIcsIsOneCalendarHoldingEachEventOnce()
        {
            var feed = new Galsanex.Platform.Application.CalendarFeed { CalendarFeedID = Guid.NewGuid(), Title = "School", Description = "" };
            var events = new System.Collections.Generic.List<Galsanex.Platform.Application.CalendarItem>();
            foreach (var title in new[] { "Picnic", "Recital" })
                events.Add(new Galsanex.Platform.Application.CalendarItem { ID = Guid.NewGuid().ToString(), Title = title, Description = "", StartDate = new DateTime(2026, 12, 18, 9, 0, 0), EndDate = new DateTime(2026, 12, 18, 10, 0, 0) });

            string ics = Galsanex.Platform.Application.CalendarUIHelper.ConvertCalendarToICS(feed, events);
            // The counts are one calendar begin and one calendar end, two event begins for the two
            // items, and one SUMMARY line for each title.
            Assert.Equal(new[] { 1, 1, 2, 1, 1 }, new[] { "BEGIN:VCALENDAR", "END:VCALENDAR", "BEGIN:VEVENT", "SUMMARY:Picnic", "SUMMARY:Recital" }.Select(x => Regex.Matches(ics, x).Count));
        }
    }
}
