/*
 * Defines the admin view for gradebook student progress snapshots. It covers the record's data
 * fields, the default grid, and the new and edit forms, with course-scoped and
 * assessment-period-scoped variants of each. A NiceView subclass adds the portal, guardian,
 * student and apply-to-assessments screens. Each screen is a StateConfiguration (command, data
 * method, LayoutCommand) paired with a LayoutConfiguration whose LayoutCommand string matches, so
 * the two strings must change together. Scoped and portal variants are built by taking an earlier
 * state or layout and renaming commands, menu entries and toolbar items, so each step depends on
 * names set by the step before it. In the portal, a user picks a selection mode, runs DoSearch to
 * refresh the Registrations subview and saves with SaveNewFull; ApplyToAssessments then loads a
 * snapshot, lists per-student assessments for a chosen period and writes them back through Apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Binds the view to the GradebookStudentProgress entity, its Full and App types, the
    /// tw_GradebookStudentProgress table type and a Guid key. The attribute lists on the properties
    /// below mark each field as required, sortable, searchable, hidden or disabled, and give its
    /// display name and new-record default.
    /// </summary>
    public class GradebookStudentProgressView
      : CrudViewBaseSimple<GradebookStudentProgress,
          GradebookStudentProgress.Full,
          GradebookStudentProgress.App,
          tw_GradebookStudentProgress, Guid>
    {
        /// <summary>
        /// The primary key is filled with a new sequential ID when a record is created and is
        /// hidden and disabled, so it is never typed by a user. NewFormAdditionalDataFields still
        /// sends it with the form data.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewSequentialID)]
        [IsRequired]
        [NiceName("Gradebook Student Progress")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid GradebookStudentProgressID { get; set; }

        /// <summary>
        /// Required course link. The picklist offers courses, and the ForeignKey attribute names
        /// the course Title as the text that fills CourseTitle. The course-scoped new and edit
        /// forms remove this field by name, since ForCourse matches records on CourseID.
        /// </summary>
        [PicklistField(PicklistName = typeof(Course.CoursePickList), Mode = PicklistMode.ForeignKeyPicklist)]
        [ForeignKey(typeof(Course), "Title", "CourseTitle", "Course")]
        [IsRequired]
        [NiceName("Course")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid CourseID { get; set; }

        /// <summary>
        /// Display text paired with CourseID. ForCourseForm drops its grid column, and
        /// EditFormAdditionalDataFields adds it so edit forms receive it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Course")]
        public string CourseTitle { get; set; }

        /// <summary>
        /// Optional assessment-period link. Unlike CourseID it is nullable and not required, and
        /// its ForeignKey passes null where CourseID passes a title property.
        /// </summary>
        [PicklistField(PicklistName = typeof(CourseJoinAssessmentPeriod.CourseJoinAssessmentPeriodPickList), Mode = PicklistMode.ForeignKeyPicklist)]
        [ForeignKey(typeof(CourseJoinAssessmentPeriod), null, "CourseJoinAssessmentPeriodTitle", "Assessment Period")]
        [NiceName("Assessment Period")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? CourseJoinAssessmentPeriodID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Assessment Period")]
        public string CourseJoinAssessmentPeriodTitle { get; set; }

        /// <summary>
        /// Required and limited to 100 characters, yet a new record starts with an empty string, so
        /// the new form opens with this field blank.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Defaults to true on new records, so a snapshot is marked for release unless the box is
        /// cleared. It is shown as Yes or No.
        /// </summary>
        [IsRequired]
        [NiceName("Release To Parents/Students")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual Boolean ReleaseToParents { get; set; }

        /// <summary>
        /// Stored as a string of up to 50 characters rather than a DateTime. NiceView's edit form
        /// renders it through a date template, and the snapshot screens sort on it.
        /// </summary>
        [IsRequired]
        [NiceName("As Of Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string AsOfDate { get; set; }

        /// <summary>
        /// Created and Modified both start as the current timestamp and are disabled in forms. The
        /// CreatedBy and ModifiedBy fields beside them are nullable and have no default here.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.SetToTimestamp)]
        public virtual System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.SetToTimestamp)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #region Views

        #region ForCourse

        /// <summary>
        /// Lists progress records for one course. It takes the standard grid state, swaps in
        /// GradebookStudentProgress.App.GetByCourseID as the data method and matches on CourseID.
        /// Its LayoutCommand must equal the one ForCourseForm sets, and NiceView builds
        /// ForCourseForPortal on top of this property.
        /// </summary>
        public virtual StateConfiguration ForCourse
        {
            get
            {
                StateConfiguration state = RunAdjustment(Grid);
                state.Command = "FORCOURSE";
                state.LayoutCommand = "FORCOURSEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgress.App), "GetByCourseID");
                state.OperatingOnTypeMatchPropertyName = "CourseID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForCourseForm
        {
            get
            {
                // Starts from the standard grid layout and rewires it for the course-scoped
                // screen. NiceView.ForCourseForPortalForm starts from this result and expects the
                // toolbar item renamed to NewForCourse below.
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORCOURSEFORM";
                // For the grid item, drops the CourseTitle column and points the Delete menu entry
                // at DeleteForCourse, titled Remove. Double-click opens EditForCourse. A new "Edit
                // " entry is inserted after the existing Edit entry, and that original entry is
                // then retitled "Edit Relationship to ". The inserted entry has PropertyName
                // EditForCourse, so the later match on "Edit" does not touch it.
                layout.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var g = a as GridConfiguration;
                        g.ColumnSetup.RemoveBy("CourseTitle");
                        g.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForCourse";
                                x.Title = "Remove";
                                return x;
                            });
                        g.DoubleClickPropertyName = "EditForCourse";
                        g.ContextMenu.InsertAfter(
                            x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration()
                            {
                                PropertyName = "EditForCourse",
                                Title = "Edit "
                            });
                        g.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Edit",
                            x =>
                            {
                                x.Title = "Edit Relationship to ";
                                return x;
                            });
                        return g;
                    }
                );
                // Routes the toolbar New and Delete buttons to the course-scoped states. A default
                // sort is applied only when the base layout has none, and any Tree button on the
                // bottom toolbar is removed.
                layout.TopToolbar.ChangePropertyName("New", "NewForCourse");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForCourse");
                layout.Label = LabelConfiguration.TextOnly("Gradebook Student Progresses");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header placed first in NewForCourseForm; the handlebars block reads Title inside the
        /// __view block.
        /// </summary>
        [TemplateField]
        public string NewForCourseTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Gradebook Student Progress to Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Copies the standard New state and points it at NEWFORCOURSEFORM, with an add-new icon
        /// and no label text.
        /// </summary>
        public virtual StateConfiguration NewForCourse
        {
            get
            {
                StateConfiguration state = RunAdjustment(New);
                state.Command = "NEWFORCOURSE";
                state.LayoutCommand = "NEWFORCOURSEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
         	}
        }

        public virtual LayoutConfiguration NewForCourseForm
        {
            get
            {
                // Builds on the standard new form. CourseID is removed and the header template is
                // inserted at position 0. SaveNewAndContinue becomes SaveNewAndNew, which Enter
                // also triggers, so several records can be added in a row.
                LayoutConfiguration layout = RunAdjustment(NewForm);
                var gradebookStudentProgressPicklist = new ParameterMap("GradebookStudentProgressTitle", "GradebookStudentProgressTitle");
                layout.LayoutCommand = "NEWFORCOURSEFORM";
                layout.Items.RemoveBy("CourseID");
                layout.Label.Text = "Add Gradebook Student Progress to Course";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "GradebookStudentProgressID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Gradebook Student Progress or create a new one..."),
                    Layout = FieldSetLayout.ThreeColumn,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("GradebookStudentProgressID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Copies Edit. Because Edit is virtual, when this runs on a NiceView it starts from
        /// NiceView.Edit, whose SecureWith has been cleared.
        /// </summary>
        public virtual StateConfiguration EditForCourse
        {
            get
            {
                StateConfiguration state = RunAdjustment(Edit);
                state.Command = "EDITFORCOURSE";
                state.LayoutCommand = "EDITFORCOURSEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
         	}
        }

        public virtual LayoutConfiguration EditForCourseForm
        {
            get
            {
                // EditForm is virtual too, so on a NiceView the items come from NiceView.EditForm.
                // CourseID is then removed by name and the first focusable field is marked.
                LayoutConfiguration layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORCOURSEFORM";
                layout.Items.RemoveBy("CourseID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForCourse
        {
            get
            {
                // Copies Delete (NiceView's override when run on a NiceView) and relabels it
                // Remove. The menu entry and toolbar button set up in ForCourseForm point here.
                ActionConfiguration action = RunAdjustment(Delete);
                action.Command = "DELETEFORCOURSE";
                action.Label.Text = "Remove";
                return action;
            }
        }
        #endregion
        #region ForCourseJoinAssessmentPeriod

        /// <summary>
        /// Mirrors ForCourse for an assessment period. GetByCourseJoinAssessmentPeriodID loads the
        /// records and CourseJoinAssessmentPeriodID is the match property. The commands in this
        /// region differ from the course ones only by name, so the same state-to-layout pairing
        /// rule holds.
        /// </summary>
        public virtual StateConfiguration ForCourseJoinAssessmentPeriod
        {
            get
            {
                StateConfiguration state = RunAdjustment(Grid);
                state.Command = "FORCOURSEJOINASSESSMENTPERIOD";
                state.LayoutCommand = "FORCOURSEJOINASSESSMENTPERIODFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgress.App), "GetByCourseJoinAssessmentPeriodID");
                state.OperatingOnTypeMatchPropertyName = "CourseJoinAssessmentPeriodID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForCourseJoinAssessmentPeriodForm
        {
            get
            {
                // Same rewiring as ForCourseForm, using the period-scoped command names and
                // dropping the CourseJoinAssessmentPeriodTitle column instead of CourseTitle.
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORCOURSEJOINASSESSMENTPERIODFORM";
                layout.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var g = a as GridConfiguration;
                        g.ColumnSetup.RemoveBy("CourseJoinAssessmentPeriodTitle");
                        g.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForCourseJoinAssessmentPeriod";
                                x.Title = "Remove";
                                return x;
                            });
                        g.DoubleClickPropertyName = "EditForCourseJoinAssessmentPeriod";
                        g.ContextMenu.InsertAfter(
                            x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration()
                            {
                                PropertyName = "EditForCourseJoinAssessmentPeriod",
                                Title = "Edit "
                            });
                        g.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Edit",
                            x =>
                            {
                                x.Title = "Edit Relationship to ";
                                return x;
                            });
                        return g;
                    }
                );
                layout.TopToolbar.ChangePropertyName("New", "NewForCourseJoinAssessmentPeriod");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForCourseJoinAssessmentPeriod");
                layout.Label = LabelConfiguration.TextOnly("Gradebook Student Progresses");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        [TemplateField]
        public string NewForCourseJoinAssessmentPeriodTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Gradebook Student Progress to Course Join Assessment Period <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForCourseJoinAssessmentPeriod
        {
            get
            {
                // Copies New for the period-scoped screen, with the add-new icon and no label
                // text.
                StateConfiguration state = RunAdjustment(New);
                state.Command = "NEWFORCOURSEJOINASSESSMENTPERIOD";
                state.LayoutCommand = "NEWFORCOURSEJOINASSESSMENTPERIODFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
         	}
        }

        public virtual LayoutConfiguration NewForCourseJoinAssessmentPeriodForm
        {
            get
            {
                // As NewForCourseForm, but removes CourseJoinAssessmentPeriodID and inserts the
                // period header template at the top.
                LayoutConfiguration layout = RunAdjustment(NewForm);
                var gradebookStudentProgressPicklist = new ParameterMap("GradebookStudentProgressTitle", "GradebookStudentProgressTitle");
                layout.LayoutCommand = "NEWFORCOURSEJOINASSESSMENTPERIODFORM";
                layout.Items.RemoveBy("CourseJoinAssessmentPeriodID");
                layout.Label.Text = "Add Gradebook Student Progress to Course Join Assessment Period";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseJoinAssessmentPeriodTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "GradebookStudentProgressID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Gradebook Student Progress or create a new one..."),
                    Layout = FieldSetLayout.ThreeColumn,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("GradebookStudentProgressID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual StateConfiguration EditForCourseJoinAssessmentPeriod
        {
            get
            {
                // Copies Edit, so on a NiceView it also starts from the override with SecureWith
                // cleared.
                StateConfiguration state = RunAdjustment(Edit);
                state.Command = "EDITFORCOURSEJOINASSESSMENTPERIOD";
                state.LayoutCommand = "EDITFORCOURSEJOINASSESSMENTPERIODFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
         	}
        }

        public virtual LayoutConfiguration EditForCourseJoinAssessmentPeriodForm
        {
            get
            {
                // Removes CourseJoinAssessmentPeriodID from whichever EditForm applies and marks
                // the first focusable field.
                LayoutConfiguration layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORCOURSEJOINASSESSMENTPERIODFORM";
                layout.Items.RemoveBy("CourseJoinAssessmentPeriodID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForCourseJoinAssessmentPeriod
        {
            get
            {
                // Relabels the inherited Delete as Remove for the period-scoped grid.
                ActionConfiguration action = RunAdjustment(Delete);
                action.Command = "DELETEFORCOURSEJOINASSESSMENTPERIOD";
                action.Label.Text = "Remove";
                return action;
            }
        }
        #endregion
        #region Grid

        /// <summary>
        /// Gets columns to use for the default Grid View
        /// [PropertyName, Width]
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Lists the columns in display order with their widths. Each ID column comes right
                // after its title column, with width 0. The scoped layouts remove CourseTitle and
                // CourseJoinAssessmentPeriodTitle by name, so renaming them here means updating
                // those calls.
                var columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("GradebookStudentProgressID", 0);
                columns.Add("CourseTitle", 120);
                columns.Add("CourseID", 0);
                columns.Add("CourseJoinAssessmentPeriodTitle", 120);
                columns.Add("CourseJoinAssessmentPeriodID", 0);
                columns.Add("ReleaseToParents", 144);
                columns.Add("AsOfDate", 120);
                return columns;
            }
        }

        /// <summary>
        /// Gets the label to use for the Grid View
        /// </summary>
        public override string GridLabelText { get { return "Gradebook Student Progresses"; } }

        /// <summary>
        /// Gets the Initial Sort to use for the Grid View
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending }; } }
        #endregion

        #region EditForm
        public override string EditFormTitle { get { return "Edit Gradebook Student Progress: {{Title}}"; } }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Reuses the new-form field list: OverrideNewFormItems when set, otherwise the
                // adjusted NewFormFields. It then appends a tab holding the item and category
                // subviews, both opened with FORGRADEBOOKSTUDENTPROGRESS, plus the modifiable tab
                // keyed on the record ID. Because new and edit share the list, a field added to
                // NewFormFields also appears when editing.
                var edit = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                edit.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Gradebook Student Progress Items", typeof(GradebookStudentProgressItemView), "FORGRADEBOOKSTUDENTPROGRESS"),
                        SubviewConfiguration.SimpleAsFit("Gradebook Student Progress Categories", typeof(GradebookStudentProgressCategoryView), "FORGRADEBOOKSTUDENTPROGRESS"),
                        GetModifiableTab("GradebookStudentProgressID")
                    }
                });
                return edit;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Extends the new-form extras with the audit fields and both title fields,
                // skipping any already present. NewFormAdditionalDataFields currently has one
                // entry, so the result has seven names: GradebookStudentProgressID, Created,
                // CreatedBy, Modified, ModifiedBy, CourseTitle and
                // CourseJoinAssessmentPeriodTitle.
                var items = NewFormAdditionalDataFields;
                var list = items.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("CourseTitle")) list.Add("CourseTitle");
                if (!list.Contains("CourseJoinAssessmentPeriodTitle")) list.Add("CourseJoinAssessmentPeriodTitle");
                items = list.ToArray();
                return items;
            }
        }
        #endregion

        #region NewForm

        public override string NewFormTitle{get{return "Add Gradebook Student Progress";}}

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Five editable fields in form order. The scoped new forms remove CourseID or
                // CourseJoinAssessmentPeriodID from this list by name, and EditFormFields builds
                // on it.
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("CourseID"),
                    FieldConfiguration.Auto("CourseJoinAssessmentPeriodID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("ReleaseToParents"),
                    FieldConfiguration.Auto("AsOfDate")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Sends the hidden primary key with the form data even though it is not a visible
                // field.
                return new string[]
                {
                    "GradebookStudentProgressID"
                };
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// Adds computed and read-only data fields for the portal, guardian, student and snapshot
        /// screens. Most of its layouts are built from scratch rather than adjusted. It overrides
        /// Edit, Delete, EditForm and CourseJoinAssessmentPeriodID, and because those members are
        /// virtual, the inherited course- and period-scoped states pick up the overrides.
        /// </summary>
        public class NiceView : GradebookStudentProgressView
        {
            /// <summary>
            /// The templates compare this to 'LetterGrade' and 'Percentage' to choose which
            /// assessment input and text to show.
            /// </summary>
            [DataField]
            public string AssessmentEntryType { get; set; }

            /// <summary>
            /// Raw percentage edited in AssessmentsForm, which allows no negatives and up to four
            /// decimal places; PercentageEnteredFormatted shows it.
            /// </summary>
            [DataField]
            public Decimal? PercentageEntered { get; set; }

            [DataField]
            [NiceName("Percentage")]
            public string PercentageEnteredFormatted {
                get
                {
                    // Reads PercentageEntered from the transform object rather than from this
                    // instance's property. A value is passed to
                    // TextHelper.FormatDecimalToTwoPlaces and suffixed with '%', and null gives
                    // "none entered".
                    Decimal? percent = GetFromTransformObject<Decimal?>("PercentageEntered");
                    if(percent.HasValue)
                    {
                        return TextHelper.FormatDecimalToTwoPlaces(percent.Value) + "%";
                    }
                    return "none entered";
                }
            }

            /// <summary>
            /// The getter always returns "Whole Term" and the setter discards input, so any read of
            /// this property yields "Whole Term". NewForCourseForPortalForm's data-aware fields
            /// compare SelectOption with "Date Range" and "Grading Period".
            /// </summary>
            [DataField]
            public string SelectOption { get { return "Whole Term"; } set { } }

            [DataField]
            public Object[] Plot  { get; set; }

            /// <summary>
            /// Date range bounds. SaveNewFull reads StartDate and EndDate as strings from the
            /// posted parameters, not through these properties.
            /// </summary>
            [DataField]
            [NiceName("Start Date")]
            public DateTime? StartDate { get; set; }

            [DataField]
            [NiceName("Term")]
            public string TermTitle { get; set; }

            [DataField]
            [NiceName("End Date")]
            public DateTime? EndDate { get; set; }
            /// <summary>
            /// Period chosen in ApplyToAssessmentsForm; the Assessments state and Apply both read
            /// it from the posted parameters.
            /// </summary>
            [DataField]
            [NiceName("Choose the Assessment Period to apply these Grades to")]
            public Guid? AssessmentPeriodID { get; set; }

            /// <summary>
            /// Letter-grade assessment picked per student in AssessmentsForm when overrides are
            /// allowed.
            /// </summary>
            [DataField]
            [NiceName("Assessment")]
            public Guid? AssessmentID { get; set; }

            /// <summary>
            /// Overrides the base property to give it the prompt shown when choosing the period
            /// grades apply to.
            /// </summary>
            [DataField]
            [NiceName("Choose the Assessment Period to apply these Grades to")]
            public override Guid? CourseJoinAssessmentPeriodID { get; set; }

            [DataField]
            public string RegistrationTitle  { get; set; }

            [DataField]
            public string AssessmentTitle  { get; set; }

            /// <summary>
            /// Declares a new CourseTitle that hides the base property of the same name instead of
            /// overriding it. Code holding a NiceView and code holding the base type therefore
            /// reach different properties.
            /// </summary>
            [DataField]
            [NiceName("Course")]
            [Sortable]
            [Searchable]
            public string CourseTitle { get; set; }

            [DataField]
            public Guid StudentID { get; set; }

            [DataField]
            [Searchable]
            [Sortable]
            [NiceName("Student")]
            public string StudentTitle { get; set; }

            [DataField]
            [NiceName("Latest Grade")]
            public string LatestGrade { get; set; }

            /// <summary>
            /// Summary values shown as columns in the guardian and student grids.
            /// </summary>
            [DataField]
            [NiceName("Snapshots Available")]
            public int NumberOfSnapshots { get; set; }

            [DataField]
            [NiceName("Latest Snapshot")]
            public string LatestSnapshotTitle { get; set; }

            /// <summary>
            /// Posted by the snapshots grid row and required by StudentSnapshotDetail.
            /// </summary>
            [DataField]
            public Guid? GradebookStudentProgressItemID { get; set; }

            /// <summary>
            /// Per-category breakdown rendered by the nested inline lists in
            /// StudentSnapshotDetailForm.
            /// </summary>
            [DataField]
            public List<EOSGradebookCategory> Categories { get; set; }

            /// <summary>
            /// Set by StudentSnapshotDetail only when a period ID is posted; the detail templates
            /// prefix it to the category and overall lines.
            /// </summary>
            [DataField]
            public string SnapshotPeriodTitle { get; set; }

            public StateConfiguration ForGuardian 
            {
                get 
                {
                    // Built from a fresh StateConfiguration rather than an adjusted base state, so
                    // it carries only what is set here: the guardian data method and its layout
                    // pairing.
                    var state = new StateConfiguration();
                    state.Command = "FORGUARDIAN";
                    state.LayoutCommand = "FORGUARDIANFORM";
                    state.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgress.App), "GetCurrentForGuardian");
                    return state;
                }
            }

            public StateConfiguration ForStudent 
            {
                get 
                {
                    // Same shape as ForGuardian, loading through GetCurrentForStudent into
                    // ForStudentForm.
                    var state = new StateConfiguration();
                    state.Command = "FORSTUDENT";
                    state.LayoutCommand = "FORSTUDENTFORM";
                    state.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgress.App), "GetCurrentForStudent");
                    return state;
                }
            }

            public StateConfiguration ForCourseForPortalPast
            {
                get
                {
                    // Chains on ForCourseForPortal, which itself chains on ForCourse, so it keeps
                    // GetByCourseID and the CourseID match. Only the commands change, and
                    // SecureWith is cleared again.
                    var state = ForCourseForPortal;
                    state.SecureWith = null;
                    state.Command = "FORCOURSEFORPORTALPAST";
                    state.LayoutCommand = "FORCOURSEFORPORTALPASTFORM";
                    return state;
                }
            }

            public StateConfiguration ForCourseForPortal
            {
                get
                {
                    // Takes the inherited ForCourse state and clears its SecureWith before
                    // renaming the commands to the portal pair.
                    var state = ForCourse;
                    state.SecureWith = null;
                    state.Command = "FORCOURSEFORPORTAL";
                    state.LayoutCommand = "FORCOURSEFORPORTALFORM";
                    return state;
                }
            }

            public StateConfiguration NewForCourseForPortal
            {
                get
                {
                    // Opens the snapshot creation form, filled with data from
                    // GradebookStudentProgress.App.NewFullForCourse.
                    var state = new StateConfiguration();
                    state.Command = "NEWFORCOURSEFORPORTAL";
                    state.LayoutCommand = "NEWFORCOURSEFORPORTALFORM";
                    state.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");
                    state.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgress.App), "NewFullForCourse");
                    return state;
                }
            }

            public StateConfiguration ApplyToAssessments
            {
                get
                {
                    // Needs a selected row. The row's GradebookStudentProgressID is passed as
                    // PrimaryKeyID to GetFull, whose result fills ApplyToAssessmentsForm.
                    // ForCourseForPortalForm adds this button, and the past variant removes it
                    // again.
                    var state = new StateConfiguration();
                    state.Command = "APPLYTOASSESSMENTS";
                    state.LayoutCommand = "APPLYTOASSESSMENTSFORM";
                    state.Label = LabelConfiguration.TextAndIcon("Apply To Student Report (Use Caution)", "tw-icon-apply");
                    state.Selection = SelectionConfiguration.RequiredAndEnableOn();
                    state.ParameterMapping = new ParameterMap("GradebookStudentProgressID", "PrimaryKeyID");
                    state.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgress.App), "GetFull");
                    return state;
                }
            }
            public StateConfiguration Assessments
            {
                get
                {
                    var state = new StateConfiguration();
                    state.Command = "ASSESSMENTS";
                    state.LayoutCommand = "ASSESSMENTSFORM";
                    state.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                    {
                        // Feeds the Assessments subview of ApplyToAssessmentsForm. Both IDs must
                        // be present; if either is missing, for example before a period is picked,
                        // it returns null instead of calling GetAssessments.
                        var gradebookStudentProgressID = p.GetValueOr<Guid?>("GradebookStudentProgressID", null);
                        if (!gradebookStudentProgressID.HasValue) return null;
                        var assessmentPeriodId = p.GetValueOr<Guid?>("AssessmentPeriodID", null);
                        if (!assessmentPeriodId.HasValue) return null;
                        return GradebookStudentProgress.App.GetAssessments(gradebookStudentProgressID.Value, assessmentPeriodId.Value);
                    });
                 	return state;
                }
            }

            public StateConfiguration StudentCourseSnapshots
            {
                get
                {
                    // Opened from the guardian and student grids by double-click or the View All
                    // button. It needs a selected row and loads that row's snapshots through
                    // GetByCourseAndRegistration.
                    var state = new StateConfiguration();
                    state.Command = "STUDENTCOURSESNAPSHOTS";
                    state.LayoutCommand = "STUDENTCOURSESNAPSHOTSFORM";
                    state.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgress.App), "GetByCourseAndRegistration");
                    state.Selection = SelectionConfiguration.IsRequired();
                    state.Label = LabelConfiguration.TextOnly("View All");
                    return state;
                }
            }

            public override StateConfiguration Edit
            {
                get
                {
                    // Clears SecureWith on the inherited edit state. EditForCourse and its period
                    // variant start from this state when run on a NiceView.
                    var state = base.Edit;
                    state.SecureWith = null;
                    return state;
                }
            }

            public StateConfiguration StudentSnapshotDetail
            {
                get 
                {
                    var state = new StateConfiguration();
                    state.Command = "STUDENTSNAPSHOTDETAIL";
                    state.LayoutCommand = "STUDENTSNAPSHOTDETAILFORM";
                    state.Selection = SelectionConfiguration.RequiredAndEnableOn();
                    state.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                    {
                        // The item ID is mandatory; without it the method throws. With a
                        // CourseJoinAssessmentPeriodID, GetFullStudentDetailWithAssessmentPeriod
                        // is called with that period, and SnapshotPeriodTitle is set from the
                        // posted title, falling back to "Selected Assessment Period". Without one,
                        // GetFullStudentDetail's result is returned unchanged.
                        var gradebookStudentProgressItemID = p.GetValueOr<Guid?>("GradebookStudentProgressItemID", null);
                        if (!gradebookStudentProgressItemID.HasValue) throw new Exception("GradebookStudentProgressItemID required");
                        var aspID = p.GetValueOr<Guid?>("CourseJoinAssessmentPeriodID", null);
                        if (aspID.HasValue)
                        {
                            var title = p.GetValueOr<string>("CourseJoinAssessmentPeriodTitle", "Selected Assessment Period");
                            var data = GradebookStudentProgressItem.App.GetFullStudentDetailWithAssessmentPeriod(gradebookStudentProgressItemID.Value, aspID.Value);
                            data.SnapshotPeriodTitle = title;
                            return data;
                        }
                        else
                        {
                            var data = GradebookStudentProgressItem.App.GetFullStudentDetail(gradebookStudentProgressItemID.Value);
                            return data;
                        }
                    });
                    state.Label = LabelConfiguration.TextOnly("View Details");
                    return state;
                }
            }

            public ActionConfiguration DoSearch
            {
                get 
                {
                    // Has no method of its own. It auto-selects the first row if none is selected,
                    // masks the form while running and refreshes the Registrations subview, which
                    // is the Students list in NewForCourseForPortalForm.
                    var state = new ActionConfiguration();
                    state.Command = "DOSEARCH";
                    state.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                    state.Label = LabelConfiguration.TextAndIcon("Apply Selection & Refresh Student List", "tw-icon-advanced");
                    state.Mask = "Searching Students...";
                    state.RefreshSubViewPropertyNames = new List<string>() { "Registrations" };
                    return state;
                }
            }
            public ActionConfiguration SaveNewFull
            {
                get 
                {
                    // After the method runs, it closes the form, resets the dirty state and flags
                    // GradebookStudentProgress data as changed.
                    var state = new ActionConfiguration();
                    state.Command = "SAVENEWFULL";
                    state.Label = LabelConfiguration.TextAndIcon("Save Snapshot", "tw-icon-saveandclose");
                    state.Close = true;
                    state.ResetDirty = true;
                    state.CausesDataChange = true;
                    state.OperatingOnTypes = new List<Type>() {typeof(GradebookStudentProgress)};
                    state.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                    state.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) => 
                    {
                        // Builds a new record from every posted value, then reads the date strings
                        // and the Registrations subview separately. If Registrations cannot be
                        // read as a list, the catch reads it as one item and saves a one-element
                        // list; if it is absent, the default empty list is used. All four values
                        // go to UpdateNewFull, whose result is returned.
                        var gspToAdd = new GradebookStudentProgress();
                        gspToAdd.ApplyDictionary(p);
                        var startDate = p.GetValueOr<string>("StartDate", null);
                        var endDate = p.GetValueOr<string>("EndDate", null);
                        var registrations = new List<GradebookStudentProgressItem>();
                        try
                        {
                            registrations = p.GetValueOr<List<GradebookStudentProgressItem>>("Registrations", new List<GradebookStudentProgressItem>());
                        }
                        catch
                        {
                            var g = p.GetValueOr<GradebookStudentProgressItem>("Registrations", new GradebookStudentProgressItem());
                            registrations.Add(g);
                        }
                        return GradebookStudentProgress.App.UpdateNewFull(gspToAdd, registrations, startDate, endDate);
                    });
                    return state;
                }
            }
            public ActionConfiguration Apply
            {
                get
                {
                    // Writes grades back as assessments. It closes the form, resets the dirty
                    // state and flags AssessmentNarrative as changed.
                    var state = new ActionConfiguration();
                    state.Command = "APPLY";
                    state.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                    state.Label = LabelConfiguration.TextAndIcon("Apply", "tw-icon-saveandclose");
                    state.Close = true;
                    state.ResetDirty = true;
                    state.CausesDataChange = true;
                    state.OperatingOnTypes = new List<Type>() {typeof(AssessmentNarrative)};
                    state.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                    {
                        // Always recomputes the whole-term grades from the posted snapshot and
                        // period IDs, with Guid.Empty as the default for a missing one. It
                        // separately reads the edited Assessments subview, and if reading it as a
                        // list throws, it falls back to reading a single item.
                        var assessmentsToAdd = new List<RegistrationJoinAssessmentPeriod>();
                        var wholeTermGrades = GradebookStudentProgress.App.GetAssessments(p.GetValueOr<Guid>("GradebookStudentProgressID", Guid.Empty), p.GetValueOr<Guid>("AssessmentPeriodID", Guid.Empty));
                        List<RegistrationJoinAssessmentPeriod.Full> grades = null;
                        try
                        {
                            grades = p.GetValueOr<List<RegistrationJoinAssessmentPeriod.Full>>("Assessments", null);
                        }
                        catch
                        {
                            if (grades == null)
                            {
                                grades = new List<RegistrationJoinAssessmentPeriod.Full>();
                                var g = p.GetValueOr<RegistrationJoinAssessmentPeriod.Full>("Assessments", null);
                                if (g != null) grades.Add(g);
                            }
                        }
                        // With AllowAssessmentOverride on, the user's edited rows are saved; with
                        // it off, the recomputed rows are saved and edits are ignored, matching
                        // the read-only rows AssessmentsForm shows then. Each row is copied into a
                        // new RegistrationJoinAssessmentPeriod through a ParameterDictionary. A
                        // null list adds nothing, so an empty list reaches UpdateQuickAssessments.
                        var gradesToTransform = ClientSettingBase<Boolean, Platform.Application.ClientSettings.AllowAssessmentOverride>.GetValue() ? grades : wholeTermGrades;
                        if (gradesToTransform != null)
                        {
                            foreach (var g in gradesToTransform)
                            {
                                var r = new RegistrationJoinAssessmentPeriod();
                                var par = new ParameterDictionary(g);
                                r.ApplyDictionary(par);
                                assessmentsToAdd.Add(r);
                            }
                        }
                        return RegistrationJoinAssessmentPeriod.App.UpdateQuickAssessments(assessmentsToAdd);
                    });
                    return state;
                }
            }
            public override ActionConfiguration Delete
            {
                get
                {
                    // Clears SecureWith on the inherited delete action. The Remove actions built
                    // by DeleteForCourse and its period variant start from this action on a
                    // NiceView.
                    ActionConfiguration action = base.Delete;
                    action.SecureWith = null;
                    return action;
                }
            }
            


            public LayoutConfiguration StudentCourseSnapshotsForm 
            {
                get
                {
                    // Lists one student's snapshots in a course, newest AsOfDate first.
                    // Double-click or the View Details button opens StudentSnapshotDetail for the
                    // row, and the label reads StudentTitle and CourseTitle from the data fields.
                    var layout = new FormConfiguration();
                    layout.LayoutCommand = "STUDENTCOURSESNAPSHOTSFORM";
                    layout.DataFields = new List<string>
                        {
                            "StudentGradebookProgressID",
                            "GradebookStudentProgressItemID",
                            "Title",
                            "Grade",
                            "AsOfDate",
                            "StudentTitle",
                            "CourseTitle",
                            "Plot"
                        };
                    layout.Label = LabelConfiguration.TextOnly("All Snapshots for {{StudentTitle}} in {{CourseTitle}}");
                    layout.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close")
                    };
                    layout.InitialSort = new SortBy() { PropertyName = "AsOfDate", Direction = SortDirection.Descending};
                    layout.Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration()
                        {
                            DoubleClickPropertyName = "StudentSnapshotDetail",
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("Title", 300),
                                GridColumnConfiguration.Simple("AsOfDate", 100),
                                GridColumnConfiguration.Simple("Grade", 100),
                                GridColumnConfiguration.Button("StudentSnapshotDetail", 100, "View Details")
                            } 
                        }
                    };
                    return layout;
                }
            }

            public LayoutConfiguration StudentSnapshotDetailForm 
            {
                get
                {
                    // Renders one snapshot as nested inline lists. Each entry in Categories shows
                    // its title and weight, then its Entries, then a category total; a final line
                    // gives the overall score and grade with an extra-credit legend.
                    var layout = new FormConfiguration();
                    layout.LayoutCommand = "STUDENTSNAPSHOTDETAILFORM";
                    layout.DataFields = new List<string>
                        {
                            "GradebookStudentProgressItemID",
                            "Categories",
                            "Title",
                            "GradebookStudentProgressTitle",
                            "RegistrationTitle",
                            "CalculatedPercentage",
                            "CalculatedGrade",
                            "PercentageDisplay",
                            "SnapshotPeriodTitle"
                        };
                    layout.Label = LabelConfiguration.TextOnly("{{GradebookStudentProgressTitle}} Snapshot Detail for {{RegistrationTitle}}");
                    layout.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close")
                    };
                    layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                        {
                            // A graded entry (CalculatedPoints present) shows points, percentage
                            // and scale item, with an asterisk for extra credit. An ungraded entry
                            // shows "No grade" and any SpecialType only when TotalPoints is above
                            // 0, so an ungraded zero-point entry shows just its title. The
                            // category total shows points over possible when TotalPoints is above
                            // 0, and a no-graded-assignments note when it equals 0.
                            PropertyName = "Categories",
                            CssClass = "tw-gb-ss-wrapper",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField(
@"<div class=""tw-gb-ss-cat-title"">{{Title}}{{#notEmpty WeightPercentDisplay}} <span class=""tw-gb-ss-cat-weight"">({{WeightPercentDisplay}})</span>{{/notEmpty}}</div>"),
                                new InlineListConfiguration()
                                {
                                    PropertyName = "Entries",
                                    CssClass = "tw-gb-ss-assignment-wrapper",
                                    Items = new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.TemplateField(
@"<div class=""tw-gb-ss-assignment"">{{Title}}{{#if IsExtraCredit}} <span class='tw-extra-credit'>*</span>{{/if}}{{#notEmpty CalculatedPoints}}: {{PointsDisplay}} {{PercentageDisplay}} ({{GradebookScaleItemTitle}}){{/notEmpty}}{{#empty CalculatedPoints}}{{#gt TotalPoints 0}}: No grade{{#notEmpty SpecialType}} ({{SpecialType}}){{/notEmpty}}{{/gt}}{{/empty}}</div>")
                                    }
                                },
                                FieldConfiguration.TemplateField(
@"<div class=""tw-gb-ss-cat-overall"">{{SnapshotPeriodTitle}} {{Title}}{{#gt TotalPoints 0}}: {{PointsDisplay}}/{{TotalPointsDisplay}} ({{PercentDisplay}}){{/gt}}{{#equal TotalPoints 0}}:  No Graded Assignments in this Category.{{/equal}}</div>")
                            }
                        },
                        FieldConfiguration.TemplateField(
@"<div class='tw-gb-ss-overall'>{{SnapshotPeriodTitle}} Gradebook Score: {{PercentageDisplay}}% ({{CalculatedGrade}})</div>
                                                                    <div>* = Extra Credit</div>")
                    };
                    return layout;
                }
            }

            public override LayoutConfiguration EditForm
            {
                get
                {
                    // Replaces the inherited form items outright. AsOfDate and the period sit side
                    // by side, with the period showing its title or "None.". Title and
                    // ReleaseToParents follow with tips, then the items subview from
                    // GradebookStudentProgressItemView.NiceView. The scoped edit states reuse this
                    // form through virtual dispatch.
                    var form = base.EditForm;
                    form.Items = new List<LayoutFieldConfiguration>
                    {
                        new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                        {
                           FieldConfiguration.TextBox("AsOfDate")
                                .WithTemplate("{{date AsOfDate \"m/d/Y\"}}"),
                            FieldConfiguration.Auto("CourseJoinAssessmentPeriodID")
                                .WithTemplate("{{CourseJoinAssessmentPeriodTitle}}{{#empty CourseJoinAssessmentPeriodTitle}}None.{{/empty}}") 
                        },
                        FieldConfiguration.Auto("Title").WithQuickTip("By default this is set to today's date but you can change this to any title you wish. The title you set here may be shown to parents/student if you release this snapshot to them."),
                        FieldConfiguration.CheckBox("ReleaseToParents").WithQuickTip("By checking this box you will release this snapshot to the parent and student portals after saving the snapshot."),
                        SubviewConfiguration.Simple("Student Progress", typeof(GradebookStudentProgressItemView.NiceView), "FORGRADEBOOKSTUDENTPROGRESS")
                    };
                    return form;
                }
            }

            public LayoutConfiguration ForGuardianForm
            {
                get
                {
                    // When the SchoolDirectorySuperTermID setting holds a value, its string form
                    // becomes the initial academic-year filter; when it is null, that picklist
                    // starts empty.
                    var schoolSuperTermID = ClientSettingBase<Guid?,Platform.Application.ClientSettings.SchoolDirectorySuperTermID>.GetValue();
                    var layout = new FormConfiguration();
                    layout.LayoutCommand = "FORGUARDIANFORM";
                    layout.DataFields = new List<string>
                        {
                            "StudentID",
                            "StudentTitle",
                            "CourseTitle",
                            "NumberOfSnapshots",
                            "LatestSnapshotTitle",
                            "LatestGrade",
                            "RegistrationID",
                            "CourseID"
                        };
                    // Two picklists filter the grid by ward (StudentPersonID) and academic year
                    // (SuperTermID). RegistrationID and CourseID are carried in the row data but
                    // are not shown as columns.
                    layout.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Picklist(
                            picklisttype: typeof(Platform.Application.ActiveWardsForLoggedInGuardianPickList),
                            propertyname: "StudentPersonID",
                            property_type: PrimitiveType.Guid,
                            label: "By Student",
                            width: 100,
                            show_clear_button: true,
                            use_static_mode: false,
                            dont_use_col_filters: true,
                            dont_include_when_none: false),
                        ToolbarItemConfiguration.Picklist(
                            picklisttype: typeof(Platform.Application.SuperTermsWithSnapshotForLoggedInGuardianPickList),
                            propertyname: "SuperTermID",
                            property_type: PrimitiveType.Guid,
                            label: "By Academic Year",
                            width: 100,
                            show_clear_button: true,
                            use_static_mode: false,
                            dont_use_col_filters: true,
                            dont_include_when_none: false,
                            InitialValue: schoolSuperTermID == null ? null : schoolSuperTermID.ToString())
                    };
                    // Sorted by student name and paged; EmptyDatasetText is set for when no
                    // snapshots are visible.
                    layout.InitialSort = new SortBy() {PropertyName = "StudentTitle", Direction = SortDirection.Ascending};
                    layout.EmptyDatasetText = "There are no student progress snapshots available at this time.";
                    layout.Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration()
                        {
                            DoubleClickPropertyName = "StudentCourseSnapshots",
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("StudentTitle", 200),
                                GridColumnConfiguration.Simple("CourseTitle", 200),
                                GridColumnConfiguration.Simple("NumberOfSnapshots", 100),
                                GridColumnConfiguration.Simple("LatestSnapshotTitle", 200),
                                GridColumnConfiguration.Simple("LatestGrade", 100),
                                GridColumnConfiguration.Button("StudentCourseSnapshots", 200, "View All")
                            } 
                        }
                    };
                    layout.BottomToolbar = new List<ToolbarItemConfiguration>()
                    {
                        PagingConfiguration.DefaultOn
                    };
                    return layout;
                }
            }
            public LayoutConfiguration ForStudentForm
            {
                get
                {
                    var layout = new FormConfiguration();
                    layout.LayoutCommand = "FORSTUDENTFORM";
                    layout.DataFields = new List<string>
                        {
                            "CourseTitle",
                            "TermTitle",
                            "NumberOfSnapshots",
                            "LatestSnapshotTitle",
                            "LatestGrade",
                            "RegistrationID",
                            "CourseID"
                        };
                    // A single term picklist filters the grid, with no initial value. As in the
                    // guardian form, RegistrationID and CourseID travel in the data without
                    // columns.
                    layout.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Picklist(
                            picklisttype: typeof(Platform.Application.ActiveTermsForStudentPortalPickList),
                            propertyname: "TermID",
                            property_type: PrimitiveType.Guid,
                            label: "By Term",
                            width: 100,
                            show_clear_button: true,
                            use_static_mode: false,
                            dont_use_col_filters: true,
                            dont_include_when_none: false)
                    };
                    layout.InitialSort = new SortBy() {PropertyName = "CourseTitle", Direction = SortDirection.Ascending};
                    layout.EmptyDatasetText = "There are no student progress snapshots available at this time.";
                    layout.Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration()
                        {
                            DoubleClickPropertyName = "StudentCourseSnapshots",
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("CourseTitle", 200),
                                GridColumnConfiguration.Simple("NumberOfSnapshots", 100),
                                GridColumnConfiguration.Simple("LatestSnapshotTitle", 200),
                                GridColumnConfiguration.Simple("LatestGrade", 100),
                                GridColumnConfiguration.Simple("TermTitle", 120),
                                GridColumnConfiguration.Button("StudentCourseSnapshots", 200, "View All")
                            } 
                        }
                    };
                    layout.BottomToolbar = new List<ToolbarItemConfiguration>()
                    {
                        PagingConfiguration.DefaultOn
                    };
                    return layout;
                }
            }
            
            public LayoutConfiguration ForCourseForPortalPastForm
            {
                get
                {
                    // Takes the portal course layout and removes the ApplyToAssessments button
                    // that ForCourseForPortalForm adds, leaving the rest unchanged.
                    var layout = ForCourseForPortalForm;
                    layout.LayoutCommand = "FORCOURSEFORPORTALPASTFORM";
                    layout.TopToolbar.RemoveBy("ApplyToAssessments");
                    return layout;
                }
            }

            public LayoutConfiguration ForCourseForPortalForm
            {
                get
                {
                    // Starts from ForCourseForm, so its toolbar already has NewForCourse in place
                    // of New. That entry is renamed to the portal creation state, and
                    // ApplyToAssessments is appended.
                    var layout = ForCourseForm;
                    layout.LayoutCommand = "FORCOURSEFORPORTALFORM";
                    layout.CssClass = "tw-assessment-snapshot-form-wrapper";
                    //fix toolbars
                    layout.TopToolbar.ChangePropertyName("NewForCourse", "NewForCourseForPortal");
                    layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ApplyToAssessments"));
                    
                    //remove grade book from snapshot grid
                    var grid = layout.Items.GetFirstGrid();
                    // GetFirstGrid may return null, so removing the GradebookTitle column is
                    // guarded.
                    if(grid != null)
                    {
                        grid.ColumnSetup = grid.ColumnSetup.RemoveBy("GradebookTitle");
                    }

                     //sort by as of date descending
                    layout.InitialSort = new SortBy() {PropertyName = "AsOfDate", Direction = SortDirection.Descending};

                    // AddHelpIf receives the toolbar only after every other change, and its result
                    // replaces the toolbar.
                    layout.TopToolbar = AddHelpIf("FORCOURSEFORPORTALFORM", layout.TopToolbar);

                    return layout;
                }
            }

            public LayoutConfiguration NewForCourseForPortalForm
            {
                get
                {
                    // Snapshot creation form. SelectOption decides which inputs matter: the date
                    // pair is tied to "Date Range" and the period picker to "Grading Period".
                    // DoSearch refreshes the Students subview, whose property name, Registrations,
                    // is what SaveNewFull reads. StartDate, EndDate and the period travel in the
                    // data fields.
                    var layout = new FormConfiguration();
                    layout.LayoutCommand = "NEWFORCOURSEFORPORTALFORM";
                    layout.DataFields = new List<string>
                        {
                            "GradebookStudentProgressID",
                            "CourseID",
                            "Title",
                            "ReleaseToParents",
                            "CourseTitle",
                            "StartDate",
                            "EndDate",
                            "CourseJoinAssessmentPeriodID",
                            "SelectOption",
                            "Registrations"
                        };
                    layout.Label = LabelConfiguration.TextOnly("Create new Grade Snapshot for {{CourseTitle}}");
                    layout.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveNewFull"),
                        ToolbarItemConfiguration.Action("Close")
                    };
                    layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("ReleaseToParents"),
                        new Galsanex.Common.Admin.Views.Fast.
                            Horizontal(
                                FieldConfiguration.TemplateField(
@"<div style='clear: left; margin-bottom: 5px; padding: 15px 10px;border: 1px solid;border-radius: 12px;}'><i class='icon-lightbulb-o' style='font-size: 18px;'></i> Select the grades and assignments you want to display on the snapshot. You may choose the <strong>whole term</strong> (every grade earned on every assignment for the course during the entire term), from a particular <strong>grading period</strong> (e.g., just grades/assignments up to the mid-term, first progress report, etc.), or just those grades/assignments due within a specified <strong>date range</strong>. After making your selection, click the ""Apply Selection & Refresh Student List"" button below to apply your selection and view a list of students along with their corresponding overall grade for the selection. To save your snapshot and release it to parents/students click the ""Save Snaphsot"" button up top.</div>")
                            ),
                        FieldConfiguration.RadioGroup(
                            "SelectOption", 
                            "Select Grades By", 
                            new RadioGroupConfiguration()
                            {
                                Items = new SnapshotSelectOptionPickList().GetItems(null)
                            }),
                        new Galsanex.Common.Admin.Views.Fast.
                            Horizontal(
                                FieldConfiguration.Auto("StartDate"),
                                FieldConfiguration.Auto("EndDate")
                            )
                                .WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = "SelectOption",
                                    Value = "Date Range",
                                    Type = DataAwareChangeTypeEnum.Equals
                                }
                            ),
                        FieldConfiguration.Auto("CourseJoinAssessmentPeriodID")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = "SelectOption",
                                Value = "Grading Period",
                                Type = DataAwareChangeTypeEnum.Equals
                            }
                            ),
                        new Galsanex.Common.Admin.Views.Fast.
                            Horizontal(
                                FieldConfiguration.Button("DoSearch")
                            ),
                        SubviewConfiguration.SimpleAsFit("Students", typeof(GradebookStudentProgressItemView), "ITEMSFORENTRY").WithPropertyName("Registrations")
                    };
                    return layout;
                }
            }

            public LayoutConfiguration ApplyToAssessmentsForm
            {
                get
                {   
                    // With overrides off, a notice is prepended to the header template; with them
                    // on, the prefix is the empty string and only the entry-type text shows. The
                    // header picks its wording by comparing AssessmentEntryType with 'LetterGrade'
                    // and 'Percentage'.
                    var canOverwriteGrades = ClientSettingBase<Boolean, Platform.Application.ClientSettings.AllowAssessmentOverride>.GetValue();
                    var allowAssessmentOverrideMessage = canOverwriteGrades ? "" : "<p>Your school <b>does not allow</b> assessments to be overwritten through the Gradebook Snapshot. The snapshots displayed below will be applied to the assessments</p>";
                    var layout = new FormConfiguration();
                    layout.LayoutCommand = "APPLYTOASSESSMENTSFORM";
                    layout.DataFields = new List<string>
                        {
                            "GradebookStudentProgressID",
                            "Title",
                            "AssessmentPeriodID",
                            "CourseID",
                            "AssessmentEntryType"
                        };
                    layout.Label = LabelConfiguration.TextOnly("Apply Gradebook Snapshot {{Title}} to Assessments");
                    layout.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Apply"),
                        ToolbarItemConfiguration.Action("Close")
                    };
                    // The Students subview runs the ASSESSMENTS state and is tied to
                    // AssessmentPeriodID with the Always change type. Its rows are posted under
                    // the Assessments property name that Apply reads, and the state returns null
                    // until both IDs are present.
                    layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(allowAssessmentOverrideMessage + @"<p>This Course is set to use 
                                                                {{#equal AssessmentEntryType 'LetterGrade'}}<b>Letter Grades</b> for assessment entry.{{/equal}}
                                                                {{#equal AssessmentEntryType 'Percentage'}}<b>Percentage-based</b> assessment entry.{{/equal}}
                                                            </p>"),
                        FieldConfiguration.Auto("AssessmentPeriodID"),
                        SubviewConfiguration.SimpleAsFit("Students", typeof(GradebookStudentProgressView.NiceView), "ASSESSMENTS").WithPropertyName("Assessments")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = "AssessmentPeriodID",
                                Type = DataAwareChangeTypeEnum.Always
                            })
                    };
                    return layout;
                }
            }

            public LayoutConfiguration AssessmentsForm
            {
                get
                {
                    // Row content for each student in the Assessments subview. With overrides on,
                    // the row shows current values plus an editable letter-grade picker or a
                    // percentage field, chosen by AssessmentEntryType, and the points suffix
                    // appears only when TotalPoints is set. With overrides off, the row is a
                    // heading with no inputs, matching Apply's use of recomputed grades.
                    List<LayoutFieldConfiguration> assessmentFields = null;
                    if(ClientSettingBase<Boolean, Platform.Application.ClientSettings.AllowAssessmentOverride>.GetValue())
                    {
                        assessmentFields = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField(@"{{RegistrationTitle}} Current Assessment:  
                                    {{#equal AssessmentEntryType 'LetterGrade'}}{{AssessmentTitle}}{{/equal}}
                                    {{#equal AssessmentEntryType 'Percentage'}}{{PercentageEnteredFormatted}}{{/equal}}
                                    Grade: {{Grade}} {{#notEmpty TotalPoints}}({{TotalPoints}}/{{TotalPossiblePoints}}){{/notEmpty}}"),
                                
                                FieldConfiguration.Auto("AssessmentID")
                                    .WithDataAwareness(new DataAwareChangeConfiguration()
                                    {
                                        PropertyName = "AssessmentEntryType",
                                        Value = "LetterGrade",
                                        Type = DataAwareChangeTypeEnum.Equals
                                    }),
                                FieldConfiguration.NumberField("PercentageEntered", "Percentage", new NumberFieldConfiguration()
                                {
                                    AllowNegatives = false,
                                    AllowDecimals = true,
                                    DecimalPrecision = 4

                                })
                                    .WithDataAwareness(new DataAwareChangeConfiguration()
                                    {
                                        PropertyName = "AssessmentEntryType",
                                        Value = "Percentage",
                                        Type = DataAwareChangeTypeEnum.Equals
                                    })
                            };
                    }
                    else
                    {
                        assessmentFields = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField(@"<h3>{{RegistrationTitle}} Current Assessment:  
                                    {{#equal AssessmentEntryType 'LetterGrade'}}{{AssessmentTitle}}{{/equal}}
                                    {{#equal AssessmentEntryType 'Percentage'}}{{PercentageEnteredFormatted}}{{/equal}}
                                    Grade: {{Grade}} ({{TotalPoints}}/{{TotalPossiblePoints}})</h3> ")
                            };
                    }

                    var layout = new FormConfiguration();
                    layout.LayoutCommand = "ASSESSMENTSFORM";
                    // These names define each row's data. Apply turns each posted row into a
                    // RegistrationJoinAssessmentPeriod through ApplyDictionary.
                    layout.DataFields = new List<string>
                        {
                            "RegistrationJoinAssessmentPeriodID",
                            "RegistrationTitle",
                            "RegistrationID",
                            "AssessmentPeriodID",
                            "AssessmentTitle",
                            "AssessmentID",
                            "TotalPoints",
                            "TotalPossiblePoints",
                            "Grade",
                            "AssessmentEntryType",
                            "PercentageEntered",
                            "PercentageEnteredFormatted"
                        };
                    layout.Items = new List<LayoutFieldConfiguration>
                    {
                        new InlineListConfiguration()
                        {
                            Items = assessmentFields
                        }
                    };
                    return layout;
                }
            }
        }
    }
}
