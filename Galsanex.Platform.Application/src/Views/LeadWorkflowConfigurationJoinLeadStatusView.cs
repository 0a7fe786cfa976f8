/*
 * Configures the admin screens for records that join a lead workflow configuration to a lead
 * status, on top of the generic CRUD base class. The attributed properties describe the key, the
 * two foreign keys with their display titles, and audit columns. Each get-only configuration
 * property builds a fresh state, layout, action or link object every time it is read. Two mirrored
 * families exist, one opened from a lead status and one from a lead workflow configuration; each
 * takes the base Grid, GridForm, New, NewForm or Delete result through RunAdjustment, then renames
 * its commands and toolbar entries to this family's members. A state's LayoutCommand must equal
 * its layout's LayoutCommand string, so both sides change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

 
namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments give the entity, its Full and App types, the tw_ table type and a Guid
    /// key, which matches LeadWorkflowConfigurationJoinLeadStatusID below.
    /// </summary>
    public class LeadWorkflowConfigurationJoinLeadStatusView : CrudViewBaseSimple
        <LeadWorkflowConfigurationJoinLeadStatus, LeadWorkflowConfigurationJoinLeadStatus.Full, LeadWorkflowConfigurationJoinLeadStatus.App, tw_LeadWorkflowConfigurationJoinLeadStatus, Guid>
    {
        #region Model
        #region Data Properties

        [DataField]
        public Guid? LeadPhaseID { get; set; }

        /// <summary>
        /// Nullable order value that ForPhaseForm shows as its first column and uses as its initial
        /// sort.
        /// </summary>
        [DataField]
        [NiceName("Status Order")]
        [Sortable]
        public int? LeadStatusOrder { get; set; }

        #endregion

        #region State Configurations

        /// <summary>
        /// Standalone state not derived from Grid: it loads rows through App.GetForPhase and
        /// renders with the layout whose LayoutCommand is FORPHASEFORM, which is ForPhaseForm
        /// below.
        /// </summary>
        public StateConfiguration ForPhase
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "FORPHASE",
                    LayoutCommand = "FORPHASEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfigurationJoinLeadStatus.App), "GetForPhase"),
                    OperatingOnTypes = new List<Type> { typeof(LeadWorkflowConfigurationJoinLeadStatus) },
                };
            }
        }

        #endregion
        #region Toolbars + Menus + Labels

        #endregion
        #region Layouts
        public LayoutConfiguration ForPhaseForm
        {
            get
            {
                // Built from scratch rather than through RunAdjustment, so no base grid toolbar
                // items appear; the top toolbar is empty and only paging sits at the bottom.
                return new FormConfiguration
                {
                    LayoutCommand = "FORPHASEFORM",
                    DataFields = new List<string> {"LeadWorkflowConfigurationJoinLeadStatusID", "LeadStatusTitle", "LeadStatusOrder"},
                    ListenForDataChanges = true,
                   InitialSort = new SortBy { PropertyName = "LeadStatusOrder" },
                    TopToolbar = new List<ToolbarItemConfiguration>(),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Two columns 200 wide each; the ID is loaded as a data field but gets
                            // no column.
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("LeadStatusOrder",200),
                                GridColumnConfiguration.Simple("LeadStatusTitle",200),
                            }
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration> 
                    { 
                        PagingConfiguration.DefaultOn 
                    }
                };
            }
        }
        #endregion
        #endregion
        #region Properties

        /// <summary>
        /// Primary key set to a new Guid on create, hidden and disabled so it is never edited;
        /// NewFormAdditionalDataFields sends it with new-form data.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Lead Workflow Configuration Join Lead Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid LeadWorkflowConfigurationJoinLeadStatusID { get; set; }

        /// <summary>
        /// Foreign key to LeadWorkflowConfiguration whose Title is exposed as
        /// LeadWorkflowConfigurationTitle; the picklist runs in FilterOnly mode.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadWorkflowConfiguration.LeadWorkflowConfigurationPickList), Mode = PicklistMode.FilterOnly)]
        [ForeignKey(typeof(LeadWorkflowConfiguration), "Title", "LeadWorkflowConfigurationTitle", "Lead Workflow Configuration")]
        [IsRequired]
        [NiceName("Lead Workflow Configuration")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid LeadWorkflowConfigurationID { get; set; }
        
        /// <summary>
        /// Display title for the foreign key above; it is searchable and is the default grid sort
        /// (GridInitialSort).
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Lead Workflow Configuration")]
        public string LeadWorkflowConfigurationTitle { get; set; }
        
        /// <summary>
        /// Same foreign-key pattern as LeadWorkflowConfigurationID, with LeadStatusTitle carrying
        /// the status Title and LeadStatusNotInWorkflowPickList as picklist.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadStatusNotInWorkflowPickList), Mode = PicklistMode.FilterOnly)]
        [ForeignKey(typeof(LeadStatus), "Title", "LeadStatusTitle", "Lead Status")]
        [IsRequired]
        [NiceName("Lead Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid LeadStatusID { get; set; }
        
        /// <summary>
        /// ForLeadStatusForm removes this column from its grid, whose rows come from
        /// GetByLeadStatusID.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Lead Status")]
        public string LeadStatusTitle { get; set; }
        
        /// <summary>
        /// Set to the current time on create and read-only; EditFormAdditionalDataFields makes the
        /// edit form load it along with CreatedBy, Modified and ModifiedBy.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }
        
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }
        
        /// <summary>
        /// Also defaults to now on create and is disabled, so forms never edit it.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }
        
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion
        #region State Configurations

        /// <summary>
        /// Grid state for the lead-status side: it starts from the adjusted base Grid state, loads
        /// rows through App.GetByLeadStatusID and matches the operated-on record by LeadStatusID.
        /// </summary>
        public virtual StateConfiguration ForLeadStatus
        {
            get
            {
                // All following lines change this object in place, so the same instance must be
                // the one returned.
                var config = RunAdjustment(Grid);
                config.Command = "FORLEADSTATUS";
                config.LayoutCommand = "FORLEADSTATUSFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfigurationJoinLeadStatus.App), "GetByLeadStatusID");
                
                config.OperatingOnTypeMatchPropertyName = "LeadStatusID";
                var ops = (config.OperatingOnTypes ?? new List<Type>());
                // The Contains checks keep each type listed once when the base Grid state already
                // includes it.
                if (!ops.Contains(typeof(LeadStatus)))
                    ops.Add(typeof(LeadStatus));
                if (!ops.Contains(typeof(LeadWorkflowConfiguration)))
                    ops.Add(typeof(LeadWorkflowConfiguration));
				
                return config;
            }
        }

        #endregion
        #region Toolbars + Menus + Labels

        #endregion
        #region Layouts
        /// <summary>
        /// Layout for the FORLEADSTATUS state; it starts from the adjusted GridForm and points its
        /// menus and toolbars at the ForLeadStatus members.
        /// </summary>
        public virtual LayoutConfiguration ForLeadStatusForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORLEADSTATUSFORM";
                // The lambda changes every GridConfiguration item in place and returns it, so any
                // other item types are left as they are.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("LeadStatusTitle");
                    // The Delete menu entry becomes DeleteForLeadStatus so it runs the action
                    // defined below, titled Remove.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForLeadStatus";
                        x.Title = "Remove";
                        return x;
                    });
                        
                    // Double click and the inserted menu entry both go to EditForLeadStatusForm, a
                    // window on LeadWorkflowConfigurationView in EDIT mode.
                    grid.DoubleClickPropertyName = "EditForLeadStatusForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForLeadStatusForm",
                        Title = "Edit LeadStatus"
                    });
                    // Runs after InsertAfter, which also matched Edit; the inserted entry has a
                    // different PropertyName, so only the original Edit entry is retitled.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to LeadStatus";
                        return x;
                    });

                    return grid;
                });

                // New in the toolbar now opens NewForLeadStatus, whose form drops the LeadStatusID
                // field.
                layout.TopToolbar.ChangePropertyName("New", "NewForLeadStatus");

                // AdjustGridSort is called only when the base form brings no sort of its own.
                if (layout.InitialSort == null)
                    AdjustGridSort(layout);
                // The Edit toolbar item still exists at this point, so the new action lands right
                // before it; Delete is renamed afterwards.
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForLeadStatusForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForLeadStatus");
                layout.Label = LabelConfiguration.TextOnly("Belongs to Lead Workflow Configurations");
                // Guarded because the bottom toolbar may be null; only then is a Tree item
                // removed.
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                // Computed last so the focus reflects the items after all the grid changes.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Template field rendered at the top of NewForLeadStatusForm; the placeholder reads Title
        /// from the __view context.
        /// </summary>
        [TemplateField]
        public string NewForLeadStatusTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Lead Status <b>{{#with __view}}{{Title}}{{/with}}</b> to Lead Workflow Configuration</div>";
            }
        }

        #endregion
        #region State Configurations

        /// <summary>
        /// New state for the lead-status side: it keeps the adjusted New behaviour, points at
        /// NEWFORLEADSTATUSFORM and passes null text, so only the add icon is given.
        /// </summary>
        public virtual StateConfiguration NewForLeadStatus
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORLEADSTATUS";
                config.LayoutCommand = "NEWFORLEADSTATUSFORM";

                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                
                return config;
            }
        }

        #endregion
        #region Toolbars + Menus + Labels

        #endregion
        #region Layouts
        /// <summary>
        /// Starts from the adjusted NewForm, removes LeadStatusID and wraps the
        /// LeadWorkflowConfigurationID picker in a labelled field set, so the user only chooses the
        /// workflow configuration.
        /// </summary>
        public virtual LayoutConfiguration NewForLeadStatusForm
        {
            get
            {
                var screen = RunAdjustment(NewForm);
                var fieldMappings = new ParameterMap("Title", "LeadWorkflowConfigurationTitle");
                screen.LayoutCommand = "NEWFORLEADSTATUSFORM";

                screen.Items.RemoveBy("LeadStatusID");
                screen.Label.Text = "Add Lead Workflow Configuration to Lead Status";

                // Index 0 puts the template header above every other item, including the field
                // set.
                screen.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadStatusTemplate"));

                // The plain LeadWorkflowConfigurationID field is swapped for a field set holding
                // an Auto field of the same property at Anchor95 size.
                screen.Items.ReplaceBy(x => x.PropertyName == "LeadWorkflowConfigurationID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Lead Workflow Configuration or create a new one..."),
                    Layout = FieldSetLayout.Column,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration
                            .Auto("LeadWorkflowConfigurationID")
                            .WithSize(SizeConfiguration.Anchor95),
                    },
                });

                // SaveNewAndContinue is renamed to SaveNewAndNew, and Enter is bound to that
                // renamed item.
                screen.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                screen.TopToolbar.SetEnter("SaveNewAndNew");

                // Computed after the insert and replace so it sees the final item list.
                screen.FocusPropertyName = FirstFocusableField(screen.Items);
                return screen;
            }
        }

        #endregion
        #region Properties

        #endregion
        #region State Configurations

        /// <summary>
        /// Adjusted base Delete renamed to DELETEFORLEADSTATUS; ForLeadStatusForm's menu and
        /// toolbar point here.
        /// </summary>
        public virtual ActionConfiguration DeleteForLeadStatus
        {
            get
            {
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORLEADSTATUS";
                // Writes into the existing Label, so the Delete result must carry a non-null
                // label.
                config.Label.Text = "Remove";
                return config;
            }
        }

        #endregion
        #region Toolbars + Menus + Labels

        #endregion
        #region Layouts

        #endregion
        #region Properties

        /// <summary>
        /// Opens LeadWorkflowConfigurationView in EDIT mode in a window, and a selected row is
        /// required first.
        /// </summary>
        public virtual ViewLinkConfiguration EditForLeadStatusForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadWorkflowConfigurationView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Lead Workflow Configuration","tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }
        
        /// <summary>
        /// The "*" entry in IgnoreParameters keeps every incoming parameter from being passed on to
        /// the NEW command.
        /// </summary>
        public virtual ViewLinkConfiguration NewLeadWorkflowConfigurationForLeadStatus
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadWorkflowConfigurationView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Lead Workflow Configuration","tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>(){"*"},
                };
            }
        }

        #endregion
        #region State Configurations

        /// <summary>
        /// Mirror of ForLeadStatus for the workflow-configuration side: rows come from
        /// App.GetByLeadWorkflowConfigurationID, matching uses LeadWorkflowConfigurationID, and the
        /// same two types are added.
        /// </summary>
        public virtual StateConfiguration ForLeadWorkflowConfiguration
        {
            get
            {
                var config = RunAdjustment(Grid);
                config.Command = "FORLEADWORKFLOWCONFIGURATION";
                config.LayoutCommand = "FORLEADWORKFLOWCONFIGURATIONFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(LeadWorkflowConfigurationJoinLeadStatus.App), "GetByLeadWorkflowConfigurationID");
                
                config.OperatingOnTypeMatchPropertyName = "LeadWorkflowConfigurationID";
                var ops = (config.OperatingOnTypes ?? new List<Type>());
                if (!ops.Contains(typeof(LeadStatus)))
                    ops.Add(typeof(LeadStatus));
                if (!ops.Contains(typeof(LeadWorkflowConfiguration)))
                    ops.Add(typeof(LeadWorkflowConfiguration));
				
                return config;
            }
        }

        #endregion
        #region Toolbars + Menus + Labels

        #endregion
        #region Layouts
        /// <summary>
        /// Mirror of ForLeadStatusForm: the workflow title column is removed, and New and Delete
        /// point at the ForLeadWorkflowConfiguration members.
        /// </summary>
        public virtual LayoutConfiguration ForLeadWorkflowConfigurationForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORLEADWORKFLOWCONFIGURATIONFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("LeadWorkflowConfigurationTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForLeadWorkflowConfiguration";
                        x.Title = "Remove";
                        return x;
                    });
                        
                    // Double click opens LeadStatusView in EDIT mode through
                    // EditForLeadWorkflowConfigurationForm.
                    grid.DoubleClickPropertyName = "EditForLeadWorkflowConfigurationForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForLeadWorkflowConfigurationForm",
                        Title = "Edit LeadStatus"
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to LeadStatus";
                        return x;
                    });

                    return grid;
                });

                layout.TopToolbar.ChangePropertyName("New", "NewForLeadWorkflowConfiguration");

                if (layout.InitialSort == null)
                    AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForLeadWorkflowConfigurationForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForLeadWorkflowConfiguration");
                layout.Label = LabelConfiguration.TextOnly("Using this Lead Workflow Configuration");
                // Same null guard as in ForLeadStatusForm before removing Tree.
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Header template for NewForLeadWorkflowConfigurationForm; Title is again read from the
        /// __view context.
        /// </summary>
        [TemplateField]
        public string NewForLeadWorkflowConfigurationTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Lead Status to Lead Workflow Configuration <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        #endregion
        #region State Configurations

        /// <summary>
        /// Mirror of NewForLeadStatus, pointing at NEWFORLEADWORKFLOWCONFIGURATIONFORM with the
        /// icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForLeadWorkflowConfiguration
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORLEADWORKFLOWCONFIGURATION";
                config.LayoutCommand = "NEWFORLEADWORKFLOWCONFIGURATIONFORM";

                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                
                return config;
            }
        }

        #endregion
        #region Toolbars + Menus + Labels

        #endregion
        #region Layouts
        /// <summary>
        /// Mirror of NewForLeadStatusForm: LeadWorkflowConfigurationID is removed and only the
        /// LeadStatusID picker stays, inside its own field set.
        /// </summary>
        public virtual LayoutConfiguration NewForLeadWorkflowConfigurationForm
        {
            get
            {
                var screen = RunAdjustment(NewForm);
                var fieldMappings = new ParameterMap("Title", "LeadStatusTitle");
                screen.LayoutCommand = "NEWFORLEADWORKFLOWCONFIGURATIONFORM";

                screen.Items.RemoveBy("LeadWorkflowConfigurationID");
                screen.Label.Text = "Add Lead Status to Lead Workflow Configuration";

                screen.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadWorkflowConfigurationTemplate"));

                screen.Items.ReplaceBy(x => x.PropertyName == "LeadStatusID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Lead Status or create a new one..."),
                    Layout = FieldSetLayout.Column,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration
                            .Auto("LeadStatusID")
                            .WithSize(SizeConfiguration.Anchor95),
                    },
                });

                screen.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                // Enter is bound to the renamed save item, as on the lead-status form.
                screen.TopToolbar.SetEnter("SaveNewAndNew");

                screen.FocusPropertyName = FirstFocusableField(screen.Items);
                return screen;
            }
        }

        #endregion
        #region Properties

        #endregion
        #region State Configurations

        /// <summary>
        /// Adjusted base Delete renamed to DELETEFORLEADWORKFLOWCONFIGURATION for
        /// ForLeadWorkflowConfigurationForm; the label must be non-null here as well.
        /// </summary>
        public virtual ActionConfiguration DeleteForLeadWorkflowConfiguration
        {
            get
            {
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORLEADWORKFLOWCONFIGURATION";
                config.Label.Text = "Remove";
                return config;
            }
        }

        #endregion
        #region Toolbars + Menus + Labels

        #endregion
        #region Layouts

        #endregion
        #region Properties

        /// <summary>
        /// Opens LeadStatusView in EDIT mode in a window and requires a selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForLeadWorkflowConfigurationForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadStatusView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Lead Status","tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }
        
        /// <summary>
        /// Like NewLeadWorkflowConfigurationForLeadStatus but opens LeadStatusView; "*" again drops
        /// all parameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewLeadStatusForLeadWorkflowConfiguration
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadStatusView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Lead Status","tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>(){"*"},
                };
            }
        }

        #endregion

        #region Grid Columns

        /// <summary>
        /// Each initializer entry pairs a property with a width: the three IDs get 0 and the two
        /// titles get 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get 
            { 
                return new FastColumnList
                {
                    { "LeadWorkflowConfigurationJoinLeadStatusID", 0 },
                    { "LeadWorkflowConfigurationTitle", 120 },
                    { "LeadWorkflowConfigurationID", 0 },
                    { "LeadStatusTitle", 120 },
                    { "LeadStatusID", 0 },

                }; 
            }
        }

        #endregion
        #region Grid Action and State
        public override string GridLabelText
        {
            get { return "Lead Workflow Configuration Join Lead Statuses"; }
        }
        /// <summary>
        /// Default grid order is by workflow configuration title ascending; the two For...Form
        /// layouts call AdjustGridSort only when their layout lacks a sort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "LeadWorkflowConfigurationTitle", Direction = SortDirection.Ascending }; }
        }

        #endregion
        #region  Edit Model(s)

        public override string EditFormTitle
        {
            get { return "Edit  Lead Status to Lead Workflow Configuration "; }
        }

        /// <summary>
        /// Shows both titles at the top of the edit form; EditFormAdditionalDataFields loads
        /// LeadStatusTitle and LeadWorkflowConfigurationTitle so these placeholders have values.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit
        {
            get {
                return "<div style='padding: 10px;'>Lead Status :&nbsp;&nbsp;<b>{{LeadStatusTitle}}</b><br/><br/>Lead Workflow Configuration:&nbsp;&nbsp;<b>{{LeadWorkflowConfigurationTitle}}</b></div>";
            }
        }

        /// <summary>
        /// Builds on OverrideNewFormItems when it is set, otherwise on the adjusted NewFormFields,
        /// rather than on a separate list.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Both inserts use index 0, so the later header ends up first and this button row
                // second, giving [header, buttons, remaining fields].
                fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Button("EditForLeadStatusForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForLeadWorkflowConfigurationForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                }));
    
                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // With both key pickers removed, the join's two ends cannot be changed here; the
                // header shows them and the buttons open the linked records.
                fields.RemoveBy("LeadStatusID");
                fields.RemoveBy("LeadWorkflowConfigurationID");
                // Appended after the removals, so the modifiable fieldset for the primary key is
                // the last item.
                fields.Add(GetModifiableFieldset("LeadWorkflowConfigurationJoinLeadStatusID"));
                return fields;
            }
        }
        
        /// <summary>
        /// Traced with this class's NewFormAdditionalDataFields, which holds only the key, the
        /// result is [LeadWorkflowConfigurationJoinLeadStatusID, Created, CreatedBy, Modified,
        /// ModifiedBy, LeadWorkflowConfigurationTitle, LeadStatusTitle]; the Contains checks stop
        /// duplicates when the base list already names any of them.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var baseArray = NewFormAdditionalDataFields;
                var retval = baseArray.ToList();
                if (!retval.Contains("Created"))
                    retval.Add("Created");
                if (!retval.Contains("CreatedBy"))
                    retval.Add("CreatedBy");
                if (!retval.Contains("Modified"))
                    retval.Add("Modified");
                if (!retval.Contains("ModifiedBy"))
                    retval.Add("ModifiedBy");
                if (!retval.Contains("LeadWorkflowConfigurationTitle"))
                    retval.Add("LeadWorkflowConfigurationTitle");
                if (!retval.Contains("LeadStatusTitle"))
                    retval.Add("LeadStatusTitle");

                baseArray = retval.ToArray();
                return baseArray;
            }
        }

        #endregion 
        #region  New Model(s)

        public override string NewFormTitle
        {
            get { return "Add  Lead Status to Lead Workflow Configuration "; }
        }

        /// <summary>
        /// Only the two foreign keys; EditFormFields builds on this list through AdjustNewFormItems
        /// and then removes both.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("LeadWorkflowConfigurationID"), 
                    FieldConfiguration.Auto("LeadStatusID"), 
                };
            }
        }
        
        /// <summary>
        /// The key is sent with new-form data even though no visible field shows it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get { return new[] { "LeadWorkflowConfigurationJoinLeadStatusID" }; }
        }

        #endregion 
        #region  Delete Model(s)
        /// <summary>
        /// Used as the delete label: the text Remove with the remove icon.
        /// </summary>
        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }

        /// <summary>
        /// Takes the base Delete and sets its mask text; DeleteForLeadStatus and
        /// DeleteForLeadWorkflowConfiguration start from this property through RunAdjustment, so
        /// both show the same mask.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var delete = base.Delete;
                delete.Mask = "Removing...";
                return delete;
            }
        }
        #endregion 
    }
}
