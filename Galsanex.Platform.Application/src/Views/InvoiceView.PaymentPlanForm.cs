/*
 * Builds two invoice forms as property getters, each returning a new FormConfiguration tree on
 * every read. SetupPaymentPlanForm stacks four sections in order: invoices already on auto-pay,
 * one block per payment plan, a payment-information block holding the PaymentOptions subview and
 * the DoSetupPaymentPlan button, and a message for when nothing is outstanding. Each section shows
 * or hides by a boolean or string flag in the form data. A reaction on PaymentOptions recomputes
 * SelectedPaymentType, which then chooses between the card and eCheck totals and summaries.
 * ApplyCreditTwoForm collects a schedule choice and one AmountToApply per selected invoice, and
 * submits through its DoApplyCredit toolbar action.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Data;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views
{
    // View used for the Invoice Payment Form
    public partial class InvoiceView : CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, tw_Invoice, System.Guid>
    { 
        #region Non-Mapping Properties
        #endregion
        #region Mapping Properties
        #endregion       

        #region Action Configurations

        #endregion 
        #region Forms   
        /// <summary>
        /// Sections show or hide by flags. ShowAlreadyOnAutoPay gates the auto-pay list,
        /// ShowPaymentInfo gates the payment section, and NoOutstandingInvoices gates the "no
        /// payment required" message. Every read builds a new configuration.
        /// </summary>
        public LayoutConfiguration SetupPaymentPlanForm
        {
            // The whole tree is built in one object initializer, and the order of Items is the
            // order on screen. Some names, such as Balance, TotalDue, HasFees, Title, PayCCTotal
            // and PayACHTotal, appear only inside list templates and are absent from DataFields.
            // In the payment summary, for SelectedPaymentType "eCheck" with PayACHAmount 25, the
            // eCheck table shows Sub-Total, any non-empty plan and processing fees, and Total 25.
            // With PayACHAmount 0, only the "No Payment is Due today" line shows. A negative
            // amount matches neither gt 0 nor equal 0, so that summary renders empty.
            get
            {
                // LayoutCommand carries the same name as this property. Template placeholders and
                // data-awareness checks refer to fields by string, so renaming a property means
                // updating these strings too.
                FormConfiguration form = new FormConfiguration()
                {
                    LayoutCommand = "SetupPaymentPlanForm",
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {  ToolbarItemConfiguration.Action("Close")
                    },
                    Label = LabelConfiguration.TextOnly("Set up Automatic Payments"),
                     DataFields=new List<string>()
                    {
                        "Invoices","InvoiceID","PaymentPlanID","AlreadyOnAutoPay","InvoiceNumber",
                        "Amount","PaymentPlanExternalPaymentProfileID","PaymentPlans","PaymentPlanInvoices","ShowAlreadyOnAutoPay", "RequireSetupAutoPay", "SetupAutoPay","PaymentOptions",
                        "ForceSavePaymentMethod","PayACHAmount", "PayCCAmount","SelectedPaymentType",
                        "ShowPaymentInfo","NoOutstandingInvoices", "PaySubTotal", "PayACHFees", 
                        "PayCCFees","ACHFeeSummary","CCFeeSummary","CTFeeSummary","PayPlanFees","ShowPayPlanFees"                       
                        },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        // Already On Auto Pay List
                        new FieldSetConfiguration()
                        {
                            // Shown only when ShowAlreadyOnAutoPay is true. It lists
                            // AlreadyOnAutoPay with its own header row, separate from the plan
                            // lists below.
                            Collapsed=false, Collapsible=false,    
                            Label=LabelConfiguration.TextOnly("Already on Auto-Pay"),  
                            DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "ShowAlreadyOnAutoPay", Value = true, Type = DataAwareChangeTypeEnum.Equal },
                            Items= new List<LayoutFieldConfiguration>()                   
                            {
                                FieldConfiguration.TemplateField(@"<p>The following invoices are already set up on auto-pay. <font color='red'>No additional payments will be made today</font></p><h3>Invoices:</h3>"),
                                new FH(new FFH()
                                {
                                FieldConfiguration.TemplateField("<h4>Invoice Number</h4>"),
                                FieldConfiguration.TemplateField("<h4>Total</h4>"),
                                FieldConfiguration.TemplateField("<h4>Balance</h4>")
                            }),
                            new InlineListConfiguration()
                            {PropertyName="AlreadyOnAutoPay",
                            Items=new List<LayoutFieldConfiguration>()
                            {
                                new FH(new FFH()
                                {
                                FieldConfiguration.TemplateField("{{InvoiceNumber}}"),
                                FieldConfiguration.TemplateField("{{money Amount}}"),
                                FieldConfiguration.TemplateField("{{money Balance}}")
                                })
                            }
                        }
                            }
                        },
                         // Payment Plan List
                         new InlineListConfiguration(){PropertyName="PaymentPlans",Items=new List<LayoutFieldConfiguration>()
                         {
                             new FieldSetConfiguration()
                        {
                            // Repeated once for each entry in PaymentPlans. The fee list appears
                            // only when HasFees is true, and each fee line is dropped when its
                            // summary is empty. Below the invoice rows, only the total matching
                            // SelectedPaymentType is shown.
                            Collapsed=false, Collapsible=false,    
                            Label=LabelConfiguration.TextOnly("{{PaymentPlanType}}: {{Title}}"),    
                            PropertyName="APlan",              
                            Items= new List<LayoutFieldConfiguration>()                   
                            {
                            FieldConfiguration.TemplateField(
                            @"The {{PaymentPlanType}} payment plan has the following fees:<ul>
                                                                        {{#notEmpty CCFeeSummary}}<li>{{CCFeeSummary}} Fee per transaction for Credit Card. </li>{{/notEmpty}}
                                                                        {{#notEmpty ACHFeeSummary}}<li>{{ACHFeeSummary}} Fee per transaction for eCheck. </li>{{/notEmpty}}
                                                                        {{#notEmpty CTFeeSummary}}<li>{{CTFeeSummary}}</li>{{/notEmpty}}
                                                                        </ul>
                                                                        ").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="HasFees",Value=true,Type=DataAwareChangeTypeEnum.Equal}),
                            FieldConfiguration.TemplateField("<h3>Invoices:</h3>"),
                                new FH(new FFH()
                                {
                                FieldConfiguration.TemplateField("<h4>Invoice Number</h4>"),
                                FieldConfiguration.TemplateField("<h4>Total</h4>"),
                                FieldConfiguration.TemplateField("<h4>Balance</h4>"),
                                FieldConfiguration.TemplateField("<h4>Due Today</h4>")
                            }),
                                  new InlineListConfiguration()
                            {PropertyName="PaymentPlanInvoices",
                            Items=new List<LayoutFieldConfiguration>()
                            {
                                new FH(new FFH()
                                {
                                FieldConfiguration.TemplateField("{{InvoiceNumber}}"),
                                FieldConfiguration.TemplateField("{{money Amount}}"),
                                FieldConfiguration.TemplateField("{{money Balance}}"),
                                FieldConfiguration.TemplateField("{{money TotalDue}}")
                                })
                            }
                        },
                        new FH(new FFH(){
                        FieldConfiguration.TemplateField(@""),
                        FieldConfiguration.TemplateField(@""),
                        FieldConfiguration.TemplateField(@"Total:"),
                        FieldConfiguration.TemplateField(@"{{money PayCCTotal}}")
                        }).WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="SelectedPaymentType",Value="Credit Card",Type=DataAwareChangeTypeEnum.Equal}),
                        new FH(new FFH(){
                        FieldConfiguration.TemplateField(@""),
                        FieldConfiguration.TemplateField(@""),
                        FieldConfiguration.TemplateField(@"Total:"),
                        FieldConfiguration.TemplateField(@"{{money PayACHTotal}}")
                        }).WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="SelectedPaymentType",Value="eCheck",Type=DataAwareChangeTypeEnum.Equal}),

                            }
                         }
                        }},
                        // Payment Method
                        new FieldSetConfiguration()
                        {
                            Collapsed=false, Collapsible=false,    
                            Label=LabelConfiguration.TextOnly("Payment Information"),     
                            PropertyName="PaymentSummary",    
                            DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "ShowPaymentInfo", Value = true, Type = DataAwareChangeTypeEnum.Equal },
                            Items= new List<LayoutFieldConfiguration>()                   
                            {
                                FieldConfiguration.TemplateField(@" 
{{#gt PayACHAmount 0}}
<table>
  <tr>
    <td><strong>Sub-Total:</strong></td>
    <td align=""right"">{{money PaySubTotal}}</td>
  </tr>

{{#notEmpty PayPlanFees}}
  <tr>
    <td><strong>Plan Fees:</strong></td>
    <td align=""right"">{{money PayPlanFees}}</td>
  </tr>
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
                                ").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="SelectedPaymentType",Value="eCheck",Type=DataAwareChangeTypeEnum.Equal}),
                                FieldConfiguration.TemplateField(@"
{{#gt PayCCAmount 0}}
<table>
  <tr>
    <td><strong>Sub-Total:</strong></td>
    <td align=""right"">{{money PaySubTotal}}</td>
  </tr>

{{#notEmpty PayPlanFees}}
  <tr>
    <td><strong>Plan Fees:</strong></td>
    <td align=""right"">{{money PayPlanFees}}</td>
  </tr>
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
                                ").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="SelectedPaymentType",Value="Credit Card",Type=DataAwareChangeTypeEnum.Equal}),
                                SubviewConfiguration.SimpleAsFit("null",typeof(UnifiedPaymentItemsView),"PublicOnlineOnlyAllowSaving").WithPropertyName("PaymentOptions"),  
                                    FieldConfiguration.Button("DoSetupPaymentPlan")                     
                            }
                        },
                        // If no invoices selected or Invoices do not need payment, show message
                        new FieldSetConfiguration()
                        {
                            Collapsed=false, Collapsible=false,                       
                            Label=LabelConfiguration.EmptyLabel(),   
                            DataAwareness=new DataAwareChangeConfiguration(){PropertyName="NoOutstandingInvoices",Value=true,Type=DataAwareChangeTypeEnum.Equal},  
                                Items= new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField(@"<h4>No selected invoices require payment</h4>")

                            }
                        }
                },
                Reactions=new List<ReactionConfiguration>()
                {
                    new ReactionConfiguration()
                    {
                         // Runs whenever the PaymentOptions subview changes. It recomputes
                         // SelectedPaymentType, and that value decides which per-plan total and
                         // which payment summary the form shows.
                         Trigger=new ReactionTriggerConfiguration("PaymentOptions"),
                         ReactionMethod=MethodConfiguration.ReactionLambdaMethod("Doselectedpaymentreactionmethod",
                         parms=>{
                             // Both values are read before any branch so that every path ends by
                             // returning selectedPaymentType. As a trace, OnlinePaymentType
                             // "eCheck" returns "eCheck". "Saved Payment Method" with a profile
                             // whose TypeOfPayment is "Credit Card" returns "Credit Card" and
                             // shows PayCCTotal and the card summary. "Saved Payment Method" with
                             // no profile ID returns whatever SelectedPaymentType the form already
                             // had. The result is returned as an anonymous object whose property
                             // name matches the form field, so the field name must stay
                             // SelectedPaymentType for the visibility rules to see the change.
                             var paymentOptions=parms.GetValueOr<PaymentOptionsShape>("PaymentOptions",null);
                             // GetValueOr returns null when the key is absent, so a first change
                             // with no prior selection can come back null.
                             string selectedPaymentType=parms.GetValueOr<string>("SelectedPaymentType",null);
                             // With no payment options, the previous selection is returned
                             // unchanged.
                             if(paymentOptions!=null)
                             {
                                 // Exact string match. Any other OnlinePaymentType value is copied
                                 // straight into SelectedPaymentType in the else branch.
                                 if(paymentOptions.OnlinePaymentType=="Saved Payment Method")
                                 {
                                     // A saved method with no profile chosen leaves
                                     // SelectedPaymentType at whatever value the form already
                                     // held.
                                     if(paymentOptions.ExternalPaymentProfileID.HasValue)
                                     {
                                         // The profile is fetched each time the reaction fires
                                         // while a saved method with an ID is selected.
                                         // item.TypeOfPayment is read with no null check, so this
                                         // path needs Get to return a profile for every ID the
                                         // PaymentOptions subview can supply. The stored
                                         // TypeOfPayment must be spelled exactly "Credit Card" or
                                         // "eCheck" to match the DataAwareness values. Any other
                                         // spelling hides both per-plan totals and both payment
                                         // summaries, even though a profile is chosen.
                                         var item=ExternalPaymentProfile.Get(paymentOptions.ExternalPaymentProfileID.Value);
                                           // For a saved profile, its TypeOfPayment takes the
                                           // place of the generic "Saved Payment Method" label.
                                           // The totals and summaries then switch between card and
                                           // eCheck by the underlying type.
                                           selectedPaymentType=item.TypeOfPayment;
                                     }                                   
                                 }
                                 else
                                 {
                                     // A null OnlinePaymentType also reaches this branch, because
                                     // null never equals "Saved Payment Method". In that case
                                     // SelectedPaymentType becomes null, which hides both
                                     // summaries. A value such as "Credit Card" passes through
                                     // unchanged and directly matches the card-only rows. If the
                                     // subview gains a new payment type label, the form shows no
                                     // total or summary for it until a DataAwareness rule with
                                     // that exact string is added to the per-plan totals and the
                                     // payment-information templates.
                                     selectedPaymentType=paymentOptions.OnlinePaymentType;
                                 }
                             }
                             // The visible sections key on exactly "Credit Card" or "eCheck". Any
                             // other result, including null, hides both the per-plan totals and
                             // both payment summaries.
                             return new { SelectedPaymentType = selectedPaymentType };
                         })
                    }
                }
                };
                // The FormConfiguration is returned through its base type LayoutConfiguration. A
                // new instance is built per read, so a caller that alters the returned tree does
                // not change what the next read of SetupPaymentPlanForm produces. The string names
                // in DataFields, the templates, the DataAwareness rules and the reaction's trigger
                // and return value must all stay in step. A field renamed in one place but not the
                // others simply stops rendering or reacting, with no compile-time error.
                return form;
            }
        }
        /// <summary>
        /// Second step of applying credit. The user picks a schedule choice and enters an
        /// AmountToApply for each entry in SelectedInvoices.
        /// </summary>
        public LayoutConfiguration ApplyCreditTwoForm
        {
            // The "Available Credit" header shows StillDue, not AvailableAmount, even though both
            // are in DataFields. InvoiceNumber appears twice. In the header row it is the form's
            // own field, while inside the SelectedInvoices list each row shows its entry's
            // InvoiceNumber and Balance beside that entry's AmountToApply input. The radio group
            // binds to ScheduleChoice, so the chosen pick-list item is stored under that name for
            // the DoApplyCredit action to read.
            get
            {
                // Radio items come from PaymentScheduleApplyChoicePickList.GetItems(null) each
                // time the form is built, so the choice list reflects the pick list at that
                // moment.
                FormConfiguration form = new FormConfiguration()
                {
                    LayoutCommand = "ApplyCreditTwoForm",    
                   Label=LabelConfiguration.TextOnly("Step Two"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close"),ToolbarItemConfiguration.Action("DoApplyCredit")
                    },
                    DataFields = new List<string>()
                    {"AvailableAmount","SelectedInvoices","StillDue","Distributes","ScheduleChoice","InvoiceNumber","InvoiceDescription"},
                    Items = new List<LayoutFieldConfiguration>()
                    {  new FH(new FFH()
                    {
                        FieldConfiguration.TemplateField(@"<h4>Available Credit</h4>{{money StillDue}}"),
                                FieldConfiguration.TemplateField(@"<h4>Invoice Number</h4>{{InvoiceNumber}}"),
                                FieldConfiguration.TemplateField(@"<h4>Description</h4>{{InvoiceDescription}}"),

                    }),
                    FieldConfiguration.RadioGroup("ScheduleChoice","Schedule Choice",
                    new RadioGroupConfiguration()
                    {
                        Items=new PaymentScheduleApplyChoicePickList().GetItems(null)
                    }),
                    new InlineListConfiguration(){PropertyName="SelectedInvoices",
                    Items=new List<LayoutFieldConfiguration>()
                        {new FH(new FFH()
                        {
                            FieldConfiguration.TemplateField(@"Invoice: {{InvoiceNumber}}"),
                            FieldConfiguration.TemplateField(@"Invoice Balance: {{money Balance}}"),
                            FieldConfiguration.Auto("AmountToApply")                                  
                        })
                        }}

                    }
                };

                // The form has three body items in order: the header row, the schedule radio group
                // and the per-invoice list. Unlike SetupPaymentPlanForm, it places its submit
                // action, DoApplyCredit, in the top toolbar beside Close rather than as a button
                // inside the body. Like the other form, it is rebuilt on every read, including a
                // fresh pick-list query for the radio items.
                return form;
            }
        }

        

        #endregion

    }
}
