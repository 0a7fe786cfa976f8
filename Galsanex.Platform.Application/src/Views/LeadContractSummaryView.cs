/*
 * Builds a read-only contract invoice preview for one lead contract. A state loads the contract
 * summary, and a form renders its data fields through a single HTML template. PreviewLineItems
 * fetches the summary by the LeadContractID parameter, then replaces PaymentSchedulesDisplay with
 * a list built from the selected schedule, so the template's schedule list comes from that step.
 * The state getter and the form getter each build a new object on every access. This lets the
 * NoBack variants take one, change its command names and remove its toolbar and label without
 * changing the originals. Each state's LayoutCommand string equals the LayoutCommand of the form
 * it is paired with.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Admin.Interfaces;
using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Holds the amounts and line-item lists that the preview template renders. The template's
    /// money helper formats the decimals, and the lists drive its each blocks and its
    /// empty/notEmpty tests.
    /// </summary>
    public class LeadContractSummaryView : ViewConfiguration
    {
        /// <summary>
        /// Shown as an italic footnote below the table only when not empty. It is the one field in
        /// this view marked DoNotEncode.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string SummaryNotes { get; set; }

        /// <summary>
        /// The PreviewLineItems state overwrites this with BuildScheduleSummary applied to
        /// SelectedPaymentSchedule. The template lists only each entry's Title and shows a
        /// no-schedule message when the list is empty.
        /// </summary>
        [DataField]
        public List<LeadContractPaymentSchedule.Full> PaymentSchedulesDisplay { get; set; }

        [DataField]
        public bool IsTuitionSubtotal { get; set; }

        [DataField]
        public string PaymentScheduleAmountDescription { get; set; }

        [DataField]
        public Guid LeadID { get; set; }

        [DataField]
        public Guid LeadContractID { get; set; }

        [DataField]
        public string LeadFirstname { get; set; }

        [DataField]
        public string LeadLastname { get; set; }

        /// <summary>
        /// Rendered first under the Tuition heading. Its total, TuitionIntermediateTotal, is
        /// labelled Tuition Sub Total when TuitionSection has rows and Tuition Total when
        /// TuitionSection is empty.
        /// </summary>
        [DataField]
        public List<LeadContractLineItem.Full> TuitionIntermediateSection { get; set; }

        [DataField]
        public decimal TuitionIntermediateSubtotal { get; set; }

        [DataField]
        public decimal TuitionIntermediateDiscounts { get; set; }

        [DataField]
        public decimal TuitionIntermediateTotal { get; set; }

        /// <summary>
        /// Second tier of tuition rows, printed after the intermediate total and closed by a
        /// Tuition Total row showing TuitionTotal. When the list is empty, neither its rows nor
        /// that total row appear.
        /// </summary>
        [DataField]
        public List<LeadContractLineItem.Full> TuitionSection { get; set; }

        [DataField]
        public decimal TuitionSubtotal { get; set; }

        [DataField]
        public decimal TuitionDiscounts { get; set; }

        [DataField]
        public decimal TuitionTotal { get; set; }

        /// <summary>
        /// The insurance rows and their Tuition Insurance Sub Total row, which shows
        /// TuitionInsuranceTotal, appear only when this list is not empty.
        /// </summary>
        [DataField]
        public List<LeadContractLineItem.Full> TuitionInsuranceSection { get; set; }

        [DataField]
        public decimal TuitionInsuranceSubtotal { get; set; }

        [DataField]
        public decimal TuitionInsuranceDiscounts { get; set; }

        /// <summary>
        /// Also controls the separate Tuition Insurance paragraph below the table, which is hidden
        /// when this is 0.
        /// </summary>
        [DataField]
        public decimal TuitionInsuranceTotal { get; set; }

        /// <summary>
        /// Rendered under a Fees/Adjustments heading, with a subtotal row showing FeesTotal, only
        /// when the list is not empty.
        /// </summary>
        [DataField]
        public List<LeadContractLineItem.Full> FeesSection { get; set; }

        [DataField]
        public decimal FeesSubtotal { get; set; }

        [DataField]
        public decimal FeesDiscounts { get; set; }

        [DataField]
        public decimal FeesTotal { get; set; }

        /// <summary>
        /// Only each item's Title is printed, as bold right-aligned rows above the Tuition heading.
        /// No amounts are shown for these rows.
        /// </summary>
        [DataField]
        public List<LeadContractLineItem.Full> SplitContractSection { get; set; }

        [DataField]
        public decimal SplitContractTotal { get; set; }

        /// <summary>
        /// Always printed as the Contract Total row, even when every section is empty.
        /// </summary>
        [DataField]
        public decimal Total { get; set; }

        /// <summary>
        /// The template reads only Optional and OptedIn from this item, to strike through the
        /// deposit row. The amount shown comes from ContractDepositTotal.
        /// </summary>
        [DataField]
        public LeadContractLineItem.Full ContractDeposit { get; set; }

        /// <summary>
        /// The deposit row appears only when this is greater than 0.
        /// </summary>
        [DataField]
        public decimal ContractDepositTotal { get; set; }

        [DataField]
        public string ContractDepositDescription { get; set; }

        /// <summary>
        /// The Amount Due Later row appears only when this is greater than 0.
        /// </summary>
        [DataField]
        public decimal AmountDueLater { get; set; }

        /// <summary>
        /// Printed as Total Due With Contract only when it is above 0 and differs from
        /// ContractDepositTotal, so an amount equal to the deposit is not shown twice. For example,
        /// with a deposit of 500, a value of 500 shows only the deposit row, while 750 shows both
        /// rows.
        /// </summary>
        [DataField]
        public decimal AmountDueWithContract { get; set; }

        /// <summary>
        /// Printed as given after the insurance total. Because it is a string, any date formatting
        /// must happen before it is set.
        /// </summary>
        [DataField]
        public string TuitionInsuranceDueDate { get; set; }

        [DataField]
        public List<LeadContractPaymentSchedule.Full> PaymentSchedules { get; set; }

        /// <summary>
        /// Input to BuildScheduleSummary in the PreviewLineItems state. The template shows the
        /// result of that call, not this list.
        /// </summary>
        [DataField]
        public List<LeadContractPaymentSchedule.Full> SelectedPaymentSchedule { get; set; }

        [DataField]
        public decimal PaymentScheduleAmount { get; set; }

        [DataField]
        public string LeadContractPaymentScheduleTitle { get; set; }

        /// <summary>
        /// Preview Summar shows this only if the ResponsiblePerson has been selected
        /// on the contract.
        /// </summary>
        [DataField]
        public Guid? ResponsiblePersonID { get; set; }


        /// <summary>
        /// Reads LeadContractID from the parameters, falling back to Guid.Empty when it is absent,
        /// and fetches the summary. It then replaces the summary's PaymentSchedulesDisplay before
        /// returning it as the form's data.
        /// </summary>
        public StateConfiguration PreviewLineItems
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "PREVIEWLINEITEMS",
                    LayoutCommand = "PREVIEWLINEITEMSFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var lcs = LeadContract.App.GetLeadContractSummary(p.GetValueOr("LeadContractID", Guid.Empty));
                        // Must run after the summary is loaded, because it reads
                        // SelectedPaymentSchedule from the loaded object. The template's schedule
                        // block reads only PaymentSchedulesDisplay.
                        lcs.PaymentSchedulesDisplay = LeadContractPaymentSchedule.App.BuildScheduleSummary(lcs.SelectedPaymentSchedule);
                        return lcs;
                    })
                };
            }
        }


        /// <summary>
        /// Uses the same data-loading method as PreviewLineItems under different command names, and
        /// points to the form that has no toolbar and no label.
        /// </summary>
        public StateConfiguration PreviewLineItemsNoBack
        {
            get
            {
                // PreviewLineItems builds a new StateConfiguration on each access, so changing
                // this instance's commands leaves the normal preview state as it was.
                var state = PreviewLineItems;

                state.Command = "PREVIEWLINEITEMSNOBACK";
                state.LayoutCommand = "PREVIEWLINEITEMSFORMNOBACK";

                return state;
            }
        }

        /// <summary>
        /// Target of the Close toolbar item on the full form. The NoBack form removes that toolbar.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        public LayoutConfiguration PreviewLineItemsFormNoBack
        {
            get
            {
                // PreviewLineItemsForm returns a new FormConfiguration on each access, so clearing
                // its toolbar and label here affects only this instance.
                var main_state = PreviewLineItemsForm;
                // Removing the toolbar also removes the Close button it holds.
                main_state.TopToolbar = null;
                main_state.Label = null;

                // Matches the LayoutCommand that PreviewLineItemsNoBack sets, which pairs that
                // state with this form.
                main_state.LayoutCommand = "PREVIEWLINEITEMSFORMNOBACK";

                return main_state;
            }
        }

        /// <summary>
        /// Lists the fields the form carries and renders them through one mustache-style template.
        /// A line item in any section is struck through when its Optional is true and the falseOnly
        /// block on OptedIn renders. Subtotal and payment rows each depend on their own conditions.
        /// The schedule block checks ResponsiblePersonID first and PaymentSchedulesDisplay second.
        /// </summary>
        public LayoutConfiguration PreviewLineItemsForm
        {
            get
            {
                // The schedule heading depends on LeadContractPaymentScheduleID: it reads Payment
                // Schedules when that is empty and Payment Schedule Choice when it is set. The
                // listed titles always come from PaymentSchedulesDisplay.
                return new FormConfiguration
                {
                    LayoutCommand = "PREVIEWLINEITEMSFORM",

                    DataFields = new List<string>()
                    {
                        "LeadID",
                        "LeadFirstname",
                        "LeadLastname",
                        "LeadContractID",

                        "TuitionIntermediateSection",
                        "TuitionIntermediateSubtotal",
                        "TuitionIntermediateDiscounts",
                        "TuitionIntermediateTotal",

                        "TuitionSection",
                        "TuitionSubtotal",
                        "TuitionDiscounts",
                        "TuitionTotal",
                        "TuitionInsuranceSection",

                        "TuitionInsuranceSubtotal",
                        "TuitionInsuranceDiscounts",
                        "TuitionInsuranceTotal",
                        "FeesSection",

                        "FeesSubtotal",
                        "FeesDiscounts",
                        "FeesTotal",

                        "SplitContractSection",
                        "SplitContractTotal",
                        "Total",

                        "ContractDeposit",
                        "ContractDepositTotal",
                        "ContractDepositDescription",
                        "AmountDueLater",
                        "LeadContractPaymentScheduleID",
                        "LeadContractPaymentScheduleTitle",


                        "PaymentSchedules",
                        "PaymentScheduleAmount",
                        "AmountDueWithContract",
                        "TuitionInsuranceDueDate",
                        "PaymentScheduleFee",
                        "PaymentScheduleDiscount",

                        "SelectedPaymentSchedule",

                        "PaymentScheduleAmountDescription",


                        "IsTuitionSubtotal",


                        "PaymentSchedulesDisplay",
                        "ResponsiblePersonID",
                        "SummaryNotes"
                    },

                    Label = LabelConfiguration.TextOnly("Contract Invoice Preview"),

                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },

                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField (@"
                            <h2>Contract Line Items Preview</h2>
                            <div>{{LeadFirstname}} {{LeadLastname}}</div>
                            <table style=""width:600px"" class=""table"">
                                <thead>
                                    <tr>
                                        <th style=""width:300px"">Item</th>
                                        <th style=""width:100px"">Type</th>
                                        <th style=""width:100px"">Amount</th>                
                                        <th style=""width:100px"">Total</th>                
                                    </tr>
                                </thead>
                                <tbody>

                            {{#notEmpty SplitContractSection}}
                            {{#each SplitContractSection}}
                                    <tr><td class=""tw-lead-summary-bold tw-lead-summary-right"" colspan=""4"">{{Title}}</td>
                            {{/each}}
                            {{/notEmpty}}

                                    <tr><td class=""tw-lead-summary-bold"" colspan=""4"">Tuition</td>


                            {{#each TuitionIntermediateSection}}
                                    <tr {{#if Optional}}{{#falseOnly OptedIn}}style=""text-decoration:line-through""{{/falseOnly}}{{/if}}>
                                        <td>{{Title}}</td>
                                        <td>{{LineItemTypeTitle}}</td>
                                        <td class=""tw-lead-summary-right"">{{AmountDisplay}}</td>
                                        <td class=""tw-lead-summary-right"">{{money Total}}</td>
                                    </tr>
                            {{/each}}
                                {{#notEmpty TuitionSection}}
                                    <tr>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"" colspan=""3"">Tuition Sub Total</td>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"">{{money TuitionIntermediateTotal}}</td>
                                    </tr>
                                {{/notEmpty}}
                                {{#empty TuitionSection}}
                                    <tr>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"" colspan=""3"">Tuition Total</td>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"">{{money TuitionIntermediateTotal}}</td>
                                    </tr>
                                {{/empty}}
                            {{#each TuitionSection}}
                                    <tr {{#if Optional}}{{#falseOnly OptedIn}}style=""text-decoration:line-through""{{/falseOnly}}{{/if}}>
                                        <td>{{Title}}</td>
                                        <td>{{LineItemTypeTitle}}</td>
                                        <td class=""tw-lead-summary-right"">{{AmountDisplay}}</td>
                                        <td class=""tw-lead-summary-right"">{{money Total}}</td>
                                    </tr>
                            {{/each}}
                                {{#notEmpty TuitionSection}}
                                    <tr>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"" colspan=""3"">Tuition Total</td>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"">{{money TuitionTotal}}</td>
                                    </tr>                                
                                {{/notEmpty}}
                            {{#notEmpty TuitionInsuranceSection}}
                                    <tr><td class=""tw-lead-summary-bold"" colspan=""4"">Tuition Insurance</td>
                            {{#each TuitionInsuranceSection}}
                                    <tr {{#if Optional}}{{#falseOnly OptedIn}}style=""text-decoration:line-through""{{/falseOnly}}{{/if}}>
                                        <td>{{Title}}</td>
                                        <td>{{LineItemTypeTitle}}</td>
                                        <td class=""tw-lead-summary-right"">{{AmountDisplay}}</td>
                                        <td class=""tw-lead-summary-right"">{{money Total}}</td>
                                    </tr>
                            {{/each}}
                                    <tr>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"" colspan=""3"">Tuition Insurance Sub Total</td>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"">{{money TuitionInsuranceTotal}}</td>
                                    </tr>                                
                            {{/notEmpty}}

                            {{#notEmpty FeesSection}}
                                    <tr><td class=""tw-lead-summary-bold"" colspan=""4"">Fees/Adjustments</td>
                            {{#each FeesSection}}
                                    <tr {{#if Optional}}{{#falseOnly OptedIn}}style=""text-decoration:line-through""{{/falseOnly}}{{/if}}>
                                        <td>{{Title}}</td>
                                        <td>{{LineItemTypeTitle}}</td>
                                        <td class=""tw-lead-summary-right"">{{AmountDisplay}}</td>
                                        <td class=""tw-lead-summary-right"">{{money Total}}</td>
                                    </tr>
                            {{/each}}
                                    <tr>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"" colspan=""3"">Fees/Adjustments Sub Total</td>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"">{{money FeesTotal}}</td>
                                    </tr>                                
                            {{/notEmpty}}

                                    

                                    <tr>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"" colspan=""3"">Contract Total</td>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"">{{money Total}}</td>
                                    </tr>                              
                                {{#gt ContractDepositTotal 0}}
                                    <tr {{#if ContractDeposit.Optional}}{{#falseOnly ContractDeposit.OptedIn}}style=""text-decoration:line-through""{{/falseOnly}}{{/if}}>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"" colspan=""3"">Contract Deposit {{ContractDepositDescription}}</td>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"">{{money ContractDepositTotal}}</td>
                                    </tr>                                
                                {{/gt}}
                                    {{#gt AmountDueWithContract 0}}
                                    {{#notEqual AmountDueWithContract ContractDepositTotal}}
                                    <tr>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"" colspan=""3"">Total Due With Contract</td>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"">{{money AmountDueWithContract}}</td>
                                    </tr> 
                                    {{/notEqual}}
                                    {{/gt}}                             
                                {{#gt AmountDueLater 0}}
                                    <tr>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"" colspan=""3"">Amount Due Later</td>
                                        <td class=""tw-lead-summary-bold tw-lead-summary-right"">{{money AmountDueLater}}</td>
                                    </tr>                                
                                {{/gt}}
                                </tbody>
                            </table>
                            {{#notEmpty SummaryNotes}}<p>*<em>{{SummaryNotes}}</em><p>{{/notEmpty}}
                            {{#notEmpty TuitionInsuranceTotal}}
                                {{#notEqual TuitionInsuranceTotal 0}}
                                <h3>Tuition Insurance</h3>
                                <p>{{money TuitionInsuranceTotal}} due on {{TuitionInsuranceDueDate}}</p>
                                {{/notEqual}}
                            {{/notEmpty}}
                            <div>
                                {{#empty ResponsiblePersonID}} Contract has not been claimed. This is required to show schedules.{{/empty}}
                                {{#notEmpty ResponsiblePersonID}}
                                {{#empty PaymentSchedulesDisplay}}No Payment Schedule selected.{{/empty}}
                                {{#notEmpty PaymentSchedulesDisplay}}
                                    {{#empty LeadContractPaymentScheduleID}}<h3>Payment Schedules</h3>{{/empty}}
                                    {{#notEmpty LeadContractPaymentScheduleID}}<h3>Payment Schedule Choice</h3>{{/notEmpty}}
                                    <p>Total tuition and fees{{#notEmpty TuitionInsuranceTotal}}{{#notEqual TuitionInsuranceTotal 0}}  and tuition insurance{{/notEqual}}{{/notEmpty}}.</p>
                                    {{#each PaymentSchedulesDisplay}}
                                    
                                        <div class=""left"">
                                            {{Title}}
                                        </div>
                                    {{/each}}
                                {{/notEmpty}}
                                {{/notEmpty}}
                            </div>
                        ")
                    }
                };
            }
        }
    }
}
