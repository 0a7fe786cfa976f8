/*
 * Combines enrolled students with their volunteer hours. Run resolves enrollment IDs from the term
 * and program choices and loads each student's program and first guardian's contact details in one
 * query. It keeps one row per student, then runs VolunteerHoursByVolunteerReportDatasource for the
 * same date strings and copies its totals onto rows with a matching PersonID. The class is its own
 * row type, and ValidateParameters accepts any input. The data context is disposed before the
 * hours run, so that second datasource does not use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers
{
	public class VolunteerHoursByStudentReportDatasource : GalsanexReportDatasourceBase<VolunteerHoursByStudentReportDatasource.Parameters, VolunteerHoursByStudentReportDatasource>
	{
		public class Parameters
		{
			public string ChooseTermType { get; set; }
			public Guid? TermID { get; set; }
			public Guid? SuperTermID { get; set; }
			public string ChooseProgramType { get; set; }
			public Guid? ProgramID { get; set; }
			public Guid? ProgramGroupID { get; set; }
			public Guid? StartProgramID { get; set; }
			public Guid? EndProgramID { get; set; }
			public Guid? EnrollmentID { get; set; }
			public string StartDate { get; set; }
			public string EndDate { get; set; }
			public bool ShowAttritionStudents { get; set; }
		}


		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			var results = ValidationResultCollection.Success;

			return results;
		}


		/// <summary>
		/// One row per student of the chosen enrollments, in name order, with the student's own
		/// volunteer hours for the dates (as VolunteerHoursByVolunteerReportDatasource gives them;
		/// none when the student has no volunteer record), program, first guardian and guardians.
		/// </summary>
		public override List<VolunteerHoursByStudentReportDatasource> Run(Parameters Parameters)
		{
			List<VolunteerHoursByStudentReportDatasource> rows;
			// The cast throws if GetDataContext returns anything other than a PlatformDataContext.
			using (var ctx = (PlatformDataContext)new Volunteer().GetDataContext())
			{
				// The boolean flags are positional, and their meaning is set by
				// CreateSuperTermAndTermLogicForEnrollments. Of them, only the last,
				// ShowAttritionStudents, comes from the parameters.
				var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, Parameters.ChooseTermType, Parameters.TermID, Parameters.SuperTermID, null,
					Parameters.ChooseProgramType, Parameters.ProgramID, Parameters.ProgramGroupID, Parameters.StartProgramID, Parameters.EndProgramID,
					true, false, false, false, false, true, false, false, false, Parameters.ShowAttritionStudents);
				// EnrollmentID narrows the result to one enrollment, and only if it is also among
				// the resolved IDs.
				var enrollments = ctx.tw_Enrollments.Where(e => enrollment_ids.Contains(e.EnrollmentID) && (Parameters.EnrollmentID == null || e.EnrollmentID == Parameters.EnrollmentID));
				// Everything up to ToList is one database query. Guardians are persons joined with
				// IsGuardian set whose OtherPersonID is the student. With no ordering on
				// guardians, the primary guardian is whichever one the database returns first.
				var students = (from e in enrollments
								let p = e.tw_Admission.tw_Student.tw_Person
								let guardians = from pj in ctx.tw_PersonJoins join g in ctx.tw_Persons on pj.PersonID equals g.PersonID where pj.IsGuardian && pj.OtherPersonID == p.PersonID select g
								let primary = guardians.FirstOrDefault()
								orderby p.Lastname, p.Firstname
								select new
								{
									// GuardianID is cast to Guid? so it can hold null. For a
									// student with no guardian, the guardian columns come back
									// empty.
									p.PersonID, p.Firstname, p.Lastname, Program = e.tw_TermJoinProgram.tw_Program.Title,
									GuardianID = (Guid?)primary.PersonID, GuardianFirstname = primary.Firstname, GuardianLastname = primary.Lastname,
									GuardianEmail = ctx.tw_EmailAddresses.Where(em => em.ParentID == primary.PersonID && em.Default).Select(em => em.Email).FirstOrDefault(),
									GuardianPhone = (from pj in ctx.tw_PhoneNumberJoins join ph in ctx.tw_PhoneNumbers on pj.PhoneNumberID equals ph.PhoneNumberID where pj.ParentID == primary.PersonID && pj.Default select ph.Number).FirstOrDefault(),
									GuardianAddress = (from aj in ctx.tw_AddressJoins join addr in ctx.tw_Addresses on aj.AddressID equals addr.AddressID where aj.ParentID == primary.PersonID && aj.Default
													   select addr.Address1 + ", " + (addr.Address2 != null && addr.Address2 != "" ? addr.Address2 + ", " : "") + addr.City + ", " + addr.Region + " " + addr.PostalCode).FirstOrDefault(),
									Guardians = guardians.Select(g => g.Firstname + " " + g.Lastname).ToList()
								}).ToList();
				// A student with several enrollments appears once per enrollment. Grouping keeps
				// the first, and groups follow first appearance, so rows stay in name order and
				// show the first enrollment's program.
				rows = students.GroupBy(x => x.PersonID).Select(g => g.First()).Select(x => new VolunteerHoursByStudentReportDatasource
				{
					PersonID = x.PersonID, StudentFirstname = x.Firstname, StudentLastname = x.Lastname, CurrentProgram = x.Program,
					PrimaryGuardianFirstname = x.GuardianFirstname, PrimaryGuardianLastname = x.GuardianLastname, PrimaryGuardianEmail = x.GuardianEmail,
					PrimaryGuardianPhone = x.GuardianPhone, PrimaryGuardianAddress = x.GuardianAddress, GuardiansOfWard = string.Join(", ", x.Guardians),
					StartDate = Parameters.StartDate, EndDate = Parameters.EndDate
				}).ToList();
			}
			// Hours cover the same date strings but carry no term or program filter, so they are
			// looked up per student by PersonID.
			var hours = new VolunteerHoursByVolunteerReportDatasource().Run(new VolunteerHoursByVolunteerReportDatasource.Parameters { StartDate = Parameters.StartDate, EndDate = Parameters.EndDate });
			foreach (var row in rows)
			{
				var h = hours.FirstOrDefault(x => x.PersonID == row.PersonID);
				// Students with no matching hours row keep zero in every hours column.
				if (h != null) row.CopyProperties(h);
			}
			return rows;
		}

		[DoNotExport]
		public Guid PersonID { get; set; }
		[DoNotExport]
		public Guid? VolunteerID { get; set; }
		public string StudentFirstname { get; set; }
		public string StudentLastname { get; set; }
		/// <summary>
		/// Run never assigns Email, Phone, Address or VolunteerID itself; only the copy from the
		/// hours row can fill them.
		/// </summary>
		public string Email { get; set; }
		public string Phone { get; set; }
		public string Address { get; set; }
		public string PrimaryGuardianFirstname { get; set; }
		public string PrimaryGuardianLastname { get; set; }
		public string PrimaryGuardianEmail { get; set; }
		public string PrimaryGuardianPhone { get; set; }
		public string PrimaryGuardianAddress { get; set; }
		public string CurrentProgram { get; set; }
		public string GuardiansOfWard { get; set; }
		public decimal OverallHoursCompleted { get; set; }
		public decimal MiscHoursCompleted { get; set; }
		public decimal TotalSignupHoursCompleted { get; set; }
		public decimal BlockSignupHoursCompleted { get; set; }
		public decimal DateSpecificSignupHoursCompleted { get; set; }
		public decimal TotalCommittedOutstandingHours { get; set; }
		public decimal BlockSignupCommittedOutstandingHours { get; set; }
		public decimal DateSpecificCommittedOutstandingHours { get; set; }
		public string StartDate { get; set; }
		public string EndDate { get; set; }
	}
}
