/*
 * Configures an administration CRUD view for activity template time slot template records. The
 * attributed properties describe each record field, and the overridden hooks reorder grid columns
 * and new-form fields and set form heights, toolbar entries and focus. A set of
 * ForActivityTemplate members builds state, form and action configurations that list, add, edit
 * and remove the time slot templates of one activity template. Each of these members passes a base
 * configuration (Grid, GridForm, New, NewForm, Edit, EditForm or Delete) through RunAdjustment and
 * then sets its own Command and LayoutCommand strings. Toolbar and context-menu entries are
 * renamed to the property names of these members, so renaming a member means updating every string
 * that refers to it.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System.Linq.Expressions;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Administration view for table tw_ActivityTemplateTimeSlotTemplate
    /// </summary>
    public class ActivityTemplateTimeSlotTemplateView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<ActivityTemplateTimeSlotTemplate, ActivityTemplateTimeSlotTemplate.Full, ActivityTemplateTimeSlotTemplate.App, Galsanex.Platform.Application.Data.tw_ActivityTemplateTimeSlotTemplate, System.Guid>
    {   
                /// <summary>
                /// Adjust columns provided in GridSetup (based on attributes)
                /// </summary>
                public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration> AdjustGridColumns(System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration> Columns)
                {
                    //If the following columns exist in their default location, remove them.
                    //This can be adjusted or removed.
                    var NotConfigFields = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration>() 
                    { GridColumnConfiguration.Simple("ActivityTemplateTimeSlotTemplateID", 0),GridColumnConfiguration.Simple("NeededBlocks", 100),GridColumnConfiguration.Simple("BlockSizeInMinutes", 140),GridColumnConfiguration.Simple("TimeDescription", 300),GridColumnConfiguration.Simple("Title", 300)};

                    // Removing each of the five columns by property name and then inserting them
                    // at index 0 moves them to the front in this list's order, with these widths
                    // replacing the ones set in GridColumns.
                    foreach (var item in NotConfigFields)
                    {
                        // With the default GridColumns order (Title, ID, ActivityTemplateTitle,
                        // ActivityTemplateID, TimeDescription, NeededBlocks, BlockSizeInMinutes,
                        // MinimumBlocks, MaximumBlocks), the result is ID, NeededBlocks,
                        // BlockSizeInMinutes, TimeDescription, Title, ActivityTemplateTitle,
                        // ActivityTemplateID, MinimumBlocks, MaximumBlocks. Title's width also
                        // drops from 240 to 300 replaced.
                        Columns.RemoveBy(item.PropertyName);
                    }

                    //Insert them at the first positions used here. 
                    Columns.InsertRange(0, NotConfigFields);

                    // The list passed in is changed in place and returned, so the caller's list
                    // and the result are the same instance.
                    return Columns;
                }


                /// <summary>
                /// Adjust fields provided in EditFormConfiguration (based on attributes)
                /// </summary>
                public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> AdjustEditFormItems(System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> Fields)
                {
                    // No edit-specific reordering happens here; EditFormFields already builds the
                    // edit fields from AdjustNewFormItems, so the new-form ordering and grouping
                    // carry over to the edit form.
                    return Fields;
                }

                /// <summary>
                /// Adjust edit form (based on attributes) this is the form used by the 
                /// EditForm state.
                /// </summary>
                public override Galsanex.Common.Admin.Views.LayoutConfiguration AdjustEditForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
                {
                    // The edit form is given a height of 275, while AdjustNewForm sets 250 for the
                    // new form.
                    layout.Size.Height = 275;
                    // The same layout instance is changed and returned.
                    return layout;
                }

                /// <summary>
                /// Adjust fields provided in NewFormConfiguration (based on attributes)
                /// </summary>
                public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> AdjustNewFormItems(System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> Fields)
                {
                    // The three MoveTo calls place ActivityTemplateID, Title and TimeDescription
                    // at positions 0, 1 and 2 in that order. MinimumBlocks and MaximumBlocks are
                    // then put side by side in one horizontal group.
                    var horizongal = Fields
                        .MoveTo("ActivityTemplateID", 0)
                        .MoveTo("Title", 1)
                        .MoveTo("TimeDescription", 2)
                        .MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal() { "MinimumBlocks", "MaximumBlocks" });


                    // A second horizontal group is built on the result of the first, putting
                    // BlockSizeInMinutes and NeededBlocks side by side. The names listed must
                    // match the property names in NewFormFields.
                    return horizongal.MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal() { 
                            "BlockSizeInMinutes", "NeededBlocks"
                        });
                }
                
                /// <summary>
                /// Adjust configuration for NewForm layout (based on attributes), this is the form used by the 
                /// add new action in all cases.
                /// </summary>
                public override Galsanex.Common.Admin.Views.LayoutConfiguration AdjustNewForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
                {
                    // The new form is given a height of 250, which is lower than the 275 used for
                    // the edit form.
                    layout.Size.Height = 250;
                    // The toolbar entry SaveNewAndContinue is renamed to SaveNewAndNew, and the
                    // next line binds the Enter key to that renamed entry. The rename has to come
                    // first so that SetEnter finds the entry.
                    layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    layout.TopToolbar.SetEnter("SaveNewAndNew");
                    // The focus field is worked out from layout.Items, so this step has to stay
                    // after any change to the items.
                    layout.FocusPropertyName = FirstFocusableField(layout.Items);
                    return layout;
                }

                

                #region Adjustments
                    
                /// <summary>
                /// Renames the New and Edit toolbar entries of a given layout to the
                /// activity-template-scoped property names. It changes the layout in place and
                /// returns it.
                /// </summary>
                public LayoutConfiguration ChangeForActivityTemplateForm(LayoutConfiguration Layout)
                {
                    // The target names are the property names of NewForActivityTemplate and
                    // EditForActivityTemplate below, so these strings must follow any rename of
                    // those members.
                    Layout.TopToolbar.ChangePropertyName("New", "NewForActivityTemplate");
                    Layout.TopToolbar.ChangePropertyName("Edit", "EditForActivityTemplate");
                    return Layout;
                }

                #endregion



                /// <summary>
                /// ActivityTemplateTimeSlotTemplateID
                /// </summary>
                [PrimaryKey]
                [NewValue((NewValue.SpecialValue)(-666666))]
                [IsRequired]
                [NiceName("Activity Template Time Slot Template")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                [Hidden]
                [Disabled]
                public virtual System.Guid ActivityTemplateTimeSlotTemplateID {get; set;}
                /// <summary>
                /// ActivityTemplateID
                /// </summary>
                [ForeignKey(typeof(Galsanex.Platform.Application.ActivityTemplate), "Title", "ActivityTemplateTitle", "ActivityTemplate")]
                [PicklistField(PicklistName = typeof(Galsanex.Platform.Application.ActivityTemplate.ActivityTemplatePickList), Mode = PicklistMode.Search)]
                [IsRequired]
                [NiceName("Activity Template")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                public virtual System.Guid ActivityTemplateID {get; set;}
                    /// <summary>
                    /// ActivityTemplateTitle
                    /// </summary>
                    [DataField]
                    [Galsanex.Common.Admin.Views.Sortable]
                    [Galsanex.Common.Admin.Views.Searchable]
                    [NiceName("Activity Template")]
                    public string ActivityTemplateTitle { get; set; }
                /// <summary>
                /// Title
                /// </summary>
                [IsRequired]
                [NiceName("Title")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                    [StringLength(100)]
                [Galsanex.Common.Admin.Views.Searchable]
                [NewValue("")]
                public virtual string Title {get; set;}
                /// <summary>
                /// TimeDescription
                /// </summary>
                [NiceName("Time Description")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                    [StringLength(1000)]
                [Galsanex.Common.Admin.Views.Searchable]
                [NewValue("")]
                public virtual string TimeDescription {get; set;}
                /// <summary>
                /// NeededBlocks
                /// </summary>
                [IsRequired]
                [NiceName("Needed Blocks")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                public virtual int NeededBlocks {get; set;}
                /// <summary>
                /// BlockSizeInMinutes
                /// </summary>
                [IsRequired]
                [NiceName("Block Size In Minutes")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                public virtual int BlockSizeInMinutes {get; set;}
                /// <summary>
                /// MinimumBlocks
                /// </summary>
                [IsRequired]
                [NiceName("Minimum Blocks")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                public virtual int MinimumBlocks {get; set;}
                /// <summary>
                /// MaximumBlocks
                /// </summary>
                [IsRequired]
                [NiceName("Maximum Blocks")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                public virtual int MaximumBlocks {get; set;}
                /// <summary>
                /// Created
                /// </summary>
                [IsRequired]
                [NiceName("Created")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                    [Disabled]
                [NewValue((NewValue.SpecialValue)(-666665))]
                [DatetimeDisplay(Display = DatetimeDisplayEnum.NiceLongWithWeekDay)]
                public virtual System.DateTime Created {get; set;}
                /// <summary>
                /// CreatedBy
                /// </summary>
                [NiceName("Created By")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                    [Disabled]
                public virtual System.Nullable<System.Guid> CreatedBy {get; set;}
                /// <summary>
                /// Modified
                /// </summary>
                [IsRequired]
                [NiceName("Modified")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                    [Disabled]
                [NewValue((NewValue.SpecialValue)(-666665))]
                [DatetimeDisplay(Display = DatetimeDisplayEnum.NiceLongWithWeekDay)]
                public virtual System.DateTime Modified {get; set;}
                /// <summary>
                /// ModifiedBy
                /// </summary>
                [NiceName("Modified By")]
                [Galsanex.Common.Admin.Views.Sortable]
                    [DataField]
                    [DoNotEncode]
                    [Disabled]
                public virtual System.Nullable<System.Guid> ModifiedBy {get; set;}

        #region States
                        /// <summary>
                        /// Lists the time slot templates of one activity template
                        /// </summary>
                        public virtual Galsanex.Common.Admin.Views.StateConfiguration ForActivityTemplate
                        {
                            // Builds the grid state that lists the records belonging to one
                            // activity template.
                            get
                            {
                                // The base Grid state is passed through RunAdjustment and then
                                // specialised by the assignments below.
                                var state = RunAdjustment(Grid);
                                state.Command = "FORACTIVITYTEMPLATE";
                                // This LayoutCommand matches the one set in
                                // ForActivityTemplateForm, which links this state to that form.
                                state.LayoutCommand = "FORACTIVITYTEMPLATEFORM";
                                // Rows are loaded by invoking GetByActivityTemplateID on the App
                                // type rather than through the default grid query.
                                state.Method = MethodConfiguration.MethodInvoke(typeof(ActivityTemplateTimeSlotTemplate.App), "GetByActivityTemplateID");
                                // ActivityTemplateID is named as the property that ties these
                                // records to the activity template they are listed under.
                                state.OperatingOnTypeMatchPropertyName = "ActivityTemplateID";
                                return state;
                            }
                        }

                        /// <summary>
                        /// Create the form for ForActivityTemplate from the grid form
                        /// </summary>
                        public virtual LayoutConfiguration ForActivityTemplateForm
                        {
                            get
                            {
                                // The grid form is built from GridForm passed through
                                // RunAdjustment. Its LayoutCommand string must stay equal to
                                // ForActivityTemplate.LayoutCommand.
                                var form = RunAdjustment(GridForm);
                                form.LayoutCommand = "FORACTIVITYTEMPLATEFORM";
                                // The changes below are applied only to items that are
                                // GridConfiguration instances; other layout items are left as they
                                // are.
                                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                                {
                                    var grid = a as GridConfiguration;
                                    // The ActivityTemplateTitle column is dropped, because every
                                    // listed row belongs to the same activity template.
                                    grid.ColumnSetup.RemoveBy("ActivityTemplateTitle");
                                    // The context-menu Delete entry is pointed at the
                                    // DeleteForActivityTemplate action and retitled "Remove",
                                    // which matches the label that action sets.
                                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                                    {
                                        x.PropertyName = "DeleteForActivityTemplate";
                                        x.Title = "Remove";
                                        return x;
                                    });
                                
                                    // Double-clicking a row opens EditForActivityTemplate instead
                                    // of the plain Edit state.
                                    grid.DoubleClickPropertyName = "EditForActivityTemplate";
                                    // A new EditForActivityTemplate entry titled "Edit " is added
                                    // right after Edit. The retitle below matches only
                                    // PropertyName "Edit", so it leaves this new entry alone.
                                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                                        new ContextMenuConfiguration() { PropertyName = "EditForActivityTemplate", Title = "Edit " });
                                    // The original Edit entry keeps its property name but is
                                    // retitled "Edit Relationship to ".
                                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                                    {
                                        x.Title = "Edit Relationship to ";
                                        return x;
                                    });
                                    return grid;
                                });

                                // The toolbar New and Delete entries are renamed to the scoped
                                // states so that adding and removing stay within the activity
                                // template.
                                form.TopToolbar.ChangePropertyName("New", "NewForActivityTemplate");
                                // A default sort is applied only when the adjusted form has none,
                                // so an InitialSort that is already configured is kept.
                                if (form.InitialSort == null) AdjustGridSort(form);
                                form.TopToolbar.ChangePropertyName("Delete", "DeleteForActivityTemplate");
                                form.Label = LabelConfiguration.TextOnly("Activity Template Time Slot Templates");
                                // The guard is needed because the adjusted form may have no bottom
                                // toolbar; when it has one, its Tree entry is removed.
                                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                                // Focus is computed after all item changes so it reflects the
                                // final layout.
                                form.FocusPropertyName =  FirstFocusableField(form.Items);
                                return form;
                            }
                        }

                        /// <summary>
                        /// This template is inserted at the top of NewForActivityTemplateForm
                        /// through FieldConfiguration.TemplateField with this property's name.
                        /// </summary>
                        [TemplateField]
                        public string NewForActivityTemplateTemplate
                        {
                            get
                            {
                                // This is a Handlebars-style template: the {{#with __view}} block
                                // renders the Title value read from the __view context inside the
                                // header text.
                                return @"<div class='tw-info-header'>Add Activity Template Time Slot Template to Activity Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
                            }
                        }

                        /// <summary>
                        /// Create the configuration for NewForActivityTemplate from the grid new expression
                        /// </summary>
                        public virtual StateConfiguration NewForActivityTemplate
                        {
                            get
                            {
                                // The base New state is passed through RunAdjustment, and the
                                // command strings are then set to the scoped values.
                                var state = RunAdjustment(New);
                                state.Command = "NEWFORACTIVITYTEMPLATE";
                                // This LayoutCommand must equal the one set in
                                // NewForActivityTemplateForm.
                                state.LayoutCommand = "NEWFORACTIVITYTEMPLATEFORM";
                                // The label shows only the add-new icon, because its text is null.
                                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                                return state;
                            }
                        }

                        public virtual LayoutConfiguration NewForActivityTemplateForm
                        {
                            get
                            {
                                // The scoped add form starts from NewForm passed through
                                // RunAdjustment.
                                var form = RunAdjustment(NewForm);
                                var map = new ParameterMap("ActivityTemplateTimeSlotTemplateTitle", "ActivityTemplateTimeSlotTemplateTitle");
                                form.LayoutCommand = "NEWFORACTIVITYTEMPLATEFORM";

                                // The ActivityTemplateID field is removed from the form, and the
                                // header template inserted next names the activity template
                                // instead.
                                form.Items.RemoveBy("ActivityTemplateID");
                                form.Label.Text = "Add Activity Template Time Slot Template to Activity Template";
                                // The header template is inserted at index 0 after the removal, so
                                // it becomes the first item.
                                form.Items.InsertAt<LayoutFieldConfiguration>(0, FieldConfiguration.TemplateField("NewForActivityTemplateTemplate"));
                                // Any item whose PropertyName is
                                // ActivityTemplateTimeSlotTemplateID is replaced by a vertical
                                // fieldset with an explanatory label. The fieldset holds an Auto
                                // field for the same property, sized Anchor95.
                                form.Items.ReplaceBy(x => x.PropertyName == "ActivityTemplateTimeSlotTemplateID", 
                                    new FieldSetConfiguration()
                                    {
                                        Label = LabelConfiguration.TextOnly("Find an existing Activity Template Time Slot Template or create a new one..."),
                                        Layout = FieldSetLayout.Vertical,
                                        Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>()
                                        {
                                            FieldConfiguration.Auto("ActivityTemplateTimeSlotTemplateID").WithSize(SizeConfiguration.Anchor95)
                                        }
                                    });

                                // This repeats the toolbar setup from AdjustNewForm: the rename
                                // comes first, and then Enter is bound to the renamed
                                // SaveNewAndNew entry.
                                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                                form.TopToolbar.SetEnter("SaveNewAndNew");
                                // Focus is picked after the header template and fieldset are in
                                // place, so FirstFocusableField sees the final items.
                                form.FocusPropertyName = FirstFocusableField(form.Items);

                                return form;
                            }
                        }

                        /// <summary>
                        /// Create the configuration for EditForActivityTemplate from the grid edit expression
                        /// </summary>
                        public virtual StateConfiguration EditForActivityTemplate
                        {
                            get
                            {
                                // The base Edit state is passed through RunAdjustment. Its
                                // LayoutCommand links it to EditForActivityTemplateForm, and its
                                // label is icon-only because the text is null.
                                var state = RunAdjustment(Edit);
                                state.Command = "EDITFORACTIVITYTEMPLATE";
                                state.LayoutCommand = "EDITFORACTIVITYTEMPLATEFORM";
                                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                                return state;
                            }
                        }

                        public virtual LayoutConfiguration EditForActivityTemplateForm
                        {
                            get
                            {
                                // The scoped edit form starts from EditForm passed through
                                // RunAdjustment and uses the LayoutCommand that
                                // EditForActivityTemplate refers to.
                                var form = RunAdjustment(EditForm);
                                form.LayoutCommand = "EDITFORACTIVITYTEMPLATEFORM";

                                // ActivityTemplateID is removed so the parent link is not edited
                                // from inside the scoped list.
                                form.Items.RemoveBy("ActivityTemplateID");
                                // Focus is marked after the removal, so the removed field cannot
                                // be chosen.
                                MarkFirstFocusField(form.Items);

                                return form;
                            }
                        }

                        /// <summary>
                        /// Create the configuration for DeleteForActivityTemplate from the grid delete expression
                        /// </summary>
                        public virtual ActionConfiguration DeleteForActivityTemplate
                        {
                            get
                            {
                                // The base Delete action is passed through RunAdjustment. Setting
                                // Label.Text below requires the adjusted action to have a non-null
                                // Label.
                                var state = RunAdjustment(Delete);
                                state.Command = "DELETEFORACTIVITYTEMPLATE";
                                // The title "Remove" matches the retitled context-menu entry in
                                // ForActivityTemplateForm.
                                state.Label.Text = "Remove";
                                return state;
                            }
                        }

                #endregion
    
                #region Configurations
                        /// <summary>
                        /// List of columns in their desired default sorting
                        /// </summary>
                        public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration> GridColumns
                        {
                            // The two ID columns have width 0. AdjustGridColumns later moves five
                            // of these columns to the front and replaces their widths.
                            get
                            {
                                // FastColumnList is returned as the declared List of
                                // GridColumnConfiguration, and a new list is built on every get.
                                var columns = new Galsanex.Common.Admin.Views.FastColumnList();
                                columns.Add("Title", 240);
                                columns.Add("ActivityTemplateTimeSlotTemplateID", 0);
                                columns.Add("ActivityTemplateTitle", 120);
                                columns.Add("ActivityTemplateID", 0);
                                columns.Add("TimeDescription", 120);
                                columns.Add("NeededBlocks", 120);
                                columns.Add("BlockSizeInMinutes", 120);
                                columns.Add("MinimumBlocks", 120);
                                columns.Add("MaximumBlocks", 120);
                                return columns;
                            }
                        }
                        public override string GridLabelText
                        {
                            get
                            {
                                return "Activity Template Time Slot Templates";
                            }
                        }
                        public override SortBy GridInitialSort
                        {
                            get
                            {
                                // This is the default sort, Title ascending.
                                // ForActivityTemplateForm calls AdjustGridSort only when its form
                                // has no InitialSort.
                                return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending };
                            }
                        }
                        public override string EditFormTitle
                        {
                            get
                            {
                                // The {{Title}} placeholder is filled from the record being
                                // edited.
                                return "Edit Activity Template Time Slot Template: {{Title}}";
                            }
                        }
                        public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> EditFormFields
                        {
                            get
                            {
                                // The edit fields reuse the new-form fields: OverrideNewFormItems
                                // is used when it is not null, and otherwise NewFormFields is
                                // passed through AdjustNewFormItems. Either way the edit form gets
                                // the same order and horizontal groups as the new form.
                                var modlay = this.OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                                // A fieldset from GetModifiableFieldset for the primary key is
                                // added at the end, after the new-form fields.
                                modlay.Add(GetModifiableFieldset("ActivityTemplateTimeSlotTemplateID"));
                                return modlay;
                            }
                        }
                        public override string[] EditFormAdditionalDataFields
                        {
                            get
                            {
                                // The list starts from the new form's hidden fields (the primary
                                // key only). The audit fields and ActivityTemplateTitle are then
                                // added only if they are not already present, so no name appears
                                // twice.
                                var b = NewFormAdditionalDataFields;
                                var list = b.ToList();
                                if (!list.Contains("Created")) list.Add("Created");
                                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                                if (!list.Contains("Modified")) list.Add("Modified");
                                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                                if (!list.Contains("ActivityTemplateTitle")) list.Add("ActivityTemplateTitle");
                                // With the default NewFormAdditionalDataFields, the result is
                                // ActivityTemplateTimeSlotTemplateID, Created, CreatedBy,
                                // Modified, ModifiedBy and ActivityTemplateTitle, in that order.
                                b = list.ToArray();
                                return b;
                            }
                        }
                        public override string NewFormTitle
                        {
                            get
                            {
                                return "Add Activity Template Time Slot Template";
                            }
                        }
                        /// <summary>
                        /// Default fields shown in new form - Overriden by configuration
                        /// </summary>
                        public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> NewFormFields
                        {
                            get
                            {
                                // A new list is created on every get, so AdjustNewFormItems and
                                // the Add call in EditFormFields never change a shared instance.
                                // These are the seven user-entered fields; the key and audit
                                // fields are not included.
                                return new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() 
                                {
                                    FieldConfiguration.Auto("ActivityTemplateID"),FieldConfiguration.Auto("Title"),FieldConfiguration.Auto("TimeDescription"),FieldConfiguration.Auto("NeededBlocks"),FieldConfiguration.Auto("BlockSizeInMinutes"),FieldConfiguration.Auto("MinimumBlocks"),FieldConfiguration.Auto("MaximumBlocks")
                                };
                            }
                        }
                        /// <summary>
                        /// Default fields shown as hidden in new form - Overriden by configuration
                        /// </summary>
                        public override string[] NewFormAdditionalDataFields
                        {
                            get
                            {
                                // The primary key is carried as a hidden data field instead of a
                                // visible field, and EditFormAdditionalDataFields extends this
                                // array.
                                return new string[] 
                                {
                                 "ActivityTemplateTimeSlotTemplateID"
                                };
                            }
                        }

                #endregion

    }
}
