using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
	public partial class ExtendedCareParticipantJoinExtendedCareSession
	{
		public partial class App
		{
			/// <summary>
			/// The signups of each participant in the sessions the participant is joined to, between
			/// the two dates, one calendar item per signup (as the participant's session calendar
			/// shows them), each on the participant's calendar (its id in lower case).
			/// </summary>
			public static List<CalendarItem> GetSignupsForParticipantsForCalendar(List<Guid> ExtendedCareParticipantIDs, string BeginDateClientTime, string EndDate)
			{
				var all_items = new List<CalendarItem>();
				foreach (var participantID in ExtendedCareParticipantIDs)
				{
					var sessionIDs = GetByExtendedCareParticipantID(participantID).PagedData.Select(x => x.ExtendedCareSessionID).Distinct().ToList();
					if (sessionIDs.Count == 0) continue;
					var items = ExtendedCareSignup.App.GetSignupOccurrencesForParticipantSessionsForCalendars(participantID, sessionIDs, BeginDateClientTime, EndDate);
					foreach (var item in items)
						item.CalendarID = participantID.ToString().ToLower();
					all_items.AddRange(items);
				}
				return all_items;
			}

			/// <summary>
			/// The session's active occurrences between the two dates, for one participant, each on
			/// the calendar of its status: "Signed Up" (signed up, checked in or out), "Opted Out",
			/// "Waitlist", or "Available" for an occurrence the participant has no signup for; only
			/// the statuses asked for are returned.
			/// </summary>
			public static List<CalendarItem> GetSignupsForParticipantsAndSessionForCalendar(Guid ExtendedCareParticipantID, Guid ExtendedCareSessionID, string BeginDateClientTime, string EndDate, List<string> Statuses)
			{
				DateTime begin = ClientSettingsHelper.NormalizeFromClientTimezone(BeginDateClientTime.ToDateTime());
				DateTime end = ClientSettingsHelper.NormalizeFromClientTimezone(EndDate.ToDateTime());
				var all_items = new List<CalendarItem>();
				using (var ctx = ExtendedCareParticipantJoinExtendedCareSession.NewDataContext)
				{
					var rows = (from o in ctx.tw_Occurrences
								join s in ctx.tw_ExtendedCareSessions on o.ParentID equals s.ExtendedCareSessionID
								where s.ExtendedCareSessionID == ExtendedCareSessionID &&
									  o.BeginDateTime <= end &&
									  o.EndDateTime >= begin &&
									  o.Active == true
								orderby o.BeginDateTime
								select new
								{
									Occurrence = o,
									SessionTitle = s.Title,
									Signup = ctx.tw_ExtendedCareSignups.Where(g => g.OccurrenceID == o.OccurrenceID && g.ExtendedCareParticipantID == ExtendedCareParticipantID).FirstOrDefault()
								}).ToList();

					foreach (var row in rows)
					{
						string status;
						if (row.Signup == null) status = "Available";
						else if (row.Signup.AttendanceType == ExtendedCareAttendanceTypePicklist.OPT_OUT) status = "Opted Out";
						else if (row.Signup.AttendanceType == ExtendedCareAttendanceTypePicklist.WAITLIST) status = "Waitlist";
						else if (ExtendedCareAttendanceTypePicklist.CountTowardsSignedUpOnCalendar(row.Signup.AttendanceType)) status = "Signed Up";
						else continue;
						if (Statuses != null && !Statuses.Contains(status)) continue;

						var param = new ParameterDictionary();
						param["ExtendedCareSessionID"] = ExtendedCareSessionID;
						param["OccurrenceID"] = row.Occurrence.OccurrenceID;
						if (row.Signup != null) param["ExtendedCareSignupID"] = row.Signup.ExtendedCareSignupID;

						all_items.Add(new CalendarItem()
						{
							CalendarID = status,
							StartDate = row.Occurrence.BeginDateTime,
							EndDate = row.Occurrence.EndDateTime,
							Parameters = param,
							Title = row.SessionTitle,
							Description = row.Signup == null ? status : ExtendedCareAttendanceTypePicklist.GetDisplay(row.Signup.AttendanceType)
						});
					}
				}
				return all_items;
			}
		}
	}
}
