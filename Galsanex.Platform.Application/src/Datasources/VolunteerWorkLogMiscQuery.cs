/*
 * Row shape for miscellaneous volunteer work logs, one row per log entry. Each row carries the
 * volunteer's person columns, the event, clock-in and clock-out times, minutes worked, status
 * flags and supervisor. It is a datasource over Volunteer with VolunteerWorkLogMiscView as view.
 * Like the other volunteer queries, it ties metadata to VolunteerID.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Datasources
{
	/// <summary>
	/// VolunteerWorkLogMiscQuery query
	/// </summary>
	public class VolunteerWorkLogMiscQuery : GalsanexDatasourceBase<Volunteer, VolunteerWorkLogMiscQuery, VolunteerWorkLogMiscQuery>
	{
		/// <summary>
		/// Entry key. VolunteerID and PersonID identify who the entry belongs to.
		/// </summary>
		public Guid VolunteerWorkLogMiscID { get; set; }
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
		[DoNotExport]
		public List<MetaDataValue> MetaDatas { get; set; }
		public string ActivityCategory { get; set; }
		public Guid VolunteerEventID { get; set; }
		public string VolunteerEventTitle { get; set; }
		/// <summary>
		/// Clock times are nullable, so an entry may lack either one. MinutesWorked is a separate
		/// int column and is not computed from them in this class.
		/// </summary>
		public DateTime? ClockedInDateTime { get; set; }
		public DateTime? ClockedOutDateTime { get; set; }
		/// <summary>
		/// Unlike the signup query, minutes are exported here because this column has no
		/// DoNotExport.
		/// </summary>
		public int MinutesWorked { get; set; }
		/// <summary>
		/// Three independent flags. Nothing in this class keeps them consistent with one another.
		/// </summary>
		public bool WorkCompleted { get; set; }
		public bool WorkExcused { get; set; }
		public bool SupervisorApproved { get; set; }
		/// <summary>
		/// Non-nullable here, unlike the Guid? SupervisorPersonID in the signup query.
		/// </summary>
		public Guid SupervisorPersonID { get; set; }
		public string SupervisorDisplayName { get; set; }
		public string Notes { get; set; }

		public override Guid DatasourceID()
		{
			return new Guid("5D6D0280-EC77-43B9-A7F0-3320751CC5FB");
		}

		public override Type ViewName()
		{
			return typeof(Views.VolunteerWorkLogMiscView);
		}

		public override string DatasourceTitle()
		{
			return "Volunteer Miscellaneous Work Logs Query";
		}


		/// <summary>
		/// Same volunteer-level metadata key as the standard and signup queries, not the work-log
		/// entry key.
		/// </summary>
		public override string MetaDataParentPropertyName()
		{
			return "VolunteerID";
		}
	}
}
