/*
 * Configures an admin view of transaction detail records as objects the view framework reads by
 * member name. States fetch data, either through a lambda or by naming a TransactionDetail.App or
 * Payment.App method, and give a LayoutCommand naming the layout property that renders it. Actions
 * run work, and view links open other views. Toolbar entries, buttons and subviews name these
 * members by string, so a rename has to be carried into every string that names it. Several
 * getters start from another getter's fresh result, such as Unresolved, UnresolvedForm or
 * DoResolve, and change that copy; the overrides near the end shape the stock grid, edit and new
 * forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AuthorizeNet.Api.Contracts.V1;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Views
{
    
    /// <summary>
    /// Admin view over transaction detail records. It defines the transaction grid with totals, the
    /// unresolved and non-JalmeVo lists, the dashboard widget, the resolve flow, the Authorize.Net
    /// utilities, and the lists and forms scoped to a payment batch or payment profile. Every
    /// property getter builds a new configuration object, so callers may change what they get back
    /// without affecting other users of the same member.
    /// </summary>
    public class TransactionDetailView : CrudViewBaseSimple<TransactionDetail, TransactionDetail.Full, TransactionDetail.App, Data.tw_TransactionDetail, Guid>
    {
        /// <summary>
        /// Holds the dumped merchant-details response that the AuthnetValidation lambda writes into
        /// its parameter set. AuthnetValidationForm lists it in DataFields and renders it through
        /// {{AuthnetSummary}}. The lambda leaves it untouched when MerchantDetails returns null.
        /// </summary>
        [DoNotEncode]
        [DataField]
        public string AuthnetSummary
        {
            get;
            set;
        }

        /// <summary>
        /// Filled by the AuthnetValidation lambda from the subscription-list check.
        /// AuthnetValidationForm shows it under its Subscriptions heading, and it is left untouched
        /// when that check returns null.
        /// </summary>
        [DoNotEncode]
        [DataField]
        public string AuthnetSubscriptionSummary
        {
            get;
            set;
        }
        
        /// <summary>
        /// Shown on each row of the Allocate Refund inline list in ResolveForm as the amount the
        /// original payment applied to that invoice, beside the editable AmountToApply for the same
        /// invoice.
        /// </summary>
        [DataField]
        public decimal UnresolvedTransactionRefInvoiceAmountForPayment { get; set; }

        /// <summary>
        /// Edited per invoice row in the Allocate Refund list, where negatives and two decimal
        /// places are allowed. DoResolve ignores the sign the user types and sends the negative of
        /// the absolute value, so both 40 and -40 reach MarkAsResolved as -40.
        /// </summary>
        [DataField]
        public decimal AmountToApply { get; set; }

        /// <summary>
        /// Drives two things. The Allocate Refund fieldset in ResolveForm shows only while this is
        /// true. DoResolve builds its per-invoice allocation dictionary only when this is true and
        /// ReferenceInvoices is present; otherwise MarkAsResolved receives null for the allocation.
        /// </summary>
        [DataField]
        public bool ShowManualAllocation { get; set; }

        /// <summary>
        /// When true, ResolveForm shows the red payment-profile warning and the Update Payment
        /// Profile and replenish buttons, and disables the ReRunPayment checkbox. DoResolve
        /// forwards the flag to MarkAsResolved, with false when it is absent.
        /// </summary>
        [DataField]
        public bool ExternalPaymentProfileLogIsError { get; set; }

        /// <summary>
        /// Invoices of the linked original payment. ResolveForm lists their numbers in the
        /// linked-payment fieldset and edits their AmountToApply in the Allocate Refund inline
        /// list. DoResolve reads them back as Invoice.Full items.
        /// </summary>
        [DataField]
        public List<Invoice.Full> ReferenceInvoices { get; set; }

        /// <summary>
        /// Shown in ResolveForm both in the returned-transaction details and, followed by Subtype,
        /// in the Original Payment Method Details.
        /// </summary>
        [DataField]
        public string TypeOfPayment { get; set; }

        [DataField]
        public string RelatedInvoices { get; set; }

        [DataField]
        public string PaymentProfileInfo { get; set; }

        /// <summary>
        /// Marked [Disabled]. ResolveForm's checkbox for it is also disabled whenever the
        /// AlwaysTrue value is true, so the user sees the reversal option but cannot change it
        /// there.
        /// </summary>
        [DataField]
        [Disabled]
        public bool ApplyRefundToInvoices { get; set; }

        /// <summary>
        /// The NiceName repeats the label of the ReRunPayment checkbox in ResolveForm. That
        /// template shows AuthorizedAmount as money and appends a red note while
        /// ExternalPaymentProfileLogIsError is true. DoResolve reads this flag with a default of
        /// false.
        /// </summary>
        [DataField]
        [NiceName("Re-run the above payment method for amount reversed [{{money AuthorizedAmount}}] {{#if ExternalPaymentProfileLogIsError}}<font color=\"red\">Payment Method Errors must be resolved before re-running payment</font>{{/if}}")]
        public bool ReRunPayment { get; set; }

        /// <summary>
        /// Receives the HTML list that JsonPretty builds from RawDetails. [DoNotEncode] lets
        /// JsonPrettyForm render that markup through {{JsonList}} instead of showing the tags as
        /// text.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string JsonList { get; set; }

        /// <summary>
        /// Listed in the DataFields of ResolveForm and UnresolvedForm. DoResolve passes it to
        /// MarkAsResolved as a string, or as null when the value is absent.
        /// </summary>
        [DataField]
        [NiceName("Current Status")]
        public string CurrentLogStatus { get; set; }

        /// <summary>
        /// Read by TransactionDetailTemplate for the closing green Transaction Submitted row, which
        /// formats it with the template's date helper and m/d/Y h:i:sa.
        /// </summary>
        [DataField]
        [ManagedDateTime]
        public DateTime SubmittedOn { get; set; }

        [DataField]
        public DateTime OccuredOn { get; set; }
        //////////////////////////////////////////////////////////////////////////////////////
        /// APP Properties
        //////////////////////////////////////////////////////////////////////////////////////

        public StateConfiguration AuthnetValidation
        {
            get
            {
                var state = new StateConfiguration()
                {
                    Command = "AuthnetValidation",
                    LayoutCommand = "AuthnetValidationForm",
                    Label = LabelConfiguration.TextAndIcon("Test Authnet Connection", "tw-icon-chain"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Each of the two lookups is rendered only when it returns non-null, so a
                        // null merchant response does not stop the subscription check from filling
                        // its own field. The same parameter set p is returned with whatever was
                        // added to it.
                        getMerchantDetailsResponse merchantResponse = AuthNetConfig.MerchantDetails();
                        if (merchantResponse != null)
                        {
                            string DumpOut = ObjectDumper.Dump(merchantResponse);
                            // The dump uses spaces for indentation. Turning them into &nbsp; keeps
                            // that indentation once the text is rendered as HTML. The target
                            // fields are [DoNotEncode] so the entities render.
                            DumpOut = DumpOut.Replace(" ", "&nbsp;");
                            p["AuthnetSummary"] = DumpOut;
                        }
                        // The subscription check runs whether or not the merchant response was
                        // null. Its dump gets the same space-to-&nbsp; replacement as the merchant
                        // dump, done here in a single expression.
                        ARBGetSubscriptionListResponse authnetCheckSubscriptionsResponse = SubscriptionActions.GetSubscriptionListTest();
                        if (authnetCheckSubscriptionsResponse != null)
                        {
                            p["AuthnetSubscriptionSummary"] = ObjectDumper.Dump(authnetCheckSubscriptionsResponse).Replace(" ", "&nbsp;"); 
                        }
                        return p;
                    })
                };
                return state;
            }
        }

        public StateConfiguration ResolveConfirmation
        {
            get
            {
                // Defines only a command, a layout command and an empty text-and-icon label.
                // Unlike most states in this view, it sets no Method.
                var state = new StateConfiguration()
                {
                    Command = "ResolveConfirmation",
                    LayoutCommand = "ResolveConfirmationForm",
                    Label = LabelConfiguration.TextAndIcon("", "")
                };
                return state;
            }
        }

        public StateConfiguration SelectDifferentPaymentMethod
        {
            get
            {
                // The lambda wraps the incoming parameter set in an anonymous object under the
                // name p instead of returning it directly. Its layout,
                // SelectDifferentPaymentMethodForm, holds a single static template field and a
                // Close action.
                var state = new StateConfiguration()
                {
                    Command = "SelectDifferentPaymentMethod",
                    LayoutCommand = "SelectDifferentPaymentMethodForm",
                    Label = LabelConfiguration.TextAndIcon("Select Different Payment", "tw-icon-refresh"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return new { p };
                    }),
                };
                return state;
            }
        }

        public StateConfiguration AuthnetUtilities
        {
            get
            {
                // Its lambda returns the parameters wrapped as p, the same shape
                // SelectDifferentPaymentMethod returns. The form it opens, AuthnetUtilitiesForm,
                // supplies the utility buttons.
                var state = new StateConfiguration()
                {
                    Command = "AuthnetUtilities",
                    LayoutCommand = "AuthnetUtilitiesForm",
                    Label = LabelConfiguration.TextAndIcon("Authorize.net Utilities", "tw-icon-advanced"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return new { p };
                    })
                };
                return state;
            }
        }

        public StateConfiguration GetTransactionDetails
        {
            get
            {
                // The lambda returns a fixed object whose CallProperty is "value". The transaction
                // lookup itself runs when the user enters an ExternalTransactionID in
                // GetTransactionDetailsForm and presses the DoGetTransactionDetails action.
                var state = new StateConfiguration()
                {
                    Command = "GetTransactionDetails",
                    LayoutCommand = "GetTransactionDetailsForm",
                    Label = LabelConfiguration.TextAndIcon("Get Transaction Details", "tw-icon-proceed"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        string CallProperty = "value";

                        return new { CallProperty };
                    })
                };
                return state;
            }
        }

        public StateConfiguration NonJalmeVo
        {

            get
            {
                // Loads its rows through TransactionDetail.App.GetNonJalmeVo, found by method
                // name, and renders them with NonJalmeVoForm, which starts from a fresh
                // UnresolvedForm.
                var state = new StateConfiguration()
                {
                    Command = "NonJalmeVo",
                    LayoutCommand = "NonJalmeVoForm",
                    Label = LabelConfiguration.TextAndIcon("Non-JalmeVo", "tw-icon-money"),
                    OperatingOnTypes = new List<Type>() { typeof(TransactionDetail) },
                    Method = MethodConfiguration.MethodInvoke(typeof(TransactionDetail.App), "GetNonJalmeVo")
                };
                return state;
            }
        }

        public StateConfiguration JsonPretty
        {
            get
            {
                var state = new StateConfiguration()
                {
                    Command = "JsonPretty",
                    LayoutCommand = "JsonPrettyForm",
                    Label = LabelConfiguration.EmptyLabel(),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {

                        // RawDetails is read from the incoming parameters with a null default.
                        // FlattenJsonToHtmlList turns it into the HTML list returned as JsonList,
                        // the one value JsonPrettyForm binds.
                        string rawDetails = p.GetValueOr<string>("RawDetails", null);
                        var x = TextHelper.FlattenJsonToHtmlList(rawDetails);
                        return new
                        {

                            JsonList = x
                        };
                    })
                };
                return state;
            }
        }

        public StateConfiguration Resolve
        {
            get
            {
                // Opens ResolveForm with the data returned by
                // TransactionDetail.App.GetForResolution. OperatingOnTypes names
                // ExternalPaymentProfile here, while Unresolved and NonJalmeVo name
                // TransactionDetail.
                var state = new StateConfiguration()
                {
                    Command = "Resolve",
                    LayoutCommand = "ResolveForm",
                    Label = LabelConfiguration.TextAndIcon("Resolve Payment...", "tw-icon-check"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    OperatingOnTypes = new List<Type>() { typeof(ExternalPaymentProfile) },
                    Method = MethodConfiguration.MethodInvoke(typeof(TransactionDetail.App), "GetForResolution")
                };
                return state;
            }
        }

        public StateConfiguration UnresolvedWidget
        {
            get
            {
                // Unresolved builds a new StateConfiguration on each read, so renaming Command and
                // LayoutCommand here changes only this copy. Label, method and operating types
                // stay those of Unresolved, so the widget loads its rows through the same
                // GetUnresolved call.
                var state = Unresolved;
                state.Command = "UnresolvedWidget";
                state.LayoutCommand = "UnresolvedWidgetForm";
                return state;
            }
        }

        public StateConfiguration Unresolved
        {
            get
            {
                // Loads rows through TransactionDetail.App.GetUnresolved and shows them in
                // UnresolvedForm. UnresolvedWidget reuses this whole definition and only renames
                // the commands.
                var state = new StateConfiguration()
                {
                    Command = "Unresolved",
                    LayoutCommand = "UnresolvedForm",
                    Label = LabelConfiguration.TextAndIcon("Unresolved Transactions", "tw-icon-download"),
                    OperatingOnTypes = new List<Type>() { typeof(TransactionDetail) },
                    Method = MethodConfiguration.MethodInvoke(typeof(TransactionDetail.App), "GetUnresolved")
                };
                return state;
            }
        }

        public StateConfiguration AuthnetPaymentStatus
        {
            get
            {
                // Feeds AuthnetPaymentStatusForm with what TransactionDetail.App.GetConsolidated
                // returns. AdjustEditForm places this state as the first tab, Transaction Status,
                // of the edit form.
                var state = new StateConfiguration()
                {
                    Command = "AuthnetPaymentStatus",
                    LayoutCommand = "AuthnetPaymentStatusForm",
                    Label = LabelConfiguration.TextAndIcon("Payment Status", "tw-icon-payment"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof(TransactionDetail.App), "GetConsolidated")
                };
                return state;
            }
        }

        public ActionConfiguration TestCreateClientFamilyRecord
        {
            get
            {
                // The lambda ignores its parameters and returns whatever
                // Family.App.GetClientFamily returns. AuthnetUtilitiesForm exposes it as a button.
                var action = new ActionConfiguration()
                {
                    Command = "TestCreateClientFamilyRecord",
                    Label = LabelConfiguration.TextAndIcon("Create Client Family", "tw-icon-automatic"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return Family.App.GetClientFamily();
                    })
                };
                return action;
            }
        }

        public ActionConfiguration UpdateAuthnetTransactionStatus
        {
            get
            {
                // Runs Payment.App.UpdateAuthnetTransactionStatus, found by method name, under the
                // label Run System Work. It is one of the buttons on AuthnetUtilitiesForm.
                var action = new ActionConfiguration()
                {
                    Command = "UpdateAuthnetTransactionStatus",
                    Label = LabelConfiguration.TextAndIcon("Run System Work", "tw-icon-advanced"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "UpdateAuthnetTransactionStatus")
                };
                return action;
            }
        }

        public ActionConfiguration DoGetTransactionDetails
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "DoGetTransactionDetails",
                    Label = LabelConfiguration.TextAndIcon("Get Details", "tw-icon-user-secret"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The ID comes from the ExternalTransactionID field of
                        // GetTransactionDetailsForm. When it is absent the empty string is passed
                        // on, and ReconcileAuthnetTransaction's result is returned unchanged.
                        // Reconcile reaches the same App method by name for a selected grid row.
                        string identifierFromView = p.GetValueOr<string>("ExternalTransactionID", "");
                        return TransactionDetail.App.ReconcileAuthnetTransaction(identifierFromView);
                    })
                };
                return action;
            }
        }

        public ActionConfiguration DoLiterallyJustResolve
        {
            get
            {
                // Calls LiterallyJustMarkAsResolved on one or more selected rows and, unlike
                // DoResolve, reads nothing from ResolveForm. UnresolvedForm adds it to its toolbar
                // only for JalmeVo admins.
                var action = new ActionConfiguration()
                {
                    Command = "DoLiterallyJustResolve",
                    Label = LabelConfiguration.TextAndIcon("Ignore (mark Resolved)", "tw-icon-mark-complete-bulk"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Method = MethodConfiguration.MethodInvoke(typeof(TransactionDetail.App), "LiterallyJustMarkAsResolved"),
                    OperatingOnTypes = new List<Type>() { typeof(TransactionDetail) },
                    CausesDataChange = true
                };
                return action;
            }
        }

        public ActionConfiguration DoResolve
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "DoResolve",
                    Label = LabelConfiguration.TextAndIcon("Resolve Transaction", "tw-icon-check"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Every input is read with a default, so a missing value arrives as
                        // Guid.Empty, false or null rather than raising an error, and
                        // MarkAsResolved receives those defaults as they are. Confirmed stays a
                        // nullable bool, which keeps "not sent" apart from false.
                        var TransactionDetailID = p.GetValueOr<Guid>("TransactionDetailID", Guid.Empty);
                        var ReRunPayment = p.GetValueOr<bool>("ReRunPayment", false);
                        var CurrentLogStatus = p.GetValueOr<string>("CurrentLogStatus", null);
                        var PaymentID = p.GetValueOr<Guid>("PaymentID", Guid.Empty);
                        var Confirmed = p.GetValueOr<bool?>("Confirmed", null);
                        var ExternalPaymentProfileID = p.GetValueOr<Guid>("ExternalPaymentProfileID", Guid.Empty);
                        var ExternalPaymentProfileLogIsError = p.GetValueOr<bool>("ExternalPaymentProfileLogIsError", false);

                        Dictionary<Guid, decimal> ManualAllocationInvoicesList = null; // When the refund includes multple invoices and Manual Allocation is on
                        // When this yields null, no allocation is built even if
                        // ShowManualAllocation is true, and MarkAsResolved receives a null
                        // dictionary.
                        var ReferenceInvoices = p.GetValueAsListOrNullNoArrayList<Invoice.Full>("ReferenceInvoices");
                        if (ReferenceInvoices != null)
                        {
                            // Example: rows A with 30.00 and B with -12.50 give the dictionary A →
                            // -30.00 and B → -12.50, and a 0 stays 0. Keys are InvoiceID, so
                            // ToDictionary throws ArgumentException if two rows carry the same
                            // invoice.
                            if (p.GetValueOr<bool>("ShowManualAllocation", false))
                            {
                                // Convert InvoiceIDs and Amounts to Dictionary
                                ManualAllocationInvoicesList = ReferenceInvoices
                                    .Select(x => new KeyValuePair<Guid, decimal>(x.InvoiceID, Math.Abs(x.AmountToApply) * (-1)))
                                    .ToDictionary(x => x.Key, x => x.Value);
                            }
                        }

                        // All eight values go to MarkAsResolved by position, so this argument
                        // order has to stay in step with that method's parameter list. Its result
                        // is the action's output, and the action also sets Close = true.
                        var result = TransactionDetail.App.MarkAsResolved
                        (
                            TransactionDetailID,
                            ReRunPayment,
                            PaymentID,
                            CurrentLogStatus,
                            ExternalPaymentProfileID,
                            Confirmed,
                            ExternalPaymentProfileLogIsError,
                            ManualAllocationInvoicesList
                        );

                        return result;
                    }),
                    OperatingOnTypes = new List<Type>() { typeof(TransactionDetail) },
                    CausesDataChange = true
                };
                return action;
            }
        }

        public ActionConfiguration DoResolveGrid
        {
            get
            {
                // DoResolve returns a new ActionConfiguration on each read, so these changes leave
                // DoResolve itself intact. The copy keeps DoResolve's lambda, operating types,
                // Close and CausesDataChange. Only the command, selection mode and label change,
                // and the label and icon become the same as DoLiterallyJustResolve's.
                var action = DoResolve;
                action.Command = "DoResolveGrid";
                action.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                action.Label = LabelConfiguration.TextAndIcon("Ignore (mark Resolved)", "tw-icon-mark-complete-bulk");
                action.CanAcceptSelectAll = false; // Don't allow actions for a large number.
                return action;
            }
        }

        public ActionConfiguration Reconcile
        {
            get
            {
                // Calls TransactionDetail.App.ReconcileAuthnetTransaction by name for a selected
                // row. UnresolvedForm (for admins), AdjustGridForm and AdjustEditForm all add it
                // to their top toolbars.
                var action = new ActionConfiguration()
                {
                    Command = "Reconcile",
                    Label = LabelConfiguration.TextAndIcon("Get Latest from Authorize.net", "tw-icon-refresh"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.MethodInvoke(typeof(TransactionDetail.App), "ReconcileAuthnetTransaction")
                };
                return action;
            }
        }

        public LayoutConfiguration AuthnetValidationForm
        {
            get
            {
                // This text is built when the layout is requested, from the current AuthNetConfig
                // and AuthNetConfigJalmeVo values. It is not built when the button is pressed.
                var DumpOut = "<h3>Config Summary:</h3>";

                // Each block appends label-value pairs as HTML separated by <br /> tags.
                // String.Format uses each value's default text, so the boolean settings appear as
                // True or False.
                DumpOut += String.Format(
"<strong>IsTestingSite:</strong> {0}<br />\r\n<strong>TestMode:</strong> {1}<br />\r\n",
                AuthNetConfig.IsTestingSite,
                AuthNetConfig.TestMode);

                DumpOut += String.Format(
"<h3>Client</h3><strong>ApiLogin:</strong> {0}<br />\r\n<strong>AllowCreditCards:</strong> {1}<br />\r\n",
                AuthNetConfig.ApiLogin,
                AuthNetConfig.AllowCreditCards);

                DumpOut += String.Format(
"<strong>AllowEChecks:</strong> {0}<br />\r\n<strong>AllowRecurBilling:</strong> {1}<br />\r\n<strong>AVSLevel:</strong> {2}\r\n<br />\r\n<strong>HasAuthorizeNET:</strong> {3}\r\n",
                AuthNetConfig.AllowEChecks,
                AuthNetConfig.AllowRecurBilling,
                AuthNetConfig.AVSLevel,
                AuthNetConfig.HasAuthorizeNET);

                // The JalmeVo block repeats the client's ApiLogin, card, eCheck, recurring-billing
                // and AVS settings. IsTestingSite, TestMode and HasAuthorizeNET are shown only
                // once, from AuthNetConfig.
                DumpOut += String.Format(
"<h3>JalmeVo</h3>\r\n<strong>ApiLogin:</strong> {0}<br />\r\n<strong>AllowCreditCards:</strong> {1}<br />\r\n",
                AuthNetConfigJalmeVo.ApiLogin,
                AuthNetConfigJalmeVo.AllowCreditCards);

                DumpOut += String.Format(
"<strong>AllowEChecks:</strong> {0}<br />\r\n<strong>AllowRecurBilling:</strong> {1}<br />\r\n<strong>AVSLevel:</strong> {2}\r\n",
                AuthNetConfigJalmeVo.AllowEChecks,
                AuthNetConfigJalmeVo.AllowRecurBilling,
                AuthNetConfigJalmeVo.AVSLevel);

                // DumpOut is baked into a template field as literal HTML. {{AuthnetSummary}} and
                // {{AuthnetSubscriptionSummary}} are bound by name to the two DataFields that the
                // AuthnetValidation lambda fills.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "AuthnetValidationForm",
                    Label = LabelConfiguration.TextOnly("Authnet Validation"),
                    DataFields = new List<string>() { "AuthnetSummary", "AuthnetSubscriptionSummary" },
                    TopToolbar = new List<ToolbarItemConfiguration>() 
                    { 
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h1>Merchant Details</h1>"),
                        FieldConfiguration.TemplateField(DumpOut),
                        FieldConfiguration.TemplateField("<hr>"),
                        FieldConfiguration.TemplateField("{{AuthnetSummary}}"),
                        FieldConfiguration.TemplateField("<hr>"),
                        FieldConfiguration.TemplateField("<h1>Subscriptions?</h1>{{AuthnetSubscriptionSummary}}")
                    }

                };
                return layout;
            }
        }

        public LayoutConfiguration SelectDifferentPaymentMethodForm
        {
            get
            {
                // Holds a single static template and a Close action, with no DataFields.
                // SelectDifferentPaymentMethod names this layout through its LayoutCommand.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "SelectDifferentPaymentMethodForm",
                    Label = LabelConfiguration.TextOnly("Select Different Saved Payment Method"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("Placeholder")
                    }

                };
                return layout;
            }
        }

        public LayoutConfiguration AuthnetUtilitiesForm
        {
            get
            {
                // Each Button string names a member of this view. GetTransactionDetails and
                // AuthnetValidation are states, RunBatch is a view link that opens PaymentView in
                // a window, and UpdateAuthnetTransactionStatus and TestCreateClientFamilyRecord
                // are actions.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "AuthnetUtilitiesForm",
                    Label = LabelConfiguration.TextOnly("Authorize.net Utilities"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Button("GetTransactionDetails"),
                        FieldConfiguration.Button("RunBatch"),
                        FieldConfiguration.Button("UpdateAuthnetTransactionStatus"),
                        FieldConfiguration.Button("AuthnetValidation"),
                        FieldConfiguration.Button("TestCreateClientFamilyRecord")
                    }

                };
                return layout;
            }
        }

        public LayoutConfiguration GetTransactionDetailsForm
        {
            get
            {
                // Collects a single ExternalTransactionID. The DoGetTransactionDetails toolbar
                // action reads that field from the form's values and passes it to
                // ReconcileAuthnetTransaction.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "GetTransactionDetailsForm",
                    DataFields = new List<string>()
                    {
                        "ExternalTransactionID",
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("DoGetTransactionDetails")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("ExternalTransactionID")
                    }
                };
                return layout;
            }
        }

        public LayoutConfiguration JsonPrettyForm
        {
            get
            {
                // Has no label or toolbar and renders only JsonList. AdjustEditForm embeds it as
                // the Json subview inside the collapsed Raw Details Formated fieldset of the edit
                // form.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "JsonPrettyForm",
                    DataFields = new List<string>()
                    {
                        "JsonList",
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("{{JsonList}}"),
                    }
                };
                return layout;
            }
        }

        public LayoutConfiguration ResolveForm
        {
            get
            {
                // Stacks five parts: the returned transaction, the linked original payment, the
                // refund allocation, the original payment method, and then the two checkboxes with
                // the DoResolve button. Templates and show, hide or disable rules read values by
                // name, and each value they read appears in DataFields. IgnoreDirty is set and
                // ListenForDataChanges is on.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "ResolveForm",
                    Label = LabelConfiguration.TextOnly("Resolve Payment"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    ListenForDataChanges = true,
                    DataFields = new List<string>()
                    {
                        "TransactionDetailID",
                        "InvoiceIDs",
                        "InvoiceNumber",
                        "RelatedInvoices",
                        "Invoices",
                        "InvoiceID",
                        "ExternalPaymentProfileTitle",
                        "ExternalPaymentProfileID",
                        "ReRunPayment",
                        "ExternalReferenceTransactionID",
                        "CurrentStatus",
                        "AuthorizedAmount",
                        "SettledAmount",
                        "SubmitDateTime",
                        "CurrentLogStatus",
                        "ExternalAccountName",
                        "ResponseCode",
                        "TypeOfPayment",
                        "ReferenceExternalAccountName",
                        "ReferenceSubmitDateTime",
                        "ReferenceSettledAmount",
                        "ReferenceTypeOfPayment",
                        "ReferenceInvoices",
                        "HasReferenceInvoices",
                        "ExternalReferenceTransactionDetailID",
                        "ExternalPaymentProfileLogStatus",
                        "Nickname",
                        "QuickIdentifier",
                        "Subtype",
                        "ShowReplenishFundsButton",
                        "PaymentID",
                        "ReferencePaymentID",
                        "ExternalPaymentProfileLogIsError",
                        "ApplyRefundToInvoices",
                        "AlwaysTrue",
                        "ShowManualAllocation"
                    },
                    IgnoreDirty = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new FieldSetConfiguration()
                        {
                            // The returned-transaction template labels a transaction "Outside
                            // JalmeVo" when PaymentID is empty, and a negative SettledAmount shows
                            // in red with a minus sign.
                            Collapsed = false,
                            Collapsible = true,
                            Label = LabelConfiguration.TextOnly("Details of the returned transaction"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("\r\n                                    <ul>\r\n                                        <li><strong>Name: </strong>{{ExternalAccountName}}</li>\r\n                                        <li><strong>Date: </strong>{{date SubmitDateTime \"m/d/Y h:i:sa\"}}</li>\r\n                                        <li><strong>Amount: </strong>{{#lt SettledAmount 0}}<font color=\"red\">-{{/lt}}{{money SettledAmount}}{{#lt SettledAmount 0}}</font>{{/lt}}</li>\r\n                                        <li><strong>Reason: </strong>{{ResponseCode}}</li>\r\n                                        <li><strong>Payment Type: </strong>{{TypeOfPayment}}</li>\r\n                                        <li><strong>Transaction Created By: </strong>{{#empty PaymentID}}Outside JalmeVo{{/empty}}{{#notEmpty PaymentID}}JalmeVo{{/notEmpty}}</li>\r\n                                    </ul>\r\n                                "),
                                FieldConfiguration.Button("Edit")
                                    .WithCssClass("tw-pointer btn btn-app tw-nice-button btn-minier btn-primary")
                                    .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                                    .WithLabel(LabelConfiguration.TextOnly("View Details"))
                            }
                        },
                        new FieldSetConfiguration()
                        {
                            Collapsible = true,
                            Collapsed = true,
                            Label = LabelConfiguration.TextOnly("Item is linked to an original payment"),
                            DataAwareness = new DataAwareChangeConfiguration()
                            {
                                Type = DataAwareChangeTypeEnum.HideFormWhenEmpty,
                                PropertyName = "ExternalReferenceTransactionDetailID"
                            },
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("\r\n                                    <ul>\r\n                                        <li><strong>Name: </strong>{{ReferenceExternalAccountName}}</li>\r\n                                        <li><strong>Date: </strong>{{date ReferenceSubmitDateTime \"m/d/Y h:i:sa\"}}</li>\r\n                                        <li><strong>Amount: </strong>{{money ReferenceSettledAmount}}</li>\r\n                                        <li><strong>Invoices: </strong>{{#equal HasReferenceInvoices false}}No Invoices found for Transaction{{/equal}}</li>\r\n                                        <ul>\r\n                                            {{#each ReferenceInvoices}}\r\n                                                <li>{{InvoiceNumber}}</li>\r\n                                            {{/each}}\r\n                                        </ul>\r\n                                        <li><strong>Payment Type: </strong>{{ReferenceTypeOfPayment}}</li>\r\n                                        <li><strong>Transaction Created By: </strong>{{#empty ReferencePaymentID}}Outside JalmeVo{{/empty}}{{#notEmpty ReferencePaymentID}}JalmeVo{{/notEmpty}}</li>\r\n                                    </ul>\r\n                                "),
                                FieldConfiguration.Button("EditReference")
                                    .WithCssClass("tw-pointer btn btn-app tw-nice-button btn-minier btn-primary")
                                    .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                                    .WithLabel(LabelConfiguration.TextOnly("View Details"))
                            }
                        },
                        new FieldSetConfiguration()
                        {
                            Collapsed = false,
                            Collapsible = false,
                            Label = LabelConfiguration.TextOnly("Allocate Refund"),
                            DataAwareness = new DataAwareChangeConfiguration()
                            {
                                PropertyName = "ShowManualAllocation",
                                Value = true,
                                Type = DataAwareChangeTypeEnum.ShowOnlyWhenValue
                            },
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField(@"<p>Because the returned transaction's amount ({{money SettledAmount}}) does not match the original payment amount and the original payment ({{money ReferenceSettledAmount}}) spans more than one invoice, please specify which invoices should receive refund amounts.</p>"),
                                new InlineListConfiguration()
                                {
                                    PropertyName = "ReferenceInvoices",
                                    Items = new List<LayoutFieldConfiguration>()
                                    {
                                        new FH(new FFH()
                                        {
                                            FieldConfiguration.TemplateField("Invoice: {{InvoiceNumber}}"),
                                            FieldConfiguration.TemplateField("Amount Applied from original payment: {{money UnresolvedTransactionRefInvoiceAmountForPayment}}"),
                                            FieldConfiguration.NumberField("AmountToApply", "Amount To Apply", new NumberFieldConfiguration() { AllowNegatives = true, AllowDecimals = true, DecimalPrecision = 2 })
                                        })
                                    }
                                }
                            }
                        },
                        new FieldSetConfiguration()
                        {
                            Collapsed = false,
                            Collapsible = true,
                            Label = LabelConfiguration.TextOnly("Original Payment Method Details"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("<font color=\"red\"><i class=\"icon-warning\"/> Payment Profile is in error. Please resolve the issue before continuing!</font>")
                                    .WithDataAwareness(new DataAwareChangeConfiguration()
                                    {
                                        Type = DataAwareChangeTypeEnum.ShowOnlyWhenValue,
                                        Value = true,
                                        PropertyName = "ExternalPaymentProfileLogIsError"
                                    }),
                                FieldConfiguration.TemplateField("\r\n                                    <ul>\r\n                                        <li><strong>Type: </strong>{{TypeOfPayment}} {{Subtype}}</li>\r\n                                        {{#notEmpty Nickname}}<li><strong>Nickname: </strong>{{Nickname}}</li>{{/notEmpty}}\r\n                                        <li><strong>Last 4: </strong>{{QuickIdentifier}}</li>\r\n                                        <li><strong>Current Status: </strong>{{ExternalPaymentProfileLogStatus}}</li>\r\n                                    </ul>\r\n                                "),
                                new FH(new FFH()
                                {
                                    FieldConfiguration.Button("EditExternalPaymentProfile")
                                        .WithCssClass("tw-pointer btn btn-app tw-nice-button btn-minier btn-primary")
                                        .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                                        .WithLabel(LabelConfiguration.TextOnly("Update Payment Profile")),
                                    FieldConfiguration.Button("ReplenishFunds")
                                        .WithDataAwareness(new DataAwareChangeConfiguration()
                                        {
                                            Type = DataAwareChangeTypeEnum.ShowOnlyWhenValue,
                                            Value = true,
                                            PropertyName = "ShowReplenishFundsButton"
                                        })
                                        .WithCssClass("tw-pointer btn btn-app tw-nice-button btn-minier btn-primary")
                                        .WithLabel(LabelConfiguration.TextOnly("Confirm Replenish Funds"))
                                })
                                    .WithDataAwareness(new DataAwareChangeConfiguration()
                                    {
                                        Type = DataAwareChangeTypeEnum.ShowOnlyWhenValue,
                                        Value = true,
                                        PropertyName = "ExternalPaymentProfileLogIsError"
                                    })
                                    .WithCssClass("tw-template col-sm-null")
                            }
                        },
                        FieldConfiguration.CheckBox("ApplyRefundToInvoices", "Reverse the original payment applied to invoice(s)")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                Type = DataAwareChangeTypeEnum.DisableFormWhenValue,
                                PropertyName = "AlwaysTrue",
                                Value = true
                            }),
                        FieldConfiguration.CheckBox("ReRunPayment", "Re-run the above payment method for amount reversed [{{money AuthorizedAmount}}] {{#if ExternalPaymentProfileLogIsError}}<font color=\"red\">Payment Method Errors must be resolved before re-running payment</font>{{/if}}")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                Type = DataAwareChangeTypeEnum.DisableFormWhenValue,
                                Value = true,
                                PropertyName = "ExternalPaymentProfileLogIsError"
                            }),
                        FieldConfiguration.Button("DoResolve")
                    }

                };
                return layout;
            }
        }

        public LayoutConfiguration NonJalmeVoForm
        {
            get
            {
                // UnresolvedForm builds a new layout on each read, so these edits do not reach the
                // Unresolved grid. The copy keeps the Unresolved filters, Search and paging, then
                // gains a new label, explanatory text above the grid and a Resolved filter.
                LayoutConfiguration layout = this.UnresolvedForm;
                layout.LayoutCommand = "NonJalmeVoForm";
                layout.DataFields.Add("Debris");
                layout.Label = LabelConfiguration.TextOnly("Non-JalmeVo Transactions");
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("Transactions listed in this grid were found while reconciling transactions from Authorize.NET but do not exist in JalmeVo. This table is provided for informational purposes."));
                // The Resolved filter is appended after everything UnresolvedForm put on the
                // toolbar, including Search and, for admins, the Reconcile and Ignore actions.
                layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(YesNoPickList), "Resolved", PrimitiveType.Boolean, "Resolved?", 200, true, false, false, true));
                layout.TopToolbar.RemoveBy("Resolve"); // no need for resolve on this table.
                // GetFirstGrid finds the grid that UnresolvedForm created. After the text inserted
                // at index 0, that grid is the second item, and assigning AdvancedGrid gives it a
                // freshly built column list.
                GridConfiguration grid = layout.Items.GetFirstGrid();
                grid.ColumnSetup = AdvancedGrid;
                return layout;
            }
        }

        public LayoutConfiguration UnresolvedWidgetForm
        {
            get
            {
                // Starts from a fresh UnresolvedForm and strips it down for the dashboard: no top
                // or bottom toolbar, the short SimplifiedGrid columns, no select-all, no
                // checkmarks, and an empty-grid message.
                var layout = this.UnresolvedForm;
                layout.LayoutCommand = "UnresolvedWidgetForm";
                layout.CssClass = "tw-grid-format-entire-widget-outermost-container tw-declined-payments-widget-outermost-container tw-dashboard-widget-outermost-container";
                layout.TopToolbar = null;
                // If GetFirstGrid returns null, a blank grid is used so the assignments below
                // still have a target. That blank grid lacks the Edit double-click that the
                // UnresolvedForm grid sets.
                GridConfiguration grid = layout.Items.GetFirstGrid() ?? new GridConfiguration();
                grid.ColumnSetup = SimplifiedGrid;
                grid.EmptyTemplate = "No Unresolved Transactions";
                grid.DontAllowSelectAll = true;
                grid.HideCheckmarks = true;
                // Items are replaced wholesale by one box that holds a button leading to the full
                // Unresolved state and the grid. The box hides while TransactionDetailID is empty.
                // Its label shows a red warning icon when TransactionDetailID has a value and a
                // green check when it is empty.
                layout.Items = new List<LayoutFieldConfiguration>{
                    new BoxFormConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("<i class=" + 
                                    "{{#notEmpty TransactionDetailID}}'icon-exclamation-triangle' style='color: red'{{/notEmpty}}"+
                                    "{{#empty TransactionDetailID}}'icon-check-square-o' style='color: green'{{/empty}}"+
                                " ></i> Unresolved Transactions"
                        ),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Button("Unresolved", LabelConfiguration.Html(@"<span class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-danger"">Go to Transaction Resolution Table</span>")),
                            grid
                        },
                        DataAwareness = new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.HideFormWhenEmpty,
                            PropertyName = "TransactionDetailID"
                        }
                    }
                };
                // BottomToolbar is cleared after Items are rebuilt, which also removes the paging
                // control that UnresolvedForm had set.
                layout.BottomToolbar = null;
                return layout;
            }
        }

        public LayoutConfiguration UnresolvedForm
        {
            get
            {
                // Edit, the three picklist filters, ViewBatch and Search go to every user. The
                // Debris picklist passes "false" as an extra final argument, which the Debris
                // filter in AdjustGridForm does not.
                var toolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("Edit"),
                    ToolbarItemConfiguration.Picklist(typeof(TransactionDetailTransactionTypePickList), "TransactionType", PrimitiveType.String, "Transaction Type", 100),
                    ToolbarItemConfiguration.Picklist(typeof(TransactionDetailCurrentStatusPickList), "CurrentStatus", PrimitiveType.String, "Current Status", 100),
                    ToolbarItemConfiguration.Picklist(typeof(YesNoPickList), "Debris", PrimitiveType.Boolean, "Show Debris?", 200, true, false, false, true, "false"),
                    ToolbarItemConfiguration.Action("ViewBatch"),
                    ToolbarItemConfiguration.Search,
                };

                // Resolve, Reconcile and Ignore are appended only for JalmeVo admins. Other users
                // get the same grid with filters, Edit and View Batch only.
                if(PermissionHelper.CurrentUserIsJalmeVoAdmin()){
                    // The three admin entries point at the Resolve state, Reconcile and
                    // DoLiterallyJustResolve defined above, looked up by these names. Each is
                    // relabelled here with an <em> label.
                    toolbar.Add(ToolbarItemConfiguration.Action("Resolve")
                        .WithLabel(LabelConfiguration.TextAndIcon("<em>Resolve Payment...</em>", "tw-icon-check")));
                    toolbar.Add(ToolbarItemConfiguration.Action("Reconcile")
                        .WithLabel(LabelConfiguration.TextAndIcon("<em>Get Latest from Authorize.net</em>", "tw-icon-refresh")));
                    toolbar.Add(ToolbarItemConfiguration.Action("DoLiterallyJustResolve")
                        .WithLabel(LabelConfiguration.TextAndIcon("<em>Ignore (mark Resolved)</em>", "tw-icon-mark-complete-bulk")));
                }

                // Rows are sorted newest first by SubmitDateTime and paged by
                // PagingConfiguration.DefaultOn. Double-clicking a row runs Edit, which this view
                // relabels View.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "UnresolvedForm",
                    Label = LabelConfiguration.TextOnly("Unresolved Transactions"),
                    TopToolbar = toolbar,
                    ListenForDataChanges = true,
                    DataFields = new List<string>()
                    {
                        "TransactionDetailID",
                        "AuthorizedAmount",
                        "SettledAmount",
                        "PaymentID",
                        "ExternalTransactionID",
                        "ExternalReferenceTransactionID",
                        "ExternalTransactionType",
                        "TransactionType",
                        "CurrentLogStatus",
                        "SubmitDateTime",
                        "ResponseCode",
                        "AuthCode",
                        "AVSResponse",
                        "CardCodeResponse",
                        "CAVVResponse",
                        "InvoiceNumber",
                        "RawDetails",
                        "ExternalPaymentBatchID",
                        "ExternalPaymentBatchTitle",
                        "ExternalSystemCode",
                        "Resolved",
                        "ExternalAccountName",
                        "Debris"
                    },
                    InitialSort = new Common.Lib.Linq.SortBy()
                    {
                        Direction = Common.Lib.Linq.SortDirection.Descending,
                        PropertyName = "SubmitDateTime"
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // AdvancedGrid builds a new list on each read, so this grid owns its
                            // own column list.
                            ColumnSetup = AdvancedGrid,
                            DoubleClickPropertyName = "Edit"
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>()
                    {
                        PagingConfiguration.DefaultOn
                    }

                };
                return layout;
            }
        }

        public LayoutConfiguration AuthnetPaymentStatusForm
        {
            get
            {
                // TemplateField("TransactionDetailTemplate") names the [TemplateField] property
                // below. Renaming that property means changing this string too. The DataFields
                // list the values the template reads, including Rows, ErrorMessage and
                // IsJalmeVoAuthnet.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "AuthnetPaymentStatusForm",
                    Label = LabelConfiguration.TextOnly("Payment Log"),
                    DataFields = new List<string>()
                    {
                        "PaymentID",
                        "TransactionDetailID",
                        "SubmittedOn",
                        "Rows",
                        "TransactionId",
                        "ExternalTransactionID",
                        "ErrorMessage",
                        "IsJalmeVoAuthnet",
                        "SubmittedTransactionID",
                        "OccurredOn"
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("TransactionDetailTemplate")
                    }

                };
                return layout;
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        /// Related Views
        //////////////////////////////////////////////////////////////////////////////////////
        public ViewLinkConfiguration ViewBatch
        {
            get
            {
                // Opens ExternalPaymentBatchView with its EDIT command in an inline slide for the
                // selected row. UnresolvedForm and AdjustGridForm both offer it on their toolbars.
                var config = new ViewLinkConfiguration()
                {
                    Command = "EDIT",
                    ViewName = typeof(ExternalPaymentBatchView),
                    Launch = LaunchConfiguration.InlineSlide,
                    Label = LabelConfiguration.TextAndIcon("View Batch", "tw-icon-quick-view"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
                return config;
            }
        }

        public ViewLinkConfiguration PaymentConfirmation
        {
            get
            {
                // Has the same label and icon as NewPaymentMethod below, but opens PaymentView
                // with the PaymentConfirmation command.
                var config = new ViewLinkConfiguration()
                {
                    Command = "PaymentConfirmation",
                    ViewName = typeof(PaymentView),
                    Launch = LaunchConfiguration.InlineSlide,
                    Label = LabelConfiguration.TextAndIcon("Replace with New Payment Method", "tw-icon-addnew"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
                return config;
            }
        }

        public ViewLinkConfiguration NewPaymentMethod
        {
            get
            {
                // Opens ExternalCustomerProfileView with its NEW command in an inline slide, and
                // needs a selected row.
                var config = new ViewLinkConfiguration()
                {
                    Command = "NEW",
                    ViewName = typeof(ExternalCustomerProfileView),
                    Launch = LaunchConfiguration.InlineSlide,
                    Label = LabelConfiguration.TextAndIcon("Replace with New Payment Method", "tw-icon-addnew"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
                return config;
            }
        }

        public ViewLinkConfiguration ReplenishFunds
        {
            get
            {
                // ResolveForm's Confirm Replenish Funds button runs this. The button shows only
                // while ShowReplenishFundsButton is true and the profile log is in error. It opens
                // ExternalPaymentProfileView inline with the ReplenishFunds command.
                var config = new ViewLinkConfiguration()
                {
                    Command = "ReplenishFunds",
                    ViewName = typeof(ExternalPaymentProfileView),
                    Launch = LaunchConfiguration.InlineSlide,
                    Label = LabelConfiguration.TextAndIcon("Confirm Funds Replenished", "tw-icon-money"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
                return config;
            }
        }

        public ViewLinkConfiguration RunBatch
        {
            get
            {
                // Opens PaymentView in its own window with the RunBatch command.
                // AuthnetUtilitiesForm offers it as a button.
                var config = new ViewLinkConfiguration()
                {
                    Command = "RunBatch",
                    ViewName = typeof(PaymentView),
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Run Batches", "tw-icon-next"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
                return config;
            }
        }

        public ViewLinkConfiguration EditReference
        {
            get
            {
                // Opens this same view's EDIT state in a window for the linked original
                // transaction, with the ParameterMap mapping ExternalReferenceTransactionDetailID
                // to TransactionDetailID. Label reads the overridden Edit, so it shows View with
                // its icon. ResolveForm and the edit form offer its button only when the reference
                // ID is present.
                var config = new ViewLinkConfiguration()
                {
                    Command = "EDIT",
                    ViewName = typeof(TransactionDetailView),
                    Launch = LaunchConfiguration.Window,
                    Label = Edit.Label,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ParameterMapping = new ParameterMap("ExternalReferenceTransactionDetailID", "TransactionDetailID")
                };
                return config;
            }
        }

        public ViewLinkConfiguration EditExternalPaymentProfile
        {
            get
            {
                // Opens ExternalPaymentProfileView's EditForResolution command in a window.
                // ResolveForm shows its Update Payment Profile button only while the profile log
                // is in error.
                var config = new ViewLinkConfiguration()
                {
                    ViewName = typeof(ExternalPaymentProfileView),
                    Command = "EditForResolution",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Edit Payment Info", "tw-icon-edit"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                };
                return config;
            }
        }

        public ViewLinkConfiguration ViewInvoice
        {
            get
            {
                // Opens InvoiceView's EDIT command in a window, and needs a selected row.
                var config = new ViewLinkConfiguration()
                {
                    ViewName = typeof(InvoiceView),
                    Command = "EDIT",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("View Invoice", "tw-icon-edit"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
                return config;
            }
        }

        public List<GridColumnConfiguration> AdvancedGrid
        {
            get
            {
                // The three ID columns get width 0 and every other column a positive width.
                // UnresolvedForm and NonJalmeVoForm use this list, and AdjustGridForm gives it to
                // the stock grid when one is present.
                var columnSetup = new FastColumnList();
                columnSetup.Add("ExternalAccountName", 120);
                columnSetup.Add("AuthorizedAmount", 80);
                columnSetup.Add("SettledAmount", 80);
                columnSetup.Add("ExternalTransactionID", 120);
                columnSetup.Add("TransactionType", 80);
                columnSetup.Add("CurrentLogStatus", 80);
                columnSetup.Add("SubmitDateTime", 80);
                columnSetup.Add("ResponseCode", 120);
                columnSetup.Add("InvoiceNumber", 80);
                columnSetup.Add("Resolved", 50);
                columnSetup.Add("Debris", 50);
                columnSetup.Add("ExternalPaymentProfileID", 0);
                columnSetup.Add("ExternalPaymentBatchID", 0);
                columnSetup.Add("TransactionDetailID", 0);
                return columnSetup;
            }
        }

        public List<GridColumnConfiguration> SimplifiedGrid
        {
            get
            {
                // Used only by UnresolvedWidgetForm: five columns at width 100 and six at width 0.
                // InvoiceNumber is among the zero-width ones, though AdvancedGrid gives it width
                // 80.
                var columnSetup = new FastColumnList();
                columnSetup.Add("AuthorizedAmount", 100);
                columnSetup.Add("TransactionType", 100);
                columnSetup.Add("ResponseCode", 100);
                columnSetup.Add("CurrentLogStatus", 100);
                columnSetup.Add("SubmitDateTime", 100);
                columnSetup.Add("InvoiceNumber", 0);
                columnSetup.Add("ExternalPaymentBatchID", 0);
                columnSetup.Add("ExternalPaymentBatchTitle", 0);
                columnSetup.Add("ExternalPaymentProfileID", 0);
                columnSetup.Add("ExternalTransactionID", 0);
                columnSetup.Add("TransactionDetailID", 0);
                return columnSetup;
            }
        }

        /// <summary>
        /// With no ExternalTransactionID, only the "not made using Authorize.NET" text shows. With
        /// one, an ErrorMessage replaces the whole timeline. Otherwise each entry in Rows is drawn
        /// with its own colours, followed by a final green "Transaction Submitted" row stamped with
        /// SubmittedOn. The JalmeVo note depends only on IsJalmeVoAuthnet.
        /// </summary>
        [TemplateField]
        public string TransactionDetailTemplate
        {
            get
            {
                // With SubmittedTransactionID set, the closing row reads the ID, a colon and then
                // Transaction Submitted; without it, the row reads only Transaction Submitted.
                // Each row in Rows supplies its own OccurredOn, BarColor, Color and Title.
                return "\r\n                        {{#notEmpty ExternalTransactionID}}\r\n                            {{#empty ErrorMessage}}\r\n                                {{#each Rows}}\r\n                                <div style=\"display:flex;width:80%;\">\r\n                                    <div style=\"flex: 3\"><b>{{date OccurredOn \"m/d/Y h:i:sa\"}}</b></div>\r\n                                    <div style=\"width: 32px; margin: 0 10px 0 10px; background-color:{{BarColor}}; width:50px;\">&nbsp;&nbsp;&nbsp;</div>\r\n                                    <div style=\"flex: 4; color: {{Color}}\">{{Title}}</div>\r\n                                </div>\r\n                                {{/each}}\r\n                                <div style=\"display:flex;width:80%;\">\r\n                                    <div style=\"flex: 3\"><b>{{date SubmittedOn \"m/d/Y h:i:sa\"}}</b></div>\r\n                                    <div style=\"width: 32px; margin: 0 10px 0 10px; background-color:Green; width:50px;\">&nbsp;&nbsp;&nbsp;</div>\r\n                                    <div style=\"flex: 4; color: {{Color}}\">{{#notEmpty SubmittedTransactionID}}{{SubmittedTransactionID}}: {{/notEmpty}}Transaction Submitted</div>\r\n                                </div>\r\n                            {{/empty}}\r\n                            {{#notEmpty ErrorMessage}}{{ErrorMessage}}{{/notEmpty}}\r\n                        {{/notEmpty}}\r\n                        {{#empty ExternalTransactionID}}\r\n                            This payment was not made using Authorize.NET\r\n                        {{/empty}}\r\n                        {{#equal IsJalmeVoAuthnet true}}\r\n                            <p>Payment was run using JalmeVo Authorize.NET</p>\r\n                        {{/equal}}\r\n                        ";
            }
        }

        /// <summary>
        /// Turns the stock grid form into the totals grid. Six total values are added to DataFields
        /// and shown as a row of templates above the grid, New and Delete are taken off the
        /// toolbar, and Reconcile, ViewBatch and five filters are added.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            /* DATAFIELDS */
            layout.DataFields.Add("BigChargeAuthorized");
            layout.DataFields.Add("BigChargeSettled");
            layout.DataFields.Add("BigRefundAuthorized");
            layout.DataFields.Add("BigRefundSettled");
            layout.DataFields.Add("BigNetAuthorized");
            layout.DataFields.Add("BigNetSettled");

            /* TOP TOOLBAR */
            layout.TopToolbar.RemoveBy("New");
            // Only New and Delete are removed. Other stock toolbar items stay, and the items added
            // below are appended after them in this order.
            layout.TopToolbar.RemoveBy("Delete");
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Reconcile"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ViewBatch"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(TransactionDetailTransactionTypePickList), "TransactionType", PrimitiveType.String, "Transaction Type", 100));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(TransactionDetailCurrentStatusPickList), "CurrentLogStatus", PrimitiveType.String, "Current Status", 100));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(YesNoPickList), "Resolved", PrimitiveType.Boolean, "Resolved?", 200, true, false, false, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(YesNoPickList), "HasPayment", PrimitiveType.Boolean, "Outside Transactions", 200, true, false, false, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(YesNoPickList), "Debris", PrimitiveType.Boolean, "Show Debris?", 200, true, true, true, false));
            // This sort, newest SubmitDateTime first, is set directly on the layout and differs
            // from GridInitialSort, which names PaymentTitle ascending.
            layout.InitialSort = new Common.Lib.Linq.SortBy() { Direction = Common.Lib.Linq.SortDirection.Descending, PropertyName = "SubmitDateTime" };
            layout.DataFields.Add("CurrentLogStatus");

            /* GRID SETUP */
            GridConfiguration grid = layout.Items.GetFirstGrid();
            // When the layout has no grid, its columns stay as they were, and the totals row below
            // is still inserted.
            if (grid != null)
            {
                grid.ColumnSetup = AdvancedGrid;
            }

            // Add Totals
            layout.Items.InsertAt(0 // index
                , new FH(new FFH()
                {
                     FieldConfiguration.TemplateField(@"<h4>Charge Authorized</h4><p>{{money BigChargeAuthorized}}{{#empty BigChargeAuthorized}}$0{{/empty}}</p>"),
                     FieldConfiguration.TemplateField(@"<h4>Charge Settled</h4><p>{{money BigChargeSettled}}{{#empty BigChargeSettled}}$0{{/empty}}</p>"),
                     FieldConfiguration.TemplateField(@"<h4>Refund Authorized</h4><p>{{money BigRefundAuthorized}}{{#empty BigRefundAuthorized}}$0{{/empty}}</p>"),
                     FieldConfiguration.TemplateField(@"<h4>Refund Settled</h4><p>{{money BigRefundSettled}}{{#empty BigRefundSettled}}$0{{/empty}}</p>"),
                     FieldConfiguration.TemplateField(@"<h4>Net Authorized</h4><p>{{money BigNetAuthorized}}{{#empty BigNetAuthorized}}$0{{/empty}}</p>"),
                     FieldConfiguration.TemplateField(@"<h4>Net Settled</h4><p>{{money BigNetSettled}}{{#empty BigNetSettled}}$0{{/empty}}</p>")
                })
            );

            // The totals row sits at index 0, above the grid. When a total is empty, its
            // {{#empty}} block appends a literal $0 after whatever the money helper printed.
            return layout;
        }

        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                // The edit form loads its record through TransactionDetail.App.GetFull, found by
                // method name. This override replaces the base class's edit method.
                return MethodConfiguration.MethodInvoke(typeof(TransactionDetail.App), "GetFull");
            }
        }

        public override StateConfiguration Edit
        {
            get
            {
                // base.Edit is taken as returned and only relabelled View with the
                // tw-icon-viewlatest icon. EditReference copies this label, and
                // EditForExternalPaymentBatch and EditForExternalPaymentProfile start from this
                // overridden state.
                var state = base.Edit;
                state.Label = LabelConfiguration.TextAndIcon("View", "tw-icon-viewlatest");
                return state;
            }
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // ExternalReferenceTransactionDetailID is added because the EditReference button's
            // hide rule below reads it.
            layout.DataFields.Add("RawDisplay");
            layout.DataFields.Add("ExternalReferenceTransactionDetailID");
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Reconcile").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()));

            // The tabs are fetched before Items is replaced below and are put back as the last
            // item; fetching them after the replacement would lose them. The four subviews go in
            // at indexes 0 to 3, ahead of any existing tabs, so Transaction Status becomes the
            // first tab.
            TabConfiguration tabs = layout.Items.GetFirstTabs();
            if (tabs != null)
            {
                tabs.Items.InsertAt(0, SubviewConfiguration.SimpleAsFit("Transaction Status", typeof(TransactionDetailView), "AuthnetPaymentStatus"));
                tabs.Items.InsertAt(1, SubviewConfiguration.SimpleAsFit("Invoices", typeof(InvoiceView), "ForTransactionDetail"));
                tabs.Items.InsertAt(2, SubviewConfiguration.SimpleAsFit("Payment", typeof(PaymentView), "ForTransactionDetail"));
                tabs.Items.InsertAt(3, SubviewConfiguration.SimpleAsFit("Payment Profile", typeof(ExternalPaymentProfileView), "ForTransactionDetail"));
            }

            // Items is rebuilt as read-only templates in rows of three, so the editable fields
            // from EditFormFields are not shown here. The empty template fills the third cell of
            // the Current Status row.
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                new FH(new FFH()
                {
                    FieldConfiguration.TemplateField("<h4>Authorized Amount</h4>{{money AuthorizedAmount}}"),
                    FieldConfiguration.TemplateField("<h4>Settled Amount</h4>{{money SettledAmount}}"),
                    FieldConfiguration.TemplateField("<h4>External Transaction ID</h4>{{ExternalTransactionID}}")
                }),
                new FH(new FFH()
                {
                    new FH(new FFH()
                    {
                        FieldConfiguration.TemplateField("<h4>Reference External Transaction ID</h4>{{ExternalReferenceTransactionID}}"),
                        FieldConfiguration.Button("EditReference")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                Type = DataAwareChangeTypeEnum.HideFormWhenEmpty,
                                PropertyName = "ExternalReferenceTransactionDetailID"
                            })
                    }),
                    FieldConfiguration.TemplateField("<h4>External Transaction Type</h4>{{ExternalTransactionType}}"),
                    FieldConfiguration.TemplateField("<h4>Transaction Type</h4>{{TransactionType}}")
                }),
                new FH(new FFH()
                {
                    FieldConfiguration.TemplateField("<h4>Current Status</h4>{{CurrentStatus}}"),
                    FieldConfiguration.TemplateField("<h4>Submit Date Time</h4>{{SubmitDateTime}}"),
                    FieldConfiguration.TemplateField("")
                }),
                new FH(new FFH()
                {
                    FieldConfiguration.TemplateField("<h4>Response Code</h4>{{ResponseCode}}"),
                    FieldConfiguration.TemplateField("<h4>Auth Code</h4>{{AuthCode}}"),
                    FieldConfiguration.TemplateField("<h4>AVS Response</h4>{{AVSResponse}}")
                }),
                new FH(new FFH()
                {
                    FieldConfiguration.TemplateField("<h4>CardCodeResponse</h4>{{CardCodeResponse}}"),
                    FieldConfiguration.TemplateField("<h4>CAVVResponse</h4>{{CAVVResponse}}"),
                    FieldConfiguration.TemplateField("<h4>Inovice Number</h4>{{InvoiceNumber}}")
                }),
                new FieldSetConfiguration()
                {
                    Collapsed = true,
                    Collapsible = true,
                    Label = LabelConfiguration.TextOnly("Raw Details Formated"),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Json", typeof(TransactionDetailView), "JsonPretty"),
                        FieldConfiguration.TemplateField("<h4>Raw Details</h4>{{RawDetails}}")
                    }
                },
                FieldConfiguration.TemplateField("<h4>External System Code</h4>{{ExternalSystemCode}}"),
                tabs
            };
            return layout;
        }

        /// <summary>
        /// New records get a fresh Guid, and the field is hidden and disabled. UnresolvedWidgetForm
        /// hides its box and picks its icon by whether this value is empty.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Transaction Detail")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid TransactionDetailID { get; set; }

        /// <summary>
        /// Grid cells render it through the money helper. ResolveForm's ReRunPayment label shows it
        /// as the amount that would be re-run.
        /// </summary>
        [IsRequired]
        [NiceName("Authorized Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money AuthorizedAmount}}")]
        public virtual decimal AuthorizedAmount { get; set; }

        /// <summary>
        /// ResolveForm colours it red with a leading minus when it is below zero. The Allocate
        /// Refund text sets it beside ReferenceSettledAmount.
        /// </summary>
        [IsRequired]
        [NiceName("Settled Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money SettledAmount}}")]
        public virtual decimal SettledAmount { get; set; }

        /// <summary>
        /// Null PaymentID is what the resolve templates show as "Outside JalmeVo".
        /// </summary>
        [PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment")]
        [NiceName("Payment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? PaymentID { get; set; }

        /// <summary>
        /// The display title that PaymentID's ForeignKey attribute names. GridInitialSort sorts by
        /// it, and EditFormAdditionalDataFields adds it to the edit form's data.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Payment")]
        public string PaymentTitle { get; set; }

        /// <summary>
        /// Required, limited to 100 characters, and empty on new records. Whether it is empty
        /// decides which branch TransactionDetailTemplate renders, and DoGetTransactionDetails
        /// reads this field from GetTransactionDetailsForm.
        /// </summary>
        [IsRequired]
        [NiceName("Authnet Transaction ID")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string ExternalTransactionID { get; set; }

        [NiceName("External Reference Transaction")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string ExternalReferenceTransactionID { get; set; }

        /// <summary>
        /// Points to the original transaction's record. When it is empty, ResolveForm hides the
        /// linked-payment fieldset and the edit form hides EditReference. When it is set,
        /// EditReference opens that record.
        /// </summary>
        [NiceName("External Reference Transaction Detail")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ExternalReferenceTransactionDetailID { get; set; }

        [NiceName("External Transaction Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string ExternalTransactionType { get; set; }

        [NiceName("Account Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string ExternalAccountName { get; set; }

        [IsRequired]
        [NiceName("Transaction Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string TransactionType { get; set; }

        /// <summary>
        /// UnresolvedForm and AdjustGridForm sort by it, newest first. ResolveForm shows it through
        /// the date helper with m/d/Y h:i:sa.
        /// </summary>
        [IsRequired]
        [NiceName("Submit Date Time")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [ManagedDateTime]
        public virtual DateTime SubmitDateTime { get; set; }

        [NiceName("Response Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string ResponseCode { get; set; }

        [NiceName("Auth Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string AuthCode { get; set; }

        [NiceName("AVS Response")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(10)]
        [NewValue("")]
        public virtual string AVSResponse { get; set; }

        [NiceName("Card Code Response")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(10)]
        [NewValue("")]
        public virtual string CardCodeResponse { get; set; }

        [NiceName("CAVV Response")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(10)]
        [NewValue("")]
        public virtual string CAVVResponse { get; set; }

        [NiceName("Invoice Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string InvoiceNumber { get; set; }

        /// <summary>
        /// A text area for the raw details. JsonPretty flattens it into JsonList for the Json
        /// subview, and the edit form also shows it unformatted under Raw Details.
        /// </summary>
        [NiceName("Raw Details")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string RawDetails { get; set; }

        /// <summary>
        /// ForExternalPaymentBatch names this field as its OperatingOnTypeMatchPropertyName, and
        /// the batch-scoped new and edit forms remove its field.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExternalPaymentBatch.ExternalPaymentBatchPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(ExternalPaymentBatch), "BatchIdentification", "ExternalPaymentBatchTitle", "External Payment Batch")]
        [NiceName("External Payment Batch")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ExternalPaymentBatchID { get; set; }

        /// <summary>
        /// The display title that ExternalPaymentBatchID's ForeignKey attribute names.
        /// ForExternalPaymentBatchForm drops its grid column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("External Payment Batch")]
        public string ExternalPaymentBatchTitle { get; set; }

        [IsRequired]
        [NiceName("External System Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string ExternalSystemCode { get; set; }

        /// <summary>
        /// False on new records and shown as Yes or No. NonJalmeVoForm and AdjustGridForm offer a
        /// Resolved? filter on it.
        /// </summary>
        [IsRequired]
        [NiceName("Resolved")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Resolved { get; set; }

        /// <summary>
        /// ForExternalPaymentProfile names this field as its OperatingOnTypeMatchPropertyName, and
        /// the profile-scoped new and edit forms remove its field.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExternalPaymentProfile.ExternalPaymentProfilePickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(ExternalPaymentProfile), "PaymentProfileID", "ExternalPaymentProfileTitle", "External Payment Profile")]
        [NiceName("External Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ExternalPaymentProfileID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("External Payment Profile")]
        public string ExternalPaymentProfileTitle { get; set; }

        /// <summary>
        /// Set to the current time on new records and disabled. EditFormAdditionalDataFields adds
        /// it, together with CreatedBy, Modified and ModifiedBy, to the edit form's data.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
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
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// False on new records. UnresolvedForm and AdjustGridForm each offer a Show Debris? filter
        /// on it, with different picklist arguments.
        /// </summary>
        [IsRequired]
        [NiceName("Debris")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Debris { get; set; }

        public virtual StateConfiguration ForExternalPaymentBatch
        {
            get
            {
                // Starts from an adjusted copy of the stock Grid state and points it at
                // GetByExternalPaymentBatchID, with ExternalPaymentBatchID as the match property.
                // The uppercase LayoutCommand has to equal the one that
                // ForExternalPaymentBatchForm sets.
                var state = base.RunAdjustment(Grid);
                state.Command = "FOREXTERNALPAYMENTBATCH";
                state.LayoutCommand = "FOREXTERNALPAYMENTBATCHFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(TransactionDetail.App), "GetByExternalPaymentBatchID");
                state.OperatingOnTypeMatchPropertyName = "ExternalPaymentBatchID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForExternalPaymentBatchForm
        {
            get
            {
                // GridForm is adjusted and then reshaped for this scoped list. The batch title
                // column is removed, row Delete becomes a Remove item that runs
                // DeleteForExternalPaymentBatch, and double-click opens
                // EditForExternalPaymentBatch.
                var layout = base.RunAdjustment(GridForm);
                layout.LayoutCommand = "FOREXTERNALPAYMENTBATCHFORM";
                layout.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    var grid = item as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ExternalPaymentBatchTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForExternalPaymentBatch";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForExternalPaymentBatch";
                    // The new "Edit " item goes in right after the stock Edit item, and the stock
                    // item is then retitled. Both predicates match PropertyName "Edit", so the
                    // retitle never touches the inserted item, whose PropertyName differs.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForExternalPaymentBatch", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
                // Renaming the toolbar's New and Delete routes those buttons to the batch-scoped
                // members. A default sort is applied only when the adjusted form has none.
                layout.TopToolbar.ChangePropertyName("New", "NewForExternalPaymentBatch");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForExternalPaymentBatch");
                layout.Label = LabelConfiguration.TextOnly("Transaction Details");
                // BottomToolbar can be null here, so the Tree entry is removed only when a bottom
                // toolbar exists. Focus then goes to the first focusable field.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        [TemplateField]
        public string NewForExternalPaymentBatchTemplate
        {
            get
            {
                // {{#with __view}} switches the template context to __view so that
                // BatchIdentification is read from it.
                return "<div class='tw-info-header'>Add Transaction Detail to External Payment Batch <b>{{#with __view}}{{BatchIdentification}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForExternalPaymentBatch
        {
            get
            {
                // A copy of the stock New state under batch-scoped commands, whose label keeps
                // only the add icon.
                var state = base.RunAdjustment(New);
                state.Command = "NEWFOREXTERNALPAYMENTBATCH";
                state.LayoutCommand = "NEWFOREXTERNALPAYMENTBATCHFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForExternalPaymentBatchForm
        {
            get
            {
                // The batch picker is removed, the header template is put on top, and the
                // TransactionDetailID item is wrapped in an anchor fieldset sized with
                // SizeConfiguration.Anchor95. SaveNewAndContinue is renamed SaveNewAndNew before
                // SetEnter names it, so Enter triggers that item.
                var layout = base.RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFOREXTERNALPAYMENTBATCHFORM";
                layout.Items.RemoveBy("ExternalPaymentBatchID");
                layout.Label.Text = "Add Transaction Detail to External Payment Batch";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExternalPaymentBatchTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "TransactionDetailID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Transaction Detail or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("TransactionDetailID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual StateConfiguration EditForExternalPaymentBatch
        {
            get
            {
                // A copy of the overridden Edit under batch-scoped commands. Its label keeps only
                // the edit icon and drops the View text.
                var state = base.RunAdjustment(Edit);
                state.Command = "EDITFOREXTERNALPAYMENTBATCH";
                state.LayoutCommand = "EDITFOREXTERNALPAYMENTBATCHFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForExternalPaymentBatchForm
        {
            get
            {
                // Only the batch field is removed from the adjusted edit form before the first
                // focus field is marked.
                var layout = base.RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFOREXTERNALPAYMENTBATCHFORM";
                layout.Items.RemoveBy("ExternalPaymentBatchID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForExternalPaymentBatch
        {
            get
            {
                // A copy of the stock Delete under a scoped command. The label text is changed to
                // Remove on the copy.
                var action = base.RunAdjustment(Delete);
                action.Command = "DELETEFOREXTERNALPAYMENTBATCH";
                action.Label.Text = "Remove";
                return action;
            }
        }

        public virtual StateConfiguration ForExternalPaymentProfile
        {
            get
            {
                // Mirrors ForExternalPaymentBatch, but loads rows through
                // GetByExternalPaymentProfileID and matches on ExternalPaymentProfileID. The
                // LayoutCommand has to equal the one that ForExternalPaymentProfileForm sets.
                var state = base.RunAdjustment(Grid);
                state.Command = "FOREXTERNALPAYMENTPROFILE";
                state.LayoutCommand = "FOREXTERNALPAYMENTPROFILEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(TransactionDetail.App), "GetByExternalPaymentProfileID");
                state.OperatingOnTypeMatchPropertyName = "ExternalPaymentProfileID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForExternalPaymentProfileForm
        {
            get
            {
                var layout = base.RunAdjustment(GridForm);
                layout.LayoutCommand = "FOREXTERNALPAYMENTPROFILEFORM";
                // Makes the same grid changes as the batch form, keyed to the profile members.
                // ExternalPaymentProfileTitle is dropped, and Delete, Edit and double-click route
                // to the profile-scoped members.
                layout.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    var grid = item as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ExternalPaymentProfileTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForExternalPaymentProfile";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForExternalPaymentProfile";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForExternalPaymentProfile", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
                // The toolbar renames, the conditional sort, the null check on BottomToolbar and
                // the focus step follow the batch form one for one.
                layout.TopToolbar.ChangePropertyName("New", "NewForExternalPaymentProfile");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForExternalPaymentProfile");
                layout.Label = LabelConfiguration.TextOnly("Transaction Details");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        [TemplateField]
        public string NewForExternalPaymentProfileTemplate
        {
            get
            {
                // Prints PaymentProfileID from __view, where the batch header prints
                // BatchIdentification.
                return "<div class='tw-info-header'>Add Transaction Detail to External Payment Profile <b>{{#with __view}}{{PaymentProfileID}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForExternalPaymentProfile
        {
            get
            {
                // A copy of the stock New state under profile-scoped commands, whose label keeps
                // only the add icon.
                var state = base.RunAdjustment(New);
                state.Command = "NEWFOREXTERNALPAYMENTPROFILE";
                state.LayoutCommand = "NEWFOREXTERNALPAYMENTPROFILEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForExternalPaymentProfileForm
        {
            get
            {
                var layout = base.RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFOREXTERNALPAYMENTPROFILEFORM";
                // Removes the profile picker and then follows the batch new-form steps: header
                // template, wrapped TransactionDetailID field, SaveNewAndNew on Enter, and first
                // focus.
                layout.Items.RemoveBy("ExternalPaymentProfileID");
                layout.Label.Text = "Add Transaction Detail to External Payment Profile";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExternalPaymentProfileTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "TransactionDetailID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Transaction Detail or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("TransactionDetailID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual StateConfiguration EditForExternalPaymentProfile
        {
            get
            {
                // A copy of the overridden Edit under profile-scoped commands, whose label keeps
                // only the edit icon.
                var state = base.RunAdjustment(Edit);
                state.Command = "EDITFOREXTERNALPAYMENTPROFILE";
                state.LayoutCommand = "EDITFOREXTERNALPAYMENTPROFILEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForExternalPaymentProfileForm
        {
            get
            {
                // Only the profile field is removed from the adjusted edit form before the first
                // focus field is marked.
                var layout = base.RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFOREXTERNALPAYMENTPROFILEFORM";
                layout.Items.RemoveBy("ExternalPaymentProfileID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForExternalPaymentProfile
        {
            get
            {
                // A copy of the stock Delete under a profile-scoped command, relabelled Remove on
                // the copy.
                var action = base.RunAdjustment(Delete);
                action.Command = "DELETEFOREXTERNALPAYMENTPROFILE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The stock column set gives every data column width 120, except Resolved at 72,
                // Debris at 54, and the three ID columns at 0. The title columns are listed, which
                // gives the scoped forms' RemoveBy calls something to remove when their grid uses
                // these columns.
                var columnSetup = new FastColumnList();
                columnSetup.Add("TransactionDetailID", 0);
                columnSetup.Add("AuthorizedAmount", 120);
                columnSetup.Add("SettledAmount", 120);
                columnSetup.Add("PaymentID", 120);
                columnSetup.Add("ExternalTransactionID", 120);
                columnSetup.Add("ExternalReferenceTransactionID", 120);
                columnSetup.Add("ExternalReferenceTransactionDetailID", 120);
                columnSetup.Add("ExternalTransactionType", 120);
                columnSetup.Add("ExternalAccountName", 120);
                columnSetup.Add("TransactionType", 120);
                columnSetup.Add("SubmitDateTime", 120);
                columnSetup.Add("ResponseCode", 120);
                columnSetup.Add("AuthCode", 120);
                columnSetup.Add("AVSResponse", 120);
                columnSetup.Add("CardCodeResponse", 120);
                columnSetup.Add("CAVVResponse", 120);
                columnSetup.Add("InvoiceNumber", 120);
                columnSetup.Add("RawDetails", 120);
                columnSetup.Add("ExternalPaymentBatchTitle", 120);
                columnSetup.Add("ExternalPaymentBatchID", 0);
                columnSetup.Add("ExternalSystemCode", 120);
                columnSetup.Add("Resolved", 72);
                columnSetup.Add("ExternalPaymentProfileTitle", 120);
                columnSetup.Add("ExternalPaymentProfileID", 0);
                columnSetup.Add("Debris", 54);
                return columnSetup;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Transaction Details";
            }
        }

        public override Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                // PaymentTitle ascending is the base grid's default sort. AdjustGridForm sets
                // SubmitDateTime descending on the layout it adjusts.
                return new Common.Lib.Linq.SortBy() { PropertyName = "PaymentTitle", Direction = Common.Lib.Linq.SortDirection.Ascending };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Transaction Detail";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form reuses the new-form items, preferring OverrideNewFormItems when it
                // is set. It then appends a tab panel with height 400 holding the logs subview and
                // the modifiable tab for TransactionDetailID. AdjustEditForm's GetFirstTabs looks
                // for a TabConfiguration like this one.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                items.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Transaction Detail Logs", typeof(TransactionDetailLogView), "FORTRANSACTIONDETAIL"),
                        GetModifiableTab("TransactionDetailID")
                    }
                });
                return items;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from NewFormAdditionalDataFields and adds each audit field and
                // foreign-key title only if it is absent, so none is listed twice. With the
                // current new-form list the result is TransactionDetailID, Created, CreatedBy,
                // Modified, ModifiedBy, PaymentTitle, ExternalPaymentBatchTitle,
                // ExternalPaymentProfileTitle.
                var fields = NewFormAdditionalDataFields.ToList();
                if (!fields.Contains("Created")) fields.Add("Created");
                if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                if (!fields.Contains("Modified")) fields.Add("Modified");
                if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                if (!fields.Contains("PaymentTitle")) fields.Add("PaymentTitle");
                if (!fields.Contains("ExternalPaymentBatchTitle")) fields.Add("ExternalPaymentBatchTitle");
                if (!fields.Contains("ExternalPaymentProfileTitle")) fields.Add("ExternalPaymentProfileTitle");
                return fields.ToArray();
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Transaction Detail";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Twenty-two fields, each rendered from its attributes through
                // FieldConfiguration.Auto. TransactionDetailID is not among them and is carried
                // through NewFormAdditionalDataFields.
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("AuthorizedAmount"),
                    FieldConfiguration.Auto("SettledAmount"),
                    FieldConfiguration.Auto("PaymentID"),
                    FieldConfiguration.Auto("ExternalTransactionID"),
                    FieldConfiguration.Auto("ExternalReferenceTransactionID"),
                    FieldConfiguration.Auto("ExternalReferenceTransactionDetailID"),
                    FieldConfiguration.Auto("ExternalTransactionType"),
                    FieldConfiguration.Auto("ExternalAccountName"),
                    FieldConfiguration.Auto("TransactionType"),
                    FieldConfiguration.Auto("SubmitDateTime"),
                    FieldConfiguration.Auto("ResponseCode"),
                    FieldConfiguration.Auto("AuthCode"),
                    FieldConfiguration.Auto("AVSResponse"),
                    FieldConfiguration.Auto("CardCodeResponse"),
                    FieldConfiguration.Auto("CAVVResponse"),
                    FieldConfiguration.Auto("InvoiceNumber"),
                    FieldConfiguration.Auto("RawDetails"),
                    FieldConfiguration.Auto("ExternalPaymentBatchID"),
                    FieldConfiguration.Auto("ExternalSystemCode"),
                    FieldConfiguration.Auto("Resolved"),
                    FieldConfiguration.Auto("ExternalPaymentProfileID"),
                    FieldConfiguration.Auto("Debris")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Carries the record key as data, although NewFormFields does not display it.
                // EditFormAdditionalDataFields builds on this array.
                return new string[] { "TransactionDetailID" };
            }
        }
    }
}
