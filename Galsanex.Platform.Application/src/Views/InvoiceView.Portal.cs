/*
 * Builds how invoices are laid out and acted on in the portal and in print: forms for viewing one
 * invoice, editing its note, showing payment totals and printing; two portal grids and a user
 * grid; and the links that open payment, line-item, reminder, report and auto-payment views. Most
 * getters build a new configuration object on each read and return it, but PrintInvoiceForm
 * reshapes the form that EditForm returns. The pieces are tied together by strings: toolbar
 * actions, grid columns, subview commands and template placeholders name other members, commands
 * and record properties, so a rename has to be matched in every string that uses it. Each form's
 * DataFields list sets which record properties are loaded for its templates, fields and grids to
 * read.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Views
{
    public partial class InvoiceView
    {
        /// <summary>The Invoice records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Invoice.App), "GetByOwnerSystemClassID"));

        /// <summary>
        /// Small form for editing only the DisplayNote text of one invoice. InvoiceID is loaded
        /// next to DisplayNote even though only the note gets a field, a text area. The toolbar
        /// holds Close and the SaveDisplayNote action and nothing else.
        /// </summary>
        public LayoutConfiguration EditDisplayNoteForm
        {
            get
            {
                var form = new FormConfiguration()
                {
                    LayoutCommand = "EditDisplayNoteForm",

                    DataFields = new List<string> {

                        "InvoiceID",
                        "DisplayNote",

                    },

                    Label = LabelConfiguration.TextOnly("Edit Display Note"),

                    TopToolbar = new List<ToolbarItemConfiguration>
                    {

                        ToolbarItemConfiguration.Action("Close"),

                        ToolbarItemConfiguration.Action("SaveDisplayNote"),

                    },

                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TextArea("DisplayNote")
                    },
                };

                return form;
            }
        }

        /// <summary>
        /// Read-only portal page for one invoice. The top block is a single Horizontal wrapper
        /// holding, in this order, the header template, the line-item list (FORINVOICE command of
        /// InvoiceLineItemView), this view's own PAYMENTINFORMATION subview, the payment schedule
        /// list and the footer template. Each piece carries its own CSS class, and so does the
        /// wrapper. Below the wrapper come the status notices, the Payments list and the Extended
        /// Care list. The Extended Care list has a ShowIf rule, so it appears only while the
        /// record's ShowExtendedCareLineItems is true.
        /// </summary>
        public LayoutConfiguration PortalViewForm
        {
            get
            {
                var parameterMap = new ParameterMap("InvoiceID", "ParentID")
                                    .AddTo("SystemClassID", "ParentSystemClassID");

                // DataFields reuses OverrideEditFormDataFields instead of a list of its own. That
                // shared list therefore has to supply every property read further down: IsARB,
                // IsGiftPaidInFull, IsRecurGift, ShowApplyPayment, PaidInFull and
                // ShowExtendedCareLineItems. The notice template checks the first three on their
                // own, but the paid-in-full notice is nested and needs both ShowApplyPayment false
                // and PaidInFull true. For example, ShowApplyPayment true with PaidInFull true
                // shows no notice at all. DownloadAsPdf requires a selection and auto-selects the
                // first record.
                var form = new FormConfiguration()
                {
                    LayoutCommand = "PortalViewForm",
                    DataFields = OverrideEditFormDataFields,
                    Label = LabelConfiguration.TextOnly("View Invoice"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("DownloadAsPdf").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),

                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        ((new Horizontal(new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("InvoiceHeaderTemplate").WithCssClass("tw-invoice-header-template-v2"),
                                (SubviewConfiguration.SimpleAsFit("", typeof(InvoiceLineItemView), "FORINVOICE", "NICELIST").WithSize(SizeConfiguration.Anchor95)).WithCssClass("tw-invoice-lineitem-view-v2"),
                                (SubviewConfiguration.Simple("", typeof(InvoiceView), "PAYMENTINFORMATION")).WithCssClass("tw-payment-info-subview-v2"),
                                (SubviewConfiguration.SimpleAsFit("", typeof(PaymentScheduleView), "FORINVOICE", "NICELIST")).WithCssClass("tw-invoice-payment-schedule-view-v2"),
                                FieldConfiguration.TemplateField("FooterTemplate").WithCssClass("tw-invoice-footer-template-v2"),

                            })
                        ).WithCssClass("tw-invoice-wrapper-v2")),
                        FieldConfiguration.TemplateField(
                            @"
                            {{#equal IsARB true}}
                                <b>The invoice uses Automatic Billing via Authorize.net and cannot have manual payments applied. Doing so may cause sync issues with Authorize.net so it is prohibited. Contact support@helpdesk.example for further assistance if this causes issues for you.</b>
                            {{/equal}}
                            {{#equal IsGiftPaidInFull true}}
                                <i>The One-Time Gift associated with this invoice is paid in full and therefore the payment(s) listed on this invoice cannot be adjusted (i.e., payment dates and payment amounts cannot be edited). If the payment information must be adjusted, you will need to DELETE the donation associated with this invoice, then RE-ENTER the donation anew with the correct payment information. HINT: The donation form has an option to 'Log a Past Gift' should you need it.</i>
                            {{/equal}}
                            {{#equal IsRecurGift true}}
                                <i>The Recurring Gift installment associated with this invoice is paid in full and therefore the payment(s) listed on this invoice cannot be adjusted (i.e., payment dates and payment amounts cannot be edited). If the payment information must be adjusted, please contact support@helpdesk.example for further assistance. Our support team may be able to assist you by making any necessary adjustments directly in the database for you.</i>
                            {{/equal}}
                            {{#equal ShowApplyPayment false}}
                                {{#equal PaidInFull true}}
                                    <i>The invoice is paid in full and cannot have further payments applied.</i>
                                {{/equal}}
                            {{/equal}}

                        "
                        ),
                        SubviewConfiguration.SimpleAsFit("Payments",typeof(PaymentAppliedToInvoiceView),"ForInvoicePortal"),
                        SubviewConfiguration.Simple("Extended Care Charges",typeof(InvoiceLineItemJoinView),"ForInvoice").WithDataAwareness(new DataAwareChangeConfiguration() {PropertyName = "ShowExtendedCareLineItems", Value = true, Type = DataAwareChangeTypeEnum.ShowIf}),

                    },
                };

                return form;

            }
        }

        /// <summary>
        /// Borderless, unstyled block of three money rows. TOTAL reads Amount, PAYMENTS/CREDITS
        /// reads TotalPaid and BALANCE DUE reads StillDue, each formatted by the money helper.
        /// Every row uses a four-column grid: the label spans columns two and three, and the value
        /// sits right-aligned in column four with 45px of right padding so the three figures line
        /// up. A 20px empty row comes first as a spacer, and the balance row is bold at 14px.
        /// Nothing is computed here: with Amount 500 and TotalPaid 200, the page shows 300 only if
        /// StillDue holds 300.
        /// </summary>
        public LayoutConfiguration PaymentInformationForm
        {
            get
            {
                // DataFields holds the three properties the template reads plus the InvoiceID key,
                // so any new placeholder added to the template needs its property added to this
                // list. ListenForDataChanges is set here, as it is on the two portal grids.
                var form = new FormConfiguration()
                {
                    LayoutCommand = "PAYMENTINFORMATIONFORM",
                    Unstyled = true,
                    NoBorder = true,
                    ListenForDataChanges = true,
                    DataFields = new List<String>
                    {
                        "InvoiceID",
                        "Amount",
                        "TotalPaid",
                        "StillDue",

                    },
                    CssClass = "tw-invoice-payment-info-form-wrapper",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(
                            @"<section class=""tw-invoice-row"">
                                                                <div class=""tw-invoice-column-one-and-two-and-three"" style=""height: 20px""></div>
                                                                <div class=""tw-invoice-column-four""></div>
                                                            </section>
                                                            <section class=""tw-invoice-row"">
                                                                <div class=""tw-invoice-column-one""></div>
                                                                <div class=""tw-invoice-column-two-and-three"" style=""padding-left: 80px""><strong>TOTAL</strong></div>
                                                                <div class=""tw-invoice-column-four"" style=""text-align: right; padding-right: 45px;"">{{money Amount}}</div>
                                                            </section>
                                                            <section class=""tw-invoice-row"">
                                                                <div class=""tw-invoice-column-one""></div>
                                                                <div class=""tw-invoice-column-two-and-three"" style=""padding-left: 80px""><strong>PAYMENTS/CREDITS</strong></div>
                                                                <div class=""tw-invoice-column-four"" style=""text-align: right; padding-right: 45px;"">{{money TotalPaid}}</div>
                                                            </section>
                                                            <section class=""tw-invoice-row"">
                                                                <div class=""tw-invoice-column-one""></div>
                                                                <div class=""tw-invoice-column-two-and-three"" style=""padding-left: 80px; font-size: 14px""><strong>BALANCE DUE</strong></div>
                                                                <div class=""tw-invoice-column-four"" style=""font-size: 14px; text-align: right; padding-right: 45px;""><strong>{{money StillDue}}</strong></div>
                                                            </section>"),
                    },

                };

                return form;
            }
        }

        /// <summary>
        /// Printable copy of the edit form. It removes the tabs and the last remaining item, keeps
        /// only Close, and turns on print mode at a width of 800 with auto height.
        /// </summary>
        public LayoutConfiguration PrintInvoiceForm
        {
            get
            {

                // Every later step changes, in place, the object that EditForm returns. The
                // printed layout therefore follows EditForm's item list and order, and a change to
                // EditForm shows up here as well.
                var form = EditForm;
                form.LayoutCommand = "PRINTFORM";
                // The tabs are removed before the last item is dropped. For items [A, B, Tab] this
                // gives [A, B] and then [A]. In the reverse order, RemoveAt would drop Tab first,
                // RemoveBy would then find nothing, and the result would be [A, B].
                form.Items.RemoveBy(item => item is TabConfiguration);

                // The toolbar is replaced, not trimmed, so whatever EditForm's toolbar held is
                // gone and Close is the only action.
                form.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Close"),
                };

                // At least one non-tab item must be left here. On an empty list, Count - 1 is -1,
                // and List.RemoveAt throws ArgumentOutOfRangeException.
                form.Items.RemoveAt(form.Items.Count - 1);

                form.Label = LabelConfiguration.TextOnly("Printable Invoice - Click Close to go back...");

                // Print mode is paired with a fixed width of 800 and AutoHeight, so the height
                // comes from the content rather than a set value.
                form.ShowInPrintMode = true;
                form.Size = new SizeConfiguration
                {
                    Width = 800,
                    AutoHeight = true
                };

                return form;
            }
        }

        /// <summary>
        /// Grid of five columns whose DataFields come from the shared OverrideGridDataFields list.
        /// Each column's property has to be in that list for the column to have data.
        /// </summary>
        public LayoutConfiguration UserInvoicesGrid
        {
            get
            {
                var form = new FormConfiguration()
                {
                    LayoutCommand = "USERGRID",
                    DataFields = OverrideGridDataFields,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // InvoiceID gets width 0, while the four columns after it get widths
                            // of 100 to 150.
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("InvoiceID", 0),
                                GridColumnConfiguration.Simple("PaidInFull", 100),
                                GridColumnConfiguration.Simple("InvoiceDate", 130),
                                GridColumnConfiguration.Simple("DueDate", 130),
                                GridColumnConfiguration.Simple("Amount", 150),
                            },

                        },

                    },
                };

                return form;
            }
        }

        /// <summary>
        /// Portal invoice grid without payment actions: the toolbar offers only PortalView,
        /// DownloadAsPdf and Search. Its columns leave out RemainingAmount, NextDueDate and
        /// NextAmount, which PortalGridForm shows. Rows start sorted by InvoiceDate, newest first,
        /// and the bottom toolbar turns on default paging.
        /// </summary>
        public LayoutConfiguration PortalArchiveGridForm
        {
            get
            {
                // This DataFields list matches PortalGridForm's entry for entry, so a property
                // added to one grid's columns or templates needs checking against the other.
                var form = new FormConfiguration()
                {
                    LayoutCommand = "PortalArchiveGridForm",
                    ListenForDataChanges = true,
                    DataFields = new List<string>()
                    {
                        "InvoiceID",
                        "InvoiceDate",
                        "InvoiceNumber",
                        "Amount",
                        "IsOverdue",
                        "LastRemindedDate",
                        "PurchaseOrderNumber",
                        "Terms",
                        "SubTotal",
                        "ShippingAmount",
                        "TaxAmount1",
                        "DisplayNote",
                        "InvoiceNumber",
                        "InvoiceDate",
                        "InvoiceID",
                        "PaidInFull",
                        "IsCurrent",
                        "IsOutstanding",
                        "IsPastDue",
                        "FullBillingName",
                        "FullBillingAddress",
                        "BillingPhoneNumber",
                        "BillingEmail",
                        "CompanyName",
                        "CompanyAddress1",
                        "CompanyAddress2",
                        "CompanyCity",
                        "CompanyState",
                        "CompanyZipCode",
                        "CompanyCountry",
                        "CompanyPhone",
                        "CompanyEmailAddress",
                        "AutoPaymentInformationID",
                        "SystemClassID",
                        "OwnerIDAndSystemClassID",
                        "InvoiceTitle",
                        "StatusCode",
                        "InvoiceDescription",
                        "OwnerDescription",
                        "StillDue",
                        "NextDueDate",
                        "RemainingAmount",
                        "NextAmount",
                        "FamilyID",
                        "PaymentPlanID",
                        "PaymentPlanExternalPaymentProfileID",
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("PortalView"),
                        ToolbarItemConfiguration.Action("DownloadAsPdf"),
                        ToolbarItemConfiguration.Search,
                    },
                    InitialSort = new SortBy() { PropertyName = "InvoiceDate", Direction = SortDirection.Descending },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Both portal grids use the same grid PropertyName,
                            // InvoiceGridProperty. DoubleClickPropertyName names PortalView, which
                            // is also the first column and the first toolbar action.
                            PropertyName = "InvoiceGridProperty",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("PortalView",100, "View"),
                                GridColumnConfiguration.Simple("InvoiceID", 0),
                                GridColumnConfiguration.Simple("InvoiceDate", 100),
                                GridColumnConfiguration.Simple("InvoiceNumber", 100),
                                GridColumnConfiguration.Simple("InvoiceDescription", 180),
                                GridColumnConfiguration.Simple("StatusCode", 130),
                                GridColumnConfiguration.Simple("Amount", 150),
                                GridColumnConfiguration.Simple("DownloadAsPdf",100, "Download"),
                                GridColumnConfiguration.Simple("PaymentPlanID", 0),
                                GridColumnConfiguration.Simple("PaymentPlanExternalPaymentProfileID", 0),
                                GridColumnConfiguration.Simple("DueToday", 0),
                                GridColumnConfiguration.Simple("FamilyID", 0),
                            },
                            DoubleClickPropertyName = "PortalView"
                        },

                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    }
                };

                return form;
            }
        }

        /// <summary>
        /// Portal invoice grid with payment actions. It adds SetupPaymentPlan and PayBalance to the
        /// toolbar, and adds the RemainingAmount, NextDueDate and NextAmount columns, whose
        /// properties are all in DataFields. Sorting, paging, grid PropertyName and double-click
        /// match PortalArchiveGridForm.
        /// </summary>
        public LayoutConfiguration PortalGridForm
        {
            get
            {
                var form = new FormConfiguration()
                {
                    LayoutCommand = "PortalGridForm",
                    ListenForDataChanges = true,
                    DataFields = new List<string>()
                    {
                        "InvoiceID",
                        "InvoiceDate",
                        "InvoiceNumber",
                        "Amount",
                        "IsOverdue",
                        "LastRemindedDate",
                        "PurchaseOrderNumber",
                        "Terms",
                        "SubTotal",
                        "ShippingAmount",
                        "TaxAmount1",
                        "DisplayNote",
                        "InvoiceNumber",
                        "InvoiceDate",
                        "InvoiceID",
                        "PaidInFull",
                        "IsCurrent",
                        "IsOutstanding",
                        "IsPastDue",
                        "FullBillingName",
                        "FullBillingAddress",
                        "BillingPhoneNumber",
                        "BillingEmail",
                        "CompanyName",
                        "CompanyAddress1",
                        "CompanyAddress2",
                        "CompanyCity",
                        "CompanyState",
                        "CompanyZipCode",
                        "CompanyCountry",
                        "CompanyPhone",
                        "CompanyEmailAddress",
                        "AutoPaymentInformationID",
                        "SystemClassID",
                        "OwnerIDAndSystemClassID",
                        "InvoiceTitle",
                        "StatusCode",
                        "InvoiceDescription",
                        "OwnerDescription",
                        "StillDue",
                        "NextDueDate",
                        "RemainingAmount",
                        "NextAmount",
                        "FamilyID",
                        "PaymentPlanID",
                        "PaymentPlanExternalPaymentProfileID",
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("PortalView"),
                        ToolbarItemConfiguration.Action("DownloadAsPdf"),
                        ToolbarItemConfiguration.Action("SetupPaymentPlan"),
                        ToolbarItemConfiguration.Action("PayBalance"),
                        ToolbarItemConfiguration.Search,
                    },
                    InitialSort = new SortBy() { PropertyName = "InvoiceDate", Direction = SortDirection.Descending },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // The three payment-plan columns sit between Amount and Download. The
                            // zero-width columns, PaymentPlanID,
                            // PaymentPlanExternalPaymentProfileID, DueToday and FamilyID, follow
                            // at the end as in the archive grid.
                            PropertyName = "InvoiceGridProperty",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("PortalView",100, "View"),
                                GridColumnConfiguration.Simple("InvoiceID", 0),
                                GridColumnConfiguration.Simple("InvoiceDate", 100),
                                GridColumnConfiguration.Simple("InvoiceNumber", 100),
                                GridColumnConfiguration.Simple("InvoiceDescription", 180),
                                GridColumnConfiguration.Simple("StatusCode", 130),
                                GridColumnConfiguration.Simple("Amount", 150),
                                GridColumnConfiguration.Simple("RemainingAmount", 150),
                                GridColumnConfiguration.Simple("NextDueDate", 120),
                                GridColumnConfiguration.Simple("NextAmount", 120),

                                GridColumnConfiguration.Simple("DownloadAsPdf",100, "Download"),
                                GridColumnConfiguration.Simple("PaymentPlanID", 0),
                                GridColumnConfiguration.Simple("PaymentPlanExternalPaymentProfileID", 0),
                                GridColumnConfiguration.Simple("DueToday", 0),
                                GridColumnConfiguration.Simple("FamilyID", 0),
                            },
                            DoubleClickPropertyName = "PortalView"
                        },

                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    }
                };

                return form;
            }
        }

        /// <summary>
        /// Opens PaymentView's PortalApplyPayment command in a window labelled Make a Payment. Its
        /// selection uses RequiredAndEnableOnWithMulti, unlike the IsRequiredAndAutoSelectFirst
        /// used by AddLineItem, EditAuto and the tuition and generic payment links.
        /// ApplyNewPaymentPortal opens the same view and command with the same selection rule.
        /// </summary>
        public ViewLinkConfiguration PortalApplyNewPayment
        {
            get
            {
                var viewLink = new ViewLinkConfiguration
                {
                    ViewName = typeof(PaymentView),
                    Command = "PortalApplyPayment",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Make a Payment", "tw-icon-addnew"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };

                return viewLink;
            }
        }

        /// <summary>
        /// Opens the MAIN command of PaymentReminderSendEmailView in a window. It uses the same
        /// RequiredAndEnableOnWithMulti selection rule as the portal payment links.
        /// </summary>
        public ViewLinkConfiguration PaymentReminderSendEmailView
        {
            get
            {
                var viewLink = new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(PaymentReminderSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Send Payment Reminder Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                };

                return viewLink;
            }
        }

        /// <summary>
        /// Opens InvoiceLineItemView with NEWFORINVOICE, requiring a selection and auto-selecting
        /// the first record. The line-item list inside PortalViewForm uses the FORINVOICE command
        /// of the same view.
        /// </summary>
        public ViewLinkConfiguration AddLineItem
        {
            get
            {
                var viewLink = new ViewLinkConfiguration
                {
                    ViewName = typeof(InvoiceLineItemView),
                    Command = "NEWFORINVOICE",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Add Line Item", "tw-icon-addnew"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                };

                return viewLink;
            }
        }

        /// <summary>
        /// Same target view as the portal payment links, but with the SetUpTuitionPaymentPlan
        /// command and an auto-select-first selection instead of the multi rule.
        /// </summary>
        public ViewLinkConfiguration ApplyNewPaymentSubscription
        {
            get
            {
                var viewLink = new ViewLinkConfiguration
                {
                    ViewName = typeof(PaymentView),
                    Command = "SetUpTuitionPaymentPlan",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Add Tuition Payment Plan", "tw-icon-addnew"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                };

                return viewLink;
            }
        }

        /// <summary>
        /// Virtual, and the only link here that names no fixed view. The view and command are taken
        /// from the properties named EditViewName and EditCommand, so the target depends on the
        /// data those properties hold, and a subclass can replace the whole link.
        /// </summary>
        public virtual ViewLinkConfiguration ApplyNewPayment
        {
            get
            {
                var viewLink = new ViewLinkConfiguration
                {
                    GetViewNameFromPropertyName = "EditViewName",
                    GetCommandFromPropertyName = "EditCommand",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Apply New Payment", "tw-icon-addnew"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),

                };

                return viewLink;
            }
        }

        /// <summary>
        /// Matches PortalApplyNewPayment in view, command, window launch and selection rule. The
        /// only difference is its label, Apply New Payment, which it shares with ApplyNewPayment.
        /// </summary>
        public ViewLinkConfiguration ApplyNewPaymentPortal
        {
            get
            {
                var viewLink = new ViewLinkConfiguration
                {
                    ViewName = typeof(PaymentView),
                    Command = "PortalApplyPayment",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Apply New Payment", "tw-icon-addnew"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                };

                return viewLink;
            }
        }
        #region ViewLinks
        /// <summary>
        /// Delegates the whole link to ReportActionLibrary.LaunchReport. It passes the report key,
        /// the SingleInvoiceReport type, the Print Invoice label and the print icon class.
        /// </summary>
        public ViewLinkConfiguration SingleInvoiceReport
        {
            get
            {
                return ReportActionLibrary.LaunchReport("SingleInvoiceReport", typeof(SingleInvoiceReport),
                    "Print Invoice", "tw-print-report");
            }
        }

        /// <summary>
        /// Opens PaymentAutoInformationOtherView with the EDITORCREATE command, requiring a
        /// selection and auto-selecting the first record.
        /// </summary>
        public ViewLinkConfiguration EditAuto
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PaymentAutoInformationOtherView),
                    Command = "EDITORCREATE",
                    Label = LabelConfiguration.TextAndIcon("Add/Edit External Payment Processing", "tw-icon-advanced"),

                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                };
            }
        }

        /// <summary>
        /// Marked as a template field. The template prints the Payment Schedule heading only when
        /// PaymentSchedules is not empty, then one block per schedule with its Title and a single
        /// line of PaymentDueDate and the money-formatted AmountDue. For example, two schedules
        /// give one heading and two blocks. An empty list leaves only whitespace.
        /// </summary>
        [TemplateField]
        public string PortalPaymentScheduleTemplate
        {
            get
            {
                return @"{{#notEmpty PaymentSchedules}}<h3>Payment Schedule</h3>{{/notEmpty}}
                        {{#each PaymentSchedules}}     
                            <div class=""left"">
                                <h5>{{Title}}</h5>
                                <ul>
                                    <li>{{PaymentDueDate}}: {{money AmountDue}}</li>
                                </ul>
                            </div>
                        {{/each}}";
            }
        }
        #endregion
    }
}
