/*
 * Configures a payment-reminder screen for invoices. Its data-field properties describe each row,
 * and its getters build a fresh configuration object for the grid state, the actions, the links
 * and the form layout on every call. The GRID state loads rows by invoking GetPaymentReminders on
 * Invoice.App with a DueDate parameter. Its LayoutCommand "GRIDFORM" matches the GridForm layout,
 * which shows those rows. Toolbar and double-click entries refer to the action and link properties
 * by their names as strings, so renaming any of those properties means updating the matching
 * strings.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
{
    public class PaymentReminderView:ViewConfiguration
    {
        /// <summary>
        /// Listed in GridForm's DataFields but given no grid column. Its name is also passed as a
        /// string to the Export link.
        /// </summary>
        [DataField]
        public Guid InvoiceID { get; set; }

        /// <summary>
        /// This NiceName reads as the first half of a phrase finished by DueBy's "...Next Due
        /// Date". ColumnSetup places the AmountDue and DueBy columns side by side, so reordering
        /// them splits the phrase. The template names this property, so renaming it means editing
        /// TemplateText too.
        /// </summary>
        [DataField, NiceName("Amount Due By..."), Sortable,
            TemplateColumnDisplay(TemplateText="{{money AmountDue}}")]
        public decimal AmountDue { get; set; }
    
        [DataField, NiceName("Amount Paid on Invoice"), Sortable,
            TemplateColumnDisplay(TemplateText="{{money PaidToDate}}")]
        public decimal PaidToDate { get; set; }

        [DataField, NiceName("Invoice No."), Sortable, Searchable]
        public string InvoiceNumber { get; set; }

        [DataField, NiceName("Invoiced On"), ManagedDate, Sortable,
            DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDateTime)]
        public DateTime InvoiceDate { get; set; }

        [DataField, NiceName("Invoiced Amount"), Sortable ,
            TemplateColumnDisplay(TemplateText="{{money InvoiceAmount}}")]
        public decimal InvoiceAmount { get; set; }

        [DataField, NiceName("...Next Due Date"), ManagedDate, Sortable,
            DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime DueBy { get; set; }

        /// <summary>
        /// Nullable, unlike the other ManagedDate fields, so a row can carry no reminder date.
        /// </summary>
        [DataField, NiceName("Last Reminded On"), ManagedDate, Sortable,
            DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime? LastRemindedOn { get; set; }

        /// <summary>
        /// The only nullable amount here, so a row may have no remaining value to format.
        /// </summary>
        [DataField, NiceName("Remaining to be Paid"), Sortable,
            TemplateColumnDisplay(TemplateText="{{money AmountRemaining}}")]
        public decimal? AmountRemaining { get; set; }

        [DataField, NiceName("Send Reminder To"), Sortable, Searchable]
        public string BillingEmailAddress { get; set; }

        [DataField, Searchable, Sortable, NiceName("Billing Name")]
        public string BillingName { get; set; }

        [DataField, Searchable, Sortable, NiceName("Billing Address")]
        public string BillingAddress { get; set; }

        /// <summary>
        /// DueDate defaults to DateTime.Now, read each time the getter runs, so it reflects local
        /// time at that moment. GridForm's DatePicker is bound to the same "DueDate" name.
        /// </summary>
        public StateConfiguration Grid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "GRID",
                    LayoutCommand = "GRIDFORM",
                    Label = LabelConfiguration.TextOnly("Payment Reminders"),
                    Method = MethodConfiguration.MethodInvoke(
                        typeof(Invoice.App), "GetPaymentReminders"),
                    Parameters = new Dictionary<string, object>
                    {
                        {"DueDate", DateTime.Now}
    
                    },
                    OperatingOnTypes = new List<Type>
                    {
                        typeof(Invoice)
                    },
                    Mask="Searching for Payment Reminder..."
                };
            }
        }

        /// <summary>
        /// Requires a selection and sets CausesDataChange, which pairs with GridForm's
        /// ListenForDataChanges. GridForm lists it twice: once on its own in the top toolbar and
        /// again inside the "Other Actions" group.
        /// </summary>
        public ActionConfiguration MarkAsReminded
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "MARKASREMINDED",
                    Label = LabelConfiguration.TextAndIcon("Mark as Reminded", "tw-icon-activate"),
                    Method = MethodConfiguration.MethodInvoke(
                        typeof(Invoice.App), "MarkAsReminded"),
                    OperatingOnTypes = new List<Type> { typeof(Invoice) },
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Mask = "Marking as reminded..."
                };
            }
        }

        /// <summary>
        /// Passes "InvoiceID" by name and "PaymentRemindersExport" as strings. It builds two
        /// separate PaymentRemindersQuery instances: one inside the datasource list and one as the
        /// last argument.
        /// </summary>
        public ViewLinkConfiguration Export
        {
            get
            {
                return ExportMapView.CreateFor("Export", "InvoiceID", 
                    LabelConfiguration.TextAndIcon("Export", "tw-icon-export"),
                    "PaymentRemindersExport",
                    new List<IGalsanexDatasource> { new PaymentRemindersQuery() }, 
                    new PaymentRemindersQuery());
            }
        }

        /// <summary>
        /// Opens InvoiceView in a window under its EDIT command. It is enabled only when a row is
        /// selected. It is also the target of the grid's double-click.
        /// </summary>
        public ViewLinkConfiguration ViewInvoice
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(InvoiceView),
                    Command = "EDIT",
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("View Invoice", "tw-icon-edit")
                };
            }
        }

        /// <summary>
        /// The only link here that accepts a multi-row selection. It opens
        /// PaymentReminderSendEmailView under its MAIN command and is reached only through the
        /// "Other Actions" group.
        /// </summary>
        public ViewLinkConfiguration PaymentReminderSendEmailView
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(PaymentReminderSendEmailView),
                    Label = LabelConfiguration.TextOnly("Send Email"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// DataFields names all twelve data properties, but ColumnSetup shows eleven of them,
        /// leaving out InvoiceID. Rows start sorted by InvoiceDate, newest first. The bottom
        /// toolbar pages 25 rows at a time, so 60 reminders would show as pages of 25, 25 and 10.
        /// </summary>
        public LayoutConfiguration GridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "GRIDFORM",
                    DataFields = new List<string> 
                    { "InvoiceID", "AmountDue", "PaidToDate", "InvoiceNumber",
                        "InvoiceDate", "InvoiceAmount", "DueBy", "LastRemindedOn", 
                        "BillingEmailAddress", "AmountRemaining", "BillingName",
                        "BillingAddress"},
                    Label = LabelConfiguration.TextOnly("Payment Reminders"),
                    CssClass = "tw-payment-reminder-view",
                    TopToolbar = new List<ToolbarItemConfiguration> 
                    { 
                        ToolbarItemConfiguration.DatePicker("DueDate"),
                        ToolbarItemConfiguration.Search,
                        ToolbarItemConfiguration.Action("ViewInvoice"),
                        ToolbarItemConfiguration.Action("MarkAsReminded"),
                        ToolbarItemConfiguration.GroupedActions(
                            LabelConfiguration.TextAndIcon("Other Actions", "tw-icon-advanced"), 
                        "PaymentReminderSendEmailView", "Export", "MarkAsReminded")
                    },
                    ListenForDataChanges = true,
                    InitialSort = new SortBy
                    {
                        PropertyName = "InvoiceDate",
                        Direction = SortDirection.Desc
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Names the ViewInvoice property, so double-clicking a row behaves
                            // like the ViewInvoice toolbar button. Column widths below are the
                            // numbers passed to Simple.
                            DoubleClickPropertyName = "ViewInvoice",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("InvoiceNumber", 100),
                                GridColumnConfiguration.Simple("AmountDue", 100),
                                GridColumnConfiguration.Simple("DueBy", 100),
                                GridColumnConfiguration.Simple("InvoiceDate", 120),
                                GridColumnConfiguration.Simple("InvoiceAmount", 100),
                                GridColumnConfiguration.Simple("AmountRemaining", 120),
                                GridColumnConfiguration.Simple("PaidToDate", 100),
                                GridColumnConfiguration.Simple("LastRemindedOn", 100),
                                GridColumnConfiguration.Simple("BillingEmailAddress", 160),
                                GridColumnConfiguration.Simple("BillingName", 120),
                                GridColumnConfiguration.Simple("BillingAddress", 200)
                            }
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.OnWithPageSize(25)
                    }
                };
            }
        }
    }
}
