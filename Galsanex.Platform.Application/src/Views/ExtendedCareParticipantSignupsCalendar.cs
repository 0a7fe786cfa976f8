/*
 * Shows one participant's signups, with one calendar for each of that participant's active
 * extended-care sessions. Calendar IDs are composite "sessionID|participantID" strings. The items
 * method splits those IDs apart to query occurrences, then appends the participant to each
 * returned item so that the item's CalendarID matches the composite form again.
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
    public class ExtendedCareParticipantSignupsCalendar : CalendarViewBase
    {
        public override MethodConfiguration CalendarsMethodConfiguration { get {
                return MethodConfiguration.LambdaMethod(p => {
                    Guid? partid = p.GetValueOr<Guid?>("ExtendedCareParticipantID", null);
                    // In this method a missing participant ID throws. The items method instead
                    // returns null when no calendars are given.
                    if (partid == null) throw new Exception("An ExtendedCareParticipantID is required to use this calendar.");
                    // ToList runs the Select once, in order, so the post-increment numbers the
                    // colors 1, 2, 3 and so on across the sessions.
                    int count = 1;
                    var sessions = ExtendedCareSession.App.GetActiveForParticipant(partid.Value);// No signups for inactive sessions
                    return sessions.Select(x => new CalendarUI()
                    {
                        Title = x.Title,
                        CalendarID = string.Format("{0}|{1}", x.ExtendedCareSessionID, partid.Value).ToLower(),
                        Color = (count++).ToString()
                    }).ToList();
                });
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration { get {
                return MethodConfiguration.LambdaMethod(p => {
                    var calendars = p.GetValueOr<object[]>("Calendars", null);
                    
                    if (calendars == null) return null;

                    // The selected calendar IDs arrive as untyped objects and are converted to
                    // strings before they are parsed.
                    var ids = calendars.Select(x => Convert.ToString(x));
                    QueryModifier qm = p.GetQueryModifiers();
                    var start = qm.StartDate.ToProperString();
                    var end = qm.EndDate.ToProperString();
                    // Each ID is split on '|'. The first part is the session and the second is the
                    // participant. The participant comes from the first entry only, because every
                    // ID built above carries the same participant.
                    List<Guid> sessionIDs = ids.Select(x => new Guid(x.Split('|')[0])).ToList();
                    Guid participantID = ids.Select(x => new Guid(x.Split('|')[1])).FirstOrDefault();

                    var occurences = ExtendedCareSignup.App.GetSignupOccurrencesForParticipantSessionsForCalendars(
                        participantID,
                        sessionIDs,
                        start,
                        end);

                    if (occurences != null)
                    {
                        foreach(var x in occurences)
                        {
                            // Appends the participant and lowercases the result. An item whose
                            // CalendarID is a session GUID becomes "session|participant", which
                            // lines up with the lowercased calendar IDs built above.
                            x.CalendarID = string.Format("{0}|{1}", x.CalendarID, participantID).ToLower();
                        }
                    }

                    return occurences;
                });
            }
        }

        public override List<Type> OperatingOnTypes { get {
                List<Type> types = new List<Type>();
                types.Add(typeof(ExtendedCareSignup));
                return types;
            } }
        public override string CalendarTitle { get { return "Participant Signups"; } }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                return null;
            }
        }
    }
}
