/*
 * Row shape for the standard volunteer query, one row per volunteer, combining the person's name,
 * address and contact columns with hour totals. The totals come for three periods: all time,
 * calendar year to date and academic year to date. Each period has the same eight measures:
 * overall, miscellaneous, signup, block-signup and date-specific completed hours, plus total,
 * block-signup and date-specific committed outstanding hours. The class holds no computation. Its
 * overrides return an identifier, the VolunteerView type, a title and the metadata parent key.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Datasources
{
	/// <summary>
	/// Volunteer query
	/// </summary>
	public class VolunteerStandardQuery : GalsanexDatasourceBase<Volunteer, VolunteerStandardQuery, VolunteerStandardQuery>
	{
		/// <summary>
		/// MetaDataParentPropertyName names this property. PersonID links the same row to the
		/// underlying person.
		/// </summary>
		public Guid VolunteerID { get; set; }
		public Guid PersonID { get; set; }
		public string VolunteerFirstName { get; set; }
		public string VolunteerLastName { get; set; }
		public string VolunteerMiddleName { get; set; }
		public string VolunteerMaidenName { get; set; }
		public string VolunteerNickName { get; set; }
		public string AddressLineOne { get; set; }
		public string AddressLineTwo { get; set; }
		public string City { get; set; }
		public string Region { get; set; }
		public string PostalCode { get; set; }
		public string PersonDefaultEmailAddress { get; set; }
		public string PersonCellPhoneNumber { get; set; }
		public string PersonHomePhoneNumber { get; set; }
		public string PersonWorkPhoneNumber { get; set; }
		public string AddressGreeting { get; set; }
		public string AddressSalutationFirstName { get; set; }
		public string AddressSalutationLastName { get; set; }
		public string NamePrefix { get; set; }
		public string NameSuffix { get; set; }
		/// <summary>
		/// Kept off the exported columns by DoNotExport, as in the other volunteer queries.
		/// </summary>
		[DoNotExport]
		public List<MetaDataValue> MetaDatas { get; set; }
		/// <summary>
		/// All-time block, where each name ends in Total. The same eight measures repeat below with
		/// CalendarYearToDate and AcademicYearToDate suffixes, so a new measure belongs in all
		/// three blocks to keep them parallel.
		/// </summary>
		public decimal OverallHoursCompletedTotal { get; set; }
		public decimal MiscHoursCompletedTotal { get; set; }
		public decimal SignupHoursCompletedTotal { get; set; }
		public decimal BlockSignupHoursCompletedTotal { get; set; }
		public decimal DateSpecificSignupHoursCompletedTotal { get; set; }
		/// <summary>
		/// Outstanding commitments come as a total plus block-signup and date-specific parts. No
		/// miscellaneous variant exists for outstanding hours in any period.
		/// </summary>
		public decimal TotalCommittedOutstandingHoursTotal { get; set; }
		public decimal BlockSignupCommittedOutstandingHoursTotal { get; set; }
		public decimal DateSpecificCommittedOutstandingHoursTotal { get; set; }
		public decimal OverallHoursCompletedCalendarYearToDate { get; set; }
		public decimal MiscHoursCompletedCalendarYearToDate { get; set; }
		public decimal SignupHoursCompletedCalendarYearToDate { get; set; }
		public decimal BlockSignupHoursCompletedCalendarYearToDate { get; set; }
		public decimal DateSpecificSignupHoursCompletedCalendarYearToDate { get; set; }
		public decimal TotalCommittedOutstandingHoursCalendarYearToDate { get; set; }
		public decimal BlockSignupCommittedOutstandingHoursCalendarYearToDate { get; set; }
		public decimal DateSpecificCommittedOutstandingHoursCalendarYearToDate { get; set; }
		public decimal OverallHoursCompletedAcademicYearToDate { get; set; }
		public decimal MiscHoursCompletedAcademicYearToDate { get; set; }
		public decimal SignupHoursCompletedAcademicYearToDate { get; set; }
		public decimal BlockSignupHoursCompletedAcademicYearToDate { get; set; }
		public decimal DateSpecificSignupHoursCompletedAcademicYearToDate { get; set; }
		public decimal TotalCommittedOutstandingHoursAcademicYearToDate { get; set; }
		public decimal BlockSignupCommittedOutstandingHoursAcademicYearToDate { get; set; }
		public decimal DateSpecificCommittedOutstandingHoursAcademicYearToDate { get; set; }

		public override Guid DatasourceID()
		{
			return new Guid("D9B77F9A-EEAC-474D-8090-273E90E5A541");
		}

		public override Type ViewName()
		{
			return typeof(Views.VolunteerView);
		}

		public override string DatasourceTitle()
		{
			return "Volunteer Standard Query";
		}


		/// <summary>
		/// Same VolunteerID string as the signup and miscellaneous work-log queries.
		/// </summary>
		public override string MetaDataParentPropertyName()
		{
			return "VolunteerID";
		}
	}
}
