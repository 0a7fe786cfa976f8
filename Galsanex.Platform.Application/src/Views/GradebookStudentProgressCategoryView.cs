/*
 * Defines the CRUD view for gradebook student progress category records: attributed properties
 * describe each field, and overrides set the grid columns, sort, titles and form fields. A second
 * family of states and layouts shows categories under one parent progress record, each starting
 * from the matching base state passed through RunAdjustment and then changing commands, labels and
 * items. Commands link the pieces: the scoped grid state names the scoped layout by LayoutCommand,
 * and that layout points its toolbar, context menu and double-click at the scoped New, Edit and
 * Delete members. The edit form and its extra data fields are built from the new form's lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{

    public class GradebookStudentProgressCategoryView : CrudViewBaseSimple<GradebookStudentProgressCategory, GradebookStudentProgressCategory.Full, GradebookStudentProgressCategory.App, Data.tw_GradebookStudentProgressCategory, Guid>
    {
        /// <summary>
        /// Key of the record; new records get a fresh Guid, and the field is hidden and disabled so
        /// users never type it.
        /// </summary>
        [PrimaryKey()]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired()]
        [NiceName("Gradebook Student Progress Category")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public virtual Guid GradebookStudentProgressCategoryID
        {
            get;
            set;
        }


        /// <summary>
        /// Link to the parent progress record, chosen from a picklist; the ForeignKey attribute
        /// names the parent's Title and this view's GradebookStudentProgressTitle as its display
        /// pair.
        /// </summary>
        [PicklistField(PicklistName = typeof(GradebookStudentProgress.GradebookStudentProgressPickList), Mode = PicklistMode.SearchOnCreate)]
        [ForeignKey(typeof(GradebookStudentProgress), "Title", "GradebookStudentProgressTitle", "Gradebook Student Progress")]
        [IsRequired()]
        [NiceName("Gradebook Student Progress")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public virtual Guid GradebookStudentProgressID
        {
            get;
            set;
        }

        /// <summary>
        /// Display text for the parent link, named by the ForeignKey attribute above; it is
        /// searchable, unlike the raw ID.
        /// </summary>
        [DataField()]
        [Sortable()]
        [Searchable()]
        [NiceName("Gradebook Student Progress")]
        public string GradebookStudentProgressTitle
        {
            get;
            set;
        }


        [IsRequired()]
        [NiceName("Gradebook Category")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public virtual Guid GradebookCategoryID
        {
            get;
            set;
        }


        /// <summary>
        /// Required, at most 100 characters, and new records start with an empty title.
        /// </summary>
        [IsRequired()]
        [NiceName("Title")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title
        {
            get;
            set;
        }


        [NiceName("Weighted Percentage")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public virtual int? WeightedPercentage
        {
            get;
            set;
        }


        /// <summary>
        /// New records start at the minimum date; the field is disabled, so users never edit it in
        /// the form.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.MinDate)]
        public virtual DateTime Created
        {
            get;
            set;
        }


        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual Guid? CreatedBy
        {
            get;
            set;
        }


        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.MinDate)]
        public virtual DateTime Modified
        {
            get;
            set;
        }


        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual Guid? ModifiedBy
        {
            get;
            set;
        }

        /// <summary>
        /// Grid state for the categories of one parent: rows come from
        /// GetByGradebookStudentProgressID on the App type, matched on GradebookStudentProgressID.
        /// Its LayoutCommand must equal the one set in ForGradebookStudentProgressForm, or the
        /// state would find no layout.
        /// </summary>
        public virtual StateConfiguration ForGradebookStudentProgress
        {
            get
            {
                var state = RunAdjustment(base.Grid);
                state.Command = "FORGRADEBOOKSTUDENTPROGRESS";
                state.LayoutCommand = "FORGRADEBOOKSTUDENTPROGRESSFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(GradebookStudentProgressCategory.App), "GetByGradebookStudentProgressID");
                state.OperatingOnTypeMatchPropertyName = "GradebookStudentProgressID";
                return state;
            }
        }

        /// <summary>
        /// Layout for the scoped grid. The parent title column is dropped from each grid item, and
        /// New, Edit, Delete and double-click are pointed at the scoped members below.
        /// </summary>
        public virtual LayoutConfiguration ForGradebookStudentProgressForm
        {
            get
            {
                LayoutConfiguration state = RunAdjustment(base.GridForm);
                state.LayoutCommand = "FORGRADEBOOKSTUDENTPROGRESSFORM";
                state.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var gridConfiguration = a as GridConfiguration;
                    gridConfiguration.ColumnSetup.RemoveBy("GradebookStudentProgressTitle");
                    // Delete in the row menu becomes the scoped delete and is titled Remove.
                    gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => 
                    {
                        x.PropertyName = "DeleteForGradebookStudentProgress";
                        x.Title = "Remove";
                        return x;
                    });
                    gridConfiguration.DoubleClickPropertyName = "EditForGradebookStudentProgress";
                    // The scoped edit item is inserted before the original Edit is retitled; the
                    // lookup uses PropertyName, which the retitle leaves as "Edit", and the new
                    // item's PropertyName differs, so the retitle touches only the original.
                    gridConfiguration.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForGradebookStudentProgress", Title = "Edit " });
                    gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return gridConfiguration;
                });
                state.TopToolbar.ChangePropertyName("New", "NewForGradebookStudentProgress");
                // A sort already set on the layout is kept; the default sort is applied only when
                // none exists.
                if (state.InitialSort == null) AdjustGridSort(state);
                state.TopToolbar.ChangePropertyName("Delete", "DeleteForGradebookStudentProgress");
                state.Label = LabelConfiguration.TextOnly("Gradebook Student Progress Categories");
                // BottomToolbar can be null here, so it is checked before the Tree button is
                // removed.
                if(state.BottomToolbar != null) state.BottomToolbar.RemoveBy("Tree");
                state.FocusPropertyName = FirstFocusableField(state.Items);
                return state;
            }
        }

        /// <summary>
        /// Header shown at the top of the scoped new form; it takes Title from the __view object,
        /// so it shows the parent's title.
        /// </summary>
        [TemplateField()]
        public string NewForGradebookStudentProgressTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Gradebook Student Progress Category to Gradebook Student Progress <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForGradebookStudentProgress
        {
            get
            {
                var state = RunAdjustment(base.New);
                state.Command = "NEWFORGRADEBOOKSTUDENTPROGRESS";
                state.LayoutCommand = "NEWFORGRADEBOOKSTUDENTPROGRESSFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForGradebookStudentProgressForm
        {
            get
            {
                var state = RunAdjustment(base.NewForm);
                var hidefields = new ParameterMap(
                    "GradebookStudentProgressCategoryTitle", "GradebookStudentProgressCategoryTitle");

                state.LayoutCommand = "NEWFORGRADEBOOKSTUDENTPROGRESSFORM";
                // The scoped form takes the parent out of its fields, so the user never chooses
                // it.
                state.Items.RemoveBy("GradebookStudentProgressID");
                state.Label.Text = "Add Gradebook Student Progress Category to Gradebook Student Progress";
                state.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForGradebookStudentProgressTemplate"));
                // Any item named GradebookStudentProgressCategoryID is swapped for a horizontal
                // field set that holds that field at Anchor95 width under a find-or-create label.
                state.Items.ReplaceBy(x => x.PropertyName == "GradebookStudentProgressCategoryID",
                new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Gradebook Student Progress Category or create a new one..."),
                    Layout = FieldSetLayout.Horizontal,
                    Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("GradebookStudentProgressCategoryID").WithSize(SizeConfiguration.Anchor95) }
                });
                // The save-and-continue button becomes save-and-new, and Enter triggers it, so
                // several categories can be added in a row.
                state.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                state.TopToolbar.SetEnter("SaveNewAndNew");
                state.FocusPropertyName = FirstFocusableField(state.Items);
                return state;
            }
        }

        public virtual StateConfiguration EditForGradebookStudentProgress
        {
            get
            {
                var state = RunAdjustment(base.Edit);
                state.Command = "EDITFORGRADEBOOKSTUDENTPROGRESS";
                state.LayoutCommand = "EDITFORGRADEBOOKSTUDENTPROGRESSFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }

        /// <summary>
        /// The scoped edit form drops the parent field, as the new form does, and marks which field
        /// gets focus first.
        /// </summary>
        public virtual LayoutConfiguration EditForGradebookStudentProgressForm
        {
            get
            {
                var state = RunAdjustment(base.EditForm);
                state.LayoutCommand = "EDITFORGRADEBOOKSTUDENTPROGRESSFORM";
                state.Items.RemoveBy("GradebookStudentProgressID");
                MarkFirstFocusField(state.Items);
                return state;
            }
        }

        /// <summary>
        /// Scoped delete with its own command, shown as Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForGradebookStudentProgress
        {
            get
            {
                var state = RunAdjustment(base.Delete);
                state.Command = "DELETEFORGRADEBOOKSTUDENTPROGRESS";
                state.Label.Text = "Remove";
                return state;
            }
        }

        /// <summary>
        /// The two ID columns are added with width 0; Title at 240 is the widest column.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var list = new FastColumnList();
                list.Add("Title", 240);
                list.Add("GradebookStudentProgressCategoryID", 0);
                list.Add("GradebookStudentProgressTitle", 120);
                list.Add("GradebookStudentProgressID", 0);
                list.Add("GradebookCategoryID", 120);
                list.Add("WeightedPercentage", 120);
                return list;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Gradebook Student Progress Categories";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = "Title",
                    Direction = SortDirection.asc
                };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Gradebook Student Progress Category: {{Title}}";
            }
        }

        /// <summary>
        /// Starts from OverrideNewFormItems when set, else the adjusted NewFormFields, then appends
        /// a tab with the item-entry subview (command FORGRADEBOOKSTUDENTPROGRESSCATEGORY) and the
        /// modifiable tab keyed by the record ID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var adding = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                adding.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Gradebook Student Progress Item Entries", typeof(GradebookStudentProgressItemEntryView), "FORGRADEBOOKSTUDENTPROGRESSCATEGORY"),
                        GetModifiableTab("GradebookStudentProgressCategoryID")
                    }
                });
                return adding;
            }
        }

        /// <summary>
        /// Adds the audit fields and the parent title to the new form's list, skipping any already
        /// present. With the current new-form list of one ID, the result has six names.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var strings = NewFormAdditionalDataFields.ToList();
                if (!strings.Contains("Created")) strings.Add("Created");
                if (!strings.Contains("CreatedBy")) strings.Add("CreatedBy");
                if (!strings.Contains("Modified")) strings.Add("Modified");
                if (!strings.Contains("ModifiedBy")) strings.Add("ModifiedBy");
                if (!strings.Contains("GradebookStudentProgressTitle")) strings.Add("GradebookStudentProgressTitle");
                return strings.ToArray();
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Gradebook Student Progress Category";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("GradebookStudentProgressID"),
                    FieldConfiguration.Auto("GradebookCategoryID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("WeightedPercentage")
                };
            }
        }

        /// <summary>
        /// Loaded with the form even though no field in NewFormFields shows it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new[]
                    {
                        "GradebookStudentProgressCategoryID"                    };
            }
        }
    }
}
