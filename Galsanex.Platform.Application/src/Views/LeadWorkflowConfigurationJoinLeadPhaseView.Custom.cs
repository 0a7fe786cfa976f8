/*
 * Shapes how the join rows between a lead workflow configuration and a lead phase are listed and
 * edited. It adds a nullable LeadPhaseOrder field, names it as the grid's initial sort property,
 * and puts it in the grid data fields and the first column. AdjustEditForm adds a Statuses subview
 * to the edit form's first tab set and retitles the task-template tab. OverrideEditFormItems
 * builds an edit item list from the new-form items. ChangeForLeadWorkflowConfigurationForm makes
 * double-click on the grid run Edit.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	// -------------------------------------------------------------------------------------------------
	public partial class LeadWorkflowConfigurationJoinLeadPhaseView : CrudViewBaseSimple<LeadWorkflowConfigurationJoinLeadPhase, LeadWorkflowConfigurationJoinLeadPhase.Full, LeadWorkflowConfigurationJoinLeadPhase.App, tw_LeadWorkflowConfigurationJoinLeadPhase, Guid>
	{
		// .....................................................  
		[DataField, NiceName("Phase Order"), Sortable]
		public int? LeadPhaseOrder { get; set; }

		/// <summary>
		/// Names LeadPhaseOrder, not the title-based GridInitialSort, as the property the grid
		/// sorts by at start.
		/// </summary>
		public override string GridInitialSortProperty { get => nameof(LeadPhaseOrder); }

		/// <summary>
		/// LeadPhaseOrder is not in GridColumns, so it is added to the requested data fields here;
		/// without it the column inserted below would have no value.
		/// </summary>
		public override List<string> AdjustGridDataFields( List<string> DataFields ) 
			=> DataFields.AddTo(nameof(LeadPhaseOrder));

		/// <summary>
		/// Index 0 makes phase order the leftmost column, 120 wide.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns( List<GridColumnConfiguration> Columns )
			=> Columns.InsertAt( 0, GridColumnConfiguration.Simple( nameof( LeadPhaseOrder ), width:120 ) );
		
		public override LayoutConfiguration AdjustEditForm( LayoutConfiguration layout )
		{
			TabConfiguration tabs = layout.Items.GetFirstTabs();
			// The Statuses subview goes in at position 0, before the existing tabs, and runs the
			// status view's FORPHASE command.
			tabs.Items.InsertAt(0, SubviewConfiguration.Simple("Statuses", typeof(LeadWorkflowConfigurationJoinLeadStatusView), "FORPHASE" ) );

			layout.Items.ChangeTabTitle(typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateView), "Tasks in this Phase");

			return layout;
		}

		public override List<LayoutFieldConfiguration> OverrideEditFormItems
		{
			get
			{
				// Uses the base override of new-form items when one is set, otherwise the adjusted
				// NewFormFields.
				var items = base.OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				items.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));
				// The header template inserted above already shows both titles, so the two key
				// fields are dropped.
				items.RemoveBy(nameof(LeadPhaseID));     // linkage info
				items.RemoveBy(nameof(LeadWorkflowConfigurationID));   // linkage info
				items.Add(new TabConfiguration()
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Lead Workflow Configuration Join Lead Phase Join Task Templates", typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateView), "FORLEADWORKFLOWCONFIGURATIONJOINLEADPHASE")
					}
				});
				return items;
			}
		}

		// .........................................................
		public LayoutConfiguration ChangeForLeadWorkflowConfigurationForm( LayoutConfiguration layout )
		{
			// Removes the toolbar entry named EditForLeadWorkflowConfigurationForm from this
			// layout.
			layout.TopToolbar.RemoveBy("EditForLeadWorkflowConfigurationForm");
			var grid = layout.Items.GetFirstGrid();
			// Double-click on a row in the first grid opens the join row's own Edit.
			grid.DoubleClickPropertyName = nameof( Edit );
			return layout;
		}
	}
}
