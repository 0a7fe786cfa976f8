using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
	{
	public class LeadsWidgets
		{
		/// <summary>
		/// Private nested types are usable only inside LeadsWidgets, so their shape can change
		/// without affecting code elsewhere.
		/// </summary>
		private class LeadListItem
			{
			public Guid LeadID { get; set; }
			public Guid SuperTermID { get; set; }
			public string LeadFirstName { get; set; }
			public string LeadLastName { get; set; }
			/// <summary>
			/// Kept as text rather than DateTime, so sorting on it orders by characters, not by
			/// calendar date.
			/// </summary>
			public string DateOfLead { get; set; }
			public Guid ProgramID { get; set; }
			public string ProgramTitle { get; set; }
			public int ProgramOrder { get; set; }
			/// <summary>
			/// The size fields are int? so that an unset default or override stays distinct from
			/// zero.
			/// </summary>
			public int? DefaultMaxClassSize { get; set; }
			public int? DefaultMaxIdealSize { get; set; }
			public int? MaxClassSizeOverride { get; set; }
			public int? IdealClassSizeOverride { get; set; }
			public int? GuessClassSizeOverride { get; set; }
			/// <summary>
			/// Reference-typed members stay null until assigned, so readers must allow for an
			/// absent log, status or deferment.
			/// </summary>
			public IList<LeadStatusLogEntryItem> AllLeadStatusesFromLog { get; set; }
			public LeadStatusLogEntryItem HighestLeadPhaseAndStatusFromLog { get; set; }
			public LatestLeadStatusResult LatestLeadStatus { get; set; }
			public LeadDeferment LeadDeferment { get; set; }
			}

		private class LeadStatusLogEntryItem
			{
			public Guid SuperTermID { get; set; }
			public string SuperTermTitle { get; set; }
			public string SuperTermCode { get; set; }
			public Guid ProgramID { get; set; }
			public Guid LeadStatusID { get; set; }
			public string LeadStatusTitle { get; set; }
			public Guid LeadStatusTypeID { get; set; }
			public string LeadStatusTypeTitle { get; set; }
			public string LeadStatusCode { get; set; }
			public int LeadStatusOrder { get; set; }
			public Guid LeadPhaseID { get; set; }
			public string LeadPhaseTitle { get; set; }
			public int LeadPhaseOrder { get; set; }
			public DateTime LeadStatusLogDate { get; set; }
			public DateTime Created { get; set; }
			public Guid LeadID { get; set; }
			public string LeadFirstName { get; set; }
			public string LeadLastName { get; set; }
			}

		private class LatestLeadStatusResult
			{
			public Guid LeadStatusID { get; set; }
			public string LeadStatusTitle { get; set; }
			public Guid LeadStatusTypeID { get; set; }
			public string LeadStatusTypeTitle { get; set; }
			public int LeadStatusOrder { get; set; }
			public DateTime Date { get; set; }
			}


		private class ProgramItem
			{
			public Guid ProgramID { get; set; }
			public Guid SuperTermID { get; set; }
			public int ProgramOrder { get; set; }
			/// <summary>
			/// Starts at zero until set.
			/// </summary>
			public int Count { get; set; }
			}

		private class LeadDeferment
			{
			public Guid MatriculationStatusID { get; set; }
			public string MatriculationStatusTitle { get; set; }
			public string UniqueCode { get; set; }
			/// <summary>
			/// Nullable, so a deferment can exist without a left status.
			/// </summary>
			public Guid? LeftStatusID { get; set; }
			public string LeftStatusUniqueCode { get; set; }
			/// <summary>
			/// Also text, so string comparison on it does not follow date order.
			/// </summary>
			public string BeginDate { get; set; }
			public DateTime Created { get; set; }
			}

		/// <summary>
		/// Each row holds one phase's status fields alongside separate HighestLeadPhase fields, and
		/// the two sets can differ within a row.
		/// </summary>
		private class FinalLeadStatusForEachLeadInEachPhase
			{
			public Guid LeadID { get; set; }
			public string LeadFirstname { get; set; }
			public string LeadLastname { get; set; }
			public Guid LeadPhaseID { get; set; }
			public string LeadPhaseTitle { get; set; }
			public Guid FinalStatusInLeadPhaseID { get; set; }
			public string FinalStatusInLeadPhaseTitle { get; set; }
			public Guid LeadStatusTypeID { get; set; }
			public string LeadStatusTypeTitle { get; set; }
			public string LeadStatusCode { get; set; }
			public int LeadStatusOrder { get; set; }
			public DateTime LeadStatusLogDate { get; set; }
			public DateTime Created { get; set; }
			public Guid HighestLeadPhaseID { get; set; }
			public string HighestLeadPhaseTitle { get; set; }
			public DateTime HighestLeadPhaseStatusLogDate { get; set; }
			public DateTime HighestLeadPhaseStatusLogCreated { get; set; }
			}

		private class TerminalStatusWidgetLeadItem
			{
			public Guid LeadID { get; set; }
			public string TerminalStatusTitle { get; set; }
			public string LeadStatusTitle { get; set; }
			public DateTime TerminalStatusDate { get; set; }
			public int LeadStatusOrder { get; set; }
			public string LeadStatusCode { get; set; }
			public DateTime Created { get; set; }
			}





		public static class App
			{


			}//end of static class App
		}//end of public class LeadsWidgets
	}//end of namespace Galsanex.Platform.Application
