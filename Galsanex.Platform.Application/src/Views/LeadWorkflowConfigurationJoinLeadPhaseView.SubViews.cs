/*
 * Lets this join view be embedded inside either parent's view, with one mirrored set of members
 * for a lead phase parent and one for a lead workflow configuration parent. Each set has a grid
 * state that loads rows through the App method filtered by that parent's ID. A grid form swaps the
 * generic New, Delete and Edit entries for parent-specific ones. A new state and form hide the
 * parent's key and ask only for the other side, plus a Remove action. Two view links open the
 * other side's view, one to edit and one to create. Every getter starts from base.RunAdjustment of
 * a generic member. A state reaches its form because its LayoutCommand equals the LayoutCommand
 * the form sets, so the strings must change together.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;


using Galsanex.Platform.Application.Views;	// for this special qualified case

namespace Galsanex.Platform.Application.Views
{
	// -------------------------------------------------------------------------------------------------
	public partial class LeadWorkflowConfigurationJoinLeadPhaseView : CrudViewBaseSimple<LeadWorkflowConfigurationJoinLeadPhase, LeadWorkflowConfigurationJoinLeadPhase.Full, LeadWorkflowConfigurationJoinLeadPhase.App, tw_LeadWorkflowConfigurationJoinLeadPhase, Guid>
	{
		// .....................................................  
		public virtual StateConfiguration ForLeadPhase
		{
			get
			{
				// LayoutCommand "FORLEADPHASEFORM" must equal the value ForLeadPhaseForm sets, or
				// this state would not pick up that layout.
				var state = base.RunAdjustment(Grid);
				state.Command = "FORLEADPHASE";
				state.LayoutCommand = "FORLEADPHASEFORM";
				// Rows come from App.GetByLeadPhaseID, so the grid shows only the joins of one
				// lead phase.
				state.Method = MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfigurationJoinLeadPhase.App), nameof(LeadWorkflowConfigurationJoinLeadPhase.App.GetByLeadPhaseID));
				state.OperatingOnTypeMatchPropertyName = nameof(LeadPhase.LeadPhaseID);
				var types = state.OperatingOnTypes ?? new List<Type>();
				// Each type is added only if it is not already listed, so a repeated call never
				// duplicates it.
				if (!types.Contains(typeof(LeadPhase))) types.Add(typeof(LeadPhase));
				if (!types.Contains(typeof(LeadWorkflowConfiguration))) types.Add(typeof(LeadWorkflowConfiguration));
				return state;
			}
		}

		public virtual LayoutConfiguration ForLeadPhaseForm
		{
			get
			{
				var layout = base.RunAdjustment(GridForm);
				layout.LayoutCommand = "FORLEADPHASEFORM";
				// Every row in this grid belongs to the one lead phase, so its title column is
				// dropped. Delete becomes DeleteForLeadPhase titled Remove. Double-click opens the
				// configuration on the other side rather than the join row.
				layout.Items.ChangeBy(a => a is GridConfiguration, a => {
					var grid = (a as GridConfiguration);
					grid.ColumnSetup.RemoveBy(nameof(LeadPhaseTitle));
					grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x => { x.PropertyName = nameof(DeleteForLeadPhase); x.Title = "Remove"; return x; });
					grid.DoubleClickPropertyName = nameof(EditForLeadPhaseForm);
					// Placed right after Edit. Edit still edits the join row but is retitled next.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration() { PropertyName = nameof(EditForLeadPhaseForm), Title = "Edit LeadPhase" });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x => { x.Title = "Edit Relationship to LeadPhase"; return x; });
					return grid;
				}
				);
				layout.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForLeadPhase));
				// Applies the default grid sort only when GridForm supplied none.
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.InsertBefore(x => x.PropertyName == nameof(Edit), ToolbarItemConfiguration.Action(nameof(EditForLeadPhaseForm)));
				layout.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForLeadPhase));
				layout.Label = LabelConfiguration.TextOnly("Belongs to Lead Workflow Configurations");
				// BottomToolbar may be null here, hence the check before removing Tree.
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy(nameof(Tree));
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}


		/// <summary>
		/// The interpolated hole holds a string literal, so {{#with __view}}{{Title}}{{/with}}
		/// passes through as literal template text for the renderer to fill.
		/// </summary>
		[TemplateField]
		public String NewForLeadPhaseTemplate => "<div class='tw-info-header'>" +
																				$"Add Lead Phase <b>{"{{#with __view}}{{Title}}{{/with}}"}</b> to Lead Workflow Configuration" +
																			 "</div>";


		public virtual StateConfiguration NewForLeadPhase
		{
			get
			{
				var state = base.RunAdjustment(New);
				state.Command = "NEWFORLEADPHASE";
				state.LayoutCommand = "NEWFORLEADPHASEFORM";
				// A null label with the add-new icon makes the button icon-only.
				state.Label = LabelConfiguration.TextAndIcon(label: null, iconCommandName: "tw-icon-addnew");
				return state;
			}
		}

		public virtual LayoutConfiguration NewForLeadPhaseForm
		{
			get
			{
				var layout = base.RunAdjustment(NewForm);
				layout.LayoutCommand = "NEWFORLEADPHASEFORM";
				// The lead phase side is not entered on this form; only the configuration is asked
				// for.
				layout.Items.RemoveBy(nameof(LeadPhaseID));
				layout.Label.Text = "Add Lead Workflow Configuration to Lead Phase";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForLeadPhaseTemplate)));
				// Wraps the configuration field in a horizontal field set with a prompt label,
				// sized Anchor95.
				layout.Items.ReplaceBy(x => x.PropertyName == nameof(LeadWorkflowConfigurationID),
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Lead Workflow Configuration or create a new one..."),
						Layout = FieldSetLayout.HorizontalSplit,
						Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(LeadWorkflowConfigurationID)).WithSize(SizeConfiguration.Anchor95) }
					});
				// Replaces SaveNewAndContinue with SaveNewAndNew and binds Enter to it.
				layout.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
				layout.TopToolbar.SetEnter(nameof(SaveNewAndNew));
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		public virtual ActionConfiguration DeleteForLeadPhase
		{
			get
			{
				// Delete resolves to the override in the main file, which sets the "Removing..."
				// mask before this command and label are changed.
				var action = base.RunAdjustment(Delete);
				action.Command = "DELETEFORLEADPHASE";
				action.Label.Text = "Remove";
				return action;
			}
		}

		/// <summary>
		/// Opens the selected row's configuration in LeadWorkflowConfigurationView with EDIT in a
		/// window. A selection is required.
		/// </summary>
		public virtual ViewLinkConfiguration EditForLeadPhaseForm => new ViewLinkConfiguration()
		{
			ViewName = typeof( LeadWorkflowConfigurationView ),
			Command = "EDIT",
			Label = LabelConfiguration.TextAndIcon(label: "Edit Lead Workflow Configuration", iconCommandName: "tw-icon-edit" ),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.RequiredAndEnableOn()
		};


		/// <summary>
		/// Creates a configuration in a window. Unlike the edit link, it sets IgnoreParameters to
		/// "*" and no selection.
		/// </summary>
		public virtual ViewLinkConfiguration NewLeadWorkflowConfigurationForLeadPhase => new ViewLinkConfiguration()
		{
			ViewName = typeof( LeadWorkflowConfigurationView ),
			Command = "NEW",
			Label = LabelConfiguration.TextAndIcon(label: "Create New Lead Workflow Configuration", iconCommandName: "tw-icon-edit" ),
			Launch = LaunchConfiguration.Window,
			IgnoreParameters = new System.Collections.Generic.List<string> { "*" }
		};


		public virtual StateConfiguration ForLeadWorkflowConfiguration
		{
			get
			{
				// Mirror of ForLeadPhase for a configuration parent. Rows come from
				// GetByLeadWorkflowConfigurationID and match on LeadWorkflowConfigurationID.
				var state = base.RunAdjustment(Grid);
				state.Command = "FORLEADWORKFLOWCONFIGURATION";
				state.LayoutCommand = "FORLEADWORKFLOWCONFIGURATIONFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfigurationJoinLeadPhase.App), nameof(LeadWorkflowConfigurationJoinLeadPhase.App.GetByLeadWorkflowConfigurationID));
				state.OperatingOnTypeMatchPropertyName = nameof(LeadWorkflowConfiguration.LeadWorkflowConfigurationID);
				var types = state.OperatingOnTypes ?? new List<Type>();
				if (!types.Contains(typeof(LeadPhase))) types.Add(typeof(LeadPhase));
				if (!types.Contains(typeof(LeadWorkflowConfiguration))) types.Add(typeof(LeadWorkflowConfiguration));
				return state;
			}
		}

		public virtual LayoutConfiguration ForLeadWorkflowConfigurationForm
		{
			get
			{
				var layout = base.RunAdjustment(GridForm);
				layout.LayoutCommand = "FORLEADWORKFLOWCONFIGURATIONFORM";
				// Same grid rework as ForLeadPhaseForm, with the configuration title column
				// dropped and Remove mapped to DeleteForLeadWorkflowConfiguration.
				layout.Items.ChangeBy(a => a is GridConfiguration, a => {
					var grid = (a as GridConfiguration);
					grid.ColumnSetup.RemoveBy(nameof(LeadWorkflowConfigurationTitle));
					grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x => { x.PropertyName = nameof(DeleteForLeadWorkflowConfiguration); x.Title = "Remove"; return x; });
					// Double-click opens the lead phase on the other side of the selected join.
					grid.DoubleClickPropertyName = nameof(EditForLeadWorkflowConfigurationForm);
					grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration() { PropertyName = nameof(EditForLeadWorkflowConfigurationForm), Title = "Edit LeadPhase" });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x => { x.Title = "Edit Relationship to LeadPhase"; return x; });
					return grid;
				}
				);
				layout.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForLeadWorkflowConfiguration));
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.InsertBefore(x => x.PropertyName == nameof(Edit), ToolbarItemConfiguration.Action(nameof(EditForLeadWorkflowConfigurationForm)));
				layout.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForLeadWorkflowConfiguration));
				// Label for the list of joins that use this configuration.
				layout.Label = LabelConfiguration.TextOnly("Using this Lead Workflow Configuration");
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy(nameof(Tree));
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}


		/// <summary>
		/// Same literal template text as NewForLeadPhaseTemplate, with the title placed after the
		/// configuration wording.
		/// </summary>
		[TemplateField]
		public String NewForLeadWorkflowConfigurationTemplate => "<div class='tw-info-header'>" +
																				$"Add Lead Phase to Lead Workflow Configuration <b>{"{{#with __view}}{{Title}}{{/with}}"}</b>" +
																			 "</div>";


		public virtual StateConfiguration NewForLeadWorkflowConfiguration
		{
			get
			{
				var state = base.RunAdjustment(New);
				state.Command = "NEWFORLEADWORKFLOWCONFIGURATION";
				// Must equal the LayoutCommand set in NewForLeadWorkflowConfigurationForm.
				state.LayoutCommand = "NEWFORLEADWORKFLOWCONFIGURATIONFORM";
				state.Label = LabelConfiguration.TextAndIcon(label: null, iconCommandName: "tw-icon-addnew");
				return state;
			}
		}

		public virtual LayoutConfiguration NewForLeadWorkflowConfigurationForm
		{
			get
			{
				var layout = base.RunAdjustment(NewForm);
				layout.LayoutCommand = "NEWFORLEADWORKFLOWCONFIGURATIONFORM";
				// Here the configuration side is left out and the lead phase is asked for in the
				// field set below.
				layout.Items.RemoveBy(nameof(LeadWorkflowConfigurationID));
				layout.Label.Text = "Add Lead Phase to Lead Workflow Configuration";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForLeadWorkflowConfigurationTemplate)));
				layout.Items.ReplaceBy(x => x.PropertyName == nameof(LeadPhaseID),
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Lead Phase or create a new one..."),
						Layout = FieldSetLayout.HorizontalSplit,
						Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(LeadPhaseID)).WithSize(SizeConfiguration.Anchor95) }
					});
				// Enter triggers SaveNewAndNew, as in NewForLeadPhaseForm.
				layout.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
				layout.TopToolbar.SetEnter(nameof(SaveNewAndNew));
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}

		public virtual ActionConfiguration DeleteForLeadWorkflowConfiguration
		{
			get
			{
				// Gets the "Removing..." mask from the Delete override and its own command.
				var action = base.RunAdjustment(Delete);
				action.Command = "DELETEFORLEADWORKFLOWCONFIGURATION";
				action.Label.Text = "Remove";
				return action;
			}
		}

		/// <summary>
		/// Opens the selected row's lead phase in LeadPhaseView for editing.
		/// </summary>
		public virtual ViewLinkConfiguration EditForLeadWorkflowConfigurationForm => new ViewLinkConfiguration()
		{
			ViewName = typeof( LeadPhaseView ),
			Command = "EDIT",
			Label = LabelConfiguration.TextAndIcon(label: "Edit Lead Phase", iconCommandName: "tw-icon-edit" ),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.RequiredAndEnableOn()
		};


		/// <summary>
		/// Creates a lead phase in a window, ignoring parameters with "*".
		/// </summary>
		public virtual ViewLinkConfiguration NewLeadPhaseForLeadWorkflowConfiguration => new ViewLinkConfiguration()
		{
			ViewName = typeof( LeadPhaseView ),
			Command = "NEW",
			Label = LabelConfiguration.TextAndIcon(label: "Create New Lead Phase", iconCommandName: "tw-icon-edit" ),
			Launch = LaunchConfiguration.Window,
			IgnoreParameters = new System.Collections.Generic.List<string> { "*" }
		};
	}
}
