/*
 * Holds plain data shapes for volunteer-hours screens and builds two CSV exports of volunteer
 * hours. Both exports start from the person IDs of students reached through the enrollments that
 * CreateSuperTermAndTermLogicForEnrollments selects, and then from those students' guardians
 * through guardian PersonJoins. MinutesFor sums, for each volunteer record, the minutes of
 * completed signups and of clocked-out misc. logs inside the date bounds, and Hours turns minutes
 * into hours. The per-student export matches guardians' minutes to each student in memory.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using Galsanex.Common.Admin;
using System.Web;
using System.Transactions;
using static Galsanex.Platform.Application.VolunteerHoursStudentLoggedExportRow;
using System.Linq;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Each int here has a string companion ending in Display; nothing in the type keeps the two in
	/// step, so whoever fills it sets both.
	/// </summary>
	public class ActivityTimeSlotBlocksSummary
	{
		public int TotalMin { get; set; }
		public string TotalMinDisplay { get; set; }
		public int TotalMax { get; set; }
		public string TotalMaxDisplay { get; set; }
		public int YourMin { get; set; }
		public string YourMinDisplay { get; set; }
		public int YourMax { get; set; }
		public string YourMaxDisplay { get; set; }
		public int AlreadySignedUp { get; set; }
		public string AlreadySignedUpDisplay { get; set; }
		public int AlreadyLogged { get; set; }
		public string AlreadyLoggedDisplay { get; set; }

		public int BlockSizeInMinutes { get; set; }
		public int BlocksLeft { get; set; }
		public int NeededBlocks { get; set; }
		public string NeededBlocksDisplay { get; set; }
	}

	/// <summary>
	/// Properties marked DoNotExport carry IDs alongside the row but are kept out of the exported
	/// columns by that attribute.
	/// </summary>
	public class VolunteerHoursStudentLoggedExportRow
	{
		[Galsanex.Common.Admin.Views.DoNotExport] public Guid PersonID { get; set; }
		[Galsanex.Common.Admin.Views.DoNotExport] public Guid GuardianOrPersonID { get; set; }
		[Galsanex.Common.Admin.Views.DoNotExport] public Guid VolunteerID { get; set; }
		public string StudentFirstname { get; set; }
		public string StudentLastname { get; set; }
		public string Email { get; set; }
		public string Phone { get; set; }
		public string Address { get; set; }
		public string PrimaryGuardianFirstname { get; set; }
		public string PrimaryGuardianLastname { get; set; }
		public string PrimaryGuardianEmail { get; set; }
		public string PrimaryGuardianPhone { get; set; }
		public string PrimaryGuardianAddress { get; set; }

		public string StartDate { get; set; }
		public string EndDate { get; set; }
		public string CurrentProgramOfWards { get; set; }
		public string GuardiansOfWard { get; set; }
		public decimal OverallHoursCompleted { get; set; }
		public decimal MiscHoursCompleted { get; set; }
		public decimal TotalSignupHoursCompleted { get; set; }
		public decimal BlockSignupHoursCompleted { get; set; }
		public decimal DateSpecificSignupHoursCompleted { get; set; }
		public decimal TotalCommittedOutstandingHours { get; set; }
		public decimal BlockSignupCommittedOutstandingHours { get; set; }
		public decimal DateSpecificCommittedOutstandingHours { get; set; }
	}

	public class VolunteerHoursLoggedExportRow
	{
		[Galsanex.Common.Admin.Views.DoNotExport] public Guid PersonID { get; set; }
		[Galsanex.Common.Admin.Views.DoNotExport] public Guid VolunteerID { get; set; }
		public string VolunteerFirstname { get; set; }
		public string VolunteerLastname { get; set; }
		public string Email { get; set; }
		public string Phone { get; set; }
		public string Address { get; set; }
		public string Roles { get; set; }
		public string StartDate { get; set; }
		public string EndDate { get; set; }
		public string CurrentProgramOfWards { get; set; }
		public decimal OverallHoursCompleted { get; set; }
		public decimal MiscHoursCompleted { get; set; }
		public decimal TotalSignupHoursCompleted { get; set; }
		public decimal BlockSignupHoursCompleted { get; set; }
		public decimal DateSpecificSignupHoursCompleted { get; set; }
		public decimal TotalCommittedOutstandingHours { get; set; }
		public decimal BlockSignupCommittedOutstandingHours { get; set; }
		public decimal DateSpecificCommittedOutstandingHours { get; set; }
	}

	public class MyVolunteerSummary
	{
		public List<VolunteerSignup.Full> CompletedSignups { get; set; }
		public List<VolunteerSignup.Full> OutstandingSignups { get; set; }
		public MyVolunteerMiscSummary Misc { get; set; }
		public List<VolunteerWorkLogMisc.Full> MiscRecords { get; set; }
	}

	/// <summary>
	/// MiscMinutesWorked is a decimal, unlike the int minute counts elsewhere in this file, and
	/// MiscSinceDate is held as text.
	/// </summary>
	public class MyVolunteerMiscSummary
	{
		public string MiscSinceDate { get; set; }
		public decimal MiscMinutesWorked { get; set; }
		public string MiscMinutesWorkedDisplay { get; set; }
	}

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
				// Selecting from tw_Persons rather than from the joins lists each person once,
				// even a guardian of several students; with both Include flags false, no person is
				// chosen.
				var personIDs = ctx.tw_Persons.Where(p => (IncludeStudents && students.Contains(p.PersonID)) || (IncludeGuardians && guardians.Contains(p.PersonID))).Select(p => p.PersonID).Inline();

				// Only persons with a tw_Volunteers row appear, and one with nothing in range gets
				// zero hours. The total is rounded from summed minutes, so 20 and 20 minutes show
				// as 0.33 and 0.33 but total 0.67.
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
				// Students and guardian pairs are loaded into memory, so the matching below runs
				// there, while guardianIDs stays a query for MinutesFor.
				var studentRows = ctx.tw_Persons.Where(p => students.Contains(p.PersonID)).Select(p => new { p.PersonID, p.Firstname, p.Lastname }).ToList();
				var joins = ctx.tw_PersonJoins.Where(pj => pj.IsGuardian && students.Contains(pj.OtherPersonID)).Select(pj => new { pj.PersonID, pj.OtherPersonID }).ToList();
				var guardianIDs = ctx.tw_PersonJoins.Where(pj => pj.IsGuardian && students.Contains(pj.OtherPersonID)).Select(pj => pj.PersonID).Inline();
				var minutes = MinutesFor(ctx, guardianIDs, StartDate, EndDate);

				var rows = studentRows.OrderBy(s => s.Lastname).ThenBy(s => s.Firstname).Select(s =>
				{
					// Keeps the minute entries whose person is paired with this student in joins.
					// A guardian of two students counts in both rows. A guardian with no volunteer
					// record is left out of the names and sums. A student with no matching
					// guardians gets an empty Guardians cell and zero hours.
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
			// The path runs from enrollment through admission to student to reach the person;
			// Distinct drops repeats when one student has several selected enrollments.
			return ctx.tw_Enrollments.Where(e => enrollmentIDs.Contains(e.EnrollmentID)).Select(e => e.tw_Admission.tw_Student.PersonID).Distinct().Inline();
		}

		static List<VolunteerMinutes> MinutesFor(PlatformDataContext ctx, IQueryable<Guid> PersonIDs, string StartDate, string EndDate)
		{
			// A null date leaves that side of the range open, as the begin == null and end == null
			// tests below show.
			var begin = StartDate.ToDateTimeNullable();
			var end = EndDate.ToDateTimeNullable();
			// The join gives one entry per tw_Volunteers row, so a person with two volunteer
			// records appears twice.
			return (from v in ctx.tw_Volunteers
					join p in ctx.tw_Persons on v.PersonID equals p.PersonID
					where PersonIDs.Contains(v.PersonID)
					select new VolunteerMinutes
					{
						// Both bounds are inclusive, on CompletedOn for signups and on ClockedOut
						// for misc. logs. Casting to int? before Sum lets an empty set come back
						// as null, which ?? turns into 0.
						PersonID = p.PersonID,
						Firstname = p.Firstname,
						Lastname = p.Lastname,
						SignupMinutes = v.tw_VolunteerSignups.Where(vs => vs.CompletedOn != null && (begin == null || vs.CompletedOn >= begin) && (end == null || vs.CompletedOn <= end)).Sum(vs => (int?)vs.NumberOfMinutes) ?? 0,
						MiscMinutes = v.tw_VolunteerWorkLogMiscs.Where(m => m.ClockedOut != null && (begin == null || m.ClockedOut >= begin) && (end == null || m.ClockedOut <= end)).Sum(m => (int?)m.MinutesWorked) ?? 0
					}).ToList();
		}

		static decimal Hours(int Minutes)
		{
			// Dividing by 60m keeps decimal precision: 90 minutes gives 1.5, 100 gives 1.67, and 1
			// minute gives 0.02.
			return Math.Round(Minutes / 60m, 2);
		}
	}

	/// <summary>
	/// Each int total has a Display string beside it, and CheckOneYearFromDate is held as text
	/// rather than as a DateTime.
	/// </summary>
	public class VolunteerTotalsShape
	{
		public string VolunteerTotalsTitle { get; set; }
		public int TotalOverallCompleted { get; set; }
		public string TotalOverallCompletedDisplay { get; set; }
		public int TotalSignupsOnly { get; set; }
		public string TotalSignupsOnlyDisplay { get; set; }
		public int TotalMisc { get; set; }
		public string TotalMiscDisplay { get; set; }
		public int Outstanding { get; set; }
		public string OutstandingDisplay { get; set; }
		public string CheckOneYearFromDate { get; set; }
	}
}
