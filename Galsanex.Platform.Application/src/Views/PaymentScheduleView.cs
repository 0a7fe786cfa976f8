/*
 * Builds the admin screens for payment schedule items on invoices: the grid, the new and edit
 * forms, invoice-scoped variants, and the transfer, split and merge workflows. Each
 * StateConfiguration pairs a Command with a LayoutCommand string that matches the LayoutCommand of
 * one of the layout properties below. For example, TRANSFER opens the form declared as
 * TRANSFERFORM, whose toolbar names the SaveTransfer action. Each Save action's lambda reads
 * posted parameters by the names of the [DataField] properties, validates them, and hands the work
 * to PaymentSchedule.App. The merge form embeds this same view in its MERGECANDIDATES state, and
 * the checked rows come back as the Targets list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using static Galsanex.Common.Lib.Extension;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using TemplateFieldAttribute = Galsanex.Common.Admin.Views.TemplateFieldAttribute;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Extensions = Galsanex.Common.Admin.Views.Extensions;

namespace Galsanex.Platform.Application.Views
{
    using Extensions = Galsanex.Common.Admin.Views.Extensions;
    /// <summary>
    /// The [DataField] properties near the top of the class supply the workflow inputs and display
    /// values. The attributed virtual properties further down describe the stored schedule columns.
    /// </summary>
    public class PaymentScheduleView : CrudViewBaseSimple<PaymentSchedule, PaymentSchedule.Full, PaymentSchedule.App, tw_PaymentSchedule, System.Guid>
    {
        [DataField]
        [NiceName("Description")]
        public string PaymentDescription { get; set; }

        [DataField]
        public bool IsARB { get; set; }

        /// <summary>
        /// Rendered through the money template helper, so the grid cell shows a formatted currency
        /// string rather than the raw nullable decimal.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money AmountRemaining}}")]
        public Decimal? AmountRemaining { get; set; }

        /// <summary>
        /// Holds the destination chosen in the transfer form. It is a read-mode picklist with
        /// AllowNew off, so the user can only pick an existing schedule item, not create one from
        /// here.
        /// </summary>
        [DataField]
        [PicklistField(
            PicklistName = typeof(OtherPaymentSchedulesPickList),
            Mode = PicklistMode.Read,
            AllowNew = false,
            ListWidth = 200
        )]
        public Guid TransferToPaymentScheduleID { get; set; }

        /// <summary>
        /// Transfer amount read by SaveTransfer. Null, zero or negative values are rejected there
        /// before any transfer is attempted.
        /// </summary>
        [DataField]
        public Decimal AmountToTransfer { get; set; }

        /// <summary>
        /// The split inputs NewPaymentDueDate, NewAmountDue and NewNotifyDaysBefore describe the
        /// second item that SaveSplit creates. Each one is read back as a nullable value, so an
        /// empty field arrives as null.
        /// </summary>
        [DataField]
        public DateTime NewPaymentDueDate { get; set; } 

        [DataField]
        public Decimal NewAmountDue { get; set; }

        [DataField]
        public int NewNotifyDaysBefore { get; set; }

        /// <summary>
        /// Filled by the MERGECANDIDATES subview in MergeForm, which uses
        /// WithPropertyName("Targets"). Each entry is one candidate row carrying its
        /// PaymentScheduleID and the "Include" check flag.
        /// </summary>
        [DataField]
        public List<ParameterDictionary> Targets { get; set; }

        /// <summary>
        /// Takes the base Edit state and adds PaymentDueDate to IgnoreParameters. The list is
        /// replaced, not appended to, so any ignore entries set by the base are dropped.
        /// </summary>
        public override StateConfiguration Edit
        {
            get
            {
                var e = base.Edit;
                e.IgnoreParameters = new List<string>(new[]
                {
                    "PaymentDueDate"
                });
                return e;
            }
        }

        /// <summary>
        /// Reuses the grid's data method but renders it through the EDITLIST inline-edit layout
        /// instead of the grid layout.
        /// </summary>
        public StateConfiguration List
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "LIST",
                    LayoutCommand = "EDITLIST",
                    Method = Grid.Method
                };
            }
        }

        /// <summary>
        /// Picks the status text from the row flags that GridForm adds to its data fields. Each
        /// true flag renders its own span, so Outstanding and IsPastDue both true shows two labels.
        /// "Current" appears only when Paid, Outstanding and IsPastDue are all false. Example:
        /// Paid=false, Outstanding=false, IsPastDue=true, Partial=true renders "Past Due (Partial
        /// Paid)".
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = @"

{{#if Paid}}<span style=""Color:#0A0"">Paid in Full</span>
{{/if}}

{{#if Outstanding}}<span>Outstanding{{#if Partial}} (Partial Paid){{/if}}</span>
{{/if}}

{{#if IsPastDue}}<span style=""Color:#F00"">Past Due{{#if Partial}} (Partial Paid){{/if}}</span>
{{/if}}

{{#equal Paid false}}
{{#equal Outstanding false}}
{{#equal IsPastDue false}}
<span>Current{{#if Partial}} (Partial Paid){{/if}}</span>
{{/equal}}
{{/equal}}
{{/equal}}

")]
        public string Status { get; set; }

        /// <summary>
        /// Added to the data fields only by ChangeForInvoiceForm. That method also inserts it as
        /// the "Amount Paid" column ahead of AmountRemaining.
        /// </summary>
        [DataField]
        [NiceName("Amount Applied")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountAppliedTo}}")]
        public Decimal AmountAppliedTo { get; set; }

        /// <summary>
        /// Static template that expects a PaymentSchedules list, where each entry has Title,
        /// FeeAmount and an Items list of DueDateFormatted/Amount pairs. The heading appears only
        /// when the list is non-empty, and the fee text appears only when FeeAmount is not 0.
        /// Example: FeeAmount 0 shows just the title.
        /// </summary>
        [TemplateField]
        public static string PortalPaymentScheduleTemplate
        {
            get
            {
                return
                        @"{{#notEmpty PaymentSchedules}}<h3>Payment Schedule Choice</h3>{{/notEmpty}}
                        {{#each PaymentSchedules}}     
                            <div class=""left"">
                                <h5>{{Title}}
                                    {{#notEqual FeeAmount 0}}
                                        ({{money FeeAmount}} fee):
                                    {{/notEqual}}
                                </h5>
                                <ul>
                                    {{#each Items}}
                                        <li>{{DueDateFormatted}}: {{money Amount}}</li>
                                    {{/each}}
                                </ul>
                            </div>
                        {{/each}}";
            }
        }
        /// <summary>
        /// Opens TRANSFERFORM for the selected row. It needs a selection, and the form data comes
        /// from invoking NewTransfer on PaymentScheduleTransferInfo.
        /// </summary>
        public StateConfiguration Transfer
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "TRANSFER",
                    LayoutCommand = "TRANSFERFORM",
                    Label = LabelConfiguration.TextAndIconAndQtip("Transfer From", "tw-icon-transfer", "Transfer Amounts between the selected payment schedule item and another."),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),                    
                    Method = MethodConfiguration.MethodInvoke(typeof(PaymentScheduleTransferInfo), "NewTransfer")
                };
            }
        }

        /// <summary>
        /// Opens MERGEFORM for the selected row, which becomes the merge destination. The initial
        /// data comes from PaymentScheduleMergeInfo.NewMerge.
        /// </summary>
        public StateConfiguration Merge
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "MERGE",
                    LayoutCommand = "MERGEFORM",
                    Label = LabelConfiguration.TextAndIconAndQtip("Merge Into", "tw-icon-merge", "Merge payment schedule item into the selected item."),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),                    
                    Method = MethodConfiguration.MethodInvoke(typeof(PaymentScheduleMergeInfo), "NewMerge")
                };
            }
        }

        /// <summary>
        /// Opens SPLITFORM for the selected row, seeded by PaymentScheduleSplitInfo.NewSplit. The
        /// form's SaveSplit action then carves a new item out of it.
        /// </summary>
        public StateConfiguration Split
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "SPLIT",
                    LayoutCommand = "SPLITFORM",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),                    
                    Label = LabelConfiguration.TextAndIconAndQtip("Split", "tw-icon-split", "Split the selected payment schedule item into two payment schedule items."),
                    Method = MethodConfiguration.MethodInvoke(typeof(PaymentScheduleSplitInfo), "NewSplit")
                };
            }
        }

        /// <summary>
        /// Reuses the grid's data method with ADJUSTMENTFORM, a layout that declares no items of
        /// its own.
        /// </summary>
        public StateConfiguration Adjustments
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "ADJUSTMENTS",
                    LayoutCommand = "ADJUSTMENTFORM",
                    Method = Grid.Method,
                    Label = LabelConfiguration.TextAndIcon("Make Adjustments to Payment Schedule", "tw-icon-edit")                    
                };
            }
        }

        /// <summary>
        /// Used only as the embedded subview in MergeForm. It loads the candidate rows from
        /// PaymentScheduleMergeInfo.GetPaymentScheduleMergeCandidates and shows them in MERGEGRID.
        /// </summary>
        public StateConfiguration MergeCandidates
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "MERGECANDIDATES",
                    LayoutCommand = "MERGEGRID",
                    Label = LabelConfiguration.TextOnly("Merge Scheduled Payments"),
                    Method = MethodConfiguration.MethodInvoke(typeof(PaymentScheduleMergeInfo), "GetPaymentScheduleMergeCandidates")
                };
            }
        }

        /// <summary>
        /// Toolbar action of TransferForm. It marks Invoice as an affected type because moving
        /// amounts between items changes invoice data. Close and ResetDirty shut the form once the
        /// save returns.
        /// </summary>
        public ActionConfiguration SaveTransfer
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SAVETRANSFER",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                    Close = true,
                    Mask = "Transfering...",
                    CausesDataChange = true,
                    ResetDirty = true,
                    OperatingOnTypes = new List<Type>() { typeof(Invoice)},
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // is the payment schedule id honored
                        var from = p.GetValueOr<Guid?>("PaymentScheduleID");
                        // The destination comes from the picklist, and the amount comes from the
                        // AmountToTransfer money field of the same form.
                        var to = p.GetValueOr<Guid?>("TransferToPaymentScheduleID");
                        var amount = p.GetValueOr<decimal?>("AmountToTransfer");

                        // A missing source id means the form was posted without its selected row.
                        // That case throws, whereas the user-entered fields below come back as
                        // ValidationResults tied to a field.
                        if (from == null || from == Guid.Empty) throw new Exception("A PaymentScheduleID was not supplied to SaveTransfer!");
                        if (to == null || to == Guid.Empty) return new ValidationResult() { PropertyCode = "TransferToPaymentScheduleID", Message = "Indicate the payment schedule to transfer TO." };
                        // Example: an amount of 0 or -5 returns the validation message here, so
                        // Transfer is only ever called with a positive amount.
                        if (amount == null || amount <= 0) return new ValidationResult() { PropertyCode = "AmountToTransfer", Message = "Please supply an amount to transfer that is greater than zero." };

                        // Whatever Transfer returns is passed back unchanged as the action's
                        // result.
                        return Platform.Application.PaymentSchedule.App.Transfer(from.Value, to.Value, amount.Value);
                    })
                };
            }            
        }

        public ActionConfiguration SaveSplit
        {
            get {
                return new ActionConfiguration()
                {
                    Command = "SAVESPLIT",                    
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                    Mask = "Splitting...",
                    Close = true,
                    CausesDataChange = true,
                    ResetDirty = true,
                    OperatingOnTypes = new List<Type>() { typeof(Invoice) },
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        // A missing id collapses to Guid.Empty, which the first check below treats
                        // the same as absent.
                        var paymentScheduleId = p.GetValueOr<Guid?>("PaymentScheduleID") ?? Guid.Empty;
                        var newDue = p.GetValueOr<DateTime?>("NewPaymentDueDate");
                        var newAmount = p.GetValueOr<decimal?>("NewAmountDue");
                        var newReminder =  p.GetValueOr<int?>("NewNotifyDaysBefore");                        

                        // The current item's due date, posted because SplitForm lists
                        // PaymentDueDate among its data fields. It is passed to Split as is, even
                        // when it is null.
                        var oldDue = p.GetValueOr<DateTime?>("PaymentDueDate");

                        if (paymentScheduleId == Guid.Empty) throw new Exception("A PaymentScheduleID was not supplied to SaveTransfer!");
                        if (newDue == null) return new ValidationResult() { PropertyCode = "newduedate", Message = "Please provide a due date for the new scheduled payment." };
                        // Checks only that the new amount is positive. It does not compare it with
                        // the item's current AmountDue.
                        if (newAmount == null || newAmount <= 0) return new ValidationResult() { PropertyCode = "NewAmountDue", Message = "The amount to transfer to the new scheduled payment must be more than zero!" };
                        // An empty reminder field falls back to the client's PaymentReminderDays
                        // setting. Example: a blank NewNotifyDaysBefore gives newReminder the
                        // configured number of days.
                        if (newReminder == null) newReminder = ClientSettingBase<int, Galsanex.Platform.Application.ClientSettings.PaymentReminderDays>.GetValue();

                        // The new item's date, amount and reminder days all go to Split together
                        // with the source item's id and its old due date.
                        return Platform.Application.PaymentSchedule.App.Split(paymentScheduleId, oldDue, newDue.Value, newAmount.Value, newReminder);                        
                    })
                };
            }
        }

        public ActionConfiguration SaveMerge
        {
            get {
                return new ActionConfiguration()
                {
                    Command = "SAVEMERGE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                    Close = true,
                    Mask = "Merging...",
                    CausesDataChange = true,
                    ResetDirty = true,
                    OperatingOnTypes = new List<Type>() { typeof(Invoice) },
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        // The id of the item being merged into. It comes from the MergeForm data
                        // fields.
                        var paymentScheduleId = p.GetValueOr<Guid?>("PaymentScheduleID");
                        // Despite the variable name, this reads the PaymentDueDate field shown on
                        // MergeForm. That is the value passed to Merge as the second argument.
                        var amountDue = p.GetValueOr<DateTime?>("PaymentDueDate");
                        // The rows posted by the embedded MERGECANDIDATES grid under the Targets
                        // property name.
                        var candidates = p.GetValueAsListOrNullNoArrayList<ParameterDictionary>("Targets");

                        // Unlike SaveTransfer, a missing id here is returned as a
                        // ValidationResultCollection exception instead of being thrown.
                        if (paymentScheduleId == null) return ValidationResultCollection.CreateException("PaymentScheduleID was not provided to Merge!");

                        var targetIds = new List<Guid>();

                        // If no Targets list is posted, targetIds stays empty and Merge is still
                        // called with it.
                        if (candidates != null) {
                            foreach (var target in candidates) {
                                // "Include" is the bulk check column that MergeGrid exposes
                                // through IncludeBulkCheckAsPropertyName. Example: rows A
                                // (checked) and B (unchecked) give targetIds = [A].
                                var include = target.GetValueOr<bool>("Include");
                                if (include) {
                                    var targetPaymentScheduleId = target.GetValueOr<Guid?>("PaymentScheduleID");
                                    targetIds.Add(targetPaymentScheduleId.Value);
                                }
                            }
                        }

                        // Merges every checked candidate into the selected item, using the due
                        // date read from the form.
                        return Platform.Application.PaymentSchedule.App.Merge(paymentScheduleId.Value, amountDue.Value, targetIds);
                    })
                };
            }
        }
        /// <summary>
        /// The grid layout for the merge candidates. Text is its only visible column, and
        /// PaymentScheduleID travels as a data field so SaveMerge can read each row's id.
        /// </summary>
        public LayoutConfiguration MergeGrid
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MERGEGRID",
                    DataFields = new List<string>() { "PaymentScheduleID", "Text" },
                    Items = new List<LayoutFieldConfiguration>() {
                        new GridConfiguration()
                        {
                            // Adds a check column whose value is posted per row as "Include",
                            // which SaveMerge filters on.
                            IncludeBulkCheckAsPropertyName = "Include",
                            ColumnSetup = new List<GridColumnConfiguration>() {GridColumnConfiguration.Simple("Text", 300)}
                        }
                    }
                };
            }
        }

        public LayoutConfiguration TransferForm
        {
            get
            {

                // PaymentScheduleID is in DataFields so that SaveTransfer receives the source id,
                // and AmountDue is there for the TransferHeader template. Negative amounts are
                // blocked in the field, and SaveTransfer also rejects zero.
                return new FormConfiguration()
                {
                    LayoutCommand = "TRANSFERFORM",
                    Size = SizeConfiguration.Box(500, 200),
                    LabelWidth = 150,
                    DataFields = new List<string>() { "PaymentScheduleID", "TransferToPaymentScheduleID", "AmountToTransfer", "AmountDue"},
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveTransfer"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("TransferHeader"),
                        FieldConfiguration.Auto("TransferToPaymentScheduleID", "Scheduled Payment to Transfer To"),
                        FieldConfiguration.MoneyField("AmountToTransfer", "Amount to Transfer", new MoneyFieldConfiguration()
                        {
                            AllowNegative = false
                        })
                        
                    }
                };
            }
        }
        public LayoutConfiguration SplitForm
        {
            get
            {
                // PaymentDueDate is included so that SaveSplit can pass the old due date to Split.
                // AmountDue is posted alongside the three new-item inputs.
                return new FormConfiguration()
                {
                    LayoutCommand = "SPLITFORM",
                    Size = SizeConfiguration.Box(600, 600),
                    DataFields = new List<string>() { "PaymentScheduleID", "NewPaymentDueDate", "NewAmountDue", "AmountDue", "PaymentDueDate", "NewNotifyDaysBefore" },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveSplit"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    LabelWidth = 200,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new FieldSetConfiguration() 
                        {
                            Label = LabelConfiguration.TextOnly("New Scheduled Payment Information"),
                            Items = new List<LayoutFieldConfiguration>() {
                                FieldConfiguration.Auto("NewPaymentDueDate", "Payment Due On"),
                                FieldConfiguration.MoneyField("NewAmountDue", "Amount Due", new MoneyFieldConfiguration()
                                {
                                    AllowNegative = false
                                }),
                                FieldConfiguration.Auto("NewNotifyDaysBefore", "Reminder Days")
                            }
                        }
                    }
                };
            }
        }

        public LayoutConfiguration MergeForm
        {
            get
            {
                // The header template shows the destination amount. The subview below lists the
                // other items, and the ones checked in it are posted back as Targets.
                return new FormConfiguration()
                {
                    LayoutCommand = "MERGEFORM",
                    Size = SizeConfiguration.Box(600, 800),
                    DataFields = new List<string>() { "PaymentScheduleID", "AmountDue", "PaymentDueDate"},
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveMerge"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("MergeHeader"),
                        FieldConfiguration.Auto("PaymentDueDate"),
                        SubviewConfiguration.SimpleAsFit("Check scheduled payments to merge", typeof(PaymentScheduleView), "MERGECANDIDATES")
                                            .WithSize(SizeConfiguration.Anchor95AndHeight(400))
                                            .WithPropertyName("Targets")

                    }
                };
            }
        }
        /// <summary>
        /// Inline editable list of the schedule items, sorted earliest due date first. Each row
        /// shows date, amount and reminder days side by side. Negative amounts and fractional or
        /// negative reminder days are not allowed.
        /// </summary>
        public LayoutConfiguration EditList 
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "EDITLIST",
                    DataFields = new List<string>() { "PaymentScheduleID", "AmountDue", "PaymentDueDate", "NotifyDaysBefore" },
                    AutoScroll = true,
                    InitialSort = new SortBy() { PropertyName = "PaymentDueDate", Direction = SortDirection.Ascending},
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                        {
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(95), new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.DatePicker("PaymentDueDate", "Due On", new DatePickerConfiguration()
                                    {
                                        Size = SizeConfiguration.WidthValue(250)
                                    }),
                                    FieldConfiguration.MoneyField("AmountDue", "Amount", new MoneyFieldConfiguration()
                                    {
                                        AllowNegative = false
                                    }),
                                    FieldConfiguration.NumberField("NotifyDaysBefore", "Reminder Days", new NumberFieldConfiguration()
                                    {                                        
                                        AllowNegatives = false,
                                        AllowDecimals = false
                                    })
                                })
                            }
                        }
                    }
                };
            }            
        }

        /// <summary>
        /// A large form with an empty Items list. The ADJUSTMENTS state opens it with the grid's
        /// data.
        /// </summary>
        public LayoutConfiguration AdjustmentForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "ADJUSTMENTFORM",
                    DataFields = new List<string>() { "PaymentScheduleID", "AmountDue", "PaymentDueDate" },
                    Size = SizeConfiguration.Box(1200, 1200),
                    Items = new List<LayoutFieldConfiguration>()
                };
            }
        }
        
        /// <summary>
        /// Replaces the edit form's fields with the amount-due banner, reminder days, due date and
        /// a date picker for LastRemindedDate.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideEditFormItems {
            get {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField("AmountDueTemplate"),
                    FieldConfiguration.Auto("NotifyDaysBefore"),
                    FieldConfiguration.Auto("PaymentDueDate"),
                    FieldConfiguration.DatePicker("LastRemindedDate", "Last Reminded Date", new DatePickerConfiguration())
                };
            }
        }

        /// <summary>
        /// Keeps the base edit form and changes only its size. EditForInvoiceForm builds on this,
        /// so it inherits the same 300x200 box.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                var config = base.EditForm;
                config.Size = SizeConfiguration.Box(300, 200);
                return config;
            }
        }

        /// <summary>
        /// Card-style list layout. It reuses GridForm's data fields, including the Paid,
        /// Outstanding and IsPastDue flags that GridForm adds, because PaymentScheduleTemplate
        /// needs them for each row.
        /// </summary>
        public LayoutConfiguration NiceList
        {
            get
            {
                // Reading GridForm runs its getter, which builds a fresh base layout and adds the
                // extra status fields.
                var fields = GridForm.DataFields;

                return new FormConfiguration {
                    Unstyled = true,
                    LayoutCommand = "NICELIST",
                    DataFields = fields,
                    Label = null,
                    Items = new List<LayoutFieldConfiguration>() {
                        new InlineListConfiguration()
                        {
                            // The list header comes from PaymentScheduleHeaderTemplate, and each
                            // row is rendered by PaymentScheduleTemplate at full width.
                            DontAttachDefaultStyles = true,
                            HeaderTemplate = "PaymentScheduleHeaderTemplate",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("PaymentScheduleTemplate").WithSize(SizeConfiguration.AnchorValue(100))
                            },
                            Unstyled = true 
                        }
                    }
                };

            }
        }
    
        /// <summary>
        /// Banner in the edit form that shows the item's AmountDue as formatted money.
        /// </summary>
        [TemplateField]
        public string AmountDueTemplate
        {
            get { return "Amount Due: <b>{{money AmountDue}}</b>"; }
        }

        /// <summary>
        /// Header of TransferForm. It needs AmountDue, which is why that field is in TransferForm's
        /// data fields.
        /// </summary>
        [TemplateField]
        public string TransferHeader
        {
            get { return "<div class='tw-info-header'>Transfer from the scheduled payment of <b>{{money AmountDue}}</b></div>"; }
        }

        /// <summary>
        /// Header of MergeForm. It shows the amount of the item that receives the merge.
        /// </summary>
        [TemplateField]
        public string MergeHeader
        {
            get { return "<div class='tw-info-header'>Merge into the scheduled payment of <b>{{money AmountDue}}</b></div>"; }
        }

        /// <summary>
        /// Column header for NiceList. It renders only when PaymentDueDate is not empty, and the
        /// three column widths line up with PaymentScheduleTemplate.
        /// </summary>
        [TemplateField]
        public string PaymentScheduleHeaderTemplate
        {
            get
            {
                return
                        @"{{#notEmpty PaymentDueDate}}<section class=""tw-invoice-row"">
                            <div class=""tw-invoice-column-one"">
                                <span style=""font-weight: bold"">PAYMENT SCHEDULE</span><br />
                                <span style=""display: inline-block; width: 75px; margin-right: 5px;"">DUE DATE</span>
                                <span style=""display: inline-block; width: 75px; margin-right: 5px; text-align: right"">AMOUNT</span>
                                <span style=""display: inline-block; width: 75px; margin-right: 5px;"">STATUS</span>
                            </div>
                            <div class=""tw-invoice-column-two""></div>
                            <div class=""tw-invoice-column-three""></div>
                            <div class=""tw-invoice-column-four""></div>
                        </section>{{/notEmpty}}";
            }
            // Assignments are discarded, so the getter's text is always what gets used.
            set { }
        }

        /// <summary>
        /// Row template for NiceList. It formats the due date as m/d/Y and uses the same status
        /// flag rules as Status, but without the partial-paid suffix.
        /// </summary>
        [TemplateField]
        public string PaymentScheduleTemplate
        {
            get
            {
                // A row with an empty PaymentDueDate renders nothing, because the whole section
                // sits inside notEmpty.
                return 
                        @"{{#notEmpty PaymentDueDate}}<section class=""tw-invoice-row"">
                            <div class=""tw-invoice-column-one"">
                                <span style=""display: inline-block; width: 75px; margin-right: 5px;"">{{date PaymentDueDate ""m/d/Y""}}</span>
                                <span style=""display: inline-block; width: 75px; margin-right: 5px; text-align: right"">{{money AmountDue}}</span>
                                <span style=""display: inline-block; width: 75px; margin-right: 5px;"">
                                    {{#if Paid}}<span style=""Color:#0A0"">Paid</span>
                                    {{/if}}

                                    {{#if Outstanding}}<span>Outstanding</span>
                                    {{/if}}

                                    {{#if IsPastDue}}<span style=""Color:#F00"">Past Due</span>
                                    {{/if}}

                                    {{#equal Paid false}}
                                    {{#equal Outstanding false}}
                                    {{#equal IsPastDue false}}
                                    <span>Current</span>
                                    {{/equal}}
                                    {{/equal}}
                                    {{/equal}}
                                </span>
                            </div>
                            <div class=""tw-invoice-column-two""></div>
                            <div class=""tw-invoice-column-three""></div>
                            <div class=""tw-invoice-column-four""></div>
                        </section>{{/notEmpty}}";
            }
            // As with the header template, setting this property has no effect.
            set { }
        }

        /// <summary>
        /// The flag columns at width 0 are the values that the Status column template reads. Note
        /// is given the most room.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration>()
                {
                    GridColumnConfiguration.Simple("PaymentScheduleID", 0),
                    GridColumnConfiguration.Simple("PaymentDueDate", 130),
                    GridColumnConfiguration.Simple("Status", 100),
                    GridColumnConfiguration.Simple("AmountDue", 120, "Scheduled Amount"),
                    GridColumnConfiguration.Simple("AmountRemaining", 120, "Amount Remaining"),
                    GridColumnConfiguration.Simple("NotifyDaysBefore", 100, "Reminder Days"),
                    GridColumnConfiguration.Simple("Note", 400),
                    GridColumnConfiguration.Simple("LastRemindedDate", 100),
                    GridColumnConfiguration.Simple("IsPastDue", 0),
                    GridColumnConfiguration.Simple("Outstanding", 0),
                    GridColumnConfiguration.Simple("Overdue", 0),
                    GridColumnConfiguration.Simple("Partial", 0),
                    GridColumnConfiguration.Simple("Paid", 0),
                    GridColumnConfiguration.Simple("Unpaid", 0)
                };
            }
        }

        /// <summary>
        /// Builds on the base grid layout. It adds the flag fields that the Status, NiceList and
        /// toolbar logic depend on, and replaces the whole top toolbar.
        /// </summary>
        public override LayoutConfiguration GridForm
        {
            get
            {
                // The added names must match the flag names used by the Status and
                // PaymentScheduleTemplate templates. If one is left out, that template sees it as
                // missing.
                var layout = base.GridForm;
                layout.DataFields.Add("Status");
                layout.DataFields.Add("IsARB");
                layout.DataFields.Add("Paid");
                layout.DataFields.Add("Overdue");
                layout.DataFields.Add("IsPastDue");
                layout.DataFields.Add("Unpaid");
                layout.DataFields.Add("Outstanding");
                layout.DataFields.Add("Partial");
                // Edit is relabelled "Change Date". Transfer, Merge and Split each get a
                // data-aware rule that compares the selected row's IsARB value with true, which is
                // why IsARB is added to the data fields above.
                layout.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("Edit").WithLabel(LabelConfiguration.TextAndIcon("Change Date", "tw-icon-user-times")),
                    ToolbarItemConfiguration.Action("Transfer").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsARB", Value = true, Type = DataAwareChangeTypeEnum.Equals}),
                    ToolbarItemConfiguration.Action("Merge").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsARB", Value = true, Type = DataAwareChangeTypeEnum.Equals}),
                    ToolbarItemConfiguration.Action("Split").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsARB", Value = true, Type = DataAwareChangeTypeEnum.Equals}),
                };
                return layout;
            }
        }

        /// <summary>
        /// Saving a schedule item also counts as a change to Invoice data, the same type the three
        /// Save actions declare.
        /// </summary>
        public override List<Type> AdditionalSaveOperatingOnTypes
        {
            get
            {
                return new List<Type>()
                {
                    typeof(Invoice)
                };
            }
        }

        /// <summary>
        /// Groups the new-form fields into three horizontal rows: invoice with due date, reminder
        /// days with amount, and note alone. Each MoveIntoHorizontal call works on the result of
        /// the previous one.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var m1 = Extensions.MoveIntoHorizontal(Fields, new Horizontal(){"InvoiceID", "PaymentDueDate"});
            var m2 = Extensions.MoveIntoHorizontal(m1, new Horizontal(){"NotifyDaysBefore", "AmountDue"});
            var m3 = Extensions.MoveIntoHorizontal(m2, new Horizontal(){"Note"});
            return m3;
        }

        /// <summary>
        /// Adapts an existing state so that it loads this invoice's items, sorted by due date. It
        /// clears SecureWith on that state and replaces its data method.
        /// </summary>
        public StateConfiguration ChangeForInvoice(StateConfiguration State)
        {
            State.SecureWith = null;
            State.Method = MethodConfiguration.LambdaMethod(p =>
            {
                var mod = new QueryModifier();
                // The invoice id is read as a string and defaults to an empty string when the
                // parameter is absent. The filter then compares it as a System.Guid column.
                mod.AddColumnFilter(new ColumnFilter("InvoiceID", "System.Guid", p.GetValueOr<string>("InvoiceID", "")));
                mod.AddSort(new SortBy()
                {
                    Direction = SortDirection.Ascending,
                    PropertyName = "PaymentDueDate"
                });
                // Returns the full search results, ordered by PaymentDueDate ascending as set by
                // the sort above.
                var list = PaymentSchedule.App.SearchFull(mod);
                return list;
            });
            return State;
        }

        /// <summary>
        /// Adjusts an existing invoice-scoped layout. It adds AmountAppliedTo and sorts by due
        /// date.
        /// </summary>
        public LayoutConfiguration ChangeForInvoiceForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("AmountAppliedTo");
            layout.InitialSort = new SortBy() {Direction = SortDirection.Ascending, PropertyName = "PaymentDueDate"};

            // Only the first grid is changed. If the layout has no grid, only the data field and
            // sort changes above take effect.
            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.DoubleClickPropertyName = "Edit";
                grid.ContextMenu = null;

                // The new "Amount Paid" column is placed just ahead of the AmountRemaining column.
                grid.ColumnSetup.InsertBefore(g => g.PropertyName == "AmountRemaining", GridColumnConfiguration.Simple("AmountAppliedTo", 120, "Amount Paid"));
            }
            return layout;
        }

        /// <summary>
        /// Primary key, set to a new Guid on creation. It is hidden and disabled, so it is carried
        /// as data but not edited.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Payment Schedule")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid PaymentScheduleID { get; set; }

        /// <summary>
        /// Foreign key to Invoice, picked read-only from the invoice picklist. It shows the invoice
        /// number and title.
        /// </summary>
        [PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.Read)]
        [Galsanex.Common.Lib.Application.ForeignKey(typeof(Invoice), "InvoiceNumber", "InvoiceTitle", "Invoice")]
        [IsRequired]
        [NiceName("Invoice")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid InvoiceID { get; set; }        

        /// <summary>
        /// Display title of the linked invoice. GridInitialSort sorts on it, and ForInvoiceForm
        /// drops its column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Invoice")]
        public string InvoiceTitle { get; set; }
        

        /// <summary>
        /// Stored as a string but treated as a managed date, defaulting to now for new items.
        /// EditList, the sorts and the status templates all depend on it.
        /// </summary>
        [IsRequired]
        [NiceName("Payment Due Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime_SelfReferencing_LocatedElseWhere)]
        [ManagedDate]
        [Searchable]
        public virtual string PaymentDueDate { get; set; }
        

        /// <summary>
        /// Number of days before the due date for the reminder. SaveSplit fills it from the
        /// PaymentReminderDays client setting when it is left blank.
        /// </summary>
        [IsRequired]
        [NiceName("Notify Days Before")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int NotifyDaysBefore { get; set; }
        

        [IsRequired]
        [NiceName("Amount Due")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money AmountDue}}")]
        public virtual Decimal AmountDue { get; set; }
        

        /// <summary>
        /// Optional free text of at most 200 characters, starting as an empty string on new items.
        /// </summary>
        [NiceName("Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(200)]
        [Searchable]
        [NewValue("")]
        public virtual string Note { get; set; }
        

        /// <summary>
        /// The Created, CreatedBy, Modified and ModifiedBy audit fields are disabled in forms. They
        /// are posted with edits through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime_SelfReferencing_LocatedElseWhere)]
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
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime_SelfReferencing_LocatedElseWhere)]
        public virtual DateTime Modified { get; set; }
        

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        

        /// <summary>
        /// Managed date kept as a string of at most 50 characters and empty on new items. The edit
        /// form shows it with a date picker.
        /// </summary>
        [NiceName("Last Reminded Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public virtual string LastRemindedDate { get; set; }

        /// <summary>
        /// Invoice-scoped copy of the Grid state. It loads rows through
        /// PaymentSchedule.App.GetByInvoiceID and matches related Invoice changes on InvoiceID.
        /// </summary>
        public virtual StateConfiguration ForInvoice {
            get {
                var config = RunAdjustment(Grid);
                config.Command = "FORINVOICE";
                config.LayoutCommand = "FORINVOICEFORM";                
                // GetByInvoiceID supplies the rows in place of the general grid search.
                config.Method = MethodConfiguration.MethodInvoke(typeof(PaymentSchedule.App), "GetByInvoiceID");
                // Lets changes to an Invoice refresh this grid when their InvoiceID matches the
                // rows shown.
                config.OperatingOnTypeMatchPropertyName = "InvoiceID";

                return config;
            }
        } 

        /// <summary>
        /// Invoice-scoped copy of GridForm. It reroutes New, Edit and Delete to the ForInvoice
        /// variants defined below.
        /// </summary>
        public virtual LayoutConfiguration ForInvoiceForm
        {
            get
            {
                // Starts from GridForm, so the status flags and the IsARB-aware Transfer, Merge
                // and Split buttons are carried into the invoice view.
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORINVOICEFORM";
                
                // Applies the changes to every GridConfiguration item in the layout.
                layout.Items.ChangeBy
                    (a => a is GridConfiguration, a =>
                    {
                        GridConfiguration grid = (GridConfiguration)a;
                    
                        // no point
                        grid.ColumnSetup.RemoveBy("InvoiceTitle");

                        // ability for removal of relatioship as versus deleting
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForInvoice";
                            x.Title = "Remove";
                            return x;
                        });

                        // open up for edit relationship
                        grid.DoubleClickPropertyName = "EditForInvoice";
                        // Adds an EditForInvoice menu entry after Edit and renames Edit's title.
                        // Both are matched by PropertyName, so renaming the title does not affect
                        // the insert.
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration()
                            {
                                PropertyName = "EditForInvoice",
                                Title = "Edit "
                            });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                        return grid;
                    });

                // basline toolbar changes
                layout.TopToolbar.ChangePropertyName("New", "NewForInvoice");
                // The base sort is kept when one is set. AdjustGridSort is used only when there is
                // none.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForInvoice");

                // general layout
                layout.Label = LabelConfiguration.TextOnly("Payment Schedules");
                // The null-conditional means a layout without a bottom toolbar is simply skipped.
                layout.BottomToolbar?.RemoveBy("Tree");
                // Focus moves to the first focusable field of the adjusted items.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;                
            }
        }

        /// <summary>
        /// Header of NewForInvoiceForm. It reads InvoiceNumber from the __view context, not from
        /// the item row.
        /// </summary>
        [TemplateField]
        public string NewForInvoiceTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Payment Schedule to Invoice <b>{{#with __view}}{{InvoiceNumber}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Invoice-scoped New state, shown as an icon-only button, that opens NewForInvoiceForm.
        /// </summary>
        public virtual StateConfiguration NewForInvoice
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORINVOICE";
                config.LayoutCommand = "NEWFORINVOICEFORM";

                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }

        /// <summary>
        /// Starts from NewForm and removes the invoice picker, since the invoice comes from the
        /// surrounding view. It puts the header first and wraps PaymentScheduleID in a titled
        /// fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForInvoiceForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var dude = new ParameterMap("PaymentScheduleTitle", "PaymentScheduleTitle");

                layout.LayoutCommand = "NEWFORINVOICEFORM";
                // The InvoiceID field is removed, so the user cannot choose a different invoice
                // here.
                layout.Items.RemoveBy("InvoiceID");
                layout.Label.Text = "Add Payment Schedule to Invoice";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForInvoiceTemplate"));

                // Swaps the bare PaymentScheduleID field for a vertical fieldset that contains it
                // at 95% anchor width.
                layout.Items.ReplaceBy(x => x.PropertyName == "PaymentScheduleID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Payment Schedule or create a new one..."),
                    Layout = FieldSetLayout.Vertical,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("PaymentScheduleID").WithSize(SizeConfiguration.Anchor95)
                    }
                });

                
                // "Save and continue" is replaced by "save and new", and Enter triggers it, so
                // several items can be entered in a row.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        /// <summary>
        /// Icon-only invoice-scoped Edit state. The grid double-click and context menu in
        /// ForInvoiceForm point to it.
        /// </summary>
        public virtual StateConfiguration EditForInvoice
        {
            get
            {
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORINVOICE";
                config.LayoutCommand = "EDITFORINVOICEFORM";               
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
            }
        }

        /// <summary>
        /// The 300x200 EditForm without its InvoiceID field. The first field is marked for focus.
        /// </summary>
        public virtual LayoutConfiguration EditForInvoiceForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORINVOICEFORM";
                layout.Items.RemoveBy("InvoiceID");

                // Marks the first focusable field once InvoiceID has been removed, so focus does
                // not land on a field that is no longer there.
                MarkFirstFocusField(layout.Items);

                return layout;                
            }
        }

        /// <summary>
        /// Invoice-scoped Delete, labelled "Remove" to match the context menu entry in
        /// ForInvoiceForm.
        /// </summary>
        public virtual ActionConfiguration DeleteForInvoice
        {
            get
            {
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORINVOICE";
                config.Label.Text = "Remove";
                return config;
            }
        }
        
        /// <summary>
        /// Default grid columns. The key columns are given width 0, and invoice title, due date,
        /// reminder days, amount and note are 120 each.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns {
            get {
                var list = new FastColumnList()
                {
                    {"PaymentScheduleID", 0},
                    {"InvoiceTitle", 120},
                    {"InvoiceID", 0},
                    {"PaymentDueDate", 120},
                    {"NotifyDaysBefore", 120},
                    {"AmountDue", 120},
                    {"Note", 120}
                };
                return list;
            }
        }
        
        public override string GridLabelText {
            get { return "Payment Schedules"; }
        }
        
        /// <summary>
        /// The general grid is ordered by invoice title, so each invoice's items appear together.
        /// </summary>
        public override SortBy GridInitialSort {
            get {
                var config = new SortBy{
                    PropertyName = "InvoiceTitle",
                    Direction = SortDirection.Ascending
                };
                return config;
            }
        }
    
        public override string EditFormTitle {
            get { return "Edit Payment Schedule";  }
        }
        
        /// <summary>
        /// Uses OverrideNewFormItems when it is non-null. Otherwise it uses the horizontally
        /// grouped NewFormFields, then appends the modifiable fieldset for PaymentScheduleID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                // NewFormFields builds a new list on each call, so the fieldset added below goes
                // onto a list built for this call.
                var merger = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                merger.Add(GetModifiableFieldset("PaymentScheduleID"));
                return merger;
            }
        }

        /// <summary>
        /// Adds the audit fields, InvoiceTitle and AmountDue to the new-form data fields. The
        /// Contains checks prevent duplicates: from ["PaymentScheduleID"] the result is
        /// PaymentScheduleID, Created, CreatedBy, Modified, ModifiedBy, InvoiceTitle, AmountDue.
        /// </summary>
        public override string[] EditFormAdditionalDataFields {
            get {
                var fields = NewFormAdditionalDataFields;
                List<string> list = fields.ToList();
                // Each name is added only if it is not already present, so an overridden
                // NewFormAdditionalDataFields that already lists one does not produce a duplicate.
                if(!list.Contains("Created")) list.Add("Created");
                if(!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if(!list.Contains("Modified")) list.Add("Modified");
                if(!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if(!list.Contains("InvoiceTitle")) list.Add("InvoiceTitle");
                if(!list.Contains("AmountDue")) list.Add("AmountDue");
                fields = list.ToArray();
                return fields;
            }
        }
    
        public override string NewFormTitle {
            get { return "Add Payment Schedule";  }
        }
        
        /// <summary>
        /// Fields for a new item. AdjustNewFormItems lays out all of them except LastRemindedDate
        /// in horizontal rows.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields {
            get {
				return new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto("InvoiceID"),
                    FieldConfiguration.Auto("PaymentDueDate"),
                    FieldConfiguration.Auto("NotifyDaysBefore"),
                    FieldConfiguration.Auto("AmountDue"),
                    FieldConfiguration.Auto("Note"),
                    FieldConfiguration.Auto("LastRemindedDate")
                };
            }
        }
        
        /// <summary>
        /// Posts the generated PaymentScheduleID along with the visible new-form fields.
        /// EditFormAdditionalDataFields builds on this list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields {
            get {
                return new string[] 
          { 
              "PaymentScheduleID"
           };
            }
        }
    }
}
