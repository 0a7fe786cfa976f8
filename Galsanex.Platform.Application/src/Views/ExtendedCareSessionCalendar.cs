/*
 * Public calendar view with one calendar per active extended-care session, showing signup
 * occurrences for the sessions the client selects. Calendar IDs are the session GUIDs as given by
 * ToString. The items method reads them back from "Calendars" as a list of GUIDs and passes them,
 * together with the date window, to a single data call.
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
    public class ExtendedCareSessionCalendar : CalendarViewBase
    {
        #region InteropInfo
        /// <summary>
        /// Interop settings with fixed getters. The empty setters discard any value assigned.
        /// </summary>
        public virtual Type EventEditViewName { get { return typeof(ExtendedCareSignupView); }    set { } }
        public virtual string EventEditStateCommand { get { return "EDIT"; }    set { } }
        #endregion

        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(x => {
                    // Restricts the session search to Active = true through a typed column filter.
                    // No request parameters are read.
                    QueryModifier qm = new QueryModifier();
                    qm.AddColumnFilter(new ColumnFilter("Active", "System.Boolean", "true"));
                    var result = ExtendedCareSession.App.Search(qm);
                    List<CalendarUI> calendars = new List<CalendarUI>();
                    // Colors rise by two from 2, so sessions get "2", "4", "6" and so on, in
                    // search order.
                    int colorCounter = 2;
                    foreach (var session in result)
                    {
                        calendars.Add(new CalendarUI() { CalendarID = session.ExtendedCareSessionID.ToString(), Title = session.Title, Color = colorCounter.ToString() });
                        colorCounter += 2;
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
                    List<CalendarItem> results = new List<CalendarItem>();
                    QueryModifier qm = x.GetQueryModifiers();
                    List<Guid> calendars = x.GetValueOr<List<Guid>>("Calendars", null);
                    // Without modifiers or dates, the window defaults to one month either side of
                    // the current UTC time.
                    DateTime start = (qm != null && qm.StartDate.HasValue) ? qm.StartDate.Value : DateTime.UtcNow.AddMonths(-1);
                    DateTime end = (qm != null && qm.EndDate.HasValue) ? qm.EndDate.Value : DateTime.UtcNow.AddMonths(1);

                    // An empty or missing selection returns an empty list and skips the query.
                    if (calendars == null || calendars.Count == 0)
                    {
                        return results;
                    }

                    // Every selected session goes into one call, with the dates passed as
                    // ToProperString text.
                    var occurrences = ExtendedCareSignup.App.GetSignupOccurrencesForSessionForCalendars(
                        calendars,
                        start.ToProperString(),
                        end.ToProperString());

                    return occurrences;
                });
            }
        }

        public override List<Type> OperatingOnTypes
        {
            get
            {
                // Declares session, occurrence and event as the types this view operates on.
                List<Type> types = new List<Type>();
                types.Add(typeof(ExtendedCareSession));
                types.Add(typeof(Occurrence));
                types.Add(typeof(Event));
                return types;
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Extended Care Session Calendar";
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
