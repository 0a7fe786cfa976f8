/*
 * Defines the admin and portal screens for gradebook entries. It declares the fields an entry
 * exposes, with their validation and display attributes, plus the grid columns, the new and edit
 * forms, and named state, layout and action configurations paired through command strings such as
 * FORGRADEBOOK and FORGRADEBOOKFORM. Three parallel sets scope the grid to a gradebook, a
 * gradebook category or a course join assessment period: each state queries App by the parent's
 * ID, and its layout drops the parent column and points New, Edit and Delete at the scoped
 * variants. The nested NiceView serves course portal pages with forms built by hand. There, "Save
 * and Add Documents" switches on success to EDITFORCOURSE, whose form embeds the Documents
 * subview.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Linq;
using System.Dynamic;
using System.ComponentModel;
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using static Galsanex.Common.Lib.Extension;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Lib.ParameterMap;
using Galsanex.Platform.Application.Data;
using static Galsanex.Platform.Application.GradebookEntry;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// View for GradebookEntry on CrudViewBaseSimple, typed by the Full and App classes, the
    /// tw_GradebookEntry table and a Guid key. The scoped configurations below each start from
    /// Grid, GridForm, New, NewForm, Edit, EditForm or Delete, pass it through RunAdjustment, then
    /// change commands, items and toolbars.
    /// </summary>
    public class GradebookEntryView : CrudViewBaseSimple<GradebookEntry, GradebookEntry.Full, GradebookEntry.App, Galsanex.Platform.Application.Data.tw_GradebookEntry, Guid>
    {
        // Fake Property Declarations
        [DataField]
        public int SystemClassID
        {
            // Each read builds a new GradebookEntry and asks it for GetSystemClassId, so the value
            // never comes from bound data. The edit form's Documents subview maps it to
            // ParentSystemClassID.
            get
            {
                return new GradebookEntry().GetSystemClassId();
            }
            // The setter discards any assigned value, so binding data into this field cannot
            // change what the getter returns.
            set { }
        }
        
        // Property Declarations
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewID)]
        [IsRequired]
        [NiceName("Gradebook Entry")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid GradebookEntryID { get; set; }

        /// <summary>
        /// Optional category link. The picker draws on GradebookCategoriesForGradebookPickList,
        /// searchable with an ID accessor, and the ForeignKey copies GradebookCategory.Title into
        /// GradebookCategoryTitle. Being nullable and not marked IsRequired, an entry may have no
        /// category.
        /// </summary>
        [PicklistField(PicklistName =typeof(GradebookCategoriesForGradebookPickList), Mode = PicklistMode.SearchableWithIdAccessor,OperatingOnType =typeof( GradebookCategory))]
        [ForeignKey(typeof(GradebookCategory), nameof(GradebookCategory.Title), nameof(GradebookCategoryTitle), "Gradebook Category")]
        [NiceName("Gradebook Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? GradebookCategoryID { get; set; }

        /// <summary>
        /// Display text for the category link, filled through the ForeignKey above.
        /// ForGradebookCategoryForm removes its column because that grid is keyed on
        /// GradebookCategoryID.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Gradebook Category")]
        public string GradebookCategoryTitle { get; set; }

        /// <summary>
        /// Gradebook link marked IsRequired and non-nullable, unlike the category and period IDs.
        /// Its title lands in GradebookTitle through the ForeignKey, and the gradebook-scoped forms
        /// remove this input.
        /// </summary>
        [PicklistField(PicklistName = typeof(Gradebook.GradebookPickList), Mode = PicklistMode.SearchableWithIdAccessor)]
        [ForeignKey(typeof(Gradebook), nameof(Gradebook.Title), nameof(GradebookTitle), "Gradebook")]
        [IsRequired]
        [NiceName("Gradebook")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid GradebookID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Gradebook")]
        public string GradebookTitle { get; set; }

        /// <summary>
        /// Optional period link, picked from CourseJoinAssessmentPeriodsInCoursePickList operating
        /// on Gradebook. Its display text goes to CourseJoinAssessmentPeriodTitle. NiceView adds a
        /// required alias of this picker under another name.
        /// </summary>
        [NiceName("Snapshot Period")]
        [PicklistField(PicklistName = typeof(CourseJoinAssessmentPeriodsInCoursePickList), Mode = PicklistMode.SearchableWithIdAccessor, OperatingOnType = typeof(Gradebook))]
        [ForeignKey(typeof(CourseJoinAssessmentPeriod), null, nameof(CourseJoinAssessmentPeriodTitle), "Snapshot Period")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? CourseJoinAssessmentPeriodID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Snapshot Period")]
        public string CourseJoinAssessmentPeriodTitle { get; set; }

        /// <summary>
        /// Required title, capped at 100 characters and empty on new records. It is the default
        /// grid sort key, fills the edit form heading, and is the widest grid column.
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

        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string Description { get; set; }

        /// <summary>
        /// Grading type string of up to 50 characters, defaulting to "Points". The portal form's
        /// quick tip describes Scale, Points, Percentage and Out Of, and OutOfTotalPoints is tied
        /// to the value "Out Of" by a data-aware rule.
        /// </summary>
        [IsRequired]
        [NiceName("Grading Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("Points")]
        [GradingTypePickList]
        public virtual string GradingType { get; set; }

        /// <summary>
        /// Free-form HTML instructions, searchable but not sortable. The portal add form places the
        /// Documents subview after this field when editing.
        /// </summary>
        [NiceName("Instructions")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsHtmlEditor]
        public virtual string Instructions { get; set; }

        /// <summary>
        /// Required flag that starts as false on new records and is displayed through BoolDisplay.
        /// </summary>
        [IsRequired]
        [NiceName("Is Extra Credit")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay()]
        [NewValue(false)]
        public virtual bool IsExtraCredit { get; set; }

        /// <summary>
        /// Required weight, starting at 100 for new entries. It is a relative share, set against
        /// the weights of the other entries, not the maximum a student can score; that maximum is
        /// OutOfTotalPoints.
        /// </summary>
        [IsRequired]
        [NiceName("Weight (in points)","Enter the weight (in points) that you want the assignment to contribute to the category or final grade. If an assignment is within a category, then the points you enter here will be compared to the points of all other assignments in the same category. E.g., if a category has two assignments and you enter 100 points as the weight of assignment #1 and 50 points as the weight of assignment #2, then assignment #1 will be worth twice as much as assignment #2. If you do not use categories, then an assignment's weight will be compared to all other assignments.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(100)]
        public virtual int TotalPoints { get; set; }

        /// <summary>
        /// Optional due date, handled as ManagedDateTime. The portal course grid sorts on it in
        /// descending order, so the latest dates come first.
        /// </summary>
        [ManagedDateTime]
        [NiceName("Due Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay]
        public virtual DateTime? DueDate { get; set; }

        /// <summary>
        /// Nullable maximum score, kept separate from the TotalPoints weight and not marked
        /// IsRequired. The portal form ties it to GradingType "Out Of" through data awareness.
        /// </summary>
        [NiceName("Out Of (Maximum Points)", "Enter the maximum number of points a student can earn on an assignment. E.g., A student can earn x 'out of' a max of 10 points. A quiz with 10 questions might have a maximum point value of 10 points if each question is worth a single point; a writing assignment with 3 questions might have a maximum point value of 20 points if two of the questions are worth 5 points each and the last question is worth 10 points.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int? OutOfTotalPoints { get; set; }

        /// <summary>
        /// Creation stamp: required, disabled for input and set to the current time on new records.
        /// EditFormAdditionalDataFields adds it and the other three audit fields to the edit form's
        /// data.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable ID of the creating user. It has no NewValue default, so a new record starts
        /// without one.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Modification stamp, set to the current time on new records like Created, and disabled
        /// for input.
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

        //State Configurations

        public virtual StateConfiguration ForGradebook
        {
            get
            {
                // Gradebook-scoped grid state. It takes the base Grid through RunAdjustment, then
                // renames Command and LayoutCommand so this state and ForGradebookForm pair up by
                // their strings.
                var a = RunAdjustment(Grid);
                a.Command = "FORGRADEBOOK";
                a.LayoutCommand = "FORGRADEBOOKFORM";
                // Rows come from App.GetByGradebookID instead of the base listing, and GradebookID
                // is named as the property matched on the type being operated on.
                a.Method = MethodConfiguration.MethodInvoke(typeof(App), "GetByGradebookID");
                a.OperatingOnTypeMatchPropertyName = "GradebookID";
                return a;
            }
        }

        public virtual LayoutConfiguration ForGradebookForm
        {
            get
            {
                // Layout for the gradebook-scoped grid, derived from GridForm. Items that pass the
                // GridConfiguration test are rewritten in the callback, and the toolbars are
                // adjusted after it.
                var a = RunAdjustment(GridForm);
                a.LayoutCommand = "FORGRADEBOOKFORM";
                a.Items.ChangeBy(b => b is GridConfiguration, x =>
                {
                    var g = x as GridConfiguration;
                    // The GradebookTitle column is removed, since this grid is keyed on
                    // GradebookID.
                    g.ColumnSetup.RemoveBy("GradebookTitle");
                    // The row menu's Delete is retargeted to DeleteForGradebook and retitled
                    // "Remove". This matches the toolbar rename further down, so both routes use
                    // the DELETEFORGRADEBOOK action.
                    g.ContextMenu.ChangeBy(y => y.PropertyName == "Delete", y =>
                    {
                        y.PropertyName = "DeleteForGradebook";
                        y.Title = "Remove";
                        return y;
                    });

                    // Double-click and a new menu item both open EditForGradebook. The inserted
                    // item's PropertyName is not "Edit", so the retitle on the next line skips it
                    // and renames only the original Edit item.
                    g.DoubleClickPropertyName = "EditForGradebook";
                    g.ContextMenu.InsertAfter(y => y.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForGradebook", Title = "Edit " });
                    g.ContextMenu.ChangeBy(y => y.PropertyName == "Edit", y => { y.Title = "Edit Relationship to "; return y; });
                    return g;
                });
                // New must point at NewForGradebook so the add form is the one without a
                // GradebookID input.
                a.TopToolbar.ChangePropertyName("New", "NewForGradebook");
                // A sort already carried by the layout is kept; AdjustGridSort runs only when
                // InitialSort is null.
                if (a.InitialSort == null) AdjustGridSort(a);
                a.TopToolbar.ChangePropertyName("Delete", "DeleteForGradebook");
                a.Label = LabelConfiguration.TextOnly("Gradebook Entries");
                // Layouts without a bottom toolbar skip this step; otherwise the Tree item is
                // removed.
                if (a.BottomToolbar != null) a.BottomToolbar.RemoveBy("Tree");
                // Focus is computed last, after the items were rewritten, so it reflects the final
                // item list.
                a.FocusPropertyName = FirstFocusableField(a.Items);
                return a;
            }
        }

        [TemplateField()]
        public string NewForGradebookTemplate
        {
            get
            {
                // Header template that renders Title from __view in bold. NewForGradebookForm
                // inserts it as the first form item.
                return @"<div class='tw-info-header'>Add Gradebook Entry to Gradebook <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForGradebook
        {
            get
            {
                // Add state for the gradebook-scoped grid, paired with NEWFORGRADEBOOKFORM. Its
                // label carries only the add icon and has null text.
                var a = RunAdjustment(New);
                a.Command = "NEWFORGRADEBOOK";
                a.LayoutCommand = "NEWFORGRADEBOOKFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return a;
            }
        }

        public virtual LayoutConfiguration NewForGradebookForm
        {
            get
            {
                // Add form derived from NewForm. The GradebookID input is removed, the header
                // template goes in at index 0, and any item named GradebookEntryID is replaced by
                // a fit fieldset holding that picker at Anchor95 size under a find-or-create
                // caption.
                var a = RunAdjustment(NewForm);
                var map = new ParameterMap("GradebookEntryTitle", "GradebookEntryTitle");
                a.LayoutCommand = "NEWFORGRADEBOOKFORM";
                a.Items.RemoveBy("GradebookID");
                a.Label.Text = "Add Gradebook Entry to Gradebook";
                a.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGradebookTemplate"));
                a.Items.ReplaceBy(x => x.PropertyName == "GradebookEntryID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Gradebook Entry or create a new one..."), Layout = FieldSetLayout.Fit, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(GradebookEntryID)).WithSize(SizeConfiguration.Anchor95) } });
                // SaveNewAndContinue on the toolbar becomes SaveNewAndNew, and Enter is bound to
                // the same action.
                a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                a.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is computed after the template insert and the fieldset swap, so it sees
                // the final items.
                a.FocusPropertyName = FirstFocusableField(a.Items);
                return a;
            }
        }

        public virtual StateConfiguration EditForGradebook
        {
            get
            {
                // Edit state for a gradebook-scoped row, paired with EDITFORGRADEBOOKFORM and
                // labelled with the edit icon only.
                var a = RunAdjustment(Edit);
                a.Command = "EDITFORGRADEBOOK";
                a.LayoutCommand = "EDITFORGRADEBOOKFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return a;
            }
        }

        public virtual LayoutConfiguration EditForGradebookForm
        {
            get
            {
                // Edit form derived from EditForm with the GradebookID input removed. Focus is set
                // with MarkFirstFocusField on the items, rather than by assigning
                // FocusPropertyName as the grid and add layouts do.
                var a = RunAdjustment(EditForm);
                a.LayoutCommand = "EDITFORGRADEBOOKFORM";
                a.Items.RemoveBy("GradebookID");
                MarkFirstFocusField(a.Items);
                return a;
            }
        }

        public virtual ActionConfiguration DeleteForGradebook
        {
            get
            {
                // Scoped delete: the base Delete under command DELETEFORGRADEBOOK with the label
                // "Remove". The scoped grid's toolbar and row menu both point here.
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFORGRADEBOOK";
                a.Label.Text = "Remove";
                return a;
            }
        }


        public virtual StateConfiguration ForGradebookCategory
        {
            get
            {
                // Category-scoped grid state, built the same way as ForGradebook but loading rows
                // through App.GetByGradebookCategoryID and matching on GradebookCategoryID.
                var a = RunAdjustment(Grid);
                a.Command = "FORGRADEBOOKCATEGORY";
                a.LayoutCommand = "FORGRADEBOOKCATEGORYFORM";
                a.Method = MethodConfiguration.MethodInvoke(typeof(App), "GetByGradebookCategoryID");
                a.OperatingOnTypeMatchPropertyName = "GradebookCategoryID";
                return a;
            }
        }

        public virtual LayoutConfiguration ForGradebookCategoryForm
        {
            get
            {
                // Same rewrite as ForGradebookForm, with the GradebookCategoryTitle column removed
                // and the menu, double-click and toolbar pointed at the ForGradebookCategory
                // variants.
                var a = RunAdjustment(GridForm);
                a.LayoutCommand = "FORGRADEBOOKCATEGORYFORM";
                a.Items.ChangeBy(b => b is GridConfiguration, x =>
                {
                    var g = x as GridConfiguration;
                    g.ColumnSetup.RemoveBy("GradebookCategoryTitle");
                    g.ContextMenu.ChangeBy(y => y.PropertyName == "Delete", y =>
                    {
                        y.PropertyName = "DeleteForGradebookCategory";
                        y.Title = "Remove";
                        return y;
                    });

                    // As in the gradebook layout, the inserted EditForGradebookCategory item keeps
                    // its "Edit " title, because the retitle below matches only PropertyName
                    // "Edit".
                    g.DoubleClickPropertyName = "EditForGradebookCategory";
                    g.ContextMenu.InsertAfter(y => y.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForGradebookCategory", Title = "Edit " });
                    g.ContextMenu.ChangeBy(y => y.PropertyName == "Edit", y => { y.Title = "Edit Relationship to "; return y; });
                    return g;
                });
                a.TopToolbar.ChangePropertyName("New", "NewForGradebookCategory");
                // An existing InitialSort wins; AdjustGridSort applies only when none is set.
                if (a.InitialSort == null) AdjustGridSort(a);
                a.TopToolbar.ChangePropertyName("Delete", "DeleteForGradebookCategory");
                a.Label = LabelConfiguration.TextOnly("Gradebook Entries");
                if (a.BottomToolbar != null) a.BottomToolbar.RemoveBy("Tree");
                a.FocusPropertyName = FirstFocusableField(a.Items);
                return a;
            }
        }

        [TemplateField()]
        public string NewForGradebookCategoryTemplate
        {
            get
            {
                // Header for the category-scoped add form, inserted as its first item.
                return @"<div class='tw-info-header'>Add Gradebook Entry to Gradebook Category <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForGradebookCategory
        {
            get
            {
                // Add state for the category-scoped grid, paired with NEWFORGRADEBOOKCATEGORYFORM.
                var a = RunAdjustment(New);
                a.Command = "NEWFORGRADEBOOKCATEGORY";
                a.LayoutCommand = "NEWFORGRADEBOOKCATEGORYFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return a;
            }
        }

        public virtual LayoutConfiguration NewForGradebookCategoryForm
        {
            get
            {
                // Category-scoped add form: GradebookCategoryID is removed in place of
                // GradebookID, and the header, GradebookEntryID fieldset, SaveNewAndNew toolbar
                // and Enter binding follow the gradebook version.
                var a = RunAdjustment(NewForm);
                var map = new ParameterMap("GradebookEntryTitle", "GradebookEntryTitle");
                a.LayoutCommand = "NEWFORGRADEBOOKCATEGORYFORM";
                a.Items.RemoveBy("GradebookCategoryID");
                a.Label.Text = "Add Gradebook Entry to Gradebook Category";
                a.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGradebookCategoryTemplate"));
                a.Items.ReplaceBy(x => x.PropertyName == "GradebookEntryID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Gradebook Entry or create a new one..."), Layout = FieldSetLayout.Fit, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(GradebookEntryID)).WithSize(SizeConfiguration.Anchor95) } });
                a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                a.TopToolbar.SetEnter("SaveNewAndNew");
                a.FocusPropertyName = FirstFocusableField(a.Items);
                return a;
            }
        }

        public virtual StateConfiguration EditForGradebookCategory
        {
            get
            {
                // Edit state for a category-scoped row, paired with EDITFORGRADEBOOKCATEGORYFORM.
                var a = RunAdjustment(Edit);
                a.Command = "EDITFORGRADEBOOKCATEGORY";
                a.LayoutCommand = "EDITFORGRADEBOOKCATEGORYFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return a;
            }
        }

        public virtual LayoutConfiguration EditForGradebookCategoryForm
        {
            get
            {
                // Edit form without the GradebookCategoryID input, focused with
                // MarkFirstFocusField.
                var a = RunAdjustment(EditForm);
                a.LayoutCommand = "EDITFORGRADEBOOKCATEGORYFORM";
                a.Items.RemoveBy("GradebookCategoryID");
                MarkFirstFocusField(a.Items);
                return a;
            }
        }

        public virtual ActionConfiguration DeleteForGradebookCategory
        {
            get
            {
                // Category-scoped delete, under command DELETEFORGRADEBOOKCATEGORY and labelled
                // "Remove".
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFORGRADEBOOKCATEGORY";
                a.Label.Text = "Remove";
                return a;
            }
        }


        public virtual StateConfiguration ForCourseJoinAssessmentPeriod
        {
            get
            {
                // Period-scoped grid state, loading rows through
                // App.GetByCourseJoinAssessmentPeriodID and matching on
                // CourseJoinAssessmentPeriodID.
                var a = RunAdjustment(Grid);
                a.Command = "FORCOURSEJOINASSESSMENTPERIOD";
                a.LayoutCommand = "FORCOURSEJOINASSESSMENTPERIODFORM";
                a.Method = MethodConfiguration.MethodInvoke(typeof(App), "GetByCourseJoinAssessmentPeriodID");
                a.OperatingOnTypeMatchPropertyName = "CourseJoinAssessmentPeriodID";
                return a;
            }
        }

        public virtual LayoutConfiguration ForCourseJoinAssessmentPeriodForm
        {
            get
            {
                // Same rewrite as the other scoped grids, removing the
                // CourseJoinAssessmentPeriodTitle column and routing the menu, double-click and
                // toolbar to the ForCourseJoinAssessmentPeriod variants.
                var a = RunAdjustment(GridForm);
                a.LayoutCommand = "FORCOURSEJOINASSESSMENTPERIODFORM";
                a.Items.ChangeBy(b => b is GridConfiguration, x =>
                {
                    var g = x as GridConfiguration;
                    g.ColumnSetup.RemoveBy("CourseJoinAssessmentPeriodTitle");
                    g.ContextMenu.ChangeBy(y => y.PropertyName == "Delete", y =>
                    {
                        y.PropertyName = "DeleteForCourseJoinAssessmentPeriod";
                        y.Title = "Remove";
                        return y;
                    });

                    g.DoubleClickPropertyName = "EditForCourseJoinAssessmentPeriod";
                    g.ContextMenu.InsertAfter(y => y.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForCourseJoinAssessmentPeriod", Title = "Edit " });
                    g.ContextMenu.ChangeBy(y => y.PropertyName == "Edit", y => { y.Title = "Edit Relationship to "; return y; });
                    return g;
                });
                a.TopToolbar.ChangePropertyName("New", "NewForCourseJoinAssessmentPeriod");
                if (a.InitialSort == null) AdjustGridSort(a);
                a.TopToolbar.ChangePropertyName("Delete", "DeleteForCourseJoinAssessmentPeriod");
                a.Label = LabelConfiguration.TextOnly("Gradebook Entries");
                if (a.BottomToolbar != null) a.BottomToolbar.RemoveBy("Tree");
                a.FocusPropertyName = FirstFocusableField(a.Items);
                return a;
            }
        }

        [TemplateField()]
        public string NewForCourseJoinAssessmentPeriodTemplate
        {
            get
            {
                // Header template for the period-scoped add form, inserted at index 0 by
                // NewForCourseJoinAssessmentPeriodForm.
                return @"<div class='tw-info-header'>Add Gradebook Entry to Course Join Assessment Period <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForCourseJoinAssessmentPeriod
        {
            get
            {
                // Add state for the period-scoped grid, paired with
                // NEWFORCOURSEJOINASSESSMENTPERIODFORM.
                var a = RunAdjustment(New);
                a.Command = "NEWFORCOURSEJOINASSESSMENTPERIOD";
                a.LayoutCommand = "NEWFORCOURSEJOINASSESSMENTPERIODFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return a;
            }
        }

        public virtual LayoutConfiguration NewForCourseJoinAssessmentPeriodForm
        {
            get
            {
                // Period-scoped add form: the CourseJoinAssessmentPeriodID input is removed, and
                // the rest follows the gradebook-scoped add form.
                var a = RunAdjustment(NewForm);
                var map = new ParameterMap("GradebookEntryTitle", "GradebookEntryTitle");
                a.LayoutCommand = "NEWFORCOURSEJOINASSESSMENTPERIODFORM";
                a.Items.RemoveBy("CourseJoinAssessmentPeriodID");
                a.Label.Text = "Add Gradebook Entry to Course Join Assessment Period";
                a.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseJoinAssessmentPeriodTemplate"));
                a.Items.ReplaceBy(x => x.PropertyName == "GradebookEntryID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Gradebook Entry or create a new one..."), Layout = FieldSetLayout.Fit, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(GradebookEntryID)).WithSize(SizeConfiguration.Anchor95) } });
                a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                a.TopToolbar.SetEnter("SaveNewAndNew");
                a.FocusPropertyName = FirstFocusableField(a.Items);
                return a;
            }
        }

        public virtual StateConfiguration EditForCourseJoinAssessmentPeriod
        {
            get
            {
                // Edit state for a period-scoped row, paired with
                // EDITFORCOURSEJOINASSESSMENTPERIODFORM.
                var a = RunAdjustment(Edit);
                a.Command = "EDITFORCOURSEJOINASSESSMENTPERIOD";
                a.LayoutCommand = "EDITFORCOURSEJOINASSESSMENTPERIODFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return a;
            }
        }

        public virtual LayoutConfiguration EditForCourseJoinAssessmentPeriodForm
        {
            get
            {
                // Edit form without the CourseJoinAssessmentPeriodID input, focused with
                // MarkFirstFocusField.
                var a = RunAdjustment(EditForm);
                a.LayoutCommand = "EDITFORCOURSEJOINASSESSMENTPERIODFORM";
                a.Items.RemoveBy("CourseJoinAssessmentPeriodID");
                MarkFirstFocusField(a.Items);
                return a;
            }
        }

        public virtual ActionConfiguration DeleteForCourseJoinAssessmentPeriod
        {
            get
            {
                // Period-scoped delete, under command DELETEFORCOURSEJOINASSESSMENTPERIOD and
                // labelled "Remove".
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFORCOURSEJOINASSESSMENTPERIOD";
                a.Label.Text = "Remove";
                return a;
            }
        }

        //ColumnMetaData
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Default grid columns in order. Title comes first at width 240, most other
                // columns at 120 and IsExtraCredit at 117. Each of the four ID columns follows its
                // title column with width 0.
                return new FastColumnList()
                .Add(nameof(Title), 240)
                .Add(nameof(GradebookEntryID), 0)
                .Add(nameof(GradebookCategoryTitle), 120)
                .Add(nameof(GradebookCategoryID), 0)
                .Add(nameof(GradebookTitle), 120)
                .Add(nameof(GradebookID), 0)
                .Add(nameof(CourseJoinAssessmentPeriodTitle), 120)
                .Add(nameof(CourseJoinAssessmentPeriodID), 0)
                .Add(nameof(Description), 120)
                .Add(nameof(GradingType), 120)
                .Add(nameof(Instructions), 120)
                .Add(nameof(IsExtraCredit), 117)
                .Add(nameof(TotalPoints), 120)
                .Add(nameof(DueDate), 120)
                .Add(nameof(OutOfTotalPoints), 120);
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Gradebook Entries";
            }
        }

        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                // Default sort is Title ascending. The scoped layouts call AdjustGridSort only
                // when their own InitialSort is null.
                return new Galsanex.Common.Lib.Linq.SortBy
                {
                    PropertyName = nameof(Title),
                    Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending
                };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return @"Edit Gradebook Entry: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form is the new form's fields plus this tab.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The fields come from OverrideNewFormItems when set, otherwise from
                // AdjustNewFormItems over NewFormFields. The tab adds four items: Documents, which
                // maps GradebookEntryID to ParentID and SystemClassID to ParentSystemClassID; two
                // subviews opened with FORGRADEBOOKENTRY; and the modifiable tab keyed on
                // GradebookEntryID.
                fields.Add(new TabConfiguration() { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>
{SubviewConfiguration.SimpleAsFit("Documents",typeof(DocumentJoinView),"FORPARENT").WithMap(new [] {nameof(GradebookEntryID),"ParentID",nameof(SystemClassID),"ParentSystemClassID"}), SubviewConfiguration.SimpleAsFit("Gradebook Student Progress Item Entries",typeof(GradebookStudentProgressItemEntryView),"FORGRADEBOOKENTRY"), SubviewConfiguration.SimpleAsFit("Belongs to Registrations",typeof(RegistrationJoinGradebookEntryView),"FORGRADEBOOKENTRY"), GetModifiableTab(nameof(GradebookEntryID)) } } );
                return fields;
            }
        }

        public override string [] EditFormAdditionalDataFields
        {
            get
            {
                
                // Starts from NewFormAdditionalDataFields and appends each audit field and each
                // link title only when it is absent, so no name appears twice. With the three
                // new-form names here, the result holds ten names: GradebookEntryID, ParentView
                // and SystemClassID first, then the seven added in this order.
                var fields = NewFormAdditionalDataFields.ToList();
                if(!fields.Contains(nameof(Created))) fields.Add(nameof(Created));
                if(!fields.Contains(nameof(CreatedBy))) fields.Add(nameof(CreatedBy));
                if(!fields.Contains(nameof(Modified))) fields.Add(nameof(Modified));
                if(!fields.Contains(nameof(ModifiedBy))) fields.Add(nameof(ModifiedBy));
                if(!fields.Contains(nameof(GradebookCategoryTitle))) fields.Add(nameof(GradebookCategoryTitle));
                if(!fields.Contains(nameof(GradebookTitle))) fields.Add(nameof(GradebookTitle));
                if(!fields.Contains(nameof(CourseJoinAssessmentPeriodTitle))) fields.Add(nameof(CourseJoinAssessmentPeriodTitle));
                return fields.ToArray();
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return @"Add Gradebook Entry";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // New form inputs in display order: the three links, then Title, the text fields,
                // grading type, extra credit, points and due date. GradebookEntryID is not an
                // input; it is listed in NewFormAdditionalDataFields.
                return new List<LayoutFieldConfiguration>
{FieldConfiguration.Auto(nameof(GradebookCategoryID)), FieldConfiguration.Auto(nameof(GradebookID)), FieldConfiguration.Auto(nameof(CourseJoinAssessmentPeriodID)), FieldConfiguration.Auto(nameof(Title)), FieldConfiguration.Auto(nameof(Description)), FieldConfiguration.Auto(nameof(GradingType)), FieldConfiguration.Auto(nameof(Instructions)), FieldConfiguration.Auto(nameof(IsExtraCredit)), FieldConfiguration.Auto(nameof(TotalPoints)), FieldConfiguration.Auto(nameof(DueDate)), FieldConfiguration.Auto(nameof(OutOfTotalPoints))};
            }
        }

        public override string [] NewFormAdditionalDataFields
        {
            get
            {
                // Data carried by the new form beyond its inputs. EditFormAdditionalDataFields
                // builds on this list, and SystemClassID here supplies the Documents subview's
                // ParentSystemClassID mapping.
                return new [] {nameof(GradebookEntryID), "ParentView", nameof(SystemClassID)};
            }
        }

        /// <summary>
        /// Portal variant of the view. It adds course-level flags and counts, clears SecureWith on
        /// the inherited Edit, New and Delete, and defines course states, actions and forms built
        /// directly, not from Grid or NewForm.
        /// </summary>
        public class NiceView : GradebookEntryView
        {
            /// <summary>
            /// Number of grades recorded against the entry. HasGrades is derived from it, and the
            /// edit form's warning text shows it.
            /// </summary>
            [DataField]
            public int? GradesCount { get; set; }

            /// <summary>
            /// Flag watched by the data-aware rule on the period picker in the portal add form,
            /// which reacts to the value true.
            /// </summary>
            [DataField]
            public bool ShowGradingPeriod { get; set; }

            [DataField]
            public bool HasGrades
            {
                get
                {
                    // Reads GradesCount through GetFromTransformObject, not through the property.
                    // A null or non-positive count gives false: null gives false, 0 gives false
                    // and 3 gives true. The empty setter below discards assigned values.
                    var teststyle = GetFromTransformObject<int?>(nameof(GradesCount));
                    return teststyle != null && teststyle > 0;
                }
                set
                {

                }
            }

            /// <summary>
            /// Required period picker under its own name, bound by the portal add form. The portal
            /// save actions pair it with CourseJoinAssessmentPeriodID, and EditForCourseForm
            /// renames the field back to that ID.
            /// </summary>
            [DataField]
            [NiceName("Snapshot Period")]
            [PicklistField(PicklistName = typeof(CourseJoinAssessmentPeriodsInCoursePickList), Mode = PicklistMode.SearchableWithIdAccessor, OperatingOnType = typeof(Gradebook))]
            [IsRequired]
            public Guid? CourseJoinAssessmentPeriodByCourseID { get; set; }

            /// <summary>
            /// Fills the {{CourseTitle}} placeholder in the portal add form's label.
            /// </summary>
            [DataField]
            public string CourseTitle { get; set; }

            [DataField]
            public int ParentSystemClassID
            {
                // Computed like SystemClassID, from a new GradebookEntry on each read.
                // EditForCourseForm adds it to its data fields, and the setter ignores values.
                get
                {
                    return new GradebookEntry().GetSystemClassId();
                }
                set { }
            }

            /// <summary>
            /// Flag watched by the data-aware rules on the category picker and the Manage
            /// Categories button, both keyed to the value true.
            /// </summary>
            [DataField]
            public bool UseGradebookCategories { get; set; }

            // Override CRUD Methods

            public override StateConfiguration Edit
            {
                get
                {
                    // Takes the base Edit and sets SecureWith to null. New and Delete below are
                    // changed the same way.
                    var a = base.Edit;
                    a.SecureWith = null;
                    return a;
                }
            }

            public override StateConfiguration New
            {
                get
                {
                    // Base New with SecureWith set to null.
                    var a = base.New;
                    a.SecureWith = null;
                    return a;
                }
            }

            //StateConfigurations For Portal

            public StateConfiguration ForCourse
            {
                get
                {
                    // Portal grid state created directly, not through RunAdjustment. Rows come
                    // from App.GetForCourse, the layout is FORCOURSEFORM, and it operates on
                    // GradebookEntry.
                    return new StateConfiguration
                    {
                        Command = "FORCOURSE",
                        LayoutCommand = "FORCOURSEFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(App), "GetForCourse"),
                        OperatingOnTypes = new List<Type> { typeof(GradebookEntry) },
                    };
                }
            }

            public StateConfiguration NewForCourse
            {
                get
                {
                    // Portal add state, loading through App.NewForCourse and paired with
                    // NEWFORCOURSEFORM.
                    return new StateConfiguration
                    {
                        Command = "NEWFORCOURSE",
                        LayoutCommand = "NEWFORCOURSEFORM",
                        Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew"),
                        Method = MethodConfiguration.MethodInvoke(typeof(App), "NewForCourse"),
                    };
                }
            }

            public StateConfiguration EditForCourse
            {
                get
                {
                    // Portal edit state. It loads one record with App.GetFull, passing the
                    // selected GradebookEntryID as PrimaryKeyID, and uses RequiredAndEnableOn
                    // selection. SaveAndContinueForPortal switches here after saving.
                    return new StateConfiguration
                    {
                        Command = "EDITFORCOURSE",
                        LayoutCommand = "EDITFORCOURSEFORM",
                        Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
                        Method = MethodConfiguration.MethodInvoke(typeof(App), "GetFull"),
                        ParameterMapping = new ParameterMap(nameof(GradebookEntryID), "PrimaryKeyID"),
                        Selection = SelectionConfiguration.RequiredAndEnableOn()
                    };
                }
            }

            public ActionConfiguration SaveNewForPortal
            {
                get
                {
                    // Portal save for new entries, based on SaveNewAndClose with SecureWith
                    // cleared. The mapping pairs the form's CourseJoinAssessmentPeriodByCourseID
                    // with the entity's CourseJoinAssessmentPeriodID.
                    var a = SaveNewAndClose;
                    a.SecureWith = null;
                    a.Command = "SAVENEWFORPORTAL";
                    a.ParameterMapping = new ParameterMap(nameof(CourseJoinAssessmentPeriodByCourseID), nameof(CourseJoinAssessmentPeriodID));
                    return a;
                }
            }

            public ActionConfiguration SaveNewForGradebookForPortal
            {
                get
                {
                    // Same as SaveNewForPortal, with a second pair chained by AddTo:
                    // GradebookCategoryByGradebookID with GradebookCategoryID.
                    var a = SaveNewAndClose;
                    a.SecureWith = null;
                    a.Command = "SAVENEWFORGRADEBOOKFORPORTAL";
                    a.ParameterMapping = new ParameterMap(nameof(CourseJoinAssessmentPeriodByCourseID), nameof(CourseJoinAssessmentPeriodID)).AddTo("GradebookCategoryByGradebookID",nameof(GradebookCategoryID));
                    return a;
                }
            }

            public ActionConfiguration SaveAndCloseForPortal
            {
                get
                {
                    // Save for existing entries. It needs no period mapping, because
                    // EditForCourseForm binds CourseJoinAssessmentPeriodID directly.
                    var a = SaveAndClose;
                    a.SecureWith = null;
                    a.Command = "SAVEANDCLOSEFORPORTAL";
                    return a;
                }
            }

            public ActionConfiguration SaveAndNewForPortal
            {
                get
                {
                    // SaveAndNew with SecureWith cleared and a "Save and New" label with the
                    // save-and-new icon.
                    var a = SaveAndNew;
                    a.SecureWith = null;
                    a.Command = "SAVEANDNEWFORPORTAL";
                    a.Label = LabelConfiguration.TextAndIcon("Save and New", "tw-icon-saveandnew");
                    return a;
                }
            }

            public override ActionConfiguration Delete
            {
                get
                {
                    // Base Delete with SecureWith set to null; the portal grid's toolbar Delete
                    // item uses it.
                    var a = base.Delete;
                    a.SecureWith = null;
                    return a;
                }
            }

            public ActionConfiguration SaveAndContinueForPortal
            {
                get
                {
                    // Built on SaveAndCloseForPortal, so SecureWith is already null. On success it
                    // changes to EDITFORCOURSE, whose layout holds the Documents subview. It takes
                    // the label of SaveAndContinue, and its selection is required with the first
                    // row picked automatically.
                    var a = SaveAndCloseForPortal;
                    a.Command = "SAVEANDCONTINUEFORPORTAL";
                    a.OnSuccessChangeToCommand = "EDITFORCOURSE";
                    a.Label = SaveAndContinue.Label;
                    a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                    return a;
                }
            }

            public ActionConfiguration Copy
            {
                get
                {
                    // Copy action calling App.Copy on the selected GradebookEntry.
                    // CausesDataChange is set, and ForCourseForm has ListenForDataChanges on.
                    return new ActionConfiguration
                    {
                        Command = "COPY",
                        Selection = SelectionConfiguration.RequiredAndEnableOn(),
                        Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy"),
                        Method = MethodConfiguration.MethodInvoke(typeof(App), "Copy"),
                        CausesDataChange = true,
                        OperatingOnTypes = new List<Type> { typeof(GradebookEntry) }
                    };
                }
            }

            public ViewLinkConfiguration ManageCategories
            {
                get
                {
                    // Link to GradebookCategoryView in state FORGRADEBOOKLIST with layout
                    // FORGRADEBOOKLISTFORMWITHCLOSE, with selection required and the first row
                    // auto-selected. The portal add form shows it as the Manage Categories button.
                    var a = new ViewLinkConfiguration();
                    a.ViewName = typeof(GradebookCategoryView);
                    a.Command = "FORGRADEBOOKLIST";
                    a.LayoutCommand = "FORGRADEBOOKLISTFORMWITHCLOSE";
                    a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                    a.Label = LabelConfiguration.TextAndIcon("Manage Categories", "tw-icon-edit");
                    return a;
                }
            }

            public ViewLinkConfiguration EnterGrades
            {
                get
                {
                    // Link to GradingView in state BYCOURSE, placed on the portal grid toolbar as
                    // Enter Grades.
                    var a = new ViewLinkConfiguration();
                    a.ViewName = typeof(GradingView);
                    a.Command = "BYCOURSE";
                    a.Label = LabelConfiguration.TextAndIcon("Enter Grades", "tw-icon-edit");
                    return a;
                }
            }

            //Portal Forms

            public LayoutConfiguration NewForCourseForm
            {
                get
                {
                    // Portal add form, built fresh on every read. DataFields lists every value the
                    // form carries, including CourseID and the UseGradebookCategories and
                    // ShowGradingPeriod flags that the data-aware rules read. The top toolbar
                    // holds SaveNewForPortal and Close, and focus starts on Title.
                    var f = new FormConfiguration
                    {
                        LayoutCommand = "NEWFORCOURSEFORM",
                        DataFields = new List<string>{"CourseID",nameof(CourseTitle),nameof(GradebookEntryID),nameof(CourseJoinAssessmentPeriodByCourseID),nameof(GradebookCategoryID),nameof(Title),nameof(Description),nameof(Instructions),nameof(TotalPoints),nameof(IsExtraCredit),nameof(DueDate),nameof(UseGradebookCategories),nameof(GradingType),nameof(OutOfTotalPoints),nameof(ShowGradingPeriod) },
                        Label = LabelConfiguration.TextOnly("Add new Assignment to {{CourseTitle}}"),
                        TopToolbar = new List<ToolbarItemConfiguration>
    {
ToolbarItemConfiguration.Action("SaveNewForPortal"),
ToolbarItemConfiguration.Action("Close"),
    },
                        FocusPropertyName = nameof(Title),
                        Items = new List<LayoutFieldConfiguration>
{
new Fast.Horizontal(new Fast.Fields.Horizontal
{
FieldConfiguration.Auto(nameof(Title)),
FieldConfiguration.Auto(nameof(GradingType)).WithQuickTip(@"<strong>Select how you want to grade this assignment</strong><br /><br /><ul><li><strong>'Scale'</strong> means you will use the gradebook's scale template to grade (e.g., if using the letter grades scale template, you will grade with A, B, C, etc.).</li><li><strong>'Points'</strong> means that the weight of the assignment is the amount of points a student can earn (e.g., if the weight is 100 then students can earn 0-100 points).</li><li><strong>'Percentage'</strong> means you will grade by giving students the percent they earned on the assignment (e.g., a student can earn 80% an assignment, so they will receive 80% of whatever the assignment is worth in weight).</li><li><strong>'Out Of'</strong> lets you set the number of points a student can earn and then grade based on how many points the student earned 'out of' that number.<ul><li>'Out of' is especially useful when your assignment has questions (e.g., a quiz or homework assignment has 5 questions so students can get x 'out of' 5 correct).</li><li><em>Note: 'out of' points aren't the same as the 'weight' of the assignment. For example, an assignment with 5 questions might still be worth 100 points in weight, but you will be grading them based on how many questions (1-5) they answered correctly.</em></li></ul></li>"),
}),
new Fast.Horizontal(new Fast.Fields.Horizontal
{
FieldConfiguration.Auto(nameof(TotalPoints)),
FieldConfiguration.Auto(nameof(DueDate)),
}),
new Fast.Horizontal(new Fast.Fields.Horizontal
{
FieldConfiguration.Auto(nameof(IsExtraCredit)),
FieldConfiguration.Auto(nameof(OutOfTotalPoints)).WithDataAwareness( new DataAwareChangeConfiguration{ PropertyName=nameof(GradingType), Value="Out Of",Type=DataAwareChangeTypeEnum.ValueChanged}),
}),
new Fast.Horizontal(new Fast.Fields.Horizontal
{
FieldConfiguration.Auto(nameof(GradebookCategoryID)).Flex(4).WithDataAwareness(
new DataAwareChangeConfiguration{ PropertyName=nameof(UseGradebookCategories),Value=true,Type=DataAwareChangeTypeEnum.ValueChanged}),
FieldConfiguration.Button("ManageCategories")
.Flex(2)
.WithDataAwareness(
new DataAwareChangeConfiguration{ PropertyName=nameof(UseGradebookCategories),Value=true,Type=DataAwareChangeTypeEnum.ValueChanged}),
FieldConfiguration.Auto(nameof(CourseJoinAssessmentPeriodByCourseID))
.WithDataAwareness(
new DataAwareChangeConfiguration{ PropertyName=nameof(ShowGradingPeriod),Value=true,Type=DataAwareChangeTypeEnum.ValueChanged}).Flex(6)
}),
FieldConfiguration.Auto(nameof(Description)),
FieldConfiguration.Auto(nameof(Instructions)),
new Fast.Horizontal(new Fast.Fields.Horizontal
{
FieldConfiguration.Button("SaveAndContinueForPortal",LabelConfiguration.TextAndIcon("Save and Add Documents","tw-icon-saveandnew")),
})
.WithInjectionToken("SaveAndDocumentsHoriz")
}
                    };

                    // Rows: Title with GradingType; weight with due date; extra credit with
                    // OutOfTotalPoints, tied to "Out Of"; the category picker and Manage
                    // Categories, tied to UseGradebookCategories, with the period picker, tied to
                    // ShowGradingPeriod. Then come description and instructions, and a row tagged
                    // SaveAndDocumentsHoriz that EditForCourseForm removes by that token.
                    return f;
                }
            }

            public LayoutConfiguration EditForCourseForm
            {
                get
                {
                    // Starts from a newly built NewForCourseForm, so these changes never reach the
                    // add form. It adds the data fields the edit rules and placeholders read:
                    // ParentSystemClassID, the stored period ID, GradesCount and HasGrades.
                    var a = NewForCourseForm;
                    a.LayoutCommand = "EDITFORCOURSEFORM";
                    a.DataFields.Add(nameof(ParentSystemClassID));
                    a.DataFields.Add(nameof(CourseJoinAssessmentPeriodID));
                    a.DataFields.Add(nameof(GradesCount));
                    a.DataFields.Add(nameof(HasGrades));
                    a.DataFields.Add(nameof(OutOfTotalPoints));
                    // SaveNewForPortal becomes SaveAndCloseForPortal. The "Save and Add Documents"
                    // row is dropped because this form embeds the Documents subview directly.
                    a.TopToolbar.ChangePropertyName("SaveNewForPortal", "SaveAndCloseForPortal");
                    a.TopToolbar.RemoveBy("SaveAndContinueForPortal");
                    a.TopToolbar.RemoveBy("SaveAndNewForPortal");
                    a.Items.RemoveBy(x => x.InjectionToken == "SaveAndDocumentsHoriz");
                    // GradingType gets a TargetValue rule on HasGrades true, replacing its
                    // previous data awareness. The warning inserted before it uses ValueChanged on
                    // the same flag.
                    a.Items.ChangeBy("GradingType", x =>
                    {
                        var g = x as FieldConfiguration;
                        g.DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(HasGrades), Value = true, Type = DataAwareChangeTypeEnum.TargetValue };
                        return g;
                    });
                    // The gt and lt blocks choose singular or plural wording. Read as greater-than
                    // and less-than tests, a GradesCount of 1 gives "1 grade is assigned" and a
                    // count of 3 gives "3 grades are assigned".
                    a.Items.InsertBefore(x => x.PropertyName == "GradingType", FieldConfiguration.TemplateField("<b>The Grading Type cannot be changed because {{GradesCount}} grade{{#gt GradesCount 1}}s{{/gt}} {{#gt GradesCount 1}}are{{/gt}}{{#lt GradesCount 2}}is{{/lt}} assigned.</b>").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(HasGrades), Value = true, Type = DataAwareChangeTypeEnum.ValueChanged }));
                    // The period picker binds to CourseJoinAssessmentPeriodID here instead of the
                    // ByCourseID alias. This is why SaveAndCloseForPortal carries no period
                    // mapping.
                    a.Items = a.Items.ChangePropertyName(nameof(CourseJoinAssessmentPeriodByCourseID), nameof(CourseJoinAssessmentPeriodID));
                    a.Label = LabelConfiguration.TextOnly("Edit Assignment");
                    // The Documents subview goes after Instructions and is keyed by mapping
                    // GradebookEntryID to ParentID. It gets its own CSS class.
                    a.Items.InsertAfter(nameof(Instructions), SubviewConfiguration.Simple("Documents", typeof(DocumentJoinView), "FORGRADEBOOKENTRY", new ParameterMap(nameof(GradebookEntryID), "ParentID")).WithCssClass("tw-gradebook-documents-table"));
                    return a;
                }
            }

            public LayoutConfiguration ForCourseForm
            {
                get
                {
                    // Portal course grid. Its toolbar, passed through AddHelpIf with
                    // FORCOURSEFORM, holds the add, edit, copy, delete and grading actions plus
                    // picklists on CourseJoinAssessmentPeriodID and GradebookCategoryID, labelled
                    // By Grading Period and By Category. The initial sort is DueDate descending,
                    // and paging is on.
                    return new FormConfiguration
                    {
                        LayoutCommand = "FORCOURSEFORM",
                        DataFields = new List<string>{nameof(GradebookEntryID),nameof(Title),nameof(DueDate),nameof(TotalPoints),nameof(CourseJoinAssessmentPeriodTitle),nameof(GradebookCategoryTitle),nameof(GradingType),nameof(IsExtraCredit) },
                        ListenForDataChanges = true,
                        CssClass = "tw-gradebook-for-course-wrapper",
                        TopToolbar = AddHelpIf(
                            "FORCOURSEFORM",
                            new List<ToolbarItemConfiguration>
    {
ToolbarItemConfiguration.Action("NewForCourse"),
ToolbarItemConfiguration.Action("EditForCourse"),
ToolbarItemConfiguration.Action("Copy"),
ToolbarItemConfiguration.Action("Delete"),
ToolbarItemConfiguration.Action("EnterGrades"),
ToolbarItemConfiguration.Picklist(typeof(CourseJoinAssessmentPeriodsInCoursePickList), nameof(CourseJoinAssessmentPeriodID), PrimitiveType.Int, "By Grading Period", 100),
ToolbarItemConfiguration.Picklist(typeof(GradebookCategoriesForCoursePickList), nameof(GradebookCategoryID), PrimitiveType.Int, "By Category", 100)
    }
                        ),
                        InitialSort = new Galsanex.Common.Lib.Linq.SortBy { PropertyName = nameof(DueDate), Direction = Galsanex.Common.Lib.Linq.SortDirection.Descending },
                        Items = new List<LayoutFieldConfiguration>
    {
new GridConfiguration
{
// Double-click runs EditForCourse, which loads the row with GetFull by its GradebookEntryID. The
// seven columns match the DataFields above, apart from GradebookEntryID.
DoubleClickPropertyName=nameof(EditForCourse),
ColumnSetup=new List<GridColumnConfiguration>
{
GridColumnConfiguration.Simple(nameof(Title),200),
GridColumnConfiguration.Simple(nameof(DueDate),100),
GridColumnConfiguration.Simple(nameof(TotalPoints),50),
GridColumnConfiguration.Simple(nameof(IsExtraCredit),50),
GridColumnConfiguration.Simple(nameof(GradingType),50),
GridColumnConfiguration.Simple(nameof(CourseJoinAssessmentPeriodTitle),120),
GridColumnConfiguration.Simple(nameof(GradebookCategoryTitle),120),
}
},
    },
                        BottomToolbar = new List<ToolbarItemConfiguration>
{PagingConfiguration.DefaultOn}
                    };
                }
            }
        }
    }
}
