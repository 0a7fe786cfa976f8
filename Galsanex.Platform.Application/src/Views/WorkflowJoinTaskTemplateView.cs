/*
 * Configures the admin screens for the record that links a Workflow to a TaskTemplate with an
 * Order value. It takes the base class's standard grid, new, edit, save and delete configurations
 * and builds two mirrored families of states from them: one for the list shown inside a workflow
 * (the ForWorkflow members) and one for the list shown inside a task template (the ForTaskTemplate
 * members). Each derived member starts from a base configuration passed through RunAdjustment and
 * then sets its own command and layout-command strings, and states find their layouts through
 * those strings. Toolbar buttons, context-menu entries and double-click handlers refer to other
 * members of this class by property name, so renaming a member means updating every string that
 * names it. The attributed properties near the end declare the record's data fields, keys and
 * defaults.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie the base CRUD view to WorkflowJoinTaskTemplate, its Full and App
    /// nested types, tw_WorkflowJoinTaskTemplate, and System.Guid, which matches the type of the
    /// WorkflowJoinTaskTemplateID primary key declared below.
    /// </summary>
    public class WorkflowJoinTaskTemplateView : CrudViewBaseSimple<WorkflowJoinTaskTemplate, WorkflowJoinTaskTemplate.Full, 
                                    WorkflowJoinTaskTemplate.App, tw_WorkflowJoinTaskTemplate, System.Guid>
    {

        /// <summary>
        /// A state that lists workflows. Its "WORKFLOWGRID" layout command is the one WorkflowGrid
        /// declares, and that string links the two. Rows come from the App method named
        /// "GetWorkflowList", which is looked up by name, so the string must match a method on
        /// WorkflowJoinTaskTemplate.App.
        /// </summary>
        public StateConfiguration Workflows
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "WORKFLOWS",
                    LayoutCommand = "WORKFLOWGRID",
                    Method = MethodConfiguration.MethodInvoke(typeof(WorkflowJoinTaskTemplate.App), "GetWorkflowList"),
                    OperatingOnTypes = new System.Collections.Generic.List<System.Type> // Need this so can call Edit etc. from this view
                        {
                            typeof(Workflow),
                        }
                };
            }
        }

        /// <summary>
        /// Starts from the base Save action and only extends its OperatingOnTypes. The base must
        /// supply a non-null list, otherwise the Add call throws.
        /// </summary>
        public override ActionConfiguration Save
        {
            get
            {
                var conf = base.Save;
                conf.OperatingOnTypes.Add(typeof(TaskTemplate));             // Need this so that a task template changes get a Save action on WorkflowJoinTaskTemplate
                return conf;
            }
        }

        /// <summary>
        /// The layout that the Workflows state uses through "WORKFLOWGRID". It holds one grid with
        /// a single 300-wide Title column. Its toolbar button and its double-click both name the
        /// EditWorkflow link.
        /// </summary>
        public LayoutConfiguration WorkflowGrid
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "WORKFLOWGRID", // What view should be used if they ask for the linked in view
                    DataFields = new System.Collections.Generic.List<string> { nameof(WorkflowID), "Title" }, // What is essential to passed to the view that is using this view as a linked in view
                    ListenForDataChanges = true,
                    TopToolbar = new System.Collections.Generic.List<ToolbarItemConfiguration>
                    {
                        { ToolbarItemConfiguration.Action("EditWorkflow") },
                    },
                    Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // This must be the name of a member of this view. Here it is
                            // EditWorkflow, which opens WorkflowView in EDIT mode in a window.
                            DoubleClickPropertyName = "EditWorkflow",
                            ColumnSetup = new System.Collections.Generic.List<GridColumnConfiguration>
                            {
                                { GridColumnConfiguration.Simple("Title", 300) },

                            },
                        },

                    },
                };
            }
        }

        /// <summary>
        /// Removes the Edit Task Template and Edit Workflow buttons from the edit form items.
        /// </summary>
        /// <param name="Fields"></param>
        /// <returns></returns>
        public override System.Collections.Generic.List<LayoutFieldConfiguration> AdjustEditFormItems(System.Collections.Generic.List<LayoutFieldConfiguration> Fields)
        {
            // These names match the two buttons that EditFormFields inserts. RemoveBy returns the
            // list, which allows the two calls to be chained.
            return Fields.RemoveBy("EditForTaskTemplateForm").RemoveBy("EditForWorkflowForm");
        }

        /// <summary>
        /// Places the Workflow and the Task Template side by side, with the Order in its own row.
        /// </summary>
        /// <param name="Fields"></param>
        /// <returns></returns>
        public override System.Collections.Generic.List<LayoutFieldConfiguration> AdjustNewFormItems(System.Collections.Generic.List<LayoutFieldConfiguration> Fields)
        {
            // Move the Workflow and taskTemplate into same row
            var items1 = Fields.MoveIntoHorizontal(new Common.Admin.Views.Fast.Fields.Horizontal
                                        {
                                            {nameof(WorkflowJoinTaskTemplate.WorkflowID) },
                                            {nameof(WorkflowJoinTaskTemplate.TaskTemplateID) },
                                        });
            // This runs on the list returned by the first call, so the Workflow and TaskTemplate
            // row is already built. Order is wrapped in a one-item horizontal row of its own.
            items1 = items1.MoveIntoHorizontal(new Common.Admin.Views.Fast.Fields.Horizontal
                                        {
                                            {nameof(WorkflowJoinTaskTemplate.Order) },
                                        });

            return items1;
        }

        /// <summary>
        /// Changes the passed layout in place and returns the same instance. It widens the
        /// TaskTemplateTitle column of the first grid to 300 and relabels the grid's and toolbar's
        /// Edit entries as "Edit Order". The layout must contain a grid with a context menu and a
        /// top toolbar, because these are dereferenced without null checks.
        /// </summary>
        public LayoutConfiguration ChangeForWorkflowForm(LayoutConfiguration layout)
        {
            var grid = layout.Items.GetFirstGrid();
            grid.ColumnSetup.ChangeWidth("TaskTemplateTitle", 300);
            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
            {
                x.Title = "Edit Order";
                x.IconClass = "tw-icon-order-edit";
                return x;
            });

            // Gives the toolbar's Edit button the same "Edit Order" text and icon that the
            // context-menu entry above received.
            layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Order", "tw-icon-order-edit")));

            return layout;
        }

        /// <summary>
        /// Mirrors ChangeForWorkflowForm, but widens the WorkflowTitle column. It also strips the
        /// EditForTaskTemplateForm entry from the context menu and the toolbar.
        /// </summary>
        public LayoutConfiguration ChangeForTaskTemplateForm(LayoutConfiguration layout)
        {
            var grid = layout.Items.GetFirstGrid();
            grid.ColumnSetup.ChangeWidth("WorkflowTitle", 300);
            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
            {
                x.Title = "Edit Order";
                x.IconClass = "tw-icon-order-edit";
                return x;
            });
            // ForTaskTemplateForm inserts this entry into both the context menu and the toolbar.
            // Removing it here means this layout does not offer the WorkflowView link.
            grid.ContextMenu.RemoveBy(x => x.PropertyName == "EditForTaskTemplateForm");
            layout.TopToolbar.RemoveBy("EditForTaskTemplateForm");

            layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Order", "tw-icon-order-edit")));

            return layout;
        }


        /// <summary>
        /// Turns the standard Grid state into the list of links for one workflow. Rows come from
        /// App.GetByWorkflowID. OperatingOnTypeMatchPropertyName names WorkflowID as the property
        /// that ties changes of the listed types to this state.
        /// </summary>
        public virtual StateConfiguration ForWorkflow
        {
            get
            {
                var Final = RunAdjustment(Grid);
                Final.Command = "FORWORKFLOW";
                Final.LayoutCommand = "FORWORKFLOWFORM";
                Final.Method = MethodConfiguration.MethodInvoke(typeof(WorkflowJoinTaskTemplate.App), "GetByWorkflowID");
                Final.OperatingOnTypeMatchPropertyName = "WorkflowID";

                var Types = Final.OperatingOnTypes ?? new System.Collections.Generic.List<System.Type>();
                // The Contains checks add TaskTemplate and Workflow at most once each, even when
                // the base list already holds them.
                if (!Types.Contains(typeof(TaskTemplate))) Types.Add(typeof(TaskTemplate));
                if (!Types.Contains(typeof(Workflow))) Types.Add(typeof(Workflow));

                return Final;
            }
        }

        /// <summary>
        /// The layout for the ForWorkflow state, which points to it through "FORWORKFLOWFORM". It
        /// starts from GridForm and adapts each grid, the toolbars, the label and the focus for a
        /// list scoped to one workflow.
        /// </summary>
        public virtual LayoutConfiguration ForWorkflowForm
        {
            get
            {
                var Form = RunAdjustment(GridForm);

                Form.LayoutCommand = "FORWORKFLOWFORM";

                // The change runs on every item that is a GridConfiguration. Each such grid loses
                // its WorkflowTitle column, because its rows come from GetByWorkflowID.
                Form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("WorkflowTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        // Pointing the entry at DeleteForWorkflow makes the context menu run the
                        // DELETEFORWORKFLOW action, labelled "Remove", instead of the base Delete.
                        x.PropertyName = "DeleteForWorkflow";
                        x.Title = "Remove";
                        return x;
                    });

                    grid.DoubleClickPropertyName = "EditForWorkflowForm";

                    // The new entry opens TaskTemplateView for the selected row. The Edit entry is
                    // retitled only after this insert, but both calls match on PropertyName rather
                    // than Title, so their order does not affect which entry is found.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration { PropertyName = "EditForWorkflowForm", Title = "Edit TaskTemplate" });

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to TaskTemplate";
                        return x;
                    });

                    return grid;
                });

                // The toolbar names are rewired to the scoped members: New becomes NewForWorkflow,
                // the TaskTemplate edit link goes in before Edit, and Delete becomes
                // DeleteForWorkflow.
                Form.TopToolbar.ChangePropertyName("New", nameof(NewForWorkflow));
                // AdjustGridSort is called only when GridForm left InitialSort null, so a sort
                // that is already set is kept.
                if (Form.InitialSort == null) AdjustGridSort(Form);
                Form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForWorkflowForm"));
                Form.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForWorkflow));
                Form.Label = LabelConfiguration.TextOnly("Using this Workflow");
                // GridForm may produce no bottom toolbar, so the removal of "Tree" is guarded.
                if (Form.BottomToolbar != null) Form.BottomToolbar.RemoveBy("Tree");

                // Focus is computed last, from the final list of items after every change above.
                Form.FocusPropertyName = FirstFocusableField(Form.Items);

                return Form;
            }
        }

        /// <summary>
        /// A TemplateField header that NewForWorkflowForm inserts by this property's name. The
        /// {{#with __view}}{{Title}}{{/with}} block reads Title from the __view context.
        /// </summary>
        [TemplateField]
        public string NewForWorkflowTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Task Template to Workflow <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Derived from the standard New state. "NEWFORWORKFLOWFORM" selects NewForWorkflowForm as
        /// its layout. ForWorkflowForm reaches this state by renaming its toolbar's New button to
        /// this property's name.
        /// </summary>
        public virtual StateConfiguration NewForWorkflow
        {
            get
            {
                var Final = RunAdjustment(New);
                Final.Command = "NEWFORWORKFLOW";
                Final.LayoutCommand = "NEWFORWORKFLOWFORM";
                Final.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); // Null for Text since LayoutCommand has LabelText
                return Final;
            }
        }

        /// <summary>
        /// Builds the add form used inside a workflow from the standard NewForm. It drops the
        /// WorkflowID input, puts the header template first, wraps the TaskTemplateID picker in a
        /// labelled horizontal fieldset, and makes save-and-new the Enter action.
        /// </summary>
        public virtual LayoutConfiguration NewForWorkflowForm
        {
            get
            {
                var Final = RunAdjustment(NewForm);
                var Mapping = new Common.Lib.ParameterMap(nameof(Workflow.Title), "TaskTemplateTitle");

                Final.LayoutCommand = "NEWFORWORKFLOWFORM";
                // No WorkflowID input is shown here. The workflow is named only by the header
                // template, through __view.
                Final.Items.RemoveBy(nameof(WorkflowJoinTaskTemplate.WorkflowID));
                Final.Label.Text = "Add Task Template to Workflow";
                // The header goes in at index 0, so it comes before every field. The string must
                // equal the NewForWorkflowTemplate property name.
                Final.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForWorkflowTemplate"));

                Final.Items.ReplaceBy(x => x.PropertyName == nameof(WorkflowJoinTaskTemplate.TaskTemplateID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Task Template or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                        {
                            {
                                FieldConfiguration.Auto(nameof(WorkflowJoinTaskTemplate.TaskTemplateID))
                                .WithSize(SizeConfiguration.Anchor95)
                            },
                        },
                    });

                // SetEnter names "SaveNewAndNew", which exists in the toolbar only after this
                // rename, so the rename has to run first.
                Final.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                Final.TopToolbar.SetEnter("SaveNewAndNew");
                Final.FocusPropertyName = FirstFocusableField(Final.Items);
                return Final;

            }

        }

        /// <summary>
        /// Derived from this class's Delete, which sets the "Removing..." mask. It gets its own
        /// DELETEFORWORKFLOW command and the label text "Remove". ForWorkflowForm refers to it by
        /// name from the toolbar and the context menu.
        /// </summary>
        public virtual ActionConfiguration DeleteForWorkflow
        {
            get
            {
                var Final = RunAdjustment(Delete);
                Final.Command = "DELETEFORWORKFLOW";
                Final.Label.Text = "Remove";
                return Final;
            }
        }

        /// <summary>
        /// Used from the workflow-scoped list. It opens TaskTemplateView in EDIT mode in a window
        /// for the row's task template, and it requires a selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForWorkflowForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(TaskTemplateView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Task Template", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        /// <summary>
        /// Opens the workflow of the selected row of the Workflows list (its WorkflowID).
        /// </summary>
        public virtual ViewLinkConfiguration EditWorkflow
        {
            // Has the same shape as EditForTaskTemplateForm: both open WorkflowView in EDIT mode
            // in a window and require a selection.
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(WorkflowView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Workflow", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        /// <summary>
        /// Opens TaskTemplateView in NEW mode with "*" listed in IgnoreParameters. Unlike the edit
        /// links, it sets no Selection requirement.
        /// </summary>
        public virtual ViewLinkConfiguration NewTaskTemplateForWorkflow
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(TaskTemplateView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Task Template", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new System.Collections.Generic.List<string> { "*" },
                };
            }
        }

        /// <summary>
        /// The task-template counterpart of ForWorkflow. Rows come from App.GetByTaskTemplateID,
        /// and the match property is TaskTemplateID, so the state is tied to one task template.
        /// </summary>
        public virtual StateConfiguration ForTaskTemplate
        {
            get
            {
                var Final = RunAdjustment(Grid);
                Final.Command = "FORTASKTEMPLATE";
                Final.LayoutCommand = "FORTASKTEMPLATEFORM";
                Final.Method = MethodConfiguration.MethodInvoke(typeof(WorkflowJoinTaskTemplate.App), "GetByTaskTemplateID");
                Final.OperatingOnTypeMatchPropertyName = nameof(WorkflowJoinTaskTemplate.TaskTemplateID);

                var Types = Final.OperatingOnTypes ?? new System.Collections.Generic.List<System.Type>();
                if (!Types.Contains(typeof(TaskTemplate))) Types.Add(typeof(TaskTemplate));
                if (!Types.Contains(typeof(Workflow))) Types.Add(typeof(Workflow));

                return Final;
            }
        }

        /// <summary>
        /// Mirrors ForWorkflowForm for a single task template. It removes the TaskTemplateTitle
        /// column, renames Delete to DeleteForTaskTemplate, adds the EditForTaskTemplateForm entry,
        /// and uses the label "Belongs to Workflows".
        /// </summary>
        public virtual LayoutConfiguration ForTaskTemplateForm
        {
            get
            {
                var Form = RunAdjustment(GridForm);

                Form.LayoutCommand = "FORTASKTEMPLATEFORM";

                Form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // This is the column that ChangeForTaskTemplateForm widens. It is removed here
                    // from each grid of this layout.
                    grid.ColumnSetup.RemoveBy("TaskTemplateTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForTaskTemplate";
                        x.Title = "Remove";
                        return x;
                    });

                    grid.DoubleClickPropertyName = "EditForTaskTemplateForm";

                    // Inserted just after Edit, before Edit is retitled on the next call. The
                    // match is on PropertyName, so the retitle still finds the original Edit
                    // entry.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration { PropertyName = "EditForTaskTemplateForm", Title = "Edit TaskTemplate" });

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to TaskTemplate";
                        return x;
                    });

                    return grid;
                });

                // New and Delete are rerouted to the task-template-scoped members. As in
                // ForWorkflowForm, these strings must match the property names, which nameof keeps
                // in step.
                Form.TopToolbar.ChangePropertyName("New", nameof(NewForTaskTemplate));
                if (Form.InitialSort == null) AdjustGridSort(Form);
                Form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForTaskTemplateForm"));
                Form.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForTaskTemplate));
                Form.Label = LabelConfiguration.TextOnly("Belongs to Workflows");
                if (Form.BottomToolbar != null) Form.BottomToolbar.RemoveBy("Tree");
                Form.FocusPropertyName = FirstFocusableField(Form.Items);

                return Form;
            }
        }

        /// <summary>
        /// The header template that NewForTaskTemplateForm inserts by name. It shows the title
        /// taken from the __view context.
        /// </summary>
        [TemplateField]
        public string NewForTaskTemplateTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Task Template <b>{{#with __view}}{{Title}}{{/with}}</b> to Workflow</div>";
            }
        }

        /// <summary>
        /// Pairs with NewForTaskTemplateForm through "NEWFORTASKTEMPLATEFORM". ForTaskTemplateForm
        /// reaches this state through its renamed New button.
        /// </summary>
        public virtual StateConfiguration NewForTaskTemplate
        {
            get
            {
                var Final = RunAdjustment(New);
                Final.Command = "NEWFORTASKTEMPLATE";
                Final.LayoutCommand = "NEWFORTASKTEMPLATEFORM";
                Final.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); // Null for Text since LayoutCommand has LabelText
                return Final;
            }

        }

        /// <summary>
        /// Mirrors NewForWorkflowForm. It drops the TaskTemplateID input and wraps the WorkflowID
        /// picker in a horizontal fieldset at Anchor95 size. The same toolbar rename and Enter
        /// binding follow, and focus is set last.
        /// </summary>
        public virtual LayoutConfiguration NewForTaskTemplateForm
        {
            get
            {

                var Final = RunAdjustment(NewForm);
                var Mapping = new Common.Lib.ParameterMap(nameof(Workflow.Title), "WorkflowTitle");

                Final.LayoutCommand = "NEWFORTASKTEMPLATEFORM";
                Final.Items.RemoveBy(nameof(WorkflowJoinTaskTemplate.TaskTemplateID));
                Final.Label.Text = "Add Workflow to Task Template";
                Final.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTaskTemplateTemplate"));

                Final.Items.ReplaceBy(x => x.PropertyName == nameof(WorkflowJoinTaskTemplate.WorkflowID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Workflow or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                        {
                            {
                                FieldConfiguration.Auto(nameof(WorkflowJoinTaskTemplate.WorkflowID))
                                .WithSize(SizeConfiguration.Anchor95)
                            },
                        },
                    });

                // The rename must come before SetEnter, because SetEnter refers to the renamed
                // entry.
                Final.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                Final.TopToolbar.SetEnter("SaveNewAndNew");

                Final.FocusPropertyName = FirstFocusableField(Final.Items);

                return Final;


            }

        }

        /// <summary>
        /// Starts from this class's Delete, with its "Removing..." mask. It gets the
        /// DELETEFORTASKTEMPLATE command, and ForTaskTemplateForm targets it by name.
        /// </summary>
        public virtual ActionConfiguration DeleteForTaskTemplate
        {
            get
            {
                var Final = RunAdjustment(Delete);
                Final.Command = "DELETEFORTASKTEMPLATE";
                Final.Label.Text = "Remove";

                return Final;
            }
        }

        /// <summary>
        /// Used from the task-template-scoped list. It opens WorkflowView in EDIT mode in a window
        /// and requires a selected row. ChangeForTaskTemplateForm removes it from the layouts it is
        /// given.
        /// </summary>
        public virtual ViewLinkConfiguration EditForTaskTemplateForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(WorkflowView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Workflow", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        /// <summary>
        /// Opens WorkflowView in NEW mode with "*" in IgnoreParameters and no Selection
        /// requirement, matching NewTaskTemplateForWorkflow.
        /// </summary>
        public virtual ViewLinkConfiguration NewWorkflowForTaskTemplate
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(WorkflowView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Workflow", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new System.Collections.Generic.List<string> { "*" },
                };
            }

        }

        /// <summary>
        /// The Guid primary key. A new record receives NewValue.SpecialValue.NewGuid, and the field
        /// is hidden and disabled. NewFormAdditionalDataFields carries it, so it travels with the
        /// form even though no input shows it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Workflow Join Task Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid WorkflowJoinTaskTemplateID { get; set; }

        /// <summary>
        /// The required link to a Workflow. It is picked through WorkflowPickList in
        /// ChangeNotAppend mode. The ForeignKey attribute supplies Workflow.Title under the name
        /// "WorkflowTitle", which the grid columns, HeaderForEdit and EditFormAdditionalDataFields
        /// all use.
        /// </summary>
        [PicklistField(PicklistName = typeof(Workflow.WorkflowPickList), Mode = PicklistMode.ChangeNotAppend)]
        [ForeignKey(typeof(Workflow), nameof(Workflow.Title), "WorkflowTitle", "Workflow")]
        [IsRequired]
        [NiceName("Workflow")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid WorkflowID { get; set; }

        /// <summary>
        /// A searchable display field that the ForeignKey on WorkflowID names. Unlike the key
        /// fields, it is not virtual.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Workflow")]
        public string WorkflowTitle { get; set; }

        /// <summary>
        /// The required link to a TaskTemplate. It is picked through TaskTemplatePickList. Its
        /// ForeignKey supplies TaskTemplate.Title as "TaskTemplateTitle".
        /// </summary>
        [PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.ChangeNotAppend)]
        [ForeignKey(typeof(TaskTemplate), nameof(TaskTemplate.Title), "TaskTemplateTitle", "TaskTemplate")]
        [IsRequired]
        [NiceName("Task Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid TaskTemplateID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Task Template")]
        public string TaskTemplateTitle { get; set; }

        /// <summary>
        /// The position value that GridInitialSort sorts by, in ascending order. New records must
        /// supply it, since it is required and has no NewValue default.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int Order { get; set; }

        /// <summary>
        /// Set to NewValue.SpecialValue.Now when the record is created, and disabled in forms.
        /// Modified below follows the same pattern.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.SystemFriendly)]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// A nullable, disabled audit field with no NewValue default. EditFormAdditionalDataFields
        /// adds it to the edit form's data fields.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [Common.Lib.DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.SystemFriendly)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Each FastColumnList entry is a name and a width. The three Guid columns get width 0, and
        /// the two titles and Order get 120. ChangeForWorkflowForm and ChangeForTaskTemplateForm
        /// widen one title column to 300.
        /// </summary>
        public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
        {
            get
            {

                var Final = new FastColumnList
                {
                    { nameof(WorkflowJoinTaskTemplate.WorkflowJoinTaskTemplateID), 0 },
                    { "WorkflowTitle", 120 },
                    { nameof(WorkflowJoinTaskTemplate.WorkflowID), 0 },
                    { "TaskTemplateTitle", 120 },
                    { nameof(WorkflowJoinTaskTemplate.TaskTemplateID), 0 },
                    { nameof(WorkflowJoinTaskTemplate.Order), 120 },
                };

                return Final;

            }
        }

        public override string GridLabelText { get { return "Workflow Join Task Templates"; } }

        /// <summary>
        /// Used as the starting sort of the grids, which orders the links by Order ascending; for
        /// example, values 3, 1 and 2 list as 1, 2, 3.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "Order",
                    Direction = SortDirection.Ascending,
                };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit  Task Template to Workflow ";

            }
        }

        /// <summary>
        /// A TemplateField header that EditFormFields places first. Its {{TaskTemplateTitle}} and
        /// {{WorkflowTitle}} placeholders are names that EditFormAdditionalDataFields adds to the
        /// edit form's data fields.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                return "<div style='padding: 10px;'>Task Template :&nbsp;&nbsp;<b>{{TaskTemplateTitle}}</b><br/><br/>Workflow:&nbsp;&nbsp;<b>{{WorkflowTitle}}</b></div>";
            }
        }

        /// <summary>
        /// Builds the edit form from the new-form layout, using OverrideNewFormItems when it is set
        /// and AdjustNewFormItems(NewFormFields) otherwise. Both InsertAt calls use index 0, so a
        /// list L becomes [buttons, ...L] and then [header, buttons, ...L]. The header therefore
        /// appears above the two edit buttons. The two key inputs are removed, and a modifiable
        /// fieldset keyed on the primary key is appended.
        /// </summary>
        public override System.Collections.Generic.List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // A non-null OverrideNewFormItems replaces the adjusted new-form fields entirely.
                var Final = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                Final.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Button("EditForTaskTemplateForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForWorkflowForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                }));

                Final.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));
                // The edit form shows no inputs for the two linked keys. The header template
                // displays their titles instead.
                Final.RemoveBy(nameof(WorkflowJoinTaskTemplate.TaskTemplateID));
                Final.RemoveBy(nameof(WorkflowJoinTaskTemplate.WorkflowID));
                Final.Add(GetModifiableFieldset(nameof(WorkflowJoinTaskTemplate.WorkflowJoinTaskTemplateID)));

                return Final;
            }
        }

        /// <summary>
        /// Copies NewFormAdditionalDataFields into a list and appends the audit and title fields.
        /// The Contains checks skip any field already listed. With the current
        /// NewFormAdditionalDataFields the result has seven entries: WorkflowJoinTaskTemplateID,
        /// Created, CreatedBy, Modified, ModifiedBy, WorkflowTitle and TaskTemplateTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var Original = NewFormAdditionalDataFields;
                var Final = System.Linq.Enumerable.ToList(Original);
                if (!Final.Contains("Created")) Final.Add("Created");
                if (!Final.Contains("CreatedBy")) Final.Add("CreatedBy");
                if (!Final.Contains("Modified")) Final.Add("Modified");
                if (!Final.Contains("ModifiedBy")) Final.Add("ModifiedBy");
                // nameof on the Full type's properties yields "WorkflowTitle" and
                // "TaskTemplateTitle". These are the same names that HeaderForEdit's placeholders
                // use.
                if (!Final.Contains(nameof(WorkflowJoinTaskTemplate.Full.WorkflowTitle))) Final.Add(nameof(WorkflowJoinTaskTemplate.Full.WorkflowTitle));
                if (!Final.Contains(nameof(WorkflowJoinTaskTemplate.Full.TaskTemplateTitle))) Final.Add(nameof(WorkflowJoinTaskTemplate.Full.TaskTemplateTitle));
                Original = Final.ToArray();
                return Original;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add  Task Template to Workflow ";
            }
        }

        /// <summary>
        /// The base list of inputs. AdjustNewFormItems, the For-forms' RemoveBy and ReplaceBy
        /// calls, and EditFormFields all find these fields by the property names used here.
        /// </summary>
        public override System.Collections.Generic.List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    {   FieldConfiguration.Auto(nameof(WorkflowJoinTaskTemplate.WorkflowID)) },
                    {   FieldConfiguration.Auto(nameof(WorkflowJoinTaskTemplate.TaskTemplateID)) },
                    {   FieldConfiguration.Auto(nameof(WorkflowJoinTaskTemplate.Order)) },
                };
            }
        }

        /// <summary>
        /// Carries the primary key with the new form. EditFormAdditionalDataFields starts from this
        /// array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new[] { nameof(WorkflowJoinTaskTemplate.WorkflowJoinTaskTemplateID) }; } }

        public override LabelConfiguration DeleteLabel { get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); } }

        /// <summary>
        /// Adds the "Removing..." mask to the base Delete. DeleteForWorkflow and
        /// DeleteForTaskTemplate are built from this property through RunAdjustment.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var Final = base.Delete;
                Final.Mask = "Removing...";
                return Final;
            }

        }


    }
}
