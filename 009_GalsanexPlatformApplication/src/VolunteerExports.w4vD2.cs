using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public static partial class VolunteerExports
	{
		/// <summary>
		/// One row per volunteer who is a student of the enrollment choices (IncludeStudents) or a
		/// guardian of one (IncludeGuardians), with the hours of signups completed and of misc.
		/// work logged between the dates (an empty date is no bound). The CSV text is the list's
		/// only item.
		/// </summary>
		public static List<string> HoursLoggedPerVolunteerAsCSV(string StartDate, string EndDate, bool IncludeStudents, bool IncludeGuardians, EnrollmentQueryParameterShape Shape)
		{
			using (var ctx = new Volunteer().NewDataContext)
			{
				var students = StudentPersonIDs(ctx, Shape);
				var guardians = ctx.tw_PersonJoins.Where(pj => pj.IsGuardian && students.Contains(pj.OtherPersonID)).Select(pj => pj.PersonID);
				var personIDs = ctx.tw_Persons.Where(p => (IncludeStudents && students.Contains(p.PersonID)) || (IncludeGuardians && guardians.Contains(p.PersonID))).Select(p => p.PersonID);

				var rows = MinutesFor(ctx, personIDs, StartDate, EndDate).OrderBy(x => x.Lastname).ThenBy(x => x.Firstname)
					.Select(x => new Dictionary<string, object>
					{
						{ "Firstname", x.Firstname },
						{ "Lastname", x.Lastname },
						{ "Signup Hours", Hours(x.SignupMinutes) },
						{ "Misc Hours", Hours(x.MiscMinutes) },
						{ "Total Hours", Hours(x.SignupMinutes + x.MiscMinutes) }
					}).ToList();

				return new List<string> { rows.ExportToCSV() };
			}
		}

		/// <summary>
		/// One row per student of the enrollment choices, with the hours logged between the dates
		/// by the volunteers who are that student's guardians.
		/// </summary>
		public static List<string> HoursLoggedPerStudentAsCSV(string StartDate, string EndDate, EnrollmentQueryParameterShape Shape)
		{
			using (var ctx = new Volunteer().NewDataContext)
			{
				var students = StudentPersonIDs(ctx, Shape);
				var studentRows = ctx.tw_Persons.Where(p => students.Contains(p.PersonID)).Select(p => new { p.PersonID, p.Firstname, p.Lastname }).ToList();
				var joins = ctx.tw_PersonJoins.Where(pj => pj.IsGuardian && students.Contains(pj.OtherPersonID)).Select(pj => new { pj.PersonID, pj.OtherPersonID }).ToList();
				var guardianIDs = ctx.tw_PersonJoins.Where(pj => pj.IsGuardian && students.Contains(pj.OtherPersonID)).Select(pj => pj.PersonID);
				var minutes = MinutesFor(ctx, guardianIDs, StartDate, EndDate);

				var rows = studentRows.OrderBy(s => s.Lastname).ThenBy(s => s.Firstname).Select(s =>
				{
					var ofGuardians = minutes.Where(m => joins.Any(j => j.OtherPersonID == s.PersonID && j.PersonID == m.PersonID)).ToList();
					var signup = ofGuardians.Sum(m => m.SignupMinutes);
					var misc = ofGuardians.Sum(m => m.MiscMinutes);
					return new Dictionary<string, object>
					{
						{ "Student Firstname", s.Firstname },
						{ "Student Lastname", s.Lastname },
						{ "Guardians", string.Join("; ", ofGuardians.Select(m => m.Firstname + " " + m.Lastname)) },
						{ "Signup Hours", Hours(signup) },
						{ "Misc Hours", Hours(misc) },
						{ "Total Hours", Hours(signup + misc) }
					};
				}).ToList();

				return new List<string> { rows.ExportToCSV() };
			}
		}

		class VolunteerMinutes
		{
			public Guid PersonID { get; set; }
			public string Firstname { get; set; }
			public string Lastname { get; set; }
			public int SignupMinutes { get; set; }
			public int MiscMinutes { get; set; }
		}

		static IQueryable<Guid> StudentPersonIDs(PlatformDataContext ctx, EnrollmentQueryParameterShape Shape)
		{
			var enrollmentIDs = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, Shape, false);
			return ctx.tw_Enrollments.Where(e => enrollmentIDs.Contains(e.EnrollmentID)).Select(e => e.tw_Admission.tw_Student.PersonID).Distinct();
		}

		static List<VolunteerMinutes> MinutesFor(PlatformDataContext ctx, IQueryable<Guid> PersonIDs, string StartDate, string EndDate)
		{
			var begin = StartDate.ToDateTimeNullable();
			var end = EndDate.ToDateTimeNullable();
			return (from v in ctx.tw_Volunteers
					join p in ctx.tw_Persons on v.PersonID equals p.PersonID
					where PersonIDs.Contains(v.PersonID)
					select new VolunteerMinutes
					{
						PersonID = p.PersonID,
						Firstname = p.Firstname,
						Lastname = p.Lastname,
						SignupMinutes = v.tw_VolunteerSignups.Where(vs => vs.CompletedOn != null && (begin == null || vs.CompletedOn >= begin) && (end == null || vs.CompletedOn <= end)).Sum(vs => (int?)vs.NumberOfMinutes) ?? 0,
						MiscMinutes = v.tw_VolunteerWorkLogMiscs.Where(m => m.ClockedOut != null && (begin == null || m.ClockedOut >= begin) && (end == null || m.ClockedOut <= end)).Sum(m => (int?)m.MinutesWorked) ?? 0
					}).ToList();
		}

		static decimal Hours(int Minutes)
		{
			return Math.Round(Minutes / 60m, 2);
		}
	}
}
