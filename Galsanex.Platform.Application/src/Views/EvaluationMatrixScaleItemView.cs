/*
 * Configures the admin screens for evaluation matrix scale items: the fields, the new and edit
 * form layouts, the grid columns and toolbar, and a set of states scoped to one parent evaluation
 * matrix scale. The "ForEvaluationMatrixScale" states and layouts are each built by taking a base
 * state or layout from RunAdjustment and modifying it. They are wired to each other through
 * matching Command and LayoutCommand strings and through property names given as literals.
 * Renaming one of those properties or strings without the others breaks the link. The grid-scoped
 * form routes its New, Edit, Delete and double-click actions to the scoped variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Views {
    /// <summary>
    /// The generic arguments tie this view to the EvaluationMatrixScaleItem model, its Full and App
    /// types, the tw_EvaluationMatrixScaleItem data row and a Guid primary key.
    /// </summary>
    public class EvaluationMatrixScaleItemView : CrudViewBaseSimple<EvaluationMatrixScaleItem, EvaluationMatrixScaleItem.Full, EvaluationMatrixScaleItem.App, Data.tw_EvaluationMatrixScaleItem, Guid> {
        /// <summary>
        /// Drops the tab that hosts the join-to-assessment-period subview from the edit form items
        /// it is given. EditFormFields adds that tab itself.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields) {
            return Fields.RemoveTab(typeof(EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodView));
        }

        /// <summary>
        /// Edit layout: title, old display title, abbreviation and order in one flexed row, then
        /// description, then Active on its own row. Unlike OverrideNewFormItems, this layout still
        /// shows DisplayTitle.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideEditFormItems {
            get {
                return new List<LayoutFieldConfiguration>() {
                   
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, 
                        FieldConfiguration.Auto(nameof(Title)), 
                        FieldConfiguration.Auto(nameof(DisplayTitle)), 
                        FieldConfiguration.Auto(nameof(Abbreviation)),
                        FieldConfiguration.Auto(nameof(Order))
                    ).WithAutoFlex(),
                    FieldConfiguration.Auto(nameof(Description)),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, 
                        FieldConfiguration.Auto(nameof(Active)))
			    };
            }
        }
        /// <summary>
        /// Copies the base New state and marks Title, Description and Order as ignored parameters
        /// of that state. Every state derived from New, including NewForEvaluationMatrixScale,
        /// inherits this setting.
        /// </summary>
        public override StateConfiguration New {
            get {
                return base.New.Modify(s => {
                    s.IgnoreParameters = new List<string> {nameof(Title), nameof(Description), nameof(Order)};
                });
            }
        }
        /// <summary>
        /// New-form layout. It matches the edit layout except that DisplayTitle is left out.
        /// EditFormFields also builds on this list.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems {
            get {
                return new List<LayoutFieldConfiguration>() {
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                       FieldConfiguration.Auto(nameof(Title)),
                       FieldConfiguration.Auto(nameof(Abbreviation)), 
                       FieldConfiguration.Auto(nameof(Order))
                   ).WithAutoFlex(),

                    FieldConfiguration.Auto(nameof(Description)),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                       FieldConfiguration.Auto(nameof(Active))
                   ),
			    };
            }
        }
        //define the primary properties of our view model
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Evaluation Matrix Scale Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid EvaluationMatrixScaleItemID { get; set; }
        /// <summary>
        /// The ForeignKey attribute links this ID to EvaluationMatrixScale and names Title as the
        /// display value and EvaluationMatrixScaleTitle as the property that holds it. New items
        /// choose the scale through a picker that selects one entry and closes.
        /// </summary>
        [PicklistField(PicklistName=typeof(EvaluationMatrixScale.EvaluationMatrixScalePickList), Mode = PicklistMode.SelectOnlyOnePickerAndThenClose)]
        [ForeignKey(typeof(EvaluationMatrixScale), nameof(EvaluationMatrixScale.Title), nameof(EvaluationMatrixScaleTitle), "Evaluation Matrix Scale")]
        [IsRequired]
        [NiceName("Evaluation Matrix Scale", "This is the scale (e.g., Exemplary, Satisfactory, Unsatisfactory) that can be applied to evaluation matrix items such as reading skill, writing skill, etc.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid EvaluationMatrixScaleID { get; set; }
        /// <summary>
        /// Carries the parent scale's title for display, search and sorting in the grid. It has no
        /// editing attributes of its own.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Evaluation Matrix Scale")]
        public string EvaluationMatrixScaleTitle { get; set; }
        /// <summary>
        /// Required and capped at 100 characters, and it is the first grid column at width 240.
        /// </summary>
        [IsRequired]
        [NiceName("Title", "This title is displayed only in the Admin. This title is not shown in the Portal, nor is it shown on the printed report.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }
        /// <summary>
        /// This field still appears in the grid and the edit layout, but OverrideNewFormItems
        /// leaves it out.
        /// </summary>
        [NiceName("Old Abbreviation (no longer used)", "We will be deprecating this field soon as it is no longer used. Please use the Abbreviated (for printed reports) field and the Description fields to create your matrix scale keys.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual string DisplayTitle { get; set; }
        [NiceName("Abbreviation (for printed reports)", "This title is shown to teachers in the Portal as well as on the printed report that may be released to (viewed by) parents and students.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual string Abbreviation { get; set; }
        [NiceName("Description (for abbreviation)", "Use this field to let users know what the abbreviation means. For example, if the abbreviation is 'Exc' then the description might be 'Excellent' or 'Outstanding work!'.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        public virtual string Description { get; set; }
        /// <summary>
        /// Drives the grid's default ordering through GridInitialSort, in ascending order.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }
        /// <summary>
        /// New items start as active. GridTopToolbar adds a picklist filter on this flag.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }
        /// <summary>
        /// Created and Modified both default to today's date on a new item and are disabled in
        /// forms. EditFormAdditionalDataFields loads them with the edit form.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LocalDate)]
        [NewValue(NewValue.SpecialValue.DateToday)]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LocalDate)]
        [NewValue(NewValue.SpecialValue.DateToday)]
        public virtual DateTime Modified { get; set; }
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        

        //Declare the user defined states
        public virtual StateConfiguration ForEvaluationMatrixScale {
            get {
                // Grid state that lists only the items of one scale. It loads rows through
                // EvaluationMatrixScaleItem.App.GetByEvaluationMatrixScaleID.
                // OperatingOnTypeMatchPropertyName ties the call to the EvaluationMatrixScaleID
                // value, and LayoutCommand selects ForEvaluationMatrixScaleForm below.
                return RunAdjustment(Grid).Modify(s => {
                    s.Command = "FOREVALUATIONMATRIXSCALE";
                    s.LayoutCommand = "FOREVALUATIONMATRIXSCALEFORM";
                    s.Method = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixScaleItem.App), "GetByEvaluationMatrixScaleID");
                    s.OperatingOnTypeMatchPropertyName = nameof(EvaluationMatrixScaleID);
                });
            }
        }
        public virtual LayoutConfiguration ForEvaluationMatrixScaleForm {
            get {
                // Grid layout for the scale-scoped list, derived from the base grid form. Inside
                // each GridConfiguration item it hides the scale title column, because every row
                // shares the same scale. It then redirects Delete and double-click to the scoped
                // states.
                return RunAdjustment(GridForm).Modify(l => {
                    l.LayoutCommand = "FOREVALUATIONMATRIXSCALEFORM";
                    l.Items.ChangeBy(a => a is GridConfiguration, a => {
                        var gridConfig = a as GridConfiguration;
                        //Remove its own foreign key from the grid columns
                        gridConfig.ColumnSetup.RemoveBy(nameof(EvaluationMatrixScaleTitle));
                        //Change the context menu (right-click) and change the name of the 'Delete' to 'DeleteFor...'
                        gridConfig.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                            // Points the right-click Delete entry at the scoped
                            // DeleteForEvaluationMatrixScale action and relabels it "Remove".
                            x.PropertyName = "DeleteForEvaluationMatrixScale";
                            x.Title = "Remove";
                            return x;
                        });
                        //Change the double click to EditFor..., which is a new user defined state in this class
                        gridConfig.DoubleClickPropertyName = "EditForEvaluationMatrixScale";
                        //Add the edit relationship to our context menu
                        gridConfig.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForEvaluationMatrixScale", Title = "Edit " });
                        // This runs after the scoped entry is inserted. The predicate matches only
                        // the PropertyName "Edit", so the inserted "EditForEvaluationMatrixScale"
                        // entry keeps its own "Edit " title and only the original entry is
                        // renamed.
                        gridConfig.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });

                        // ChangeBy takes the returned object as the replacement item, so the
                        // changed grid must be returned.
                        return gridConfig;
                    });
                    //Change the name of the 'New' to 'NewFor...', which is a new user defined state in this class
                    l.TopToolbar.ChangePropertyName("New", "NewForEvaluationMatrixScale");
                    //Make sure the list is sorted in a meaningful way
                    if (l.InitialSort == null)
                        AdjustGridSort(l);
                    //Change the name of the 'Delete' to 'DeleteFor...'
                    l.TopToolbar.ChangePropertyName("Delete", "DeleteForEvaluationMatrixScale");
                    //Set the grid header title
                    l.Label = LabelConfiguration.TextOnly("Evaluation Matrix Scale Items");
                    //Remove the tree from the bottom toolbar
                    if(l.BottomToolbar != null)
                        l.BottomToolbar.RemoveBy("Tree");
                    // Moves focus to the first focusable field after all toolbar and item changes
                    // are done, so the choice reflects the final layout.
                    l.FocusPropertyName = FirstFocusableField(l.Items);
                });
            }
        }

        [TemplateField]
        public string NewForEvaluationMatrixScaleTemplate {
            get {
                // The {{#with __view}} block reads Title from the __view context for the header.
                // That context is not the item being created.
                return "<div class='tw-info-header'>Add Evaluation Matrix Scale Item to Evaluation Matrix Scale <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        public virtual StateConfiguration NewForEvaluationMatrixScale {
            get {
                // Derived from New, so the ignored Title, Description and Order parameters carry
                // over. The Command and LayoutCommand strings must match
                // NewForEvaluationMatrixScaleForm's LayoutCommand.
                return RunAdjustment(New).Modify(s => {
                    s.Command = "NEWFOREVALUATIONMATRIXSCALE";
                    s.LayoutCommand = "NEWFOREVALUATIONMATRIXSCALEFORM";
                    s.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
                });
            }
        }

        public virtual LayoutConfiguration NewForEvaluationMatrixScaleForm {
            get {
                // Takes the standard new form and removes the scale picker, since the scale is
                // fixed by the grid this form is opened from. It then puts the header template at
                // the top.
                return RunAdjustment(NewForm).Modify(l => {
                    ParameterMap map = new ParameterMap("EvaluationMatrixScaleItemTitle", "EvaluationMatrixScaleItemTitle");
                    l.LayoutCommand = "NEWFOREVALUATIONMATRIXSCALEFORM";
                    l.Items.RemoveBy(nameof(EvaluationMatrixScaleID));
                    l.Label.Text = "Add Evaluation Matrix Scale Item to Evaluation Matrix Scale";
                    l.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForEvaluationMatrixScaleTemplate)));
                    // Wraps the item ID field in a labelled column fieldset at 95% width, in place
                    // of the bare field. The prompt asks the user to pick an existing item or
                    // create one.
                    l.Items.ReplaceBy(x => x.PropertyName == nameof(EvaluationMatrixScaleItemID), new FieldSetConfiguration() {
                        Label = LabelConfiguration.TextOnly("Find an existing Evaluation Matrix Scale Item or create a new one..."),
                        Layout = FieldSetLayout.Column,
                        Items = new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto(nameof(EvaluationMatrixScaleItemID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    });
                    // Renames the continue-style save to SaveNewAndNew and binds Enter to it, so
                    // several items can be added to the scale one after another.
                    l.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    l.TopToolbar.SetEnter(nameof(SaveNewAndNew));
                    l.FocusPropertyName = FirstFocusableField(l.Items);
                });
            }
        }
        public virtual StateConfiguration EditForEvaluationMatrixScale {
            get {
                // Derived from Edit. Its LayoutCommand must match
                // EditForEvaluationMatrixScaleForm, and the scoped grid's double-click and context
                // menu name this property as a string.
                return RunAdjustment(Edit).Modify(s => {
                    s.Command = "EDITFOREVALUATIONMATRIXSCALE";
                    s.LayoutCommand = "EDITFOREVALUATIONMATRIXSCALEFORM";
                    s.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
                });
            }
        }
        public virtual LayoutConfiguration EditForEvaluationMatrixScaleForm {
            get {
                // The scale picker is removed so an edit opened from a scale's list cannot move
                // the item to another scale. Focus is then marked on the first remaining field.
                return RunAdjustment(EditForm).Modify(l => {
                    l.LayoutCommand = "EDITFOREVALUATIONMATRIXSCALEFORM";
                    l.Items.RemoveBy(nameof(EvaluationMatrixScaleID));
                    MarkFirstFocusField(l.Items);
                });
            }
        }
        public virtual ActionConfiguration DeleteForEvaluationMatrixScale {
            get {
                // Scoped delete action derived from Delete and labelled "Remove". The scoped
                // grid's toolbar and context menu name this property as a string.
                return RunAdjustment(Delete).Modify(s => {
                    s.Command = "DELETEFOREVALUATIONMATRIXSCALE";
                    s.Label.Text = "Remove";
                });
            }
        }

        //Define any customizations to the grid
        public override List<GridColumnConfiguration> GridColumns {
            get {
                // Columns appear in the order they are added. Both ID columns are added with width
                // 0, while the scale title column is added at 120 and removed again in the
                // scale-scoped grid.
                FastColumnList fc = new FastColumnList();
                fc.Add(nameof(Title), 240);
                fc.Add(nameof(EvaluationMatrixScaleItemID), 0);
                fc.Add(nameof(EvaluationMatrixScaleTitle), 120);
                fc.Add(nameof(EvaluationMatrixScaleID), 0);
                fc.Add(nameof(DisplayTitle), 120);
                fc.Add(nameof(Abbreviation), 120);
                fc.Add(nameof(Description), 120);
                fc.Add(nameof(Order), 120);
                fc.Add(nameof(Active), 54);
                return fc;
            }
        }
        public override string GridLabelText => "Evaluation Matrix Scale Items";
        public override SortBy GridInitialSort {
            get {
                // Used as the default order. ForEvaluationMatrixScaleForm calls AdjustGridSort
                // only when its layout has no initial sort yet.
                return new SortBy() { PropertyName = nameof(Order), Direction = SortDirection.Ascending };
            }
        }
        public override List<ToolbarItemConfiguration> GridTopToolbar() {
            // Inserts an Active/Inactive picklist filter right after the toolbar's Clear item,
            // using the ActiveColumnFilter picklist on the boolean Active field.
            var tb = base.GridTopToolbar();
            tb.InsertAfter(t => t.Type == ToolbarItemType.Clear, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), nameof(Active), PrimitiveType.Bool, "By Active Status"));
            return tb;
        }

        //Define customizations to the editform configuration
        public override string EditFormTitle => "Edit Evaluation Matrix Scale Item: {{Title}}";
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                // Starts from the new-form layout. In this class OverrideNewFormItems always
                // returns a list, so AdjustNewFormItems(NewFormFields) is reached only if a
                // subclass override returns null. Each call builds a fresh list, so adding the tab
                // below does not change the new form.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Adds a tab that holds the join-to-assessment-period subview, opened with its
                // FOREVALUATIONMATRIXSCALEITEM state, plus the tab from GetModifiableTab for this
                // item's ID. The tab is 400 high.
                fields.Add(new TabConfiguration() { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>() {
                    SubviewConfiguration.SimpleAsFit("Evaluation Matrix Item Join Registration Join Assessment Periods", typeof(Views.EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodView),
                        "FOREVALUATIONMATRIXSCALEITEM"),         
                    GetModifiableTab(nameof(EvaluationMatrixScaleItemID))
                }});
                return fields;
            }
        }
        public override string[] EditFormAdditionalDataFields {
            get {
                // Starts from the new form's extra fields and appends the audit fields and the
                // scale title, each only if not already present. With the base array this gives
                // EvaluationMatrixScaleItemID, Created, CreatedBy, Modified, ModifiedBy,
                // EvaluationMatrixScaleTitle.
                var fields = NewFormAdditionalDataFields;
                var list = fields.ToList();
                if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
                if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
                if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
                if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
                if (!list.Contains(nameof(EvaluationMatrixScaleTitle))) list.Add(nameof(EvaluationMatrixScaleTitle));
                fields = list.ToArray();
                return fields;
            }
        }
        public override string NewFormTitle => "Add Evaluation Matrix Scale Item";
        /// <summary>
        /// Unscoped new form. It lists the scale picker first, and the scoped new and edit forms
        /// remove that picker by name.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields {
            get {
                return new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto(nameof(EvaluationMatrixScaleID)),
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(DisplayTitle)),
                    FieldConfiguration.Auto(nameof(Abbreviation)),
                    FieldConfiguration.Auto(nameof(Description)),
                    FieldConfiguration.Auto(nameof(Order)),
                    FieldConfiguration.Auto(nameof(Active)),
                   
                };
            }
        }
        /// <summary>
        /// The item ID is sent with the new form as data even though it is not a listed field.
        /// EditFormAdditionalDataFields builds on this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields {
            get {
                return new string[] { nameof(EvaluationMatrixScaleItemID) };
            }
        }
    }
}
