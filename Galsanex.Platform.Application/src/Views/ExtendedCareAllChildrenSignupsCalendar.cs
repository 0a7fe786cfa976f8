/*
 * Feeds a calendar view with one calendar per extended-care participant related to the logged-in
 * person, plus the signup items for whichever of those calendars the client selects. The calendars
 * method builds each calendar ID from the participant GUID, lowercased. The items method reads the
 * selected IDs back from the "Calendars" parameter as a list of GUIDs, so both halves depend on
 * that plain GUID form. Each half is returned as a lambda method configuration that takes a
 * parameter bag.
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
    public class ExtendedCareAllChildrenSignupsCalendar : CalendarViewBase
    {
        public override MethodConfiguration CalendarsMethodConfiguration { get {
                return MethodConfiguration.LambdaMethod(p => {
                    Person p2 = Person.App.GetLoggedInPerson();

                    // With no logged-in person there are no participants to list, so the method
                    // returns null rather than an empty list.
                    if (p2 == null) return null;

                    var extparts = ExtendedCareParticipant.App.GetRelatedByPersonID(p2.PersonID);
                    List<CalendarUI> calendars = new List<CalendarUI>();
                    // Participants are sorted by last name, then first name, before they are
                    // numbered. Colors step by two from 2, so three participants get "2", "4" and
                    // "6".
                    int count = 2;
                    foreach (var ecsess in extparts.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname))
                    {
                        calendars.Add(
                            new CalendarUI()
                            {
                                CalendarID = ecsess.ExtendedCareParticipantID.ToString().ToLower(),
                                Title = ecsess.Firstname + " " + ecsess.Lastname,
                                Color = count.ToString()
                            }
                        );
                        count += 2;
                    }
                    return calendars;
                });
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration { get {
                return MethodConfiguration.LambdaMethod(p => {
                    QueryModifier qm = p.GetQueryModifiers();
                    List<Guid> calendars = p.GetValueOr<List<Guid>>("Calendars", null);
                    // If there are no query modifiers, or a date is missing, the window defaults
                    // to one month either side of the current UTC time.
                    DateTime start = (qm != null && qm.StartDate.HasValue) ? qm.StartDate.Value : DateTime.UtcNow.AddMonths(-1);
                    DateTime end = (qm != null && qm.EndDate.HasValue) ? qm.EndDate.Value : DateTime.UtcNow.AddMonths(1);

                    // An empty or missing selection returns null, not an empty list, and the data
                    // call is skipped.
                    if (calendars == null || calendars.Count == 0)
                    {
                        return null;
                    }

                    // All selected participants go into one call, with the window passed as
                    // ToProperString text.
                    var ret = ExtendedCareParticipantJoinExtendedCareSession.App.GetSignupsForParticipantsForCalendar(
                        calendars, 
                        start.ToProperString(), 
                        end.ToProperString());
            
                    return ret;
                });
            }
        }

        public override List<Type> OperatingOnTypes {
			get {
				List<Type> types = new List<Type>();
				types.Add(typeof(ExtendedCareParticipantJoinExtendedCareSession));
				return types;
			} 
		}

        public override string CalendarTitle { get { return "All Participants"; } }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                return null;
            }
        }
    }
}
