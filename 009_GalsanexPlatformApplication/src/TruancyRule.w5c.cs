using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
	public partial class TruancyRule
	{
		public partial class App
		{
			/// <summary>
			/// For each rule (by Order), the students whose attendances in the term carry one of the
			/// rule's statuses (arrival or departure), not yet tied to a punishment, at least Count
			/// times: counted over all attendance ("Any"), school days only, course occurrences only
			/// ("AnyCourse"), or per course ("PerCourse").
			/// </summary>
			public static List<TruancyRuleViolation> GetTruancyRuleViolations(Guid TermID)
			{
				var term = Term.App.Get(TermID);
				var begin = Convert.ToDateTime(term.BeginDate).MakeStartDate().ToProperString();
				var end = Convert.ToDateTime(term.EndDate).MakeEndDate().ToProperString();
				int school_day_scid = new SchoolDay().GetSystemClassId();
				int occurrence_scid = new Occurrence().GetSystemClassId();
				var violations = new List<TruancyRuleViolation>();
				using (var ctx = NewDataContext)
				{
					foreach (var rule in search_query(ctx).OrderBy(r => r.Order).ToList())
					{
						var statuses = ctx.tw_TruancyRuleJoinAttendanceStatus.Where(j => j.TruancyRuleID == rule.TruancyRuleID).Select(j => j.AttendanceStatusID);
						var punished = ctx.tw_AttendanceJoinPunishments.Select(j => j.AttendanceID);
						var q = Attendance.App.search_query(ctx).Where(a => a.AttendedOn.CompareTo(begin) >= 0 && a.AttendedOn.CompareTo(end) <= 0 &&
							((a.ArrivalStatusID.HasValue && statuses.Contains(a.ArrivalStatusID.Value)) || (a.DepartureStatusID.HasValue && statuses.Contains(a.DepartureStatusID.Value))) &&
							!punished.Contains(a.AttendanceID));
						if (rule.CountOn == TruancyRuleCountOnPickList.PerSchoolDay)
							q = q.Where(a => a.ParentSystemClassID == school_day_scid);
						else if (rule.CountOn == TruancyRuleCountOnPickList.PerCourse || rule.CountOn == TruancyRuleCountOnPickList.AnyCourse)
							q = q.Where(a => a.ParentSystemClassID == occurrence_scid);
						var list = q.OrderBy(a => a.AttendedOn).ToList();

						// Per course, each occurrence counts toward the course it belongs to.
						var occurrenceIDs = list.Select(a => a.ParentID).Distinct().ToList();
						var courseOf = rule.CountOn == TruancyRuleCountOnPickList.PerCourse
							? ctx.tw_Occurrences.Where(o => occurrenceIDs.Contains(o.OccurrenceID)).ToDictionary(o => o.OccurrenceID, o => o.ParentID)
							: new Dictionary<Guid, Guid>();
						foreach (var g in list.GroupBy(a => new { a.AttendeeID, CourseID = courseOf.ContainsKey(a.ParentID) ? courseOf[a.ParentID] : Guid.Empty }))
						{
							if (g.Count() < rule.Count) continue;
							violations.Add(new TruancyRuleViolation
							{
								StudentID = g.Key.AttendeeID,
								StudentTitle = g.First().AttendeeTitle,
								PunishmentTypeID = rule.PunishmentTypeID,
								ViolatedRule = rule,
								ViolatedOn = g.ToList()
							});
						}
					}
				}
				return violations;
			}
		}
	}
}
