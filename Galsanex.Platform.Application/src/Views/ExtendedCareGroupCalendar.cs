/*
 * Shows extended care session groups as calendars and their scheduled occurrences as events. The
 * calendar list covers every group that Search(null) returns. Items are built only for the
 * calendar IDs in the "Calendars" parameter, by loading each group's occurrence joins and then
 * each Occurrence for its times. Clicking an event opens ExtendedCareSessionGroupView in its EDIT
 * state.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class ExtendedCareGroupCalendar : CalendarViewBase
	{
		/// <summary>
		/// Both setters are empty, so the editor view and the command stay fixed whatever is
		/// assigned.
		/// </summary>
		public virtual Type EventEditViewName { get { return typeof(Galsanex.Platform.Application.Views.ExtendedCareSessionGroupView); } set {} }
		public virtual string EventEditStateCommand { get { return "EDIT"; } set {} }

        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                // Colors are position indexes in Search order: the first group gets "0", the
                // second "1", and so on. Reordering the search results therefore changes the
                // colors.
                return MethodConfiguration.LambdaMethod(x =>
                {
                    var coordinatorsGroups = ExtendedCareSessionGroup.App.Search(null);

                    var calendars = new List<CalendarUI>();
                    int counter = 0;

                    foreach(var eachGroup in coordinatorsGroups)
                    {
                        calendars.Add(new CalendarUI { CalendarID = eachGroup.ExtendedCareSessionGroupID.ToString(), Title = eachGroup.Title, Color = counter.ToString() });
                        counter++;
                    }

                    return calendars;
                });
            }    
        }

        public override MethodConfiguration ItemsMethodConfiguration { get{
			return MethodConfiguration.LambdaMethod(x => { 
                var items = new List<CalendarItem>();

                var modifiers = x.GetQueryModifiers();
                var calendarIDs = x.GetValueOr<List<Guid>>("Calendars");
                var start = modifiers?.StartDate ?? DateTime.UtcNow.AddMonths(-1);
                var end = modifiers?.EndDate ?? DateTime.UtcNow.AddMonths(1);

                // With no calendars selected, an empty list is returned before any database
                // lookup.
                if (calendarIDs == null || calendarIDs.Count == 0) {
                    return items;
                }

                // Each join triggers its own Occurrence.App.Get, so a group with N joins costs N
                // occurrence lookups on top of the join query.
                foreach(var eachID in calendarIDs)
                {
                    //For each group, have to return ALL of the existing dates
                    var existingScheduleSessions = ExtendedCareSessionGroupJoinOccurrence.App.GetByExtendedCareSessionGroupID(eachID);

                    //Go through those existing dates, and create CalendarItems for them, based on their times
                    foreach(var eachSessionJoin in existingScheduleSessions)
                    {
                        //Get the occurrence so we can get the start and end times
                        var occurrence = Occurrence.App.Get(eachSessionJoin.OccurrenceID);
                        // In the formatting pattern, T and Z are literal characters. The output is
                        // a compact timestamp of the occurrence's stored time, with no time-zone
                        // conversion done by the formatting.
                        var CalendarItemToAdd = new CalendarItem
                        {
                            ID = eachSessionJoin.OccurrenceID.ToString(),
                            CalendarID = eachID.ToString(),
                            Title = "Title",
                            Description = "Description",
                            StartDate = occurrence.BeginDateTime,
                            EndDate = occurrence.EndDateTime,
                            StartDateUtcFormatted = String.Format("{0:yyyyMMddTHHmmssZ}", occurrence.BeginDateTime),
                            EndDateUtcFormatted = String.Format("{0:yyyyMMddTHHmmssZ}", occurrence.EndDateTime),
                            AllDay = false,
                            Parameters = new ParameterDictionary().AddTo("EventID", "").AddTo("ParentSystemClassID", "").AddTo("OccurrenceID", "").AddTo("CalendarTitle", "")
                        };

                        items.Add(CalendarItemToAdd);
                    }
                }
                return items;
			});
		} }

        /// <summary>
        /// Lists the three types that the calendar and item lambdas read.
        /// </summary>
        public override List<Type> OperatingOnTypes { get{
			var list = new List<Type>();
			list.Add(typeof(ExtendedCareSessionGroup));
            list.Add(typeof(ExtendedCareSessionGroupJoinOccurrence));
            list.Add(typeof(Occurrence));
			return list;
		} }
		public override string CalendarTitle { get{
			return "Extended Care Group Calendar";
		} }

        /// <summary>
        /// Returning null supplies no context menu entries for events.
        /// </summary>
        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
				return null;
			}
		}

	}
}
