/*
 * Configures a view that shows an invoice's payment status, with one state and form for internal
 * use and one for public use. Main loads the latest invoice information for the InvoiceID
 * parameter, and MainPublic reuses that loader but points at the public layout. Both forms bind
 * the same data fields and switch content on HasInvoice: a "No payment required." message when
 * there is no invoice, and otherwise the invoice details plus tables of applied payments and the
 * payment schedule. Only the internal form has a View Invoice button, which launches the
 * ViewInvoice link.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using static Galsanex.Common.Admin.Views.FieldConfiguration;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Each property marked DataField is a value the forms can bind to by name through their
    /// DataFields lists and {{...}} template placeholders.
    /// </summary>
    public class PaymentStatusView : ViewConfiguration
    {
        /// <summary>
        /// Computed from the transform object's InvoiceID rather than the InvoiceID property; the
        /// empty setter discards any assignment. For Guid.Empty it is false, so both forms show
        /// only "No payment required." and hide the details and tables.
        /// </summary>
        [DataField]
        public Boolean HasInvoice { get => this.GetFromTransformObject<Guid>("InvoiceID") != Guid.Empty; set { } }
        [DataField]
        public Guid InvoiceID { get; set; }
        [DataField]
        public Decimal Amount { get; set; }
        [DataField]
        public Boolean PaidInFull { get; set; }
        [DataField, ManagedDate]
        public String InvoiceDate { get; set; }
        [DataField]
        public String InvoiceNumber { get; set; }
        /// <summary>
        /// Unlike the other fields this one carries DoNotEncode, and both templates place it
        /// directly inside an h4 heading.
        /// </summary>
        [DataField, DoNotEncode]
        public string StatusDescription { get; set; }
        [DataField]
        public InvoiceLatestStatus Status { get; set; }
        [DataField]
        public List<PaymentAppliedToInvoice.Full> Payments { get; set; }
        [DataField]
        public List<PaymentSchedule.Full> PaymentSchedules { get; set; }
        [DataField]
        public Boolean Overdue { get; set; }
        [DataField]
        public Decimal OverdueAmount { get; set; }
        [DataField]
        public string NextPaymentDate { get; set; }
        [DataField]
        public Boolean DueToday { get; set; }
        /// <summary>
        /// Nullable, unlike the other amounts, so it can be absent.
        /// </summary>
        [DataField]
        public Decimal? NextPaymentAmount { get; set; }

        [DataField]
        public Boolean CanMakePayment { get; set; }

        /// <summary>
        /// Listed in both forms' DataFields, but no shown template or link refers to this field or
        /// MakePaymentCommand.
        /// </summary>
        [DataField]
        public string MakePaymentView { get; set; }
        [DataField]
        public string MakePaymentCommand { get; set; }

        /// <summary>
        /// ViewInvoice reads its target view name from this property and its command from
        /// ViewInvoiceCommand, and the internal template passes both as button parameters.
        /// </summary>
        [DataField]
        public string ViewInvoiceView { get; set; }
        [DataField]
        public string ViewInvoiceCommand { get; set; }


        [DataField]
        public Boolean Failure { get; set; }

        /// <summary>
        /// Shown in place of the "$0 Paid in Full" text only when PaidInFull is false.
        /// </summary>
        [DataField]
        public Decimal AmountRemaining { get; set; }

        /// <summary>
        /// Expression-bodied, so each read builds a new StateConfiguration; MainPublic relies on
        /// this to change its own copy without affecting Main. LayoutCommand "MAINFORM" must match
        /// MainForm's LayoutCommand.
        /// </summary>
        public StateConfiguration Main => new StateConfiguration
        {
            Command = "MAIN",
            LayoutCommand = "MAINFORM",
            OperatingOnTypes = new List<Type> { typeof(Payment), typeof(PaymentAppliedToInvoice), typeof(PaymentSchedule) },
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // A missing InvoiceID parameter yields null instead of an error, and that case
                // gets an empty InvoiceLatestInformation.
                Guid? invoiceID = p.GetValueOr<Guid?>("InvoiceID", null);
                if (invoiceID.HasValue)
                    return Invoice.App.GetLatestInfo(invoiceID.Value);
                return new InvoiceLatestInformation();
            })
        };

        /// <summary>
        /// Reuses Main's operating types and loader, changing only the command and layout names.
        /// </summary>
        public StateConfiguration MainPublic
        {
            get
            {
                var m = Main;
                m.Command = "MainPublic";
                // Must equal MainPublicForm's LayoutCommand string exactly, mixed case included,
                // since it differs in case from Main's "MAINFORM".
                m.LayoutCommand = "MainPublicForm";
                return m;
            }
        }

        /// <summary>
        /// The View Invoice button in MainForm names this property through
        /// data-action-property-name, so renaming it breaks the button. A selection is required and
        /// the first one is auto-selected, and the invoice opens as an inline slide.
        /// </summary>
        public ViewLinkConfiguration ViewInvoice => new ViewLinkConfiguration
        {
            GetViewNameFromPropertyName = nameof(ViewInvoiceView),
            GetCommandFromPropertyName = nameof(ViewInvoiceCommand),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Label = LabelConfiguration.Html("View Invoice"),
            Launch = LaunchConfiguration.InlineSlide
        };

        /// <summary>
        /// ListenForDataChanges lets the HasInvoice show and hide rules apply when data changes.
        /// The first six DataFields entries are string literals rather than nameof, so renaming
        /// those properties needs a manual edit here and in MainPublicForm.
        /// </summary>
        public LayoutConfiguration MainForm => new FormConfiguration
        {
            LayoutCommand = "MAINFORM",
            ListenForDataChanges = true,
            DataFields = new List<string>() { "HasInvoice", "CanMakePayment", "MakePaymentView", "MakePaymentCommand", "ViewInvoiceView", "ViewInvoiceCommand", nameof(InvoiceID), nameof(Payments), nameof(PaymentSchedules), nameof(NextPaymentDate), nameof(NextPaymentAmount), nameof(OverdueAmount), nameof(Overdue), nameof(DueToday), nameof(Status), nameof(StatusDescription), nameof(Amount), nameof(InvoiceNumber), nameof(InvoiceDate), nameof(PaidInFull), nameof(AmountRemaining) },
            Items = new List<LayoutFieldConfiguration>
            {
                TemplateField("No payment required.").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasInvoice", Value = true, Type = DataAwareChangeTypeEnum.Hide }),
                TemplateField(@"
                            <div class=""row"">
                                <div class=""col-sm-6"">
                                    <h4>{{StatusDescription}}</h4>
                                </div>
                                <div class=""col-sm-6"">
                                    <a class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-primary tw-button-go-right"" data-action-property-name=""ViewInvoice""
                                        data-parameters='{ ""InvoiceID"": ""{{InvoiceID}}"", ""ViewInvoiceView"": ""{{ViewInvoiceView}}"", ""ViewInvoiceCommand"": ""{{ViewInvoiceCommand}}"" }'>View Invoice</a>
                                    <h5>Invoice Information</h5>
                                    <p>Invoice # {{InvoiceNumber}}<p>
                                    <p>Date: {{date InvoiceDate 'm/d/Y'}}</p>
                                    <p>Amount: {{money Amount}}</p>
                                    {{#equal PaidInFull true}}
                                    <p>Remaining Amount: $0 Paid in Full</p>
                                    {{/equal}}
                                    {{#equal PaidInFull false}}
                                    <p>Remaining Amount: {{money AmountRemaining}}</p>
                                    {{/equal}}
                                </div>
                            </div>
                        ").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasInvoice", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                new FH(new FFH{
                {
                    new FieldSetConfiguration
                    {
                        // The applied-payments fieldset starts expanded but can be collapsed, and
                        // it holds the table from
                        // DonationViewsLibrary.GetPaymentsTableTemplate(true).
                        Collapsed = false,
                        Collapsible = true,
                        CssClass = "tw-tinytext",
                        Label = LabelConfiguration.TextOnly("Applied Payments"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            DonationViewsLibrary.GetPaymentsTableTemplate(true)
                        }
                    }
                },
                {
                    new FieldSetConfiguration
                    {
                        // The schedule fieldset uses the same table template as the public form.
                        Collapsed = false,
                        Collapsible = true,
                        CssClass = "tw-tinytext",
                        Label = LabelConfiguration.TextOnly("Payment Schedule"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            DonationViewsLibrary.GetPaymentScheduleTableTemplate()
                        }
                    }
                }
            }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasInvoice", Value = true, Type = DataAwareChangeTypeEnum.Show })}
        };

        /// <summary>
        /// Same data fields and HasInvoice rules as MainForm, but the details template has no View
        /// Invoice button, so the ViewInvoice link cannot be launched from this layout.
        /// </summary>
        public LayoutConfiguration MainPublicForm => new FormConfiguration
        {
            LayoutCommand = "MainPublicForm",
            ListenForDataChanges = true,
            DataFields = new List<string>() { "HasInvoice", "CanMakePayment", "MakePaymentView", "MakePaymentCommand", "ViewInvoiceView", "ViewInvoiceCommand", nameof(InvoiceID), nameof(Payments), nameof(PaymentSchedules), nameof(NextPaymentDate), nameof(NextPaymentAmount), nameof(OverdueAmount), nameof(Overdue), nameof(DueToday), nameof(Status), nameof(StatusDescription), nameof(Amount), nameof(InvoiceNumber), nameof(InvoiceDate), nameof(PaidInFull), nameof(AmountRemaining) },
            Items = new List<LayoutFieldConfiguration>
            {
                TemplateField("No payment required.").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasInvoice", Value = true, Type = DataAwareChangeTypeEnum.Hide }),
                TemplateField(@"
                            <div class=""row"">
                                <div class=""col-sm-6"">
                                    <h4>{{StatusDescription}}</h4>
                                </div>
                                <div class=""col-sm-6"">
                                    <h5>Invoice Information</h5>
                                    <p>Invoice # {{InvoiceNumber}}<p>
                                    <p>Date: {{date InvoiceDate 'm/d/Y'}}</p>
                                    <p>Amount: {{money Amount}}</p>
                                    {{#equal PaidInFull true}}
                                    <p>Remaining Amount: $0 Paid in Full</p>
                                    {{/equal}}
                                    {{#equal PaidInFull false}}
                                    <p>Remaining Amount: {{money AmountRemaining}}</p>
                                    {{/equal}}
                                </div>
                            </div>
                        ").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasInvoice", Value = true, Type = DataAwareChangeTypeEnum.Show }),
            new FH(new FFH{
                {
                    new FieldSetConfiguration
                    {
                        // Uses GetPaymentsTableTemplatePublic, where MainForm uses
                        // GetPaymentsTableTemplate(true).
                        Collapsed = false,
                        Collapsible = true,
                        CssClass = "tw-tinytext",
                        Label = LabelConfiguration.TextOnly("Applied Payments"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            DonationViewsLibrary.GetPaymentsTableTemplatePublic()
                        }
                    }
                },
                {
                    new FieldSetConfiguration
                    {
                        // The payment schedule table is identical in both forms; only the
                        // applied-payments table differs.
                        Collapsed = false,
                        Collapsible = true,
                        CssClass = "tw-tinytext",
                        Label = LabelConfiguration.TextOnly("Payment Schedule"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            DonationViewsLibrary.GetPaymentScheduleTableTemplate()
                        }
                    }
                }
            }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasInvoice", Value = true, Type = DataAwareChangeTypeEnum.Show })}
        };
    }
}
