/*
 * Configures how lead contract line item template records appear: grid columns, new and edit
 * forms, and a set of program-scoped states and layouts. The new form layout is rebuilt by hand. A
 * behavior-type radio group comes first, followed by a container of detail fields whose visibility
 * depends on BehaviorType, and data-aware rules that switch between dollar-amount and percentage
 * inputs. Reactions on BehaviorType and LineItemType reset or fill in dependent values. The
 * LineItemType reaction looks up the default accounting item and decides whether the
 * tuition-subtotal checkbox shows and what it holds. The edit form copies the new form's items and
 * reactions, and the program-scoped members derive from the base Grid, GridForm, New, NewForm,
 * Edit, EditForm and Delete members through RunAdjustment.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views {
    /// <summary>
    /// Auto-generated View Definition file for {LeadContractLineItemTemplate}.  MODIFIABLE
    /// </summary>
    public class LeadContractLineItemTemplateView : CrudViewBaseSimple<Galsanex.Platform.Application.LeadContractLineItemTemplate, Galsanex.Platform.Application.LeadContractLineItemTemplate.Full, Galsanex.Platform.Application.LeadContractLineItemTemplate.App, Data.tw_LeadContractLineItemTemplate, Guid> {
        /// <summary>
        /// Has no stored column of its own. It is the data-aware trigger that shows the
        /// ExcludeFromTuitionSubtotal checkbox when true, and AccountingReaction sets it from the
        /// chosen line item type.
        /// </summary>
        [DataField]
        public bool ShowExcludeFromTuitionSubtotal { get; set; }

        /// <summary>
        /// Read-only and taken from the transform object; a null or empty value falls back to
        /// "Dollar Amount", so the dollar field is the one shown by default. The returned strings
        /// must match the Value strings in the DollarAmount and Percentage data-aware rules
        /// exactly.
        /// </summary>
        [DataField]
        public string DollarAmountOrPercentageChoice {
            get {
                string v = GetFromTransformObject<string>( "DollarAmountOrPercentageChoice" );
                if( !string.IsNullOrEmpty( v ) ) return v;
                return "Dollar Amount";
            }
        }

        /// <summary>
        /// The template prints BehaviorType and LineItemTypeTitle, then the percentage with a %
        /// sign and/or the money-formatted dollar amount, whichever is not empty, then a
        /// parenthetical. For example, Charge with Percentage 5 and Optional false renders "Charge:
        /// &lt;title&gt;, 5% ()". With Optional true and OptedIn false, the parentheses hold
        /// "Optional, Opted OUT".
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{BehaviorType}}: {{LineItemTypeTitle}}, {{#notEmpty Percentage}}{{Percentage}}%{{/notEmpty}}{{#notEmpty DollarAmount}}{{money DollarAmount}}{{/notEmpty}} ({{#if Optional}}Optional, {{#equal OptedIn true}}Opted IN{{/equal}}{{#equal OptedIn false}}Opted OUT{{/equal}}{{/if}})")]
        public string Description { get; set; }

        /// <summary>
        /// Converts the raw LineItemType code from the transform object into its display title
        /// through LeadContractLineItemTypeBase.GetTitle. The Description template relies on this
        /// field.
        /// </summary>
        [DataField]
        public string LineItemTypeTitle {
            get { 
                return LeadContractLineItemTypeBase.GetTitle( GetFromTransformObject<string>( "LineItemType" ) );
            }
        }

        /// <summary>
        /// Registers Description and LineItemTypeTitle as data fields so the template column can
        /// render. It then replaces the first grid's column set with four columns, the ID at width
        /// 0. When there is no grid, only the data fields are added.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout) {
            layout.DataFields.Add( "Description" );
            layout.DataFields.Add( "LineItemTypeTitle" );

            var g = layout.Items.GetFirstGrid();
            if( g != null ) {
                g.ColumnSetup = new List<GridColumnConfiguration>() {
                    GridColumnConfiguration.Simple( "LeadContractLineItemTemplateID", 0 ),
                    GridColumnConfiguration.Simple( "Title", 160 ),
                    GridColumnConfiguration.Simple( "Description", 300 ),
                    GridColumnConfiguration.Simple( "ProgramTitle", 300 ),
                };
            }

            return layout;
        }

        /// <summary>
        /// Adds the derived fields the edit form needs, then takes items and reactions from the
        /// adjusted new form. Editing therefore shows the same layout and runs the same
        /// BehaviorType and LineItemType reactions as creation.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm( LayoutConfiguration layout) {
            layout.DataFields.Add("LineItemTypeTitle");
            layout.DataFields.Add("DollarAmountOrPercentageChoice");
            layout.DataFields.Add("ShowExcludeFromTuitionSubtotal");

            // Replaces the items and reactions already on this layout wholesale. Changes made to
            // AdjustNewForm therefore carry straight into the edit form, while the edit layout
            // keeps its other settings.
            var newFormLayout = RunAdjustment(NewForm);
            layout.Items = newFormLayout.Items;
            layout.Reactions = newFormLayout.Reactions;
            return layout;
        }

        /// <summary>
        /// Builds the new form from scratch: Title with focus, a BehaviorType radio group, and one
        /// container holding every detail field. That container is made data-aware on BehaviorType
        /// with the Hidden type.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout) {
            layout.DataFields.Add("DollarAmountOrPercentageChoice");

            layout.FocusPropertyName = "Title";

            // Inside the container, the accounting fields are hidden while LineItemType is null,
            // and DollarAmount and Percentage each depend on the matching
            // DollarAmountOrPercentageChoice value. Percentage accepts up to two decimals and no
            // negatives, OptedIn is hidden while Optional is false, and BeginDate and EndDate sit
            // together in an FH.
            layout.Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto( "Title" ),
                FieldConfiguration.RadioGroup( "BehaviorType", "Choose", new RadioGroupConfiguration() { Items = new LeadContractBehaviorTypesPickList().GetItems() }),
                ContainerConfiguration.SimpleContainer( SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto( "LineItemType" ),
                    FieldConfiguration.Auto("AccountingItemID").WithDataAwareness( new DataAwareChangeConfiguration() { Type = DataAwareChangeTypeEnum.Hidden, PropertyName = "LineItemType", Value = null } ), 
                    FieldConfiguration.Auto( "AccountingClassID" ).WithDataAwareness( new DataAwareChangeConfiguration() { Type = DataAwareChangeTypeEnum.Hidden, PropertyName = "LineItemType", Value = null } ), 
                    FieldConfiguration.RadioGroup("DollarAmountOrPercentageChoice", "Which one?", new RadioGroupConfiguration(){Items = new LeadContractDollarOrPercentagePickList().GetItems()}), 
                    FieldConfiguration.MoneyField("DollarAmount", "Dollar Amount", new MoneyFieldConfiguration()).WithDataAwareness( new DataAwareChangeConfiguration() { PropertyName = "DollarAmountOrPercentageChoice", Value = "Dollar Amount", Type = DataAwareChangeTypeEnum.Dependant } ),
                    FieldConfiguration.NumberField("Percentage", "Percentage", new NumberFieldConfiguration(){AllowDecimals = true, DecimalPrecision = 2, AllowNegatives = false}).WithDataAwareness( new DataAwareChangeConfiguration() { PropertyName = "DollarAmountOrPercentageChoice", Value = "Percentage", Type = DataAwareChangeTypeEnum.Dependant } ), 
                    FieldConfiguration.CheckBox( "ExcludeFromTuitionSubtotal").WithDataAwareness( new DataAwareChangeConfiguration() { PropertyName = "ShowExcludeFromTuitionSubtotal", Value = true, Type = DataAwareChangeTypeEnum.Dependant } ), 
                    FieldConfiguration.CheckBox("Optional") , 
                    FieldConfiguration.CheckBox("OptedIn").WithDataAwareness( new DataAwareChangeConfiguration() { Type = DataAwareChangeTypeEnum.Hidden, PropertyName = "Optional", Value = false } ),
                    FieldConfiguration.CheckBox("PerFamily"),
                    new FH( new FFH() { FieldConfiguration.Auto( "BeginDate" ), FieldConfiguration.Auto( "EndDate" ) } ),
                    FieldConfiguration.Auto( "ProgramID" )
                    } ).WithDataAwareness( new DataAwareChangeConfiguration() { PropertyName = "BehaviorType", Value = "null", Type = DataAwareChangeTypeEnum.Hidden } ) };
            // A fresh list drops any reactions the incoming layout carried, so only the two
            // reactions added below run on this form.
            layout.Reactions = new List<ReactionConfiguration>();

            // Changing BehaviorType clears LineItemType to an empty string and resets Optional to
            // false. LineItemType's picklist is filtered by BehaviorType, so a value kept from the
            // old type could be inconsistent.
            layout.Reactions.Add(new ReactionConfiguration()
            { Trigger = new ReactionTriggerConfiguration( "BehaviorType" ),
             ReactionMethod = MethodConfiguration.ReactionLambdaMethod( "BehaviorTypeChanges",
                 (p) => new { LineItemType = string.Empty, Optional = false }
             ) });
            // Each read of AccountingReaction builds a new configuration object, so this list gets
            // its own instance.
            layout.Reactions.Add( AccountingReaction );
            return layout;
        }

        /// <summary>
        /// Fires when LineItemType changes; if the new type is null or empty, the incoming values
        /// are returned unchanged. Otherwise the reaction fills AccountingItemID and
        /// AccountingClassID from the type's default accounting item, and sets both
        /// ExcludeFromTuitionSubtotal flags.
        /// </summary>
        public ReactionConfiguration AccountingReaction {
            get {
                var layout = new ReactionConfiguration();
                layout.Trigger = new ReactionTriggerConfiguration( "LineItemType" );
                layout.ReactionMethod = MethodConfiguration.ReactionLambdaMethod( "LeadContractLineItemTemplateViewReactionMethodOne",
                 (p) => {
                     string lineItemType = p.GetValueOr<string>( "LineItemType", null );
                     if( !string.IsNullOrEmpty( lineItemType ) ) {
                         // Takes the first item flagged Default among those for this invoice line
                         // item type. If none is flagged, item is null and both accounting IDs
                         // come back null.
                         var item = AccountingItem.App.GetByInvoiceLineItemType( lineItemType ).Where( x => x.Default ).FirstOrDefault();
                         var sectionTypes = LeadContractLineItemTypeBase.GetTuitionSectionTypes();
                         var excludeExcludeFromTuitionSubtotalEqualsTrue = false;
                         var excludeExcludeFromTuitionSubtotalEqualsFalse = false;
                         // The show flag is true only for tuition section types. The checkbox
                         // value is true only when the type is also among the default-exclude
                         // types, since that check is nested. For example, a type in both lists
                         // gives Show true and Exclude true, and a section type absent from the
                         // default list gives true and false. A type outside the section types
                         // gives false for both, even if the default list contains it.
                         if( sectionTypes.Select( x => x.Key ).Contains( lineItemType ) ) {
                             excludeExcludeFromTuitionSubtotalEqualsTrue = true;
                             var defaultTypes = LeadContractLineItemTypeBase.GetDefaultExcludeFromTuitionSubtotalTypes();
                             if( defaultTypes.Select( x => x.Key ).Contains( lineItemType ) ) excludeExcludeFromTuitionSubtotalEqualsFalse = true;
                         }
                         // Property names in this anonymous result must match form property names
                         // for the values to land in the right fields.
                         return new { AccountingItemID = item != null ? (Guid?)item.AccountingItemID : null, AccountingClassID = item != null ? (Guid?)item.DefaultAccountingClassID : null, ShowExcludeFromTuitionSubtotal = excludeExcludeFromTuitionSubtotalEqualsTrue, ExcludeFromTuitionSubtotal = excludeExcludeFromTuitionSubtotalEqualsFalse };
                     } else return p;
                 }
                 );
                return layout;
            }
        }
        #region Auto-Generated Properties

        /// <summary>
        /// Primary key, given a new Guid on creation; hidden and disabled in forms, and given width
        /// 0 in the grid column lists.
        /// </summary>
        [PrimaryKey]
        [NewValue( NewValue.SpecialValue.System_Guid )]
        [IsRequired]
        [NiceName( "Lead Contract Line Item Template" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid LeadContractLineItemTemplateID { get; set; }

        /// <summary>
        /// Optional link to a Program, displayed through ProgramTitle. ForProgram matches records
        /// on this property, and both program-scoped forms take the field out.
        /// </summary>
        [PicklistField( PicklistName = typeof( Program.ProgramPickList ), Mode = PicklistMode.SelectList )]
        [ForeignKey( typeof( Program ), "Title", "ProgramTitle", "Program" )]
        [NiceName( "Program" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ProgramID { get; set; }

        /// <summary>
        /// Display title for ProgramID, named in its ForeignKey attribute; searchable and sortable
        /// in grids.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName( "Program" )]
        public string ProgramTitle { get; set; }

        /// <summary>
        /// Required, up to 100 characters; the new form focuses it first, and the edit form title
        /// and the grid's initial sort use it.
        /// </summary>
        [IsRequired]
        [NiceName( "Title" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength( 100 )]
        [NewValue( "" )]
        public virtual string Title { get; set; }

        /// <summary>
        /// Required, defaults to "Charge". It drives the LineItemType picklist through
        /// DynamicPropertyName and the visibility of the new form's detail container.
        /// </summary>
        [IsRequired]
        [NiceName( "Behavior Type" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength( 50 )]
        [NewValue( "Charge" )]
        public virtual string BehaviorType { get; set; }

        /// <summary>
        /// Controls whether OptedIn is visible and whether Description prints the "Optional, Opted
        /// IN/OUT" text.
        /// </summary>
        [IsRequired]
        [NiceName( "Optional" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay( "Yes", "No", "unknown" )]
        [NewValue( false )]
        public virtual bool Optional { get; set; }

        /// <summary>
        /// Listed in the grid columns and NewFormFields; the layout built in AdjustNewForm does not
        /// place it.
        /// </summary>
        [IsRequired]
        [NiceName( "Allow Discount" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay( "Yes", "No", "unknown" )]
        [NewValue( false )]
        public virtual bool AllowDiscount { get; set; }

        /// <summary>
        /// Nullable; shown only when DollarAmountOrPercentageChoice is "Dollar Amount". Description
        /// formats it with the money helper.
        /// </summary>
        [NiceName( "Dollar Amount" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual decimal? DollarAmount { get; set; }

        /// <summary>
        /// Nullable; shown only when the choice is "Percentage". Description appends a % sign after
        /// it.
        /// </summary>
        [NiceName( "Percentage" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual decimal? Percentage { get; set; }

        /// <summary>
        /// Required; its picklist options are filtered by the current BehaviorType, and changing it
        /// runs AccountingReaction.
        /// </summary>
        [IsRequired]
        [NiceName( "Line Item Type" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength( 50 )]
        [NewValue( "" )]
        [PicklistField( PicklistName = typeof( LeadContractLineItemTypesPickList ), Mode = PicklistMode.SelectList, DynamicPropertyName = "BehaviorType" )]
        public virtual string LineItemType { get; set; }

        /// <summary>
        /// Required, non-nullable Guid whose picklist is filtered by LineItemType.
        /// AccountingReaction sets it to null when no default accounting item exists for the type.
        /// </summary>
        [IsRequired]
        [PicklistField( PicklistName = typeof( AccountingItem.AccountingItemPickList ), Mode = PicklistMode.SelectList, DynamicPropertyName = "LineItemType" )]
        [ForeignKey( typeof( AccountingItem ), "Title", "AccountingItemTitle", "Accounting Item" )]
        [NiceName( "Accounting Item" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid AccountingItemID { get; set; }

        /// <summary>
        /// Display title for AccountingItemID, named in its ForeignKey attribute.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName( "Accounting Item" )]
        public string AccountingItemTitle { get; set; }

        /// <summary>
        /// Optional; AccountingReaction fills it with the default accounting item's
        /// DefaultAccountingClassID.
        /// </summary>
        [PicklistField( PicklistName = typeof( AccountingClass.AccountingClassPickList ), Mode = PicklistMode.SelectList )]
        [ForeignKey( typeof( AccountingClass ), "Title", "AccountingClassTitle", "Accounting Class" )]
        [NiceName( "Accounting Class" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? AccountingClassID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName( "Accounting Class" )]
        public string AccountingClassTitle { get; set; }

        /// <summary>
        /// Audit timestamp set to the current time on creation and disabled in forms.
        /// EditFormAdditionalDataFields adds it to the edit form's data.
        /// </summary>
        [IsRequired]
        [NiceName( "Created" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue( NewValue.SpecialValue.System_Now )]
        [Disabled]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Disabled audit field; EditFormAdditionalDataFields adds it to the edit form's data along
        /// with the other audit fields.
        /// </summary>
        [NiceName( "Created By" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName( "Modified" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue( NewValue.SpecialValue.System_Now )]
        [Disabled]
        public virtual DateTime Modified { get; set; }

        [NiceName( "Modified By" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Defaults to true. It is visible only when Optional is checked, and it decides between
        /// "Opted IN" and "Opted OUT" in Description.
        /// </summary>
        [IsRequired]
        [NiceName( "Opted In" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay( "Yes", "No", "unknown" )]
        [NewValue( true )]
        public virtual bool OptedIn { get; set; }

        /// <summary>
        /// Defaults to false; AccountingReaction sets it from the line item type, and it is shown
        /// only while ShowExcludeFromTuitionSubtotal is true.
        /// </summary>
        [IsRequired]
        [NiceName( "Exclude From Tuition Subtotal" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay( "Yes", "No", "unknown" )]
        [NewValue( false )]
        public virtual bool ExcludeFromTuitionSubtotal { get; set; }

        /// <summary>
        /// Stored as a string of up to 50 characters with ManagedDate, defaulting to empty; the new
        /// form places it beside EndDate.
        /// </summary>
        [NiceName( "Begin Date" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength( 50 )]
        [NewValue( "" )]
        [ManagedDate]
        public virtual string BeginDate { get; set; }

        [NiceName( "End Date" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength( 50 )]
        [NewValue( "" )]
        [ManagedDate]
        public virtual string EndDate { get; set; }

        /// <summary>
        /// Required flag defaulting to false; a plain checkbox in the new form with no data-aware
        /// rule.
        /// </summary>
        [IsRequired]
        [NiceName( "Per Family" )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay( "Yes", "No", "unknown" )]
        [NewValue( false )]
        public virtual bool PerFamily { get; set; }

        #endregion

        #region Adjustments

        /// <summary>
        /// A base State that produces the ForProgramForm view of this object.
        /// </summary>
        public virtual StateConfiguration ForProgram {
            // Starts from the adjusted Grid state and loads rows through
            // LeadContractLineItemTemplate.App.GetByProgramID. ProgramID is the property matched
            // against the record being viewed, and the layout command points at ForProgramForm.
            get {
                StateConfiguration c = RunAdjustment( Grid );
                c.Command = "FORPROGRAM";
                c.LayoutCommand = "FORPROGRAMFORM";
                c.Method = MethodConfiguration.MethodInvoke( typeof( LeadContractLineItemTemplate.App ), "GetByProgramID" );
                c.OperatingOnTypeMatchPropertyName = "ProgramID";
                return c;
            }
        }

        /// <summary>
        /// Restricts the grid to display only those records matching the ProgramID; also rewrites context menu to "Remove"
        /// </summary>
        public virtual LayoutConfiguration ForProgramForm {
            // Rewrites every grid in the adjusted GridForm. It drops the ProgramTitle column,
            // turns Delete into a "Remove" entry bound to DeleteForProgram, and makes double-click
            // open EditForProgram.
            get {
                LayoutConfiguration c = RunAdjustment( this.GridForm );
                c.LayoutCommand = "FORPROGRAMFORM";
                c.Items.ChangeBy( x => x is GridConfiguration, a => {
                    var gx = a as GridConfiguration;
                    gx.ColumnSetup.RemoveBy( "ProgramTitle" );

                    gx.ContextMenu.ChangeBy( x => x.PropertyName == "Delete", x => {
                        x.PropertyName = "DeleteForProgram";
                        x.Title = "Remove";
                        return x;
                    } );

                    gx.DoubleClickPropertyName = "EditForProgram";

                    // The EditForProgram entry is inserted after the item matched by the property
                    // name "Edit". The rename below changes only Edit's title, so the match still
                    // works, and the inserted item is not renamed because its property name
                    // differs.
                    gx.ContextMenu.InsertAfter( x => x.PropertyName == "Edit", new ContextMenuConfiguration() {
                        PropertyName = "EditForProgram",
                        Title = "Edit "
                    } );

                    gx.ContextMenu.ChangeBy( x => x.PropertyName == "Edit", x => {
                        x.Title = "Edit Relationship to ";
                        return x;
                    } );

                    return gx;
                } );
                // Toolbar New and Delete are routed to the program-scoped commands. A default sort
                // is applied only when none is set, and the Tree button is removed only if a
                // bottom toolbar exists.
                c.TopToolbar.ChangePropertyName( "New", "NewForProgram" );
                if( c.InitialSort == null ) AdjustGridSort( c );
                c.TopToolbar.ChangePropertyName( "Delete", "DeleteForProgram" );
                c.Label = LabelConfiguration.TextOnly( "Lead Contract Line Item Templates" );
                if( c.BottomToolbar != null ) c.BottomToolbar.RemoveBy( "Tree" );
                c.FocusPropertyName = FirstFocusableField( c.Items);
                return c;
            }
        }

        [TemplateField]
        public string NewForProgramTemplate {
            // The header reads Title from the __view context rather than from the record being
            // added.
            get { return "<div class='tw-info-header'>Add Lead Contract Line Item Template to Program <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }

        public virtual StateConfiguration NewForProgram {
            get {
                // Derived from the adjusted New state, with command and layout command pointing at
                // NewForProgramForm and an add-new icon label.
                StateConfiguration c = RunAdjustment( New );
                c.Command = "NEWFORPROGRAM";
                c.LayoutCommand = "NEWFORPROGRAMFORM";
                c.Label = LabelConfiguration.TextAndIcon( null, "tw-icon-addnew" );
                return c;
            }
        }

        public virtual LayoutConfiguration NewForProgramForm {
            get {
                // Starts from the adjusted NewForm, removes the ProgramID field, and puts the
                // header template first. Any item bound to LeadContractLineItemTemplateID is
                // replaced by a labelled fieldset wrapping that field at Anchor95.
                LayoutConfiguration c = RunAdjustment( this.NewForm );

                ParameterMap PropertyMap = new ParameterMap( "LeadContractLineItemTemplateTitle", "LeadContractLineItemTemplateTitle" );
                c.LayoutCommand = "NEWFORPROGRAMFORM";
                c.Items.RemoveBy( "ProgramID" ); // Don't want to overwrite an existing Program ID
                c.Label.Text = "Add Lead Contract Line Item Template to Program";

                c.Items.InsertAt( 0, FieldConfiguration.TemplateField( "NewForProgramTemplate" ) );
                c.Items.ReplaceBy( x => x.PropertyName == "LeadContractLineItemTemplateID" , new FieldSetConfiguration() {
                    Label = LabelConfiguration.TextOnly( "Find an existing Lead Contract Line Item Template or create a new one..." ),
                    Layout = FieldSetLayout.Column, // note, since the below element is the only one in this fieldset, the layout type doesn't really matter
                    Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Auto( "LeadContractLineItemTemplateID" ).WithSize( SizeConfiguration.Anchor95)
                        }
                } );
                // switch the submit command from SaveNewAndContinue to SaveNewAndNew, because that is what makes sense in the context of this view
                c.TopToolbar.ChangePropertyName( "SaveNewAndContinue", "SaveNewAndNew" );
                // Pressing Enter submits SaveNewAndNew, keeping Enter in step with the renamed
                // toolbar button.
                c.TopToolbar.SetEnter( "SaveNewAndNew" );

                c.FocusPropertyName = FirstFocusableField( c.Items);
                return c;
            }
        }

        public virtual StateConfiguration EditForProgram {
            get {
                // Derived from the adjusted Edit state, with command and layout command pointing
                // at EditForProgramForm and an edit icon label.
                StateConfiguration c = RunAdjustment( Edit );
                c.Command = "EDITFORPROGRAM";
                c.LayoutCommand = "EDITFORPROGRAMFORM";
                c.Label = LabelConfiguration.TextAndIcon( null, "tw-icon-edit" );
                return c;
            }
        }

        public virtual LayoutConfiguration EditForProgramForm {
            get {
                // Starts from the adjusted EditForm, removes ProgramID so an existing record's
                // program is left alone, and marks the first focusable field.
                LayoutConfiguration c = RunAdjustment( EditForm );
                c.LayoutCommand = "EDITFORPROGRAMFORM";
                c.Items.RemoveBy( "ProgramID" ); // DON'T EDIT PROGRAM FOR EXISTING LeadContractLineItemTemplate
                MarkFirstFocusField( c.Items );
                return c;
            }
        }

        public virtual ActionConfiguration DeleteForProgram {
            get {
                // Derived from the adjusted Delete action under its own command, relabelled
                // "Remove" to match the grid's context menu.
                ActionConfiguration c = RunAdjustment( Delete );
                c.Command = "DELETEFORPROGRAM";
                c.Label.Text = "Remove";
                return c;
            }
        }
        #endregion

        #region Base View Configuration
        /// <summary>
        /// Defines grid column order and widths; the two ID columns get width 0.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns {
            get {
                FastColumnList list = new FastColumnList();

                list.Add( "Title", 240 );
                list.Add( "LeadContractLineItemTemplateID", 0 );
                list.Add( "ProgramTitle", 120 );
                list.Add( "ProgramID", 0 );
                list.Add( "BehaviorType", 120 );
                list.Add( "Optional", 72 );
                list.Add( "AllowDiscount", 117 );
                list.Add( "DollarAmount", 120 );
                list.Add( "Percentage", 120 );
                list.Add( "LineItemType", 120 );
                list.Add( "AccountingItemID", 120 );
                list.Add( "AccountingClassID", 120 );
                list.Add( "OptedIn", 63 );
                list.Add( "ExcludeFromTuitionSubtotal", 234 );
                list.Add( "BeginDate", 120 );
                list.Add( "EndDate", 120 );
                list.Add( "PerFamily", 81 );

                return list;
            }
        }
        public override string GridLabelText { get { return "Lead Contract Line Item Templates"; } }
        /// <summary>
        /// Override this to set your grid initial sort, sets to Title Ascending by default
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending }; } }

        public override string EditFormTitle { get { return "Edit Lead Contract Line Item Template: {{Title}}"; } }

        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                // Uses OverrideNewFormItems when it is non-null, otherwise the adjusted
                // NewFormFields, then appends the modifiable fieldset for the record ID.
                List<LayoutFieldConfiguration> list = OverrideNewFormItems ?? AdjustNewFormItems( NewFormFields );
                list.Add( GetModifiableFieldset( "LeadContractLineItemTemplateID" ) );
                return list;
            }
        }

        public override string[] EditFormAdditionalDataFields {
            get {
                // Copies the new form's extra fields and appends the audit and foreign-key title
                // fields, skipping any already present. Starting from the single ID entry, the
                // result has eight names.
                string[] list = NewFormAdditionalDataFields;
                var l = list.ToList();
                if( !l.Contains( "Created" ) ) l.Add( "Created" );
                if( !l.Contains( "CreatedBy" ) ) l.Add( "CreatedBy" );
                if( !l.Contains( "Modified" ) ) l.Add( "Modified" );
                if( !l.Contains( "ModifiedBy" ) ) l.Add( "ModifiedBy" );
                if( !l.Contains( "ProgramTitle" ) ) l.Add( "ProgramTitle" );
                if( !l.Contains( "AccountingItemTitle" ) ) l.Add( "AccountingItemTitle" );
                if( !l.Contains( "AccountingClassTitle" ) ) l.Add( "AccountingClassTitle" );
                list = l.ToArray();
                return list;
            }

        }

        public override string NewFormTitle { get { return "Add Lead Contract Line Item Template"; } }

        /// <summary>
        /// Base field list in display order, used by EditFormFields when OverrideNewFormItems is
        /// null.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields {
            get {
                return new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto( "ProgramID" ),
                    FieldConfiguration.Auto( "Title" ),
                    FieldConfiguration.Auto( "BehaviorType" ),
                    FieldConfiguration.Auto( "Optional" ),
                    FieldConfiguration.Auto( "AllowDiscount" ),
                    FieldConfiguration.Auto( "DollarAmount" ),
                    FieldConfiguration.Auto( "Percentage" ),
                    FieldConfiguration.Auto( "LineItemType" ),
                    FieldConfiguration.Auto("AccountingItemID"),
                    FieldConfiguration.Auto("AccountingClassID"),
                    FieldConfiguration.Auto( "OptedIn" ),
                    FieldConfiguration.Auto( "ExcludeFromTuitionSubtotal" ),
                    FieldConfiguration.Auto( "BeginDate" ),
                    FieldConfiguration.Auto( "EndDate" ),
                    FieldConfiguration.Auto( "PerFamily" )
                    };
            }
        }

        /// <summary>
        /// Carries the record ID as data in the new form without a visible field.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] {
			"LeadContractLineItemTemplateID"
		}; } }

        #endregion
    }
}
