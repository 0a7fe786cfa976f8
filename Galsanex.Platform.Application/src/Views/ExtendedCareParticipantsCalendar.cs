/*
 * Public calendar view that shows every extended-care occurrence for the participants related to a
 * given person, with one calendar per participant. The calendars method turns the "PersonID"
 * parameter into participant calendars keyed by participant GUID. The items method takes the
 * selected GUIDs and loads each participant's occurrences within the date window. For each
 * occurrence it then looks up that participant's signup, so the item can open the public
 * occurrence view with the signup's IDs. Work grows with the data: two lookups per participant,
 * plus one signup query per occurrence.
 */
using System;
using System.Collections.Generic;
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
    [PublicView]
    public class ExtendedCareParticipantsCalendar : CalendarViewBase
    {
        #region InteropInfo
        /// <summary>
        /// Interop settings with fixed getters. The empty setters discard any value assigned.
        /// </summary>
        public virtual Type EventEditViewName { get { return typeof(ExtendedCareSignupView); } set { } }
        public virtual string EventEditStateCommand { get { return "EDIT"; } set { } }
        #endregion

        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(x =>
                {
                    var personID = x.GetValueOr("PersonID", (Guid?)null);
                    // Without a PersonID there is nothing to list, so the method returns null.
                    if(personID == null)
                    {
                        return null;
                    }

                    var participants = ExtendedCareParticipant.App.GetRelatedByPersonID(personID.Value);
                    List<CalendarUI> calendars = new List<CalendarUI>();
                    // Colors start at 0 and rise by one per participant, in the order the data
                    // call returns them. The IDs are not lowercased here.
                    int colorCounter = 0;
                    foreach (var xx in participants)
                    {
                        calendars.Add(new CalendarUI() {
                            CalendarID = xx.ExtendedCareParticipantID.ToString(),  //participant for ParticipantCalendar
                            Title = xx.Firstname + " " + xx.Lastname, 
                            Color = colorCounter.ToString() }); 
                        colorCounter++;
                    }
                    return calendars;
                });
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(x =>
                {
                    // An empty or missing selection yields an empty list rather than null.
                    List<CalendarItem> results = new List<CalendarItem>();
                    QueryModifier qm = x.GetQueryModifiers();
                    List<Guid> calendars = x.GetValueOr<List<Guid>>("Calendars", null);
                    // If the request has no start or end date, the window defaults to one month
                    // either side of the current UTC time.
                    DateTime start = (qm != null && qm.StartDate.HasValue) ? qm.StartDate.Value : DateTime.UtcNow.AddMonths(-1);
                    DateTime end = (qm != null && qm.EndDate.HasValue) ? qm.EndDate.Value : DateTime.UtcNow.AddMonths(1);

                    if (calendars == null || calendars.Count == 0)
                    {
                        return results;
                    }

                    foreach (var extendedCareParticipantID in calendars)
                    {
                        // Fetches only the occurrences that fall inside this participant's window.
                        var occurrences = ExtendedCareParticipant.App.GetOccurrences(extendedCareParticipantID, start, end);
                        // Loaded once per participant to supply the first name used in every item
                        // title.
                        var parent = ExtendedCareParticipant.App.GetFull(extendedCareParticipantID);

                        foreach (var o in occurrences)
                        {
                            // Reuses the qm variable to hold a per-occurrence filter. Start and
                            // end were already read from the request's modifiers above, so
                            // overwriting qm here does not change the window.
                            qm = new QueryModifier();
                            qm.AddColumnFilter(new ColumnFilter("OccurrenceID", "System.Guid", o.OccurrenceID.ToString()));
                            // Filters the participant's signups to this occurrence and takes the
                            // first row, which ties the item to that signup's IDs.
                            var signup = ExtendedCareSignup.App.GetByExtendedCareParticipantID(extendedCareParticipantID, qm).PagedData[0];
                            // The title is the first name followed by the begin and end times in
                            // the culture's short time format, such as "3:00 PM - 5:30 PM". The
                            // UTC-formatted fields copy the T and Z in the pattern literally and
                            // format the stored values without converting them. ParentID carries
                            // the signup ID.
                            results.Add(new CalendarItem()
                            {
                                ID = o.OccurrenceID.ToString(),
                                CalendarID = extendedCareParticipantID.ToString(),
                                Title = parent.Firstname + " " + string.Format("{0:t}", o.BeginDateTime) + " - " + string.Format("{0:t}",o.EndDateTime),
                                Description = o.Description,
                                StartDate = o.BeginDateTime,
                                EndDate = o.EndDateTime,
                                StartDateUtcFormatted = string.Format("{0:yyyyMMddTHHmmssZ}", o.BeginDateTime),
                                EndDateUtcFormatted = string.Format("{0:yyyyMMddTHHmmssZ}", o.EndDateTime),
                                ViewName = typeof(Portals.ExtendedCare.PublicExtendedCareOccurrenceView),
                                StateCommand = "Main",
                                AllDay = false,
                                Parameters = new ParameterDictionary()
                                    .AddTo("ExtendedCareSignupID", signup.ExtendedCareSignupID)
                                    .AddTo("ExtendedCareSessionID", signup.ExtendedCareSessionID)
                                    .AddTo("ExtendedCareSessionSignupConfigID", signup.ExtendedCareSessionSignupConfigID)
                                    .AddTo("ExtendedCareSignupID", signup.ExtendedCareSignupID)
                                    .AddTo("OccurrenceID", signup.OccurrenceID)
                                    .AddTo("ParentID", signup.ExtendedCareSignupID)
                                    .AddTo("ExtendedCareParticipantID", signup.ExtendedCareParticipantID)
                            });
                        }
                    }

                    return results;
                });
            }
        }

        public override List<Type> OperatingOnTypes
        {
            get
            {
                // Declares participant, signup and occurrence as the types this view operates on.
                List<Type> types = new List<Type>();
                types.Add(typeof(ExtendedCareParticipant));
                types.Add(typeof(ExtendedCareSignup));
                types.Add(typeof(Occurrence));
                return types;
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Extended Care Participants";
            }
        }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                return null;
            }
        }

    }
}
