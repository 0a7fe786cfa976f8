using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
	public partial class ActivityTimeSlot
	{
		public partial class App
		{
			/// <summary>
			/// Occurrence time slots in the date range for the volunteer calendars: with OnlyMine,
			/// those the logged-in volunteer signed up for; otherwise those with places left or
			/// already held by the volunteer (HasSignup).
			/// </summary>
			public static List<Full> GetAvailableSignupsForDateRange(DateTime StartDate, DateTime EndDate, bool OnlyMine)
			{
				var volunteer = Volunteer.App.GetLoggedIn();
				Guid? volunteerID = volunteer == null ? (Guid?)null : volunteer.VolunteerID;

				using (var ctx = NewDataContext)
				{
					var slots = from at in ctx.tw_ActivityTimeSlots
								join o in ctx.tw_Occurrences on at.ActivityTimeSlotID equals o.ParentID
								let signedUp = at.tw_VolunteerSignups.Where(vs => vs.OccurrenceID == o.OccurrenceID).Count()
								let mine = at.tw_VolunteerSignups.Where(vs => vs.OccurrenceID == o.OccurrenceID && vs.VolunteerID == volunteerID).Count() > 0
								where at.UseOccurrences && o.BeginDateTime < EndDate && o.EndDateTime > StartDate
									&& (OnlyMine ? mine : (mine || signedUp < at.NeededBlocks))
								orderby o.BeginDateTime
								select new Full(at)
								{
									Title = at.Title,
									OccurrenceBeginDateTime = o.BeginDateTime,
									OccurrenceEndDateTime = o.EndDateTime,
									OccurrenceID = o.OccurrenceID,
									AlreadySignedUp = signedUp,
									HasSignup = mine,
									NeededBlocks = at.NeededBlocks,
									ActivityTitle = at.tw_Activity.Title,
									ActivityTypeID = at.tw_Activity.ActivityTypeID,
									ActivityTypeTitle = at.tw_Activity.tw_ActivityType.Title
								};

					return slots.ToList();
				}
			}
		}
	}
}
