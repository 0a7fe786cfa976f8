/*
 * Defines the admin screens for lead contract payment schedule records: grid columns and toolbar,
 * new and edit forms, a Copy action, and one attributed property per stored field that sets its
 * label, default, display and validation. The Adjust overrides reshape the forms that the base
 * class builds, for example by regrouping the fee fields and moving tabs. Two parallel families,
 * one keyed by SuperTermID and one by PaymentPlanPolicyID, take the base Grid, New, Edit and
 * Delete definitions through RunAdjustment and give each one its own command strings. Each state's
 * LayoutCommand must equal the LayoutCommand set by its matching form. Grid menus and toolbars
 * refer to these members by nameof, so renaming a member also changes the name those menus and
 * toolbars use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The type arguments tie this view to the LeadContractPaymentSchedule model, its Full and App
    /// types, the tw_LeadContractPaymentSchedule data type and a Guid key; the nameof targets below
    /// refer to members of those types.
    /// </summary>
    public class LeadContractPaymentScheduleView : CrudViewBaseSimple
        <
            LeadContractPaymentSchedule,
            LeadContractPaymentSchedule.Full,
            LeadContractPaymentSchedule.App,
            Data.tw_LeadContractPaymentSchedule,
            Guid
        >
    {
        #region Copy Actionable
        /// <summary>
        /// A toolbar or menu item reaches this action through the name "Copy", as AdjustGridForm
        /// does, so the property name and that string must stay the same.
        /// </summary>
        public ActionConfiguration Copy
        {
            get
            {
                // The action requires a selected row, calls a method named "Copy" on
                // LeadContractPaymentSchedule.App by name, and is flagged as changing data because
                // it creates records.
                return new ActionConfiguration()
                {
                    Command = "COPY",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy"),
                    Method = MethodConfiguration.MethodInvoke(typeof(LeadContractPaymentSchedule.App), "Copy"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(LeadContractPaymentSchedule) }
                };
            }
        }
        #endregion
        #region AdjustGridForm
        /// <summary>
        /// Reshapes the first grid on the page: it adds the Copy button, removes eight columns, and
        /// puts three of them back next to Title with narrower or wider widths.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // "Copy" here is the name of the Copy property above.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Copy"));
            //Remove Columns===============
            layout
                .Items
                .GetFirstGrid()
                .ColumnSetup
                .RemoveBy(nameof(LeadContractPaymentSchedule.PercentageAmount));
            // The columns are removed before the re-inserts below so that none of the re-added
            // columns shows up twice.
            layout
                .Items
                .GetFirstGrid()
                .ColumnSetup
                .RemoveBy(nameof(LeadContractPaymentSchedule.FeeAmount));
            layout
                .Items
                .GetFirstGrid()
                .ColumnSetup
                .RemoveBy(nameof(LeadContractPaymentSchedule.InvoicedToJalmeVo));
            layout
                .Items
                .GetFirstGrid()
                .ColumnSetup
                .RemoveBy(nameof(LeadContractPaymentSchedule.PercentageAppliedTo));
            layout
                .Items
                .GetFirstGrid()
                .ColumnSetup
                .RemoveBy(nameof(LeadContractPaymentSchedule.RoundToNearest));
            // RoundToNearest, RequireTuitionInsurance, TuitionInsuranceDueDateOverride,
            // InvoicedToJalmeVo and PercentageAppliedTo are not re-inserted, so they drop out of
            // this grid even though GridColumns lists them.
            layout
                .Items
                .GetFirstGrid()
                .ColumnSetup
                .RemoveBy(nameof(LeadContractPaymentSchedule.RequireTuitionInsurance));
            layout
                .Items
                .GetFirstGrid()
                .ColumnSetup
                .RemoveBy(nameof(LeadContractPaymentSchedule.TuitionInsuranceDueDateOverride
                    ));
            layout
                .Items
                .GetFirstGrid()
                .ColumnSetup
                .RemoveBy(nameof(LeadContractPaymentSchedule.Full.PaymentPlanPolicyTitle));
            //==============================
            //Add Column
            layout
                .Items.GetFirstGrid().ColumnSetup
                .InsertAfter
                (
                    l => l.PropertyName == nameof(LeadContractPaymentSchedule.Title),
                    GridColumnConfiguration.Simple(nameof(LeadContractPaymentSchedule.PercentageAmount), 50)
                );
            // Each insert is placed after Title, so each later insert comes before the earlier
            // ones. FeeAmount comes back at width 50, down from the 120 in GridColumns.
            layout
                .Items.GetFirstGrid().ColumnSetup
                .InsertAfter
                (
                    l => l.PropertyName == nameof(LeadContractPaymentSchedule.Title),
                    GridColumnConfiguration.Simple(nameof(LeadContractPaymentSchedule.FeeAmount), 50)
                );
            // This insert comes last, so the columns read Title, PaymentPlanPolicyTitle (200),
            // FeeAmount (50), PercentageAmount (50), followed by whatever remains of the original
            // columns.
            layout
                .Items.GetFirstGrid().ColumnSetup
                .InsertAfter
                (
                    l => l.PropertyName == nameof(LeadContractPaymentSchedule.Title),
                    GridColumnConfiguration.Simple(nameof(LeadContractPaymentSchedule.Full.PaymentPlanPolicyTitle), 200)
                );
            //==============================
            return layout;
        }
        #endregion
        #region AdjustEditForm
        /// <summary>
        /// Rebuilds the edit form in two steps: the fee fields are moved into one group after
        /// Title, then the two subview tabs are moved to the front of the first tab set.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            //Remove fields
            layout.Items.RemoveBy(nameof(LeadContractPaymentSchedule.FeeAmount));
            // Removing a field and then inserting a new configuration for it keeps it from
            // appearing twice. The new configuration gives the fee fields two decimal places and
            // allows negative values, in line with their fee-or-discount hints.
            layout.Items.RemoveBy(nameof(LeadContractPaymentSchedule.PercentageAmount));
            layout.Items.RemoveBy(nameof(LeadContractPaymentSchedule.InvoicedToJalmeVo));
            // PercentageAppliedTo comes back through FieldConfiguration.Auto, so its picklist
            // setup comes from its property attributes.
            layout.Items.RemoveBy(nameof(LeadContractPaymentSchedule.PercentageAppliedTo));
            // The four fields removed above return as one group after Title. InvoicedToJalmeVo
            // does not return, so it can't be edited here and keeps its stored or default value.
            layout.Items
                .InsertAfter(nameof(LeadContractPaymentSchedule.Title),
                    new FH(new FFH
                    {
                        FieldConfiguration.NumberField(nameof(LeadContractPaymentSchedule.FeeAmount), "Flat Amount",
                            new NumberFieldConfiguration
                            {
                                AllowNegatives = true,
                                DecimalPrecision = 2,
                                AllowDecimals = true
                            }),
                        FieldConfiguration.NumberField(nameof(LeadContractPaymentSchedule.PercentageAmount), "Percent",
                            new NumberFieldConfiguration
                            {
                                AllowNegatives = true,
                                DecimalPrecision = 2,
                                AllowDecimals = true
                            }),
                        FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.PercentageAppliedTo))
                    }));
            // EditFormFields places both subviews in a tab; they are removed here so they can be
            // inserted again in a chosen position.
            layout.Items.RemoveTab(typeof(LeadContractPaymentScheduleItemView));
            layout.Items.RemoveTab(typeof(LeadContractView));
            // Lead Contracts goes in at index 0 first. The next insert also uses index 0 and
            // pushes it down one place.
            layout.Items.GetFirstTabs().Items
                .InsertAt(0,
            SubviewConfiguration.SimpleAsFit
                ("Lead Contracts", typeof(LeadContractView), "FORLEADCONTRACTPAYMENTSCHEDULE"));
            // After both inserts the first tab set begins Lead Contract Payment Schedule Items,
            // then Lead Contracts, then the tabs that were already there, such as the modifiable
            // tab from EditFormFields. Both subviews open in the FORLEADCONTRACTPAYMENTSCHEDULE
            // state.
            layout.Items.GetFirstTabs().Items
                .InsertAt(0,
            SubviewConfiguration.SimpleAsFit
                ("Lead Contract Payment Schedule Items", typeof(LeadContractPaymentScheduleItemView), "FORLEADCONTRACTPAYMENTSCHEDULE"));
            return layout;
        }
        #endregion

        #region AdjustNewForm
        /// <summary>
        /// Applies the same regrouping of the fee fields as AdjustEditForm but adds no tabs,
        /// because a record that has not been saved yet has no child rows to list.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.Items.RemoveBy(nameof(LeadContractPaymentSchedule.FeeAmount));
            layout.Items.RemoveBy(nameof(LeadContractPaymentSchedule.PercentageAmount));
            // InvoicedToJalmeVo is removed and not added back, so the new form offers no way to
            // set it; its property carries NewValue(true).
            layout.Items.RemoveBy(nameof(LeadContractPaymentSchedule.InvoicedToJalmeVo));
            layout.Items.RemoveBy(nameof(LeadContractPaymentSchedule.PercentageAppliedTo));
            // The numeric settings here must match those in AdjustEditForm so that adding and
            // editing treat the values the same way.
            layout.Items
                .InsertAfter(nameof(LeadContractPaymentSchedule.Title)
                     , new FH(new FFH
                     {
                         FieldConfiguration.NumberField(
                            nameof(LeadContractPaymentSchedule.FeeAmount),
                            "Flat Amount",
                            new NumberFieldConfiguration
                            {
                                AllowNegatives = true,
                                DecimalPrecision = 2,
                                AllowDecimals = true
                            }),
                         FieldConfiguration.NumberField(
                            nameof(LeadContractPaymentSchedule.PercentageAmount),
                            "Percent",
                            new NumberFieldConfiguration
                            {
                                AllowNegatives = true,
                                DecimalPrecision = 2,
                                AllowDecimals = true
                            }),
                         FieldConfiguration.Auto(
                            nameof(LeadContractPaymentSchedule.PercentageAppliedTo)
                         )
                     }));

            return layout;
        }
        #endregion

        #region LeadContractPaymentScheduleID
        /// <summary>
        /// The key gets a newly generated Guid when a record is made, and it is hidden and disabled
        /// on forms. The New*Form layouts below wrap it in a lookup field set.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Lead Contract Payment Schedule")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid LeadContractPaymentScheduleID { get; set; }
        #endregion
        #region Title
        /// <summary>
        /// Required and limited to 100 characters. It starts as an empty string, so a user who
        /// never types a title may still fail the required check when saving.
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
        #endregion
        #region FeeAmount
        /// <summary>
        /// Nullable, so a schedule can have no flat fee. The column template shows a formatted
        /// amount only when a value exists; for example -25 shows as a money value and a null shows
        /// an empty cell.
        /// </summary>
        [NiceName("Payment Schedule Fee (Flat Amount)", "Positive Number for a Fee, Negative Number for a discount ")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsNumberField(AllowNegatives = true, AllowDecimals = true, DecimalPrecision = 2)]
        [TemplateColumnDisplay(TemplateText = "{{#exists FeeAmount}}{{money FeeAmount}}{{/exists}}")]
        public virtual decimal? FeeAmount { get; set; }
        #endregion
        #region SuperTermID
        /// <summary>
        /// Required link to SuperTerm, shown to users as "Academic Year". The ForeignKey attribute
        /// names SuperTermTitle as the property that holds the linked record's Title.
        /// </summary>
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Static)]
        [ForeignKey(typeof(SuperTerm), "Title", nameof(SuperTermTitle), "Academic Year")]
        [IsRequired]
        [NiceName("Academic Year")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid SuperTermID { get; set; }
        #endregion
        #region SuperTermTitle
        /// <summary>
        /// Display-only companion to SuperTermID that carries the linked title. The
        /// ForSuperTermForm grid removes this column, and EditFormAdditionalDataFields asks for it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Academic Year")]
        public string SuperTermTitle { get; set; }
        #endregion
        #region Active
        /// <summary>
        /// New records start active. The BoolDisplay values are HTML spans, so the grid shows
        /// styled Active or Inactive labels instead of true or false.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
        [NewValue(true)]
        public virtual bool Active { get; set; }
        #endregion
    #region Order
    /// <summary>
    /// Required integer that sets the default row order through GridInitialSort. Ascending order
    /// puts 1 before 2.
    /// </summary>
    [IsRequired]
    [NiceName("Order")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Searchable]
    public virtual Int32 Order { get; set; } 
    #endregion
    #region Created
    /// <summary>
    /// Starts at the current time and is disabled on forms. EditFormAdditionalDataFields adds it so
    /// the edit form still loads it.
    /// </summary>
    [IsRequired]
    [NiceName("Created")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue(NewValue.SpecialValue.DateTimeNow)]
    public virtual DateTime Created { get; set; } 
    #endregion
    #region CreatedBy
    /// <summary>
    /// Nullable user key, shown read-only. It has no NewValue attribute, so nothing in this class
    /// fills it in.
    /// </summary>
    [NiceName("Created By")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public virtual Guid? CreatedBy { get; set; } 
    #endregion
    #region Modified
    /// <summary>
    /// Set up the same way as Created; whether it changes on save is not decided here.
    /// </summary>
    [IsRequired]
    [NiceName("Modified")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue(NewValue.SpecialValue.DateTimeNow)]
    public virtual DateTime Modified { get; set; } 
    #endregion
    #region ModifiedBy
    [NiceName("Modified By")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public virtual Guid? ModifiedBy { get; set; } 
    #endregion
        #region PercentageAmount
        /// <summary>
        /// Nullable percentage that uses the same positive-fee, negative-discount convention as
        /// FeeAmount. The template appends a percent sign, so 12.5 shows as "12.5%" and a null
        /// shows nothing.
        /// </summary>
        [NiceName("Payment Schedule Fee (Percentage)","Positive amount for fee. Negative amount for discount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsNumberField(true)]
        [TemplateColumnDisplay(TemplateText = "{{#exists PercentageAmount}}{{PercentageAmount}}%{{/exists}}")]
        public virtual decimal? PercentageAmount { get; set; }
        #endregion
        #region PercentageAppliedTo
        /// <summary>
        /// Holds up to 50 characters, chosen from LeadContractPaymentScheduleDiscountPickList, and
        /// starts empty. The add and edit forms place it right after the two amount fields.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadContractPaymentScheduleDiscountPickList), Mode = PicklistMode.Static)]
        [NiceName("Percentage Applied To")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string PercentageAppliedTo { get; set; }
        #endregion
        #region InvoicedToJalmeVo
        /// <summary>
        /// Required yes/no that starts as true. The new and edit forms leave it out, and
        /// AdjustGridForm removes its column, so neither the forms nor the regular grid show it.
        /// </summary>
        [IsRequired]
        [NiceName("Invoiced To JalmeVo")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public virtual bool InvoicedToJalmeVo { get; set; }
        #endregion
        #region RoundToNearest
        /// <summary>
        /// Required, non-nullable decimal with no NewValue attribute, so a new record starts at the
        /// type default of 0 unless the user enters a value.
        /// </summary>
        [IsRequired]
        [NiceName("Round To Nearest")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual decimal RoundToNearest { get; set; }
        #endregion
        #region PaymentPlanPolicyID
        /// <summary>
        /// Optional link to PaymentPlanPolicy, picked from a static list. The linked Title is
        /// placed in PaymentPlanPolicyTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(PaymentPlanPolicy.PaymentPlanPolicyPickList), Mode = PicklistMode.Static)]
        [ForeignKey(typeof(PaymentPlanPolicy), "Title", nameof(PaymentPlanPolicyTitle), "Payment Plan Policy")]
        [NiceName("Payment Plan Policy")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? PaymentPlanPolicyID { get; set; }
        #endregion
        #region PaymentPlanPolicyTitle
        /// <summary>
        /// Display companion to PaymentPlanPolicyID. AdjustGridForm re-inserts it at width 200, and
        /// the ForPaymentPlanPolicyForm grid removes it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Payment Plan Policy")]
        public string PaymentPlanPolicyTitle { get; set; }
        #endregion
        #region Default
        /// <summary>
        /// Yes/no flag that starts as false. This class sets no rule that limits how many schedules
        /// can be marked as default.
        /// </summary>
        [IsRequired]
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(false)]
        public virtual bool Default { get; set; }
        #endregion
        #region RequireTuitionInsurance
        /// <summary>
        /// Starts as true. AdjustGridForm removes its grid column, but it stays on the add and edit
        /// forms.
        /// </summary>
        [IsRequired]
        [NiceName("Require Tuition Insurance")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public virtual bool RequireTuitionInsurance { get; set; }
        #endregion
        #region TuitionInsuranceDueDateOverride
        /// <summary>
        /// Kept as a string of up to 50 characters with the ManagedDate attribute, not as a
        /// DateTime. It starts as an empty string, and AdjustGridForm removes its column.
        /// </summary>
        [NiceName("Tuition Insurance Due Date Override")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public virtual string TuitionInsuranceDueDateOverride { get; set; }
        #endregion
        #region ForSuperTerm State
        /// <summary>
        /// Grid state for listing the schedules of one SuperTerm. It copies the base Grid state
        /// through RunAdjustment and loads rows through
        /// LeadContractPaymentSchedule.App.GetBySuperTermID.
        /// </summary>
        public virtual StateConfiguration ForSuperTerm
        {
            get
            {
                var state = RunAdjustment(this.Grid);
                state.Command = "FORSUPERTERM";
                // This value must equal the LayoutCommand set in ForSuperTermForm, or the state
                // and its layout will not pair up.
                state.LayoutCommand = "FORSUPERTERMFORM";
                state.Method
                     = MethodConfiguration.MethodInvoke
                     (
                         typeof(LeadContractPaymentSchedule.App)
                         , "GetBySuperTermID"
                     );
                // Tells the state to match rows on SuperTermID against the record it is opened
                // for.
                state.OperatingOnTypeMatchPropertyName
                     = nameof(LeadContractPaymentSchedule.SuperTermID);
				return state;
            }
        }
        #endregion
        #region ForSuperTermForm
        /// <summary>
        /// Grid layout for the SuperTerm-scoped list. It drops the SuperTermTitle column, which
        /// would show the same parent title on every row, and sends New, Edit, Delete and
        /// double-click to the ForSuperTerm variants.
        /// </summary>
        public virtual LayoutConfiguration ForSuperTermForm
        {
            get
            {
                var layout = RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FORSUPERTERMFORM";
                layout.Items
                     .ChangeBy(a => a is GridConfiguration, a =>
                     {
                         var grid = a as GridConfiguration;
                         grid.ColumnSetup
                             .RemoveBy(nameof(LeadContractPaymentSchedule.Full.SuperTermTitle));
                         // In this list, Delete is relabeled "Remove" and sent to
                         // DeleteForSuperTerm.
                         grid.ContextMenu
                             .ChangeBy(x => x.PropertyName == "Delete", x =>
                             {
                                 x.PropertyName = nameof(DeleteForSuperTerm);
                                 x.Title = "Remove";
                                 return x;
                             });
                         grid.DoubleClickPropertyName = nameof(EditForSuperTerm);
                         // The new EditForSuperTerm entry is inserted after the plain Edit entry
                         // before that entry is retitled. Its PropertyName is not "Edit", so the
                         // ChangeBy that follows does not affect it.
                         grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(EditForSuperTerm), Title = "Edit " });
                         grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                         {
                             x.Title = "Edit Relationship to ";
                             return x;
                         });
                         return grid;
                     });
                layout.TopToolbar
                     .ChangePropertyName("New", nameof(NewForSuperTerm));
                // A sort is applied only when the base layout has none, so an existing initial
                // sort stays as it is.
                if (layout.InitialSort == null)
                    AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForSuperTerm));
                layout.Label = LabelConfiguration.TextOnly("Lead Contract Payment Schedules");
                // A null check comes first because the base layout may have no bottom toolbar;
                // when there is one, its "Tree" item is removed.
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #endregion
        #region NewForSuperTerm Template
        /// <summary>
        /// Header shown at the top of NewForSuperTermForm. In the Handlebars text, {{#with __view}}
        /// switches the context so that {{Title}} reads Title from __view and not from the record
        /// being added.
        /// </summary>
        [TemplateField]
        public string NewForSuperTermTemplate
        {
            get
            {
                return
                    "<div class='tw-info-header'>" +
                    "Add Lead Contract Payment Schedule to Super Term <b>{{#with __view}}{{Title}}{{/with}}</b>" +
                    "</div>";
            }
        }
        #endregion
        #region NewForSuperTerm State
        /// <summary>
        /// Add state for the SuperTerm list. It is based on the base New state, shows only an icon,
        /// and pairs with NewForSuperTermForm through NEWFORSUPERTERMFORM.
        /// </summary>
        public virtual StateConfiguration NewForSuperTerm
        {
            get
            {
                var state = RunAdjustment(this.New);
                state.Command = "NEWFORSUPERTERM";
                state.LayoutCommand = "NEWFORSUPERTERMFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
        #endregion
        #region NewForSuperTermForm
        /// <summary>
        /// Add form used inside a SuperTerm. It takes out the SuperTermID picker, puts the template
        /// header first, and wraps the key field in a "find or create" field set.
        /// </summary>
        public virtual LayoutConfiguration NewForSuperTermForm
        {
            get
            {
                var layout = RunAdjustment(this.NewForm);
                layout.LayoutCommand = "NEWFORSUPERTERMFORM";
                layout.Items
                      .RemoveBy(nameof(LeadContractPaymentSchedule.SuperTermID));
                layout.Label.Text = "Add Lead Contract Payment Schedule to Super Term";
                layout.Items
                      .InsertAt(0, FieldConfiguration
                      .TemplateField(nameof(NewForSuperTermTemplate)));
                // ReplaceBy swaps the key field, where one is present, for a one-row field set
                // that holds the key field at Anchor95 size.
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(LeadContractPaymentSchedule.LeadContractPaymentScheduleID), new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Lead Contract Payment Schedule or create a new one..."),
                    Layout = FieldSetLayout.FormPerRow,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration
                        .Auto(nameof(LeadContractPaymentSchedule.LeadContractPaymentScheduleID))
                        .WithSize
                            (SizeConfiguration.Anchor95)
                    }
                });
                // SaveNewAndContinue is renamed to SaveNewAndNew, and Enter is bound to it, so
                // saving opens another empty form for adding more rows.
                layout.TopToolbar.ChangePropertyName(
                    nameof(SaveNewAndContinue)
                    , nameof(SaveNewAndNew));
                layout.TopToolbar.SetEnter(nameof(SaveNewAndNew));
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #endregion
        #region EditForSuperTerm State
        /// <summary>
        /// Edit state for the SuperTerm list, paired with EditForSuperTermForm through
        /// EDITFORSUPERTERMFORM.
        /// </summary>
        public virtual StateConfiguration EditForSuperTerm
        {
            get
            {
                var state = RunAdjustment(this.Edit);
                state.Command = "EDITFORSUPERTERM";
                state.LayoutCommand = "EDITFORSUPERTERMFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }
        #endregion
        #region EditForSuperTermForm
        /// <summary>
        /// Same as the base edit form but without the SuperTermID field. It calls
        /// MarkFirstFocusField on the items; the other forms here set FocusPropertyName instead.
        /// </summary>
        public virtual LayoutConfiguration EditForSuperTermForm
        {
            get
            {
                var layout = RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFORSUPERTERMFORM";
                layout.Items.RemoveBy(nameof(LeadContractPaymentSchedule.SuperTermID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }
        #endregion
        #region DeleteForSuperTerm Action
        /// <summary>
        /// Based on the base Delete action, with its own command and the label "Remove". Whatever
        /// the DELETEFORSUPERTERM command does is handled outside this class.
        /// </summary>
        public virtual ActionConfiguration DeleteForSuperTerm
        {
            get
            {
                var action = RunAdjustment(this.Delete);
                action.Command = "DELETEFORSUPERTERM";
                action.Label.Text = "Remove";
                return action;
            }
        }
        #endregion
        #region ForPaymentPlanPolicy State
        /// <summary>
        /// Same pattern as ForSuperTerm, but keyed on PaymentPlanPolicyID and loaded through
        /// GetByPaymentPlanPolicyID.
        /// </summary>
        public virtual StateConfiguration ForPaymentPlanPolicy
        {
            get
            {
                var state = RunAdjustment(this.Grid);
                state.Command = "FORPAYMENTPLANPOLICY";
                // This value must equal the LayoutCommand set in ForPaymentPlanPolicyForm.
                state.LayoutCommand = "FORPAYMENTPLANPOLICYFORM";
                state.Method
                     = MethodConfiguration.MethodInvoke
                     (
                         typeof(LeadContractPaymentSchedule.App)
                         , "GetByPaymentPlanPolicyID"
                     );
                state.OperatingOnTypeMatchPropertyName
                     = nameof(LeadContractPaymentSchedule.PaymentPlanPolicyID);
                return state;
            }
        }
        #endregion
        #region ForPaymentPlanPolicyForm
        /// <summary>
        /// Works like ForSuperTermForm, but removes PaymentPlanPolicyTitle and sends the grid
        /// actions to the ForPaymentPlanPolicy variants. The SuperTermTitle column stays in this
        /// list.
        /// </summary>
        public virtual LayoutConfiguration ForPaymentPlanPolicyForm
        {
            get
            {
                var layout = RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FORPAYMENTPLANPOLICYFORM";
                layout.Items
                     .ChangeBy(a => a is GridConfiguration, a =>
                     {
                         var grid = a as GridConfiguration;
                         grid.ColumnSetup
                             .RemoveBy(nameof(LeadContractPaymentSchedule.Full.PaymentPlanPolicyTitle));
                         grid.ContextMenu
                             .ChangeBy(x => x.PropertyName == "Delete", x =>
                             {
                                 x.PropertyName = nameof(DeleteForPaymentPlanPolicy);
                                 x.Title = "Remove";
                                 return x;
                             });
                         grid.DoubleClickPropertyName = nameof(EditForPaymentPlanPolicy);
                         // As in the SuperTerm grid, the extra Edit entry is inserted before the
                         // plain Edit entry is retitled, so the new entry keeps its own title.
                         grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(EditForPaymentPlanPolicy), Title = "Edit " });
                         grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                         {
                             x.Title = "Edit Relationship to ";
                             return x;
                         });
                         return grid;
                     });
                layout.TopToolbar
                     .ChangePropertyName("New", nameof(NewForPaymentPlanPolicy));
                if (layout.InitialSort == null)
                    AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForPaymentPlanPolicy));
                layout.Label = LabelConfiguration.TextOnly("Lead Contract Payment Schedules");
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #endregion
        #region NewForPaymentPlanPolicy Template
        /// <summary>
        /// Header for NewForPaymentPlanPolicyForm, built the same way as NewForSuperTermTemplate,
        /// with __view providing the Title.
        /// </summary>
        [TemplateField]
        public string NewForPaymentPlanPolicyTemplate
        {
            get
            {
                return
                    "<div class='tw-info-header'>" +
                    "Add Lead Contract Payment Schedule to Payment Plan Policy <b>{{#with __view}}{{Title}}{{/with}}</b>" +
                    "</div>";
            }
        }
        #endregion
        #region NewForPaymentPlanPolicy State
        /// <summary>
        /// Add state for the policy list, paired with NewForPaymentPlanPolicyForm through
        /// NEWFORPAYMENTPLANPOLICYFORM.
        /// </summary>
        public virtual StateConfiguration NewForPaymentPlanPolicy
        {
            get
            {
                var state = RunAdjustment(this.New);
                state.Command = "NEWFORPAYMENTPLANPOLICY";
                state.LayoutCommand = "NEWFORPAYMENTPLANPOLICYFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
        #endregion
        #region NewForPaymentPlanPolicyForm
        /// <summary>
        /// Policy-scoped add form. It takes out the PaymentPlanPolicyID picker, keeps the
        /// SuperTermID picker, and otherwise matches NewForSuperTermForm.
        /// </summary>
        public virtual LayoutConfiguration NewForPaymentPlanPolicyForm
        {
            get
            {
                var layout = RunAdjustment(this.NewForm);
                layout.LayoutCommand = "NEWFORPAYMENTPLANPOLICYFORM";
                layout.Items
                      .RemoveBy(nameof(LeadContractPaymentSchedule.PaymentPlanPolicyID));
                layout.Label.Text = "Add Lead Contract Payment Schedule to Payment Plan Policy";
                layout.Items
                      .InsertAt(0, FieldConfiguration
                      .TemplateField(nameof(NewForPaymentPlanPolicyTemplate)));
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(LeadContractPaymentSchedule.LeadContractPaymentScheduleID), new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Lead Contract Payment Schedule or create a new one..."),
                    Layout = FieldSetLayout.FormPerRow,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration
                        .Auto(nameof(LeadContractPaymentSchedule.LeadContractPaymentScheduleID))
                        .WithSize
                            (SizeConfiguration.Anchor95)
                    }
                });
                layout.TopToolbar.ChangePropertyName(
                    nameof(SaveNewAndContinue)
                    , nameof(SaveNewAndNew));
                layout.TopToolbar.SetEnter(nameof(SaveNewAndNew));
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #endregion
        #region EditForPaymentPlanPolicy State
        /// <summary>
        /// Edit state for the policy list, paired with EditForPaymentPlanPolicyForm through
        /// EDITFORPAYMENTPLANPOLICYFORM.
        /// </summary>
        public virtual StateConfiguration EditForPaymentPlanPolicy
        {
            get
            {
                var state = RunAdjustment(this.Edit);
                state.Command = "EDITFORPAYMENTPLANPOLICY";
                state.LayoutCommand = "EDITFORPAYMENTPLANPOLICYFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }
        #endregion
        #region EditForPaymentPlanPolicyForm
        /// <summary>
        /// Same as the base edit form but without the PaymentPlanPolicyID field.
        /// </summary>
        public virtual LayoutConfiguration EditForPaymentPlanPolicyForm
        {
            get
            {
                var layout = RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFORPAYMENTPLANPOLICYFORM";
                layout.Items.RemoveBy(nameof(LeadContractPaymentSchedule.PaymentPlanPolicyID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }
        #endregion
        #region DeleteForPaymentPlanPolicy Action
        /// <summary>
        /// Policy-scoped delete with the command DELETEFORPAYMENTPLANPOLICY and the label "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForPaymentPlanPolicy
        {
            get
            {
                var action = RunAdjustment(this.Delete);
                action.Command = "DELETEFORPAYMENTPLANPOLICY";
                action.Label.Text = "Remove";
                return action;
            }
        }
        #endregion
        #region GridColumns
        /// <summary>
        /// Base column list as property name and width pairs. The three key columns have width 0,
        /// so they stay in the list without taking up visible space; AdjustGridForm then trims and
        /// reorders the first grid.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var cols = new FastColumnList
                {
                    { nameof(LeadContractPaymentSchedule.Title), 240 },
                    { nameof(LeadContractPaymentSchedule.LeadContractPaymentScheduleID), 0 },
                    { nameof(LeadContractPaymentSchedule.FeeAmount), 120 },
                    { nameof(LeadContractPaymentSchedule.Full.SuperTermTitle), 120 },
                    { nameof(LeadContractPaymentSchedule.SuperTermID), 0 },
                    { nameof(LeadContractPaymentSchedule.Active), 54 },
                    { nameof(LeadContractPaymentSchedule.Order), 120 },
                    { nameof(LeadContractPaymentSchedule.PercentageAmount), 120 },
                    { nameof(LeadContractPaymentSchedule.PercentageAppliedTo), 120 },
                    { nameof(LeadContractPaymentSchedule.InvoicedToJalmeVo), 144 },
                    { nameof(LeadContractPaymentSchedule.RoundToNearest), 120 },
                    { nameof(LeadContractPaymentSchedule.Full.PaymentPlanPolicyTitle), 120 },
                    { nameof(LeadContractPaymentSchedule.PaymentPlanPolicyID), 0 },
                    { nameof(LeadContractPaymentSchedule.Default), 63 },
                    { nameof(LeadContractPaymentSchedule.RequireTuitionInsurance), 207 },
                    { nameof(LeadContractPaymentSchedule.TuitionInsuranceDueDateOverride), 120 }
                };
                return cols;
            }
        }
        #endregion
        #region GridLabelText
        /// <summary>
        /// Used as the grid caption. The two scoped list forms set the same text directly.
        /// </summary>
        public override string GridLabelText
        {
            get
            {
                return "Lead Contract Payment Schedules";
            }
        }
        #endregion
        #region GridInitialSort
        /// <summary>
        /// Sorts by Order, ascending. ForSuperTermForm and ForPaymentPlanPolicyForm call
        /// AdjustGridSort when their layout has no initial sort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = nameof
                    (LeadContractPaymentSchedule.Order), Direction = SortDirection.Ascending };
            }
        }
        #endregion
        #region GridTopToolbar
        /// <summary>
        /// Starts from the base toolbar and adds a filter on Active after the BreakDown item. If no
        /// item has that type, the placement is up to how InsertAfter handles a missing match.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var list = base.GridTopToolbar();
            // The filter uses ActiveColumnFilter on the Boolean Active property, with the label
            // "By Active Status" and width 120; the remaining flags and the "true" string are
            // passed to Picklist as they are.
            list.InsertAfter
            (
                 t => t.Type == ToolbarItemType.BreakDown
                ,
                 ToolbarItemConfiguration.Picklist
                 (
                     typeof(ActiveColumnFilter),
                     nameof(LeadContractPaymentSchedule.Active),
                     PrimitiveType.Boolean,
                     "By Active Status",
                     120,
                     false,
                     true,
                     false,
                     true,
                     "true"
                 )
            );
            return list;
        }
        #endregion
        #region EditFormTitle
        /// <summary>
        /// {{Title}} is filled in from the record being edited.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit Lead Contract Payment Schedule: {{Title}}";
            }
        }
        #endregion
        #region EditFormFields
        /// <summary>
        /// The edit form starts from the same field list as the new form, taken from
        /// OverrideNewFormItems when it is set and from the adjusted NewFormFields otherwise, so
        /// changes to NewFormFields affect both forms.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var list = OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields);
                // Adds a 400-high tab with the two child subviews and a modifiable tab keyed on
                // the schedule ID. AdjustEditForm later moves the two subviews to the front.
                list.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Lead Contracts", typeof(LeadContractView), "FORLEADCONTRACTPAYMENTSCHEDULE")
                       ,
                        SubviewConfiguration.SimpleAsFit("Lead Contract Payment Schedule Items", typeof(LeadContractPaymentScheduleItemView), "FORLEADCONTRACTPAYMENTSCHEDULE")
                       ,
                        GetModifiableTab(nameof(LeadContractPaymentSchedule.LeadContractPaymentScheduleID))
                    }
                });
                return list;
            }
        }
        #endregion
        #region EditFormAdditionalDataFields
        /// <summary>
        /// Builds the edit form's extra data fields from NewFormAdditionalDataFields, adding the
        /// audit fields and both lookup titles, and skips any name already present so none appears
        /// twice.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var array = NewFormAdditionalDataFields;
                var list  = array.ToList();
                // Starting from the single key name, the checks below produce seven entries: the
                // key, Created, CreatedBy, Modified, ModifiedBy, SuperTermTitle and
                // PaymentPlanPolicyTitle.
                if (!list.Contains(nameof(LeadContractPaymentSchedule.Created)))
                    list.Add(nameof(LeadContractPaymentSchedule.Created));
                if (!list.Contains(nameof(LeadContractPaymentSchedule.CreatedBy)))
                    list.Add(nameof(LeadContractPaymentSchedule.CreatedBy));
                if (!list.Contains(nameof(LeadContractPaymentSchedule.Modified)))
                    list.Add(nameof(LeadContractPaymentSchedule.Modified));
                if (!list.Contains(nameof(LeadContractPaymentSchedule.ModifiedBy)))
                    list.Add(nameof(LeadContractPaymentSchedule.ModifiedBy));
                if (!list.Contains(nameof(LeadContractPaymentSchedule.Full.SuperTermTitle)))
                    list.Add(nameof(LeadContractPaymentSchedule.Full.SuperTermTitle));
                if (!list.Contains(nameof(LeadContractPaymentSchedule.Full.PaymentPlanPolicyTitle)))
                    list.Add(nameof(LeadContractPaymentSchedule.Full.PaymentPlanPolicyTitle));
                array = list.ToArray();
                return array;
            }
        }
        #endregion
        #region NewFormTitle
        public override string NewFormTitle
        {
            get
            {
                return "Add Lead Contract Payment Schedule";
            }
        }
        #endregion
        #region NewFormFields
        /// <summary>
        /// Thirteen fields in form order. The Adjust methods and the scoped New/Edit forms remove
        /// or regroup some of them, and EditFormFields reuses this list. The trailing comma is
        /// allowed in a C# collection initializer.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.Title))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.FeeAmount))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.SuperTermID))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.Active))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.Order))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.PercentageAmount))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.PercentageAppliedTo))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.InvoicedToJalmeVo))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.RoundToNearest))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.PaymentPlanPolicyID))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.Default))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.RequireTuitionInsurance))
                   ,FieldConfiguration.Auto(nameof(LeadContractPaymentSchedule.TuitionInsuranceDueDateOverride))
                    ,
                };
            }
        }
        #endregion
        #region NewFormAdditionalDataFields
        /// <summary>
        /// Only the key is requested as extra data for the new form. EditFormAdditionalDataFields
        /// adds further fields to this list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { nameof(LeadContractPaymentSchedule.LeadContractPaymentScheduleID) };
            }
        }
        #endregion
    }
}
