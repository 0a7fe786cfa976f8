/*
 * Shows one participant's occurrences in a single session as four status calendars: Signed Up,
 * Available, Opted Out and Waitlist. The calendars method picks the first active session from the
 * supplied session list. It returns calendars only when the participant has an approved join to
 * that session. Calendar IDs encode "status|participantID~sessionID". The items method parses the
 * statuses and the two IDs back out, queries with them, and re-appends the suffix to each item's
 * CalendarID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
    public class ExtendedCareSingleParticipantCalendar : CalendarViewBase
    {
        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p => {
                    Guid? participant_id = p.GetValueOr<Guid?>("ExtendedCareParticipantID", null);
                    object[] sessions = p.GetValueOr<object[]>("ExtendedCareSessions", null);

                    // Short-circuit order matters here: Length is read only after sessions is
                    // known to be non-null. A missing participant, missing sessions or an empty
                    // array all yield null.
                    if (!(participant_id.HasValue && sessions != null) || sessions.Length == 0)
                    {
                        return null;
                    }

                    // Each raw session object becomes a ParameterDictionary, which is applied onto
                    // a new ExtendedCareSession so its Active flag can be checked. Inactive
                    // sessions are dropped.
                    var eSessions = sessions.Select(x => new ParameterDictionary(x))
                        .Select(x =>
                        {
                            ExtendedCareSession session = new ExtendedCareSession();
                            session.ApplyDictionary(x);
                            return session;
                        }).Where(x => x.Active);
                    // The first active session, in the order supplied, is the one the calendars
                    // are built for.
                    Guid sessionToUse = eSessions.Select(x => x.ExtendedCareSessionID).FirstOrDefault();

                    // Counts the approved join records that link this participant to the chosen
                    // session. If there are none, no calendars are offered.
                    int optedInCount = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareSessionID(sessionToUse, null)
                        .Where(x => x.ExtendedCareParticipantID == participant_id && x.IsApproved).Count();

                    if (optedInCount == 0)
                    {
                        return null;
                    }

                    return new List<CalendarUI>()
                    {
                        new CalendarUI() { CalendarID = "Signed Up|" + participant_id + "~" + sessionToUse, Color = "#090", Title = "Signed Up" },
                        new CalendarUI() { CalendarID = "Available|" + participant_id + "~" + sessionToUse, Color = "#3939ff", Title = "Available" },
                        new CalendarUI() { CalendarID = "Opted Out|" + participant_id + "~" + sessionToUse, Color = "#ef1515", Title = "Opted Out" },
                        new CalendarUI() { CalendarID = "Waitlist|" + participant_id + "~" + sessionToUse, Color = "#FF930F", Title = "Waitlist" },
                    };
                });
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration { get {
                return MethodConfiguration.LambdaMethod(p => {
                    QueryModifier qm = p.GetQueryModifiers();
                    var calendars = p.GetValueOr<List<string>>("Calendars", null);
                    DateTime start = (qm != null && qm.StartDate.HasValue) ? qm.StartDate.Value : DateTime.UtcNow.AddMonths(-1);
                    DateTime end = (qm != null && qm.EndDate.HasValue) ? qm.EndDate.Value : DateTime.UtcNow.AddMonths(1);
                    
                    if (calendars == null || calendars.Count == 0) return new List<CalendarItem>();

                    // Statuses are the part before '|' in each selected ID. Selecting Signed Up
                    // and Waitlist, for example, passes "Signed Up" and "Waitlist" to the query.
                    var statuses = calendars.Select(x => x.Split('|')[0]).ToList();
                    // The participant and session IDs come from the first selected ID only, split
                    // on '~'. Every calendar ID built above carries the same pair.
                    var ids = calendars[0].Split('|')[1].Split('~');
                    var participantID = new Guid(ids[0]);
                    var sessid = new Guid(ids[1]);

                    var items = ExtendedCareParticipantJoinExtendedCareSession.App.GetSignupsForParticipantsAndSessionForCalendar(
                        participantID, 
                        sessid, 
                        start.ToProperString(), 
                        end.ToProperString(),
                        statuses);
                    // A null result becomes an empty list, so both the loop and the caller receive
                    // a list.
                    items = items ?? new List<CalendarItem>();

                    foreach(var x in items)
                    {
                        // Re-appends the original "participant~session" text exactly as it was
                        // parsed. An item with CalendarID "Waitlist" becomes "Waitlist|pid~sid",
                        // which matches its calendar's ID.
                        x.CalendarID = x.CalendarID + "|" + ids[0] + "~" + ids[1];
                    }

                    return items;
                });
            }
        }
        
        public override List<Type> OperatingOnTypes {
			get {
				List<Type> types = new List<Type>();
				types.Add(typeof(ExtendedCareSignup));
				return types;
			} 
		}

        /// <summary>
        /// The title is placeholder text in double braces, not a literal session name.
        /// </summary>
        public override string CalendarTitle { get { return "{{ExtendedCareSessionTitle}}"; } }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                return null;
            }
        }
    }
}
