using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Employees
{
	/// <summary>
	/// Rows are one per employee. DateOfBirth is nullable, so a row may carry no birth date.
	/// </summary>
	public class EmployeeDirectoryQuery : GalsanexReportDatasourceBase<EmployeeDirectoryQuery.Parameters, EmployeeDirectoryQuery>
	{
		public class Parameters
		{
			public string ReportTitle { get; set; }
			public bool ShowDOB { get; set; }
			public bool ShowCellNumber { get; set; }
		}


		/// <summary>
		/// Every parameter is optional, so validation always succeeds. ReportTitle may be empty,
		/// and both Show flags default to false.
		/// </summary>
		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			return ValidationResultCollection.Success;
		}




		public Guid EmployeeID { get; set; }
		public string ApplicationRoleTypeTitle { get; set; }
		public int AppRoleOrder { get; set; }
		public string Title { get; set; }
		public string Lastname { get; set; }
		public string Firstname { get; set; }
		public string AddressTitle { get; set; }
		public string EmailAddress { get; set; }
		public string HomePhoneNumber { get; set; }
		public string CellPhoneNumber { get; set; }
		public string WorkPhoneNumber { get; set; }
		public string WorkPhoneNumberExtension { get; set; }
		public string WorkPhoneFormatted { get; set; }
		public DateTime? DateOfBirth { get; set; }
	}
}
