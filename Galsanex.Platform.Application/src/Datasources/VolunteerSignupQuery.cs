/*
 * Row shape for a volunteer signup query, one row per signup. Each row carries the volunteer's
 * name, address and contact details, the activity and time slot, and work-log totals. It is a
 * datasource over Volunteer with itself as row type and VolunteerSignupView as view. Metadata is
 * tied to the volunteer, not the signup, through MetaDataParentPropertyName.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Datasources
{
	/// <summary>
	/// VolunteerSignup query
	/// </summary>
	public class VolunteerSignupQuery : GalsanexDatasourceBase<Volunteer, VolunteerSignupQuery, VolunteerSignupQuery>
	{
		/// <summary>
		/// Signup key. VolunteerID and PersonID identify who made the signup.
		/// </summary>
		public Guid VolunteerSignupID { get; set; }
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
		/// Holds metadata values as a list and is marked DoNotExport, which keeps it off the
		/// exported columns.
		/// </summary>
		[DoNotExport]
		public List<MetaDataValue> MetaDatas { get; set; }
		public string ActivityTitle { get; set; }
		public string ActivityTimeSlotTitle { get; set; }
		public string ActivityCategory { get; set; }
		public string VolunteerEvent { get; set; }
		public int NumberOfBlocks { get; set; }
		public DateTime? OccurrenceBegin { get; set; }
		public DateTime? OccurrenceEnd { get; set; }
		/// <summary>
		/// Minutes are marked DoNotExport while NumberOfHours below is not, so only the decimal
		/// hours value of this pair is exported.
		/// </summary>
		[DoNotExport]
		public int NumberOfMinutes { get; set; }
		public decimal NumberOfHours { get; set; }
		public DateTime? CompletedOn { get; set; }
		/// <summary>
		/// The sum, outstanding and over-committed totals are decimals, so fractional hours are
		/// kept.
		/// </summary>
		public decimal VolunteerWorkLogSumTotal { get; set; }
		public decimal VolunteerWorkLogOutstanding { get; set; }
		public decimal VolunteerWorkLogOverCommitted { get; set; }
		public Guid? SupervisorPersonID { get; set; }
		public string SupervisorDisplayName { get; set; }
		public string Notes { get; set; }

		public override Guid DatasourceID()
		{
			return new Guid("2B713F3F-32E7-4AF3-A5C9-8583A8859AB7");
		}

		public override Type ViewName()
		{
			return typeof(Views.VolunteerSignupView);
		}

		public override string DatasourceTitle()
		{
			return "Volunteer Signup Query";
		}


		/// <summary>
		/// Names VolunteerID rather than VolunteerSignupID, so metadata is matched on the
		/// volunteer. The string must stay in step with that property's name.
		/// </summary>
		public override string MetaDataParentPropertyName()
		{
			return "VolunteerID";
		}
	}
}
