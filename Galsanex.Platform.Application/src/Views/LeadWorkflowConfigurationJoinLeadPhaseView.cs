/*
 * Defines the base grid and form layout of the join view. The grid lists the hidden key and both
 * IDs at width 0 beside the two titles and the Required flag, sorted by configuration title
 * ascending. The new form asks for both IDs and Required and also sends the primary key. Delete is
 * relabelled Remove with a "Removing..." mask. The edit form reuses the new-form items, puts a
 * header and buttons to edit either side on top, drops the IDs, and adds a tab of subviews.
 * EditFormAdditionalDataFields supplies the titles and audit fields these parts read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	// -------------------------------------------------------------------------------------------------
	public partial class LeadWorkflowConfigurationJoinLeadPhaseView
	{
		// .....................................................  
		public override List<GridColumnConfiguration> GridColumns => new FastColumnList()
		{
						// PK ...............
						{ nameof(LeadWorkflowConfigurationJoinLeadPhaseID), 0 },   // hidden pk
						// Text fields .............
						{ nameof(LeadWorkflowConfigurationTitle), 120 },
						// FK fields ..............
						{ nameof(LeadWorkflowConfigurationID), 0 },
						{ nameof(LeadPhaseTitle), 120 },
						{ nameof(LeadPhaseID), 0 },
						// Others .............  
						{ nameof(Required), 72 },
		};

		// .............................................................................  
		public override string GridLabelText => "Lead Workflow Configuration Join Lead Phases";

		// ........
		public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort => new SortBy { PropertyName = nameof(LeadWorkflowConfigurationTitle), Direction = SortDirection.Ascending }; 

		// .............................................................................  
		// .............................................  
		public override string EditFormTitle => "Edit  Lead Phase to Lead Workflow Configuration ";


		/// <summary>
		/// "{{" + "LeadPhaseTitle" + "}}" yields the placeholder {{LeadPhaseTitle}}, filled from
		/// the row. The titles therefore have to be in EditFormAdditionalDataFields.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit => $@"{"<div style='padding: 10px;'>"}" +
		$@"Lead Phase :&nbsp;&nbsp;<b>{"{{"}{nameof(LeadPhaseTitle)}{"}}"}</b>" +
						$@"<br/><br/>Lead Workflow Configuration:&nbsp;&nbsp;<b>{"{{"}{nameof(LeadWorkflowConfigurationTitle)}{"}}"}</b>" +
						$@"{"</div>"}";


		public override string NewFormTitle => "Add  Lead Phase to Lead Workflow Configuration ";

		/// <summary>
		/// EditFormFields and OverrideEditFormItems start from this list and then remove both ID
		/// fields.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
		{
			// .... setup with keys and primary columns ......
			FieldConfiguration.Auto(nameof(LeadWorkflowConfigurationID)),
			FieldConfiguration.Auto(nameof(LeadPhaseID)),
			FieldConfiguration.Auto(nameof(Required)),	
		};


		/// <summary>
		/// The key is not a form field but must be sent with a new row; its NewValue attribute
		/// generates a new Guid.
		/// </summary>
		public override string[] NewFormAdditionalDataFields => new string[]
						{
							nameof(LeadWorkflowConfigurationJoinLeadPhaseID)  // needed for create
						};


		public override ActionConfiguration Delete
		{
			get
			{
				// Keeps the base delete action and only adds the mask text shown while it runs.
				var action = base.Delete;
				action.Mask = "Removing...";
				return action;
			}
		}

		public override LabelConfiguration DeleteLabel => LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");

		// .............................................................................   
		public override string[] EditFormAdditionalDataFields 
		{
			get
			{
				// Each name is added only if absent, so there are no duplicates. The result is the
				// key, Created, CreatedBy, Modified, ModifiedBy, LeadWorkflowConfigurationTitle
				// and LeadPhaseTitle, seven entries.
				var raw = NewFormAdditionalDataFields;
				var list = raw.ToList();
				if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
				if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
				if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
				if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));

				// Both titles are needed by HeaderForEdit and are not form fields.
				if (!list.Contains( nameof( LeadWorkflowConfigurationTitle ) )) list.Add( nameof( LeadWorkflowConfigurationTitle ) );
				if (!list.Contains( nameof( LeadPhaseTitle ) )) list.Add( nameof( LeadPhaseTitle ) );
				raw = list.ToArray();
				return raw;
			} }

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Same starting point as OverrideEditFormItems in the custom file.
				var items = base.OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// Both buttons require a selection and auto-select the first row.
				items.InsertAt(0, ContainerConfiguration.Horizontal(
					SizeConfiguration.Anchor95AndHeight(70),
					new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Button(nameof(EditForLeadPhaseForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
						FieldConfiguration.Button(nameof(EditForLeadWorkflowConfigurationForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
					}));
				// Inserted at 0 after the button row, so the header ends up above it. If the
				// adjusted NewFormFields are unchanged, [ConfigID, PhaseID, Required] becomes
				// [header, buttons, Required] after the removals, then gains the tab.
				items.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));
				items.RemoveBy(nameof(LeadPhaseID));     // linkage info
				items.RemoveBy(nameof(LeadWorkflowConfigurationID));   // linkage info
				// The 400-high tab holds the task-template and workflow subviews, both run with
				// FORLEADWORKFLOWCONFIGURATIONJOINLEADPHASE, and the modifiable tab keyed by the
				// primary key.
				items.Add(new TabConfiguration()
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Lead Workflow Configuration Join Lead Phase Join Task Templates", typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateView), "FORLEADWORKFLOWCONFIGURATIONJOINLEADPHASE"),
						SubviewConfiguration.SimpleAsFit("Lead Workflow Configuration Join Lead Phase Join Workflows", typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowView), "FORLEADWORKFLOWCONFIGURATIONJOINLEADPHASE"),
						GetModifiableTab(nameof(LeadWorkflowConfigurationJoinLeadPhaseID)),
					}
				});
				return items;
			}
		}
	}
}
