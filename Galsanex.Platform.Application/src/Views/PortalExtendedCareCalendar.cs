/*
 * Builds a portal calendar of one participant's extended-care sessions, split into three calendars
 * by signup state. The calendars method turns the ExtendedCareParticipantID parameter into three
 * CalendarUI entries, each ID joining a state label and the participant ID with "|". The items
 * method gets those IDs back in "Calendars" and splits them to recover the participant and the
 * chosen states. It then queries signed-up, opted-out and available sessions for the date window.
 * Each session becomes a CalendarItem that opens PublicExtendedCareSignupView with the
 * participant, session and signup IDs, so the ID format must match in both methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views.Portals.ExtendedCare;
using Galsanex.Platform.Application.ClientSettings;
using System.Web.UI;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class PortalExtendedCareCalendar : CalendarViewBase
    {
        /// <summary>
        /// Each label is both a calendar title and the first half of a calendar ID, so the items
        /// method can find selected states with Contains after splitting on "|"; changing a label
        /// changes the IDs the client sends back.
        /// </summary>
        public const string SIGNED_UP = "Signed Up";
        public const string AVAILABLE = "Available";
        public const string OPTED_OUT = "Opted Out";

        /// <summary>
        /// Both properties have empty setters, so assignments are ignored and the getters always
        /// return these fixed values.
        /// </summary>
        public virtual Type EventEditViewName { get { return typeof(PublicExtendedCareSignupView); } set { } }
        public virtual string EventEditStateCommand { get { return "EDIT"; } set { } }

        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(
                    (x) =>
                    {
                        // With no participant the method returns null rather than an empty list,
                        // so no calendars are produced.
                        var participantID = x.GetValueOr<Guid?>("ExtendedCareParticipantID", null);
                        if (!participantID.HasValue) return null;

                        // For participant ID p the IDs are "Signed Up|p", "Available|p" and "Opted
                        // Out|p", coloured green, blue and red.
                        return new List<CalendarUI>()
                        {
                            new CalendarUI() { CalendarID = SIGNED_UP + "|" + participantID.ToString(), Color = "#00ff00", Title = SIGNED_UP },
                            new CalendarUI() { CalendarID = AVAILABLE + "|" + participantID.ToString(), Color = "#0000ff", Title = AVAILABLE },
                            new CalendarUI() { CalendarID = OPTED_OUT + "|" + participantID.ToString(), Color = "#ff0000", Title = OPTED_OUT }
                        };
                    });
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod((x) =>
                {
                    var calendarItems = new List<CalendarItem>();
                    var queryMods = x.GetQueryModifiers();

                    // Expected to hold IDs in the "state|participantID" form built by
                    // CalendarsMethodConfiguration.
                    var calendars = x.GetValueOr<List<string>>("Calendars", null);

                    // A missing or empty selection returns an empty list, not null.
                    if (calendars == null || calendars.Count == 0) return calendarItems;

                    // The participant comes from the first entry only, so every selected calendar
                    // is taken to belong to the same participant; an entry without "|" makes Split
                    // return one element, and indexing [1] then throws.
                    var participantId = new Guid(calendars.FirstOrDefault().Split('|')[1]);

                    // Keeps the state half of each ID, so "Available|p" gives "Available"; this is
                    // a deferred LINQ query, re-run by each Contains below.
                    var states = calendars.Select(y => y.Split('|')[0]);

                    // When the modifiers are null or lack a date, "?." yields null and "!= true"
                    // picks the default, so the window falls back to one month either side of
                    // UtcNow.
                    var startDate = queryMods?.StartDate.HasValue != true ? DateTime.UtcNow.AddMonths(-1) : queryMods.StartDate.Value;
                    var endDate = queryMods?.EndDate.HasValue != true ? DateTime.UtcNow.AddMonths(1) : queryMods.EndDate.Value;

                    // Signed Up
                    List<ExtendedCareSignup.Full> sessionsSignedUp = states.Contains(SIGNED_UP) ? ExtendedCareSignup.App.GetSignedUpBetweenDates(participantId, startDate.ToProperString(), endDate.ToProperString()) : new List<ExtendedCareSignup.Full>();
                    // The signed-up query only runs when that calendar was selected; otherwise the
                    // loop walks an empty list and adds nothing.
                    foreach (var session in sessionsSignedUp)
                    {
                        // The literal "Signed Up|" must match SIGNED_UP so the item lands in that
                        // calendar. Times are converted to the client timezone, and the title
                        // appends the short begin and end times, such as "Title 3:00 PM - 5:00
                        // PM".
                        CalendarItem calItem = new CalendarItem()
                        {
                            ID = session.ExtendedCareSignupID.ToString(),
                            CalendarID = "Signed Up|" + participantId.ToString(),
                            Title = session.ExtendedCareSessionTitle + " " + session.BeginDateTime.NormalizeToClientTimezone().ToShortTimeString() + " - " + session.EndDateTime.NormalizeToClientTimezone().ToShortTimeString(),
                            StartDate = session.BeginDateTime.NormalizeToClientTimezone(),
                            EndDate = session.EndDateTime.NormalizeToClientTimezone(),
                            ViewName = typeof(PublicExtendedCareSignupView),
                            StateCommand = "UserAdminForPortal",
                            AllDay = false,
                            Parameters = new ParameterDictionary()
                                .AddTo("ExtendedCareParticipantID", participantId)
                                .AddTo("ExtendedCareSessionID", session.ExtendedCareSessionID)
                                .AddTo("ExtendedCareSignupID", session.ExtendedCareSignupID)
                        };

                        calendarItems.Add(calItem);
                    }

                    // Opted Out
                    List<ExtendedCareSignup.Full> sessionsOptedOut = states.Contains(OPTED_OUT) ? ExtendedCareSignup.App.GetOptedOutBetweenDates(participantId, startDate.ToProperString(), endDate.ToProperString()) : new List<ExtendedCareSignup.Full>();
                    // Same pattern as the signed-up block, queried only when OPTED_OUT was
                    // selected.
                    foreach (var session in sessionsOptedOut)
                    {
                        // The literal "Opted Out|" must match OPTED_OUT; the item keeps the signup
                        // ID as its ID.
                        CalendarItem calItem = new CalendarItem()
                        {
                            ID = session.ExtendedCareSignupID.ToString(),
                            CalendarID = "Opted Out|" + participantId.ToString(),
                            Title = session.ExtendedCareSessionTitle + " " + session.BeginDateTime.NormalizeToClientTimezone().ToShortTimeString() + " - " + session.EndDateTime.NormalizeToClientTimezone().ToShortTimeString(),
                            StartDate = session.BeginDateTime.NormalizeToClientTimezone(),
                            EndDate = session.EndDateTime.NormalizeToClientTimezone(),
                            ViewName = typeof(PublicExtendedCareSignupView),
                            StateCommand = "UserAdminForPortal",
                            AllDay = false,
                            Parameters = new ParameterDictionary()
                                .AddTo("ExtendedCareParticipantID", participantId)
                                .AddTo("ExtendedCareSessionID", session.ExtendedCareSessionID)
                                .AddTo("ExtendedCareSignupID", session.ExtendedCareSignupID)
                        };

                        calendarItems.Add(calItem);
                    }

                    // Available
                    List<ExtendedCareSignup.Full> sessionsAvailable = states.Contains(AVAILABLE) ? ExtendedCareSignup.App.GetAvailableBetweenDates(participantId, startDate.ToProperString(), endDate.ToProperString()) : new List<ExtendedCareSignup.Full>();
                    // Same pattern, queried only when AVAILABLE was selected.
                    foreach (var session in sessionsAvailable)
                    {
                        // The ID and the ExtendedCareSignupID parameter still come from the signup
                        // record returned for the available session.
                        CalendarItem calItem = new CalendarItem()
                        {
                            ID = session.ExtendedCareSignupID.ToString(),
                            CalendarID = "Available|" + participantId.ToString(),
                            Title = session.ExtendedCareSessionTitle + " " + session.BeginDateTime.NormalizeToClientTimezone().ToShortTimeString() + " - " + session.EndDateTime.NormalizeToClientTimezone().ToShortTimeString(),
                            StartDate = session.BeginDateTime.NormalizeToClientTimezone(),
                            EndDate = session.EndDateTime.NormalizeToClientTimezone(),
                            ViewName = typeof(PublicExtendedCareSignupView),
                            StateCommand = "UserAdminForPortal",
                            AllDay = false,
                            Parameters = new ParameterDictionary()
                                .AddTo("ExtendedCareParticipantID", participantId)
                                .AddTo("ExtendedCareSessionID", session.ExtendedCareSessionID)
                                .AddTo("ExtendedCareSignupID", session.ExtendedCareSignupID)
                        };

                        calendarItems.Add(calItem);
                    }

                    // Items are grouped by state in the order signed up, opted out, available, not
                    // sorted by date.
                    return calendarItems;
                });
            }
        }

        /// <summary>
        /// Builds a new list on each call, naming session, occurrence and event types.
        /// </summary>
        public override List<Type> OperatingOnTypes
        {
            get
            {
                 var types = new List<Type>();

                 types.Add(typeof(ExtendedCareSession));
                 types.Add(typeof(Occurrence));
                 types.Add(typeof(Event));

                 return types;
            }
        }

        public override string CalendarTitle { get { return "Extended Care Session Calendar"; } }

        public override List<ContextMenuConfiguration> EventContextMenu { get { return null; } }
    }
}
