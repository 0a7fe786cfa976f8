/*
 * Provides the admin CRUD view for assessment groups. The attribute-decorated properties describe
 * each field's label, default, sorting and editability, and the overrides build the grid, its
 * toolbar, the new form and the edit form from them. The edit form reuses the new form's fields
 * and data fields, then appends a tab of subviews for course templates, assessments and courses
 * filtered by "FORASSESSMENTGROUP". InUse travels with the edit form's data so that the Active
 * checkbox and a warning note can react to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// This view allows CRUD for table tw_AssessmentGroup.
    /// </summary>
    public class AssessmentGroupView : CrudViewBaseSimple<AssessmentGroup, AssessmentGroup.Full, AssessmentGroup.App, tw_AssessmentGroup, System.Guid>
    {
        /// <summary>
        /// Not listed among the grid columns or form fields; AdjustEditForm adds it to the layout's
        /// data fields so the data-aware rules in AdjustEditFormItems have a value to react to.
        /// </summary>
        [DataField]
        public bool InUse { get; set; }


        /// <summary>
        /// Create an edit pane for the AssessmentGroup.
        /// </summary>
        /// <param name="layout">designer-specified layout</param>
        /// <returns>edit pane</returns>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            var first_tab = layout.Items.GetFirstTabs();
            // The view types are passed in the order AssessmentView, CourseTemplateView,
            // CourseView, while EditFormFields adds them as Course Templates, Assessments,
            // Courses.
            first_tab.Items = first_tab.Items.GetReorderedTabs(typeof(AssessmentView),typeof(CourseTemplateView),typeof(CourseView));
            // Without this, InUse would not be part of the edit form's data and the rules keyed on
            // it would have nothing to read.
            layout.DataFields.Add(nameof(InUse));

            return layout;
        }

        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // items is the same list as Fields, so ReplaceBy changes the caller's list in place,
            // and returning Fields returns that changed list.
            var items = Fields;

            // Swaps the plain Active field for the checkbox beside a red note. The note's
            // visibility is tied to InUse with value true, and the checkbox's read-only state is
            // tied to InUse with value false. Flex(3) gives the note a flex weight of 3.
            items.ReplaceBy("Active", new FH(new FFH()
            {
                FieldConfiguration.CheckBox("Active").WithDataAwareness(
                    new DataAwareChangeConfiguration()
                        {PropertyName = nameof(InUse), Type = DataAwareChangeTypeEnum.MakeReadOnly, Value = false}),
                FieldConfiguration.TemplateField(
                        "<br/><br/><span style=\"color:red\">Assessment Groups in use cannot be marked inactive</span>")
                    .Flex(3).WithDataAwareness(new DataAwareChangeConfiguration()
                        {PropertyName = nameof(InUse), Type = DataAwareChangeTypeEnum.MakeVisible, Value = true})
            }));

            return Fields;
        }

        /// <summary>
        /// A new instance is supplied as the key on new records; the field is hidden and disabled,
        /// so users never type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewInstance)]
        [IsRequired]
        [NiceName("Assessment Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid AssessmentGroupID { get; set; }

        /// <summary>
        /// Required, at most 100 characters, searchable and empty on new records; it is also the
        /// grid's initial sort and fills {{Title}} in the edit form title.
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
        /// Starts false on new records and is shown as Yes or No.
        /// </summary>
        [IsRequired]
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        /// <summary>
        /// Starts true on new records; the display strings are HTML spans carrying the tw-active
        /// and tw-inactive classes.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// The four audit fields are disabled and appear in no form's field list;
        /// EditFormAdditionalDataFields adds them as data fields. Created and Modified start at the
        /// current time on new records.
        /// </summary>
        [IsRequired][NiceName("Created")][Sortable][DataField][DoNotEncode][Disabled][NewValue(NewValue.SpecialValue.RightNow)] public virtual System.DateTime Created { get; set; }
        [NiceName("Created By")][Sortable][DataField][DoNotEncode][Disabled] public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
        [IsRequired][NiceName("Modified")][Sortable][DataField][DoNotEncode][Disabled][NewValue(NewValue.SpecialValue.RightNow)] public virtual System.DateTime Modified { get; set; }
        [NiceName("Modified By")][Sortable][DataField][DoNotEncode][Disabled] public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }



        /// <summary>
        /// Grid columns config.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList
        {

            {"Title", 240},
            {"AssessmentGroupID",0},
            {"Default", 63},
            {"Active", 54},

        }; } }


        public override string GridLabelText
        {
            get
            {
                return "Assessment Groups";
            }
        }


        /// <summary>
        /// Rows start sorted by Title, A to Z.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = "Title",
                    Direction = SortDirection.Ascending
                };
            }
        }

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();

            // Inserts an "By Active Status" picklist filter on the boolean Active field, 120 wide,
            // after the toolbar item whose type is ColumnPicker.
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.ColumnPicker,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120));

            return toolbar;
        }

        /// <summary>
        /// Edit screen title.
        /// </summary>
        public override string EditFormTitle { get { return "Edit Assessment Group: {{Title}}"; } }


        /// <summary>
        /// Edit screen fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields { get {
            // Starts from OverrideNewFormItems when it is set; otherwise it uses the new form's
            // Title, Default and Active fields after AdjustNewFormItems. It then appends a tab of
            // 95% anchor width and height 400 holding three subviews plus the tab from
            // GetModifiableTab, which is given the key name.
            var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
            items.Add(
            new TabConfiguration
            {
                Size = SizeConfiguration.Anchor95AndHeight(400),
                Items = new List<LayoutFieldConfiguration>()
                {
                    SubviewConfiguration.SimpleAsFit("Course Templates", typeof(CourseTemplateView), "FORASSESSMENTGROUP"),
                    SubviewConfiguration.SimpleAsFit("Assessments", typeof(AssessmentView), "FORASSESSMENTGROUP"),
                    SubviewConfiguration.SimpleAsFit("Courses", typeof(CourseView), "FORASSESSMENTGROUP"),
                    GetModifiableTab(nameof(AssessmentGroupID))
                }
            });
            return items; } }

        /// <summary>
        /// Edit screen data fields.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Begins with the new form's data fields and appends each audit field only when it
                // is absent, so none appears twice: {"AssessmentGroupID"} becomes
                // {"AssessmentGroupID", "Created", "CreatedBy", "Modified", "ModifiedBy"}.
                var data_fields = NewFormAdditionalDataFields;
                var str_ret = data_fields.ToList();
                if (!str_ret.Contains(nameof(Created)))
                    str_ret.Add(nameof(Created));
                if (!str_ret.Contains(nameof(CreatedBy)))
                    str_ret.Add(nameof(CreatedBy));
                if (!str_ret.Contains(nameof(Modified)))
                    str_ret.Add(nameof(Modified));
                if (!str_ret.Contains(nameof(ModifiedBy)))
                    str_ret.Add(nameof(ModifiedBy));
                data_fields = str_ret.ToArray();
                return data_fields;
            }
        }

        /// <summary>
        /// New screen title.
        /// </summary>
        public override string NewFormTitle { get { return "Add Assessment Group"; } }

        /// <summary>
        /// New screen fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>
        {
            FieldConfiguration.Auto("Title"), FieldConfiguration.Auto("Default"), FieldConfiguration.Auto("Active"),
        }; } }

        /// <summary>
        /// New screen data fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { "AssessmentGroupID" }; } }

    }
}
