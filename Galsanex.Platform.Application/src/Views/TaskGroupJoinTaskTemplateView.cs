/*
 * Configures the admin view for the join records that link one task group to one task template.
 * Attributes on the properties define the record's fields, and the overrides near the end build
 * the grid, the new form and the edit form. The class also builds two mirrored sets of
 * embedded-grid screens: one opened from a task group, whose rows are loaded with
 * GetByTaskGroupID, and one opened from a task template, whose rows are loaded with
 * GetByTaskTemplateID. In each set a state points at its form through a matching command string,
 * such as FORTASKGROUP with FORTASKGROUPFORM. The toolbar and context-menu entries are renamed to
 * the names of sibling properties here, so choosing one runs that property's action or link.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Horizontal = Galsanex.Common.Admin.Views.Fast.Fields.Horizontal;


namespace Galsanex.Platform.Application.Views
{
    public class TaskGroupJoinTaskTemplateView : CrudViewBaseSimple<TaskGroupJoinTaskTemplate, TaskGroupJoinTaskTemplate.Full, TaskGroupJoinTaskTemplate.App, Galsanex.Platform.Application.Data.tw_TaskGroupJoinTaskTemplate, Guid>
    {
        /// <summary>
        /// EditFormFields also calls this when OverrideNewFormItems is null, so the edit form
        /// starts from the same layout before it changes it.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Puts the task group picker and the task template picker side by side in one
            // horizontal row.
            return Fields.MoveIntoHorizontal(new Horizontal() { "TaskGroupID", "TaskTemplateID" });
        }

        /// <summary>
        /// Hidden and disabled, so the key is never shown as an input. NewFormAdditionalDataFields
        /// still sends it with the new form, and the edit form appends it through
        /// GetModifiableFieldset.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.AutoIncrement)]
        [IsRequired]
        [NiceName("Task Group Join Task Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid TaskGroupJoinTaskTemplateID { get; set; }

        /// <summary>
        /// The value must be chosen from the task group picklist, because the mode is PickOnly. The
        /// foreign key names the group's Title and this view's TaskGroupTitle as the paired display
        /// field.
        /// </summary>
        [PicklistField(PicklistName = typeof(TaskGroup.TaskGroupPickList), Mode = PicklistMode.PickOnly)]
        [ForeignKey(typeof(TaskGroup), "Title", "TaskGroupTitle", "TaskGroup")]
        [IsRequired]
        [NiceName("Task Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid TaskGroupID { get; set; }


        /// <summary>
        /// The group's display text, which is searchable and sortable. The general grid shows it at
        /// width 120. ForTaskGroupForm drops this column because that grid already lists the links
        /// of one group only.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Task Group")]
        public string TaskGroupTitle { get; set; }

        /// <summary>
        /// Mirrors TaskGroupID. The template is picked only from the task template picklist, and
        /// its Title is paired with TaskTemplateTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.PickOnly)]
        [ForeignKey(typeof(TaskTemplate), "Title", "TaskTemplateTitle", "TaskTemplate")]
        [IsRequired]
        [NiceName("Task Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid TaskTemplateID { get; set; }


        /// <summary>
        /// ForTaskTemplateForm drops this column, because that grid is already limited to one
        /// template through TaskTemplateID.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Task Template")]
        public string TaskTemplateTitle { get; set; }


        /// <summary>
        /// A new record gets the current date and time. The field is disabled for the user and is
        /// shown as a local date with hours and minutes. It reaches the edit form through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LocalDateAndHourMinute)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so a record may have no creator id. The field is disabled and only comes back
        /// as additional data on edit.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Set the same way as Created on a new record, and shown with the same local date and time
        /// format.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LocalDateAndHourMinute)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Nullable and disabled like CreatedBy, and loaded on edit through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Embedded grid state for a task group screen. It starts from the Grid state after
        /// RunAdjustment and fetches its rows with TaskGroupJoinTaskTemplate.App.GetByTaskGroupID,
        /// matching on TaskGroupID. Its LayoutCommand has to equal the one set in ForTaskGroupForm,
        /// or the two will not pair.
        /// </summary>
        public virtual StateConfiguration ForTaskGroup
        {
            get
            {
                var stateConfig = RunAdjustment(Grid);
                stateConfig.Command = "FORTASKGROUP";
                stateConfig.LayoutCommand = "FORTASKGROUPFORM";
                stateConfig.Method = MethodConfiguration.MethodInvoke(typeof(TaskGroupJoinTaskTemplate.App), "GetByTaskGroupID");
                stateConfig.OperatingOnTypeMatchPropertyName = "TaskGroupID";
                // Adds TaskTemplate and TaskGroup to the operating types. The Contains checks keep
                // each type listed once when the base list already holds it.
                var list = stateConfig.OperatingOnTypes ?? new List<Type>();
                if (!list.Contains(typeof(TaskTemplate))) list.Add(typeof(TaskTemplate));
                if (!list.Contains(typeof(TaskGroup))) list.Add(typeof(TaskGroup));

                return stateConfig;
            }
        }
        public virtual LayoutConfiguration ForTaskGroupForm
        {
            get
            {
                // Starts from GridForm after RunAdjustment. Only items that are a
                // GridConfiguration are changed.
                var layoutConfig = RunAdjustment(GridForm);
                layoutConfig.LayoutCommand = "FORTASKGROUPFORM";
                layoutConfig.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // The task group column is removed, because every row in this grid belongs to
                    // the same group.
                    grid.ColumnSetup.RemoveBy("TaskGroupTitle");
                    // The Delete menu entry is redirected to DeleteForTaskGroup, which sends the
                    // DELETEFORTASKGROUP command with the label Remove.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForTaskGroup";
                        x.Title = "Remove";
                        return x;
                    });


                    // A double-click opens the linked template in TaskTemplateView through
                    // EditForTaskGroupForm; it does not edit the join row.
                    grid.DoubleClickPropertyName = "EditForTaskGroupForm";
                    // The new entry goes in after Edit before Edit is retitled. It has a different
                    // PropertyName, so the retitle below still matches only the original Edit
                    // entry.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForTaskGroupForm", Title = "Edit TaskTemplate" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to TaskTemplate";
                        return x;
                    });

                    return grid;
                });

                // The New button opens NewForTaskGroup instead of the general new state.
                layoutConfig.TopToolbar.ChangePropertyName("New", "NewForTaskGroup");
                // The view's sort is applied only when the form has no initial sort of its own.
                if (layoutConfig.InitialSort == null) AdjustGridSort(layoutConfig);
                // Adds a toolbar action for the template edit link just before the Edit button.
                layoutConfig.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForTaskGroupForm"));
                layoutConfig.TopToolbar.ChangePropertyName("Delete", "DeleteForTaskGroup");
                layoutConfig.Label = LabelConfiguration.TextOnly("Using this Task Group");

                // The bottom toolbar can be null, so it is checked before the Tree entry is
                // removed.
                if (layoutConfig.BottomToolbar != null)
                    layoutConfig.BottomToolbar.RemoveBy("Tree");

                // Recomputes focus after the changes above, because the items have changed.
                layoutConfig.FocusPropertyName = FirstFocusableField(layoutConfig.Items);

                return layoutConfig;
            }
        }

        /// <summary>
        /// A header for NewForTaskGroupForm. It shows in bold the Title read from the __view
        /// context.
        /// </summary>
        [TemplateField]
        public string NewForTaskGroupTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Task Template to Task Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

            }
        }
        /// <summary>
        /// New-record state for the task group screen. Its text label is null, so it shows only the
        /// add-new icon. It pairs with NewForTaskGroupForm through NEWFORTASKGROUPFORM.
        /// </summary>
        public virtual StateConfiguration NewForTaskGroup
        {
            get
            {
                var stateConfig = RunAdjustment(New);
                stateConfig.Command = "NEWFORTASKGROUP";
                stateConfig.LayoutCommand = "NEWFORTASKGROUPFORM";
                stateConfig.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");


                return stateConfig;
            }
        }
        public virtual LayoutConfiguration NewForTaskGroupForm
        {
            get
            {
                // Starts from NewForm. The task group picker is removed, so the user picks only a
                // template on this form. The header template is put first.
                var layoutConfig = RunAdjustment(NewForm);
                var titleMap = new ParameterMap("Title", "TaskTemplateTitle");
                layoutConfig.LayoutCommand = "NEWFORTASKGROUPFORM";
                layoutConfig.Items.RemoveBy("TaskGroupID");
                layoutConfig.Label.Text = "Add Task Template to Task Group";
                layoutConfig.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTaskGroupTemplate"));
                // Wraps the template picker in a horizontal fieldset with a hint label, and sizes
                // it at Anchor95.
                layoutConfig.Items.ReplaceBy(x => x.PropertyName == "TaskTemplateID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Task Template or create a new one..."),
                    Layout = FieldSetLayout.Horizontal,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("TaskTemplateID").WithSize(SizeConfiguration.Anchor95)
                    }
                });

                // SaveNewAndContinue is swapped for SaveNewAndNew, and pressing Enter runs
                // SaveNewAndNew.
                layoutConfig.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layoutConfig.TopToolbar.SetEnter("SaveNewAndNew");
                layoutConfig.FocusPropertyName = FirstFocusableField(layoutConfig.Items);

                return layoutConfig;
            }
        }

        /// <summary>
        /// Reading Delete here runs this class's own Delete override, so the action already carries
        /// the Removing... mask. Only the command and the label are changed.
        /// </summary>
        public virtual ActionConfiguration DeleteForTaskGroup
        {
            get
            {
                var actionConfig = RunAdjustment(Delete);
                actionConfig.Command = "DELETEFORTASKGROUP";
                actionConfig.Label.Text = "Remove";


                return actionConfig;
            }
        }
        /// <summary>
        /// Opens the linked template in TaskTemplateView with the EDIT command, in a window. A
        /// selected row is required. The task group grid uses it on double-click, in its context
        /// menu and on its toolbar, and the edit form has a button for it.
        /// </summary>
        public virtual ViewLinkConfiguration EditForTaskGroupForm
        {
            get
            {
                var actionConfig = new ViewLinkConfiguration();
                actionConfig.ViewName = typeof(TaskTemplateView);
                actionConfig.Command = "EDIT";
                actionConfig.Label = LabelConfiguration.TextAndIcon("Edit Task Template", "tw-icon-edit");
                actionConfig.Launch = LaunchConfiguration.Window;
                actionConfig.Selection = SelectionConfiguration.RequiredAndEnableOn();

                return actionConfig;
            }
        }

        /// <summary>
        /// Opens TaskTemplateView with the NEW command in a window. It lists "*" as the only
        /// ignored parameter. No form in this class refers to it.
        /// </summary>
        public virtual ViewLinkConfiguration NewTaskTemplateForTaskGroup
        {
            get
            {
                var actionConfig = new ViewLinkConfiguration();
                actionConfig.ViewName = typeof(TaskTemplateView);
                actionConfig.Command = "NEW";
                actionConfig.Label = LabelConfiguration.TextAndIcon("Create New Task Template", "tw-icon-edit");
                actionConfig.Launch = LaunchConfiguration.Window;
                actionConfig.IgnoreParameters = new List<string>() { "*" };

                return actionConfig;
            }
        }


        /// <summary>
        /// Mirror of ForTaskGroup for a task template screen. Rows come from GetByTaskTemplateID,
        /// matched on TaskTemplateID, and the state pairs with ForTaskTemplateForm through
        /// FORTASKTEMPLATEFORM.
        /// </summary>
        public virtual StateConfiguration ForTaskTemplate
        {
            get
            {
                var stateConfig = RunAdjustment(Grid);
                stateConfig.Command = "FORTASKTEMPLATE";
                stateConfig.LayoutCommand = "FORTASKTEMPLATEFORM";
                stateConfig.Method = MethodConfiguration.MethodInvoke(typeof(TaskGroupJoinTaskTemplate.App), "GetByTaskTemplateID");
                stateConfig.OperatingOnTypeMatchPropertyName = "TaskTemplateID";
                // Same rule as in ForTaskGroup: each of the two types is added only when it is not
                // already in the list.
                var list = stateConfig.OperatingOnTypes ?? new List<Type>();
                if (!list.Contains(typeof(TaskTemplate))) list.Add(typeof(TaskTemplate));
                if (!list.Contains(typeof(TaskGroup))) list.Add(typeof(TaskGroup));

                return stateConfig;
            }
        }
        public virtual LayoutConfiguration ForTaskTemplateForm
        {
            get
            {
                // Same steps as ForTaskGroupForm, using the template-side names. Here the template
                // title column is dropped instead of the group's.
                var layoutConfig = RunAdjustment(GridForm);
                layoutConfig.LayoutCommand = "FORTASKTEMPLATEFORM";
                layoutConfig.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("TaskTemplateTitle");
                    // The Delete menu entry is redirected to DeleteForTaskTemplate, which sends
                    // DELETEFORTASKTEMPLATE.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForTaskTemplate";
                        x.Title = "Remove";
                        return x;
                    });


                    // A double-click runs EditForTaskTemplateForm, which opens TaskGroupView, the
                    // group side of the link.
                    grid.DoubleClickPropertyName = "EditForTaskTemplateForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForTaskTemplateForm", Title = "Edit TaskTemplate" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to TaskTemplate";
                        return x;
                    });

                    return grid;
                });

                // The toolbar's New, Edit and Delete entries are rewired in the same order as in
                // ForTaskGroupForm. Sorting again falls back to AdjustGridSort only when
                // InitialSort is null.
                layoutConfig.TopToolbar.ChangePropertyName("New", "NewForTaskTemplate");
                if (layoutConfig.InitialSort == null) AdjustGridSort(layoutConfig);
                layoutConfig.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForTaskTemplateForm"));
                layoutConfig.TopToolbar.ChangePropertyName("Delete", "DeleteForTaskTemplate");
                layoutConfig.Label = LabelConfiguration.TextOnly("Belongs to Task Groups");

                // Checked for null for the same reason as in ForTaskGroupForm.
                if (layoutConfig.BottomToolbar != null)
                    layoutConfig.BottomToolbar.RemoveBy("Tree");

                layoutConfig.FocusPropertyName = FirstFocusableField(layoutConfig.Items);

                return layoutConfig;
            }
        }

        /// <summary>
        /// The header for NewForTaskTemplateForm. It shows the __view Title in bold as the template
        /// being added.
        /// </summary>
        [TemplateField]
        public string NewForTaskTemplateTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Task Template <b>{{#with __view}}{{Title}}{{/with}}</b> to Task Group</div>";

            }
        }
        /// <summary>
        /// Icon-only new state for the task template screen. It pairs with NewForTaskTemplateForm
        /// through NEWFORTASKTEMPLATEFORM.
        /// </summary>
        public virtual StateConfiguration NewForTaskTemplate
        {
            get
            {
                var stateConfig = RunAdjustment(New);
                stateConfig.Command = "NEWFORTASKTEMPLATE";
                stateConfig.LayoutCommand = "NEWFORTASKTEMPLATEFORM";
                stateConfig.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");


                return stateConfig;
            }
        }
        public virtual LayoutConfiguration NewForTaskTemplateForm
        {
            get
            {
                // Mirror of NewForTaskGroupForm. The template picker is removed, so only a group
                // is chosen, and the group picker is wrapped in a horizontal fieldset at Anchor95.
                var layoutConfig = RunAdjustment(NewForm);
                var titleMap = new ParameterMap("Title", "TaskGroupTitle");
                layoutConfig.LayoutCommand = "NEWFORTASKTEMPLATEFORM";
                layoutConfig.Items.RemoveBy("TaskTemplateID");
                layoutConfig.Label.Text = "Add Task Group to Task Template";
                layoutConfig.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTaskTemplateTemplate"));
                layoutConfig.Items.ReplaceBy(x => x.PropertyName == "TaskGroupID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Task Group or create a new one..."),
                    Layout = FieldSetLayout.Horizontal,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("TaskGroupID").WithSize(SizeConfiguration.Anchor95)
                    }
                });

                // Enter saves and starts another new record, the same as on the task group side.
                layoutConfig.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layoutConfig.TopToolbar.SetEnter("SaveNewAndNew");
                layoutConfig.FocusPropertyName = FirstFocusableField(layoutConfig.Items);

                return layoutConfig;
            }
        }

        /// <summary>
        /// Built from this class's Delete override, like DeleteForTaskGroup, with its own command.
        /// </summary>
        public virtual ActionConfiguration DeleteForTaskTemplate
        {
            get
            {
                var actionConfig = RunAdjustment(Delete);
                actionConfig.Command = "DELETEFORTASKTEMPLATE";
                actionConfig.Label.Text = "Remove";


                return actionConfig;
            }
        }
        /// <summary>
        /// Opens TaskGroupView with the EDIT command in a window, and needs a selected row. Its
        /// name refers to the template screen, but the view it opens is the group's.
        /// </summary>
        public virtual ViewLinkConfiguration EditForTaskTemplateForm
        {
            get
            {
                var actionConfig = new ViewLinkConfiguration();
                actionConfig.ViewName = typeof(TaskGroupView);
                actionConfig.Command = "EDIT";
                actionConfig.Label = LabelConfiguration.TextAndIcon("Edit Task Group", "tw-icon-edit");
                actionConfig.Launch = LaunchConfiguration.Window;
                actionConfig.Selection = SelectionConfiguration.RequiredAndEnableOn();

                return actionConfig;
            }
        }

        /// <summary>
        /// Opens TaskGroupView with the NEW command and lists "*" as an ignored parameter. No form
        /// in this class refers to it.
        /// </summary>
        public virtual ViewLinkConfiguration NewTaskGroupForTaskTemplate
        {
            get
            {
                var actionConfig = new ViewLinkConfiguration();
                actionConfig.ViewName = typeof(TaskGroupView);
                actionConfig.Command = "NEW";
                actionConfig.Label = LabelConfiguration.TextAndIcon("Create New Task Group", "tw-icon-edit");
                actionConfig.Launch = LaunchConfiguration.Window;
                actionConfig.IgnoreParameters = new List<string>() { "*" };

                return actionConfig;
            }
        }

        /// <summary>
        /// Both title columns are 120 wide, and the three id columns are added with width 0.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var list = new FastColumnList();
                list.Add("TaskGroupJoinTaskTemplateID", 0);
                list.Add("TaskGroupTitle", 120);
                list.Add("TaskGroupID", 0);
                list.Add("TaskTemplateTitle", 120);
                list.Add("TaskTemplateID", 0);

                return list;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Task Group Join Task Templates";
            }
        }

        /// <summary>
        /// The default sort used when a form has no InitialSort: task group title, A to Z.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "TaskGroupTitle", Direction = SortDirection.Ascending };
            }
        }
        public override string EditFormTitle
        {
            get
            {
                return "Edit  Task Template to Task Group ";
            }
        }

        /// <summary>
        /// Shows both titles on the edit form. These values are loaded because
        /// EditFormAdditionalDataFields adds TaskGroupTitle and TaskTemplateTitle.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                return "<div style='padding: 10px;'>Task Template :&nbsp;&nbsp;<b>{{TaskTemplateTitle}}</b><br/><br/>Task Group:&nbsp;&nbsp;<b>{{TaskGroupTitle}}</b></div>";
            }
        }

        /// <summary>
        /// Both InsertAt calls use index 0, so the later one ends up on top. The list becomes the
        /// header, then the row with the two edit buttons, then the new-form items. The two id
        /// pickers are then removed, so the link can't be re-pointed here; the buttons open the
        /// related records instead. The key fieldset is appended last.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // Each button needs a selection and selects the first record by itself, so both
                // links work on the record that is open.
                fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
                {
                   FieldConfiguration.Button("EditForTaskTemplateForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                   FieldConfiguration.Button("EditForTaskGroupForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                }));
                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));

                fields.RemoveBy("TaskTemplateID");
                fields.RemoveBy("TaskGroupID");
                fields.Add(GetModifiableFieldset("TaskGroupJoinTaskTemplateID"));

                return fields;
            }
        }

        /// <summary>
        /// Starts from the new form's extra fields and appends the audit fields and both titles,
        /// skipping any name already there. With the shown NewFormAdditionalDataFields the result
        /// has seven names, beginning with TaskGroupJoinTaskTemplateID.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var baseFields = NewFormAdditionalDataFields;
                var fieldList = baseFields.ToList();

                if (!fieldList.Contains("Created")) fieldList.Add("Created");
                if (!fieldList.Contains("CreatedBy")) fieldList.Add("CreatedBy");
                if (!fieldList.Contains("Modified")) fieldList.Add("Modified");
                if (!fieldList.Contains("ModifiedBy")) fieldList.Add("ModifiedBy");
                if (!fieldList.Contains("TaskGroupTitle")) fieldList.Add("TaskGroupTitle");
                if (!fieldList.Contains("TaskTemplateTitle")) fieldList.Add("TaskTemplateTitle");
                baseFields = fieldList.ToArray();

                return baseFields;
            }
        }
        public override string NewFormTitle
        {
            get
            {
                return "Add  Task Template to Task Group ";
            }
        }
        /// <summary>
        /// Builds a new list on each read. AdjustNewFormItems and EditFormFields then rearrange
        /// that list.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("TaskGroupID"),
                    FieldConfiguration.Auto("TaskTemplateID"),
                };
            }
        }
        /// <summary>
        /// The key travels as extra data with the new form, because it has no visible field.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { "TaskGroupJoinTaskTemplateID" }; } }
        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }
        /// <summary>
        /// Adds the Removing... mask to the base delete action. DeleteForTaskGroup and
        /// DeleteForTaskTemplate both start from this property.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var action = base.Delete;
                action.Mask = "Removing...";
                return action;
            }
        }

    }
}
