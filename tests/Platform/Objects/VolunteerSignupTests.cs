/*
 * Runs the volunteer code on saved records under a made-up web request signed in as admin. Each
 * test saves an activity type, then activities, slots, people and volunteers through their
 * App.Update or Create calls, asserting every save succeeded, and then reads back what the portal
 * or a view would show. Records are saved in dependency order (type, activity, slot, then
 * occurrence or signup) because each takes the id of the one before it. A random eight-character
 * stamp in titles and surnames keeps one run's records apart from another's.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Hosting;
using Galsanex.Platform.Application;
using Xunit;

namespace Galsanex.Tests.Platform.Objects
{
    /// <summary>A volunteer's signup for a date-specific slot, as the portal's calendar makes it
    /// (ActivityTimeSlot.App.ReconcileOccurrenceSignups), read back as the portal's Summary lists it.</summary>
    public class VolunteerSignupTests
    {
        /// <summary>
        /// Static constructor: sets the application path and virtual path on the AppDomain once,
        /// before any test. This lets HttpContext and SimpleWorkerRequest be built outside a web
        /// host.
        /// </summary>
        static VolunteerSignupTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        [Fact]
        public void AnOccurrenceSignupIsOwedTheOccurrencesMinutesAndShowsItsDate()
        {
            // Each test installs its own HttpContext with an admin principal, since the saves run
            // under the current request's user. The finally clears it so no later code runs as
            // this user.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "admin/", "", new StringWriter()));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            try
            {
                var stamp = Guid.NewGuid().ToString("N").Substring(0, 8);
                var type = ActivityType.App.New(); type.Title = "Grounds " + stamp; type.Order = 10;
                Assert.True(ActivityType.App.Update(type).WasSuccessful);
                var activity = Activity.App.New(); activity.Title = "Lawn Care"; activity.ActivityTypeID = type.ActivityTypeID;
                Assert.True(Activity.App.Update(activity).WasSuccessful);
                // The slot is marked to use occurrences, the date-specific case the portal's
                // calendar reconciles.
                var slot = ActivityTimeSlot.App.New(); slot.ActivityID = activity.ActivityID; slot.Title = "Lawn Care"; slot.UseOccurrences = true;
                Assert.True(ActivityTimeSlot.App.Update(slot).WasSuccessful);
                // The occurrence points at the slot through ParentID together with the slot's
                // system class id.
                var occurrence = Occurrence.App.New(); occurrence.ParentID = slot.ActivityTimeSlotID; occurrence.ParentSystemClassID = slot.GetSystemClassId();
                // Begins six days ahead at 10:00 UTC and lasts two hours, which gives the 120
                // minutes asserted below.
                occurrence.BeginDateTime = DateTime.UtcNow.Date.AddDays(6).AddHours(10); occurrence.EndDateTime = occurrence.BeginDateTime.AddHours(2);
                Assert.True(Occurrence.App.Update(occurrence).WasSuccessful);
                var person = Person.App.New(); person.Firstname = "Grace"; person.Lastname = "Vol" + stamp;
                Assert.True(Person.App.Update(person).WasSuccessful);
                var volunteer = Volunteer.App.Create(person.PersonID);

                // Passes the single occurrence id as a list. The call must succeed and leave
                // exactly one signup for it.
                Assert.True(ActivityTimeSlot.App.ReconcileOccurrenceSignups(volunteer.VolunteerID, slot.ActivityTimeSlotID, new[] { occurrence.OccurrenceID }.ToList(), false).WasSuccessful);

                // Single throws on zero or several rows, so the incomplete list must hold exactly
                // this one signup.
                var signup = VolunteerSignup.App.GetFullIncompleteList(volunteer.VolunteerID).PagedData.Single();
                // Worked number: 10:00 to 12:00 is 120 minutes. None are worked yet, so the
                // remaining text starts with "2 hours" and the worked text reads "0 minutes".
                Assert.Equal(120, signup.NumberOfMinutes);
                Assert.StartsWith("2 hours", signup.MinutesRemainingDisplay);
                Assert.Equal("0 minutes", signup.MinutesWorkedDisplay);
                // The date text must equal what Occurrence's own formatter makes from the same UTC
                // begin and end.
                Assert.Equal(Occurrence.App.MakeOccurrenceTimeDisplayFromUtcDates(occurrence.BeginDateTime, occurrence.EndDateTime), signup.DateTimeDisplay);
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void AnOccurrenceSlotMayAskForMoreOccurrencesThanSignupsPerOccurrence()
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "admin/", "", new StringWriter()));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            try
            {
                var stamp = Guid.NewGuid().ToString("N").Substring(0, 8);
                var type = ActivityType.App.New(); type.Title = "Grounds " + stamp; type.Order = 10;
                Assert.True(ActivityType.App.Update(type).WasSuccessful);
                var activity = Activity.App.New(); activity.Title = "Library Desk"; activity.ActivityTypeID = type.ActivityTypeID;
                Assert.True(Activity.App.Update(activity).WasSuccessful);

                // One volunteer per date, and each volunteer takes two to three of the dates.
                var slot = ActivityTimeSlot.App.New(); slot.ActivityID = activity.ActivityID; slot.Title = "Library Desk"; slot.UseOccurrences = true;
                // One block is needed, yet each volunteer must take between 2 and 3. The save must
                // succeed even though the minimum exceeds the needed count.
                slot.NeededBlocks = 1; slot.MinimumBlocks = 2; slot.MaximumBlocks = 3;
                Assert.True(ActivityTimeSlot.App.Update(slot).WasSuccessful);
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void AMiscWorkLogAVolunteerEntersWaitsForApprovalWhileAutoApproveIsOff()
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "admin/", "", new StringWriter()));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            try
            {
                var stamp = Guid.NewGuid().ToString("N").Substring(0, 8);
                var type = ActivityType.App.New(); type.Title = "Bake Sale " + stamp; type.Order = 10;
                Assert.True(ActivityType.App.Update(type).WasSuccessful);
                var person = Person.App.New(); person.Firstname = "Ada"; person.Lastname = "Vol" + stamp;
                Assert.True(Person.App.Update(person).WasSuccessful);
                var volunteer = Volunteer.App.Create(person.PersonID);
                // Auto-approval is switched off before the entry is saved, so the approval flag
                // read below depends on it.
                Galsanex.Platform.Application.ClientSettings.VolunteerAutoApproveWorkLogs.SetValue(false);

                var id = Guid.NewGuid();
                // The entry is built as the UI posts it: a choice value, the day, 2 hours 0
                // minutes, the activity type and notes. The log id is chosen here so the saved
                // record can be fetched by it afterwards.
                var entry = new Galsanex.Common.Lib.ParameterDictionary().AddTo("Choice", "Non").AddTo("ClockDate", DateTime.Today).AddTo("Hours", 2).AddTo("Minutes", 0)
                    .AddTo("ActivityTypeID", type.ActivityTypeID).AddTo("VolunteerWorkLogMiscID", id).AddTo("Notes", "Bake sale");
                Assert.True(VolunteerWorkLogMisc.App.PerformUpdateForUI(volunteer.VolunteerID, entry).WasSuccessful);

                Assert.False(VolunteerWorkLogMisc.App.Get(id).SupervisorApproved);
            }
            finally { HttpContext.Current = null; }
        }

        /// <summary>Volunteer Work Logs' By Supervisor "Supervised by Me" lists the logs of the activities the signed-in
        /// person supervises, and not those of others (the supervisor filter named no column, and every log was listed).</summary>
        [Fact]
        public void SupervisedByMeListsOnlyTheLogsOfTheActivitiesISupervise()
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "admin/", "", new StringWriter()));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            try
            {
                var stamp = Guid.NewGuid().ToString("N").Substring(0, 8);
                var type = ActivityType.App.New(); type.Title = "Grounds " + stamp; type.Order = 10;
                Assert.True(ActivityType.App.Update(type).WasSuccessful);
                var other = Person.App.New(); other.Firstname = "Alan"; other.Lastname = "Sup" + stamp;
                Assert.True(Person.App.Update(other).WasSuccessful);
                var person = Person.App.New(); person.Firstname = "Grace"; person.Lastname = "Vol" + stamp;
                Assert.True(Person.App.Update(person).WasSuccessful);
                var volunteer = Volunteer.App.Create(person.PersonID);
                // Makes two activities, one supervised by the signed-in admin and one by the other
                // person, each with a slot, a 60-minute signup and a 60-minute log. Following the
                // array order, logs[0] belongs to the admin's activity and logs[1] to the other's.
                var logs = new[] { Person.App.GetLoggedInPerson().PersonID, other.PersonID }.Select(supervisor =>
                {
                    var activity = Activity.App.New(); activity.Title = "Lawn Care"; activity.ActivityTypeID = type.ActivityTypeID; activity.SupervisorPersonID = supervisor;
                    Assert.True(Activity.App.Update(activity).WasSuccessful);
                    var slot = ActivityTimeSlot.App.New(); slot.ActivityID = activity.ActivityID; slot.Title = "Lawn Care";
                    Assert.True(ActivityTimeSlot.App.Update(slot).WasSuccessful);
                    var signup = VolunteerSignup.App.New(slot.ActivityTimeSlotID); signup.VolunteerID = volunteer.VolunteerID; signup.NumberOfMinutes = 60;
                    Assert.True(VolunteerSignup.App.Update(signup).WasSuccessful);
                    var log = VolunteerWorkLog.App.NewWithVolunteerSignupID(signup.VolunteerSignupID); log.MinutesWorked = 60;
                    Assert.True(VolunteerWorkLog.App.Update(log).WasSuccessful);
                    return log.VolunteerWorkLogID;
                }).ToList();

                // Builds the same boolean SupervisorFilter column filter that the Supervised by Me
                // choice applies, and adds it to the parameters as a query modifier.
                var parameters = new Galsanex.Common.Lib.ParameterDictionary();
                var modifiers = new Galsanex.Common.Lib.QueryModifier();
                modifiers.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("SupervisorFilter", "System.Boolean", "true"));
                parameters.AddQueryModifiers(modifiers);
                // Calls the view's All method directly with those parameters and casts the result
                // to full work logs to read their ids.
                var listed = ((System.Collections.Generic.IEnumerable<VolunteerWorkLog.Full>)new Galsanex.Platform.Application.Views.VolunteerWorkLogView().All.Method.Invoke(parameters)).Select(x => x.VolunteerWorkLogID).ToList();

                // Only these two logs are checked, since logs from other records in the store may
                // also be listed.
                Assert.Contains(logs[0], listed);
                Assert.DoesNotContain(logs[1], listed);
            }
            finally { HttpContext.Current = null; }
        }
    }
}
