/*
 * Defines the grid, form, toolbar and context-menu configuration for task trigger records, each of
 * which links a triggered task template to a followup task template. Besides the base grid and
 * forms, it builds two families of derived views. The ForTaskTemplate family loads rows with
 * GetByTriggeredTaskTemplateID. The ForFollowupTaskTemplate family loads rows with
 * GetByFollowupTaskTemplateID and relabels the two templates as preceding and current. Most
 * derived states and layouts start from RunAdjustment on a base member (New, Edit, Grid, GridForm,
 * NewForm, EditForm) and then overwrite Command and LayoutCommand. Each state is paired with its
 * layout by setting the same LayoutCommand string. The edit form's fields and extra data fields
 * are built from the new form's, so changes to NewFormFields reach both.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Besides the view members, attributed properties describe the record: primary key, the two
    /// template foreign keys with their display titles, two flags and audit fields.
    /// </summary>
    public class TaskTriggerView : CrudViewBaseSimple<TaskTrigger, TaskTrigger.Full, TaskTrigger.App, tw_TaskTrigger, System.Guid>
    {
        [DataField, Sortable]
        public string FollowupTitle { get; set; }

        /// <summary>
        /// Unlike ForTaskTemplate, this state is built fresh instead of adjusting Grid. It matches
        /// rows on FollowupTaskTemplateID, so a template sees the triggers where it is the followup
        /// side.
        /// </summary>
        public StateConfiguration ForFollowTaskTemplate
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "FORFOLLOWUPTASKTEMPLATE",
                    LayoutCommand = "FORFOLLOWUPTASKTEMPLATEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(TaskTrigger.App), "GetByFollowupTaskTemplateID"),
                    OperatingOnTypeMatchPropertyName = Extension.PropertyName((TaskTrigger x) => x.FollowupTaskTemplateID),

                    OperatingOnTypes = new List<System.Type> { typeof(TaskTrigger) }
                };
            }
        }

        public StateConfiguration NewForFollowupTaskTemplate
        {
            get
            {
                // Its LayoutCommand pairs this state with NewForFollowupTaskTemplateForm. The
                // toolbar in ForFollowTaskTemplateForm repoints its New button here.
                var r = RunAdjustment(New);
                r.Command = "NEWFORFOLLOWUPTASKTEMPLATE";
                r.LayoutCommand = "NEWFORFOLLOWUPTASKTEMPLATEFORM";

                return r;
            }
        }

        public StateConfiguration EditForFollowupTaskTemplate
        {
            get
            {
                var r = RunAdjustment(Edit);
                // The plain "Edit" label set here is replaced on the toolbar button by
                // ChangeForFollowTaskTemplateForm, which relabels it "Edit Bridge".
                r.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                r.Command = "EDITFORFOLLOWUPTASKTEMPLATE";
                r.LayoutCommand = "EDITFORFOLLOWUPTASKTEMPLATEFORM";

                return r;
            }
        }

        public LayoutConfiguration ForFollowTaskTemplateForm
        {
            get
            { 
                // TriggeredTaskTemplateTitle is added to DataFields so the grid column renamed
                // below has a value to show in each row.
                var fl = RunAdjustment(GridForm);

                fl.DataFields.Add(Extension.PropertyName((TaskTrigger.Full x) => x.TriggeredTaskTemplateTitle));
                fl.LayoutCommand = "FORFOLLOWUPTASKTEMPLATEFORM";

                // Repointing New and Edit sends these buttons to the followup-specific states,
                // whose forms use the preceding/current wording.
                fl.TopToolbar.ChangePropertyName("New", "NewForFollowupTaskTemplate");
                fl.TopToolbar.ChangePropertyName("Edit", "EditForFollowupTaskTemplate");

                fl.ListenForDataChanges = true;
                var grid = fl.Items.GetFirstGrid();

                // In this view the current template sits on the followup side, so the followup
                // title column is swapped for the triggering template's title and retitled
                // "Triggering Task".
                grid.ColumnSetup.ChangePropertyName("FollowupTaskTemplateTitle", "TriggeredTaskTemplateTitle");
                grid.ColumnSetup.ChangeBy(x => x.PropertyName == "TriggeredTaskTemplateTitle", x => x.WithTitle("Triggering Task"));

                return fl;
            }
        }

        /// <summary>
        /// Mutates the given layout in place and returns that same instance. It targets the button
        /// renamed to EditForFollowupTaskTemplate in ForFollowTaskTemplateForm.
        /// </summary>
        public LayoutConfiguration ChangeForFollowTaskTemplateForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.ChangeBy("EditForFollowupTaskTemplate", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench")));
            return layout;
        }

        /// <summary>
        /// Targets the toolbar button still named "Edit". ForTaskTemplateForm renames New and
        /// Delete on its toolbar but leaves Edit, so this relabel applies there.
        /// </summary>
        public LayoutConfiguration ChangeForTaskTemplateForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench")));
            return layout;
        }

        public LayoutConfiguration NewForFollowupTaskTemplateForm
        {
            get
            {
                var fl = RunAdjustment(NewForm);

                fl.LayoutCommand = "NEWFORFOLLOWUPTASKTEMPLATEFORM";

                // The current template occupies the followup side here, so the form only asks for
                // the preceding (triggered) template.
                fl.Items.RemoveBy("FollowupTaskTemplateID");

                // Index 0 places the header above every field. The {{#with
                // __view}}{{Title}}{{/with}} placeholder pulls Title from the view's context
                // record.
                fl.Items.InsertAt(0,FieldConfiguration.TemplateField("<div class='tw-info-header'>Select a task to precede the current task ({{#with __view}}{{Title}}{{/with}})</div>"));

                // These labels reverse AdjustNewFormItems, where TriggeredTaskTemplateID is the
                // "Current Task" and the followup is the other side.
                fl.Items.ChangeBy("TriggerOnCompletion", x => x.WithLabel(LabelConfiguration.TextOnly("Trigger current task upon completion of preceding task?")));
                fl.Items.ChangeBy("TriggeredTaskTemplateID", x => x.WithLabel(LabelConfiguration.TextOnly("Preceding Task")));
                
                return fl;
            }
        }

        public LayoutConfiguration EditForFollowupTaskTemplateForm
        {
            get
            {
                var fl = RunAdjustment(EditForm);

                fl.LayoutCommand = "EDITFORFOLLOWUPTASKTEMPLATEFORM";

                // Drops whatever sits at index 0 before inserting the preceding-task header there.
                // If the edit form came through AdjustEditFormItems, that is its followup-wording
                // header, which would otherwise appear alongside this one.
                fl.Items.RemoveAt(0);
                fl.Items.InsertAt(0, FieldConfiguration.TemplateField("<div class='tw-info-header'>Edit bridge between current task ({{#with __view}}{{Title}}{{/with}}) and its preceding task</div>"));

                fl.Items.ChangeBy("TriggerOnCompletion", x => x.WithLabel(LabelConfiguration.TextOnly("Trigger current task upon completion of preceding task?")));
                fl.Items.ChangeBy("TriggeredTaskTemplateID", x => x.WithLabel(LabelConfiguration.TextOnly("Preceding Task")));
                fl.Items.ChangeBy("FollowupTaskTemplateID", x => x.WithLabel(LabelConfiguration.TextOnly("Current Task")));

                return fl;
            }
        }

        /// <summary>
        /// This list and GridColumns differ. Here the ID column has width 0, and the triggered
        /// template title is absent, while the flag columns get question-style titles.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration>()
                {
                    GridColumnConfiguration.Simple(Extension.PropertyName((TaskTrigger x) => x.TaskTriggerID), 0),
                    GridColumnConfiguration.Simple(Extension.PropertyName((TaskTrigger x) => x.TriggerOnCompletion), 150, "Triggers on Completion?"),
                    GridColumnConfiguration.Simple(Extension.PropertyName((TaskTrigger.Full x) => x.FollowupTaskTemplateTitle), 200, "Followup Task"),
                    GridColumnConfiguration.Simple(Extension.PropertyName((TaskTrigger x) => x.IsOptional), 150, "Optional?"),
                };
            }
        }

        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // InsertAt returns the list, so the header-prefixed list is returned directly.
            return Fields.InsertAt(0, FieldConfiguration.TemplateField("<div class='tw-info-header'>Edit bridge between current task ({{#with __view}}{{Title}}{{/with}}) and its followup task</div>"));
        }

        /// <summary>
        /// NewFormFields yields four fields. The first call groups the two template pickers into
        /// one horizontal row and the second groups the two flags, leaving two rows. Labels are
        /// then set by property name.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // The grouping depends on the property names matching fields present in the incoming
            // list, such as the four from NewFormFields.
            var fields = Fields.MoveIntoHorizontal(new Fast.Fields.Horizontal { Extension.PropertyName((TaskTrigger x) => x.TriggeredTaskTemplateID), Extension.PropertyName((TaskTrigger x) => x.FollowupTaskTemplateID)});
            var fields2 = fields.MoveIntoHorizontal(new Fast.Fields.Horizontal { Extension.PropertyName((TaskTrigger x) => x.TriggerOnCompletion),  Extension.PropertyName((TaskTrigger x) => x.IsOptional)});

            return fields2.ChangeBy(Extension.PropertyName((TaskTrigger x) => x.TriggerOnCompletion), x => x.WithLabel(LabelConfiguration.TextOnly("Trigger followup task upon completion of current task?")))
                .ChangeBy(Extension.PropertyName((TaskTrigger x) => x.TriggeredTaskTemplateID), x => x.WithLabel(LabelConfiguration.TextOnly("Current Task")))
                .ChangeBy(Extension.PropertyName((TaskTrigger x) => x.FollowupTaskTemplateID), x => x.WithLabel(LabelConfiguration.TextOnly("Followup Task")));
        }

        // Primary key for Task Trigger
        [PrimaryKey, NewValue(NewValue.SpecialValue.Guid), IsRequired, NiceName("Task Trigger"), Sortable, DataField, DoNotEncode, Hidden, Disabled()]
        public virtual Guid TaskTriggerID { get; set; }

        // Foreign keys for TaskTrigger
        [PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.Popup, FinderNewReturnPropertyName = "TaskTemplateID", FinderNewReturnTitlePropertyName = "Title"), ForeignKey(typeof(TaskTemplate), "Title", "TriggeredTaskTemplateTitle", "TriggeredTaskTemplate"), IsRequired, NiceName("Triggered Task Template"), Sortable, DataField, DoNotEncode]
        public virtual Guid TriggeredTaskTemplateID { get; set; }
        /// <summary>
        /// Holds the triggered template's display title. The ForeignKey attribute above names this
        /// property together with TaskTemplate's Title.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Triggered Task Template")]
        public string TriggeredTaskTemplateTitle { get; set; }

        [PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.Popup, FinderNewReturnPropertyName = "TaskTemplateID", FinderNewReturnTitlePropertyName = "Title"), ForeignKey(typeof(TaskTemplate), "Title", "FollowupTaskTemplateTitle", "Followup Task Template"), NiceName("Followup Task Template"), Sortable, DataField, DoNotEncode, IsRequired]
        public virtual Guid? FollowupTaskTemplateID { get; set; }
        /// <summary>
        /// Display-title counterpart of FollowupTaskTemplateID, named in that property's ForeignKey
        /// attribute.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Followup Task Template")]
        public string FollowupTaskTemplateTitle { get; set; }

        // Miscellaneous properties about the task trigger
        // -----------------------------------------------

        [NiceName("Trigger On Completion"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public virtual bool TriggerOnCompletion { get; set; }

        /// <summary>
        /// New records default IsOptional to false and TriggerOnCompletion to true through their
        /// NewValue attributes.
        /// </summary>
        [NiceName("Is Optional"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool IsOptional { get; set; }

        // Audit fields
        // ------------
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled(), NewValue(NewValue.SpecialValue.DateTime), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeWithTimeZone)]
        public virtual System.DateTime Created { get; set; }
        /// <summary>
        /// These audit fields are Disabled, so forms show them read-only.
        /// EditFormAdditionalDataFields adds all four to the edit form's data.
        /// </summary>
        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled()]
        public virtual Guid? CreatedBy { get; set; }
        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled(), NewValue(NewValue.SpecialValue.DateTime), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeWithTimeZone)]
        public virtual System.DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled()]
        public virtual Guid? ModifiedBy { get; set; }

        // Special views with useful states
        // --------------------------------
        public virtual StateConfiguration ForTaskTemplate
        {
            get
            {
                // Starts from Grid, then loads rows through GetByTriggeredTaskTemplateID matched
                // on TriggeredTaskTemplateID. A template therefore sees the triggers where it is
                // the triggering side.
                var o = RunAdjustment(Grid);
                o.Command = "FORTASKTEMPLATE";
                o.LayoutCommand = "FORTASKTEMPLATEFORM";
                o.Method = MethodConfiguration.MethodInvoke(typeof(TaskTrigger.App), "GetByTriggeredTaskTemplateID");
                o.OperatingOnTypeMatchPropertyName = Extension.PropertyName((TaskTrigger x) => x.TriggeredTaskTemplateID);

                return o;
            }
        }
        public virtual LayoutConfiguration ForTaskTemplateForm
        {
            get
            {
                var l = RunAdjustment(GridForm);
                l.LayoutCommand = "FORTASKTEMPLATEFORM";
                // Every GridConfiguration item in the layout gets the column and context-menu
                // changes below, not only the first grid.
                l.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var g = a as GridConfiguration;
                        // Every row here shares the same triggered template, so its title column
                        // would repeat the one value.
                        g.ColumnSetup.RemoveBy(Extension.PropertyName((TaskTrigger.Full x) => x.TriggeredTaskTemplateTitle));
                        // Delete is pointed at DeleteForTaskTemplate, the "Remove" action defined
                        // below, keeping the menu and toolbar on the same command.
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForTaskTemplate";
                            x.Title = "Remove";

                            return x;
                        });
                        g.DoubleClickPropertyName = "EditForTaskTemplate";
                        // The new "Edit " item opens EditForTaskTemplate, the same state as
                        // double-click. The existing Edit item keeps its command and only changes
                        // its title.
                        g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForTaskTemplate", Title = "Edit " });
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });

                        return g;
                    });

                l.TopToolbar.ChangePropertyName("New", "NewForTaskTemplate");
                // A sort already carried by GridForm is kept; AdjustGridSort runs only when none
                // is set.
                if (l.InitialSort == null) AdjustGridSort(l);
                l.TopToolbar.ChangePropertyName("Delete", "DeleteForTaskTemplate");
                l.Label = LabelConfiguration.TextOnly("Task Triggers");

                // The bottom toolbar may be absent, so "Tree" is removed only when one exists.
                if(l.BottomToolbar != null) l.BottomToolbar.RemoveBy("Tree");
                
                l.FocusPropertyName = FirstFocusableField(l.Items);

                return l;
            }
        }

        /// <summary>
        /// Referenced by name, not by HTML, at the TemplateField insertion in
        /// NewForTaskTemplateForm. Renaming this property breaks that reference.
        /// </summary>
        [TemplateField]
        public string NewForTaskTemplateTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Task Trigger to Task Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForTaskTemplate
        {
            get
            {
                var o = RunAdjustment(New);

                o.Command = "NEWFORTASKTEMPLATE";
                o.LayoutCommand = "NEWFORTASKTEMPLATEFORM";
                // Only an icon is passed, so the button label carries no text from this call.
                o.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
                return o;
            }
        }
        public virtual LayoutConfiguration NewForTaskTemplateForm
        {
            get
            {
                var l = RunAdjustment(NewForm);
                l.LayoutCommand = "NEWFORTASKTEMPLATEFORM";
                // The template this view is opened for fills the triggered side, so the user only
                // picks the followup side and the flags.
                l.Items.RemoveBy(Extension.PropertyName((TaskTrigger x) => x.TriggeredTaskTemplateID));
                l.Label.Text = "Add Task Trigger to Task Template";
                l.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTaskTemplateTemplate"));
                // Any TaskTriggerID item is swapped for a horizontal fieldset holding that same
                // field at Anchor95 size, under the find-or-create label. NewFormFields itself
                // lists no TaskTriggerID field.
                l.Items.ReplaceBy(x => x.PropertyName == Extension.PropertyName((TaskTrigger t) => t.TaskTriggerID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Task Trigger or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(Extension.PropertyName((TaskTrigger x) => x.TaskTriggerID)).WithSize(SizeConfiguration.Anchor95) }
                    });

                // The rename comes first so that SetEnter binds Enter to a button name present on
                // the toolbar.
                l.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                l.TopToolbar.SetEnter("SaveNewAndNew");
                l.FocusPropertyName = FirstFocusableField(l.Items);
                return l;
            }
        }

        public virtual StateConfiguration EditForTaskTemplate
        {
            get
            {
                var o = RunAdjustment(Edit);

                o.Command = "EDITFORTASKTEMPLATE";
                o.LayoutCommand = "EDITFORTASKTEMPLATEFORM";
                // Only an icon is passed here as well, matching NewForTaskTemplate.
                o.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
                return o;
            }
        }
        public virtual LayoutConfiguration EditForTaskTemplateForm
        {
            get
            {
                var l = RunAdjustment(EditForm);
                l.LayoutCommand = "EDITFORTASKTEMPLATEFORM";
                // As in the new form, the triggered template is implied by the context and so is
                // removed from editing.
                l.Items.RemoveBy(Extension.PropertyName((TaskTrigger x) => x.TriggeredTaskTemplateID));
                MarkFirstFocusField(l.Items);
                return l;
            }
        }
        public virtual ActionConfiguration DeleteForTaskTemplate
        {
            get
            {
                // Its Command matches the DeleteForTaskTemplate name given to the grid's context
                // menu and toolbar in ForTaskTemplateForm.
                var d = RunAdjustment(Delete);
                d.Command = "DELETEFORTASKTEMPLATE";
                d.Label.Text = "Remove";
                return d;
            }
        }


        // Configuration for the Grid
        // --------------------------
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The ID columns are added with width 0 alongside the title columns, each title
                // placed just before its ID.
                var list = new FastColumnList();

                list.Add(Extension.PropertyName((TaskTrigger x) => x.TaskTriggerID), 0);
                list.Add(Extension.PropertyName((TaskTrigger.Full x) => x.TriggeredTaskTemplateTitle), 120);
                list.Add(Extension.PropertyName((TaskTrigger x) => x.TriggeredTaskTemplateID), 0);
                list.Add(Extension.PropertyName((TaskTrigger.Full x) => x.FollowupTaskTemplateTitle), 120);
                list.Add(Extension.PropertyName((TaskTrigger x) => x.FollowupTaskTemplateID), 0);
                list.Add(Extension.PropertyName((TaskTrigger x) => x.TriggerOnCompletion), 171);
                list.Add(Extension.PropertyName((TaskTrigger x) => x.IsOptional), 90);

                return list;
            }
        }

        public override string GridLabelText { get { return "Task Triggers"; } }
        /// <summary>
        /// ForTaskTemplateForm uses AdjustGridSort only when GridForm lacks an InitialSort.
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = Extension.PropertyName((TaskTrigger.Full x) => x.TriggeredTaskTemplateTitle), Direction = SortDirection.Ascending }; } }

        // Configuration for the Edit Form
        // -------------------------------

        public override string EditFormTitle { get { return "Edit Task Trigger"; } }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form reuses the new form's fields, OverrideNewFormItems when set and
                // otherwise the grouped and relabelled AdjustNewFormItems output, so both forms
                // share layout and labels.
                var list = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // The modifiable fieldset for TaskTriggerID is appended after those rows, so it
                // appears only on the edit form.
                list.Add(GetModifiableFieldset(Extension.PropertyName((TaskTrigger x) => x.TaskTriggerID)));

                return list;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields, which hold only TaskTriggerID. The six
                // checks below then add the audit fields and both titles, giving seven names in
                // total.
                var p = NewFormAdditionalDataFields;

                var l = p.ToList();
                // Each Contains check skips a name already present, so an overridden
                // NewFormAdditionalDataFields that lists one of these does not produce duplicates.
                if (!l.Contains(Extension.PropertyName((TaskTrigger x) => x.Created))) l.Add(Extension.PropertyName((TaskTrigger x) => x.Created));
                if (!l.Contains(Extension.PropertyName((TaskTrigger x) => x.CreatedBy))) l.Add(Extension.PropertyName((TaskTrigger x) => x.CreatedBy));
                if (!l.Contains(Extension.PropertyName((TaskTrigger x) => x.Modified))) l.Add(Extension.PropertyName((TaskTrigger x) => x.Modified));
                if (!l.Contains(Extension.PropertyName((TaskTrigger x) => x.ModifiedBy))) l.Add(Extension.PropertyName((TaskTrigger x) => x.ModifiedBy));
                if (!l.Contains(Extension.PropertyName((TaskTrigger.Full x) => x.TriggeredTaskTemplateTitle))) l.Add(Extension.PropertyName((TaskTrigger.Full x) => x.TriggeredTaskTemplateTitle));
                if (!l.Contains(Extension.PropertyName((TaskTrigger.Full x) => x.FollowupTaskTemplateTitle))) l.Add(Extension.PropertyName((TaskTrigger.Full x) => x.FollowupTaskTemplateTitle));

                p = l.ToArray();

                return p;
            }
        }


        // Configuration for the New Form
        // ------------------------------

        public override string NewFormTitle { get { return "Add Task Trigger"; } }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // AdjustNewFormItems and the derived forms find these fields by property name, so
                // renaming a property changes which fields they group and relabel.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(Extension.PropertyName((TaskTrigger x) => x.TriggeredTaskTemplateID)),
                    FieldConfiguration.Auto(Extension.PropertyName((TaskTrigger x) => x.FollowupTaskTemplateID)),
                    FieldConfiguration.Auto(Extension.PropertyName((TaskTrigger x) => x.TriggerOnCompletion)),
                    FieldConfiguration.Auto(Extension.PropertyName((TaskTrigger x) => x.IsOptional))
                };
            }
        }
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // TaskTriggerID is carried as extra data rather than as a visible field. New
                // records get a fresh Guid from its NewValue attribute.
                return new string[] { 
                    Extension.PropertyName((TaskTrigger x) => x.TaskTriggerID)
                };
            }
        }
    }
}
