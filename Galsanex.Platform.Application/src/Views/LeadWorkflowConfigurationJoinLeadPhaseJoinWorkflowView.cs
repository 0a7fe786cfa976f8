/*
 * Defines the admin CRUD view for records linking one LeadWorkflowConfigurationJoinLeadPhase to
 * one Workflow: the attributed properties describe each field, and the overrides at the end set
 * the base grid columns, sort, New and Edit forms, and delete behaviour. On top of those base
 * members it builds two parallel sets of entry points, one opened from the
 * LeadWorkflowConfigurationJoinLeadPhase side and one from the Workflow side. Each set has a grid
 * state, its grid layout, a New state with its form, a Delete action and links to other views.
 * Members are tied together by strings: a state's LayoutCommand must equal the LayoutCommand its
 * form sets, and toolbar and context-menu entries point at members through nameof, so renaming a
 * property or command string breaks the link it carries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Data = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// A CRUD UI to define the associations between LeadWorkflowConfigurationJoinLeadPhase and Workflow entities
	/// </summary>
	public class LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowView : CrudViewBaseSimple<LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full, LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.App, Data.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, Guid>
	{
		//Data fields

		/// <summary>
		/// Primary Key
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NuGuid)]
		[NiceName("Lead Workflow Configuration Join Lead Phase Join Workflow")]
		[IsRequired]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		[Sortable]
		public virtual Guid LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID { get; set; }		
	
		/// <summary>
		/// <para>Display LeadWorkflowConfigurationJoinLeadPhase.LeadWorkflowConfigurationJoinLeadPhaseTitle</para>
		/// Value is LeadWorkflowConfigurationJoinLeadPhase.LeadWorkflowConfigurationJoinLeadPhaseID
		/// </summary>
		[ForeignKey(typeof(LeadWorkflowConfigurationJoinLeadPhase), "LeadWorkflowConfigurationJoinLeadPhaseID", "LeadWorkflowConfigurationJoinLeadPhaseTitle", "Lead Workflow Configuration Join Lead Phase")]
		[PicklistField(PicklistName = typeof(LeadWorkflowConfigurationJoinLeadPhase.LeadWorkflowConfigurationJoinLeadPhasePickList), Mode = PicklistMode.RequiredPKAndNumberOrRequiredPKAndArray)]
		[NiceName("Lead Workflow Configuration Join Lead Phase")]
		[IsRequired]
		[DataField]
		[DoNotEncode]
		[Sortable]
		public virtual Guid LeadWorkflowConfigurationJoinLeadPhaseID { get; set; }

		/// <summary>
		/// <para>Value, default is Display from [ForeignKey(LeadWorkflowConfigurationJoinLeadPhase)]</para>
		/// </summary>
		[DataField]
		[Searchable]
		[Sortable]
		[NiceName("Lead Workflow Configuration Join Lead Phase")]
		public string LeadWorkflowConfigurationJoinLeadPhaseTitle { get; set; }		
	
		/// <summary>
		/// <para>Display Workflow.Title</para>
		/// Value is Workflow.WorkflowID
		/// </summary>
		[ForeignKey(typeof(Workflow), "Title", "WorkflowTitle", "Workflow")]
		[PicklistField(PicklistName = typeof(Workflow.WorkflowPickList), Mode = PicklistMode.RequiredPKAndNumberOrRequiredPKAndArray)]
		[NiceName("Workflow")]
		[IsRequired]
		[DataField]
		[DoNotEncode]
		[Sortable]
		public virtual Guid WorkflowID { get; set; }

		/// <summary>
		/// <para>Value, default is Display from [ForeignKey(Workflow.Title)]</para>
		/// </summary>
		[DataField]
		[Searchable]
		[Sortable]
		[NiceName("Workflow")]
		public string WorkflowTitle { get; set; }	
	
		/// <summary>
		/// Date and Time when the record was added
		/// </summary>
		[NewValue(NewValue.SpecialValue.Timestamp)]
		[NiceName("Created")]
		[IsRequired]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[Sortable]
		public virtual DateTime Created { get; set; }

		/// <summary>
		/// Nullable id of the creating user; unlike Created it has no NewValue or IsRequired
		/// attribute, so a record can hold no value here. EditFormAdditionalDataFields adds it to
		/// the Edit form's data by name.
		/// </summary>
		[NiceName("Created By")]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[Sortable]
		public virtual Guid? CreatedBy { get; set; }

		/// <summary>
		/// Date and time when the record was last modified
		/// </summary>
		[NewValue(NewValue.SpecialValue.Timestamp)]
		[NiceName("Modified")]
		[IsRequired]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[Sortable]
		public virtual DateTime Modified { get; set; }

		/// <summary>
		/// Nullable id of the last modifying user, kept the same way as CreatedBy: no NewValue or
		/// IsRequired, and added to the Edit form's data by EditFormAdditionalDataFields.
		/// </summary>
		[NiceName("Modified By")]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[Sortable]
		public virtual Guid? ModifiedBy { get; set; }	


		//View constructors

		#pragma warning disable 414

		/// <summary>
		/// For LeadWorkflowConfigurationJoinLeadPhase
		/// </summary>
		public virtual StateConfiguration ForLeadWorkflowConfigurationJoinLeadPhase
		{
			get
			{
				// Starts from the adjusted Grid state and changes it in place, so only the
				// properties set below differ from the plain grid.
				var state = RunAdjustment(Grid);
				state.Command = "FORLEADWORKFLOWCONFIGURATIONJOINLEADPHASE";
				// This string must match the LayoutCommand set in
				// ForLeadWorkflowConfigurationJoinLeadPhaseForm, which is how this state finds its
				// layout.
				state.LayoutCommand = "FORLEADWORKFLOWCONFIGURATIONJOINLEADPHASEFORM";
				// Rows are read through App.GetByLeadWorkflowConfigurationJoinLeadPhaseID instead
				// of the base grid method.
				state.Method = MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.App), nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.App.GetByLeadWorkflowConfigurationJoinLeadPhaseID));
				state.OperatingOnTypeMatchPropertyName = "LeadWorkflowConfigurationJoinLeadPhaseID"; /*Override base.OperatingOnTypeMatchPropertyName constant*/
				// When OperatingOnTypes is already set, LeadPhase and LeadWorkflowConfiguration
				// are each added only if absent, so neither appears twice in that list.
				var types = state.OperatingOnTypes ?? new List<Type>();
				if (!types.Contains(typeof(LeadPhase)))
					types.Add(typeof(LeadPhase));
				if (!types.Contains(typeof(LeadWorkflowConfiguration)))
					types.Add(typeof(LeadWorkflowConfiguration));
				return state;
			}
		}

		/// <summary>
		/// For LeadWorkflowConfigurationJoinLeadPhase
		/// </summary>
		public virtual LayoutConfiguration ForLeadWorkflowConfigurationJoinLeadPhaseForm
		{
			get
			{
				// Builds on the adjusted GridForm layout; every change below edits that returned
				// layout object.
				var layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORLEADWORKFLOWCONFIGURATIONJOINLEADPHASEFORM";
				layout.Items.ChangeBy
				(
					item => item is GridConfiguration,
					//Remove the column and add the context menu
					item =>
					{
						// The predicate above lets only GridConfiguration items reach this lambda,
						// so the as-cast cannot yield null here.
						var grid = item as GridConfiguration;
						// Rows here come through GetByLeadWorkflowConfigurationJoinLeadPhaseID, so
						// the parent's title column is dropped from this grid.
						grid.ColumnSetup.RemoveBy("LeadWorkflowConfigurationJoinLeadPhaseTitle");
						// The context-menu Delete entry is re-pointed to
						// DeleteForLeadWorkflowConfigurationJoinLeadPhase, whose command differs
						// from the base Delete.
						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
						{
							x.PropertyName = nameof(DeleteForLeadWorkflowConfigurationJoinLeadPhase);
							x.Title = "Remove";
							return x;
						});
						//Alter the doubleclick action
						grid.DoubleClickPropertyName = nameof(EditForLeadWorkflowConfigurationJoinLeadPhaseForm);
						//Insert/alter the context menu
						grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration { PropertyName = nameof(EditForLeadWorkflowConfigurationJoinLeadPhaseForm), Title = "Edit LeadPhase" });
						// Matches on PropertyName Edit; the entry inserted just above has a
						// different PropertyName, so only the original Edit entry gets the new
						// title.
						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
						{
							x.Title = "Edit Relationship to LeadPhase";
							return x;
						});
						return grid;
					}
				);
				//Rename the "New" action to prevent Grid action invocation
				layout.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForLeadWorkflowConfigurationJoinLeadPhase));
				// Grid sort is adjusted only when the layout has no InitialSort yet, so a sort
				// already set is kept.
				if (layout.InitialSort == null)
					AdjustGridSort(layout);
				// Adds a toolbar button for the same link the double-click and context menu use,
				// placed before Edit.
				layout.TopToolbar.InsertBefore(x => x.PropertyName == nameof(Edit), ToolbarItemConfiguration.Action(nameof(EditForLeadWorkflowConfigurationJoinLeadPhaseForm)));
				// Toolbar Delete is renamed to the same action the context menu uses, so both run
				// DELETEFORLEADWORKFLOWCONFIGURATIONJOINLEADPHASE.
				layout.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForLeadWorkflowConfigurationJoinLeadPhase));
				layout.Label = LabelConfiguration.TextOnly("Lead Workflow Configuration Join Lead Phase Join Workflows");
				// BottomToolbar may be null, hence the null-conditional call.
				layout.BottomToolbar?.RemoveBy("Tree");
				// Focus is chosen last, after columns, items and toolbars have changed, so it
				// points at a field that still exists.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Template for 'NewForLeadWorkflowConfigurationJoinLeadPhase' action (Add LeadPhase to LeadWorkflowConfiguration).
		/// </summary>
		[TemplateField]
		public string NewForLeadWorkflowConfigurationJoinLeadPhaseTemplate => "<div class='tw-info-header'>Add Lead Phase to Lead Workflow Configuration <b>{{#with __view}}{{LeadWorkflowConfigurationJoinLeadPhaseID}}{{/with}}</b></div>";
		
		/// <summary>
		/// New state for this parent side; its LayoutCommand pairs it with
		/// NewForLeadWorkflowConfigurationJoinLeadPhaseForm.
		/// </summary>
		public virtual StateConfiguration NewForLeadWorkflowConfigurationJoinLeadPhase
		{
			get
			{
				var state = RunAdjustment(New);
				state.Command = "NEWFORLEADWORKFLOWCONFIGURATIONJOINLEADPHASE";
				state.LayoutCommand = "NEWFORLEADWORKFLOWCONFIGURATIONJOINLEADPHASEFORM";
				// Passes null text with the add-new icon, giving an icon-only label.
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}

		/// <summary>
		/// Form for the 'NewForLeadWorkflowConfigurationJoinLeadPhase' action (Add LeadPhase to LeadWorkflowConfiguration).
		/// </summary>
		public virtual LayoutConfiguration NewForLeadWorkflowConfigurationJoinLeadPhaseForm
		{
			get
			{
				// Starts from the adjusted NewForm layout and edits it in place.
				var layout = RunAdjustment(NewForm);
				layout.LayoutCommand = "NEWFORLEADWORKFLOWCONFIGURATIONJOINLEADPHASEFORM";
				//Remove the "LeadWorkflowConfigurationJoinLeadPhaseID" field
				layout.Items.RemoveBy(nameof(LeadWorkflowConfigurationJoinLeadPhaseID));
				// Assumes NewForm already carries a Label object; only its text is replaced.
				layout.Label.Text = "Add Lead Phase to Lead Workflow Configuration";
				//Add the LeadWorkflowConfigurationJoinLeadPhase instructions to the top of the form
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForLeadWorkflowConfigurationJoinLeadPhaseTemplate)));
				//Replace the "LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID" field with a fieldset containing search on LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID
				layout.Items.ReplaceBy(x => x.PropertyName == nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID), new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("Find an existing Lead Workflow Configuration Join Lead Phase Join Workflow or create a new one..."),
					Layout = FieldSetLayout.Fill,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID)).WithSize(SizeConfiguration.Anchor95),
					}
				});
				// Renames the toolbar button first, so SetEnter on the next line refers to a name
				// that exists.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				// Enter now triggers SaveNewAndNew, which stays in the form for the next entry.
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				// Focus is computed after the template and fieldset are in place, as in the grid
				// forms.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}	

		/// <summary>
		/// For LeadWorkflowConfigurationJoinLeadPhase
		/// </summary>
		public virtual ActionConfiguration DeleteForLeadWorkflowConfigurationJoinLeadPhase
		{
			get
			{
				// Delete here resolves to this class's override below, which has already set the
				// "Removing..." mask before the adjustment runs.
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORLEADWORKFLOWCONFIGURATIONJOINLEADPHASE";
				// Matches the "Remove" text used by DeleteLabel and the renamed context-menu
				// entry.
				action.Label.Text = "Remove";
				return action;
			}
		}
		
		/// <summary>
		/// For LeadWorkflowConfigurationJoinLeadPhase
		/// </summary>
		public virtual ViewLinkConfiguration EditForLeadWorkflowConfigurationJoinLeadPhaseForm
		{ 
			// Target of the double-click, the inserted context-menu entry and the toolbar button
			// in ForLeadWorkflowConfigurationJoinLeadPhaseForm; it opens
			// LeadWorkflowConfigurationView's EDIT command in a window and needs a selected row.
			get => new ViewLinkConfiguration
			{
				ViewName = typeof(LeadWorkflowConfigurationView),
				Command = "EDIT",
				Label = LabelConfiguration.TextAndIcon("Edit Lead Workflow Configuration", "tw-icon-edit"),
				Launch = LaunchConfiguration.Window,
				Selection = SelectionConfiguration.RequiredAndEnableOn(),
			};
		}

		/// <summary>
		/// Go to LeadWorkflowConfigurationJoinLeadPhase's view/New event.
		/// </summary>
		public virtual ViewLinkConfiguration NewLeadWorkflowConfigurationForLeadWorkflowConfigurationJoinLeadPhase
		{ 
			// Opens LeadWorkflowConfigurationJoinLeadPhaseView's NEW command in a window;
			// IgnoreParameters holds the single wildcard entry "*".
			get => new ViewLinkConfiguration
			{
				ViewName = typeof(LeadWorkflowConfigurationJoinLeadPhaseView),
				Command = "NEW",
				Label = LabelConfiguration.TextAndIcon("Create New Lead Workflow Configuration", "tw-icon-edit"),
				Launch = LaunchConfiguration.Window,
				IgnoreParameters = new List<string> { "*" },
			};
		}	

		/// <summary>
		/// For Workflow
		/// </summary>
		public virtual StateConfiguration ForWorkflow
		{
			get
			{
				// Mirror of ForLeadWorkflowConfigurationJoinLeadPhase for the Workflow side: same
				// Grid start, but rows come through App.GetByWorkflowID and matching uses
				// WorkflowID.
				var state = RunAdjustment(Grid);
				state.Command = "FORWORKFLOW";
				// Must equal the LayoutCommand set in ForWorkflowForm.
				state.LayoutCommand = "FORWORKFLOWFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.App), nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.App.GetByWorkflowID));
				state.OperatingOnTypeMatchPropertyName = "WorkflowID"; /*Override base.OperatingOnTypeMatchPropertyName constant*/
				// Same rule as the other side: types are added only when OperatingOnTypes is
				// already set and they are absent.
				var types = state.OperatingOnTypes ?? new List<Type>();
				if (!types.Contains(typeof(LeadPhase)))
					types.Add(typeof(LeadPhase));
				if (!types.Contains(typeof(LeadWorkflowConfiguration)))
					types.Add(typeof(LeadWorkflowConfiguration));
				return state;
			}
		}
		
		/// <summary>
		/// For Workflow
		/// </summary>
		public virtual LayoutConfiguration ForWorkflowForm
		{
			get
			{
				// Same steps as ForLeadWorkflowConfigurationJoinLeadPhaseForm, with Workflow-side
				// names for the column, actions and link.
				var layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORWORKFLOWFORM";
				layout.Items.ChangeBy
				(
					item => item is GridConfiguration,
					//Remove the column and add the context menu
					item =>
					{
						var grid = item as GridConfiguration;
						// Rows come through GetByWorkflowID, so the WorkflowTitle column is
						// dropped here.
						grid.ColumnSetup.RemoveBy("WorkflowTitle");
						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
						{
							x.PropertyName = nameof(DeleteForWorkflow);
							x.Title = "Remove";
							return x;
						});
						//Alter the doubleclick action
						grid.DoubleClickPropertyName = nameof(EditForWorkflowForm);
						//Insert/alter the context menu
						grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration { PropertyName = nameof(EditForWorkflowForm), Title = "Edit LeadPhase" });
						// As on the other side, only the original Edit entry is retitled, because
						// the inserted entry has a different PropertyName.
						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
						{
							x.Title = "Edit Relationship to LeadPhase";
							return x;
						});
						return grid;
					}
				);
				//Rename the "New" action to prevent Grid action invocation
				layout.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForWorkflow));
				// Existing InitialSort is kept; AdjustGridSort runs only when none is set.
				if (layout.InitialSort == null)
					AdjustGridSort(layout);
				layout.TopToolbar.InsertBefore(x => x.PropertyName == nameof(Edit), ToolbarItemConfiguration.Action(nameof(EditForWorkflowForm)));
				// Toolbar Delete and the context menu both route to DeleteForWorkflow.
				layout.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForWorkflow));
				layout.Label = LabelConfiguration.TextOnly("Lead Workflow Configuration Join Lead Phase Join Workflows");
				// Null-conditional because BottomToolbar may be null.
				layout.BottomToolbar?.RemoveBy("Tree");
				// Focus is chosen after all layout changes.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		/// <summary>
		/// Template for 'NewForWorkflow' action (Add LeadPhase to LeadWorkflowConfiguration).
		/// </summary>
		[TemplateField]
		public string NewForWorkflowTemplate => "<div class='tw-info-header'>Add Lead Phase to Lead Workflow Configuration <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
		
		/// <summary>
		/// New state for the Workflow side, paired with NewForWorkflowForm through its
		/// LayoutCommand.
		/// </summary>
		public virtual StateConfiguration NewForWorkflow
		{
			get
			{
				// Icon-only label, as on the other side.
				var state = RunAdjustment(New);
				state.Command = "NEWFORWORKFLOW";
				state.LayoutCommand = "NEWFORWORKFLOWFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}

		/// <summary>
		/// Form for the 'NewForWorkflow' action (Add LeadPhase to LeadWorkflowConfiguration).
		/// </summary>
		public virtual LayoutConfiguration NewForWorkflowForm
		{
			get
			{
				// Mirror of NewForLeadWorkflowConfigurationJoinLeadPhaseForm; here WorkflowID is
				// removed instead.
				var layout = RunAdjustment(NewForm);
				layout.LayoutCommand = "NEWFORWORKFLOWFORM";
				//Remove the "Workflow" field
				layout.Items.RemoveBy(nameof(WorkflowID));
				// Assumes NewForm already carries a Label object.
				layout.Label.Text = "Add Lead Phase to Lead Workflow Configuration";
				//Add the Workflow instructions to the top of the form
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForWorkflowTemplate)));
				//Replace the "LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID" field with a fieldset containing search on LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID
				layout.Items.ReplaceBy(x => x.PropertyName == nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID), new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("Find an existing Lead Workflow Configuration Join Lead Phase Join Workflow or create a new one..."),
					Layout = FieldSetLayout.Fill,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID)).WithSize(SizeConfiguration.Anchor95),
					}
				});
				// Rename comes before SetEnter so Enter binds to the new name.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				// Focus is computed after the template insert and the fieldset swap.
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}	

		/// <summary>
		/// For Workflow
		/// </summary>
		public virtual ActionConfiguration DeleteForWorkflow
		{
			get
			{
				// Starts from this class's Delete override, which already sets the mask.
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORWORKFLOW";
				// Keeps the "Remove" wording of the other side.
				action.Label.Text = "Remove";
				return action;
			}
		}
		
		/// <summary>
		/// For Workflow
		/// </summary>
		public virtual ViewLinkConfiguration EditForWorkflowForm
		{ 
			// Used by the double-click, context menu and toolbar in ForWorkflowForm; needs a
			// selected row and opens LeadWorkflowConfigurationView's EDIT command in a window.
			get => new ViewLinkConfiguration
			{
				ViewName = typeof(LeadWorkflowConfigurationView),
				Command = "EDIT",
				Label = LabelConfiguration.TextAndIcon("Edit Lead Workflow Configuration", "tw-icon-edit"),
				Launch = LaunchConfiguration.Window,
				Selection = SelectionConfiguration.RequiredAndEnableOn(),
			};
		}

		/// <summary>
		/// Go to Workflow's view/New event.
		/// </summary>
		public virtual ViewLinkConfiguration NewLeadWorkflowConfigurationForWorkflow
		{ 
			// Opens WorkflowView's NEW command in a window, with the wildcard "*" in
			// IgnoreParameters.
			get => new ViewLinkConfiguration
			{
				ViewName = typeof(WorkflowView),
				Command = "NEW",
				Label = LabelConfiguration.TextAndIcon("Create New Lead Workflow Configuration", "tw-icon-edit"),
				Launch = LaunchConfiguration.Window,
				IgnoreParameters = new List<string> { "*" },
			};
		}		

		#pragma warning restore 414

		/// <summary>
		/// Columns to populate
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// The three Guid key columns are added with width 0 and the two title columns with
				// width 120; the titles are the columns the two For...Form layouts remove by name.
				var fast = new FastColumnList();
				fast.Add(nameof(Data.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID), 0);
				fast.Add(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full.LeadWorkflowConfigurationJoinLeadPhaseTitle), 120);
				fast.Add(nameof(Data.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.LeadWorkflowConfigurationJoinLeadPhaseID), 0);
				fast.Add(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full.WorkflowTitle), 120);
				fast.Add(nameof(Data.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.WorkflowID), 0);
				return fast;
			}
		}									
		
		/// <summary>
		/// Label for the grid
		/// </summary>
		public override string GridLabelText => "Lead Workflow Configuration Join Lead Phase Join Workflows";
		
		/// <summary>
		/// Column records are sorted by on initial load of the view
		/// </summary>
		public override SortBy GridInitialSort => new SortBy
		{
			PropertyName = nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full.LeadWorkflowConfigurationJoinLeadPhaseTitle),
			Direction = SortDirection.Ascending,
		};

		/// <summary>
		/// Title for the Edit form
		/// </summary>
		public override string EditFormTitle => "Edit Lead Workflow Configuration  Lead Phase  Workflow";						
		
		/// <summary>
		/// Header template for the Edit form
		/// </summary>
		[TemplateField]
		public string HeaderForEdit => "<div style='padding: 10px;'>Lead Phase :&nbsp;&nbsp;<b>{{LeadPhaseTitle}}</b><br/><br/>Lead Workflow Configuration:&nbsp;&nbsp;<b>{{LeadWorkflowConfigurationTitle}}</b></div>";
		
		/// <summary>
		/// Layout for the edit form
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			// Edit form is built from the New form items, then given a header, a button row and
			// the modifiable fieldset.
			get
			{
				// OverrideNewFormItems, when not null, replaces the adjusted NewFormFields
				// entirely.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); //Get all the fields and their styling

				//Add button bar at top, and template
				fields.InsertAt(0, ContainerConfiguration.Horizontal
				(
					SizeConfiguration.Anchor95AndHeight(70),
					new List<LayoutFieldConfiguration>
					{
						//Add the "Edit Lead Phase" button
						FieldConfiguration.Button("EditForLeadPhaseForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
						//Add the "Edit Lead Workflow Configuration" button
						FieldConfiguration.Button("EditForLeadWorkflowConfigurationForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
					}
				));
				// Both inserts go to index 0, so this later one lands first: final order is header
				// template, then the button row, then the New form fields.
				fields.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));

				//Remove "LeadPhaseID"
				fields.RemoveBy("LeadPhaseID");
				//Remove "LeadWorkflowConfigurationID"
				fields.RemoveBy("LeadWorkflowConfigurationID");

				//Add the modifiable fieldset
				fields.Add(GetModifiableFieldset(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID)));

				// RemoveBy calls above drop items by those names when present; the modifiable
				// fieldset is always appended last.
				return fields;
			}
		}							
		
		/// <summary>
		/// Additional data fields for the Edit form
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from NewFormAdditionalDataFields, which holds only the primary key here.
				var additional = NewFormAdditionalDataFields;
				var list = additional.ToList();

				// Each Contains check keeps names unique. With the current New list the result has
				// seven entries in order: the key, Created, CreatedBy, Modified, ModifiedBy,
				// LeadWorkflowConfigurationJoinLeadPhaseTitle, WorkflowTitle.
				if (!list.Contains(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Created)))
					list.Add(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Created)); //Created
				if (!list.Contains(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.CreatedBy)))
					list.Add(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.CreatedBy)); //CreatedBy
				if (!list.Contains(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Modified)))
					list.Add(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Modified)); //Modified
				if (!list.Contains(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.ModifiedBy)))
					list.Add(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.ModifiedBy)); //ModifiedBy

				// The two titles are added because the form's data needs them beside the
				// foreign-key values.
				if (!list.Contains(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full.LeadWorkflowConfigurationJoinLeadPhaseTitle)))
					list.Add(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full.LeadWorkflowConfigurationJoinLeadPhaseTitle)); //LeadWorkflowConfigurationJoinLeadPhaseTitle
				if (!list.Contains(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full.WorkflowTitle)))
					list.Add(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full.WorkflowTitle)); //WorkflowTitle

				// Returns a fresh array, so the New form's array is left unchanged.
				return list.ToArray();
			}
		}					
		
		/// <summary>
		/// Title for the New form
		/// </summary>
		public override string NewFormTitle => "Add Lead Workflow Configuration  Lead Phase  Workflow";					
		
		/// <summary>
		/// Default layout for the new form
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
		{
			//Add LeadWorkflowConfigurationJoinLeadPhase
			FieldConfiguration.Auto(nameof(LeadWorkflowConfigurationJoinLeadPhaseID)),
			//Add Workflow
			FieldConfiguration.Auto(nameof(WorkflowID)),
		};

		/// <summary>
		/// Additional data fields for the New form
		/// </summary>
		public override string[] NewFormAdditionalDataFields => new[] { nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID) };
		
		/// <summary>
		/// Label for the delete button
		/// </summary>
		public override LabelConfiguration DeleteLabel => LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");

		/// <summary>
		/// Delete action, with its own mask text
		/// </summary>
		public override ActionConfiguration Delete
		{
			get
			{
				// Takes the base Delete action and sets only its mask; both For-side delete
				// actions start from this value.
				var action = base.Delete;
				action.Mask = "Removing...";
				return action;
			}
		}
	}
}
