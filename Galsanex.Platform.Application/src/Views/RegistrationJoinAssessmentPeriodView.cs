/*
 * Builds the admin screen configuration for records that join a registration to an assessment
 * period, with an optional assessment, two nullable scores, a percentage and audit stamps. Base
 * states and layouts from CrudViewBaseSimple are taken through RunAdjustment and then renamed and
 * rewired, so that each command string in a state must match the LayoutCommand of the layout it
 * opens. Three parallel blocks scope the grid to one parent: an assessment, an assessment period
 * or a registration. Each block has a state, a grid form, new and delete actions and links to
 * related views. The shared column, form and data-field hooks feed all of them, and the nested
 * NiceView subclass adds a student-headed form and list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Linq;
using Data = System.Data.Linq;
using Galsanex.Common.Lib;
using Extension = Galsanex.Common.Lib.Extension;

namespace Galsanex.Platform.Application.Views
{
    public partial class RegistrationJoinAssessmentPeriodView:
        CrudViewBaseSimple<RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, RegistrationJoinAssessmentPeriod.App, tw_RegistrationJoinAssessmentPeriod, Guid>
    {
        /// <summary>
        /// Rendered with the labels "Yes" and "No"; AdjustGridColumns appends it to the grid at
        /// width 80.
        /// </summary>
        [DataField, NiceName("Is Final"), BoolDisplay("Yes", "No", "No")]
        public bool IsFinal { get; set; }

        /// <summary>
        /// Appended to the grid by AdjustGridColumns at width 200, after IsFinal.
        /// </summary>
        [DataField, NiceName("Narrative")]
        public string NarrativeText { get; set; }

        /// <summary>
        /// ChangeForAssessmentPeriodForm renames the grid's RegistrationTitle column to this
        /// property and uses it as that layout's initial sort.
        /// </summary>
        [DataField, Searchable, Sortable, NiceName("Student")]
        public string StudentTitle { get; set; }

        /// <summary>
        /// Searchable but not a grid column. ChangeForAssessmentPeriodForm adds it to the layout's
        /// data fields so its value is still loaded and can be matched by search.
        /// </summary>
        [DataField, Searchable]
        public string StudentSearch { get; set; }

        /// <summary>
        /// AdjustGridColumns places this column directly after the AssessmentTitle column at width
        /// 100.
        /// </summary>
        [DataField, Searchable, Sortable, NiceName("Course")]
        public string CourseTitle { get; set; }

        /// <summary>
        /// The "By Course" picklist that ChangeForAssessmentPeriodForm adds to the toolbar reads
        /// and writes this Guid property.
        /// </summary>
        [DataField, NiceName("Course")]
        public Guid CourseID { get; set; }

        /// <summary>
        /// The command "SystemInfo" opens the layout whose LayoutCommand is "SystemInfoForm", so
        /// the two strings here and in SystemInfoForm must stay equal.
        /// </summary>
        public StateConfiguration SystemInfo
        {
            get
            {
                StateConfiguration result = new StateConfiguration();
                result.Command = "SystemInfo";
                result.LayoutCommand = "SystemInfoForm";
                result.Label = LabelConfiguration.EmptyLabel();
                return result;
            }
        }

        /// <summary>
        /// A form holding one modifiable fieldset, built from the primary key property name.
        /// </summary>
        public LayoutConfiguration SystemInfoForm
        {
            get
            {
                FormConfiguration result = new FormConfiguration();
                result.LayoutCommand = "SystemInfoForm";
                result.Items = new List<LayoutFieldConfiguration>
                {
                    GetModifiableFieldset("RegistrationJoinAssessmentPeriodID"),
                };
                return result;
            }
        }

        /// <summary>
        /// Opens StudentAssessmentView in its own window, using the iframe edit command and layout.
        /// A grid row must be selected first. ChangeForRegistrationForm makes this the grid's
        /// double-click action.
        /// </summary>
        public ViewLinkConfiguration Assessments
        {
            get
            {
                ViewLinkConfiguration result = new ViewLinkConfiguration();
                result.ViewName = typeof(StudentAssessmentView);
                result.Command = "EDITINIFRAME";
                result.LayoutCommand = "EDITFORMINIFRAME";
                result.Selection = SelectionConfiguration.IsRequired();
                result.Label = LabelConfiguration.TextOnly("Assessments and Evaluations");
                result.Launch = LaunchConfiguration.Window;
                return result;
            }
        }

        /// <summary>
        /// Runs on the column list built from GridColumns. IsFinal (80) and NarrativeText (200) are
        /// added at the end. CourseTitle (100) is then inserted after the first column whose
        /// property is AssessmentTitle. With the default list, the order becomes …AssessmentTitle,
        /// CourseTitle, AssessmentID, Score…, and the list ends with IsFinal and NarrativeText.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return Columns
                .AddTo(GridColumnConfiguration.Simple("IsFinal", 80))
                .AddTo(GridColumnConfiguration.Simple("NarrativeText", 200))
                .InsertAfter(x => x.PropertyName == "AssessmentTitle", GridColumnConfiguration.Simple("CourseTitle", 100));
        }

        /// <summary>
        /// Changes only the first grid found in the layout's items, pointing its double-click at
        /// the Assessments link. The result is the same layout object cast to FormConfiguration.
        /// </summary>
        public LayoutConfiguration ChangeForRegistrationForm(LayoutConfiguration layout)
        {
            FormConfiguration form = layout as FormConfiguration;
            GridConfiguration grid = layout.Items.GetFirstGrid();
            grid.DoubleClickPropertyName = "Assessments";
            return form;
        }

        /// <summary>
        /// Adjusts a layout in place and returns it. The first grid shows student titles instead of
        /// registration titles. StudentTitle and StudentSearch are loaded as data fields even
        /// though they are not regular columns. The rows are sorted by student. Three toolbar items
        /// are added.
        /// </summary>
        public LayoutConfiguration ChangeForAssessmentPeriodForm(LayoutConfiguration layout)
        {
            GridConfiguration grid = layout.Items.GetFirstGrid();
            grid.ColumnSetup.ChangePropertyName("RegistrationTitle", "StudentTitle");
            layout.DataFields.Add("StudentTitle");
            layout.DataFields.Add("StudentSearch");
            layout.InitialSort = new SortBy
            {
                PropertyName = "StudentTitle"
            };
            // The filter name comes from reflection on the EnrollmentDeepSearch method of the
            // SystemFilters nested type, so renaming that method without updating this string
            // breaks the lookup. The button goes before the DeleteForAssessmentPeriod toolbar
            // item.
            layout.TopToolbar.InsertBefore(x => x.PropertyName == "DeleteForAssessmentPeriod", ToolbarItemConfiguration.LaunchSystemFilter(LabelConfiguration.TextAndIcon("Enrollment Query", "tw-icon-query"), SystemFilter.ConstructName(typeof(RegistrationJoinAssessmentPeriod.SystemFilters).GetMethod("EnrollmentDeepSearch"))));
            // A 300-wide course picklist bound to CourseID as a Guid, appended at the end of the
            // toolbar.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(CoursesInTermPickList), "CourseID", PrimitiveType.Guid, "By Course", 300, true, false, false, true));
            // A fresh entity instance is created only to obtain the class id that the
            // system-filter toolbar item needs.
            layout.TopToolbar.Add(ToolbarItemConfiguration.SystemFilters(new RegistrationJoinAssessmentPeriod().GetSystemClassId()));
            return layout;
        }
    }

    // ===========================================================
    //                            DATA
    // ===========================================================
    public partial class RegistrationJoinAssessmentPeriodView: CrudViewBaseSimple<RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, RegistrationJoinAssessmentPeriod.App, tw_RegistrationJoinAssessmentPeriod, Guid>
{
        /// <summary>
        /// A new Guid is generated when the record is created. The field is hidden and disabled, so
        /// users never enter or change the key.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.PrimaryKeyGuid), IsRequired, NiceName("Registration Join Assessment Period"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid RegistrationJoinAssessmentPeriodID { get; set; }
        /// <summary>
        /// Required link to the assessment period. Its display text reaches the view through
        /// AssessmentPeriodTitle, which is declared next.
        /// </summary>
        [PicklistField(PicklistName=typeof(AssessmentPeriod.AssessmentPeriodPickList), Mode = PicklistMode.Select), ForeignKey(typeof(AssessmentPeriod), "PublicMessage", "AssessmentPeriodTitle", "Assessment Period"), IsRequired, NiceName("Assessment Period"), Sortable, DataField, DoNotEncode]
        public virtual Guid AssessmentPeriodID { get; set; }
        /// <summary>
        /// Filled from the related assessment period. It is the default grid sort column and
        /// appears in the edit header template.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Assessment Period")]
        public string AssessmentPeriodTitle { get; set; }
        /// <summary>
        /// Required link to the registration, with its display text carried by RegistrationTitle.
        /// </summary>
        [PicklistField(PicklistName=typeof(Registration.RegistrationPickList), Mode = PicklistMode.Select), ForeignKey(typeof(Registration), "RegistrationID", "RegistrationTitle", "Registration"), IsRequired, NiceName("Registration"), Sortable, DataField, DoNotEncode]
        public virtual Guid RegistrationID { get; set; }
        /// <summary>
        /// Display text for the registration. The RegistrationTitle column is removed in the
        /// registration-scoped grid and renamed in ChangeForAssessmentPeriodForm.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Registration")]
        public string RegistrationTitle { get; set; }
        /// <summary>
        /// Unlike the other two keys, this one is nullable and not marked required, so a record may
        /// exist without an assessment.
        /// </summary>
        [PicklistField(PicklistName=typeof(Assessment.AssessmentPickList), Mode = PicklistMode.Select), ForeignKey(typeof(Assessment), "Title", "AssessmentTitle", "Assessment"), NiceName("Assessment"), Sortable, DataField, DoNotEncode]
        public virtual Guid? AssessmentID { get; set; }
        /// <summary>
        /// Display text for the assessment. The assessment-scoped grid drops this column, and
        /// AdjustGridColumns uses it as the anchor for CourseTitle.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Assessment")]
        public string AssessmentTitle { get; set; }
        /// <summary>
        /// Nullable, so an unscored record holds null rather than zero.
        /// </summary>
        [NiceName("Score"), Sortable, DataField, DoNotEncode]
        public virtual decimal? Score { get; set; }
        /// <summary>
        /// Kept separately from Score, and both appear in the grid at width 120.
        /// </summary>
        [NiceName("Unpublished Score"), Sortable, DataField, DoNotEncode]
        public virtual decimal? UnpublishedScore { get; set; }
        /// <summary>
        /// Set to the current time when a new record is made. It is disabled in forms and loaded on
        /// edit through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.Horizontal), NewValue(NewValue.SpecialValue.CurrentTime)]
        public virtual DateTime Created { get; set; }
        /// <summary>
        /// Disabled, and loaded on edit only as an additional data field.
        /// </summary>
        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }
        /// <summary>
        /// Starts at the current time like Created. It is disabled, so users cannot edit it.
        /// </summary>
        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.Horizontal), NewValue(NewValue.SpecialValue.CurrentTime)]
        public virtual DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        /// <summary>
        /// Nullable decimal, shown in the grid and offered on the new form.
        /// </summary>
        [NiceName("Percentage Entered"), Sortable, DataField, DoNotEncode]
        public virtual decimal? PercentageEntered { get; set; }
}

    // ===========================================================
    //                         NEW FOR ASSESSMENT
    // ===========================================================
    public partial class RegistrationJoinAssessmentPeriodView: CrudViewBaseSimple<RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, RegistrationJoinAssessmentPeriod.App, tw_RegistrationJoinAssessmentPeriod, Guid>
    {
        /// <summary>
        /// Grid state scoped to one assessment. RunAdjustment(Grid) supplies the base state. Rows
        /// come from App.GetByAssessmentID, matched on AssessmentID, and the LayoutCommand points
        /// at ForAssessmentForm.
        /// </summary>
        public virtual StateConfiguration ForAssessment
        {
            get
            {
                StateConfiguration result = RunAdjustment(Grid);
                result.Command = "FORASSESSMENT";
                result.LayoutCommand = "FORASSESSMENTFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(RegistrationJoinAssessmentPeriod.App), "GetByAssessmentID");
                result.OperatingOnTypeMatchPropertyName = "AssessmentID";
                // AssessmentPeriod and Registration are added only when missing, so a base list
                // that already holds them gets no duplicates.
                List<Type> list = result.OperatingOnTypes ?? new List<Type>();
                if (!list.Contains(typeof(AssessmentPeriod))) list.Add(typeof(AssessmentPeriod));
                if (!list.Contains(typeof(Registration))) list.Add(typeof(Registration));
                return result;
            }
        }

        /// <summary>
        /// Starts from the base grid layout and rewrites every grid item in it. The LayoutCommand
        /// here must match the one set by ForAssessment.
        /// </summary>
        public virtual LayoutConfiguration ForAssessmentForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORASSESSMENTFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    GridConfiguration grid = a as GridConfiguration;
                    // The parent assessment is fixed by the scope, so its title column would
                    // repeat the same value on every row.
                    grid.ColumnSetup.RemoveBy("AssessmentTitle");
                    // Delete is pointed at the scoped delete action, which reuses the masked base
                    // delete under its own command.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForAssessment";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForAssessmentForm";
                    // The new item is inserted after Edit before Edit is retitled. The retitle
                    // below matches only the PropertyName "Edit", so it leaves the inserted item
                    // untouched.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForAssessmentForm", Title = @"Edit AssessmentPeriod" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = @"Edit Relationship to AssessmentPeriod";
                        return x;
                    });
                    return grid;
                });
                // New is swapped for the scoped new state, whose form omits AssessmentID.
                layout.TopToolbar.ChangePropertyName("New", "NewForAssessment");
                // Only falls back to the default sort when the base layout provided none, so an
                // existing InitialSort is kept.
                if (null == layout.InitialSort) AdjustGridSort(layout);
                // The link button goes before Edit. It is inserted before Delete is renamed, so
                // neither step affects the other.
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForAssessmentForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForAssessment");
                layout.Label = LabelConfiguration.TextOnly("Registration Join Assessment Periods");
                // The bottom toolbar can be null, hence the check before removing its Tree item.
                if (null != layout.BottomToolbar) layout.BottomToolbar.RemoveBy("Tree");
                // Focus is recomputed last, after all item changes above, so it lands on a field
                // that still exists.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Header shown at the top of NewForAssessmentForm. The bold part uses a Handlebars-style
        /// with block to read Title from the __view object.
        /// </summary>
        [TemplateField]
        public string NewForAssessmentTemplate
        {
            get
            {
				return "<div class='tw-info-header'>Add Assessment Period to Registration <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// The base New state, renamed so that it opens NewForAssessmentForm. The label has a null
        /// text and only the add icon.
        /// </summary>
        public virtual StateConfiguration NewForAssessment
        {
            get
            {
                StateConfiguration result = RunAdjustment(New);
                result.Command = "NEWFORASSESSMENT";
                result.LayoutCommand = "NEWFORASSESSMENTFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }

        /// <summary>
        /// The base new form without the AssessmentID field, which comes from the scope. The header
        /// template is placed first, and an item bound to the primary key is replaced by an
        /// anchored fieldset at 95 percent width.
        /// </summary>
        public virtual LayoutConfiguration NewForAssessmentForm
{
    get
    {
        LayoutConfiguration layout = RunAdjustment(NewForm);
        var parameterMap = new ParameterMap("RegistrationJoinAssessmentPeriodTitle", "RegistrationJoinAssessmentPeriodTitle");

        layout.LayoutCommand = "NEWFORASSESSMENTFORM";
        layout.Items.RemoveBy(nameof(RegistrationJoinAssessmentPeriod.AssessmentID));
        layout.Label.Text = "Add Assessment Period to Registration";
        layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAssessmentTemplate"));
        layout.Items.ReplaceBy(x => x.PropertyName == nameof(RegistrationJoinAssessmentPeriod.RegistrationJoinAssessmentPeriodID), new FieldSetConfiguration
        {
            Label = LabelConfiguration.TextOnly("Find an existing Registration Join Assessment Period or create a new one..."),
            Layout = FieldSetLayout.Anchor,
            Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto(nameof(RegistrationJoinAssessmentPeriod.RegistrationJoinAssessmentPeriodID)).
                    WithSize(SizeConfiguration.Anchor95)
            }
        });
        // The rename must come before SetEnter, which refers to the button by its new name, so
        // that Enter triggers that button.
        layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        layout.TopToolbar.SetEnter("SaveNewAndNew");
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
    }
}

        /// <summary>
        /// Built from the Delete property, whose override below already adds the "Removing..."
        /// mask. Only the command and label text change here.
        /// </summary>
        public virtual ActionConfiguration DeleteForAssessment
        {
            get
            {
                ActionConfiguration result = RunAdjustment(Delete);
                result.Command = "DELETEFORASSESSMENT";
                result.Label.Text = "Remove";
                return result;
            }
        }

	    /// <summary>
	    /// Opens RegistrationView in edit mode in its own window. It needs a selected row and is
	    /// enabled by the selection.
	    /// </summary>
	    public virtual ViewLinkConfiguration EditForAssessmentForm
        {
            get
            {
                ViewLinkConfiguration result = new ViewLinkConfiguration();
                result.ViewName = typeof(RegistrationView);
                result.Command = "EDIT";
                result.Label = LabelConfiguration.TextAndIcon("Edit Registration", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return result;
            }
        }
	    /// <summary>
	    /// Opens AssessmentView in new mode in its own window. IgnoreParameters holds the single
	    /// wildcard entry "*".
	    /// </summary>
	    public virtual ViewLinkConfiguration NewRegistrationForAssessment
        {
            get
            {
                ViewLinkConfiguration result = new ViewLinkConfiguration();
                result.ViewName = typeof(AssessmentView);
                result.Command = "NEW";
                result.Label = LabelConfiguration.TextAndIcon("Create New Registration", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.IgnoreParameters = new List<string> {"*"};
                return result;
            }
        }
}

    // ===========================================================
    //                       NEW FOR ASSESSMENT PERIOD
    // ===========================================================
    public partial class RegistrationJoinAssessmentPeriodView: CrudViewBaseSimple<RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, RegistrationJoinAssessmentPeriod.App, tw_RegistrationJoinAssessmentPeriod, Guid>
    {
        /// <summary>
        /// Same construction as ForAssessment, but rows come from App.GetByAssessmentPeriodID
        /// matched on AssessmentPeriodID, and the LayoutCommand opens ForAssessmentPeriodForm.
        /// </summary>
        public virtual StateConfiguration ForAssessmentPeriod
        {
            get
            {
                StateConfiguration result = RunAdjustment(Grid);
                result.Command = "FORASSESSMENTPERIOD";
                result.LayoutCommand = "FORASSESSMENTPERIODFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(RegistrationJoinAssessmentPeriod.App), "GetByAssessmentPeriodID");
                result.OperatingOnTypeMatchPropertyName = "AssessmentPeriodID";
                List<Type> list = result.OperatingOnTypes ?? new List<Type>();
                if (!list.Contains(typeof(AssessmentPeriod))) list.Add(typeof(AssessmentPeriod));
                if (!list.Contains(typeof(Registration))) list.Add(typeof(Registration));
                return result;
            }
        }

        /// <summary>
        /// Mirrors ForAssessmentForm with the period-scoped names. Any difference in command
        /// strings between the state and this layout would break the link between them.
        /// </summary>
        public virtual LayoutConfiguration ForAssessmentPeriodForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORASSESSMENTPERIODFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    GridConfiguration grid = a as GridConfiguration;
                    // The period is fixed by the scope, so its title column is dropped from the
                    // grid.
                    grid.ColumnSetup.RemoveBy("AssessmentPeriodTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForAssessmentPeriod";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForAssessmentPeriodForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForAssessmentPeriodForm", Title = @"Edit AssessmentPeriod" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = @"Edit Relationship to AssessmentPeriod";
                        return x;
                    });
                    return grid;
                });
                // New opens the period-scoped form, which omits AssessmentPeriodID.
                layout.TopToolbar.ChangePropertyName("New", "NewForAssessmentPeriod");
                if (null == layout.InitialSort) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForAssessmentPeriodForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForAssessmentPeriod");
                // The label differs from the other scoped grids, while the toolbar and menu
                // rewiring follows the same order.
                layout.Label = LabelConfiguration.TextOnly("Belongs to Registrations");
                if (null != layout.BottomToolbar) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Header for NewForAssessmentPeriodForm. The bold part reads PublicMessage from the __view
        /// object.
        /// </summary>
        [TemplateField]
        public string NewForAssessmentPeriodTemplate
        {
            get
            {
				return "<div class='tw-info-header'>Add Assessment Period <b>{{#with __view}}{{PublicMessage}}{{/with}}</b> to Registration</div>";
            }
        }

        /// <summary>
        /// Renamed copy of the base New state, opening NewForAssessmentPeriodForm.
        /// </summary>
        public virtual StateConfiguration NewForAssessmentPeriod
        {
            get
            {
                StateConfiguration result = RunAdjustment(New);
                result.Command = "NEWFORASSESSMENTPERIOD";
                result.LayoutCommand = "NEWFORASSESSMENTPERIODFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }

        /// <summary>
        /// Removes AssessmentPeriodID because the scope supplies it, puts the template header first
        /// and wraps the RegistrationID field in an anchored fieldset at 95 percent width.
        /// </summary>
        public virtual LayoutConfiguration NewForAssessmentPeriodForm
{
    get
    {
        LayoutConfiguration layout = RunAdjustment(NewForm);
        var parameterMap = new ParameterMap("RegistrationID", "RegistrationTitle");

        layout.LayoutCommand = "NEWFORASSESSMENTPERIODFORM";
        // Uses nameof, so renaming the entity property keeps this removal in step.
        layout.Items.RemoveBy(nameof(RegistrationJoinAssessmentPeriod.AssessmentPeriodID));
        layout.Label.Text = "Add Registration to Assessment Period";
        layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAssessmentPeriodTemplate"));
        layout.Items.ReplaceBy(x => x.PropertyName == nameof(RegistrationJoinAssessmentPeriod.RegistrationID), new FieldSetConfiguration
        {
            Label = LabelConfiguration.TextOnly("Find an existing Registration or create a new one..."),
            Layout = FieldSetLayout.Anchor,
            Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto(nameof(RegistrationJoinAssessmentPeriod.RegistrationID)).
                    WithSize(SizeConfiguration.Anchor95)
            }
        });
        // ------------------------------------------------------------------ NewForAssessmentPeriodFormExtras
        layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        // Enter triggers the button renamed on the line above, so the two names must match.
        layout.TopToolbar.SetEnter("SaveNewAndNew");
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        // ------------------------------------------------------------------ End: NewForAssessmentPeriodFormExtras
        return layout;
    }
}

        /// <summary>
        /// Scoped delete built on the masked base Delete with its own command.
        /// </summary>
        public virtual ActionConfiguration DeleteForAssessmentPeriod
        {
            get
            {
                ActionConfiguration result = RunAdjustment(Delete);
                result.Command = "DELETEFORASSESSMENTPERIOD";
                result.Label.Text = "Remove";
                return result;
            }
        }

	    /// <summary>
	    /// Has the same target, RegistrationView in edit mode, as EditForAssessmentForm. The grid's
	    /// double-click and a context-menu entry call this link, and the edit form uses it as a
	    /// button.
	    /// </summary>
	    public virtual ViewLinkConfiguration EditForAssessmentPeriodForm
        {
            get
            {
                ViewLinkConfiguration result = new ViewLinkConfiguration();
                result.ViewName = typeof(RegistrationView);
                result.Command = "EDIT";
                result.Label = LabelConfiguration.TextAndIcon("Edit Registration", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return result;
            }
        }
	    /// <summary>
	    /// Opens AssessmentPeriodView in new mode with every parameter ignored through the "*"
	    /// entry.
	    /// </summary>
	    public virtual ViewLinkConfiguration NewRegistrationForAssessmentPeriod
        {
            get
            {
                ViewLinkConfiguration result = new ViewLinkConfiguration();
                result.ViewName = typeof(AssessmentPeriodView);
                result.Command = "NEW";
                result.Label = LabelConfiguration.TextAndIcon("Create New Registration", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.IgnoreParameters = new List<string> {"*"};
                return result;
            }
        }
}

    // ===========================================================
    //                         FOR REGISTRATION
    // ===========================================================
    public partial class RegistrationJoinAssessmentPeriodView: CrudViewBaseSimple<RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, RegistrationJoinAssessmentPeriod.App, tw_RegistrationJoinAssessmentPeriod, Guid>
    {
        /// <summary>
        /// Grid state scoped to one registration. Rows come from App.GetByRegistrationID matched on
        /// RegistrationID, and the LayoutCommand opens ForRegistrationForm.
        /// </summary>
        public virtual StateConfiguration ForRegistration
        {
            get
            {
                StateConfiguration result = RunAdjustment(Grid);
                result.Command = "FORREGISTRATION";
                result.LayoutCommand = "FORREGISTRATIONFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(RegistrationJoinAssessmentPeriod.App), "GetByRegistrationID");
                result.OperatingOnTypeMatchPropertyName = "RegistrationID";
                List<Type> list = result.OperatingOnTypes ?? new List<Type>();
                if (!list.Contains(typeof(AssessmentPeriod))) list.Add(typeof(AssessmentPeriod));
                if (!list.Contains(typeof(Registration))) list.Add(typeof(Registration));
                return result;
            }
        }

        /// <summary>
        /// Same rewiring as the other scoped grid forms, using the registration-scoped names
        /// throughout.
        /// </summary>
        public virtual LayoutConfiguration ForRegistrationForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORREGISTRATIONFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    GridConfiguration grid = a as GridConfiguration;
                    // The registration is fixed by the scope, so its title column would repeat on
                    // every row.
                    grid.ColumnSetup.RemoveBy("RegistrationTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForRegistration";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForRegistrationForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForRegistrationForm", Title = @"Edit AssessmentPeriod" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = @"Edit Relationship to AssessmentPeriod";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForRegistration");
                if (null == layout.InitialSort) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForRegistrationForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForRegistration");
                // The label is set after the toolbar changes and replaces whatever label the base
                // layout carried.
                layout.Label = LabelConfiguration.TextOnly("Using this Registration");
                if (null != layout.BottomToolbar) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Header for NewForRegistrationForm. The bold part renders the RegistrationID value from
        /// __view, not a title.
        /// </summary>
        [TemplateField]
        public string NewForRegistrationTemplate
        {
            get
            {
				// Handlebars-style markup. Inside the with block, names resolve against the __view
				// object.
				return "<div class='tw-info-header'>Add Assessment Period to Registration <b>{{#with __view}}{{RegistrationID}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForRegistration
        {
            get
            {
                StateConfiguration result = RunAdjustment(New);
                result.Command = "NEWFORREGISTRATION";
                result.LayoutCommand = "NEWFORREGISTRATIONFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }

        /// <summary>
        /// Removes RegistrationID because the scope supplies it, puts the header first and wraps
        /// the AssessmentPeriodID field in an anchored fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForRegistrationForm
{
    get
    {
        LayoutConfiguration layout = RunAdjustment(NewForm);
        var parameterMap = new ParameterMap("PublicMessage", "AssessmentPeriodTitle");

        layout.LayoutCommand = "NEWFORREGISTRATIONFORM";
        // Uses nameof, so the field removed here follows renames of the entity property.
        layout.Items.RemoveBy(nameof(RegistrationJoinAssessmentPeriod.RegistrationID));
        layout.Label.Text = "Add Assessment Period to Registration";
        layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForRegistrationTemplate"));
        // Replaces the picker with a fieldset holding the same field at 95 percent width.
        layout.Items.ReplaceBy(x => x.PropertyName == nameof(RegistrationJoinAssessmentPeriod.AssessmentPeriodID), new FieldSetConfiguration
        {
            Label = LabelConfiguration.TextOnly("Find an existing Assessment Period or create a new one..."),
            Layout = FieldSetLayout.Anchor,
            Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto(nameof(RegistrationJoinAssessmentPeriod.AssessmentPeriodID)).
                    WithSize(SizeConfiguration.Anchor95)
            }
        });
        layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        layout.TopToolbar.SetEnter("SaveNewAndNew");
        layout.FocusPropertyName = FirstFocusableField(layout.Items);
        return layout;
    }
}

        /// <summary>
        /// Scoped delete built on the masked base Delete under its own command.
        /// </summary>
        public virtual ActionConfiguration DeleteForRegistration
        {
            get
            {
                ActionConfiguration result = RunAdjustment(Delete);
                result.Command = "DELETEFORREGISTRATION";
                result.Label.Text = "Remove";
                return result;
            }
        }

	    /// <summary>
	    /// The one scoped edit link that opens AssessmentPeriodView, the other side of the join.
	    /// The edit form's button with this name therefore edits the period.
	    /// </summary>
	    public virtual ViewLinkConfiguration EditForRegistrationForm
        {
            get
            {
                ViewLinkConfiguration result = new ViewLinkConfiguration();
                result.ViewName = typeof(AssessmentPeriodView);
                result.Command = "EDIT";
                result.Label = LabelConfiguration.TextAndIcon("Edit Assessment Period", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return result;
            }
        }
	    /// <summary>
	    /// Opens RegistrationView in new mode in its own window with all parameters ignored.
	    /// </summary>
	    public virtual ViewLinkConfiguration NewAssessmentPeriodForRegistration
        {
            get
            {
                ViewLinkConfiguration result = new ViewLinkConfiguration();
                result.ViewName = typeof(RegistrationView);
                result.Command = "NEW";
                result.Label = LabelConfiguration.TextAndIcon("Create New Assessment Period", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.IgnoreParameters = new List<string> {"*"};
                return result;
            }
        }
}

    // ===========================================================
    //                        MODIFIABLE FIELDS
    // ===========================================================
    public partial class RegistrationJoinAssessmentPeriodView: CrudViewBaseSimple<RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, RegistrationJoinAssessmentPeriod.App, tw_RegistrationJoinAssessmentPeriod, Guid>
    {
        /// <summary>
        /// Default grid columns and widths. The ID entries have width 0, and the title names come
        /// from the Full type by nameof, which yields only the name string. AdjustGridColumns later
        /// appends IsFinal, NarrativeText and CourseTitle.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns =>
            new FastColumnList
            {
                {nameof(RegistrationJoinAssessmentPeriod.RegistrationJoinAssessmentPeriodID), 0},
                {nameof(RegistrationJoinAssessmentPeriod.Full.AssessmentPeriodTitle), 120},
                {nameof(RegistrationJoinAssessmentPeriod.AssessmentPeriodID), 0},
                {nameof(RegistrationJoinAssessmentPeriod.Full.RegistrationTitle), 120},
                {nameof(RegistrationJoinAssessmentPeriod.RegistrationID), 0},
                {nameof(RegistrationJoinAssessmentPeriod.Full.AssessmentTitle), 120},
                {nameof(RegistrationJoinAssessmentPeriod.AssessmentID), 0},
                {nameof(RegistrationJoinAssessmentPeriod.Score), 120},
                {nameof(RegistrationJoinAssessmentPeriod.UnpublishedScore), 120},
                {nameof(RegistrationJoinAssessmentPeriod.PercentageEntered), 120},
            };

        /// <summary>
        /// Label for the default grid. The scoped grid forms replace it with their own.
        /// </summary>
        public override string GridLabelText => "Registration Join Assessment Periods";

        /// <summary>
        /// Ascending by assessment period title. The scoped grid forms call AdjustGridSort only
        /// when the base layout has no sort.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy { PropertyName = "AssessmentPeriodTitle", Direction = SortDirection.Asc};
        /// <summary>
        /// Title for the edit form. EditFormFields below builds that form's items.
        /// </summary>
        public override string EditFormTitle => "Edit  Assessment Period to Registration ";
        /// <summary>
        /// Needs AssessmentPeriodTitle and RegistrationTitle in the loaded data, which
        /// EditFormAdditionalDataFields guarantees.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit
            
        {
            get
            {
                return "<div style='padding: 10px;'>Assessment Period :&nbsp;&nbsp;<b>{{AssessmentPeriodTitle}}</b><br/><br/>Registration:&nbsp;&nbsp;<b>{{RegistrationTitle}}</b></div>";
            }
        }

        /// <summary>
        /// Starts from OverrideNewFormItems, or else from the adjusted new-form fields. The two key
        /// pickers are removed so the joined pair cannot be changed while editing. Insert order
        /// matters: the button row goes in at index 0 and the header then at 0, so the header ends
        /// up first and the buttons second. A 400-high tab of subviews is appended last.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                List<LayoutFieldConfiguration> fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// Both buttons need a selection and auto-select the first record.
				// EditForAssessmentPeriodForm opens RegistrationView, and EditForRegistrationForm
				// opens AssessmentPeriodView.
				fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Button("EditForAssessmentPeriodForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForRegistrationForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                }));
                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                fields.RemoveBy(nameof(RegistrationJoinAssessmentPeriod.AssessmentPeriodID));
                fields.RemoveBy(nameof(RegistrationJoinAssessmentPeriod.RegistrationID));
                // Both subviews open with the FORREGISTRATIONJOINASSESSMENTPERIOD command, and a
                // modifiable-info tab keyed by the primary key follows them.
                fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit(@"Assessment Narratives", typeof(AssessmentNarrativeView), "FORREGISTRATIONJOINASSESSMENTPERIOD"),
                        SubviewConfiguration.SimpleAsFit(@"Evaluation Matrix Item Join Registration Join Assessment Periods", typeof(EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodView), "FORREGISTRATIONJOINASSESSMENTPERIOD"),
                        GetModifiableTab(nameof(RegistrationJoinAssessmentPeriod.RegistrationJoinAssessmentPeriodID)),
                    },
                });
                return fields;
            }
        }

        /// <summary>
        /// Copies the new-form fields into a list and adds each audit and title field only if it is
        /// absent, so nothing is duplicated. With the array declared below,
        /// ["RegistrationJoinAssessmentPeriodID"] grows to 8 names: the key, Created, CreatedBy,
        /// Modified, ModifiedBy and the three titles.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                string[] fields = NewFormAdditionalDataFields;
                var list = fields.ToList();
                if (!list.Contains(nameof(RegistrationJoinAssessmentPeriod.Created))) list.Add(nameof(RegistrationJoinAssessmentPeriod.Created));
                if (!list.Contains(nameof(RegistrationJoinAssessmentPeriod.CreatedBy))) list.Add(nameof(RegistrationJoinAssessmentPeriod.CreatedBy));
                if (!list.Contains(nameof(RegistrationJoinAssessmentPeriod.Modified))) list.Add(nameof(RegistrationJoinAssessmentPeriod.Modified));
                if (!list.Contains(nameof(RegistrationJoinAssessmentPeriod.ModifiedBy))) list.Add(nameof(RegistrationJoinAssessmentPeriod.ModifiedBy));
				if (!list.Contains(nameof(RegistrationJoinAssessmentPeriod.Full.AssessmentPeriodTitle))) list.Add(nameof(RegistrationJoinAssessmentPeriod.Full.AssessmentPeriodTitle));
				if (!list.Contains(nameof(RegistrationJoinAssessmentPeriod.Full.RegistrationTitle))) list.Add(nameof(RegistrationJoinAssessmentPeriod.Full.RegistrationTitle));
				if (!list.Contains(nameof(RegistrationJoinAssessmentPeriod.Full.AssessmentTitle))) list.Add(nameof(RegistrationJoinAssessmentPeriod.Full.AssessmentTitle));
                fields = list.ToArray();
                return fields;
            }
        }

        // FORM TITLE
        public override string NewFormTitle => "Add  Assessment Period to Registration ";
        /// <summary>
        /// Six fields for a new record. Each scoped new form removes the one key its parent
        /// supplies, and EditFormFields removes both period and registration.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
        {
            FieldConfiguration.Auto(nameof(RegistrationJoinAssessmentPeriod.AssessmentPeriodID)),
            FieldConfiguration.Auto(nameof(RegistrationJoinAssessmentPeriod.RegistrationID)),
            FieldConfiguration.Auto(nameof(RegistrationJoinAssessmentPeriod.AssessmentID)),
            FieldConfiguration.Auto(nameof(RegistrationJoinAssessmentPeriod.Score)),
            FieldConfiguration.Auto(nameof(RegistrationJoinAssessmentPeriod.UnpublishedScore)),
            FieldConfiguration.Auto(nameof(RegistrationJoinAssessmentPeriod.PercentageEntered)),
        };
        /// <summary>
        /// Keeps the primary key in the new form's data even though it is not a visible field.
        /// </summary>
        public override string[] NewFormAdditionalDataFields  => new[]{nameof(RegistrationJoinAssessmentPeriod.RegistrationJoinAssessmentPeriodID)};
        public override LabelConfiguration DeleteLabel => LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
        /// <summary>
        /// Every scoped delete is built from this property, so the "Removing..." mask set here
        /// reaches all of them.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                ActionConfiguration result = base.Delete;
                result.Mask = "Removing...";
                return result;
            }
        }
    }

    // ===========================================================
    //                       INNER CLASS NICEVIEW
    // ===========================================================
    public partial class RegistrationJoinAssessmentPeriodView
    {
        /// <summary>
        /// Subclass of the whole view, so it inherits every state and layout above. StudentTitle is
        /// redeclared with only the DataField attribute, which hides the outer property.
        /// </summary>
        public class NiceView: RegistrationJoinAssessmentPeriodView
        {
            [DataField]
            public string StudentTitle { get; set; }
            /// <summary>
            /// Pairs the LISTFORSTUDENT command with the layout whose LayoutCommand is
            /// LISTFORSTUDENTFORM, declared as ListForStudentForm.
            /// </summary>
            public StateConfiguration ListForStudent
            {
                get
                {
                    StateConfiguration result = new StateConfiguration();
                    result.Command = "LISTFORSTUDENT";
                    result.LayoutCommand = "LISTFORSTUDENTFORM";
                    result.Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return null;
                    });
                    return result;
                }
            }

            /// <summary>
            /// Doubled braces are escapes in the interpolated string, so it yields
            /// "&lt;h3&gt;{{StudentTitle}}&lt;/h3&gt;", a template that renders the StudentTitle
            /// data field.
            /// </summary>
            [TemplateField]
            public string StudentHeader
            {
                get
                {
                    return $"<h3>{{{{{nameof(StudentTitle)}}}}}</h3>";
                }
            }

            /// <summary>
            /// Starts from EditForm but replaces all its items. None of the EditFormFields content
            /// survives; only the student header, the AssessmentPeriodID field with its own label
            /// and a tab embedding NiceView under the EDIT command remain.
            /// </summary>
            public LayoutConfiguration FullAssessmentForm
            {
                get
                {
                    LayoutConfiguration form = EditForm;
                    form.LayoutCommand = "FULLASSESSMENTFORM";
                    form.Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("StudentHeader"),
                        FieldConfiguration.Auto(nameof(RegistrationJoinAssessmentPeriod.AssessmentPeriodID), "Viewing Assessment Period"),
                        new TabConfiguration
                        {
                            Items = new List<LayoutFieldConfiguration>
                            {
                                SubviewConfiguration.SimpleAsFit("Assessment and Narrative", typeof(NiceView), "EDIT"),
                            }
                        },
                    };
                    return form;
                }
            }
            /// <summary>
            /// A minimal form that loads only RegistrationID and shows it in a text box. Its
            /// LayoutCommand matches the one set by ListForStudent.
            /// </summary>
            public LayoutConfiguration ListForStudentForm
            {
                get
                {
                    FormConfiguration result = new FormConfiguration();
                    result.LayoutCommand = "LISTFORSTUDENTFORM";
                    result.DataFields = new List<string> { "RegistrationID" };
                    result.Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TextBox("RegistrationID"),
                    };
                    return result;
                }
            }
        }
    }
}
