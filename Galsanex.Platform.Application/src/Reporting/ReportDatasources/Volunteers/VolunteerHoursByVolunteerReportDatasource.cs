/*
 * Builds a per-volunteer report of hours worked and hours still committed within a date range
 * supplied as two strings. ValidateParameters checks that both strings are present. Run parses
 * them, widens them to UTC bounds and selects volunteers with any clocked minutes in range,
 * attaching each person's default address, email and phone. For each row it then runs a second
 * query that sums minutes into hours, derives outstanding and overall totals, and adds role and
 * ward-program descriptions. Each instance serves both as the datasource and as one output row.
 */
using DevExpress.XtraReports.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Helpers;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers
{ 
	/// <summary>
	/// The class passes itself to the generic base as the row type, so Run returns a list of its
	/// own instances.
	/// </summary>
	public class VolunteerHoursByVolunteerReportDatasource : GalsanexReportDatasourceBase<VolunteerHoursByVolunteerReportDatasource.Parameters, VolunteerHoursByVolunteerReportDatasource>
	{
		/// <summary>
		/// Only checks that each string is non-empty, so both messages are added when both are
		/// blank; whether the text parses as a date is left to Run, which throws when the
		/// conversion yields null.
		/// </summary>
		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			ValidationResultCollection vrc = ValidationResultCollection.Success;
			if (string.IsNullOrEmpty(Parameters.StartDate))
			{
				vrc.AddResult("StartDate", "Please indicate a Start Date.");
			}
			if (string.IsNullOrEmpty(Parameters.EndDate))
			{
				vrc.AddResult("EndDate", "Please indicate a End Date.");
			}
			return vrc;
		}

		public override List<VolunteerHoursByVolunteerReportDatasource> Run(Parameters Parameters)
		{
			#region Setup Variables
			DateTime? start_date = Parameters.StartDate.ToDateTimeNullable();
			DateTime? end_date = Parameters.EndDate.ToDateTimeNullable();

			if (start_date == null)
				throw new Exception("Start Date is required but was not supplied.");
			if (end_date == null)
				throw new Exception("End Date is required but was not supplied.");

			// Read once before the row loop; it is only used later to decide whether ward programs
			// are looked up for each row.
			Guid? current_super_term = CurrentSuperTerm.GetValue();

			DateTime sd = start_date.Value;
			DateTime ed = end_date.Value;
			
			// ClockedIn and occurrence BeginDateTime values are compared against these UTC bounds
			// inclusively at both ends.
			DateTime start_date_utc = sd.MakeStartDate().ToUniversalTime();
			DateTime end_date_utc = ed.MakeEndDate().ToUniversalTime();

			// Display strings come from the parsed input dates rather than the UTC bounds, so the
			// report shows the dates as entered.
			string start_date_str = sd.ToProperString();
			string end_date_str = ed.ToProperString();
			#endregion

			using (PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString()))
			{
				// A volunteer is kept if any of three sums is positive: misc log minutes, minutes
				// on signups whose time slot uses occurrences, or minutes on slots that do not.
				// The cast to int? lets Sum over no rows yield null, which ?? turns into 0.
				var results = (

					// select required tables
					from p in ctx.tw_Persons
					join v in ctx.tw_Volunteers on p.PersonID equals v.PersonID

					// only volunteers with hours worked in the date range
					// (sums are coalesced to 0 for the comparison)
					where (ctx.tw_VolunteerWorkLogMiscs
							.Where(m =>
								m.VolunteerID == v.VolunteerID
								&& m.ClockedIn >= start_date_utc
								&& m.ClockedIn <= end_date_utc
							)
							.Select(m => (int?)m.MinutesWorked).Sum() ?? 0) > 0
					|| (ctx.tw_VolunteerWorkLogs
							.Where(m => m.tw_VolunteerSignup.tw_ActivityTimeSlot.UseOccurrences == true)
							.Where(m =>
								m.tw_VolunteerSignup.VolunteerID == v.VolunteerID
								&& m.ClockedIn >= start_date_utc
								&& m.ClockedIn <= end_date_utc
							)
							.Select(m => (int?)m.MinutesWorked).Sum() ?? 0) > 0
					|| (ctx.tw_VolunteerWorkLogs
							.Where(m => m.tw_VolunteerSignup.tw_ActivityTimeSlot.UseOccurrences == false)
							.Where(m =>
								m.tw_VolunteerSignup.VolunteerID == v.VolunteerID
								&& m.ClockedIn >= start_date_utc
								&& m.ClockedIn <= end_date_utc
							)
							.Select(m => (int?)m.MinutesWorked).Sum() ?? 0) > 0

					// select only what you need
					select new VolunteerHoursByVolunteerReportDatasource()
					{
						// The projection fills only identity and contact fields. Each contact
						// lookup takes FirstOrDefault, so it is null when the person has no
						// default entry. All hour fields stay 0 until the loop below.
						PersonID = p.PersonID,
						VolunteerID = v.VolunteerID,
						VolunteerFirstname = p.Firstname,
						VolunteerLastname = p.Lastname,

						// address
						Address = (

							// get addresses
							(from aj in ctx.tw_AddressJoins
							 join addr in ctx.tw_Addresses on aj.AddressID equals addr.AddressID

							 // where the address join is tied to this person and is the default
							 where aj.ParentID == p.PersonID
							 && aj.Default == true

							 // format the address
							 select addr.Address1 + ", " + (addr.Address2 != null && addr.Address2 != "" ? addr.Address2 + ", " : "") + addr.City + ", " + addr.Region + " " + addr.PostalCode + " " + addr.PostalCode).FirstOrDefault())
		
						,
						// email
						Email = 

							// get emails
							(from em in ctx.tw_EmailAddresses

							 // where the email is tied to this person and is the default
							 where em.ParentID == p.PersonID
							 && em.Default == true

							 // only uses the email this time
							 select em.Email).FirstOrDefault()
						,

						// phone
						Phone = 
							
							// get phone numbers
							(from pj in ctx.tw_PhoneNumberJoins
							 join ph in ctx.tw_PhoneNumbers on pj.PhoneNumberID equals ph.PhoneNumberID

							 // where the phone numnber is tied to this person and is the default
							 where pj.ParentID == p.PersonID
							 && pj.Default == true

							 // only uses the number
							 select ph.Number).FirstOrDefault()

					});

				// Materialising the list first lets the loop issue a separate hours query for each
				// row on the same context.
				List<VolunteerHoursByVolunteerReportDatasource> rows = results.ToList();

				foreach (VolunteerHoursByVolunteerReportDatasource row in rows)
				{
					// hours for this volunteer
					var sig = (
						from v in ctx.tw_Volunteers
						where v.VolunteerID == row.VolunteerID
						select new
						{
							// The two zero fields are placeholders; both totals are computed in C#
							// after the query. Each minute sum is divided by 60m to give decimal
							// hours, so 90 minutes becomes 1.5.
							OverallHoursCompleted = 0,

							// misc hours
							MiscHoursCompleted = (ctx.tw_VolunteerWorkLogMiscs
								.Where(m =>
									m.VolunteerID == v.VolunteerID
									&& m.ClockedIn >= start_date_utc
									&& m.ClockedIn <= end_date_utc
								)
								.Select(m => (int?)m.MinutesWorked).Sum() ?? 0) / 60m,

							// time clocked from all signups
							TotalSignupHoursCompleted = (ctx.tw_VolunteerWorkLogs
								.Where(m =>
									m.tw_VolunteerSignup.VolunteerID == v.VolunteerID
									&& m.ClockedIn >= start_date_utc
									&& m.ClockedIn <= end_date_utc
								)
								.Select(m => (int?)m.MinutesWorked).Sum() ?? 0) / 60m,

							// time clocked from block signups
							BlockSignupHoursCompleted = (ctx.tw_VolunteerWorkLogs
								.Where(m => m.tw_VolunteerSignup.tw_ActivityTimeSlot.UseOccurrences == false)
								.Where(m =>
									m.tw_VolunteerSignup.VolunteerID == v.VolunteerID
									&& m.ClockedIn >= start_date_utc
									&& m.ClockedIn <= end_date_utc
								)
								.Select(m => (int?)m.MinutesWorked).Sum() ?? 0) / 60m,

							// time clocked from date-specific signups
							DateSpecificSignupsHoursCompleted = (ctx.tw_VolunteerWorkLogs
								.Where(m => m.tw_VolunteerSignup.tw_ActivityTimeSlot.UseOccurrences == true)
								.Where(m =>
									m.tw_VolunteerSignup.VolunteerID == v.VolunteerID
									&& m.ClockedIn >= start_date_utc
									&& m.ClockedIn <= end_date_utc
								)
								.Select(m => (int?)m.MinutesWorked).Sum() ?? 0) / 60m,

							TotalCommittedOutstandingHours = 0,

							// committed hours from date-specific occurrences in the date range
							DateSpecificCommittedOutstandingHours = (ctx.tw_VolunteerSignups
								.Where(s =>
									s.VolunteerID == v.VolunteerID
									&& s.OccurrenceID != null
								)
								.Where(s =>
									s.tw_Occurrence.BeginDateTime >= start_date_utc
									&& s.tw_Occurrence.BeginDateTime <= end_date_utc
								)
								.Select(s => (int?)(s.tw_Occurrence.EndDateTime - s.tw_Occurrence.BeginDateTime).TotalMinutes).Sum() ?? 0) / 60m,

							// committed hours from block signups
							BlockSignupComittedOutstandingHours = (ctx.tw_VolunteerSignups
								.Where(s =>
									s.VolunteerID == v.VolunteerID
									&& s.OccurrenceID == null
								)
								.Select(s => (int?)s.NumberOfMinutes).Sum() ?? 0) / 60m
						}).FirstOrDefault();

					// FirstOrDefault is expected to find the volunteer, since VolunteerID came
					// from tw_Volunteers in the first query.
					row.MiscHoursCompleted = sig.MiscHoursCompleted;
					row.TotalSignupHoursCompleted = sig.TotalSignupHoursCompleted;
					row.BlockSignupHoursCompleted = sig.BlockSignupHoursCompleted;
					row.DateSpecificSignupHoursCompleted = sig.DateSpecificSignupsHoursCompleted;

					// outstanding hours are the committed hours less the completed hours
					row.BlockSignupCommittedOutstandingHours = sig.BlockSignupComittedOutstandingHours - sig.BlockSignupHoursCompleted;
					// Committed date-specific hours count only occurrences that begin in range,
					// and are measured from the occurrence's length. Block commitments use
					// NumberOfMinutes with no date filter. Either difference goes negative when
					// completed time exceeds the commitment: 2.0 committed and 2.5 completed gives
					// -0.5.
					row.DateSpecificCommittedOutstandingHours = sig.DateSpecificCommittedOutstandingHours - sig.DateSpecificSignupsHoursCompleted;

					// TotalSignupHoursCompleted already includes block and date-specific time, so
					// only misc hours are added to it. With misc 1.0, block 2.0 and date-specific
					// 0.5, the signup total is 2.5 and the overall total is 3.5.
					row.OverallHoursCompleted = row.MiscHoursCompleted + row.TotalSignupHoursCompleted;
					row.TotalCommittedOutstandingHours = row.BlockSignupCommittedOutstandingHours + row.DateSpecificCommittedOutstandingHours;

					// start date and end date of the report
					row.StartDate = start_date_str;
					row.EndDate = end_date_str;

					// description
					var roles = ApplicationRoleType.App.GetQuickForPerson(row.PersonID);
					if (roles != null)
					{
						row.Roles = string.Join(", ", roles.Select(x =>
							string.Format("{0} - {1}", TextHelper.ToTitleCase(x.ApplicationRoleCode), x.Title)));
					}

					// description of the programs that all their wards of a given semester are in
					if (current_super_term.HasValue)
					{
						// Only looked up when a current super term exists. Each ward is shown as
						// its title followed by its programs in parentheses, and the wards are
						// joined with semicolons.
						var wards = Guardian.App.GetWardsQuicklyInSuperTerm(row.PersonID, current_super_term.Value);
						if (wards != null)
						{
							row.CurrentProgramOfWards = string.Join("; ", wards.Select(x =>
								string.Format("{0} ({1})", x.GuardianOfPersonTitle, x.Programs)));
						}
					}
				}

				return rows;
			}
		}

		/// <summary>
		/// Marked DoNotExport, yet PersonID is still needed in Run for the role and ward lookups.
		/// </summary>
		[DoNotExport]
		public Guid PersonID { get; set; }
		[DoNotExport]
		public Guid VolunteerID { get; set; }

		public string VolunteerFirstname { get; set; }
		public string VolunteerLastname { get; set; }

		public string Email { get; set; }
		public string Phone { get; set; }
		public string Address { get; set; }

		public string Roles { get; set; }
		public string CurrentProgramOfWards { get; set; }

		/// <summary>
		/// All hour values are decimal hours derived from minute sums; the overall and outstanding
		/// totals are set in Run rather than by the query.
		/// </summary>
		public decimal OverallHoursCompleted { get; set; }
		public decimal MiscHoursCompleted { get; set; }
		public decimal TotalSignupHoursCompleted { get; set; }
		public decimal BlockSignupHoursCompleted { get; set; }
		public decimal DateSpecificSignupHoursCompleted { get; set; }

		public decimal TotalCommittedOutstandingHours { get; set; }
		public decimal BlockSignupCommittedOutstandingHours { get; set; }
		public decimal DateSpecificCommittedOutstandingHours { get; set; }

		/// <summary>
		/// The same report range is copied onto every row.
		/// </summary>
		public string StartDate { get; set; }
		public string EndDate { get; set; }

		/// <summary>
		/// Holds the raw date strings from the user; they are validated for presence and then
		/// parsed in Run.
		/// </summary>
		public class Parameters
		{
			public string StartDate { get; set; }

			public string EndDate { get; set; }
		}
	}
}
