/*
 * Configures an admin view for logging pledge installment payments that were processed outside the
 * system. The READYGRID state loads waiting payments from a server method and shows them in the
 * READYGRIDFORM grid, where checked rows can be settled with or without a confirmation email. For
 * one selected row, SETPAYMENTDATE loads invoice data into SETPAYMENTDATEFORM, which exposes
 * OverridePaymentDate and settles through the same Payment.App methods. States and layouts are
 * paired by command strings, and toolbar items refer to actions and links by their property names
 * as strings, so those strings must stay in step with the properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Properties marked [DataField] define the row data, and the configuration-typed properties
    /// define the screens and buttons; every getter builds a new configuration object each time it
    /// is read.
    /// </summary>
    public class AutoPaymentView : ViewConfiguration
    {
        /// <summary>
        /// The getter reads the "NextDueDate" value from the transform object, so the date field
        /// starts out at the loaded due date; the setter discards assignments, so this object's own
        /// value always comes from that source.
        /// </summary>
        [DataField]
        [ManagedDate]
        public String OverridePaymentDate { get { return GetFromTransformObject<String>("NextDueDate"); } set { } }

        /// <summary>
        /// Listed in SETPAYMENTDATEFORM's data fields together with OverridePaymentDate, so both
        /// dates travel with that form's data.
        /// </summary>
        [DataField]
        [ManagedDate]
        public String NextDueDate { get; set; }

        [DataField]
        [NiceName("Invoice Number")]
        public String InvoiceNumber { get; set; }

        /// <summary>
        /// Rendered through the "money" template helper rather than as a raw decimal.
        /// </summary>
        [DataField]
        [NiceName("Payment Amount")]
        [Sortable]
        [TemplateColumnDisplay(TemplateText = "{{money PaymentAmount}}")]
        public decimal PaymentAmount { get; set; }

        [DataField]
        [NiceName("Name on Invoice")]
        public String NameOnInvoice { get; set; }

        /// <summary>
        /// Shown as a date only, and used as ReadyGridForm's initial ascending sort so the oldest
        /// and past-due installments come first; the help text states this due date becomes the
        /// payment date unless the date form is used.
        /// </summary>
        [DataField]
        [NiceName("Payment Due")]
        [ManagedDate]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.JustDate)]
        [Sortable]
        public DateTime PaymentDue { get; set; }

        [DataField]
        [Sortable]
        public String Name { get; set; }

        /// <summary>
        /// In both forms' data fields but in no grid column, so it is carried with each row for the
        /// actions without being displayed.
        /// </summary>
        [DataField]
        public Guid InvoiceID { get; set; }

        [DataField]
        [NiceName("Account Number")]
        public String AccountNumber { get; set; }

        [DataField]
        [Sortable]
        [NiceName("Type")]
        public String OtherPaymentType { get; set; }

        [DataField]
        public String Note { get; set; }

        /// <summary>
        /// Its grid column has width 0, so the value is present for the EditDonation link while
        /// taking no visible space.
        /// </summary>
        [DataField]
        public Guid DonationID { get; set; }

        /// <summary>
        /// The entry state: it calls GetWaitingAutoPayments to fetch the pending installments and
        /// renders them with the READYGRIDFORM layout, showing the mask text while the call runs.
        /// </summary>
        public StateConfiguration ReadyGrid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "READYGRID",
                    LayoutCommand = "READYGRIDFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(PaymentAutoInformationOther.App), "GetWaitingAutoPayments"),
                    Label = LabelConfiguration.TextOnly("Waiting Externally Processed Payments"),
                    OperatingOnTypes = new List<Type> { typeof(PaymentAppliedToInvoice) },
                    Mask = "Searching for externally processed payments due...",
                };
            }
        }

        /// <summary>
        /// Requires a selected row; it loads data through GetFullForApplyExternalPayment and shows
        /// SETPAYMENTDATEFORM. The grid toolbar relabels this button as "Set Payment Date and
        /// Apply".
        /// </summary>
        public StateConfiguration SetPaymentDate
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "SETPAYMENTDATE",
                    LayoutCommand = "SETPAYMENTDATEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetFullForApplyExternalPayment"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        /// <summary>
        /// Accepts several selected rows and calls ApplyAutoPayment. CausesDataChange is set, and
        /// ReadyGridForm sets ListenForDataChanges, which pairs these settings for the grid to pick
        /// up the change.
        /// </summary>
        public ActionConfiguration ApplyPayments
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "APPLYPAYMENTS",
                    Label = LabelConfiguration.TextAndIcon("Log/Settle Payments", "tw-icon-check"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "ApplyAutoPayment"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(PaymentAppliedToInvoice) },
                    Mask = "Logging external payments...",
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                };
            }
        }

        /// <summary>
        /// Same selection rules as ApplyPayments, but it calls ApplyAutoPaymentAndSendConfirmation;
        /// the label embeds an HTML break tag to split it over two lines.
        /// </summary>
        public ActionConfiguration ApplyPaymentsAndEmail
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "APPLYPAYMENTSANDEMAIL",
                    Label = LabelConfiguration.TextAndIcon("Log/Settle Payments and</br>Send Confirm. Email", "tw-icon-sendnewemail"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "ApplyAutoPaymentAndSendConfirmation"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(PaymentAppliedToInvoice) },
                    Mask = "Logging external payments...",
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                };
            }
        }


        /// <summary>
        /// Calls the same ApplyAutoPayment method as ApplyPayments, but is meant for the single-row
        /// date form: it auto-selects the first record, then closes the form and resets its dirty
        /// state after running.
        /// </summary>
        public ActionConfiguration ApplyPaymentsWithDate
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "APPLYPAYMENTSWITHDATE",
                    Label = LabelConfiguration.TextAndIcon("Log/Settle Payment", "tw-icon-check"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "ApplyAutoPayment"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(PaymentAppliedToInvoice) },
                    Mask = "Logging external payments...",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                    ResetDirty = true,
                };
            }
        }

        /// <summary>
        /// The email-sending counterpart of ApplyPaymentsWithDate, with the same auto-select, close
        /// and dirty-reset behaviour.
        /// </summary>
        public ActionConfiguration ApplyPaymentsAndEmailWithDate
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "APPLYPAYMENTSANDEMAILWITHDATE",
                    Label = LabelConfiguration.TextAndIcon("Log/Settle Payment and</br>Send Confirm. Email", "tw-icon-sendnewemail"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "ApplyAutoPaymentAndSendConfirmation"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(PaymentAppliedToInvoice) },
                    Mask = "Logging external payments...",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                    ResetDirty = true,
                };
            }
        }

        /// <summary>
        /// Built by ActionLibrary with "Close" and "Cancel" as its two labels, and placed on the
        /// toolbars of both forms.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Opens DonationAdminEditView at its MAIN command as an inline slide for the selected row;
        /// the grid also uses it as the double-click target through DoubleClickPropertyName.
        /// </summary>
        public ViewLinkConfiguration EditDonation
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationAdminEditView),
                    Command = "MAIN",
                    Label = LabelConfiguration.TextAndIcon("Edit Pledge", "tw-icon-edit"),
                    Launch = LaunchConfiguration.InlineSlide,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        /// <summary>
        /// Main grid form. DataFields lists every field the grid columns and actions read,
        /// including ones without visible columns such as InvoiceID. The heading date is UtcNow
        /// plus 15 days, converted to the client timezone and printed in short-date format; since
        /// the getter runs on each read, the date moves with the current time.
        /// </summary>
        public LayoutConfiguration ReadyGridForm
        {
            get
            {
                // BulkActionsStartChecked makes every row start checked, so clicking ApplyPayments
                // right away acts on each row shown unless some are unchecked first. Paging shows
                // 25 rows per page.
                return new FormConfiguration
                {
                    LayoutCommand = "READYGRIDFORM",
                    ListenForDataChanges = true,
                    Label = LabelConfiguration.TextOnly("External Automatic Pledge Payments Due"),
                    DataFields = new List<string> { "InvoiceNumber", "PaymentAmount", "Name", "NameOnInvoice", "OtherPaymentType", "AccountNumber", "Note", "PaymentDue", "InvoiceID", "DonationID" },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("ApplyPayments"),
                        ToolbarItemConfiguration.Action("ApplyPaymentsAndEmail"),
                        ToolbarItemConfiguration.Action("SetPaymentDate").WithLabel(LabelConfiguration.TextAndIcon("Set Payment Date<br/>and Apply", "tw-icon-edit")),
                        ToolbarItemConfiguration.Action("EditDonation"),
                    },
                    InitialSort = new SortBy { PropertyName = "PaymentDue", Direction = SortDirection.ASC },
                    Items = new List<LayoutFieldConfiguration> 
                    {
                        FieldConfiguration.TemplateField("<div style='font-style: italic; margin-bottom: 15px;'><strong>What are external automatic pledge payments (also knowns as Hands-On Payments)?</strong><br />These are payments for pledges from donors where the payment type for each installment is the same and unlikely to change (e.g., each installment paid with the same credit card on file, or a regular deduction from the same payroll account, or a regular deduction from the same bank account, etc.). The table below lists all of the pledge installment payments due soon (or past due) and all you need to do to log these payments is to check the box next to each installment you have verified as paid and click the 'Log Payments' button. Since the payment type remains the same for each installment, the system will not even ask you how the installment was paid, it will assume it was paid using the same method that was used before. Note: If for some reason a donor decides to make an installment payment with a different method than the regular method they set up when they created automatic pledge, you should leave the box next to that installment unchecked below and instead go to the pledge itself in the Donations table (Donations > Donations) and manually log that installment payment there (this will require you to cancel automatic payments for the pledge and set up a new payment method for subsequent installments)."
                          + "</div>\r\n                          <div>Note about Payment Dates: The Payment's due date is used as its Payment Date.  If you wish to set the Payment Date to something else, use the Set Payment Date and Apply button instead.</div>"),
                        FieldConfiguration.TemplateField(String.Format("<h2>Showing external automatic pledge payments due by {0:d}</h2>", ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow.AddDays(15)))),
                        new GridConfiguration
                        {
                            BulkActionsStartChecked = true,
                            DoubleClickPropertyName = "EditDonation",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("DonationID", 0),
                                GridColumnConfiguration.Simple("PaymentDue", 100),
                                GridColumnConfiguration.Simple("PaymentAmount", 100),
                                GridColumnConfiguration.Simple("Name", 100),
                                GridColumnConfiguration.Simple("InvoiceNumber", 100),
                                GridColumnConfiguration.Simple("OtherPaymentType", 100),
                                GridColumnConfiguration.Simple("AccountNumber", 100),
                                GridColumnConfiguration.Simple("Note", 200),
                                GridColumnConfiguration.Simple("NameOnInvoice", 200),
                            },
                        },
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.OnWithPageSize(25),
                    },
                };
            }
        }

        /// <summary>
        /// Single-payment form reached through SETPAYMENTDATE. It names the invoice through the
        /// {{InvoiceNumber}} template, offers only OverridePaymentDate for editing, and its two
        /// apply actions close the form once they finish.
        /// </summary>
        public LayoutConfiguration SetPaymentDateForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "SETPAYMENTDATEFORM",
                    DataFields = new List<string> { "InvoiceID", "NextDueDate", "OverridePaymentDate", "InvoiceNumber", },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("ApplyPaymentsWithDate"),
                        ToolbarItemConfiguration.Action("ApplyPaymentsAndEmailWithDate"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("Specify the Payment Date for this External Payment on Invoice {{InvoiceNumber}}"),
                        FieldConfiguration.Auto("OverridePaymentDate"),
                    }
                };
            }
        }
    }
}
