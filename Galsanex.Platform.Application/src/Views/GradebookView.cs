/*
 * Defines the admin view configuration for gradebook records: attribute-tagged properties that
 * describe each field, the grid columns, the new and edit form layouts, and extra states and forms
 * that list, add, edit and remove gradebooks under one parent course or one gradebook scale
 * template. Each scoped variant starts from a generic configuration (Grid, GridForm, New, NewForm,
 * Edit, EditForm, Delete), passes it through RunAdjustment, then renames its Command, its
 * LayoutCommand and the toolbar and context-menu property names. Every state's LayoutCommand
 * string must equal the LayoutCommand of the layout it opens, for example "FORCOURSEFORM" on
 * ForCourse and ForCourseForm. The nested NiceView class derives from this view and adds portal
 * variants that set SecureWith to null, its own new and edit forms, and a copy flow: CopyFrom
 * opens CopyFromForm, which embeds the LISTFORCOURSE list, and DoCopyFrom copies the gradebooks
 * checked in that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Each public property with DataField and related attributes becomes a field: PrimaryKey,
    /// IsRequired, NewValue, ForeignKey and PicklistField drive the key, the validation, the
    /// defaults and the pickers. Other members are read by property name, so renaming a property
    /// means updating every string that refers to it.
    /// </summary>
    public class GradebookView : CrudViewBaseSimple<Gradebook, Gradebook.Full, Gradebook.App, Data.tw_Gradebook, Guid>
    {
        /// <summary>
        /// Shares the "COPYFROMCOURSEFORM" layout command with CopyFromCourseForm just below, which
        /// links this state to that form.
        /// </summary>
        public StateConfiguration CopyFromCourse
        {
            get
            {
                var ret = new StateConfiguration()
                {
                    Command = "COPYFROMCOURSE",
                    LayoutCommand = "COPYFROMCOURSEFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return new List<object>() { 
                            new
                            {
                            }
                        };
                    }),


                };
                
                return ret;
            }
        }
        public LayoutConfiguration CopyFromCourseForm
        {
            get
            {
                var ret = new FormConfiguration()
                {
                    LayoutCommand = "COPYFROMCOURSEFORM",
                    DataFields = new List<string>() { },

                };

                return ret;
            }
        }
        /// <summary>
        /// Link that opens GradingView in its BYGRADEBOOK state. A selected record is required, and
        /// the first row is selected automatically when none is chosen.
        /// </summary>
        public ViewLinkConfiguration ShowGradingView
        {
            get
            {
                var ret = new ViewLinkConfiguration()
                {
                    ViewName = typeof(GradingView),
                    Command = "BYGRADEBOOK",
                    Label = LabelConfiguration.TextAndIcon("Switch to Entry View", "tw-icon-edit"), 
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                   

                };
               
                return ret;
            }
        }

        /// <summary>
        /// Keeps every item of the base edit form and only appends the link to the grading view.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                var ret = base.EditForm;
                // Toolbar items point to members by property name, so nameof keeps this entry
                // valid if ShowGradingView is renamed.
                ret.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(ShowGradingView)));
                return ret;
            }
        }



        //  Make a map of fields for grid view.
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [Common.Admin.Views.NiceName("Gradebook")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Hidden]
        [Common.Admin.Views.Disabled]
        public virtual Guid GradebookID { get; set; }

        /// <summary>
        /// The ForeignKey attribute names CourseTitle as the property that carries the course's
        /// Title, which is why CourseTitle sits next to this ID. Unlike GradebookScaleTemplateID,
        /// this field is required and marked UniqueValue.
        /// </summary>
        [Common.Admin.Views.DataField]
        [IsRequired()]
        [UniqueValue()]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.NiceName("Course")]
        [ForeignKey(typeof(Course), "Title", "CourseTitle","Course")]
        [PicklistField(PicklistName = typeof(Course.CoursePickList), Mode =PicklistMode.Quick)]
        [Common.Admin.Views.DoNotEncode]
        public virtual Guid CourseID { get; set; }

        /// <summary>
        /// Readable counterpart of CourseID, filled through the ForeignKey mapping. It is not
        /// virtual and not required, and it is searchable where the ID is not.
        /// </summary>
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.Searchable]
        [Common.Admin.Views.NiceName("Course")]
        [Common.Admin.Views.DataField]
        public string CourseTitle { get; set; }

        /// <summary>
        /// A non-nullable Guid without IsRequired. Its readable title travels in
        /// GradebookScaleTemplateTitle, as named in the ForeignKey attribute.
        /// </summary>
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.NiceName("Gradebook Scale Template")]
        [ForeignKey(typeof(GradebookScaleTemplate), "Title", "GradebookScaleTemplateTitle", "Gradebook Scale Template")]
        [PicklistField(PicklistName = typeof(GradebookScaleTemplate.GradebookScaleTemplatePickList), Mode = PicklistMode.Quick )]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        public virtual Guid GradebookScaleTemplateID { get; set; }

        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.Searchable]
        [Common.Admin.Views.NiceName("Gradebook Scale Template")]
        [Common.Admin.Views.DataField]
        public string GradebookScaleTemplateTitle { get; set; }

        /// <summary>
        /// Required, up to 100 characters, and starts as an empty string on new records. A new
        /// record therefore has to be given a title before the required check passes.
        /// </summary>
        [IsRequired()]
        [StringLength(100)]
        [NewValue("")]
        [Common.Admin.Views.Searchable()]
        [Common.Admin.Views.NiceName("Title")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        public virtual string Title { get; set; }

        /// <summary>
        /// New records start with categories turned on, and the long NiceName text serves as the
        /// help for the field.
        /// </summary>
        [IsRequired()]
        [NewValue(true)]
        [Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [Common.Admin.Views.NiceName("Use Gradebook Categories", "Gradebook categories can be applied to your assignments. Each category will have it's own grade score comprised of the grades your student's earn on the assignments in that category.<br /><br />(Optional) You may also assign different weights to your categories so that some may be worth more than others.")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        public virtual bool UseGradebookCategories { get; set; }

        /// <summary>
        /// The property name is spelled "Gradbook". GridColumns, NewFormFields and the DataFields
        /// lists in NiceView use the same spelling as strings, so a rename has to change all of
        /// them together.
        /// </summary>
        [IsRequired()]
        [NewValue(true)]
        [Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [Common.Admin.Views.NiceName("Use Gradebook Category Weighting", "Category weighting allows teachers to assign different levels of 'weight' to particular assignments within a course. The value of an assignment is determined by the weight of the category that it falls under. For example, an assignment under the 'Tests' category, such as a final test, may be given more 'weight' in determining a course grade than an individual homework assignment in the 'Homework' category, which may reflect only a small percentage of the final grade. If you leave this unchecked, then the final grade will be determined by the value of the assignments alone and the system will ignore category weights altogether (if there are multiple categories, they will all be worth the same).")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        public virtual bool UseGradbookCategoryWeighting { get; set; }

        /// <summary>
        /// Shown to users as "Use Snapshot Period". It defaults to false, while categories,
        /// weighting and IncludeFinal default to true.
        /// </summary>
        [IsRequired()]
        [NewValue(false)]
        [Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [Common.Admin.Views.NiceName("Use Snapshot Period", "Often, schools may elect to use two or more \"periods\" during a term to assess a student and generate different kinds of reports. For example, a school may use a <strong>mid term</strong> period to create progress reports and an <strong>end of term</strong> period to create final reports.<br /><br />When using snapshot periods in the gradebook, the main benefit is to allow teachers to generate an additional kind of gradebook snapshot. By default, teachers can generate snapshots for the entire school year or for a specific date range. If your gradebook requires snapshot periods, you can generate an additional kind of snapshot based on a specific snapshot period which shows grade totals only for the assignments designated to be in that period.")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        public virtual bool UseGradingPeriod { get; set; }

        [IsRequired()]
        [NewValue(true)]
        [Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [Common.Admin.Views.NiceName("Include Final")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        public virtual bool IncludeFinal { get; set; }

        /// <summary>
        /// New records start with Rounding at 2.
        /// </summary>
        [IsRequired()]
        [NewValue(2)]
        [Common.Admin.Views.NiceName("Rounding")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        public virtual int Rounding { get; set; }

        /// <summary>
        /// Optional, up to 50 characters, and defaults to an empty string.
        /// </summary>
        [StringLength(50)]
        [NewValue("")]
        [Common.Admin.Views.Searchable()]
        [Common.Admin.Views.NiceName("Display Type")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        public virtual string DisplayType { get; set; }

        //  Make a map for audit trail fields
        [IsRequired()]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [Common.Admin.Views.NiceName("Created")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable and disabled. This audit field and the other three are not part of
        /// NewFormFields, so they reach the edit form only through EditFormAdditionalDataFields.
        /// </summary>
        [Common.Admin.Views.NiceName("Created By")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired()]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [Common.Admin.Views.NiceName("Modified")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        public virtual DateTime Modified { get; set; }

        [Common.Admin.Views.NiceName("Modified By")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Grid state limited to the gradebooks of one scale template. It reuses the adjusted Grid
        /// and swaps in its own commands and data method.
        /// </summary>
        public virtual StateConfiguration ForGradebookScaleTemplate
        {
            get
            {
                var ret = RunAdjustment(Grid);
                ret.Command = "FORGRADEBOOKSCALETEMPLATE";
                ret.LayoutCommand = "FORGRADEBOOKSCALETEMPLATEFORM";
                // Rows are loaded through Gradebook.App.GetByGradebookScaleTemplateID instead of
                // the Grid method that came from RunAdjustment.
                ret.Method = MethodConfiguration.MethodInvoke(typeof(Gradebook.App), nameof(Gradebook.App.GetByGradebookScaleTemplateID));
                // Names GradebookScaleTemplateID as the property that links this state's records
                // to the type it operates on.
                ret.OperatingOnTypeMatchPropertyName = nameof(GradebookScaleTemplateID);
                return ret;
            }
        }

        /// <summary>
        /// Grid layout for ForGradebookScaleTemplate, built from GridForm. It rewires the grid's
        /// actions to the template-scoped versions.
        /// </summary>
        public virtual LayoutConfiguration ForGradebookScaleTemplateForm
        {
            get
            {
                var ret = RunAdjustment(GridForm);
                ret.LayoutCommand = "FORGRADEBOOKSCALETEMPLATEFORM";
                // Only items that are GridConfiguration are changed. The lambda returns the same
                // grid object after editing it in place.
                ret.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    var grid = item as GridConfiguration;

                    // Every row here belongs to the template being viewed, so the template title
                    // column would repeat the same value and is dropped.
                    grid.ColumnSetup.RemoveBy("GradebookScaleTemplateTitle");

                    // Delete in the context menu now calls the scoped remove action, labelled
                    // "Remove".
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                        x =>
                        {
                            x.PropertyName = "DeleteForGradebookScaleTemplate";
                            x.Title = "Remove";
                            return x;
                        });

                    // A double-click opens the scoped edit state instead of the generic one.
                    grid.DoubleClickPropertyName = "EditForGradebookScaleTemplate";

                    // The menu ends with two entries: the generic Edit, retitled "Edit
                    // Relationship to ", and the new scoped edit titled "Edit " placed just after
                    // it.
                    grid.ContextMenu.InsertAfter(g => g.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForGradebookScaleTemplate", Title = "Edit " });

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                       x =>
                       {
                           x.Title = "Edit Relationship to ";
                           return x;
                       });

                    return grid;
                });
                // The toolbar's New and Delete buttons are pointed at the scoped actions. A sort
                // is set only when the layout has none yet, so a sort already present is kept.
                ret.TopToolbar.ChangePropertyName("New", "NewForGradebookScaleTemplate");
                if (ret.InitialSort == null) AdjustGridSort(ret);
                ret.TopToolbar.ChangePropertyName("Delete", "DeleteForGradebookScaleTemplate");

                ret.Label = LabelConfiguration.TextOnly("Gradebooks");


                // BottomToolbar can be null, so it is checked before the "Tree" item is removed.
                if (ret.BottomToolbar != null) ret.BottomToolbar.RemoveBy("Tree");

                // Computed after all the item changes above, so the focus lands on a field that is
                // still in the layout.
                ret.FocusPropertyName = FirstFocusableField(ret.Items);


                return ret;
            }
        }

        /// <summary>
        /// Header placed at the top of NewForGradebookScaleTemplateForm. The Handlebars-style block
        /// renders Title from the __view object in the template's data.
        /// </summary>
        [Common.Admin.Views.TemplateField]
        public string NewForGradebookScaleTemplateTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Gradebook to Gradebook Scale Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Add state for the template-scoped grid. The label has only an icon because its text is
        /// null.
        /// </summary>
        public virtual StateConfiguration NewForGradebookScaleTemplate
        {
            get
            {
                var ret = RunAdjustment(New);
                ret.Command = "NEWFORGRADEBOOKSCALETEMPLATE";
                ret.LayoutCommand = "NEWFORGRADEBOOKSCALETEMPLATEFORM";
                ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return ret;
            }
        }

        /// <summary>
        /// Add form used from the template-scoped grid, built from NewForm.
        /// </summary>
        public virtual LayoutConfiguration NewForGradebookScaleTemplateForm
        {
            get
            {
                var ret = RunAdjustment(NewForm);
                var remap = new ParameterMap("GradebookTitle", "GradebookTitle");
                ret.LayoutCommand = "NEWFORGRADEBOOKSCALETEMPLATEFORM";


                // Drops the template picker from this form, so the user cannot choose a different
                // template here.
                ret.Items.RemoveBy("GradebookScaleTemplateID");
                ret.Label.Text = "Add Gradebook to Gradebook Scale Template";

                // Inserted at index 0 so the header renders above every other field.
                ret.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGradebookScaleTemplateTemplate"));

                // An item whose PropertyName is GradebookID is replaced by a fit-layout fieldset.
                // The fieldset wraps the same auto field at Anchor95 size under a "find or create"
                // label.
                ret.Items.ReplaceBy(x => x.PropertyName == "GradebookID",
                       new FieldSetConfiguration()
                       {
                           Label = LabelConfiguration.TextOnly("Find an existing Gradebook or create a new one..."),
                           Layout = FieldSetLayout.Fit,
                           Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("GradebookID").WithSize(SizeConfiguration.Anchor95) }
                       });

                // The save-and-continue button becomes save-and-new, and Enter triggers that same
                // action.
                ret.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                ret.TopToolbar.SetEnter("SaveNewAndNew");

                ret.FocusPropertyName = FirstFocusableField(ret.Items);


                return ret;
            }
        }

        /// <summary>
        /// Edit state opened by a double-click or by the "Edit " menu entry in the template-scoped
        /// grid.
        /// </summary>
        public virtual StateConfiguration EditForGradebookScaleTemplate
        {
            get
            {
                var ret = RunAdjustment(Edit);
                ret.Command = "EDITFORGRADEBOOKSCALETEMPLATE";
                ret.LayoutCommand = "EDITFORGRADEBOOKSCALETEMPLATEFORM";
                ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return ret;
            }
        }

        /// <summary>
        /// The edit form without the template picker. The field is removed before
        /// MarkFirstFocusField runs, so the focus cannot be given to the removed field.
        /// </summary>
        public virtual LayoutConfiguration EditForGradebookScaleTemplateForm
        {
            get
            {
                var ret = RunAdjustment(EditForm);
                ret.LayoutCommand = "EDITFORGRADEBOOKSCALETEMPLATEFORM";
                ret.Items.RemoveBy(nameof(GradebookScaleTemplateID));

                MarkFirstFocusField(ret.Items);

                return ret;
            }
        }

        /// <summary>
        /// Delete action used by the template-scoped grid. It keeps the base delete behaviour but
        /// has its own command and the label "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForGradebookScaleTemplate
        {
            get
            {
                var ret = RunAdjustment(Delete);
                ret.Command = "DELETEFORGRADEBOOKSCALETEMPLATE";
                ret.Label.Text = "Remove";

                return ret;
            }
        }



        /// <summary>
        /// The course counterpart of ForGradebookScaleTemplate. It loads rows through GetByCourseID
        /// and links them through CourseID.
        /// </summary>
        public virtual StateConfiguration ForCourse
        {
            get
            {
                var ret = RunAdjustment(Grid);
                ret.Command = "FORCOURSE";
                ret.LayoutCommand = "FORCOURSEFORM";
                ret.Method = MethodConfiguration.MethodInvoke(typeof(Gradebook.App), nameof(Gradebook.App.GetByCourseID));
                ret.OperatingOnTypeMatchPropertyName = nameof(CourseID);
                return ret;
            }
        }
        /// <summary>
        /// Course-scoped grid layout. It makes the same changes as ForGradebookScaleTemplateForm,
        /// but drops CourseTitle and points to the ForCourse actions.
        /// </summary>
        public virtual LayoutConfiguration ForCourseForm
        {
            get
            {
                var ret = RunAdjustment(GridForm);
                ret.LayoutCommand = "FORCOURSEFORM";
                ret.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    var grid = item as GridConfiguration;

                    grid.ColumnSetup.RemoveBy("CourseTitle");

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                        x =>
                        {
                            x.PropertyName = "DeleteForCourse";
                            x.Title = "Remove";
                            return x;
                        });

                    grid.DoubleClickPropertyName = "EditForCourse";

                    grid.ContextMenu.InsertAfter(g => g.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForCourse", Title = "Edit " });

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                       x =>
                       {
                           x.Title = "Edit Relationship to ";
                           return x;
                       });

                    return grid;
                });
                ret.TopToolbar.ChangePropertyName("New", "NewForCourse");
                if (ret.InitialSort == null) AdjustGridSort(ret);
                ret.TopToolbar.ChangePropertyName("Delete", "DeleteForCourse");

                ret.Label = LabelConfiguration.TextOnly("Gradebooks");


                if (ret.BottomToolbar != null) ret.BottomToolbar.RemoveBy("Tree");

                ret.FocusPropertyName = FirstFocusableField(ret.Items);


                return ret;
            }
        }

        /// <summary>
        /// Header inserted at the top of the base NewForCourseForm. NiceView builds its own
        /// NewForCourseForm, which does not use this template.
        /// </summary>
        [Common.Admin.Views.TemplateField]
        public string NewForCourseTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Gradebook to Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Add state for the course-scoped grid, with an icon-only label. NiceView overrides it to
        /// add label text and a different data method.
        /// </summary>
        public virtual StateConfiguration NewForCourse
        {
            get
            {
                var ret = RunAdjustment(New);
                ret.Command = "NEWFORCOURSE";
                ret.LayoutCommand = "NEWFORCOURSEFORM";
                ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return ret;
            }
        }

        /// <summary>
        /// Base add form for the course scope. It removes the course picker, puts the header first,
        /// wraps GradebookID in a fieldset and switches the save buttons, as the template version
        /// does.
        /// </summary>
        public virtual LayoutConfiguration NewForCourseForm
        {
            get
            {
                var ret = RunAdjustment(NewForm);
                var remap = new ParameterMap("GradebookTitle", "GradebookTitle");
                ret.LayoutCommand = "NEWFORCOURSEFORM";


                ret.Items.RemoveBy("CourseID");
                ret.Label.Text = "Add Gradebook to Course";

                ret.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseTemplate"));

                ret.Items.ReplaceBy(x => x.PropertyName == "GradebookID",
                       new FieldSetConfiguration()
                       {
                           Label = LabelConfiguration.TextOnly("Find an existing Gradebook or create a new one..."),
                           Layout = FieldSetLayout.Fit,
                           Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("GradebookID").WithSize(SizeConfiguration.Anchor95) }
                       });

                ret.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                ret.TopToolbar.SetEnter("SaveNewAndNew");

                ret.FocusPropertyName = FirstFocusableField(ret.Items);


                return ret;
            }
        }

        /// <summary>
        /// Course-scoped edit state. NiceView overrides it, so a NiceView instance receives
        /// NiceView's version wherever this property is read.
        /// </summary>
        public virtual StateConfiguration EditForCourse
        {
            get
            {
                var ret = RunAdjustment(Edit);
                ret.Command = "EDITFORCOURSE";
                ret.LayoutCommand = "EDITFORCOURSEFORM";
                ret.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return ret;
            }
        }

        /// <summary>
        /// The edit form without the course picker. Focus is marked only after the removal.
        /// </summary>
        public virtual LayoutConfiguration EditForCourseForm
        {
            get
            {
                var ret = RunAdjustment(EditForm);
                ret.LayoutCommand = "EDITFORCOURSEFORM";
                ret.Items.RemoveBy(nameof(CourseID));

                MarkFirstFocusField(ret.Items);

                return ret;
            }
        }

        /// <summary>
        /// Built from Delete, which is virtual. On a NiceView instance this picks up NiceView's
        /// Delete override, so SecureWith is already null here too.
        /// </summary>
        public virtual ActionConfiguration DeleteForCourse
        {
            get
            {
                var ret = RunAdjustment(Delete);
                ret.Command = "DELETEFORCOURSE";
                ret.Label.Text = "Remove";

                return ret;
            }
        }



        /// <summary>
        /// Each ID column has width 0 and is listed right after its readable title column. The
        /// strings must match the property names exactly, including "UseGradbookCategoryWeighting".
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var ret = new FastColumnList();

                ret.Add("Title", 240);
                ret.Add("GradebookID", 0);
                ret.Add("CourseTitle", 120);
                ret.Add("CourseID", 0);
                ret.Add("GradebookScaleTemplateTitle", 120);
                ret.Add("GradebookScaleTemplateID", 0);
                ret.Add("UseGradebookCategories", 198);
                ret.Add("UseGradbookCategoryWeighting", 252);
                ret.Add("UseGradingPeriod", 144);
                ret.Add("IncludeFinal", 108);
                ret.Add("Rounding", 120);
                ret.Add("DisplayType", 120);

                return ret;
            }
        }

        /// <summary>
        /// Label text for the generic gradebook grid.
        /// </summary>
        public override string GridLabelText
        {
            get
            {
                return "Gradebooks";
            }
        }

        /// <summary>
        /// Default order for the grid: Title, ascending.
        /// </summary>
        public override Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                var ret = new Common.Lib.Linq.SortBy
                {
                    PropertyName = "Title",
                    Direction = Common.Lib.Linq.SortDirection.Ascending
                };
                return ret;
            }
        }

        /// <summary>
        /// {{Title}} is filled from the record being edited.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit Gradebook: {{Title}}";
            }
        }

        /// <summary>
        /// The edit form shows the same fields as the new form plus one tab of related lists.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is set; otherwise it uses NewFormFields after
                // AdjustNewFormItems. Any change to the new form therefore carries over to the
                // edit form.
                var ret = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);


                // The tab is 400 high. It holds four child lists, each opened in its FORGRADEBOOK
                // state, and the tab returned by GetModifiableTab for GradebookID.
                ret.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                {
                    SubviewConfiguration.SimpleAsFit("Gradebook Scale Items", typeof(GradebookScaleItemView), "FORGRADEBOOK"),
                    SubviewConfiguration.SimpleAsFit("Gradebook Special Notation Items", typeof(GradebookSpecialNotationItemView), "FORGRADEBOOK"),
                    SubviewConfiguration.SimpleAsFit("Gradebook Categories", typeof(GradebookCategoryView), "FORGRADEBOOK"),
                    SubviewConfiguration.SimpleAsFit("Gradebook Entries", typeof(GradebookEntryView), "FORGRADEBOOK"),
                    GetModifiableTab("GradebookID")
                }
                });


                return ret;
            }
        }

        /// <summary>
        /// The new form's extra data fields plus the four audit fields and the two foreign-key
        /// title fields.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copied into a list because an array cannot grow. Each Contains check skips a
                // name that is already present, so no name appears twice. Example: the base
                // returns {"GradebookID"}, and the result is GradebookID, Created, CreatedBy,
                // Modified, ModifiedBy, CourseTitle, GradebookScaleTemplateTitle.
                string[] ret = NewFormAdditionalDataFields;
                var dataFields = ret.ToList();
                if (!dataFields.Contains("Created")) dataFields.Add("Created");
                if (!dataFields.Contains("CreatedBy")) dataFields.Add("CreatedBy");
                if (!dataFields.Contains("Modified")) dataFields.Add("Modified");
                if (!dataFields.Contains("ModifiedBy")) dataFields.Add("ModifiedBy");
                if (!dataFields.Contains("CourseTitle")) dataFields.Add("CourseTitle");
                if (!dataFields.Contains("GradebookScaleTemplateTitle")) dataFields.Add("GradebookScaleTemplateTitle");
                ret = dataFields.ToArray();
                return ret;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Gradebook";
            }
        }

        /// <summary>
        /// The list order is the order of the fields on the form. GradebookID is not listed here;
        /// it is sent through NewFormAdditionalDataFields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("CourseID"),

                    FieldConfiguration.Auto("GradebookScaleTemplateID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("UseGradebookCategories"),
                    FieldConfiguration.Auto("UseGradbookCategoryWeighting"),
                    FieldConfiguration.Auto("UseGradingPeriod"),
                    FieldConfiguration.Auto("IncludeFinal"),
                    FieldConfiguration.Auto("Rounding"),
                    FieldConfiguration.Auto("DisplayType"),
                };
            }
        }

        /// <summary>
        /// Carries the key with the form data even though no field for it is shown.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "GradebookID" };
            }
        }


        /// <summary>
        /// Portal version of the view. It inherits every field and configuration above and adds the
        /// three copy-flow fields used by CopyFromForm and DoCopyFrom.
        /// </summary>
        public class NiceView : GradebookView
        {

            /// <summary>
            /// Term chosen in the copy form. CopyFrom seeds it from the target course's TermID.
            /// </summary>
            [DataField]
            [Common.Admin.Views.NiceName("Term of the Course to copy from")]
            public Guid? TermID { get; set; }

            [DataField]
            [Common.Admin.Views.NiceName("Include Assignments?")]
            public bool IncludeAssignments { get; set; }

            /// <summary>
            /// Source course for the copy. DoCopyFrom reads this value, and the gradebook list in
            /// CopyFromForm reloads when it changes.
            /// </summary>
            [DataField]
            [Common.Admin.Views.NiceName("Choose a Course to copy from")]
            public Guid? FromCourseID { get; set; }

            /// <summary>
            /// Built from ForCourse, so it has ForCourse's method and CourseID link but a null
            /// SecureWith. It opens ForCourseForPortalForm.
            /// </summary>
            public StateConfiguration ForCourseForPortal
            {
                get
                {
                    var ret = RunAdjustment(ForCourse);

                    // Clears the SecureWith value inherited from ForCourse.
                    ret.SecureWith = null;
                    ret.Command = "FORCOURSEFORPORTAL";
                    ret.LayoutCommand = "FORCOURSEFORPORTALFORM";
                    return ret;
                }
            }

            /// <summary>
            /// Same as the base course edit state, but SecureWith is null and the label shows the
            /// text "Edit" next to the icon.
            /// </summary>
            public override StateConfiguration EditForCourse
            {
                get
                {
                    var ret = base.EditForCourse;
                    ret.SecureWith = null;
                    ret.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                    return ret;
                }
            }

            /// <summary>
            /// Same as the base course add state, but SecureWith is null, the label has text, and
            /// the starting data comes from Gradebook.App.GetNewForCourse.
            /// </summary>
            public override StateConfiguration NewForCourse
            {
                get
                {
                    var ret = base.NewForCourse;
                    ret.SecureWith = null;
                    ret.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");
                    ret.Method = MethodConfiguration.MethodInvoke(typeof(Gradebook.App), nameof(Gradebook.App.GetNewForCourse));
                    return ret;
                }
            }

            /// <summary>
            /// A plain state, not built through RunAdjustment, that loads a course's gradebooks for
            /// the checklist in CopyFromForm. That form embeds it as "LISTFORCOURSE" with a
            /// ParameterMap that pairs FromCourseID with CourseID.
            /// </summary>
            public StateConfiguration ListForCourse
            {
                get
                {
                    var ret = new StateConfiguration()
                    {
                        Command = "LISTFORCOURSE",
                        LayoutCommand = "LISTFORCOURSEFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(Gradebook.App), nameof(Gradebook.App.GetByCourseID)),
                    };

                    return ret;
                }
            }


            /// <summary>
            /// Opens the copy form for the course passed as CourseID. Its single returned row
            /// becomes the form's data, so the form label's {{Title}} shows the target course
            /// title.
            /// </summary>
            public StateConfiguration CopyFrom
            {
                get
                {
                    var ret = new StateConfiguration()
                    {
                        Command = "COPYFROM",
                        LayoutCommand = "COPYFROMFORM",
                        Label = LabelConfiguration.TextAndIcon("Copy From..", "tw-icon-copy"),
                        OperatingOnTypes = new List<Type>() { typeof(Gradebook), typeof(GradebookEntry) },
                        CausesDataChange = true,
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // A missing CourseID or an unknown course throws a plain Exception
                            // with a message. Nothing is returned in that case.
                            var courseID = p.GetValueOr<Guid?>("CourseID", null);
                            if (courseID == null) { throw new Exception("CourseID was null!"); }
                            var course = Course.Get(courseID.Value);
                            if(course == null) { throw new Exception("The course indicated does not exist!"); }
                            // One anonymous row: TermID comes from the course, SetFromCourseID
                            // holds the target course, Title is the course title, and FoundInTerm
                            // is always true.
                            return new List<object>() { new {
                                TermID = course.TermID,
                                SetFromCourseID = courseID,
                                Title = course.Title,
                                FoundInTerm = true
                            }};
                        }),


                    };
                    return ret;
                }
            }


            /// <summary>
            /// Same as the base action, but SecureWith is null. Save, SaveAndClose and Delete below
            /// change the same setting.
            /// </summary>
            public override ActionConfiguration SaveNewAndClose
            {
                get
                {
                    var ret = base.SaveNewAndClose;
                    ret.SecureWith = null;
                    return ret;
                }
            }

            public override ActionConfiguration Save
            {
                get
                {
                    var ret = base.Save;
                    ret.SecureWith = null;
                    return ret;
                }
            }


            /// <summary>
            /// Starts from base.Save, not from this class's Save, so it clears SecureWith itself.
            /// It runs under its own command, refreshes afterwards and resets the dirty flag.
            /// </summary>
            public ActionConfiguration SaveAndRefresh
            {
                get
                {
                    var ret = base.Save;
                    ret.Command = "SAVEANDREFRESH";
                    ret.Refresh = true;
                    ret.SecureWith = null;
                    ret.ResetDirty = true;
                    return ret;
                }
            }



            public override ActionConfiguration SaveAndClose
            {
                get
                {
                    var ret = base.SaveAndClose;
                    ret.SecureWith = null;
                    return ret;
                }
            }

            /// <summary>
            /// Because Delete is virtual, this override also reaches DeleteForCourse and
            /// DeleteForGradebookScaleTemplate whenever they are read on a NiceView instance.
            /// </summary>
            public override ActionConfiguration Delete
            {
                get
                {
                    var ret = base.Delete;
                    ret.SecureWith = null;
                    return ret;
                }
            }
            /// <summary>
            /// Button in CopyFromForm that performs the copy and then closes the form. It needs a
            /// selected record and auto-selects the first one.
            /// </summary>
            public ActionConfiguration DoCopyFrom
            {
                get
                {
                    var ret = new ActionConfiguration()
                    {
                        Command = "DOCOPYFROM",
                        Label = LabelConfiguration.TextAndIcon("Copy!", "tw-icon-copy"),
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // FromCourseID and CourseID come back null when absent.
                            // IncludeAssignments defaults to false.
                            var fromCourseID = p.GetValueOr<Guid?>("FromCourseID", null);
                            var courseID = p.GetValueOr<Guid?>("CourseID", null);
                            var includeAssignments = p.GetValueOr<bool>("IncludeAssignments", false);

                            // "Gradebooks" is the property name of the list subview in
                            // CopyFromForm, so it holds that list's rows.
                            var selectedGradebooks = p.GetValueOr<object[]>("Gradebooks", null);
                            // When "Gradebooks" reads as an empty array, it is read again as a
                            // single ParameterDictionary. If that succeeds, it is wrapped in a
                            // one-element array. A null array skips this step.
                            var selectedGradebook = selectedGradebooks != null && selectedGradebooks.Length == 0 ? p.GetValueOr<ParameterDictionary>("Gradebooks", null) : null;
                            if (selectedGradebooks != null && selectedGradebooks.Length == 0 && selectedGradebook != null) selectedGradebooks = new object[] { selectedGradebook };

                            // Collects only the IDs of the rows the user left checked.
                            var selectedGradebookIDs = new List<Guid>();
                            if (selectedGradebooks != null)
                            {
                                foreach (var sg in selectedGradebooks)
                                {
                                    // Each row is wrapped in a ParameterDictionary so its
                                    // "Include" and "GradebookID" values can be read with
                                    // defaults.
                                    var gradebookParameters = new ParameterDictionary(sg);
                                    // "Include" is the bulk checkbox that ListForCourseForm
                                    // exposes on each row. A row whose GradebookID is null is
                                    // skipped even when it is checked.
                                    var include = gradebookParameters.GetValueOr<bool>("Include", false);
                                    if (include)
                                    {
                                        var gradebookID = gradebookParameters.GetValueOr<Guid?>("GradebookID", null);
                                        if (gradebookID != null) selectedGradebookIDs.Add(gradebookID.Value);
                                    }
                                }
                            }

                            // .Value on a null FromCourseID or CourseID throws
                            // InvalidOperationException before CopyFrom runs. The ID list may be
                            // empty when no rows are checked.
                            return Gradebook.App.CopyFrom(fromCourseID.Value, courseID.Value, includeAssignments, selectedGradebookIDs);
                        }),
                        CausesDataChange = true,
                        OperatingOnTypes = new List<Type>() { typeof(Gradebook), typeof(GradebookEntry) },
                        Close = true,
                    };

                    return ret;
                }
            }

            /// <summary>
            /// Portal grid layout built from ForCourseForm. It adds the CopyFrom button and
            /// replaces the grid's columns.
            /// </summary>
            public LayoutConfiguration ForCourseForPortalForm
            {
                get
                {
                    var ret = RunAdjustment(ForCourseForm);

                    ret.LayoutCommand = "FORCOURSEFORPORTALFORM";
                    // Points the toolbar's New and Edit items at the course-scoped states that
                    // NiceView overrides.
                    ret.TopToolbar.ChangePropertyName("New", "NewForCourse");
                    ret.TopToolbar.ChangePropertyName("Edit", "EditForCourse");
                    ret.TopToolbar.Add(ToolbarItemConfiguration.Action("CopyFrom"));

                    // GetFirstGrid can return null, so the grid is changed only when one is found.
                    GridConfiguration grid = ret.Items.GetFirstGrid();
                    if (grid != null)
                    {
                       
                        // Replaces the columns with three: the ID at width 0, then Title and the
                        // scale template title at 200 each.
                        grid.ColumnSetup = new List<GridColumnConfiguration>()
                        {
                            GridColumnConfiguration.Simple(nameof(Gradebook.GradebookID), 0),
                            GridColumnConfiguration.Simple(nameof(Gradebook.Title), 200),
                            GridColumnConfiguration.Simple(nameof(Gradebook.Full.GradebookScaleTemplateTitle), 200),

                        };
                     
                    }


                    return ret;
                }
            }







            /// <summary>
            /// Checklist of one course's gradebooks for CopyFromForm. It loads only GradebookID and
            /// Title, which is all that DoCopyFrom reads from each row.
            /// </summary>
            public LayoutConfiguration ListForCourseForm
            {
                get
                {
                    var ret = new FormConfiguration()
                    {
                        LayoutCommand = "LISTFORCOURSEFORM",
                        DataFields = new List<string>() { "GradebookID", "Title" },
                        Items = new List<LayoutFieldConfiguration> {
                            new GridConfiguration()
                            {
                                // Every row starts checked, and each row's checkbox is exposed as
                                // "Include", which DoCopyFrom uses to filter the rows.
                                BulkActionsStartChecked = true, IncludeBulkCheckAsPropertyName = "Include",
                                ColumnSetup = new List<GridColumnConfiguration>()
                                {
                                    GridColumnConfiguration.Simple("Title",200)
                                }
                            }
                        }

                    };

                    return ret;
                }
            }
            /// <summary>
            /// Declared without override, so it hides the base EditForCourseForm; a GradebookView
            /// reference still gets the base version. Here NewForCourseForm resolves to NiceView's
            /// own form, not the base one.
            /// </summary>
            public LayoutConfiguration EditForCourseForm
            {
                get
                {
                    // Reuses NiceView's add form and changes its command, its label and its
                    // toolbar for editing.
                    var ret = RunAdjustment(NewForCourseForm);
                    ret.LayoutCommand = "EDITFORCOURSEFORM";
                    ret.Label = LabelConfiguration.TextOnly("Edit Gradebook: {{Title}}");
                    //make save and exit a save and refresh
                    ret.TopToolbar.ChangePropertyName("SaveNewAndClose", "SaveAndClose");
                    // Inserted after SaveAndClose, so SaveAndClose has to be renamed first for the
                    // insert to find its anchor.
                    ret.TopToolbar.InsertAfter("SaveAndClose", ToolbarItemConfiguration.Action("SaveAndRefresh"));

                    // The Title field is removed from the edit form's items, while the label still
                    // shows it through {{Title}}.
                    ret.Items.RemoveBy("Title");

                    //subviews
                    ret.Items.Add(
                        new TabConfiguration
                        {
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                SubviewConfiguration.Simple("Assignments", typeof(GradebookEntryView.NiceView), "FORCOURSE"),
                            }
                        }

                        );

                    return ret;
                }
            }

            /// <summary>
            /// Copy form opened by CopyFrom. The user picks a source term and course, sets whether
            /// assignments are included, and presses the DoCopyFrom button. Its toolbar has only
            /// Close, and IgnoreDirty is set.
            /// </summary>
            public LayoutConfiguration CopyFromForm
            {
                get
                {
                    // DataFields lists every value DoCopyFrom reads, including "Gradebooks". The
                    // subview's WithPropertyName("Gradebooks") fills that value, and its data
                    // awareness on FromCourseID reloads the list when FromCourseID changes.
                    var ret = new FormConfiguration()
                    {

                        LayoutCommand = "COPYFROMFORM",
                        DataFields = new List<string>() { "CourseID", "Title", "TermID", "FromCourseID", "IncludeAssignments", "Gradebooks" },
                        Label = LabelConfiguration.TextOnly("Copy Gradebooks from other course into {{Title}}"),

                        IgnoreDirty = true,
                        TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("Close"),
                        },
                        Items = new List<LayoutFieldConfiguration> {
                            FieldConfiguration.Auto("TermID"),
                            FieldConfiguration.Auto("FromCourseID"),
                            FieldConfiguration.Auto("IncludeAssignments"),
                            FieldConfiguration.Button("DoCopyFrom"),
                            FieldConfiguration.TemplateField("<h2 style=\"height:60px}}&nbsp;</h2>"),
                            

                            SubviewConfiguration.SimpleAsFit("Gradebooks in the copy from Course", typeof(GradebookView.NiceView), "LISTFORCOURSE", new ParameterMap("FromCourseID", "CourseID")).
                               WithPropertyName("Gradebooks").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "FromCourseID", Type = DataAwareChangeTypeEnum.Value })
                        }
                    };

                    return ret;
                }
            }

            /// <summary>
            /// Built from scratch rather than from NewForm, and it hides the base NewForCourseForm.
            /// The form shows five inputs, Title first with the focus, and the three yes/no options
            /// sit in one horizontal row.
            /// </summary>
            public LayoutConfiguration NewForCourseForm
            {
                get
                {
                    // DataFields also carries CourseID and CourseTitle. The label shows
                    // CourseTitle, and the only toolbar actions are SaveNewAndClose and Close.
                    var ret = new FormConfiguration()
                    {

                        LayoutCommand = "NEWFORCOURSEFORM",
                        DataFields = new List<string>() { "GradebookID",  "CourseID", "Title","CourseTitle", "GradebookEntryID", "GradebookByCourseID", "GradebookScaleTemplateID", "UseGradebookCategories",
                        "UseGradbookCategoryWeighting", "IncludeFinal","UseGradingPeriod", "Rounding","DisplayType"},
                        TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("SaveNewAndClose"),
                            ToolbarItemConfiguration.Action("Close"),
                        },
                        FocusPropertyName = "Title",
                        Label = LabelConfiguration.TextOnly("Add new Gradebook to {{CourseTitle}}"),
                        CssClass = "tw-gradebook-new-for-course-wrapper",
                        Items = new List<LayoutFieldConfiguration> {

                            FieldConfiguration.Auto("Title"),
                            FieldConfiguration.Auto("GradebookScaleTemplateID").WithLabel(LabelConfiguration.TextOnly("Grading Scale")).WithQuickTip("Grading scales let you represent students' grades with symbols or labels. E.g., A, B, C or Pass, Fail, etc."),
                            new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal
                            {
                                FieldConfiguration.Auto("UseGradingPeriod").WithQuickTip("Often, schools may elect to use two or more \"periods\" during a term to assess a student and generate different kinds of reports. For example, a school may use a <strong>mid term</strong> period to create progress reports and an <strong>end of term</strong> period to create final reports.<br /><br />When using grading periods in the gradebook, the main benefit is to allow teachers to generate an additional kind of gradebook snapshot. By default, teachers can generate snapshots for the entire school year or for a specific date range. If your gradebook requires grading periods, you can generate an additional kind of snapshot based on a specific grading period which shows grade totals only for the assignments designated to be in that period."),
                                FieldConfiguration.Auto("UseGradebookCategories").WithQuickTip("Gradebook categories can be applied to your assignments. Each category will have it's own grade score comprised of the grades your student's earn on the assignments in that category.<br /><br />(Optional) You may also assign different weights to your categories so that some may be worth more than others."),
                                FieldConfiguration.Auto("UseGradbookCategoryWeighting").WithQuickTip("Category weighting allows teachers to assign different levels of 'weight' to particular assignments within a course. The value of an assignment is determined by the weight of the category that it falls under. For example, an assignment under the 'Tests' category, such as a final test, may be given more 'weight' in determining a course grade than an individual homework assignment in the 'Homework' category, which may reflect only a small percentage of the final grade. If you leave this unchecked, then the final grade will be determined by the value of the assignments alone and JalmeVo will ignore category weights altogether (if there are multiple categories, they will all be worth the same).")
                            })
                        }
                    };

                    return ret;
                }
            }

        }


    }
}
