/*
 * Defines a CRUD view over records that pair a lead workflow configuration's lead phase join with
 * a task template and an order number. Properties with DataField attributes describe the record's
 * columns. Properties returning State, Action, Layout and ViewLink configurations describe
 * commands and screens, which refer to one another through command strings and property names. The
 * Import state opens IMPORTFORM carrying the current lead phase join ID, and that form's DoImport
 * button calls App.ImportFromWorkflow. Two relationship groups derive scoped grid, new and delete
 * variants from the base Grid, GridForm, New, NewForm and Delete configurations, one keyed by lead
 * phase join ID and one by task template ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Extension = Galsanex.Common.Lib.Extension;

namespace Galsanex.Platform.Application.Views
{
	public class LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateView : CrudViewBaseSimple<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate, LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.Full, LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App, tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate, Guid>
	{
		#region Import
		/// <summary>
		/// Nullable Guid chosen through a remote workflow picklist; ImportForm lists it in
		/// DataFields so the chosen workflow is submitted with the DOIMPORT action.
		/// </summary>
		[DataField, PicklistField(PicklistName = typeof(Workflow.WorkflowPickList), Mode = PicklistMode.Remote), NiceName("Workflow to Import Task Templates from")]
		public Guid? WorkflowID { get; set; }

		/// <summary>
		/// Opens the layout whose LayoutCommand is IMPORTFORM, so this string must stay equal to
		/// ImportForm's. The lambda reads LeadWorkflowConfigurationJoinLeadPhaseID from the
		/// parameters, passing null as the fallback, and yields a single row shaped as { Id = id }.
		/// </summary>
		public StateConfiguration Import
		{
			get
			{
				return new StateConfiguration
				{
					Command = "IMPORT",
					LayoutCommand = "IMPORTFORM",
					Label = LabelConfiguration.TextAndIcon("Import From", "tw-icon-copy"),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						var id = p.GetValueOr("LeadWorkflowConfigurationJoinLeadPhaseID", (Guid?)null);
						return new List<object> { new { Id = id } };
					})
				};
			}
		}
		/// <summary>
		/// Requires a selection and auto-selects the first row, which for the import form is the
		/// single row produced by Import. It is flagged as changing data, closes the form, resets
		/// its dirty state and hands the work to App.ImportFromWorkflow.
		/// </summary>
		public ActionConfiguration DoImport
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "DOIMPORT",
					OperatingOnTypes = new List<Type> { typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate) },
					CausesDataChange = true,
					Label = LabelConfiguration.TextAndIcon("Import!", "tw-icon-copy"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Close = true,
					ResetDirty = true,
					Method = MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App), nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.ImportFromWorkflow))
				};
			}
		}

		/// <summary>
		/// Both IDs are data fields, but only WorkflowID is placed in Items as an input, so the
		/// lead phase join ID is carried as data without being shown.
		/// </summary>
		public LayoutConfiguration ImportForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = "IMPORTFORM",
					//Fields.
					DataFields = new List<string> {"LeadWorkflowConfigurationJoinLeadPhaseID", "WorkflowID"},

					//Top Toolbar.
					TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },

					//Items.
					Items = new List<LayoutFieldConfiguration>
					{
						// Workflow
						FieldConfiguration.Auto("WorkflowID"),

						FieldConfiguration.Button("DoImport")
					}
				};
			}
		} 

		/// <summary>
		/// EditFormFields also starts from this method when OverrideNewFormItems is null, so the
		/// lead phase join field is dropped from the default new and edit forms alike.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			return Fields.RemoveBy("LeadWorkflowConfigurationJoinLeadPhaseID");
		}


		#endregion

		#region ForLeadWorkflowConfigurationJoinLeadPhaseJoin

		/// <summary>
		/// Mutates the given layout and returns the same object. Double-click is set to plain Edit,
		/// which differs from ForLeadWorkflowConfigurationJoinLeadPhaseForm, where double-click
		/// opens the parent editor; that parent-edit toolbar item is removed here and an Import
		/// button is added.
		/// </summary>
		public LayoutConfiguration ChangeForLeadWorkflowConfigurationJoinLeadPhaseForm(LayoutConfiguration layout)
		{
			layout.Label = LabelConfiguration.TextOnly("Edit Lead Phase");
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Import"));
			layout.TopToolbar.RemoveBy("EditForLeadWorkflowConfigurationJoinLeadPhaseForm");
			layout.Items.ChangeBy(a => a is GridConfiguration, a =>
			{
				var result = (GridConfiguration)a;
				
				result.DoubleClickPropertyName = "Edit";

				return result;
			});
			layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", CssResources.FontWrench)));

			return layout;
		}

		#region Properties

		/// <summary>
		/// Gets a fresh Guid on create and stays hidden and disabled; NewFormAdditionalDataFields
		/// carries it so it is submitted even though no visible field holds it.
		/// </summary>
		[PrimaryKey, DataField, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Lead Workflow Configuration Join Lead Phase Join Task Template"), Sortable, DoNotEncode, Hidden, Disabled]
		public virtual Guid LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID { get; set; } 

		/// <summary>
		/// Foreign key chosen from a remote picklist; grids show the matching title column at width
		/// 120 while this ID column has width 0.
		/// </summary>
		[DataField, Sortable, DoNotEncode]
		[PicklistField(PicklistName = typeof(LeadWorkflowConfigurationJoinLeadPhase.LeadWorkflowConfigurationJoinLeadPhasePickList), Mode = PicklistMode.Remote), IsRequired, NiceName("Lead Workflow Configuration Join Lead Phase")]
		[ForeignKey(typeof(LeadWorkflowConfigurationJoinLeadPhase), "LeadWorkflowConfigurationJoinLeadPhaseID","LeadWorkflowConfigurationJoinLeadPhaseTitle", "Lead Workflow Configuration Join Lead Phase")]
		public virtual Guid LeadWorkflowConfigurationJoinLeadPhaseID { get; set; }
		/// <summary>
		/// Display title paired with the foreign key above; EditFormAdditionalDataFields adds it so
		/// it is loaded on edit.
		/// </summary>
		[DataField, Sortable, Searchable]
		[NiceName("Lead Workflow Configuration Join Lead Phase")]
		public string LeadWorkflowConfigurationJoinLeadPhaseTitle { get; set; } 

		/// <summary>
		/// The ForeignKey attribute names Title as the key column and TaskTemplateTitle as the
		/// display property.
		/// </summary>
		[DataField, Sortable, DoNotEncode]
		[PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.Remote), IsRequired, NiceName("Task Template")]
		[ForeignKey(typeof(TaskTemplate), "Title","TaskTemplateTitle", "Task Template")]
		public virtual Guid TaskTemplateID { get; set; }
		[DataField, Sortable, Searchable]
		[NiceName("Task Template")]
		public string TaskTemplateTitle { get; set; } 

		/// <summary>
		/// GridInitialSort sorts on this ascending, so rows with Order 3, 1, 2 are listed as 1, 2,
		/// 3.
		/// </summary>
		[DataField, Sortable, Searchable, IsRequired, NiceName("Order"), DoNotEncode]
		public virtual Int32 Order { get; set; }
		/// <summary>
		/// Created and Modified default to the current time on create; all four audit fields are
		/// disabled and are loaded on edit through EditFormAdditionalDataFields rather than as form
		/// fields.
		/// </summary>
		[DataField, Sortable, Disabled, IsRequired, NiceName("Created"), NewValue(NewValue.SpecialValue.Now), DoNotEncode]
		public virtual DateTime Created { get; set; }
		[DataField, Sortable, Disabled, NiceName("Created By"), DoNotEncode]
		public virtual Guid? CreatedBy { get; set; }
		[DataField, Sortable, Disabled, IsRequired, NiceName("Modified"), NewValue(NewValue.SpecialValue.Now), DoNotEncode]
		public virtual DateTime Modified { get; set; }
		[DataField, Sortable, Disabled, NiceName("Modified By"), DoNotEncode]
		public virtual Guid? ModifiedBy { get; set; }
		#endregion

		#region Relationships

		/// <summary>
		/// Grid state scoped to one lead phase join: rows come from
		/// App.GetByLeadWorkflowConfigurationJoinLeadPhaseID and are matched on that property.
		/// LayoutCommand must equal the form below. The Contains checks add LeadPhase and
		/// LeadWorkflowConfiguration only when they are not already listed, so no type appears
		/// twice.
		/// </summary>
		public virtual StateConfiguration ForLeadWorkflowConfigurationJoinLeadPhase => RunAdjustment(Grid).AppendTo(scfg =>
		{
		    scfg.Command = "FORLEADWORKFLOWCONFIGURATIONJOINLEADPHASE";
		    scfg.LayoutCommand = "FORLEADWORKFLOWCONFIGURATIONJOINLEADPHASEFORM";
		    scfg.Method = MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App), nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.GetByLeadWorkflowConfigurationJoinLeadPhaseID));
		    scfg.OperatingOnTypeMatchPropertyName = "LeadWorkflowConfigurationJoinLeadPhaseID";
		    var operatingOnTypes = scfg.OperatingOnTypes ?? new List<Type>();
		    if (!operatingOnTypes.Contains(typeof(LeadPhase))) operatingOnTypes.Add(typeof(LeadPhase));
		    if (!operatingOnTypes.Contains(typeof(LeadWorkflowConfiguration))) operatingOnTypes.Add(typeof(LeadWorkflowConfiguration));
		});

		/// <summary>
		/// The lead phase join title column is removed from the grid, and the Delete context item
		/// is renamed to the scoped Remove action. Double-click and a new context item open the
		/// parent editor link. New and Delete toolbar items are renamed so the scoped commands
		/// below run instead. InsertBefore looks for the Edit item, so the parent-edit button lands
		/// just before it. Initial sort is applied only when none is set, and focus is computed
		/// last, after the items have changed.
		/// </summary>
		public virtual LayoutConfiguration ForLeadWorkflowConfigurationJoinLeadPhaseForm => RunAdjustment(GridForm).AppendTo(result =>
		{
			result.LayoutCommand = "FORLEADWORKFLOWCONFIGURATIONJOINLEADPHASEFORM";
			result.Items.ChangeBy(a => a is GridConfiguration, a =>
			{
				var result3 = (GridConfiguration) a;
				result3.ColumnSetup.RemoveBy(nameof(LeadWorkflowConfigurationJoinLeadPhaseTitle));
				result3.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
				{
					x.PropertyName = "DeleteForLeadWorkflowConfigurationJoinLeadPhase";
					x.Title = "Remove";
					return x;
				});
				result3.DoubleClickPropertyName = "EditForLeadWorkflowConfigurationJoinLeadPhaseForm";
				result3.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
						new ContextMenuConfiguration() { PropertyName = "EditForLeadWorkflowConfigurationJoinLeadPhaseForm", Title = "Edit LeadPhase" }
				);
				result3.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
				{
				    x.Title = "Edit Relationship to LeadPhase";
				    return x;
				});
				return result3;
			});
			result.TopToolbar.ChangePropertyName("New", "NewForLeadWorkflowConfigurationJoinLeadPhase");

			if (result.InitialSort == null) AdjustGridSort(result);

			result.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForLeadWorkflowConfigurationJoinLeadPhaseForm"));
			result.TopToolbar.ChangePropertyName("Delete", "DeleteForLeadWorkflowConfigurationJoinLeadPhase");
			
			result.Label = LabelConfiguration.TextOnly("Lead Workflow Configuration Join Lead Phase Join Task Templates");

			if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");

			result.FocusPropertyName = FirstFocusableField(result.Items);
		});

		/// <summary>
		/// In an interpolated string each doubled brace prints one brace, so the client template
		/// receives {{#with __view}}{{LeadWorkflowConfigurationJoinLeadPhaseID}}{{/with}}.
		/// </summary>
		[TemplateField]
		public string NewForLeadWorkflowConfigurationJoinLeadPhaseTemplate => $"<div class='tw-info-header'>Add Lead Phase to Lead Workflow Configuration <b>{{{{#with __view}}}}{{{{LeadWorkflowConfigurationJoinLeadPhaseID}}}}{{{{/with}}}}</b></div>";
		/// <summary>
		/// Differs from New only in command, layout command and an icon-only label; the layout
		/// command points at the form below.
		/// </summary>
		public virtual StateConfiguration NewForLeadWorkflowConfigurationJoinLeadPhase => RunAdjustment(New).AppendTo(result =>
		{
			result.Command = "NEWFORLEADWORKFLOWCONFIGURATIONJOINLEADPHASE";
			result.LayoutCommand = "NEWFORLEADWORKFLOWCONFIGURATIONJOINLEADPHASEFORM";
			result.Label = LabelConfiguration.TextAndIcon(null, IconSet.AddNew);
		});
		/// <summary>
		/// Removes the lead phase join field, places the header template first and swaps any item
		/// named after the primary key for a horizontal fieldset holding that field at 95% width.
		/// SaveNewAndContinue becomes SaveNewAndNew, which Enter then triggers. Focus is computed
		/// last because the steps before it reorder the items.
		/// </summary>
		public virtual LayoutConfiguration NewForLeadWorkflowConfigurationJoinLeadPhaseForm => RunAdjustment(NewForm).AppendTo(result =>
		{
		    var titleMap = new ParameterMap("LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateTitle", "LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateTitle");
		    result.LayoutCommand = "NEWFORLEADWORKFLOWCONFIGURATIONJOINLEADPHASEFORM";
		    result.Items.RemoveBy("LeadWorkflowConfigurationJoinLeadPhaseID");
		    result.Label.Text = "Add Lead Phase to Lead Workflow Configuration";
		    result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadWorkflowConfigurationJoinLeadPhaseTemplate"));
		    result.Items.ReplaceBy(x => x.PropertyName == "LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID", new FieldSetConfiguration
		    {
			    Label = LabelConfiguration.TextOnly("Find an existing Lead Workflow Configuration Join Lead Phase Join Task Template or create a new one..."),
			    Layout = FieldSetLayout.HorizontalContainer,
			    Items = new List<LayoutFieldConfiguration>
			    {
				    FieldConfiguration.Auto("LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID").WithSize(SizeConfiguration.Anchor95)
			    }
		    });
		    result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
		    result.TopToolbar.SetEnter("SaveNewAndNew");

		    result.FocusPropertyName = FirstFocusableField(result.Items);
		});

		/// <summary>
		/// Only the command and label text change; the Removing... mask comes from the Delete
		/// override.
		/// </summary>
		public virtual ActionConfiguration DeleteForLeadWorkflowConfigurationJoinLeadPhase => RunAdjustment(Delete).AppendTo(result =>
		{
		    result.Command = "DELETEFORLEADWORKFLOWCONFIGURATIONJOINLEADPHASE";
		    result.Label.Text = "Remove";
		});
		/// <summary>
		/// Needs a selected row and opens LeadWorkflowConfigurationView in EDIT mode in a window;
		/// it is reached from the toolbar, the grid's double-click and the context menu.
		/// </summary>
		public virtual ViewLinkConfiguration EditForLeadWorkflowConfigurationJoinLeadPhaseForm => new ViewLinkConfiguration()
		{
			ViewName = typeof(LeadWorkflowConfigurationView),
			Command = "EDIT",
			Label = LabelConfiguration.TextAndIcon("Edit Lead Workflow Configuration", IconSet.Edit),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.RequiredAndEnableOn()
		};
		/// <summary>
		/// Opens LeadWorkflowConfigurationJoinLeadPhaseView in NEW mode in a window, with "*"
		/// listed in IgnoreParameters.
		/// </summary>
		public virtual ViewLinkConfiguration NewLeadWorkflowConfigurationForLeadWorkflowConfigurationJoinLeadPhase => new ViewLinkConfiguration()
		{
			ViewName = typeof(LeadWorkflowConfigurationJoinLeadPhaseView),
			Command = "NEW",
			Label = LabelConfiguration.TextAndIcon("Create New Lead Workflow Configuration", IconSet.Edit),
			Launch = LaunchConfiguration.Window,
			IgnoreParameters = new List<string> { "*" }
		};
		#endregion

		#endregion

		#region ForLeadPhaseJoin
		#region Properties
		#endregion
		#region Relationships
		/// <summary>
		/// Same shape as ForLeadWorkflowConfigurationJoinLeadPhase, but rows come from
		/// App.GetByTaskTemplateID and are matched on TaskTemplateID.
		/// </summary>
		public virtual StateConfiguration ForTaskTemplate => RunAdjustment(Grid).AppendTo(result =>
		{
		    result.Command = "FORTASKTEMPLATE";
		    result.LayoutCommand = "FORTASKTEMPLATEFORM";
		    result.Method = MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App), nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.GetByTaskTemplateID));
		    result.OperatingOnTypeMatchPropertyName = "TaskTemplateID";
		    var operatingOnTypes = result.OperatingOnTypes ?? new List<Type>();
		    if (!operatingOnTypes.Contains(typeof(LeadPhase))) operatingOnTypes.Add(typeof(LeadPhase));
		    if (!operatingOnTypes.Contains(typeof(LeadWorkflowConfiguration))) operatingOnTypes.Add(typeof(LeadWorkflowConfiguration));
		});
		/// <summary>
		/// Mirror of ForLeadWorkflowConfigurationJoinLeadPhaseForm with the TaskTemplate names:
		/// drops the task template title column and renames New, Delete and double-click to the
		/// ForTaskTemplate commands.
		/// </summary>
		public virtual LayoutConfiguration ForTaskTemplateForm => RunAdjustment(GridForm).AppendTo(result =>
		{
			result.LayoutCommand = "FORTASKTEMPLATEFORM";
			result.Items.ChangeBy(a => a is GridConfiguration, a =>
			{
				var result3 = (GridConfiguration) a;
				result3.ColumnSetup.RemoveBy(nameof(TaskTemplateTitle));
				result3.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
				{
					x.PropertyName = "DeleteForTaskTemplate";
					x.Title = "Remove";
					return x;
				});
				result3.DoubleClickPropertyName = "EditForTaskTemplateForm";
				result3.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
						new ContextMenuConfiguration() { PropertyName = "EditForTaskTemplateForm", Title = "Edit LeadPhase" }
				);
				result3.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
				{
				    x.Title = "Edit Relationship to LeadPhase";
				    return x;
				});
				return result3;
			});
			result.TopToolbar.ChangePropertyName("New", "NewForTaskTemplate");

			if (result.InitialSort == null) AdjustGridSort(result);

			result.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForTaskTemplateForm"));
			result.TopToolbar.ChangePropertyName("Delete", "DeleteForTaskTemplate");
			
			result.Label = LabelConfiguration.TextOnly("Lead Workflow Configuration Join Lead Phase Join Task Templates");

			if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");

			result.FocusPropertyName = FirstFocusableField(result.Items);
		});

		/// <summary>
		/// The doubled braces print single braces, so the header renders the current view's Title
		/// inside the client template.
		/// </summary>
		[TemplateField]
		public string NewForTaskTemplateTemplate => $"<div class='tw-info-header'>Add Lead Phase to Lead Workflow Configuration <b>{{{{#with __view}}}}{{{{Title}}}}{{{{/with}}}}</b></div>";
		/// <summary>
		/// Only command, layout command and label differ from New; the layout command must match
		/// NewForTaskTemplateForm.
		/// </summary>
		public virtual StateConfiguration NewForTaskTemplate => RunAdjustment(New).AppendTo(result =>
		{
			result.Command = "NEWFORTASKTEMPLATE";
			result.LayoutCommand = "NEWFORTASKTEMPLATEFORM";
			result.Label = LabelConfiguration.TextAndIcon(null, IconSet.AddNew);
		});
		/// <summary>
		/// Same steps as the other scoped new form, except that TaskTemplateID is the field
		/// removed.
		/// </summary>
		public virtual LayoutConfiguration NewForTaskTemplateForm => RunAdjustment(NewForm).AppendTo(result =>
		{
		    var titleMap = new ParameterMap("LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateTitle", "LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateTitle");
		    result.LayoutCommand = "NEWFORTASKTEMPLATEFORM";
		    result.Items.RemoveBy("TaskTemplateID");
		    result.Label.Text = "Add Lead Phase to Lead Workflow Configuration";
		    result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTaskTemplateTemplate"));
		    result.Items.ReplaceBy(x => x.PropertyName == "LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID", new FieldSetConfiguration
		    {
			    Label = LabelConfiguration.TextOnly("Find an existing Lead Workflow Configuration Join Lead Phase Join Task Template or create a new one..."),
			    Layout = FieldSetLayout.HorizontalContainer,
			    Items = new List<LayoutFieldConfiguration>
			    {
				    FieldConfiguration.Auto("LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID").WithSize(SizeConfiguration.Anchor95)
			    }
		    });
		    result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
		    result.TopToolbar.SetEnter("SaveNewAndNew");

		    result.FocusPropertyName = FirstFocusableField(result.Items);
		});

		/// <summary>
		/// Scoped delete built from Delete, so it keeps the Removing... mask; only command and
		/// label text change.
		/// </summary>
		public virtual ActionConfiguration DeleteForTaskTemplate => RunAdjustment(Delete).AppendTo(result =>
		{
		    result.Command = "DELETEFORTASKTEMPLATE";
		    result.Label.Text = "Remove";
		});
		/// <summary>
		/// Needs a selection; opens LeadWorkflowConfigurationView in EDIT mode in a window from
		/// this grid's double-click, context menu and toolbar.
		/// </summary>
		public virtual ViewLinkConfiguration EditForTaskTemplateForm => new ViewLinkConfiguration()
		{
			ViewName = typeof(LeadWorkflowConfigurationView),
			Command = "EDIT",
			Label = LabelConfiguration.TextAndIcon("Edit Lead Workflow Configuration", IconSet.Edit),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.RequiredAndEnableOn()
		};
		/// <summary>
		/// Opens TaskTemplateView in NEW mode in a window, with "*" listed in IgnoreParameters.
		/// </summary>
		public virtual ViewLinkConfiguration NewLeadWorkflowConfigurationForTaskTemplate => new ViewLinkConfiguration()
		{
			ViewName = typeof(TaskTemplateView),
			Command = "NEW",
			Label = LabelConfiguration.TextAndIcon("Create New Lead Workflow Configuration", IconSet.Edit),
			Launch = LaunchConfiguration.Window,
			IgnoreParameters = new List<string> { "*" }
		};
        #endregion
        #endregion

        #region Grid
		/// <summary>
		/// Each entry pairs a property name with a column width; the three ID columns get width 0
		/// and the two titles and Order get 120.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				return new FastColumnList
				{
					{ "LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID", 0 },
					{ "LeadWorkflowConfigurationJoinLeadPhaseTitle", 120 },
					{ "LeadWorkflowConfigurationJoinLeadPhaseID", 0 },
					{ "TaskTemplateTitle", 120 },
					{ "TaskTemplateID", 0 },
					{ "Order", 120 }
				};
			}
		}
		public override string GridLabelText
		{
			get { return "Lead Workflow Configuration Join Lead Phase Join Task Templates"; }
		}
		/// <summary>
		/// Default sort for the grid; the scoped forms call AdjustGridSort only when their
		/// InitialSort is null.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy
				{
					PropertyName = "Order",
					Direction = SortDirection.Ascending
				};
			}
		}
		#endregion

		#region Edit
		public override string EditFormTitle
		{
			get { return "Edit Lead Workflow Configuration  Lead Phase  Task Template"; }
		}

		/// <summary>
		/// Not interpolated, so the double braces reach the client as written and fill in
		/// LeadPhaseTitle and LeadWorkflowConfigurationTitle.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit => "<div style='padding: 10px;'>Lead Phase :&nbsp;&nbsp;<b>{{LeadPhaseTitle}}</b><br/><br/>Lead Workflow Configuration:&nbsp;&nbsp;<b>{{LeadWorkflowConfigurationTitle}}</b></div>";
		/// <summary>
		/// Starts from the new-form items. Both InsertAt(0) calls put the header first and the
		/// button row second. When OverrideNewFormItems is null, AdjustNewFormItems turns [lead
		/// phase join ID, TaskTemplateID, Order] into [TaskTemplateID, Order]. The result is
		/// [header, buttons, TaskTemplateID, Order], with the primary key's modifiable fieldset
		/// appended last.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var editFormFields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				editFormFields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration> { FieldConfiguration.Button("EditForLeadPhaseForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()), FieldConfiguration.Button("EditForLeadWorkflowConfigurationForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()) }));
				editFormFields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
				editFormFields.RemoveBy("LeadPhaseID"); editFormFields.RemoveBy("LeadWorkflowConfigurationID");

				editFormFields.Add(GetModifiableFieldset(nameof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID)));

				return editFormFields;
			}
		}
		/// <summary>
		/// Each name is added only when missing, so no duplicates. With the default
		/// NewFormAdditionalDataFields the result is [primary key, Created, CreatedBy, Modified,
		/// ModifiedBy, lead phase join title, TaskTemplateTitle].
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var lst = NewFormAdditionalDataFields.ToList();
				if (!lst.Contains("Created")) lst.Add("Created");
				if (!lst.Contains("CreatedBy")) lst.Add("CreatedBy");
				if (!lst.Contains("Modified")) lst.Add("Modified");
				if (!lst.Contains("ModifiedBy")) lst.Add("ModifiedBy");
				if (!lst.Contains(nameof(LeadWorkflowConfigurationJoinLeadPhaseTitle))) lst.Add(nameof(LeadWorkflowConfigurationJoinLeadPhaseTitle));
				if (!lst.Contains(nameof(TaskTemplateTitle))) lst.Add(nameof(TaskTemplateTitle));
				return lst.ToArray();
			}
		}
		#endregion

		#region New
		public override string NewFormTitle
		{
			get { return "Add Lead Workflow Configuration  Lead Phase  Task Template"; }
		}
		/// <summary>
		/// Fields shared by the new form and, through AdjustNewFormItems, the edit form; both
		/// scoped new forms start from these items too.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("LeadWorkflowConfigurationJoinLeadPhaseID"),
					FieldConfiguration.Auto("TaskTemplateID"),
					FieldConfiguration.Auto("Order")
				};
			}
		}
		/// <summary>
		/// Supplies the primary key as extra data on the new form; EditFormAdditionalDataFields
		/// builds on this array.
		/// </summary>
		public override string[] NewFormAdditionalDataFields => new[] {"LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID"};
		#endregion

		#region Delete
		public override LabelConfiguration DeleteLabel
		{
			get { return LabelConfiguration.TextAndIcon("Remove", IconSet.Remove); }
		}
		/// <summary>
		/// Extends the base delete with a Removing... mask; both scoped delete actions derive from
		/// this property, so they show the same mask.
		/// </summary>
		public override ActionConfiguration Delete => base.Delete.AppendTo(result =>
		{
		    result.Mask = "Removing...";
		});
		#endregion
	}
}
