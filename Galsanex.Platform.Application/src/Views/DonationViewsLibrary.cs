/*
 * Builds the HTML display templates for a donation's payment schedule, payment history, latest
 * transactions and recurring subscriptions. Each method wraps one fixed mustache-style markup
 * string in a FieldConfiguration through FieldConfiguration.TemplateField. The class keeps no
 * state, and the methods can be called in any order. Each template reads named collections such as
 * PaymentSchedules, Payments, LatestTransactions or PaymentSubscriptions from the data it is
 * rendered against, so those property names must match that data. The three payment-table methods
 * share the same row markup and differ only in the manual-pay button and the transaction ID line.
 */
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Static holder of template factories; callers get a new FieldConfiguration from every call.
    /// </summary>
    public static class DonationViewsLibrary
    {

        /// <summary>
        /// Renders either a "None to display" line or a count plus one table row per scheduled
        /// payment, showing due date, amount due and a status styled by the item's Color value.
        /// </summary>
        public static FieldConfiguration GetPaymentScheduleTableTemplate()
        {
            // The nested notEqual blocks show the "paid / remains" note only for a partly paid
            // installment. Example: AmountDue 100, AmountAppliedTo 40, AmountRemaining 60 shows
            // "40 paid, 60 remains". If AmountAppliedTo is 0, if AmountRemaining is 0, or if both
            // are 50, the note is left out.
            var template = FieldConfiguration.TemplateField(@"
                        <div class=""tw-donation-payment-schedule-summary"">
                        {{#empty PaymentSchedules}}
                            <p>None to display.</p>
                        {{/empty}}
                        {{#notEmpty PaymentSchedules}}
                            <b>{{length PaymentSchedules}}</b> Scheduled Payments
                            <table class=""table"">
                            {{#each PaymentSchedules}}
                                <tr>
                                    <td>{{date PaymentDueDate 'm/d/Y'}}</td>
                                    <td>{{money AmountDue}}</td>
                                    <td><span class=""{{Color}}"">{{Status}}
                                                {{#notEqual AmountRemaining 0}}
                                                    {{#notEqual AmountAppliedTo 0}}
                                                        {{#notEqual AmountAppliedTo AmountRemaining}}
                                                        <br/><span class=""tw-tiny-text bolder"">
                                                        {{money AmountAppliedTo}} paid<br/>
                                                        {{money AmountRemaining}} remains
                                                        </span>
                                                        {{/notEqual}}
                                                    {{/notEqual}}
                                                {{/notEqual}}
                                        </span>
                                    </td>
                                </tr>
                            {{/each}}
                            </table>
                        {{/notEmpty}}
                        </div>
                ");

            // The template is returned as built; nothing here fills in data, which happens when
            // the field is rendered.
            return template;
        }

        /// <summary>
        /// Staff-facing payment history table; rows for declined payments can offer a manual
        /// payment button.
        /// </summary>
        public static FieldConfiguration GetPaymentsTableTemplate()
        {
            // Every cell in a row repeats the Failure test so the date, amount and title all turn
            // red together. A pending payment gets bold text and a "Pending payment:" prefix. A
            // declined one gets "Payment Declined:", and if PaymentResolved is false an
            // "[unresolved]" line is placed before it. The button stores the action name and a
            // JSON object holding DeclinedPaymentID in data attributes. The attribute uses single
            // quotes so the JSON's double quotes need no escaping.
            var template = FieldConfiguration.TemplateField(@"
                        <div class=""tw-donation-payments-summary"">
                        {{#empty Payments}}
                            <p>There have not been any payments made to this donation.</p>
                        {{/empty}}
                        {{#notEmpty Payments}}
                            <b>{{length Payments}}</b> Payments Made or Attempted<br /><em>Items in red indicate an issue with attempted payment</em>
                            <table class=""table"">
                            {{#each Payments}}
                                <tr>
                                    <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}"">{{date PaymentDate 'm/d/Y'}}</span></td>
                                    <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}"">{{money Amount}}</span></td>
                                    <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}{{#equal PaymentPending true}}font-weight:bold;{{/equal}}"">{{#equal PaymentPending true}}Pending payment: {{/equal}}{{#equal PaymentDeclined true}}{{#equal PaymentResolved false}}<b>[unresolved]</b><br/>{{/equal}}Payment Declined: {{/equal}}{{PaymentTitle}}{{#notEmpty ExtraInfo}} ({{ExtraInfo}}){{/notEmpty}}</span>
                                        {{#equal CanPay true}}
                                        <span class=""btn btn-primary tw-nice-button btn-minier"" data-action-property-name=""MakeMissedPayment"" data-parameters='{ ""DeclinedPaymentID"": ""{{DeclinedPaymentID}}"" }'>Pay Manually</span>
                                        {{/equal}}
                                    </td>
                                </tr>
                            {{/each}}
                            </table>
                        {{/notEmpty}}
                        </div>
                ");

            // Returned unchanged; its markup must stay aligned with the other payment table
            // variants if row rules change.
            return template;
        }

        /// <summary>
        /// Same payment rows as GetPaymentsTableTemplate, but without the "Pay Manually" button, so
        /// rendering it exposes no MakeMissedPayment action.
        /// </summary>
        public static FieldConfiguration GetPaymentsTableTemplatePublic()
        {
            // Failure, PaymentPending, PaymentDeclined and PaymentResolved drive the same coloring
            // and prefixes as the staff table, and ExtraInfo is shown in parentheses only when it
            // is not empty.
            var template = FieldConfiguration.TemplateField(@"
                        <div class=""tw-donation-payments-summary"">
                        {{#empty Payments}}
                            <p>There have not been any payments made to this donation.</p>
                        {{/empty}}
                        {{#notEmpty Payments}}
                            <b>{{length Payments}}</b> Payments Made or Attempted<br /><em>Items in red indicate an issue with attempted payment</em>
                            <table class=""table"">
                            {{#each Payments}}
                                <tr>
                                    <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}"">{{date PaymentDate 'm/d/Y'}}</span></td>
                                    <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}"">{{money Amount}}</span></td>
                                    <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}{{#equal PaymentPending true}}font-weight:bold;{{/equal}}"">{{#equal PaymentPending true}}Pending payment: {{/equal}}{{#equal PaymentDeclined true}}{{#equal PaymentResolved false}}<b>[unresolved]</b><br/>{{/equal}}Payment Declined: {{/equal}}{{PaymentTitle}}{{#notEmpty ExtraInfo}} ({{ExtraInfo}}){{/notEmpty}}</span>
                                    </td>
                                </tr>
                            {{/each}}
                            </table>
                        {{/notEmpty}}
                        </div>
                ");

            // Returned as built, with no per-call changes.
            return template;
        }

        /// <summary>
        /// Overload that renders the staff table with an extra small line showing the gateway
        /// transaction ID under the payment title.
        /// </summary>
        public static FieldConfiguration GetPaymentsTableTemplate(bool IsAdmin)
        {
            // The TransactionID line appears only when TransactionID is not empty, so rows for
            // payments that never reached the gateway stay as they are. The CanPay button and its
            // DeclinedPaymentID parameter match the parameterless GetPaymentsTableTemplate.
            var template = FieldConfiguration.TemplateField(@"
                        <div class=""tw-donation-payments-summary"">
                        {{#empty Payments}}
                            <p>There have not been any payments made to this donation.</p>
                        {{/empty}}
                        {{#notEmpty Payments}}
                            <b>{{length Payments}}</b> Payments Made or Attempted<br /><em>Items in red indicate an issue with attempted payment</em>
                            <table class=""table"">
                            {{#each Payments}}
                                <tr>
                                    <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}"">{{date PaymentDate 'm/d/Y'}}</span></td>
                                    <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}"">{{money Amount}}</span></td>
                                    <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}{{#equal PaymentPending true}}font-weight:bold;{{/equal}}"">{{#equal PaymentPending true}}Pending payment: {{/equal}}{{#equal PaymentDeclined true}}{{#equal PaymentResolved false}}<b>[unresolved]</b><br/>{{/equal}}Payment Declined: {{/equal}}{{PaymentTitle}}{{#notEmpty ExtraInfo}} ({{ExtraInfo}}){{/notEmpty}}</span>
                                        {{#notEmpty TransactionID}}<span style='font-size: 10px;'><br />Authorize.net Trans. ID: {{TransactionID}}</span>{{/notEmpty}}
                                        {{#equal CanPay true}}
                                        <span class=""btn btn-primary tw-nice-button btn-minier"" data-action-property-name=""MakeMissedPayment"" data-parameters='{ ""DeclinedPaymentID"": ""{{DeclinedPaymentID}}"" }'>Pay Manually</span>
                                        {{/equal}}
                                    </td>
                                </tr>
                            {{/each}}
                            </table>
                        {{/notEmpty}}
                        </div>
                ");

            // Returned as built; the template text is fixed and does not change between calls.
            return template;
        }

        /// <summary>
        /// Compact table of recent transactions showing date, amount and status, with the whole row
        /// red when Failure is true.
        /// </summary>
        public static FieldConfiguration GetLatestPaymentsTableTemplate()
        {
            // Unlike the payment tables, this reads DonatedOn rather than PaymentDate and shows a
            // plain "no payments yet" sentence instead of a paragraph when LatestTransactions is
            // empty.
            return FieldConfiguration.TemplateField(@"
                                            {{#empty LatestTransactions}}There are no payments yet.{{/empty}}
                                            {{#notEmpty LatestTransactions}}
                                            <table class=""table"">
                                            {{#each LatestTransactions}}
                                                    <tr>
                                                        <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}"">{{date DonatedOn 'm/d/Y'}}</span></td>
                                                        <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}"">{{money Amount}}</span></td>
                                                        <td><span style=""{{#equal Failure true}}color:Red;{{/equal}}"">{{Status}}</span></td>
                                                    </tr>
                                            {{/each}}
                                            </table>
                                            {{/notEmpty}}");
        }

        /// <summary>
        /// Lists the Authorize.Net recurring subscriptions linked to a donation. Green means active
        /// in JalmeVo and red means canceled or complete.
        /// </summary>
        public static FieldConfiguration GetAllPaymentSubscriptionsTemplate()
        {
            // The color comes from three nested spans. The outer span sets green. The middle span
            // sets red only when CanceledDate is not empty, and the inner span sets red only when
            // Complete is true. When a condition is false, its span is left with an empty "color:"
            // declaration, which CSS ignores, so the span inherits the outer color. For example, a
            // subscription with a CanceledDate that is not Complete turns red at the middle span,
            // and the inner span inherits that red.
            return FieldConfiguration.TemplateField(@"
                                            {{#empty PaymentSubscriptions}}This donation has no corresponding Authorize.Net subscriptions.{{/empty}}
                                            {{#notEmpty PaymentSubscriptions}}
                                            Authorize.Net Subscriptions<br /><span style='color: red; font-weight: bold'>Red</span> = inactive in JalmeVo<br /><span style='color: green; font-weight: bold'>Green</span> = active in JalmeVo<br />
                                            <span style='font-size: 11px'>Note: active status in JalmeVo may not reflect actual status in Authorize.Net if you received an alert about a mismatch.</span>
                                            <table class=""table"">
                                            {{#each PaymentSubscriptions}}
                                                    <tr>
                                                        <td><span style='color: green;'><span style='color: {{#notEmpty CanceledDate}}red !important;{{/notEmpty}}'><span style='color: {{#equal Complete true}}red !important;{{/equal}}'>{{SubscriptionId}} {{#notEmpty StartDate}}(Start: {{date StartDate 'm/d/Y'}}){{/notEmpty}}</span></span></span></td>
                                                    </tr>
                                            {{/each}}
                                            </table>
                                            {{/notEmpty}}");
        }
    }
}
