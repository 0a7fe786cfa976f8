/*
 * Defines the admin screens for outside terms: the attributed properties describe each stored
 * column, and the overrides at the end supply grid columns, titles, sort order and form field
 * lists. The adjustment methods reshape the generic grid and edit layouts. The state properties
 * derive a second set of screens from the base Grid, GridForm, New, NewForm, Edit, EditForm and
 * Delete through RunAdjustment, giving each its own command name. The scoped grid's menus and
 * toolbars are rewired to point at those derived states by property name, so the grid, New, Edit
 * and Delete all work within one outside super term.
 */
using Newtonsoft.Json.Linq;
using System;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The Guid key type argument matches OutsideTermID, the property marked as primary key.
    /// </summary>
    public class OutsideTermView 
        : CrudViewBaseSimple<OutsideTerm,OutsideTerm.Full,OutsideTerm.App,tw_OutsideTerm,System.Guid>
    {
        #region adjustments

        /// <summary>
        /// Adjustments to the grid form.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Inserting at index 0 puts the notice above every other item in the grid form.
            layout.Items.InsertAt(0, FieldConfiguration
                .TemplateField("<span><span class='icon-exclamation-triangle'></span> Courses for the terms below may be modified by selecting a term and editing it.</span>"));
            return layout;
        }

        /// <summary>
        /// Lists the same seven columns as GridColumns, but with Abbreviation ahead of the dates,
        /// so both lists need the same change when a column is added.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration>
                {
                    GridColumnConfiguration.Simple("OutsideTermID",0),
                    GridColumnConfiguration.Simple("OutsideSuperTermTitle",120),
                    GridColumnConfiguration.Simple("OutsideSuperTermID",0),
                    GridColumnConfiguration.Simple("Abbreviation",120),
                    GridColumnConfiguration.Simple("BeginDate",120),
                    GridColumnConfiguration.Simple("EndDate",120),
                    GridColumnConfiguration.Simple("Order",120),
                };
            }
        }

        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Order matters: the visible OutsideSuperTermID field is removed and a hidden field
            // with the same name is appended at the end, so the value stays on the form without a
            // visible picker. The subview tab for OutsideAssessmentView is also retitled.
            return Fields
                    .ChangeBy("OutsideSuperTermID",a => a.WithLabel(LabelConfiguration.TextOnly("Transfer School")))
                    .ChangeTabTitle(typeof(OutsideAssessmentView), "Courses Taken This Term")
                    .RemoveBy("OutsideSuperTermID")
                    .AddTo(FieldConfiguration.Hidden("OutsideSuperTermID"))
                ;
        }

        /// <summary>
        /// Adjustments to the edit form.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            (layout as FormConfiguration).FocusPropertyName = "";
            layout.Label = LabelConfiguration.TextOnly("Edit Term");
            return layout;
        }

        /// <summary>
        /// Both casts assume a FormConfiguration; any other layout makes the `as` cast null and the
        /// member access throws. RemoveAt(0) drops whatever item comes first.
        /// </summary>
        public LayoutConfiguration ChangeNewForOutsideSuperTermForm(LayoutConfiguration Layout)
        {
            (Layout as FormConfiguration).Items.RemoveAt(0);
            (Layout as FormConfiguration).FocusPropertyName = "";
            // The `{{#with __view}}` block reads SchoolName from the `__view` object when the
            // label template is rendered.
            Layout.Label = LabelConfiguration.TextOnly(@"<div class='tw-info-header'>Add Term to <b>'{{#with __view}}{{SchoolName}}{{/with}}'</b> Transfer School Academic Year</div>");
            return Layout;
        }

        #endregion


        #region fields
        /// <summary>
        /// A new Guid is assigned on creation, and the field is hidden and disabled, so users never
        /// enter the key.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Outside Term")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid OutsideTermID { get; set; }

        /// <summary>
        /// The picklist offers outside super terms, and the foreign key attribute links this key to
        /// SchoolName and to the OutsideSuperTermTitle column below.
        /// </summary>
        [PicklistField(PicklistName = typeof(OutsideSuperTerm.OutsideSuperTermPickList),Mode=PicklistMode.Sortable)]
        [ForeignKey(typeof(OutsideSuperTerm),"SchoolName","OutsideSuperTermTitle","Outside Super Term")]
        [IsRequired]
        [NiceName("Outside Super Term")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid OutsideSuperTermID{ get; set; }

        /// <summary>
        /// Unlike the other columns, this one is neither virtual nor required and has no new value.
        /// EditFormAdditionalDataFields adds it to the edit form's data.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Outside Super Term")]
        public string OutsideSuperTermTitle { get; set; }

        /// <summary>
        /// Dates are kept as strings of up to 50 characters, start empty on new records, and are
        /// shown as short dates.
        /// </summary>
        [NiceName("Begin Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        [DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDate)]
        public virtual string BeginDate { get; set; }

        [NiceName("End Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        [DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDate)]
        public virtual string EndDate { get; set; }

        /// <summary>
        /// Required, at most 10 characters, and empty on new records until the user fills it in.
        /// </summary>
        [IsRequired]
        [NiceName("Abbreviation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(10)]
        [NewValue("")]
        public virtual string Abbreviation { get; set; }

        /// <summary>
        /// GridInitialSort sorts by this value in ascending order.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// Set to the current time on new records and disabled, so users cannot edit it; Modified
        /// below follows the same rule.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// Nullable and without a new value, so it can stay empty; ModifiedBy behaves the same way.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }
        #endregion


        #region states
        public virtual StateConfiguration ForOutsideSuperTerm
        {
            get
            {
                // Starts from the base Grid state and loads rows through
                // OutsideTerm.App.GetByOutsideSuperTermID, matching on the OutsideSuperTermID
                // property, so the grid shows only the terms of one super term.
                return
                    RunAdjustment(base.Grid)
                    .ChangeCommandAndLayoutCommand("FOROUTSIDESUPERTERM")
                    .WithMethod(MethodConfiguration.MethodInvoke(typeof(OutsideTerm.App),"GetByOutsideSuperTermID"))
                    .WithOperatingOnTypeMatchPropertyName("OutsideSuperTermID");
            }
        }

        public virtual LayoutConfiguration ForOutsideSuperTermForm
        {
            get
            {
                return
                    RunAdjustment(base.GridForm)
                    .ChangeLayoutCommand("FOROUTSIDESUPERTERMFORM")
                    .ChangeBy(a => a is GridConfiguration, a =>
                    {
                        GridConfiguration grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("OutsideSuperTermTitle");
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete" , x => { x.PropertyName = "DeleteForOutsideSuperTerm"; x.Title = "Remove"; return x; });
                        grid.DoubleClickPropertyName = "EditForOutsideSuperTerm";
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForOutsideSuperTerm", Title = "Edit "});
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit" , x => { x.Title = "Edit Relationship to "; return x; });
                        return grid;
                    })
                    .ChangePropertyName(a => a.TopToolbar,"New","NewForOutsideSuperTerm")
                    .AdjustGridSortMaybe()
                    .ChangePropertyName(a => a.TopToolbar, "Delete", "DeleteForOutsideSuperTerm")
                    .WithLabelText("Outside Terms")
                    .RemoveBy(a => a.BottomToolbar, a => a.PropertyName == "Tree")
                    .WithFocusPropertyName();
            }
        }

        /// <summary>
        /// NewForOutsideSuperTermForm refers to this template by property name and places it as the
        /// form's first field.
        /// </summary>
        [TemplateField]
        public string NewForOutsideSuperTermTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Outside Term to Outside Super Term <b>{{#with __view}}{{SchoolName}}{{/with}}</b></div>";
            }
        }    

        public virtual StateConfiguration NewForOutsideSuperTerm
        {
            get
            {
                // The text is null, so the label shows only the add icon; EditForOutsideSuperTerm
                // does the same with the edit icon.
                return
                    RunAdjustment(base.New)
                     .ChangeCommandAndLayoutCommand("NEWFOROUTSIDESUPERTERM")
                    .SetLabel(x => x.TextAndIcon(null, "tw-icon-addnew"));
            }
        }

        public virtual LayoutConfiguration NewForOutsideSuperTermForm
        {
            get
            {
                ParameterMap correlations = new ParameterMap("OutsideTermTitle","OutsideTermTitle");

                // The super term picker is removed, the header template is inserted at index 0,
                // and the OutsideTermID field is wrapped in an anchored field set. Replacing
                // SaveNewAndContinue with SaveNewAndNew, and binding Enter to it, lets a user add
                // several terms in a row.
                return 
                    RunAdjustment(base.NewForm)
                    .ChangeLayoutCommand("NEWFOROUTSIDESUPERTERMFORM")
                    .RemoveBy(a => a.Items,x => x.PropertyName == "OutsideSuperTermID")
                    .ChangeLabel(a => a.Text = "Add Outside Term to Outside Super Term")
                    .InsertFieldAt(0,FieldConfiguration.TemplateField("NewForOutsideSuperTermTemplate"))
                    .ReplaceBy(a => a.Items, x=>x.PropertyName == "OutsideTermID",new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Outside Term or create a new one..."),
                        Layout = FieldSetLayout.Anchored,
                        Items = new List<LayoutFieldConfiguration> 
                        {
                            FieldConfiguration.Auto("OutsideTermID")
                                .WithSize(SizeConfiguration.Anchor95)
                        }
                    })
                    .ChangePropertyName(a => a.TopToolbar, "SaveNewAndContinue", "SaveNewAndNew")
                    .SetEnter("SaveNewAndNew")
                    .WithFocusPropertyName();
            }
        }
     
        /// <summary>
        /// Edit an outside term within its outside super term.
        /// </summary>
        public virtual StateConfiguration EditForOutsideSuperTerm
        {
            get
            {
                return
                    RunAdjustment(base.Edit)
                    .ChangeCommandAndLayoutCommand("EDITFOROUTSIDESUPERTERM")
                    .SetLabel(x => x.TextAndIcon(null, "tw-icon-edit"));
            }
        }

        /// <summary>
        /// Layout for editing an outside term.
        /// </summary>
        public virtual LayoutConfiguration EditForOutsideSuperTermForm
        {
            get
            {
                // The picker is removed here too, and focus goes to the first remaining field.
                return
                    RunAdjustment(base.EditForm)
                    .ChangeLayoutCommand("EDITFOROUTSIDESUPERTERMFORM")
                    .RemoveBy(a => a.Items, x => x.PropertyName == "OutsideSuperTermID")
                    .MarkFirstFocusField();
            }
        }
        /// <summary>
        /// Remove an outside term from its outside super term.
        /// </summary>
        public virtual ActionConfiguration DeleteForOutsideSuperTerm
        {
            get
            {
                // The derived delete gets its own command name. Its label is then set to "Remove"
                // to match the grid's renamed context menu entry.
                ActionConfiguration delete =
                    RunAdjustment(base.Delete)
                    .ChangeCommand("DELETEFOROUTSIDESUPERTERM");
                delete.Label.Text = "Remove";
                return delete;
            }
        }

        #endregion
    
        #region overrides

        /// <summary>
        /// Each pair is a property name and a width; both ID columns get width 0.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new FastColumnList() 
        {
            { "OutsideTermID", 0 },
            { "OutsideSuperTermTitle", 120 },
            { "OutsideSuperTermID", 0 },
            { "BeginDate", 120 },
            { "EndDate", 120 },
            { "Abbreviation", 120 },
            { "Order", 120 },
        };
        
        public override string GridLabelText => "Outside Terms";
        
        /// <summary>
        /// Rows first appear in ascending Order, so the term with the lowest Order comes first.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy { PropertyName = "Order", Direction = SortDirection.ASC };
        
        public override string EditFormTitle => "Edit Outside Term";
        
        /// <summary>
        /// Uses OverrideNewFormItems when it is not null, otherwise the adjusted NewFormFields. It
        /// then appends a 400-high tab holding the assessments subview, with command
        /// FOROUTSIDETERM, and the modifiable tab keyed on OutsideTermID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields => (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields))
                .AddTo
                (
                    new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration> 
                    {
                        SubviewConfiguration.SimpleAsFit("Outside Assessments", typeof(OutsideAssessmentView), "FOROUTSIDETERM"),
                        GetModifiableTab("OutsideTermID")
                    }}
                );
        
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's data fields and appends each audit field and the
                // title only when it is missing, so there are no duplicates. With the array below,
                // the result is OutsideTermID, Created, CreatedBy, Modified, ModifiedBy,
                // OutsideSuperTermTitle.
                string[] additionalFields = NewFormAdditionalDataFields;
                
                List<string> additional = additionalFields.ToList();
                if (!additional.Contains("Created")) additional.Add("Created");
                if (!additional.Contains("CreatedBy")) additional.Add("CreatedBy");
                if (!additional.Contains("Modified")) additional.Add("Modified");
                if (!additional.Contains("ModifiedBy")) additional.Add("ModifiedBy");
                if (!additional.Contains("OutsideSuperTermTitle")) additional.Add("OutsideSuperTermTitle");
                additionalFields = additional.ToArray();
                
                return additionalFields;
            }
        }


        public override string NewFormTitle => "Add Outside Term";

        /// <summary>
        /// OutsideSuperTermID comes first, and the edit form reuses this list, where
        /// AdjustEditFormItems swaps it for a hidden field.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>()
        {
            FieldConfiguration.Auto("OutsideSuperTermID"),            
            FieldConfiguration.Auto("BeginDate"),
            FieldConfiguration.Auto("EndDate"),
            FieldConfiguration.Auto("Abbreviation"),
            FieldConfiguration.Auto("Order"),
        };
        
        /// <summary>
        /// The key is carried as data rather than as a visible field, and
        /// EditFormAdditionalDataFields builds on this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new string[]{
            "OutsideTermID"
        };
        
        #endregion
    }
}
