/*
 * Configures a CRUD view for block schedule records: attribute-decorated properties describe each
 * field, and the overrides at the end supply grid columns, titles and the field lists for the new
 * and edit forms. The "ForCourse" properties build course-scoped variants of the grid, new, edit
 * and delete configurations. Each one passes a base configuration through RunAdjustment, then
 * rewrites its command, layout command, toolbar entries and context menu. A state and its form are
 * paired by LayoutCommand: ForCourse and ForCourseForm share "FORCOURSEFORM", NewForCourse and
 * NewForCourseForm share "NEWFORCOURSEFORM", and EditForCourse and EditForCourseForm share
 * "EDITFORCOURSEFORM".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin;

using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Microsoft.VisualBasic;
using static Galsanex.Common.Admin.Views.Fast.Fields;

namespace Galsanex.Platform.Application.Views
{
    public class BlockScheduleView : CrudViewBaseSimple<BlockSchedule, BlockSchedule.Full, BlockSchedule.App, Data.tw_BlockSchedule, Guid>
    {
        #region Adjust List of FormItems by applying form specific rules.
        /// <summary>
        /// Makes two MoveIntoHorizontal passes: the first takes a Horizontal holding only ClassID,
        /// and the second takes one holding BeginDate and EndDate. EditFormFields calls this with
        /// NewFormFields whenever OverrideNewFormItems is null.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var oFields = Fields
                .MoveIntoHorizontal(new Horizontal { "ClassID" });

             var oHorizontalFields = oFields
               .MoveIntoHorizontal(new Horizontal { "BeginDate", "EndDate" });
             return oHorizontalFields;
        }
        #endregion
 
        #region Adjustments Changing layout for forCourse.
        /// <summary>
        /// Changes the passed layout in place and returns the same instance. It adds 160-wide
        /// BeginDate and EndDate columns to the first grid and lists both names in DataFields.
        /// </summary>
        public LayoutConfiguration ChangeForCourseForm(LayoutConfiguration layout)
        {
            var GridConfig = layout.Items.GetFirstGrid();

            // CHANGE COLUMN WIDTHS to roughly fit form size.
            GridConfig.ColumnSetup.Add(GridColumnConfiguration.Simple("BeginDate", 160));
            GridConfig.ColumnSetup.Add(GridColumnConfiguration.Simple("EndDate", 160));

            // ADD any changes you need to DataFields (Columns in Grid DataSource and JSON object returned)
            layout.DataFields.Add("BeginDate");
            layout.DataFields.Add("EndDate");

            return layout;
        }
        #endregion

        #region managed properties 
        /// <summary>
        /// The primary key is hidden and disabled. NewForCourseForm wraps this field in a fieldset,
        /// EditFormFields passes its name to GetModifiableFieldset, and it is the only entry in
        /// NewFormAdditionalDataFields.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Block Schedule")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid BlockScheduleID { get; set; }

        /// <summary>
        /// Refers to a Course, chosen from an enforced picklist. ForCourse names this property as
        /// its match property. The course-scoped new and edit forms remove it from their items.
        /// </summary>
        [PicklistField(PicklistName = typeof(Course.CoursePickList), Mode = PicklistMode.Enforced)]
        [ForeignKey(typeof(Course), "Title", "ClassTitle", "Class")]
        [IsRequired]
        [NiceName("Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ClassID { get; set; }


        /// <summary>
        /// Its name appears among the ForeignKey arguments on ClassID. It is the 120-wide grid
        /// column and the initial sort key. ForCourseForm drops it from the grid.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Class")]
        public string ClassTitle { get; set; }


        /// <summary>
        /// Declared as a string rather than a DateTime, with ManagedDate and a monthDayYear
        /// display. EndDate below carries the same attributes.
        /// </summary>
        [IsRequired]
        [NiceName("Begin Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ManagedDate]
        [Searchable]
        [NewValue(NewValue.SpecialValue.NewFutureDate)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.monthDayYear)]
        public virtual string BeginDate { get; set; }


        [IsRequired]
        [NiceName("End Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ManagedDate]
        [Searchable]
        [NewValue(NewValue.SpecialValue.NewFutureDate)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.monthDayYear)]
        public virtual string EndDate { get; set; }


        /// <summary>
        /// Created and Modified are disabled on the form but reach the edit form through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewFutureDate)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.monthDayYear)]
        public virtual DateTime Created { get; set; }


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
        [NewValue(NewValue.SpecialValue.NewFutureDate)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.monthDayYear)]
        public virtual DateTime Modified { get; set; }


        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }


    #endregion


        #region "State Configurations These are available":
        #region For Course
        /// <summary>
        /// A course-scoped grid state. The rows come from BlockSchedule.App.GetByClassID, matched
        /// on ClassID, and "FORCOURSEFORM" links the state to ForCourseForm.
        /// </summary>
        public virtual StateConfiguration ForCourse
        {
            get
            {

                var oState = RunAdjustment(Grid);

                oState.Command = "FORCOURSE";
                oState.LayoutCommand = "FORCOURSEFORM";
                // The method is located by its type and a nameof string, so renaming GetByClassID
                // keeps this reference in step at compile time.
                oState.Method = MethodConfiguration.MethodInvoke(typeof(BlockSchedule.App), nameof(BlockSchedule.App.GetByClassID));
                oState.OperatingOnTypeMatchPropertyName = nameof(BlockScheduleView.ClassID);

                return oState;
            }
        }
        public virtual LayoutConfiguration ForCourseForm
        {
            get
            {
                LayoutConfiguration oForm = RunAdjustment(GridForm);

                oForm.LayoutCommand = "FORCOURSEFORM";

                // Rewrites every GridConfiguration item. The Delete menu entry becomes
                // DeleteForCourse titled "Remove", and a double-click opens EditForCourse. The
                // InsertAfter search for "Edit" runs before that entry is retitled. Both searches
                // match on PropertyName, so the title change does not affect either of them.
                oForm.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var oGrid = a as GridConfiguration;
                    oGrid.ColumnSetup.RemoveBy("ClassTitle");
                    oGrid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                        x.PropertyName = "DeleteForCourse";
                        x.Title = "Remove";
                        return x;
                    });
                    oGrid.DoubleClickPropertyName = "EditForCourse";

                    // The original Edit entry stays in the menu. The new EditForCourse entry goes
                    // directly after it.
                    oGrid.ContextMenu
                          .InsertAfter(
                              x => x.PropertyName == "Edit", 
                               new ContextMenuConfiguration { PropertyName = "EditForCourse",
                                Title = "Edit "});
                    oGrid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return oGrid;
                });

                // Change New to NewForCourse
                oForm.TopToolbar.ChangePropertyName("New", "NewForCourse");

                // Apply the default grid sort if no initial sort is set.
                if (oForm.InitialSort == null)
                    AdjustGridSort(oForm);

                // Change Delete to DeleteForCourse
                oForm.TopToolbar.ChangePropertyName("Delete", "DeleteForCourse");

                // Portlet Label
                oForm.Label = LabelConfiguration.TextOnly("Block Schedules");

                // remove the tree button from the portlet copy.
                if (oForm.BottomToolbar != null)
                    oForm.BottomToolbar.RemoveBy("Tree");

                // Focus is computed after all the item changes, so a removed field cannot be the
                // one chosen.
                oForm.FocusPropertyName = FirstFocusableField(oForm.Items);
                return oForm;
            }
        }
        /// <summary>
        /// A Handlebars-style template that prints Title from the __view context. NewForCourseForm
        /// inserts it as the first item.
        /// </summary>
        [TemplateField]        
        public string NewForCourseTemplate => "<div class='tw-info-header'>Add Block Schedule to Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
        public virtual StateConfiguration NewForCourse
        {
            get
            {
                // Reuses the base New state. Its label is set to an icon with null text.
                var oState = RunAdjustment(New);

                oState.Command = "NEWFORCOURSE";
                oState.LayoutCommand = "NEWFORCOURSEFORM";
                oState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return oState;
            }
        }
        public virtual LayoutConfiguration NewForCourseForm
        {
            get
            {
                // Starts from the base new form. It removes ClassID, puts the header template
                // first and wraps BlockScheduleID in an anchor-layout fieldset sized Anchor95.
                LayoutConfiguration oForm = RunAdjustment(NewForm);
                var map = new ParameterMap("BlockScheduleTitle", "BlockScheduleTitle");

                oForm.LayoutCommand = "NEWFORCOURSEFORM";

                // remove field ClassID
                oForm.Items.RemoveBy(nameof(BlockScheduleView.ClassID));

                 oForm.Label.Text = "Add Block Schedule to Course";

                // FORM FORCOURSE TOP LEVEL INFO TEMPLATE CONFIGURATION
                oForm.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(BlockScheduleView.NewForCourseTemplate)));

                // redefine the devour field to be an embedded fieldset instead of a combo box. 
                oForm.Items
                    .ReplaceBy(x => x.PropertyName == nameof(BlockScheduleView.BlockScheduleID),
                               new FieldSetConfiguration
                               {
                                   Label = LabelConfiguration.TextOnly("Find an existing Block Schedule or create a new one..."),
                                   Layout = FieldSetLayout.AnchorLayout,
                                   Items = new List<LayoutFieldConfiguration>()
                                   {
                                       FieldConfiguration.Auto(nameof(BlockScheduleView.BlockScheduleID)).WithSize(SizeConfiguration.Anchor95),
                                   }
                               });

                // SetEnter is given the renamed property name, so it comes after the rename. After
                // both calls, the toolbar entry named SaveNewAndNew is the one tied to Enter.
                oForm.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                oForm.TopToolbar.SetEnter("SaveNewAndNew");

                oForm.FocusPropertyName = FirstFocusableField(oForm.Items);

                return oForm;
            }
        }
        public virtual StateConfiguration EditForCourse
        {
            get
            {
                // Mirrors NewForCourse, but uses the base Edit state and the edit icon.
                var oState = RunAdjustment(Edit);

                oState.Command = "EDITFORCOURSE";
                oState.LayoutCommand = "EDITFORCOURSEFORM";
                oState.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return oState;
            }
        }
        public virtual LayoutConfiguration EditForCourseForm
        {
            get
            {
                // Unlike the new and grid forms, this one calls MarkFirstFocusField on the items
                // instead of assigning FocusPropertyName.
                LayoutConfiguration oForm = RunAdjustment(EditForm);

                oForm.LayoutCommand = "EDITFORCOURSEFORM";
                oForm.Items.RemoveBy(nameof(BlockScheduleView.ClassID));

                MarkFirstFocusField(oForm.Items);

                return oForm;
            }
        }

        public virtual ActionConfiguration DeleteForCourse
        {
            get
            {
                // The label text "Remove" matches the title given to the DeleteForCourse
                // context-menu entry in ForCourseForm.
                var oConfig = RunAdjustment(Delete);

                oConfig.Command = "DELETEFORCOURSE";
                oConfig.Label.Text = "Remove";

                return oConfig;
            }
        }

        #endregion
        #endregion

        #region CrudViewBase Requirmements and other overrides labels etc.

        #region Required View Configuration Property Overrides
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // BlockScheduleID and ClassID get width 0. ClassTitle, at 120, is the only column
                // given a width here.
                FastColumnList oColList = new FastColumnList();
                oColList.Add("BlockScheduleID", 0);
                oColList.Add("ClassTitle", 120);
                oColList.Add("ClassID", 0);

                return oColList;
            }
        }
        public override string GridLabelText => "Block Schedules";

        /// <summary>
        /// ForCourseForm calls AdjustGridSort only when the form's InitialSort is null.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy
        {
            PropertyName = "ClassTitle",
            Direction = SortDirection.Ascending
        };
        public override string EditFormTitle => "Edit Block Schedule";

        /// <summary>
        /// Begins with OverrideNewFormItems when it is set, and otherwise with the adjusted
        /// NewFormFields. It then appends a modifiable fieldset for BlockScheduleID. Because
        /// NewFormFields builds a new list on each read, this Add does not change the new form.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var oFields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                oFields.Add(GetModifiableFieldset(nameof(BlockScheduleID)));
                return oFields;
            }
        }

        /// <summary>
        /// Example: NewFormAdditionalDataFields gives ["BlockScheduleID"], and the result is
        /// [BlockScheduleID, Created, CreatedBy, Modified, ModifiedBy, ClassTitle]. The Contains
        /// checks keep the names unique even when an override already includes some of them.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var oFields = NewFormAdditionalDataFields;
                var _list = oFields.ToList();
                if (!_list.Contains(nameof(Created))) _list.Add(nameof(Created));
                if (!_list.Contains(nameof(CreatedBy))) _list.Add(nameof(CreatedBy));
                if (!_list.Contains(nameof(Modified))) _list.Add(nameof(Modified));
                if (!_list.Contains(nameof(ModifiedBy))) _list.Add(nameof(ModifiedBy));
                if (!_list.Contains(nameof(ClassTitle))) _list.Add(nameof(ClassTitle));

                oFields = _list.ToArray();
                return oFields;
            }
        }

        public override string NewFormTitle => "Add Block Schedule";

        /// <summary>
        /// BlockScheduleID is not in this list. NewForCourseForm's ReplaceBy for it finds a match
        /// only if the base NewForm adds that field by some other route.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
        {
            FieldConfiguration.Auto(nameof(ClassID)),
            FieldConfiguration.Auto(nameof(BeginDate)),
            FieldConfiguration.Auto(nameof(EndDate)),
            
        };
        /// <summary>
        /// Sends the primary key along as data even though it is not one of the visible new-form
        /// fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new[] { nameof(BlockScheduleView.BlockScheduleID) };

        #endregion
        #endregion

    }
}
