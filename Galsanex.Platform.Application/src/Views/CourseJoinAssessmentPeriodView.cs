/*
 * Configures the admin views for link records that attach an assessment period to a course: grids,
 * new and edit forms, toolbars and the actions behind them. Two parallel families of views list
 * the links from either side. The ForAssessmentPeriod family is filtered by period and the
 * ForCourse family by course, and each has its own grid, new form, remove action and a link that
 * opens the record on the other side in a window. The custom save actions wrap the inherited save
 * methods and reject a weight override of zero or less before saving. The new-record variants then
 * create a registration-to-period join for each course registration that lacks one. Layouts are
 * built by passing an inherited layout through RunAdjustment and then removing, renaming,
 * inserting or replacing items by property name, so those names must match the actions and fields
 * declared here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

using static Galsanex.Platform.Application.Registration;
using Galsanex.Common.Lib.Validation;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie this view to the CourseJoinAssessmentPeriod entity, its Full and
    /// App types, the tw_CourseJoinAssessmentPeriod data type and a Guid key. The virtual
    /// properties mirror the stored columns, while the CoursesTab properties are extra data fields
    /// used for display, sorting and filtering.
    /// </summary>
    public class CourseJoinAssessmentPeriodView : CrudViewBaseSimple<CourseJoinAssessmentPeriod, CourseJoinAssessmentPeriod.Full, CourseJoinAssessmentPeriod.App, tw_CourseJoinAssessmentPeriod, Guid>
    {


        #region Additional Properties (from extension file)


        #region CoursesTab


        /// <summary>
        /// Shows the date only. It is nullable, so a row can have no due date.
        /// GridInitialSortProperty returns this field's name.
        /// </summary>
        [DataField()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.OnlyShowDate)]
        [ManagedDateTime()]
        [NiceName("Due Date")]
        public DateTime? AssessmentPeriodDue { get; set; }


        [DataField()]
        [Searchable()]
        [NiceName("Assessment Period")]
        public string AssessmentPeriodTypeTitle { get; set; }


        /// <summary>
        /// Searchable and sortable text that fills the TeacherTitle column of the grid set up in
        /// ChangeForAssessmentPeriodForm.
        /// </summary>
        [DataField()]
        [Searchable()]
        [NiceName("Teacher")]
        [Sortable()]
        public string TeacherTitle { get; set; }

        /// <summary>
        /// Key bound to the "By Teacher" picklist filter that ChangeForAssessmentPeriodForm adds.
        /// It is nullable, unlike the program, program group and department keys below.
        /// </summary>
        [DataField()]
        [NiceName("Teacher")]
        public Guid? TeacherID { get; set; }


        /// <summary>
        /// ProgramID, ProgramGroupID and DepartmentID are bound to the other three picklist filters
        /// in ChangeForAssessmentPeriodForm. As non-nullable Guids they read Guid.Empty when unset.
        /// </summary>
        [DataField()]
        [NiceName("Program")]
        public Guid ProgramID { get; set; }

        [DataField()]
        [NiceName("Program Group")]
        public Guid ProgramGroupID { get; set; }

        [DataField()]
        [NiceName("Department")]
        public Guid DepartmentID { get; set; }



        #endregion CoursesTab



        #region ForAssessmentPeriod

        /// <summary>
        /// Wraps the inherited SaveNewAndClose under its own command, building a fresh action on
        /// every read. The original method is read into a local first and the closure calls that
        /// local. Without this, once the lambda replaced action.Method it would not reach the real
        /// save.
        /// </summary>
        public ActionConfiguration SaveNewAndCloseForAssessmentPeriod
        {
            get
            {
                ActionConfiguration action = this.SaveNewAndClose.SetCommand("SAVENEWANDCLOSEFORASSESSMENTPERIOD");

                var method = action.Method;

                action.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    // Missing parameters fall back to Guid.Empty for the IDs and null for the
                    // weight. The course's registrations are read before the wrapped save runs.
                    var courseID = p.GetValueOr("CourseID", Guid.Empty);
                    var registrations = Registration.App.GetByCourseID(courseID);
                    var assessmentPeriodID = p.GetValueOr("AssessmentPeriodID", Guid.Empty);
                    var weightPercentage = p.GetValueOr<int?>("WeightPercentageOverride", null);
                    // This is a lifted comparison on int?: null <= 0 is false, so a blank override
                    // passes. Both 0 and -5 throw before anything is saved, while 25 passes.
                    if(weightPercentage <= 0)
                    {
                        throw new Exception(
                            $"The Weight Percentage must be greater than 0 but is currently set to {weightPercentage}. " +
                            "If your intention was to have no weight, then leave the Weight Percentage blank and use the " +
                            "'Exclude From Weighting Override' option instead. Otherwise, please enter a number greater than 0.");
                    }
                    // Runs the wrapped save. Its ValidationResultCollection is what this method
                    // returns, with the results of any join records appended.
                    var result = method.Invoke(p) as ValidationResultCollection;

                    // Join rows are created only after a successful save, and the step is skipped
                    // when the registration lookup returned null.
                    if(result.WasSuccessful && registrations != null)
                    {
                        foreach(var registration in registrations)
                        {
                            // first see if a RJAP record already exists (doesn't always exist if a student was added to a course
                            // after the time of the CJAP creation/save)
                            var exists = RegistrationJoinAssessmentPeriod.App.GetByRegistrationIDAndAssessmentPeriodID(registration.RegistrationID, assessmentPeriodID);

                            // Only missing joins are created, so saving again for the same course
                            // and period adds no duplicates. A registration that already has a
                            // join is left as it is.
                            if (exists == null)
                            {
                                // A new join starts from the period ID and is then pointed at the
                                // registration. Each Update result is folded into result with +=.
                                var rjap = RegistrationJoinAssessmentPeriod.App.NewWithAssessmentPeriodID(assessmentPeriodID);

                                rjap.RegistrationID = registration.RegistrationID;

                                result += RegistrationJoinAssessmentPeriod.App.Update(rjap);
                            }
                        }
                    }

                    return result;
                });

                return action;
            }
        }

        /// <summary>
        /// Reads SaveNewAndCloseForAssessmentPeriod to reuse the same wrapped method, including the
        /// weight check and join creation. It attaches that method to the inherited SaveNewAndNew
        /// action under its own command, so only the behaviour after saving differs.
        /// </summary>
        public ActionConfiguration SaveNewAndNewForAssessmentPeriod
        {
            get
            {
                ActionConfiguration action = this.SaveNewAndNew.SetCommand("SAVENEWANDNEWFORASSESSMENTPERIOD");

                action.Method = this.SaveNewAndCloseForAssessmentPeriod.Method;

                return action;
            }
        }

        /// <summary>
        /// Edit-form counterpart: it applies the same weight check before the inherited
        /// SaveAndClose method but does not touch registration joins.
        /// </summary>
        public ActionConfiguration SaveAndCloseForAssessmentPeriod
        {
            get
            {
                ActionConfiguration action = this.SaveAndClose.SetCommand("SAVEANDCLOSEFORASSESSMENTPERIOD");

                // Captured before the reassignment for the same reason as in
                // SaveNewAndCloseForAssessmentPeriod.
                var method = action.Method;

                action.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    var weightPercentage = p.GetValueOr<int?>("WeightPercentageOverride", null);
                    // Same rule as the new-record path: blank passes, while zero or a negative
                    // value throws before the save is invoked.
                    if (weightPercentage <= 0)
                    {
                        throw new Exception(
                            $"The Weight Percentage must be greater than 0 but is currently set to {weightPercentage}. " +
                            "If your intention was to have no weight, then leave the Weight Percentage blank and use the " +
                            "'Exclude From Weighting Override' option instead. Otherwise, please enter a number greater than 0.");
                    }

                    var result = method.Invoke(p) as ValidationResultCollection;

                    
                    return result;
                });

                return action;
            }
        }

        /// <summary>
        /// Plain Save carrying the SaveAndCloseForAssessmentPeriod method, so both edit-form save
        /// buttons enforce the weight rule.
        /// </summary>
        public ActionConfiguration SaveForAssessmentPeriod
        {
            get
            {

                ActionConfiguration action = this.Save.SetCommand("SAVEFORASSESSMENTPERIOD");

                action.Method = this.SaveAndCloseForAssessmentPeriod.Method;

                return action;
            }
        }

        #endregion ForCourseForm

        #endregion Additional Properties

        #region Overrides



        /// <summary>
        /// Sort property name for the grid. It is separate from GridInitialSort, which sorts by
        /// assessment period title.
        /// </summary>
        public override string GridInitialSortProperty
        {
            get
            {
                return nameof(this.AssessmentPeriodDue);
            }
        }





        /// <summary>
        /// The three key columns get width 0, while the title, due date, release flag and override
        /// columns get visible widths.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration>
                {
                    GridColumnConfiguration.Simple(nameof(this.CourseJoinAssessmentPeriodID), 0),
                    GridColumnConfiguration.Simple(nameof(this.CourseID), 0),
                    GridColumnConfiguration.Simple(nameof(this.AssessmentPeriodID), 0),
                    GridColumnConfiguration.Simple(nameof(this.AssessmentPeriodTypeTitle), 170),
                    GridColumnConfiguration.Simple(nameof(this.AssessmentPeriodDue), 120),
                    GridColumnConfiguration.Simple(nameof(this.ReleaseToParents), 80),
                    GridColumnConfiguration.Simple(nameof(this.WeightPercentageOverride), 100),
                    GridColumnConfiguration.Simple(nameof(this.ExcludeFromWeightingOverride), 100),
                };
            }
        }




        #region Edit For Assessment Period



        /// <summary>
        /// Swaps the stock save buttons on the edit form for the weight-checking versions. Each
        /// InsertAt(0) pushes earlier items right, so the toolbar ends with SaveForAssessmentPeriod
        /// first and SaveAndCloseForAssessmentPeriod second.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("Save");

            layout.TopToolbar.RemoveBy("SaveAndClose");

            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveAndCloseForAssessmentPeriod"));

            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveForAssessmentPeriod"));

            return layout;
        }


        /// <summary>
        /// Same swap for the new form. After both InsertAt(0) calls the order is
        /// SaveNewAndCloseForAssessmentPeriod, then SaveNewAndNewForAssessmentPeriod, and both run
        /// the registration-join step after saving.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("SaveNewAndContinue");

            layout.TopToolbar.RemoveBy("SaveNewAndClose");

            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveNewAndNewForAssessmentPeriod"));
            
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveNewAndCloseForAssessmentPeriod"));

            return layout;
        }

        /// <summary>
        /// Replaces the base new-form items, building a fresh list on every read, which lets
        /// EditFormFields modify the list it receives. ExcludeFromWeightingOverride is an explicit
        /// checkbox, while the other fields use Auto.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                var uxTemplate = new List<LayoutFieldConfiguration> {

                    FieldConfiguration.Auto(nameof(this.AssessmentPeriodID)),
                    FieldConfiguration.Auto(nameof(this.CourseID)),
                    FieldConfiguration.Auto(nameof(this.ReleaseToParents)),
                    FieldConfiguration.Auto(nameof(this.HideNarrative)),
                    FieldConfiguration.CheckBox(nameof(this.ExcludeFromWeightingOverride)),
                    FieldConfiguration.Auto(nameof(this.WeightPercentageOverride)),
                };

                return uxTemplate;
            }
        }


        #endregion Edit for assessment period

        #region Edit For Course

        /// <summary>
        /// Recasts the toolbar of a form reached from a course. EditForCourseForm is removed before
        /// being inserted in front of Edit, so it appears once even if it was already there. The
        /// relabelled Edit edits this link record for one course, while EditForCourseForm opens the
        /// assessment period in AssessmentPeriodView. The &lt;br /&gt; tags split each label over
        /// three lines for the big-button CSS class.
        /// </summary>
        public LayoutConfiguration ChangeForCourseForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("EditForCourseForm");
            layout.CssClass = "tw-top-toolbar-big-buttons";
            layout.TopToolbar.InsertBefore((item) => item.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForCourseForm").WithLabel(LabelConfiguration.TextAndIcon("Edit<br />Assessment Period<br />(All Courses)", "tw-icon-edit")));

            layout.TopToolbar.ChangeBy("Edit", (x) => x.WithLabel(LabelConfiguration.TextAndIcon("Edit<br />Overrides<br />(This Course Only)", "tw-icon-edit")));

            return layout;
        }

        #endregion Edit For Course

        #region Edit For Assessment Period Form

        /// <summary>
        /// Recasts a grid form that lists courses for one assessment period. It removes Edit and
        /// adds four picklist filters bound to ProgramID, ProgramGroupID, TeacherID and
        /// DepartmentID, each 300 wide.
        /// </summary>
        public LayoutConfiguration ChangeForAssessmentPeriodForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("Edit");

            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(Program.ProgramPickList), nameof(this.ProgramID), PrimitiveType.Guid, "By Program", 300, true, false, false, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(ProgramGroup.ProgramGroupPickList), nameof(this.ProgramGroupID), PrimitiveType.Guid, "By Program Group", 300, true, false, false, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(ActiveTeacherPickList), nameof(this.TeacherID), PrimitiveType.Guid, "By Teacher", 300, true, false, false, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(Department.DepartmentPickList), nameof(this.DepartmentID), PrimitiveType.Guid, "By Department", 300, true, false, false, true));

            // Takes the first grid in the layout and replaces its columns, the layout's data
            // fields and the initial sort, which becomes course title.
            var grid = layout.Items.GetFirstGrid();
            
            grid.ColumnSetup = new List<GridColumnConfiguration>
                {
                    GridColumnConfiguration.Simple(nameof(this.CourseTitle), 170),
                    GridColumnConfiguration.Simple(nameof(this.TeacherTitle), 170),
                    GridColumnConfiguration.Simple(nameof(this.ReleaseToParents), 80),
                    GridColumnConfiguration.Simple(nameof(this.WeightPercentageOverride), 100, "Weight % Override"),
                    GridColumnConfiguration.Simple(nameof(this.ExcludeFromWeightingOverride), 100, "Exclude Weight Override"),
                };

            layout.DataFields = new List<string>()
                {
                    nameof(this.CourseJoinAssessmentPeriodID),
                    nameof(this.CourseID),
                    nameof(this.AssessmentPeriodID),
                    nameof(this.CourseTitle),
                    nameof(this.TeacherTitle),
                    nameof(this.ReleaseToParents),
                    nameof(this.WeightPercentageOverride),
                    nameof(this.ExcludeFromWeightingOverride),
                };

            layout.InitialSort = new SortBy { PropertyName = nameof(this.CourseTitle) };

            return layout;
        }

        #endregion Edit for assessment period form


        /// <summary>
        /// Primary key, hidden and disabled on forms. It reaches form data through
        /// NewFormAdditionalDataFields and EditFormAdditionalDataFields, and EditFormFields passes
        /// its name to GetModifiableTab.
        /// </summary>
        [PrimaryKey()]
        [NewValue(NewValue.SpecialValue.MagicWand)]
        [IsRequired()]
        [NiceName("Course Join Assessment Period")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public virtual Guid CourseJoinAssessmentPeriodID { get; set; }

        /// <summary>
        /// Required foreign key to AssessmentPeriod, picked from a dropdown. The ForeignKey
        /// attribute names AssessmentPeriodTitle as its display field, and ForAssessmentPeriod
        /// matches rows on this key.
        /// </summary>
        [PicklistField(PicklistName = typeof(AssessmentPeriod.AssessmentPeriodPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(AssessmentPeriod), null, nameof(AssessmentPeriodTitle), "Assessment Period")]
        [IsRequired()]
        [NiceName("Assessment Period")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public virtual Guid AssessmentPeriodID { get; set; }

        /// <summary>
        /// Display title for AssessmentPeriodID, used by GridInitialSort, the edit header and the
        /// default grid. ForAssessmentPeriodForm drops its column.
        /// </summary>
        [DataField()]
        [Sortable()]
        [Searchable()]
        [NiceName("Assessment Period")]
        public string AssessmentPeriodTitle { get; set; }

        /// <summary>
        /// Required foreign key to Course, chosen from CoursesInTermPickList with the finder turned
        /// off. The course's Title is shown through CourseTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(CoursesInTermPickList), Mode = PicklistMode.Dropdown, DisableFinder = true)]
        [ForeignKey(typeof(Course), "Title", nameof(CourseTitle), "Course")]
        [IsRequired()]
        [NiceName("Course")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public virtual Guid CourseID { get; set; }

        /// <summary>
        /// Sort key in ChangeForAssessmentPeriodForm and a placeholder in HeaderForEdit.
        /// ForCourseForm drops its column.
        /// </summary>
        [DataField()]
        [Sortable()]
        [Searchable()]
        [NiceName("Course")]
        public string CourseTitle { get; set; }

        /// <summary>
        /// New links start out released to parents.
        /// </summary>
        [IsRequired()]
        [NiceName("Release To Parents")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool ReleaseToParents { get; set; }

        /// <summary>
        /// Created and Modified are set to the current time on new records and are disabled on
        /// forms. EditFormAdditionalDataFields adds them and their By fields to the edit form's
        /// data.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.ValueNow)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.ValueNow)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// New links start with HideNarrative set to false.
        /// </summary>
        [IsRequired()]
        [NiceName("Hide Narrative")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool HideNarrative { get; set; }

        /// <summary>
        /// Nullable override. The save actions accept a blank value or a positive whole number and
        /// throw on 0 or less.
        /// </summary>
        [NiceName("Weight % For Grades Override (Leave blank if unsure!)", "NOTE: This is an override for the setting in the Assessment Period for the term (to find this, go to Students > Other > Terms and select a term, then click on Assessment Periods (tab) and select an Assessment Period). Use the override here ONLY if this course will use a different weight than the default set in the Assessment Period.<br /><br /><em>For example:</em><br /> Suppose your school offers Advanced Placement (AP) classes, which may be different than standard classes. Let's say all classes (AP and standard) span 3 Quarters during a school year. Standard classes are evaluated equally across all three quarters based on participation, attendance, homework, etc. Suppose AP classes are evaluated the same way for the first two quarters but the third quarter grade consists simply on a Final Exam. Perhaps your school may want to count the grades earned in the third quarter more or less than the other quarters for this reason. If so, you can adjust the weight for this course for the third quarter (by using the override here) to be higher or lower than the other two quarters. The weight % override here is designed for this kind of scenario.")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public virtual int? WeightPercentageOverride { get; set; }

        /// <summary>
        /// Nullable flag that defaults to false on new records. OverrideNewFormItems shows it as an
        /// explicit checkbox.
        /// </summary>
        [NiceName("Exclude From Weighting Override (Leave unchecked if unsure!)")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "")]
        [NewValue(false)]
        public virtual bool? ExcludeFromWeightingOverride { get; set; }
        #endregion Overrides

        #region Views

        #region ForAssessmentPeriod
        /// <summary>
        /// Grid state for links of one assessment period, loaded by
        /// CourseJoinAssessmentPeriod.App.GetByAssessmentPeriodID and matched to the surrounding
        /// record through AssessmentPeriodID. Its paired form command is FORASSESSMENTPERIODFORM.
        /// </summary>
        public virtual StateConfiguration ForAssessmentPeriod
        {
            get
            {
                var view = this.RunAdjustment(this.Grid).WithCommand("FORASSESSMENTPERIOD", "FORASSESSMENTPERIODFORM");

                view.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinAssessmentPeriod.App), "GetByAssessmentPeriodID");

                view.OperatingOnTypeMatchPropertyName = nameof(this.AssessmentPeriodID);

                // The Contains checks keep AssessmentPeriod and Course from being added twice when
                // the same list is seen again.
                var operatingOnTypes = view.OperatingOnTypes ?? new List<Type>();
                if (!operatingOnTypes.Contains(typeof(AssessmentPeriod))) operatingOnTypes.Add(typeof(AssessmentPeriod));
                if (!operatingOnTypes.Contains(typeof(Course))) operatingOnTypes.Add(typeof(Course));

                return view;
            }
        }


        /// <summary>
        /// Layout for FORASSESSMENTPERIODFORM, built from the inherited grid form and reshaped for
        /// rows that all share one assessment period.
        /// </summary>
        public virtual LayoutConfiguration ForAssessmentPeriodForm
        {
            get
            {
                var layout = this.RunAdjustment(this.GridForm).SetFormCommand("FORASSESSMENTPERIODFORM");

                layout.Items.ChangeBy((f) => f is GridConfiguration, (f) =>
                {
                    var grid = (f as GridConfiguration);

                    // Every row here has the same period, so its title column is dropped.
                    grid.ColumnSetup.RemoveBy(nameof(this.AssessmentPeriodTitle));

                    // The context-menu Delete is routed to DeleteForAssessmentPeriod and titled
                    // Remove.
                    grid.ContextMenu.ChangeBy((x) => x.PropertyName == "Delete", (x) =>
                    {
                        x.PropertyName = "DeleteForAssessmentPeriod";
                        x.Title = "Remove";
                        return x;
                    });

                    /// Double click -- Edit 
                    grid.DoubleClickPropertyName = nameof(this.EditForAssessmentPeriodForm);
                    
                    // Insert Edit Link To This Course into context menu
                    grid.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(this.EditForAssessmentPeriodForm), Title = "Edit AssessmentPeriod", });

                    // Edit AssessmentPeriod
                    grid.ContextMenu.ChangeBy((x) => x.PropertyName == "Edit", (x) =>
                    {
                        // The predicate matches PropertyName "Edit" only, so the entry inserted
                        // just before keeps its own title.
                        x.Title = "Edit Relationship to AssessmentPeriod";
                        return x;
                    });

                    return grid;
                });



                // Renames the toolbar New so it opens NewForAssessmentPeriod. AdjustGridSort runs
                // only when no initial sort is already set.
                layout.TopToolbar.ChangePropertyName("New", "NewForAssessmentPeriod");

                if (layout.InitialSort == null) AdjustGridSort(layout);

                // Puts the course-edit link ahead of Edit and routes the toolbar Delete to the
                // remove action. Tree is dropped from the bottom toolbar only when a bottom
                // toolbar exists.
                layout.TopToolbar.InsertBefore((x) => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(this.EditForAssessmentPeriodForm)));
                layout.TopToolbar.ChangePropertyName("Delete", nameof(this.DeleteForAssessmentPeriod));

                layout.Label = LabelConfiguration.TextOnly("Belongs to Courses");

                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }


        /// <summary>
        /// Header HTML placed at the top of NewForAssessmentPeriodForm through its TemplateField
        /// name, using a template block that reads __view.
        /// </summary>
        [TemplateField()]
        public string NewForAssessmentPeriodTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Assessment Period <b>{{#with __view}}{{null}}{{/with}}</b> to Course</div>";
            }
        }


        /// <summary>
        /// New state for adding a link from the period side, paired with NEWFORASSESSMENTPERIODFORM
        /// and labelled with only the add-new icon.
        /// </summary>
        public virtual StateConfiguration NewForAssessmentPeriod
        {
            get
            {
                var view = this.RunAdjustment(this.New).WithCommand("NEWFORASSESSMENTPERIOD", "NEWFORASSESSMENTPERIODFORM");

                view.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");

                return view;
            }
        }


        /// <summary>
        /// Starts from the inherited new form and drops the AssessmentPeriodID picker, leaving the
        /// course as the field to choose. It puts the header template first and wraps CourseID in a
        /// stacked fieldset at 95% width.
        /// </summary>
        public virtual LayoutConfiguration NewForAssessmentPeriodForm
        {
            get
            {
                var layout = this.RunAdjustment(this.NewForm);

                layout.SetFormCommand("NEWFORASSESSMENTPERIODFORM");

                layout.Items.RemoveBy(nameof(AssessmentPeriodID));

                layout.Label.Text = "Add Course to Assessment Period";

                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAssessmentPeriodTemplate"));

                layout.Items.ReplaceBy(
                    (x) => x.PropertyName == nameof(CourseID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Course or create a new one..."),
                        Layout = FieldSetLayout.Stack,

                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(nameof(CourseID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );

                // SaveNewAndContinue is renamed to SaveNewAndNewForAssessmentPeriod, and Enter is bound to it, so
                // pressing Enter saves and opens a fresh form.
                layout.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNewForAssessmentPeriod));
                layout.TopToolbar.SetEnter(nameof(SaveNewAndNewForAssessmentPeriod));
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }


        /// <summary>
        /// Starts from this.Delete, so it keeps the "Removing..." mask; only the command and label
        /// change.
        /// </summary>
        public virtual ActionConfiguration DeleteForAssessmentPeriod
        {
            get
            {
                var action = this.RunAdjustment(this.Delete).SetCommand("DELETEFORASSESSMENTPERIOD");

                action.Label.Text = "Remove";

                return action;
            }
        }


        /// <summary>
        /// Opens the selected row's course in CourseView edit mode in a window, and needs a
        /// selected row. ForAssessmentPeriodForm uses it for double click, the context menu and the
        /// toolbar, and EditFormFields shows it as a button.
        /// </summary>
        public virtual ViewLinkConfiguration EditForAssessmentPeriodForm
        {
            get
            {
                var link = new ViewLinkConfiguration
                {
                    ViewName = typeof(CourseView), 
                    Command = "EDIT", 
                    Label = LabelConfiguration.TextAndIcon("Edit Course", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };

                return link;
            }
        }


        /// <summary>
        /// Opens a blank CourseView new form in a window. Unlike the edit link it needs no
        /// selection, and its IgnoreParameters list holds a single wildcard entry.
        /// </summary>
        public virtual ViewLinkConfiguration NewCourseForAssessmentPeriod
        {
            get
            {
                var link = new ViewLinkConfiguration
                {
                    ViewName = typeof(CourseView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Course", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" },
                };

                return link;
            }
        }
        #endregion ForAssessmentPeriod

        #region ForCourse

        /// <summary>
        /// Mirror of ForAssessmentPeriod for the course side: rows come from GetByCourseID and are
        /// matched through CourseID.
        /// </summary>
        public virtual StateConfiguration ForCourse
        {
            get
            {
                var view = this.RunAdjustment(this.Grid).WithCommand("FORCOURSE", "FORCOURSEFORM");

                view.Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinAssessmentPeriod.App), "GetByCourseID");

                view.OperatingOnTypeMatchPropertyName = nameof(this.CourseID);

                var operatingOnTypes = view.OperatingOnTypes ?? new List<Type>();
                if (!operatingOnTypes.Contains(typeof(AssessmentPeriod))) operatingOnTypes.Add(typeof(AssessmentPeriod));
                if (!operatingOnTypes.Contains(typeof(Course))) operatingOnTypes.Add(typeof(Course));

                return view;
            }
        }


        /// <summary>
        /// Mirror of ForAssessmentPeriodForm. It drops the course title column, routes Delete to
        /// DeleteForCourse, and makes double click and the extra menu and toolbar entries open the
        /// assessment period through EditForCourseForm.
        /// </summary>
        public virtual LayoutConfiguration ForCourseForm
        {
            get
            {
                var layout = this.RunAdjustment(this.GridForm).SetFormCommand("FORCOURSEFORM");

                layout.Items.ChangeBy((f) => f is GridConfiguration, (f) =>
                {
                    var grid = (f as GridConfiguration);

                    grid.ColumnSetup.RemoveBy(nameof(this.CourseTitle));

                    grid.ContextMenu.ChangeBy((x) => x.PropertyName == "Delete", (x) =>
                    {
                        x.PropertyName = "DeleteForCourse";
                        x.Title = "Remove"; 
                        return x;
                    });

                    /// Double click -- Edit 
                    grid.DoubleClickPropertyName = nameof(this.EditForCourseForm);

                    // Insert Edit Link To This Assessment Period into context menu
                    grid.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(this.EditForCourseForm), Title = "Edit AssessmentPeriod",});

                    // Edit AssessmentPeriod
                    grid.ContextMenu.ChangeBy((x) => x.PropertyName == "Edit", (x) =>
                    {
                        x.Title = "Edit Relationship to AssessmentPeriod";
                        return x;
                    });


                    return grid;
                });



                layout.TopToolbar.ChangePropertyName("New", "NewForCourse");

                if (layout.InitialSort == null) AdjustGridSort(layout);

                layout.TopToolbar.InsertBefore((x) => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(this.EditForCourseForm)));
                layout.TopToolbar.ChangePropertyName("Delete", nameof(this.DeleteForCourse));

                layout.Label = LabelConfiguration.TextOnly("Using this Course");

                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        /// <summary>
        /// Header for NewForCourseForm that shows the Title of __view in bold.
        /// </summary>
        [TemplateField()]
        public string NewForCourseTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Assessment Period to Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }


        /// <summary>
        /// Course-side new state, paired with NEWFORCOURSEFORM.
        /// </summary>
        public virtual StateConfiguration NewForCourse
        {
            get
            {
                var view = this.RunAdjustment(this.New).WithCommand("NEWFORCOURSE", "NEWFORCOURSEFORM");

                view.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");

                return view;
            }
        }


        /// <summary>
        /// Course-side new form: CourseID is removed, and AssessmentPeriodID becomes the wrapped
        /// picker at the top after the header.
        /// </summary>
        public virtual LayoutConfiguration NewForCourseForm
        {
            get
            {
                var layout = this.RunAdjustment(this.NewForm);

                layout.SetFormCommand("NEWFORCOURSEFORM");

                layout.Items.RemoveBy(nameof(CourseID));

                layout.Label.Text = "Add Assessment Period to Course";

                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseTemplate"));

                layout.Items.ReplaceBy(
                    (x) => x.PropertyName == nameof(AssessmentPeriodID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Assessment Period or create a new one..."),
                        Layout = FieldSetLayout.Stack,

                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(nameof(AssessmentPeriodID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );

                // Also bound to SaveNewAndNewForAssessmentPeriod, so Enter here runs the same
                // weight check and registration-join step as the period-side form.
                layout.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNewForAssessmentPeriod));
                layout.TopToolbar.SetEnter(nameof(SaveNewAndNewForAssessmentPeriod));
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }


        /// <summary>
        /// Same shape as DeleteForAssessmentPeriod, under the DELETEFORCOURSE command.
        /// </summary>
        public virtual ActionConfiguration DeleteForCourse
        {
            get
            {
                var action = this.RunAdjustment(this.Delete).SetCommand("DELETEFORCOURSE");

                action.Label.Text = "Remove";
                
                return action;
            }
        }


        /// <summary>
        /// Opens the selected row's assessment period in AssessmentPeriodView edit mode in a
        /// window, and needs a selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForCourseForm
        {
            get
            {
                var link = new ViewLinkConfiguration
                {
                    ViewName = typeof(AssessmentPeriodView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Assessment Period", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };

                return link;
            }
        }


        /// <summary>
        /// Opens a blank AssessmentPeriodView new form in a window, needing no selection.
        /// </summary>
        public virtual ViewLinkConfiguration NewAssessmentPeriodForCourse
        {
            get
            {
                var link = new ViewLinkConfiguration
                {
                    ViewName = typeof(AssessmentPeriodView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Assessment Period", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" },
                };

                return link;
            }
        }
        #endregion ForCourse

        /// <summary>
        /// Default grid columns. FastColumnList takes pairs of name and width, and the three key
        /// columns get width 0.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList
                    {
                        { nameof(CourseJoinAssessmentPeriodID), 0 },
                        { nameof(AssessmentPeriodTitle), 120 },
                        { nameof(AssessmentPeriodID), 0 },
                        { nameof(CourseTitle), 120 },
                        { nameof(CourseID), 0 },
                        { nameof(ReleaseToParents), 144 },
                        { nameof(HideNarrative), 117 },
                        { nameof(WeightPercentageOverride), 120 },
                        { nameof(ExcludeFromWeightingOverride), 252 },
                    };
            }
        }


        public override string GridLabelText
        {
            get
            {
                return "Course Join Assessment Periods";
            }
        }


        /// <summary>
        /// Ascending by assessment period title.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = nameof(this.AssessmentPeriodTitle), Direction = SortDirection.Ascending };
            }
        }


        public override string EditFormTitle
        {
            get
            {
                return "Edit  Assessment Period to Course ";
            }
        }


        /// <summary>
        /// Edit-form header whose placeholders are built with nameof, so they follow renames. Their
        /// values come from the title fields that EditFormAdditionalDataFields adds.
        /// </summary>
        [TemplateField()]
        public string HeaderForEdit
        {
            get
            {
                return "<div style='padding: 10px;'>Assessment Period :&nbsp;&nbsp;<b>{{" + nameof(AssessmentPeriodTitle) + "}}</b><br/><br/>" +
                    "Course:&nbsp;&nbsp;<b>{{" + nameof(CourseTitle) + "}}</b></div>";
            }
        }


        /// <summary>
        /// Builds the edit form from the new-form items. OverrideNewFormItems always returns a list
        /// here, so AdjustNewFormItems on NewFormFields is not reached. The two InsertAt(0) calls
        /// leave the header first and the row of two edit buttons second.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var uxTemplate = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);

                uxTemplate.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Button(nameof(EditForAssessmentPeriodForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button(nameof(EditForCourseForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                }));
                uxTemplate.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // Both keys are taken off the edit form, so an existing link keeps its period and
                // course, and the header shows their titles instead.
                uxTemplate.RemoveBy(nameof(AssessmentPeriodID));
                uxTemplate.RemoveBy(nameof(CourseID));

                // Adds a tab with gradebook entry and student progress subviews under the
                // FORCOURSEJOINASSESSMENTPERIOD command, plus the tab GetModifiableTab builds for
                // the primary key.
                uxTemplate.Add(
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Gradebook Entries", typeof(GradebookEntryView), "FORCOURSEJOINASSESSMENTPERIOD"),
                            SubviewConfiguration.SimpleAsFit("Gradebook Student Progresses", typeof(GradebookStudentProgressView), "FORCOURSEJOINASSESSMENTPERIOD"),
                                        
                            GetModifiableTab(nameof(CourseJoinAssessmentPeriodID)),
                        },
                    }
                );

                return uxTemplate;
            }
        }

        /// <summary>
        /// Extends the new-form data fields, and the Contains checks skip any name already present.
        /// Starting from the single ID entry, the result holds seven names: the ID, Created,
        /// CreatedBy, Modified, ModifiedBy, AssessmentPeriodTitle and CourseTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var defaults = this.NewFormAdditionalDataFields;

                var fields = defaults.ToList();

                if (!fields.Contains(nameof(Created))) fields.Add(nameof(Created));
                if (!fields.Contains(nameof(CreatedBy))) fields.Add(nameof(CreatedBy));
                if (!fields.Contains(nameof(Modified))) fields.Add(nameof(Modified));
                if (!fields.Contains(nameof(ModifiedBy))) fields.Add(nameof(ModifiedBy));

                if (!fields.Contains(nameof(AssessmentPeriodTitle))) fields.Add(nameof(AssessmentPeriodTitle));
                if (!fields.Contains(nameof(CourseTitle))) fields.Add(nameof(CourseTitle));
                
                defaults = fields.ToArray();
                return defaults;
            }
        }


        public override string NewFormTitle
        {
            get
            {
                return "Add  Assessment Period to Course ";
            }
        }


        /// <summary>
        /// Base new-form field list. OverrideNewFormItems takes its place as the starting point of
        /// EditFormFields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                var uxTemplate = new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto(nameof(AssessmentPeriodID)),
                    FieldConfiguration.Auto(nameof(CourseID)),
                    FieldConfiguration.Auto(nameof(this.ReleaseToParents)),
                    FieldConfiguration.Auto(nameof(this.HideNarrative)),
					FieldConfiguration.Auto(nameof(this.WeightPercentageOverride)),
                    FieldConfiguration.Auto(nameof(this.ExcludeFromWeightingOverride)),
                };


                return uxTemplate;
            }
        }


        /// <summary>
        /// Names the key through the tw_CourseJoinAssessmentPeriod data type, so new forms carry
        /// the primary key.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return
                    new string[] {
                        nameof(tw_CourseJoinAssessmentPeriod.CourseJoinAssessmentPeriodID),
                    };
            }
        }


        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }


        /// <summary>
        /// Adds a "Removing..." mask to the inherited delete. DeleteForAssessmentPeriod and
        /// DeleteForCourse start from this property and inherit the mask.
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

        #endregion Views
    }
}
