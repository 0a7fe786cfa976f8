/*
 * Declares the stored fields of one join row that links a lead workflow configuration to a lead
 * phase. The Guid primary key is generated new and kept hidden and disabled. Each side is a
 * required Guid picked through a lookup picklist. A ForeignKey attribute ties that Guid to the
 * other type's Title and names the string property holding it. Other fields are a Required flag
 * that starts false, and Created/Modified UTC stamps that start at the current time, with nullable
 * creator and modifier Guids. The other partial files build grids and forms on these attributes.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;


using Galsanex.Platform.Application.Views;	// for this special qualified case

namespace Galsanex.Platform.Application.Views
{
	// -------------------------------------------------------------------------------------------------
	public partial class LeadWorkflowConfigurationJoinLeadPhaseView : CrudViewBaseSimple<LeadWorkflowConfigurationJoinLeadPhase, LeadWorkflowConfigurationJoinLeadPhase.Full, LeadWorkflowConfigurationJoinLeadPhase.App, tw_LeadWorkflowConfigurationJoinLeadPhase, Guid>
	{
		// .....................................................  
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Lead Workflow Configuration Join Lead Phase")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid LeadWorkflowConfigurationJoinLeadPhaseID { get; set; }

		/// <summary>
		/// The picklist offers configurations by lookup. ForeignKey links this ID to
		/// LeadWorkflowConfiguration.Title and names LeadWorkflowConfigurationTitle as the property
		/// that carries it.
		/// </summary>
		[PicklistField(PicklistName = typeof(LeadWorkflowConfiguration.LeadWorkflowConfigurationPickList), Mode = PicklistMode.Lookup)]
		[ForeignKey(typeof(LeadWorkflowConfiguration), nameof(LeadWorkflowConfiguration.Title), "LeadWorkflowConfigurationTitle", "Lead Workflow Configuration")]
		[IsRequired]
		[NiceName("Lead Workflow Configuration")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid LeadWorkflowConfigurationID { get; set; }

		/// <summary>
		/// Not a form field. The main file adds it to EditFormAdditionalDataFields so the edit
		/// header can show it.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Lead Workflow Configuration")]
		public String LeadWorkflowConfigurationTitle { get; set; }

		/// <summary>
		/// Uses the LeadPhaseNotInWorkflowPickList type rather than the configuration's own
		/// picklist. The ForeignKey attribute names LeadPhaseTitle as the title property.
		/// </summary>
		[PicklistField(PicklistName = typeof(LeadPhaseNotInWorkflowPickList), Mode = PicklistMode.Lookup)]
		[ForeignKey(typeof(LeadPhase), nameof(LeadPhase.Title), "LeadPhaseTitle", "Lead Phase")]
		[IsRequired]
		[NiceName("Lead Phase")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid LeadPhaseID { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Lead Phase")]
		public String LeadPhaseTitle { get; set; }

		/// <summary>
		/// New rows start false. BoolDisplay gives the texts for true, false and a third "unknown"
		/// state.
		/// </summary>
		[IsRequired]
		[NiceName("Required")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual System.Boolean Required { get; set; }

		/// <summary>
		/// Set to the current UTC time on new rows and disabled, so the user cannot enter it.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentUTC)]
		public virtual DateTime Created { get; set; }
		
		/// <summary>
		/// Nullable, so a row may have no creator recorded.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }
		
		/// <summary>
		/// Starts at the current UTC time like Created, and is also disabled.
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentUTC)]
		public virtual DateTime Modified { get; set; }
		
		/// <summary>
		/// Nullable like CreatedBy.
		/// </summary>
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }
	}
}
