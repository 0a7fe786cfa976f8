/*
 * Shows every occurrence of one extended-care session, split into an Active calendar and an
 * Inactive calendar, and opens the occurrence editor when an item is clicked. Calendar IDs take
 * the form "Active|sessionID" or "Inactive|sessionID". The items method recovers the session ID
 * from the second part. It then files each occurrence under the calendar that matches the
 * occurrence's own Active flag, so the first part of a selected ID is never parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
    public class ExtendedCareSessionOccurrencesCalendar : CalendarViewBase
    {
        /// <summary>
        /// Prefixes for the two calendar IDs. The calendars and items methods both build IDs from
        /// these fields, so items land on the matching calendar.
        /// </summary>
        public string ACTIVE = "Active";
        public string INACTIVE = "Inactive";

        public override MethodConfiguration CalendarsMethodConfiguration { get {
                return MethodConfiguration.LambdaMethod(p => {
                    Guid? sessid = p.GetValueOr<Guid?>("ExtendedCareSessionID", null);
                    // The session ID is mandatory. Without it the method throws.
                    if (sessid == null) throw new Exception("ExtendedCareSessionID is required to view this calendar.");
                    
                    // Only the Inactive calendar is built with StartOff set. Each calendar uses a
                    // fixed hex color.
                    List<CalendarUI> calendars = new List<CalendarUI>()
                    {
                        new CalendarUI() { Title = "Active", CalendarID = string.Format("{0}|{1}", ACTIVE, sessid), Color = "#090" },
                        new CalendarUI() { Title = "Inactive", CalendarID = string.Format("{0}|{1}", INACTIVE, sessid), StartOff = true, Color = "#900" },
                    };
                    
                    return calendars;
                });
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration { get {
                return MethodConfiguration.LambdaMethod(p => {
                    var calendars = p.GetValueOr<object[]>("Calendars", null);

                    if (calendars == null) return null;
                    var ids = calendars.Select(x => Convert.ToString(x));
                    // The session comes from the second '|' segment of the first selected ID.
                    Guid sessid = ids.Select(x => new Guid(x.Split('|')[1])).FirstOrDefault();
                    
                    // Loads every occurrence of the session. No date window or calendar selection
                    // is applied to this query.
                    var occurrences = Occurrence.App.GetForExtendedCareSession(sessid);

                    if (occurrences == null) return occurrences;
                    
                    // Titles show the status and a signup count. With a capacity set, a title
                    // reads like "Active (3 of 10 signups)". Without one, it reads like "Active (3
                    // signed up)".
                    var ret = occurrences.Select(x => new CalendarItem()
                    {
                        CalendarID = string.Format("{0}|{1}", x.Active ? ACTIVE : INACTIVE, sessid),
                        Title = string.Format("{0}{1}", x.Active ? "Active" : "Inactive",
                            x.Capacity.HasValue ? string.Format(" ({0} of {1} signups)", x.SignupsCount, x.Capacity) : string.Format(" ({0} signed up)", x.SignupsCount)),
                        StartDate = x.BeginDateTime,
                        EndDate = x.EndDateTime,
                        ViewName = typeof(OccurrenceView),
                        StateCommand = "EditForExtendedCare",
                        Parameters = new ParameterDictionary().AddTo("OccurrenceID", x.OccurrenceID),
                    }).ToList();
                    
                    return ret;
                });
            }
        }

        public override List<Type> OperatingOnTypes { get {
                List<Type> types = new List<Type>();
                types.Add(typeof(Occurrence));
                return types;
			} 
		}
        
        public override string CalendarTitle
        {
            get
            {
                return "null";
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
