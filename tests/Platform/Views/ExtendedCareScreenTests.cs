/*
 * Drives the extended-care screens end to end by sending the action requests a browser would send
 * through the handler web.config maps to GalsanexFramework.ashx, then reading the JSON it writes
 * back; a few tests call application classes directly instead. Action builds each request, makes
 * it HttpContext.Current under an admin user for that call only, and fails the test on any
 * FailureMessage. Rows unwraps a result's List, and Add chains NEW and SAVENEWANDCLOSE to create a
 * record and return its key. The scenario tests create a school year (SuperTerm) that encloses a
 * session, using tick-stamped titles. Where occurrences matter, they finalize a weekly rule before
 * checking calendars, signups or updates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using Xunit;

namespace Galsanex.Tests.Platform.Views
{
    /// <summary>
    /// An extended-care session's Occurrences tab: Generate Occurrences opens the review form and
    /// Finalize Occurrences gives the session its dates. Action requests to the handler that Galsanex.Platform.Web's web.config
    /// registers for GalsanexFramework.ashx, signed in as the administrator.
    /// </summary>
    public class ExtendedCareScreenTests
    {
        /// <summary>
        /// Runs once, before the class is first used. These AppDomain data keys give System.Web an
        /// application path and a virtual path, so HttpRequest and HttpContext can be built outside
        /// a web server, with the test output folder as the site root "/".
        /// </summary>
        static ExtendedCareScreenTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// One serializer serves every request and response in this class. JavaScriptSerializer
        /// turns JSON objects into Dictionary&lt;string, object&gt; and JSON arrays into
        /// collections of those, which is what Rows and Add rely on.
        /// </summary>
        static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        /// <summary>The handler type web.config names for the path (its system.web/httpHandlers entry).</summary>
        static IHttpHandler SiteHandler(string path)
        {
            // Walks up from the test output folder until some parent holds
            // Galsanex.Platform.Web/web.config. If no parent does, dir becomes null and the loop
            // throws a NullReferenceException.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")))
                dir = dir.Parent;
            var config = XDocument.Load(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config"));
            // Single throws unless exactly one httpHandlers add entry has this path, so a missing
            // or doubled registration fails here. The file is reread, and a new handler instance
            // is created, on every call.
            var entry = config.Root.Element("system.web").Element("httpHandlers").Elements("add").Single(e => (string)e.Attribute("path") == path);
            // With throwOnError true, Type.GetType throws when the type named in web.config can't
            // be loaded, instead of returning null.
            return (IHttpHandler)Activator.CreateInstance(Type.GetType((string)entry.Attribute("type"), true));
        }

        static Dictionary<string, object> Action(string view, string command, object parameters)
        {
            // The action value holds the view's assembly-qualified type name and the command, and
            // parameters holds the record as JSON. Both are URL-encoded, so characters such as &
            // or = inside the JSON stay within their own query value.
            var query = "action=" + HttpUtility.UrlEncode(Json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command }))
                      + "&parameters=" + HttpUtility.UrlEncode(Json.Serialize(parameters));
            var output = new StringWriter();
            // The response writes into output, an in-memory StringWriter, so the handler's text
            // can be parsed once ProcessRequest returns.
            var context = new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(output));
            // Every request runs as an authenticated identity named admin with no roles.
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            // The ambient context is set only for this one request. The finally clears it even
            // when the handler throws, so no context carries into the next call or test.
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            // The whole body must be one JSON object; any other body makes Deserialize throw.
            var result = Json.Deserialize<Dictionary<string, object>>(output.ToString());
            // A FailureMessage key fails the test, with the raw response as the message.
            // Validation refusals come back under Validations instead, and callers check
            // WasSuccessful themselves.
            Assert.False(result.ContainsKey("FailureMessage"), output.ToString());
            return result;
        }

        static List<Dictionary<string, object>> Rows(Dictionary<string, object> result)
        {
            // Throws KeyNotFoundException if the result has no List, and InvalidCastException if
            // an entry is not a JSON object.
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().ToList();
        }

        /// <summary>A new record of the view, filled and saved as new; its key.</summary>
        static string Add(string view, string key, object fill)
        {
            // NEW answers with a template record that holds the view's defaults and a new key;
            // only its first row is used.
            var record = Rows(Action(view, "NEW", new { })).First();
            // The anonymous fill object is round-tripped through JSON to turn its properties into
            // name/value pairs. These pairs overwrite or add to the template's fields.
            foreach (var field in Json.Deserialize<Dictionary<string, object>>(Json.Serialize(fill)))
                record[field.Key] = field.Value;
            var result = Action(view, "SAVENEWANDCLOSE", record);
            Assert.True((bool)((Dictionary<string, object>)result["Validations"])["WasSuccessful"], Json.Serialize(result));
            // The key is taken from the record that NEW produced and that was sent back with the
            // save, not from the save's response.
            return (string)record[key];
        }

        [Fact]
        public void GeneratedAndFinalizedOccurrencesGiveTheSessionItsDates()
        {
            // Tick-based stamps keep titles distinct from run to run, since nothing here deletes
            // the records it creates.
            var stamp = DateTime.Now.Ticks.ToString();
            // The year's dates enclose the session's 2027-01-04 to 2027-01-15.
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var session = Add("ExtendedCareSessionView", "ExtendedCareSessionID", new { Title = "After School " + stamp, Abbreviation = "AS", BeginDate = "2027-01-04", EndDate = "2027-01-15", SuperTermID = year, Active = true });
            // The same dictionary goes to both commands. At first it holds only the session and
            // class; the rule fields are added to it further down.
            var launched = new Dictionary<string, object> { { "ExtendedCareSessionID", session }, { "SystemClassID", 8001 } };

            // The review form starts from the session: its first day, and Until its last.
            var review = Rows(Action("ExtendedCareSessionView", "GenerateOccurrences", launched)).Single();
            // The review form's BeginDate comes back as a plain date, while the rule sent below
            // uses full date-times.
            Assert.Equal("2027-01-04", review["BeginDate"]);
            // Frequency week with Interval 1 and two ByDay keys repeats on two weekdays every
            // week, from 15:00 to 18:00, until the session's last day.
            foreach (var value in new Dictionary<string, object> { { "BeginDate", "2027-01-04T00:00:00" }, { "UntilDateTime", "2027-01-15T00:00:00" }, { "BeginTime", "15:00" },
                     { "EndTime", "18:00" }, { "Frequency", "week" }, { "Interval", "1" }, { "ByDay", "{\"1\":true,\"3\":true}" } })
                launched[value.Key] = value.Value;
            // FinalizeOccurrences reports through Validations rather than FailureMessage, so
            // success has to be checked explicitly.
            Assert.True((bool)((Dictionary<string, object>)Action("ExtendedCareSessionView", "FinalizeOccurrences", launched)["Validations"])["WasSuccessful"]);

            // Mondays and Wednesdays of the two weeks, on the Occurrences tab's calendar.
            var dates = Rows(Action("ExtendedCareSessionOccurrencesCalendar", "POPULATE", new { Calendars = new[] { "Active|" + session } }));
            // 4 = 2 weeks × 2 days. 2027-01-04 is a Monday, so the days are 01-04 and 01-06, then
            // 01-11 and 01-13.
            Assert.Equal(4, dates.Count);
        }

        /// <summary>Extended Care > Session Calendar: the session's occurrences in the month shown, each with its two signups (a nested signup query in the calendar's projection gave Title a row array that the serializer read after the context closed).</summary>
        [Fact]
        public void SessionCalendarListsTheOccurrencesWithTheirSignups()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            // Gives the next Monday strictly after today, 2 to 8 days ahead. A Monday adds 7, a
            // Saturday adds 2, and a Sunday (DayOfWeek 0) adds 8, so the session lies wholly in
            // the future.
            var monday = DateTime.Today.AddDays(8 - (int)DateTime.Today.DayOfWeek);
            // The year runs from six months before to six months after that Monday, so it encloses
            // the Monday-to-Friday session.
            string first = monday.AddMonths(-6).ToString("yyyy-MM-dd"), last = monday.AddMonths(6).ToString("yyyy-MM-dd");
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = first, EndDate = last, WorkBeginDate = first, WorkEndDate = last });
            var session = Add("ExtendedCareSessionView", "ExtendedCareSessionID", new { Title = "After School " + stamp, Abbreviation = "AS", BeginDate = monday.ToString("yyyy-MM-dd"), EndDate = monday.AddDays(4).ToString("yyyy-MM-dd"), SuperTermID = year, Active = true });
            // This result isn't checked for success; only a FailureMessage would stop the test.
            Action("ExtendedCareSessionView", "FinalizeOccurrences", new Dictionary<string, object> { { "ExtendedCareSessionID", session }, { "SystemClassID", 8001 }, { "BeginDate", monday.ToString("s") },
                { "UntilDateTime", monday.AddDays(4).ToString("s") }, { "BeginTime", "15:00" }, { "EndTime", "18:00" }, { "Frequency", "week" }, { "Interval", "1" }, { "ByDay", "{\"1\":true,\"3\":true}" } });
            // One signup configuration, using the All Occurrences model, is shared by both
            // children.
            var config = Add("ExtendedCareSessionSignupConfigView", "ExtendedCareSessionSignupConfigID", new { Title = "Every Day", ExtendedCareSessionID = session, SignupModelCode = "All Occurrences", Active = true });
            foreach (var child in new[] { "Mila", "Noah" })
            {
                // NewForExtendedCareSessionAdmin returns a one-row template signup for the
                // session; the configuration and a newly created participant are then put into it.
                var signup = Rows(Action("ExtendedCareSignupView", "NewForExtendedCareSessionAdmin", new { ExtendedCareSessionID = session })).Single();
                signup["ExtendedCareSessionSignupConfigID"] = config;
                // Each child is a new Person wrapped in a new participant, and both are created
                // through Add.
                signup["ExtendedCareParticipantID"] = Add("ExtendedCareParticipantView", "ExtendedCareParticipantID", new { PersonID = Add("PersonView", "PersonID", new { Firstname = child, Lastname = stamp }), Active = true });
                Action("ExtendedCareSignupView", "RunSignups", signup);
            }

            var days = Rows(Action("ExtendedCareSessionCalendar", "POPULATE", new { Calendars = new[] { session } }));
            // 2 = the rule's two days within the Monday-to-Friday session, and each day's
            // Description counts both children.
            Assert.Equal(2, days.Count);
            Assert.All(days, day => Assert.Equal("Number of Partcipants: 2", day["Description"]));
        }

        /// <summary>Saving a session's rule again regenerates its occurrences but keeps an upcoming day that was changed by hand (an exception), not a fresh copy in its place.</summary>
        [Fact]
        public void SavingTheRuleAgainKeepsAnUpcomingDayChangedByHand()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var monday = DateTime.Today.AddDays(8 - (int)DateTime.Today.DayOfWeek);
            string first = monday.AddMonths(-6).ToString("yyyy-MM-dd"), last = monday.AddMonths(6).ToString("yyyy-MM-dd");
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = first, EndDate = last, WorkBeginDate = first, WorkEndDate = last });
            var session = Add("ExtendedCareSessionView", "ExtendedCareSessionID", new { Title = "After School " + stamp, Abbreviation = "AS", BeginDate = monday.ToString("yyyy-MM-dd"), EndDate = monday.AddDays(4).ToString("yyyy-MM-dd"), SuperTermID = year, Active = true });
            var rule = new Dictionary<string, object> { { "ExtendedCareSessionID", session }, { "SystemClassID", 8001 }, { "BeginDate", monday.ToString("s") },
                { "UntilDateTime", monday.AddDays(4).ToString("s") }, { "BeginTime", "15:00" }, { "EndTime", "18:00" }, { "Frequency", "week" }, { "Interval", "1" }, { "ByDay", "{\"1\":true,\"3\":true}" } };
            Action("ExtendedCareSessionView", "FinalizeOccurrences", rule);
            var sessionID = new Guid(session);
            // The hand-edited occurrence is the later of the two by start time.
            var changed = Galsanex.Platform.Application.Occurrence.App.GetByParentID(sessionID).PagedData.OrderBy(x => x.BeginDateTime).Last();
            // The same rule fields are copied into the ParameterDictionary that the direct update
            // takes.
            var changes = new Galsanex.Common.Lib.ParameterDictionary();
            foreach (var value in rule) changes.Add(value.Key, value.Value);
            // The direct App calls below run under their own ambient admin context, which the
            // finally clears again.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter())) { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
            try
            {
                // Marks the occurrence as a recurrence exception and gives it a new title, so it
                // can be recognized after the rule is saved again.
                Assert.True(Galsanex.Platform.Application.Occurrence.App.Update(changed.OccurrenceID, new Galsanex.Common.Lib.ParameterDictionary { { "RecurrenceException", true }, { "Title", "Moved " + stamp } }).WasSuccessful);
                // Saves the unchanged rule again for the same session, which regenerates its
                // occurrences.
                Assert.True(Galsanex.Platform.Application.RecurrenceRule.App.UpdateForExtendedCare(changed.RecurrenceRuleID.Value, changes, sessionID, false).WasSuccessful);
            }
            finally { HttpContext.Current = null; }

            var days = Galsanex.Platform.Application.Occurrence.App.GetByParentID(sessionID).PagedData;
            // The count is still 2. The retitled day keeps its own OccurrenceID, and no fresh copy
            // of that date appears beside it.
            Assert.Equal(2, days.Count);
            Assert.Contains(days, day => day.OccurrenceID == changed.OccurrenceID && day.Title == "Moved " + stamp);
        }

        /// <summary>A family portal's calendar: one participant's signed-up days are that participant's, not every child's in the session.</summary>
        [Fact]
        public void OneParticipantsSignedUpDaysAreTheirsAlone()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var monday = DateTime.Today.AddDays(8 - (int)DateTime.Today.DayOfWeek);
            string first = monday.AddMonths(-6).ToString("yyyy-MM-dd"), last = monday.AddMonths(6).ToString("yyyy-MM-dd");
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = first, EndDate = last, WorkBeginDate = first, WorkEndDate = last });
            var session = Add("ExtendedCareSessionView", "ExtendedCareSessionID", new { Title = "After School " + stamp, Abbreviation = "AS", BeginDate = monday.ToString("yyyy-MM-dd"), EndDate = monday.AddDays(4).ToString("yyyy-MM-dd"), SuperTermID = year, Active = true });
            Action("ExtendedCareSessionView", "FinalizeOccurrences", new Dictionary<string, object> { { "ExtendedCareSessionID", session }, { "SystemClassID", 8001 }, { "BeginDate", monday.ToString("s") },
                { "UntilDateTime", monday.AddDays(4).ToString("s") }, { "BeginTime", "15:00" }, { "EndTime", "18:00" }, { "Frequency", "week" }, { "Interval", "1" }, { "ByDay", "{\"1\":true,\"3\":true}" } });
            var config = Add("ExtendedCareSessionSignupConfigView", "ExtendedCareSessionSignupConfigID", new { Title = "Every Day", ExtendedCareSessionID = session, SignupModelCode = "All Occurrences", Active = true });
            var participants = new List<string>();
            foreach (var child in new[] { "Mila", "Noah" })
            {
                var signup = Rows(Action("ExtendedCareSignupView", "NewForExtendedCareSessionAdmin", new { ExtendedCareSessionID = session })).Single();
                signup["ExtendedCareSessionSignupConfigID"] = config;
                signup["ExtendedCareParticipantID"] = Add("ExtendedCareParticipantView", "ExtendedCareParticipantID", new { PersonID = Add("PersonView", "PersonID", new { Firstname = child, Lastname = stamp }), Active = true });
                // The participant keys are kept so the query below can ask for the first child's
                // days alone.
                participants.Add((string)signup["ExtendedCareParticipantID"]);
                Action("ExtendedCareSignupView", "RunSignups", signup);
            }

            // Queried directly rather than through the handler. The range runs from the Sunday
            // before the Monday (monday − 1) to the Sunday after it (monday + 6), covering both
            // occurrence days.
            var days = Galsanex.Platform.Application.ExtendedCareSignup.App.GetSignedUpBetweenDates(new Guid(participants[0]), monday.AddDays(-1).ToString("s"), monday.AddDays(6).ToString("s"));
            Assert.NotEmpty(days);
            // NotEmpty comes first, so the All check can't pass on an empty result.
            Assert.All(days, day => Assert.Equal(new Guid(participants[0]), day.ExtendedCareParticipantID));
        }

        /// <summary>Billing's overtime: a pickup fifteen minutes late at 20.00 per hour, rounded to 15 minutes, is a quarter hour's 5.00.</summary>
        [Fact]
        public void APickupAQuarterHourLateIsChargedAQuarterHourOfOvertime()
        {
            // A checkout 15 minutes after the 23:00 end, at 20 per hour with 15-minute rounding,
            // gives 15/60 × 20 = 5. The shape carries the rate type, rate and rounding as strings.
            var end = new DateTime(2027, 1, 4, 23, 0, 0);
            var item = new Galsanex.Platform.Application.ExtendedCareBillingLineItem();
            item.AddOvertimeCharge(new Galsanex.Platform.Application.ExtendedCareBillingQueryResultShape { OvertimeRatePerType = "PER_HOUR", OvertimeRatePerValue = "20", OvertimeCheckoutRoundingMinutes = "15", OccurrenceEndTime = end, CheckedOutTime = end.AddMinutes(15) });
            Assert.Equal(5m, item.OvertimeCharge);
        }

        /// <summary>Report Viewer > Extended Care Billing: two sessions' whole-session rates, 100 and 50, and a day's 20 total 170, each rate counted once.</summary>
        [Fact]
        public void TwoSessionsWholeSessionRatesAreEachTotalledOnce()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var day = new DateTime(2026, 12, 7, 15, 0, 0);
            // Each rate gets its own session, created inside the Select; ToList runs the Select
            // once, so exactly three sessions are made. Every row is a checked-out occurrence on
            // 2026-12-07 from 15:00 to 17:00, with check-in and check-out at exactly those times.
            var rows = new[] { Tuple.Create("PER_SESSION", "100"), Tuple.Create("PER_SESSION", "50"), Tuple.Create("PER_OCCURRENCE", "20") }.Select(rate => new Galsanex.Platform.Application.ExtendedCareBillingQueryResultShape
            {
                ExtendedCareSessionID = new Guid(Add("ExtendedCareSessionView", "ExtendedCareSessionID", new { Title = "Care " + rate.Item2 + " " + stamp, Abbreviation = "C", BeginDate = "2026-12-01", EndDate = "2026-12-31", SuperTermID = year, Active = true })),
                RatePerType = rate.Item1, RatePerValue = rate.Item2, SignupModelCode = "All Occurrences", AttendanceType = "CHECKED_OUT",
                OccurrenceBeginTime = day, OccurrenceEndTime = day.AddHours(2), CheckedInTime = day, CheckedOutTime = day.AddHours(2)
            }).ToList();

            // ParseQuery turns the raw rows into billing lines for the period 2026-12-01 to
            // 2026-12-31.
            var lines = Galsanex.Platform.Application.ExtendedCareParticipant.App.ParseQuery(rows, new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));
            // 150 = 100 + 50, the two PER_SESSION rates. The 170 below adds the single
            // PER_OCCURRENCE 20.
            Assert.Equal(150m, lines[0].WholeSessionCharge);
            Assert.Equal(170m, lines[0].AllLineTotal);
        }

        /// <summary>Add Signup Configuration with the Selected Days model: the form sends the weekdays ticked in ByDay with what it saves.</summary>
        [Fact]
        public void TheAddSignupConfigurationFormSendsTheTickedDays()
        {
            // Inspects the form's DataFields directly on a new view instance, without sending any
            // request.
            Assert.Contains("ByDay", new Galsanex.Platform.Application.Views.ExtendedCareSessionSignupConfigView().NewSignUpConfigurationForm.DataFields);
        }
    }
}
