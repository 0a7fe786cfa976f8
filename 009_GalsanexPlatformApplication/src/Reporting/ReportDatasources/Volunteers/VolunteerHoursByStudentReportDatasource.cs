using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers
{
	/// <summary>
	/// Each row is one student with completed and committed volunteer hours. VolunteerID is
	/// nullable here, unlike in the by-enrollment datasource.
	/// </summary>
	public class VolunteerHoursByStudentReportDatasource : GalsanexReportDatasourceBase<VolunteerHoursByStudentReportDatasource.Parameters, VolunteerHoursByStudentReportDatasource>
	{
		public class Parameters
		{
			/// <summary>
			/// ChooseTermType and ChooseProgramType are plain strings, and no value for them is
			/// checked here.
			/// </summary>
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
			/// The dates are strings and are neither parsed nor checked for order during
			/// validation.
			/// </summary>
			public string StartDate { get; set; }
			public string EndDate { get; set; }
			public bool ShowAttritionStudents { get; set; }
		}


		/// <summary>
		/// No rule is enforced, so every filter, including both dates, may be left empty.
		/// </summary>
		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			var results = ValidationResultCollection.Success;

			return results;
		}


		/// <summary>
		/// Excluded from exported output, though still present on the row.
		/// </summary>
		[DoNotExport]
		public Guid PersonID { get; set; }
		[DoNotExport]
		public Guid? VolunteerID { get; set; }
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
