/*
 * Builds volunteer-hours report rows limited to people tied to a set of enrollments. The term and
 * program parameters pick the enrollments, and EnrollmentID can narrow them to one. The students
 * of those enrollments, and the people joined to them as guardians, become the candidates
 * according to the two include flags. VolunteerHoursByVolunteerReportDatasource then runs over the
 * same date strings, and only its rows for candidates are kept, each reshaped into this class.
 * ValidateParameters guards the include flags, because with both false the candidate set would
 * always be empty.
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
	/// <summary>
	/// Rows are one per volunteer. Which people qualify depends on IncludeGuardians and
	/// IncludeStudents.
	/// </summary>
	public class VolunteerHoursByEnrollmentReportDatasource : GalsanexReportDatasourceBase<VolunteerHoursByEnrollmentReportDatasource.Parameters, VolunteerHoursByEnrollmentReportDatasource>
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
			/// <summary>
			/// The dates stay unvalidated strings. Only the include flags are checked.
			/// </summary>
			public string StartDate { get; set; }
			public string EndDate { get; set; }
			public bool IncludeGuardians { get; set; }
			public bool IncludeStudents { get; set; }

			public bool ShowAttritionStudents { get; set; }
		}


		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			var results = ValidationResultCollection.Success;

			// At least one include flag must be true. The error is recorded only under
			// IncludeGuardians, so it appears against that field alone.
			if (Parameters.IncludeGuardians == false && Parameters.IncludeStudents == false)
			{
				results.AddResult(nameof(Parameters.IncludeGuardians), "Please check Include Students and/or Include Guardians; neither were checked.");
			}

			return results;
		}


		/// <summary>
		/// The volunteer-hours rows (as VolunteerHoursByVolunteerReportDatasource gives them for
		/// the dates) of the chosen enrollments' students and/or their guardians.
		/// </summary>
		public override List<VolunteerHoursByEnrollmentReportDatasource> Run(Parameters Parameters)
		{
			// Declared outside the using block because it is read after the context is disposed,
			// so the query that fills it must be run by ToList while the context is still open.
			List<Guid> person_ids;
			using (var ctx = (PlatformDataContext)new Volunteer().GetDataContext())
			{
				var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, Parameters.ChooseTermType, Parameters.TermID, Parameters.SuperTermID, null,
					Parameters.ChooseProgramType, Parameters.ProgramID, Parameters.ProgramGroupID, Parameters.StartProgramID, Parameters.EndProgramID,
					true, false, false, false, false, true, false, false, false, Parameters.ShowAttritionStudents);
				// A null EnrollmentID keeps every enrollment the term and program logic returned;
				// a set one keeps only that enrollment, and nothing if it is not among them.
				var enrollments = ctx.tw_Enrollments.Where(e => enrollment_ids.Contains(e.EnrollmentID) && (Parameters.EnrollmentID == null || e.EnrollmentID == Parameters.EnrollmentID));
				var students = enrollments.Select(e => e.tw_Admission.tw_Student.PersonID).Inline();
				// Guardians are the PersonID side of guardian joins whose OtherPersonID is one of
				// the students.
				var guardians = ctx.tw_PersonJoins.Where(pj => pj.IsGuardian && students.Contains(pj.OtherPersonID)).Select(pj => pj.PersonID).Inline();
				// Each flag gates its own side of the OR, e.g. IncludeStudents true and
				// IncludeGuardians false keeps only student IDs; selecting from tw_Persons lists a
				// person who is both student and guardian once.
				person_ids = ctx.tw_Persons.Where(p => (Parameters.IncludeStudents && students.Contains(p.PersonID)) || (Parameters.IncludeGuardians && guardians.Contains(p.PersonID))).Select(p => p.PersonID).ToList();
			}
			// The hours datasource is given only the dates, with no person filter, so narrowing to
			// candidates happens afterwards in memory.
			var hours = new VolunteerHoursByVolunteerReportDatasource().Run(new VolunteerHoursByVolunteerReportDatasource.Parameters { StartDate = Parameters.StartDate, EndDate = Parameters.EndDate });
			// Candidates with no row from the hours datasource get no row here; each kept hours
			// row is passed to CopyProperties on a fresh row of this type.
			return hours.Where(h => person_ids.Contains(h.PersonID)).Select(h => { var row = new VolunteerHoursByEnrollmentReportDatasource(); row.CopyProperties(h); return row; }).ToList();
		}

		/// <summary>
		/// Run matches hours rows to candidates by this value.
		/// </summary>
		[DoNotExport]
		public Guid PersonID { get; set; }
		/// <summary>
		/// Non-nullable here, unlike in the by-student datasource, so every row has a volunteer ID.
		/// </summary>
		[DoNotExport]
		public Guid VolunteerID { get; set; }
		public string VolunteerFirstname { get; set; }
		public string VolunteerLastname { get; set; }
		public string Email { get; set; }
		public string Phone { get; set; }
		public string Address { get; set; }
		public string Roles { get; set; }
		public string CurrentProgramOfWards { get; set; }
		public decimal OverallHoursCompleted { get; set; }
		public decimal MiscHoursCompleted { get; set; }
		public decimal TotalSignupHoursCompleted { get; set; }
		public decimal BlockSignupHoursCompleted { get; set; }
		public decimal DateSpecificSignupHoursCompleted { get; set; }
		public decimal TotalCommittedOutstandingHours { get; set; }
		public decimal BlockSignupCommittedOutstandingHours { get; set; }
		public decimal DateSpecificCommittedOutstandingHours { get; set; }
		/// <summary>
		/// Run never assigns these from Parameters directly, unlike the by-student datasource.
		/// </summary>
		public string StartDate { get; set; }
		public string EndDate { get; set; }
	}
}
