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

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Each number has a matching Display string. Nothing here keeps the two in step, so whoever
	/// fills one must fill the other.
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

	public class VolunteerHoursStudentLoggedExportRow
	{
		/// <summary>
		/// The key columns carry both do-not-export markers. A new key column needs both as well,
		/// so that exporters reading either marker skip it.
		/// </summary>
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

		/// <summary>
		/// Dates are held as formatted text, so they sort as strings rather than as dates.
		/// </summary>
		public string StartDate { get; set; }
		public string EndDate { get; set; }
		public string CurrentProgramOfWards { get; set; }
		public string GuardiansOfWard { get; set; }
		/// <summary>
		/// Hours are decimals, so fractions of an hour survive in the export.
		/// </summary>
		public decimal OverallHoursCompleted { get; set; }
		public decimal MiscHoursCompleted { get; set; }
		public decimal TotalSignupHoursCompleted { get; set; }
		public decimal BlockSignupHoursCompleted { get; set; }
		public decimal DateSpecificSignupHoursCompleted { get; set; }
		/// <summary>
		/// Outstanding hours are set apart from completed hours, so the two should not be added
		/// together as one total.
		/// </summary>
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

	public class MyVolunteerMiscSummary
	{
		public string MiscSinceDate { get; set; }
		/// <summary>
		/// The minutes are a decimal, while the Display string is the form shown to users.
		/// </summary>
		public decimal MiscMinutesWorked { get; set; }
		public string MiscMinutesWorkedDisplay { get; set; }
	}

	public static partial class VolunteerExports
	{
	}

	public class VolunteerTotalsShape
	{
		public string VolunteerTotalsTitle { get; set; }
		/// <summary>
		/// Totals are whole numbers, each with its own preformatted Display string.
		/// </summary>
		public int TotalOverallCompleted { get; set; }
		public string TotalOverallCompletedDisplay { get; set; }
		public int TotalSignupsOnly { get; set; }
		public string TotalSignupsOnlyDisplay { get; set; }
		public int TotalMisc { get; set; }
		public string TotalMiscDisplay { get; set; }
		public int Outstanding { get; set; }
		public string OutstandingDisplay { get; set; }
		/// <summary>
		/// The date is kept as text, as with the other date fields in these shapes.
		/// </summary>
		public string CheckOneYearFromDate { get; set; }
	}
}
