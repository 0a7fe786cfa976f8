/*
 * Builds the pay-balance checkout form as data: a fixed list of sections, nested inline lists for
 * payment plans and their invoices, and one reaction. Which sections and total rows appear is
 * decided by values in the form data: booleans such as ShowPaymentInfo and NoOutstandingInvoices,
 * and the SelectedPaymentType string. The property only reads the amounts, fees and flags. Each
 * one has to be supplied in the form data under the names listed in DataFields. The reaction is
 * the only logic here. When the PaymentOptions subview value changes, it works out a payment type
 * and writes it to SelectedPaymentType. The per-plan total rows and the two fee breakdowns compare
 * that value with "Credit Card" and "eCheck".
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// View model for the pay-balance checkout. Its property names double as the field keys used by
    /// the form layout, templates and data-awareness rules below, so renaming one means editing
    /// those strings too.
    /// </summary>
    public partial class InvoiceView : CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, tw_Invoice, Guid>
    {

        /// <summary>
        /// Builds the form with four sections in order: auto-pay invoices, one fieldset per payment
        /// plan, payment information, and the nothing-due note. Visibility of each section comes
        /// from the flags above, not from code here.
        /// </summary>
        public LayoutConfiguration PayBalanceForm
        {
            // Each read of the property builds a new FormConfiguration, so a caller that changes
            // the returned layout does not affect later reads. Inside each PaymentPlans entry, the
            // fieldset label and fee text read PaymentPlanType, Title, HasFees and the fee
            // summaries from that entry. The total rows read PayCCTotal and PayACHTotal, which are
            // not listed in DataFields. The Payment Information section instead reads form-level
            // fields such as PaySubTotal and PayACHAmount. For example, with SelectedPaymentType
            // "eCheck" and PayACHAmount 0, the eCheck template shows the no-payment-due message
            // instead of the table, and the credit card template stays hidden.
            get
            {
                // DataFields names the values the form carries. Templates and data-awareness keys
                // read these names as plain strings, so a typo fails silently rather than at
                // compile time.
                LayoutConfiguration layout = new FormConfiguration
                {
                    LayoutCommand = "PayBalanceForm",
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                       ToolbarItemConfiguration.Action("Close"),
                    },
                    Label = LabelConfiguration.TextOnly("Pay Balance(s)"),
                    DataFields = new List<string>()
                    {
                        "Invoices",
                        "InvoiceID",
                        "PaymentPlanID",
                        "AlreadyOnAutoPay",
                        "InvoiceNumber",
                        "Amount",
                        "PaymentPlanExternalPaymentProfileID",
                        "PaymentPlans",
                        "PaymentPlanInvoices",
                        "ShowAlreadyOnAutoPay",
                        "RequireSetupAutoPay",
                        "SetupAutoPay",
                        "PaymentOptions",
                        "ForceSavePaymentMethod",
                        "PayACHAmount",
                        "PayCCAmount",
                        "SelectedPaymentType",
                        "ShowPaymentInfo",
                        "NoOutstandingInvoices",
                        "PaySubTotal",
                        "PayACHFees",
                        "PayCCFees",
                        "ACHFeeSummary",
                        "CCFeeSummary",
                        "CTFeeSummary",
                        "PayPlanFees",
                        "ShowPayPlanFees"
                    },
                    Items = new List<LayoutFieldConfiguration>
                        {
                            new FieldSetConfiguration
                            {
                                // Visible only while ShowAlreadyOnAutoPay is true.
                                Collapsed = false,
                                Collapsible = false,
                                Label = LabelConfiguration.TextOnly("Already on Auto-Pay"),
                                DataAwareness = new DataAwareChangeConfiguration("ShowAlreadyOnAutoPay", true),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField("<p>The following invoices are already set up on auto-pay. <font color='red'>No additional payments will be made today</font></p><h3>Invoices:</h3>"),
                                    new FH(new FFH
                                    {
                                        FieldConfiguration.TemplateField("<h4>Invoice Number</h4>"),
                                        FieldConfiguration.TemplateField("<h4>Total</h4>"),
                                        FieldConfiguration.TemplateField("<h4>Balance</h4>"),
                                    }),
                                    new InlineListConfiguration{PropertyName = "AlreadyOnAutoPay", Items = new List<LayoutFieldConfiguration>()
                                    {
                                        new FH(new FFH
                                        {
                                            FieldConfiguration.TemplateField("{{InvoiceNumber}}"),
                                            FieldConfiguration.TemplateField("{{money Amount}}"),
                                            FieldConfiguration.TemplateField("{{money Balance}}"), 
                                        })
                                    }
                                    }
                                }
                            },
                            new InlineListConfiguration{PropertyName = "PaymentPlans", Items = new List<LayoutFieldConfiguration>
                            {
                                new FieldSetConfiguration
                                {
                                     // Rendered once per entry of PaymentPlans. Its fee text shows
                                     // only when the plan's HasFees is true, and its total row
                                     // depends on SelectedPaymentType matching "Credit Card" or
                                     // "eCheck" exactly.
                                     Collapsed = false,
                                     Collapsible = false,
                                     Label = LabelConfiguration.TextOnly("{{PaymentPlanType}}: {{Title}}"),
                                     PropertyName = "APlan",
                                     Items = new List<LayoutFieldConfiguration>
                                     {
                                         FieldConfiguration.TemplateField(@"The {{PaymentPlanType}} payment plan has the following fees:<ul>
                                                                        {{#notEmpty CCFeeSummary}}<li>{{CCFeeSummary}} Fee per transaction for Credit Card. </li>{{/notEmpty}}
                                                                        {{#notEmpty ACHFeeSummary}}<li>{{ACHFeeSummary}} Fee per transaction for eCheck. </li>{{/notEmpty}}
                                                                        
                                                                        </ul>
                                                                        ").WithDataAwareness(new DataAwareChangeConfiguration("HasFees",true)),
                                         FieldConfiguration.TemplateField("<h3>Invoices:</h3>"),
                                         new FH(new FFH
                                            {
                                                FieldConfiguration.TemplateField("<h4>Invoice Number</h4>"),
                                                FieldConfiguration.TemplateField("<h4>Total</h4>"),
                                                FieldConfiguration.TemplateField("<h4>Balance</h4>"),
                                            }),
                                         new InlineListConfiguration{PropertyName = "PaymentPlanInvoices", Items = new List<LayoutFieldConfiguration>()
                                         {
                                            new FH(new FFH
                                            {
                                                FieldConfiguration.TemplateField("{{InvoiceNumber}}"),
                                                FieldConfiguration.TemplateField("{{money Amount}}"),
                                                FieldConfiguration.TemplateField("{{money Balance}}"), 
                                            })
                                         }},
                             
                                         new FH(new FFH {
                                             FieldConfiguration.TemplateField(""),
                                             FieldConfiguration.TemplateField(""),
                                            FieldConfiguration.TemplateField("Total:"),
                                             FieldConfiguration.TemplateField("{{money PayCCTotal}}"),
                                             }).WithDataAwareness(new DataAwareChangeConfiguration("SelectedPaymentType", "Credit Card")),

                                        new FH(new FFH {
                                             FieldConfiguration.TemplateField(""),
                                             FieldConfiguration.TemplateField(""),
                                            FieldConfiguration.TemplateField("Total:"),
                                            FieldConfiguration.TemplateField("{{money PayACHTotal}}"),
                                             }).WithDataAwareness(new DataAwareChangeConfiguration("SelectedPaymentType", "eCheck"))

                                     }
                                 },
                             }
                            },
                            new FieldSetConfiguration
                            {
                                Collapsed = false,
                                Collapsible = false,
                                Label = LabelConfiguration.TextOnly("Payment Information"),
                                PropertyName = "PaymentSummary",
                                DataAwareness = new DataAwareChangeConfiguration("ShowPaymentInfo", true),
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.TemplateField(@" 
{{#gt PayACHAmount 0}}
<table>
  <tr>
    <td><strong>Sub-Total:</strong></td>
    <td align=""right"">{{money PaySubTotal}}</td>
  </tr>

{{#notEmpty PayPlanFees}}
{{#if ShowPayPlanFees}}
  <tr>
    <td><strong>Plan Fees:</strong></td>
    <td align=""right"">{{money PayPlanFees}}</td>
  </tr>
{{/if}}
{{/notEmpty}}

{{#notEmpty PayACHFees}}
  <tr>
    <td><strong>Processing Fees:</strong></td>
    <td align=""right"">{{money PayACHFees}}</td>
  </tr>
{{/notEmpty}}


  <tr>
    <td><strong>Total:</strong></td>
    <td align=""right"">{{money PayACHAmount}}</td>
  </tr>
</table>
{{/gt}}
{{#equal PayACHAmount 0}}<em><h4>No Payment is Due today. Please enter your payment information to be billed automatically on the next scheduled payment Date</h4></em>{{/equal}}
                                ").WithDataAwareness(new DataAwareChangeConfiguration("SelectedPaymentType", "eCheck")),
                                    FieldConfiguration.TemplateField(@"
{{#gt PayCCAmount 0}}
<table>
  <tr>
    <td><strong>Sub-Total:</strong></td>
    <td align=""right"">{{money PaySubTotal}}</td>
  </tr>

{{#notEmpty PayPlanFees}}
{{#if ShowPayPlanFees}}
  <tr>
    <td><strong>Plan Fees:</strong></td>
    <td align=""right"">{{money PayPlanFees}}</td>
  </tr>
{{/if}}
{{/notEmpty}}

{{#notEmpty PayCCFees}}
  <tr>
    <td><strong>Processing Fees:</strong></td>
    <td align=""right"">{{money PayCCFees}}</td>
  </tr>
{{/notEmpty}}

  <tr>
    <td><strong>Total:</strong></td>
    <td align=""right"">{{money PayCCAmount}}</td>
  </tr>
</table>
{{/gt}}
{{#equal PayCCAmount 0}}<em><h4>No Payment is Due today. Please enter your payment information to be billed automatically on the next scheduled payment Date</h4></em>{{/equal}}
                                ").WithDataAwareness(new DataAwareChangeConfiguration("SelectedPaymentType", "Credit Card")),
                                          SubviewConfiguration.SimpleAsFit("null", typeof(UnifiedPaymentItemsView), "PublicOnlineOnlyAllowSaving").WithPropertyName("PaymentOptions"),
                                          FieldConfiguration.Button("DoPayBalance"),
                                }
                            },

                            new FieldSetConfiguration
                            {
                              Collapsed = false,
                              Collapsible = false,
                              Label = LabelConfiguration.EmptyLabel(),
                              DataAwareness = new DataAwareChangeConfiguration("NoOutstandingInvoices", true),
                              Items = new List<LayoutFieldConfiguration>
                              {
                                FieldConfiguration.TemplateField(@"<h4>No selected invoices require payment</h4>")
                              }
                            }
                        },
                Reactions = new List<ReactionConfiguration>()
                 {
                    new ReactionConfiguration
                    {
                         // Runs when the chosen payment option changes. The returned string
                         // becomes SelectedPaymentType, which switches which totals and breakdowns
                         // are visible.
                         Trigger = new ReactionTriggerConfiguration("PaymentOptions"),
                         ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Doselectedpaymentreactionmethod", p =>
                         {
                             // The PaymentOptions subview is bound to this field name through
                             // WithPropertyName, so this reads whatever object that subview last
                             // wrote, typed as PaymentOptionsShape. The null default means a form
                             // where no option has been chosen yet reaches the null check below,
                             // and the current selection is returned unchanged.
                             PaymentOptionsShape paymentOptions = p.GetValueOr<PaymentOptionsShape>("PaymentOptions", null);
                             // Starts from the current selection so that every path that cannot
                             // decide a type returns it unchanged.
                             string selectedPaymentType = p.GetValueOr<string>("SelectedPaymentType", null);
                             // With no payment options yet, the previous selection is kept.
                             if (paymentOptions != null)
                             {
                                 // A saved method carries no type of its own, so the type is read
                                 // from its stored external payment profile.
                                 if (paymentOptions.OnlinePaymentType == "Saved Payment Method")
                                 {
                                     // A saved-method choice without a profile id leaves the
                                     // selection as it was.
                                     if (paymentOptions.ExternalPaymentProfileID.HasValue)
                                     {
                                         // Loads the stored profile for the chosen saved method,
                                         // one lookup each time the payment option changes. For
                                         // example, a saved method whose profile has TypeOfPayment
                                         // "eCheck" makes SelectedPaymentType "eCheck". That shows
                                         // the ACH breakdown and each plan's PayACHTotal row, and
                                         // hides the credit card ones.
                                         var payMethodExtern = ExternalPaymentProfile.Get(paymentOptions.ExternalPaymentProfileID.Value);
                                         // The profile's TypeOfPayment is passed through as is. It
                                         // shows a total only if it reads exactly "Credit Card" or
                                         // "eCheck".
                                         selectedPaymentType = payMethodExtern.TypeOfPayment;
                                     }
                                 }
                                 else
                                 {
                                     // For any other option, the option name itself is used as the
                                     // payment type.
                                     selectedPaymentType = paymentOptions.OnlinePaymentType;
                                 }
                             }
                             // The property name of the returned object is the field written back,
                             // so only SelectedPaymentType is updated. Paths that decide nothing
                             // return the value read at the start, so the visible totals stay as
                             // they were. Example: choosing the option named "Credit Card" returns
                             // "Credit Card", which shows the PayCCAmount breakdown and the
                             // PayCCTotal rows. An option name that matches neither "Credit Card"
                             // nor "eCheck" hides both breakdowns and both per-plan total rows.
                             return new { SelectedPaymentType = selectedPaymentType };
                         })
                    }
                 }
                };

                // The FormConfiguration is returned as its LayoutConfiguration base type. Its
                // items, data fields and reaction are all set in the initializer above, so nothing
                // else changes the layout before it is returned.
                return layout;
            }
        }
    }
}
