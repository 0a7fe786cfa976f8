/*
 * Lead.Full is the richer shape of a lead: it extends Lead through IExtend<Lead, Full>, and
 * Lead.App.Search returns it in paged results. It only holds data: workflow and phase IDs, status
 * flags, two parallel snapshots of status ("last" and "highest phase"), activity dates, and
 * contract and invoice details. None of its properties compute anything, so whoever fills an
 * instance must keep related values consistent.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
	public partial class Lead
	{
		public partial class Full : Lead, IExtend<Lead, Full>
		{
			public System.Nullable<Guid> LeadWorkflowConfigurationID { get; set; }
			public bool? HasProspects { get; set; }
			public string GridName { get; set; }
			public string SearchName { get; set; }
			public bool CanAdmitOrEnroll { get; set; }
			public bool CanAdmitOnly { get; set; }

			/// <summary>
			/// There is one nullable ID for each of the inquiry, application and contract phases,
			/// and any of them may be absent for a given lead.
			/// </summary>
			public System.Nullable<Guid> LeadInquiryID { get; set; }
			public System.Nullable<Guid> LeadApplicationID { get; set; }
			public System.Nullable<Guid> LeadContractID { get; set; }


			public bool UseInquiryPhase { get; set; }
			public bool UseApplicationPhase { get; set; }
			public bool UseContractPhase { get; set; }
			public string ChoicePhaseTitle { get; set; }
			public List<PickListItem> LeadStatusChoices { get; set; }

			public System.Nullable<Guid> LastMilestone { get; set; }

			public string Milestones { get; set; }

			/// <summary>
			/// This is a separate stored flag, not derived from InCompletedStatus or
			/// InSkippedStatus below, so setting those does not update it.
			/// </summary>
			public bool InCompletedOrSkippedStatus { get; set; }
			public bool HasChoices { get; set; }
			
			public bool InCompletedStatus { get; set; }
			public bool InFailedStatus { get; set; }
			public bool InSkippedStatus { get; set; }
			
			public string PersonTitle { get; set; }
			public System.Nullable<Guid> PersonID { get; set; }

			public string CurrentStatusFull { get; set; }

			/// <summary>
			/// The Last* group and the HighestPhaseLast* group below mirror each other field for
			/// field, and each holds its own independently assigned values.
			/// </summary>
			public System.Nullable<Guid> LastLeadStatusID { get; set; }
			public System.Nullable<Guid> LastLeadPhaseID { get; set; }
			
			public string LastStatusTitle { get; set; }
			public string LastStatusCode { get; set; }
			/// <summary>
			/// The int order fields default to 0 when never set, which cannot be told apart from a
			/// real order of 0.
			/// </summary>
			public int LastStatusOrder { get; set; }
			/// <summary>
			/// These attributes mark the date for managed, time-zone-aware display; the matching
			/// *String property is assigned separately and is not produced from this value here.
			/// </summary>
			[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeWithTimezone)]
			[ManagedDate]
			[DataField]
			public System.Nullable<System.DateTime> LastStatusCreatedDate { get; set; }
			
			public string LastStatusCreatedDateString { get; set; }
			public string LastStatusType { get; set; }
			public System.Nullable<Guid> LastStatusTypeID { get; set; }
			
			public string LastStatusPhaseTitle { get; set; }
			public string LastStatusPhaseCode { get; set; }
			public int LastStatusPhaseOrder { get; set; }


			public System.Nullable<Guid> HighestPhaseLastLeadStatusID { get; set; }
			public System.Nullable<Guid> HighestPhaseLastLeadPhaseID { get; set; }

			public string HighestPhaseLastStatusTitle { get; set; }
			public string HighestPhaseLastStatusCode { get; set; }
			public int HighestPhaseLastStatusOrder { get; set; }
			[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeWithTimezone)]
			[ManagedDate]
			[DataField]
			public System.Nullable<System.DateTime> HighestPhaseLastStatusCreatedDate { get; set; }

			public string HighestPhaseLastStatusType { get; set; }
			public System.Nullable<Guid> HighestPhaseLastStatusTypeID { get; set; }

			public string HighestPhaseLastStatusPhaseTitle { get; set; }
			public string HighestPhaseLastStatusPhaseCode { get; set; }
			public int HighestPhaseLastStatusPhaseOrder { get; set; }

			/// <summary>
			/// This date has the same display attributes as the status dates and a separately
			/// assigned string twin.
			/// </summary>
			[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeWithTimezone)]
			[ManagedDate]
			[DataField]
			public System.Nullable<DateTime> LastTaskCompletedDateTime { get; set; }
			public string LastTaskCompletedDateTimeString { get; set; }

			[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeWithTimezone)]
			[ManagedDate]
			[DataField]
			public DateTime? LastEmailCommunicationDate { get; set; }
			public string LastEmailCommunicationDateString { get; set; }

			/// <summary>
			/// LastActionDate is a string rather than a DateTime, and DaysSinceLastAction is a
			/// plain int that nothing here computes from it.
			/// </summary>
			public string LastActionDate { get; set; }
			public int DaysSinceLastAction { get; set; }
			public string LastActionTitle { get; set; }

			/// <summary>
			/// NiceName supplies the label "Academic Year" in place of the property name.
			/// </summary>
			[NiceName("Academic Year"), DataField]
			public string SuperTermCode { get; set; }


			/// <summary>
			/// Because this is a double, a fractional number of days can be stored, and null means
			/// no value.
			/// </summary>
			public double? DaysTillDue { get; set; }

			public string DueDateOverrideDisplay { get; set; }

			/// <summary>
			/// The override is kept as text of up to 50 characters, not as a DateTime, with
			/// DueDateOverrideDisplay as a separate display value.
			/// </summary>
			[NiceName("Due Date Override")]
			[ManagedDate, NewValue(""), StringLength(50), Searchable, DataField, Sortable, DoNotEncode]
			public string DueDateOverride { get; set; }

			public string ResponsiblePersonName { get; set; }
			
			public string ResponsiblePersonEmailAddress { get; set; }

			public LeadContractPaymentSchedule.Full PaymentSchedule { get; set; }

			/// <summary>
			/// The invoice ID and the Invoice object are independent properties, so one can be set
			/// without the other.
			/// </summary>
			public Guid? TuitionDepositInvoiceID { get; set; }
			public Invoice TuitionDepositInvoice { get; set; }

			/// <summary>
			/// These plain bools default to false whenever they are left unset.
			/// </summary>
			public bool ReadOnly { get; set; }
			public int OrderForUnified { get; set; }
			public bool HideAllLeadTasks { get; set; }
			public bool EligibleForContractSplit { get; set; }
			public bool FirstContractSigned { get; set; }
			public bool FirstContractHasInvoice { get; set; }
			public bool HasTwoContracts { get; set; }

			public Guid? CurrentlySelectedLeadContractMultiPartFormID { get; set; }
		}
	}
}
