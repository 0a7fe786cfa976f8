/*
 * Compares recurring payment subscriptions held locally with those at the Authorize.Net gateway,
 * builds an HTML alert report of the differences and hands it to
 * AuthNetNightlySubscriptionsAlert.SendAlerts. Each public entry point picks a date range relative
 * to the client's current time, or none for the daily run, and passes it to PerformAuthNetTasks.
 * That method pulls settled transactions and refunds, passes each transaction to
 * CheckSettledPaymentFromAuthNet, and only then calls the report method with the refunds. The
 * report method fetches every local and gateway list up front and appends one block per kind of
 * mismatch to a shared StringBuilder. A single issue counter, ddp_count, chooses the subject and
 * header. All results are merged into one ValidationResultCollection returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Data.SqlClient;
using Galsanex.Common.AuthNet;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common;
using System.Data;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public partial class DonationRecurTemplate : GalsanexPlatformObject<DonationRecurTemplate, Data.tw_DonationRecurTemplate>, IDonation, ITitleExpression<Data.tw_DonationRecurTemplate>
    {
        public partial class App : GalsanexCrudApplicationLogic<DonationRecurTemplate, Data.tw_DonationRecurTemplate, DonationRecurTemplate.Full, Guid, App>
        {
            // Yell at someone if their donation isnt given!
            private static ValidationResultCollection SendAuthnetReconcileEmailReport(List<RefundShape> refund_shape)
            {
                // Only the merge with the SendAlerts result changes this value. If an exception is
                // thrown earlier, the method returns this starting value and the exception goes to
                // SystemLog instead.
                ValidationResultCollection result = ValidationResultCollection.Success;

                // The try covers more than the fetches. Per-parent title lookups, local and
                // invoice lookups inside the loops, every string.Format call and the send itself
                // all run inside it. An exception from any of them ends the run with no alert
                // sent.
                try
                {
                    // The paged result itself is dereferenced at once, while its PagedData may be
                    // null. A null PagedData only leaves Section 1 out, through the check further
                    // down.
                    var ret = DeclinedPayment.App.GetUnresolvedDeclines();
                    var ddp = ret.PagedData;

                    // All data is fetched before any HTML is built. A failure in any of these
                    // calls abandons the whole report rather than sending a partial one.
                    var donation_subs = PaymentSubscription.App.GetAllActive();
                    // The active gateway list drives three checks: the in-sync test for each local
                    // subscription, the whole gateway-side loop, and the filter that finds local
                    // subscriptions with no active gateway match.
                    var active_auth = SubscriptionActions.GetListOfActiveSubscriptions();
                    var expiring_subs = SubscriptionActions.GetListOfExpiringSubscriptions();
                    // Each entry in this list becomes one expiring-card issue near the end of the
                    // body, whatever state the matching local record is in.
                    var expiring_cards = SubscriptionActions.GetListOfExpiringCards();
                    var refunds = new List<RefundShape>();
                    var settled = SubscriptionActions.GetSettled(ref refunds);
                    // Holds inactive gateway subscriptions of all statuses. The three status
                    // filters below split it. The active-locally, inactive-at-gateway entries also
                    // read names and amounts from it.
                    var all_auth = SubscriptionActions.GetListOfInactiveSubscriptions();
                    // Status matching is exact and case-sensitive against the gateway's lowercase
                    // status names.
                    var all_cancel = all_auth.Where(x => x.Status == "canceled");
                    // These are deferred LINQ queries over all_auth. They are evaluated only when
                    // their foreach runs near the end, and they filter the list again each time
                    // they are enumerated.
                    var all_suspend = all_auth.Where(x => x.Status == "suspended");
                    var all_terminated = all_auth.Where(x => x.Status == "terminated");

                    // The main body buffer takes blocks in this order: declines, local-side audit,
                    // gateway-side audit, refunds, settlement entries, expiring cards, then
                    // canceled and suspended entries. Missing-locally entries go to a second
                    // buffer that is appended after all of these.
                    var sb = new StringBuilder();
#pragma warning disable 0612, 0618
                    // These markers are plain HTML spans, passed as the first format argument of
                    // most entries. The good and bad marks also replace the per-donor placeholder
                    // in the local-side audit.
                    const string good = "<span style=\"font-size: 20px;color:green;font-weight:bold;\">✓</span>";
                    const string bad = "<span style=\"font-size: 32px;color:red;font-weight:bold;\">×</span>";
                    const string unknown = "<span style=\"font-size: 32px;color:blue;font-weight:bold;\">?</span>";
#pragma warning restore

                    // Client setting that decides whether active gateway subscriptions with no
                    // JalmeVo record are reported and counted.
                    var show_missing = AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo.GetValue();
                    // Counts issues across every section, not just declines. It picks the subject
                    // and header and is passed to SendAlerts.
                    var ddp_count = 0;
                    // This summary line is placed only in the issue header, never in the no-issues
                    // header.
                    var ddp_err_txt = "";

                    // With no unresolved declines, Section 1 is left out entirely and ddp_err_txt
                    // stays empty in the summary.
                    if (ddp != null && ddp.Count > 0)
                    {
                        // For example, 3 unresolved declines give "There are 3 unresolved declined
                        // payments..." here, and the loop below adds 3 to ddp_count.
                        ddp_err_txt = string.Format("<div style=\"font-size:14px;\">There are {0} unresolved declined payments. Please resolve these as QUICKLY as possible.</div>", ddp.Count);

                        // The configured system and gateway names are concatenated into the
                        // literal, so Section 1's heading and help text follow the rebranding
                        // settings.
                        sb.Append(@"____________________________________________________________<br /><h2>Section 1: Unresolved Declined Payments</h2><br /><i>Some issues may be reported in multiple sections. Thus, resolving these may fix the issues in the other sections, too.</i><br /><br /><b>For help resolving these:</b><br />(1) Log in to " + RebrandingConfig.SystemName + @".<br />(2) Make sure the 'Payment Widgets' are enabled (especially 'Declined Payments' and 'Unresolved Returned eChecks'). If they are not, edit your dashboard to enable them (contact JalmeVo support if you are unsure how to do this).<br />(3) Read the instructions in the widgets for assistance in fixing your declined payments issues (or access the instructions from here: <a href='https://help.vendor.example/hc/en-us/articles/360018959452'>Help Managing Unprocessed " + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + " Payments</a>)");

                        foreach (DeclinedPayment.Full d in ddp)
                        {
                            // Each unresolved decline counts as one issue.
                            ddp_count++;
                            // Each decline line is the red mark followed by the payment date,
                            // parent title and description, each in its default string form.
                            sb.AppendFormat("<p>{0} {1}: {2} {3}</p>", bad, d.PaymentDate, d.ParentTitle, d.PaymentDescription);
                        }
                    }

                    // One group per parent record. The header counts groups as donors: 5
                    // subscriptions spread over 3 parents reads "5 total ... tied to 3 donors".
                    var don_by_pid = donation_subs.GroupBy(x => x.ParentID);

                    // The local-side section is always written, even with no active local
                    // subscriptions. Its line then reads "0 total ... tied to 0 donors".
                    sb.Append(@"____________________________________________________________<br /><h2>Section 2: Audit from the " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " side</h2><br /><i>Some issues may be reported in multiple sections. Thus, resolving these may fix the issues in the other sections, too.</i>");

                    var don_msg = string.Format("<div style=\"font-size:14px;\">{0} total active Donation Subscriptions in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + ", tied to {1} donors.</div>", donation_subs.Count, don_by_pid.Count());
                    sb.Append(don_msg);
                    // Each parent's block is built in its own inner_sb. The good or bad mark can
                    // only be decided after all of that parent's subscriptions have been checked.
                    foreach (var donation in don_by_pid)
                    {
                        // GroupBy never yields an empty group, so the first item always exists.
                        // The parent title is taken from it.
                        var donation_sub = donation.FirstOrDefault();
                        // This is one extra lookup per parent. Grouping is by ParentID alone, so
                        // the parent class passed here comes only from the group's first
                        // subscription.
                        var parent_title = PaymentSubscription.App.GetParentDescription(donation_sub.ParentID, donation_sub.ParentSystemClassID);
                        StringBuilder inner_sb = new StringBuilder();
                        // Four braces on each side become two in the AppendFormat output, so the
                        // text holds exactly the string that the Replace below searches for. With
                        // two braces here the output would be a single-brace token and the Replace
                        // would find nothing.
                        inner_sb.AppendFormat("<div><span>{{{{GoodOrBad}}}}</span>  <b>{0}</b><br />", parent_title);
                        // This flag is cleared only in the branch where the subscription is absent
                        // from the active gateway list.
                        bool success = true;
                        // The note is shown only when one parent has more than one active
                        // subscription.
                        if (donation.Count() > 1)
                            inner_sb.AppendFormat("<p><b>NOTE:</b> You may see multiple subscriptions listed below for a single pledge or recurring gift, this is normal.<p>");
                        // Ordered by gateway id so a donor's entries appear in the same order on
                        // each run.
                        foreach (var donation_subscription in donation.OrderBy(x => x.SubscriptionId))
                        {
                            var donation_sub_id = donation_subscription.SubscriptionId;
                            // Each subscription line opens with its gateway id. One of three
                            // outcomes is then appended: found active, found directly in another
                            // status, or not found at all.
                            inner_sb.AppendFormat("<p style=\"margin-left:25px;\">Authorize.Net Subscription ID ({0}):", donation_sub_id);
                            // A match in the active gateway list means the pair is in sync.
                            // Nothing is counted and only the gateway status is printed.
                            var auth_cancel = active_auth.Where(x => x.SubscriptionId == donation_sub_id).FirstOrDefault();
                            if (auth_cancel != null)
                            {
                                inner_sb.AppendFormat(" Found in " + RebrandingConfig.PaymentGatewayCompanyName + ": {0}", auth_cancel.Status);
                            }
                            else
                            {
                                SubscriptionInfo subStat = null;
                                // Marks the donor block bad before the direct lookup decides
                                // whether the subscription simply completed.
                                success = false;

                                // Logged as soon as the subscription is missing from the active
                                // list, before the direct lookup. Subscriptions that turn out to
                                // be expired still get this log entry.
                                AuthNetLog.App.LogResultsAndStrings("Suggested Corrections: Auth.net subscription not found, if JalmeVo is active", new ValidationResultCollection("Authorize.net can't find the subscription: " + donation_sub_id), donation_subscription.PaymentSubscriptionID.ToString());
                                // The subscription is counted before its status is known, and the
                                // count is undone below when the lookup reports it expired. For
                                // example, two missing subscriptions where one is expired add 1 in
                                // total.
                                ddp_count++;
                                // Any exception from the direct lookup is swallowed. A lookup
                                // failure therefore shows up the same as "no subscription in any
                                // state was found".
                                try
                                {
                                    // This is a separate gateway call for each subscription
                                    // missing from the active list. Many missing ids mean many
                                    // calls during one report.
                                    subStat = SubscriptionActions.GetSubscription(donation_sub_id);
                                }
                                catch (Exception)
                                {
                                }
                                if (subStat != null)
                                {
                                    // Only the exact lowercase status "expired" counts as
                                    // completed. Any other status the lookup returns gets the
                                    // inactive or canceled advice.
                                    if (subStat.Status == "expired" )
                                    {
                                        inner_sb.AppendFormat(" Found in " + RebrandingConfig.PaymentGatewayCompanyName + ": completed, no further action needed.", subStat.Status);
                                        success = true;
                                        // This takes back the increment made when the subscription
                                        // was found missing from the active list.
                                        ddp_count--;
                                    }
                                    else
                                    {
                                        var txt = "Inactive/Canceled";
                                        // txt is a fixed label. {1} puts the local
                                        // PaymentSubscriptionID into the staff-only note so
                                        // support can find the record.
                                        inner_sb.AppendFormat(" <b style='color: red;'>{0}</b> subscription found in " + RebrandingConfig.PaymentGatewayCompanyName + ".<br/><b>Suggested course of action:</b> Our recommendation would be to cancel the corresponding subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + ". If you wish to restart if after, you may do so by entering new payment information. (Do not attempt to restart it directly from " + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + ", if you do, the two systems will remain out of sync.)<br />If you need further assistance, contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " support. (<i>For " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " staff only: PaymentSubscriptionID is {1}. Forward this info to " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " support if you cannot resolve this issue on your own.</i>)", txt, donation_subscription.PaymentSubscriptionID, donation_sub_id);
                                    }
                                }
                                else
                                {
                                    // The text has no format placeholders, so Append is used. Its
                                    // advice is to terminate and recreate, where the inactive case
                                    // advises cancelling.
                                    inner_sb.Append(" (<b>No " + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + " subscription in any state was found in " + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + ".</b><br />This usually occurs if an admin manually adjusted something in " + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + " (e.g., terminated a subscription) rather than doing so in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + ". This puts the two systems out of sync, we recommend always initiating adjustments from " + Galsanex.Common.Lib.RebrandingConfig.SystemName + ", not " + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + ".<br/><b>Suggested course of action:</b><br />(1) Terminate the subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + ".<br />(2) If you wish to restart it, you will need to create a new subscription and re-enter the payment information in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + ".)");
                                }
                            }
                            // This closes the paragraph opened for this subscription's line,
                            // whichever of the three branches ran.
                            inner_sb.Append(@"</p>");
                        }
                        inner_sb.AppendFormat("</div>");
                        var this_result = inner_sb.ToString();
                        // Swaps the placeholder for the final marker. One failing subscription in
                        // the group makes the whole donor block show the red mark.
                        this_result = this_result.Replace("{{GoodOrBad}}", success ? good : bad);
                        // The block reaches the main body only after the placeholder has been
                        // swapped, so sb never holds the placeholder text.
                        sb.Append(this_result);
                    }


                    // The gateway-side audit starts from the active gateway list, the reverse of
                    // the local-side audit. One pair out of sync can therefore appear in both
                    // sections.
                    sb.Append(@"____________________________________________________________<br /><h2>Section 3: Audit from the " + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + " side</h2><br /><i>Some issues may be reported in multiple sections. Thus, resolving these may fix the issues in the other sections, too.</i>");

                    var authnet_msg = string.Format(@"<div style=""font-size: 14px;"">{0} total active subscriptions in " + RebrandingConfig.PaymentGatewayCompanyName + "</div>", active_auth.Count);
                    sb.Append(authnet_msg);

                    // This buffer keeps missing-locally entries apart so they end up after
                    // everything else in the body. Entries are added to it only while show_missing
                    // is set.
                    var missing_in_jalmevo = new StringBuilder();
                    // Each active gateway subscription gets one of these outcomes: an amount
                    // mismatch, a schedule mismatch, a plain active line, an inactive-locally
                    // entry, or a missing-locally entry. With show_missing off, the last case
                    // writes nothing.
                    foreach (var auth_sub in active_auth)
                    {
                        // A linear search of the JalmeVo list for each active gateway subscription.
                        // The cost grows with the product of the two list sizes.
                        var donation_sub = donation_subs.Where(x => x.SubscriptionId == auth_sub.SubscriptionId).FirstOrDefault();
                        if (donation_sub != null)
                        {
                            // Amounts are compared exactly. A JalmeVo amount of 0 is never a
                            // mismatch: JalmeVo 0 against gateway 25 goes on to the schedule check
                            // below, while JalmeVo 20 against gateway 25 is reported here.
                            if (donation_sub.Amount != auth_sub.Amount && donation_sub.Amount != 0)
                            {
                                // The correct gateway amount is logged under the local
                                // PaymentSubscriptionID, so the correction can be traced to one
                                // record as well as appearing in the alert.
                                AuthNetLog.App.LogResultsAndStrings("Suggested Corrections: Auth.net subscription and AmountsMismatched", new ValidationResultCollection("Auth.net correct amount: " + auth_sub.Amount), donation_sub.PaymentSubscriptionID.ToString());
                                ddp_count++;
                                // {3} and {4} carry the gateway first and last names, and {2}
                                // gives the local id for the staff-only note.
                                sb.AppendFormat("<p>{0} AMOUNT MISMATCH - Authorize.Net Subscription ID ({1}): The installment payment amount is mismatched between and Authorize.Net subscription and a JalmeVo subscription for {3} {4}.<br/><div><b>Suggested course of action:</b><br />(1) Locate the corresponding donation in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " and edit it.<br />(2) If it's a pledge, change its schedule in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + ". This will force the two systems to re-sync, the downside is this requires you to <strong>re-enter the payment information</strong>.<br />(3) If it's a recurring gift, change the amount (of the installment) in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + ". This will re-sync the two systems without requiring you to re-enter payment information.<br /><br />(<i>For " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " staff only: PaymentSubscriptionID is {2}. Forward this info to " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " support if you are unable to resolve after following the above steps.</i>)</p>", bad, auth_sub.SubscriptionId, donation_sub.PaymentSubscriptionID, auth_sub.FirstName, auth_sub.LastName);

                            }
                            else
                            {
                                // The plain active line is printed unless a failed schedule match
                                // clears this flag.
                                var regularPaymentSchedule = true;
                                // This holds the matching schedule row, if any. It is read only to
                                // add the "also found Payment Schedule item(s)" suffix to the
                                // active line.
                                PaymentSchedule.Full ddd = null;

                                // Only subscriptions whose parent is an Invoice are checked
                                // against a payment schedule. Others go straight to the active
                                // line.
                                if(donation_sub.ParentSystemClassID == new Invoice().GetSystemClassId())
                                {
                                    // ParentID is used as the invoice id because the parent class
                                    // was just compared with a new Invoice's class id. That
                                    // Invoice instance exists only to supply the class id.
                                    var installment = PaymentSchedule.App.GetByInvoiceIDWithStatusIntact(donation_sub.ParentID);
                                    // If the invoice has no schedule data, the check is skipped
                                    // and the subscription is reported as active. ddd stays null,
                                    // so the "also found Payment Schedule item(s)" suffix is left
                                    // off.
                                    if(installment != null && installment.PagedData != null)
                                    {
                                        // A schedule row matches when the gateway amount equals
                                        // either its full amount due or its remaining amount. For
                                        // example, a row due 100 with 40 remaining matches a
                                        // gateway amount of 40.
                                        ddd = installment.PagedData.Where(x => x.AmountDue == auth_sub.Amount || x.AmountRemaining == auth_sub.Amount).FirstOrDefault();
                                        // For example, rows due 100 and 50, each with 0 remaining,
                                        // against a gateway amount of 40 give no match, so this
                                        // mismatch branch runs.
                                        if(ddd == null)
                                        {
                                            // Try to be helpful
                                            var tdr = Invoice.App.Get(donation_sub.ParentID);
                                            // Hides the plain "Active" line for this subscription,
                                            // because the mismatch entry above replaces it.
                                            regularPaymentSchedule = false;
                                            // This is one issue per active gateway subscription
                                            // whose invoice schedule has no row matching its
                                            // amount.
                                            ddp_count++;
                                            // {3:C2} formats the gateway amount as currency with
                                            // two decimals under the current culture. {2} is the
                                            // invoice number from the lookup just above.
                                            sb.AppendFormat(@"<p>{0} Authorize.Net Subscription ID ({1}): <b>" + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + " found a scheduled installment payment of {3:C2} for a donation by {4} {5}; however, we were unable to find an installment payment that matched this exact amount in " + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + @" for the corresponding donation.</b><br/>
                                                    <b>Suggested course of action:</b><br />(1) Change the Payment Schedule amounts by hand (this is the recommended solution, but it requires assistance from " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " support staff who must manually edit this in the database for you free of charge), or re-do the Donation (i.e., locate the donation in " + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + " and edit it to change its payment information) so it fixes itself the next time the two systems sync, which usually happens nightly. If you decide to submit this request to " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" for help, please submit this entire error message to our staff in order to speed up the troubleshooting for you.<br/>
                                                    The " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " Invoice Number is {2}<br/>The " + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + " Subscription amount is {3:C2}</p>", bad, auth_sub.SubscriptionId, tdr.InvoiceNumber, auth_sub.Amount, auth_sub.FirstName, auth_sub.LastName);

                                        }
                                    }
                                }


                                // " from" is added only when the gateway has a first or last name.
                                // The amount is printed with a literal "$" and the decimal's
                                // default ToString, not currency formatting.
                                if (regularPaymentSchedule)
                                    sb.AppendFormat("<p>{0} Authorize.Net Subscription ID ({1}): Active, tied to {2}{3}{4}{5}{6}{7}</p>", good, auth_sub.SubscriptionId, donation_sub.ParentSystemClassTitle, (string.IsNullOrEmpty(auth_sub.FirstName) && string.IsNullOrEmpty(auth_sub.LastName)) ? "" : " from", " " + auth_sub.FirstName, " " + auth_sub.LastName, " ($" + auth_sub.Amount.ToString() + ")", (ddd != null) ? " (also found Payment Schedule item(s) matching Amount)." : ".");

                            }
                        }
                        else
                        {
                            // Not in JalmeVo's active set, so this looks the id up in any state. A
                            // hit means JalmeVo holds it as completed or canceled while the gateway
                            // still bills it.
                            var missing_sub = PaymentSubscription.App.GetBySubscriptionId(auth_sub.SubscriptionId);
                            // A record found here exists locally but is not among the active ones.
                            // Its Complete flag chooses between "marked as Completed" and the
                            // canceled date.
                            if (missing_sub != null)
                            {
                                AuthNetLog.App.LogResultsAndStrings("Suggested Corrections: Auth.net subscription is available, but " + RebrandingConfig.SystemName + " source is inactive", new ValidationResultCollection("Either an " + RebrandingConfig.SystemName + " source is delete (canceled), or it was turned to inactive"), missing_sub.PaymentSubscriptionID.ToString());
                                // Counted once per active gateway subscription, whether the local
                                // record is completed or canceled.
                                ddp_count++;
                                // Inactive JalmeVo subscriptions
                                sb.AppendFormat(@"<p>{0} JALMEVO INACTIVE/AUTHNET ACTIVE - Authorize.Net Subscription ID ({1}): An inactive({2}) " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " Donation Subscription was found for this active Authorize.Net subscription.<br/><b>Suggested course of action:</b><br />(1) First, <a href='https://account.authorize.net/'>log in to Authorize.Net</a> then go to the <a href='https://account.authorize.net/UI/themes/anet/ARB/SubscriptionSearch.aspx'>Subscription Search</a> (if link doesn't work just go the Authorize.Net home page, click on 'Recurring Billing' under tools on the left, then click on 'Search ARB Subscriptions' under Search & Reports)<br />(2) Copy and paste the following Authorize.Net Subscription ID into the subscription search box: {1}.<br />(3) After finding the details about this subscription, you must decide how to handle it. Our recommendation would be to cancel it in Authorize.Net and re-start it in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " by creating a new subscription and re-entering the payment info so both systems are in sync (there is no other way to get them back in sync).<br />(4) If you need further assistance, contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" support.<br />(<i>For " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" staff only: PaymentSubscriptionID is {3}. Forward this info to " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " support if you cannot resolve this issue on your own.</i>)</p>", bad, auth_sub.SubscriptionId, (missing_sub.Complete) ? "marked as Completed" : string.Format("canceled on {0:d}", missing_sub.CanceledDate.ToDateTimeNullable()), missing_sub.PaymentSubscriptionID);
                            }
                            else
                            {
                                    // Only reached when no JalmeVo record exists in any state. With
                                    // the client setting off, these subscriptions are neither
                                    // listed nor counted.
                                    if (show_missing)
                                    {
                                        ddp_count++;
                                        // {0} is the marker and {1} the gateway id. The id is
                                        // repeated wherever the text asks the reader to search for
                                        // it at the gateway.
                                        missing_in_jalmevo.AppendFormat(@"<br/><div>{0}MISSING IN JALMEVO - Authorize.Net Subscription ID ({1}): <b>This <span style='color: blue'>ACTIVE</span> " + Galsanex.Common.Lib.RebrandingConfig.PaymentGatewayCompanyName + " subscription has no matching Donation Subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + ".</b><br/><i>In other words, you have a subscription currently active in Authorize.Net that the JalmeVo system doesn't know about (i.e., it's not in JalmeVo at all, neither as an active JalmeVo subscription nor an inactive JalmeVo subscription).</i><br/><b>Suggested course of action:</b><br />First, <a href='https://account.authorize.net/'>log in to Authorize.Net</a> then go to the <a href='https://account.authorize.net/UI/themes/anet/ARB/SubscriptionSearch.aspx'>Subscription Search</a> (if link doesn't work just go the Authorize.Net home page, click on 'Recurring Billing' under tools on the left, then click on 'Search ARB Subscriptions' under Search & Reports)<br />Then, copy and paste the following Authorize.Net Subscription ID into the subscription search box: {1}. This is so you can gather as much information about the subscription as possible. Figure out if it's a recurring gift or pledge by looking at the number of Scheduled Payments listed for the subscription. If the number is relatively small (e.g., under 100) then it's likely a pledge. If the number is closer to 9000+, then it is a recurring gift. Note this down and pass it on to the " + RebrandingConfig.SystemName + @" support staff if/when you contact them for assistance.<br />
<ul>
<li>(1) There are two reasons (and thus two possible solutions respectively) why the issue with this subscription may have occurred:
<ul>
<li>a) A member of your team originated the subscription in Authorize.Net directly (which DOES NOT generate a matching subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @"), OR</li>
<li>b) A member of your team originated the subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" (which DOES generate a matching subscription in Authorize.Net) BUT subsequently deleted the subscription from " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @", thus orphaning the Authorize.Net subscription.</li>
</ul>
</li>
<li>(2) Resolving scenario (a), you have two options:
<ul>
<li>(i) Contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" support and ask them to disable notifications for this kind of issue. This will silence alerts whenever we detect a subscription in Authorize.Net that is missing from " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @".
<ul>
<li>PROS: This will remove these kinds of errors from future emails. This solution is also entirely free.</li>
<li>CONS: Any data from this subscription will never be present in reports you run in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @". This may be OK if you intended this, that is, if your team intended to process a transaction exclusively in Authorize.Net without requiring it to be tracked in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @". This may be NOT OK if you didn't intend this; for example, a donation subscription may have been accidentally created (i.e., user error) in Authorize.Net rather than " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" but you need to be able to include those donation subscription in tax receipt letters, board reports, thank you letters, etc. generated from " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @". If the latter is the case with this subscription, move on to solution (ii) immediately below.</li>
</ul>
</li>
<li>(ii) Contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" Support and ask them to re-create the subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" for you. You will need to provide all of the Authorize.Net transactions associated with the subscription to the " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" staff or grant a " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" support export temporary restricted access to your Authorize.Net account in order for our team to view these transactions and copy them into " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @".
<br/> NOTE: This will incur additional charges because the issue is a result of user error and re-creating missing donation subscriptions is a difficult task (though it is entirely possible to do).<ul>
<li>PROS: This will resolve the issue so that this error is no longer reported on future emails. Additionally, the subscription will be correctly linked in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" so you will be able to use the data in any reports you need to run.</li>
<li>CONS: This solution incurs additional charge</li>
</ul></li>
</ul>
</li>
<li>(3) Resolving scenario (b), you have one option:
<ul>
<li>Contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" Support and ask them to re-create the <em>deleted </em>subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" for you. You will need to provide all of the Authorize.Net transactions associated with the subscription to the " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" staff or grant a " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" support export temporary restricted access to your Authorize.Net account in order for our team to view these transactions and copy them into " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @".
<br/>NOTE: This will incur additional charges because the issue is a result of user error and re-creating missing donation subscriptions is a difficult task (though it is entirely possible to do).
<ul>
<li>PROS: This will resolve the issue so that this error is no longer reported on future emails. Additionally, the subscription will be correctly linked in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" so you will be able to use the data in any reports you need to run.</li>
<li>CONS: This solution incurs additional charges. </li>
</ul>
</li>
</ul>
</li>
</ul></div><br/>", (show_missing) ? bad : unknown, auth_sub.SubscriptionId);
                                    }
                            }
                        }
                    }

                    // These are active JalmeVo subscriptions with no active match at the gateway.
                    // They are the same ones flagged in the Section 2 loop, so each adds to
                    // ddp_count again here. That includes ones Section 2 found expired and
                    // uncounted. The report text warns that one issue may appear in several
                    // sections.
                    var donation_not_found_in_authnet_but_in_jalmevo = donation_subs.Where(x => active_auth.All(y => y.SubscriptionId != x.SubscriptionId));

                    // Each element of this deferred query runs All over active_auth. The cost
                    // therefore grows with the product of the two list sizes, as in the
                    // gateway-side lookup.
                    foreach (var inactive_auth_sub in donation_not_found_in_authnet_but_in_jalmevo)
                    {
                        // Looks the subscription up only in the inactive gateway list. If it is
                        // not there, the name parts read "unknown" and the amount 0. The entry
                        // then says "The subscription unknown unknown ($0)" with no " for".
                        var auth_sub = all_auth.Where(x => x.SubscriptionId == inactive_auth_sub.SubscriptionId).FirstOrDefault();
                        // Counted once per entry, whether or not the inactive gateway list held a
                        // matching record.
                        ddp_count++;
                        // {2} is the system name passed as a format argument. The other entries
                        // concatenate it into the format string instead.
                        sb.AppendFormat(@"<p>{0} JALMEVO ACTIVE/AUTHNET INACTIVE - Authorize.Net Subscription ID ({1}): <b>The subscription{3}{4}{5}{6} was inactive in Authorize.Net but active in {2}.</b><br /><i>This may be due to a change in the payment such as a credit card expired or a bank account was closed.</i><br/><b>Suggested course of action:</b><br />(1) First, check the Declined Payments section above to see if this transaction is listed up there. If so, resolving the declined payment should resolve the issue listed here.<br />(2) If that doesn't work, <a href='https://account.authorize.net/'>log in to Authorize.Net</a> then go to the <a href='https://account.authorize.net/UI/themes/anet/ARB/SubscriptionSearch.aspx'>Subscription Search</a> (if link doesn't work just go the Authorize.Net home page, click on 'Recurring Billing' under tools on the left, then click on 'Search ARB Subscriptions' under Search & Reports)<br />(3) Copy and paste the following Authorize.Net Subscription ID into the subscription search box: {1}. The information here may help provide you additional information you may need in resolving the problem.<br />(4) After finding the details about this subscription, you must decide how to handle it. Our recommendation would be to find the matching subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " and edit it by entering a new payment method (or canceling it altogether). Once completed, this should re-sync the two systems.<br />(5) If you need further assistance, contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " support.</p>", bad, inactive_auth_sub.SubscriptionId, Galsanex.Common.Lib.RebrandingConfig.SystemName, (auth_sub != null && (!string.IsNullOrEmpty(auth_sub.FirstName) || !string.IsNullOrEmpty(auth_sub.LastName))) ? " for" : "", " " + ((auth_sub != null) ? auth_sub.FirstName : "unknown"), " " + ((auth_sub != null) ? auth_sub.LastName : "unknown"), " ($" + ((auth_sub != null) ? auth_sub.Amount : 0).ToString() + ")");
                    }

                    // The refund list comes from the caller's refund_shape argument. Refunds are
                    // listed but never add to ddp_count, so a run with only refunds still gets the
                    // no-issues subject and header.
                    if (refund_shape.Count > 0)
                    {
                        // A null refund_shape throws at the Count check above. The catch below
                        // then handles it, so no alert is sent for that run.
                        sb.Append("<h4>Authorize.Net Refunds Issued</h4>");
                        foreach (var refund in refund_shape)
                        {
                            // refund.description goes in as {2}, after the advice. The name parts
                            // follow the same " for" rule as the other entries.
                            sb.AppendFormat(@"<p>{0} REFUND - Authorize.Net Subscription ID ({1}): <b>Authorize.Net Refund of transaction{3}{4}{5} occured.</b><br /><b>Suggested course of action:</b> Remove the payment manually from the invoice in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + ".<br/>{2}</p>", bad, refund.SubscriptionId, refund.description, (string.IsNullOrEmpty(refund.FirstName) && string.IsNullOrEmpty(refund.LastName)) ? "" : " for", " " + refund.FirstName, " " + refund.LastName);
                        }
                    }

                    // A transaction costs a local lookup only when it passes all three parts of
                    // the filter below.
                    foreach (SettledAuthNetTransaction settled_trans in settled)
                    {
                        // Three conditions must all hold: the transaction is tied to a
                        // subscription, it is flagged Unsuccessful, and its status is anything
                        // other than exactly "settledSuccessfully". Of those, only subscriptions
                        // with no JalmeVo record at all are reported.
                        if (!string.IsNullOrEmpty(settled_trans.SubscriptionId) && settled_trans.Unsuccessful && settled_trans.Status != "settledSuccessfully")
                        {
                            // This lookup is not limited to active records. A canceled or
                            // completed local subscription with this id therefore suppresses the
                            // entry.
                            var m = PaymentSubscription.App.GetBySubscriptionId(settled_trans.SubscriptionId);
                            if (m == null)
                            {
                                // There is no de-duplication by subscription. A subscription with
                                // three failed transactions is counted and listed three times.
                                ddp_count++;
                                sb.AppendFormat(@"<br/><div>{0}MISSING IN JALMEVO - Authorize.Net Subscription ID ({1}): <b>This subscription with unsettled payments was found in Authorize.Net{5}{6}{7} but was not found in JalmeVo.</b><br/> <i>In other words, you have a subscription with unsettled payments (resulting, perhaps, from declined payments) in Authorize.Net that the JalmeVo system doesn't know about (i.e., it's not in JalmeVo at all, neither as an active JalmeVo subscription nor an inactive JalmeVo subscription).</i><br/> <b>Suggested course of action:</b> 
<ul>
<li>(1) There are two reasons (and thus two possible corresponding solutions) why this may have occurred:
<ul>
<li>a) A member of your team originated the subscription in Authorize.Net directly (which DOES NOT generate a matching subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @"), OR</li>
<li>b) A member of your team originated the subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" (which DOES generate a matching subscription in Authorize.Net) BUT subsequently deleted the subscription from " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @", thus orphaning the Authorize.Net subscription.</li>
</ul>
</li>
<li>(2) Resolving scenario (a), you have two options:
<ul>
<li>(i) Contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" support and ask them to disable notifications for this kind of issue. This will silence alerts whenever we detect a subscription in Authorize.Net that is missing from " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @".
<ul>
<li>PROS: This will remove these kinds of errors from future emails. This solution is also entirely free.</li>
<li>CONS: Any data from this subscription will never be present in reports you run in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @". This may be OK if you intended this, that is, if your team intended to process a transaction exclusively in Authorize.Net without requiring it to be tracked in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @". This may be NOT OK if you didn't intend this; for example, a donation subscription may have been accidentally created (i.e., user error) in Authorize.Net rather than " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" but you need to be able to include those donation subscription in tax receipt letters, board reports, thank you letters, etc. generated from " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @". If the latter is the case with this subscription, move on to solution (ii) immediately below.</li>
</ul>
</li>
<li>(ii) Contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" Support and ask them to re-create the subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" for you. You will need to provide all of the Authorize.Net transactions associated with the subscription to the " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" staff or grant a " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" support export temporary restricted access to your Authorize.Net account in order for our team to view these transactions and copy them into " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @".
<br/> NOTE: This will incur additional charges because the issue is a result of user error and re-creating missing donation subscriptions is a difficult task (though it is entirely possible to do).<ul>
<li>PROS: This will resolve the issue so that this error is no longer reported on future emails. Additionally, the subscription will be correctly linked in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" so you will be able to use the data in any reports you need to run.</li>
<li>CONS: This solution incurs additional charge</li>
</ul></li>
</ul>
</li>
<li>(3) Resolving scenario (b), you have one option:
<ul>
<li>Contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" Support and ask them to re-create the <em>deleted </em>subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" for you. You will need to provide all of the Authorize.Net transactions associated with the subscription to the " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" staff or grant a " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" support export temporary restricted access to your Authorize.Net account in order for our team to view these transactions and copy them into " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @".
<br/> NOTE: This will incur additional charges because the issue is a result of user error and re-creating missing donation subscriptions is a difficult task (though it is entirely possible to do).
<ul>
<li>PROS: This will resolve the issue so that this error is no longer reported on future emails. Additionally, the subscription will be correctly linked in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" so you will be able to use the data in any reports you need to run.</li>
<li>CONS: This solution incurs additional charges.</li>
</ul></li>
</ul></li>
<li>(4) Finally, if you opted to re-create the subscription in JalmeVo then after the two systems are re-synched properly, we have one more thing to resolve: the unsettled payments. We recommend you edit the subscription in <strong>" + Galsanex.Common.Lib.RebrandingConfig.SystemName + @"</strong> and change the payment information (e.g., provide a new working credit card number) or cancel it altogether. Changing the payment information will allow payments to restart. Canceling the subscription will signal to both " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" and Authorize.Net that you do not expect to receive any more payments for the subscription but at least the data for previous payments is synched correctly.</li>
</ul></div><br/>", bad, settled_trans.SubscriptionId, settled_trans.Amount, (settled_trans.DateSubmitted), settled_trans.Type, !(string.IsNullOrEmpty(settled_trans.FirstName) && string.IsNullOrEmpty(settled_trans.LastName)) ? " for" : "", " " + settled_trans.FirstName, " " + settled_trans.LastName);
                            }
                        }
                    }

                    // Every expiring card counts as an issue, with no check against JalmeVo
                    // records.
                    foreach (SubscriptionStatus expiring_sub in expiring_cards)
                    {
                        ddp_count++;
                        // Only the mark and the gateway subscription id are filled in, so no name
                        // or amount is shown for expiring cards.
                        sb.AppendFormat(@"<p>{0} EXPIRING CC - Authorize.Net Subscription ID ({1}): <b>Credit Card for subscription is expiring soon.</b><br/><b>Suggested course of action:</b><b>Suggested course of action:</b><br />(1) First, <a href='https://account.authorize.net/'>log in to Authorize.Net</a> then go to the <a href='https://account.authorize.net/UI/themes/anet/ARB/SubscriptionSearch.aspx'>Subscription Search</a> (if link doesn't work just go the Authorize.Net home page, click on 'Recurring Billing' under tools on the left, then click on 'Search ARB Subscriptions' under Search & Reports)<br />(2) Copy and paste the following Authorize.Net Subscription ID into the subscription search box: {1}. Search here to find more information about the subscription and the owner of the credit card.<br />(3) Our recommendation would be to contact the owner of the credit card, then find the matching subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " and update the payment info with new credit card information (i.e., change the payment information).<br />(4) If you need further assistance, contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " support.", bad, expiring_sub.SubscriptionId);
                    }


                    // Only gateway subscriptions with exactly "canceled" status that are still
                    // among the active local subscriptions are reported.
                    foreach (SubscriptionStatus cancel in all_cancel)
                    {
                        // With a local match, the selected value is the same id, so it compares
                        // equal and the entry is written. With no match, the default value
                        // compares equal only if the gateway id is itself that default.
                        var don = donation_subs.Where(s => s.SubscriptionId == cancel.SubscriptionId).Select(s => s.SubscriptionId).FirstOrDefault();
                        // A match is detected by comparing the selected id back to the gateway id.
                        // With no match, FirstOrDefault yields the default of the id's type.
                        if (don == cancel.SubscriptionId)
                        {
                            ddp_count++;
                            // This is logged under the gateway subscription id, whereas the
                            // gateway-side audit logs under the local PaymentSubscriptionID.
                            AuthNetLog.App.LogResultsAndStrings("Suggested Corrections: subscription is canceled in Auth.net, but JalmeVo is active", new ValidationResultCollection("Authorize.net auth_subs.status said: " + cancel.Status), cancel.SubscriptionId.ToString());
                            sb.AppendFormat(@"<p>{0} SUSPENDED - Authorize.Net Subscription ID ({1}): <b>Subscription{2}{3}{4}{5} is currently marked as suspended in Authorize.Net (payment method may have been declined) but the corresponding subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " is currently marked as active.</b><br /><i>To ensure the two systems are in sync and to avoid further escalating issues, please change the active subscripion in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" immediately.</i><br/><b>Suggested course of action:</b><br />(1) First, <a href='https://account.authorize.net/'>log in to Authorize.Net</a> then go to the <a href='https://account.authorize.net/UI/themes/anet/ARB/SubscriptionSearch.aspx'>Subscription Search</a> (if link doesn't work just go the Authorize.Net home page, click on 'Recurring Billing' under tools on the left, then click on 'Search ARB Subscriptions' under Search & Reports)<br />(2) Copy and paste the following Authorize.Net Subscription ID into the subscription search box: {1}. The information here may help provide you additional information you may need in resolving the problem.<br />(3) After finding the details about this subscription, you must decide how to handle it. Our recommendation would be to find the matching subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " and edit it by entering a new payment method (or canceling it altogether). Once completed, this should re-sync the two systems.<br />(4) If you need further assistance, contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " support.", bad, cancel.SubscriptionId, !(string.IsNullOrEmpty(cancel.FirstName) && string.IsNullOrEmpty(cancel.LastName)) ? " for" : "", " " + cancel.FirstName, " " + cancel.LastName, " ($" + cancel.Amount.ToString() + ")");
                        }
                    }
                    
                    // Same check for gateway subscriptions in "suspended" status that JalmeVo still
                    // holds as active.
                    foreach (SubscriptionStatus cancel in all_suspend)
                    {
                        // This makes its own pass over donation_subs for each suspended gateway
                        // subscription, so the cost grows with both list sizes.
                        var don = donation_subs.Where(x => x.SubscriptionId == cancel.SubscriptionId).Select(s => s.SubscriptionId).FirstOrDefault();
                        if (don == cancel.SubscriptionId)
                        {
                            // One issue per suspended match. The same subscription can also have
                            // been counted in the local-side audit and in the active-locally,
                            // inactive-at-gateway entries.
                            ddp_count++;
                            AuthNetLog.App.LogResultsAndStrings("Suggested Corrections: subscription is canceled in Auth.net, but JalmeVo is active", new ValidationResultCollection("Authorize.net auth_subs.status said: " + cancel.Status), cancel.SubscriptionId.ToString());
                            sb.AppendFormat(@"<p>{0} SUSPENDED - Authorize.Net Subscription ID ({1}): <b>Subscription{2}{3}{4}{5} is currently marked as suspended in Authorize.Net (payment method may have been declined) but the corresponding subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " is currently marked as active.</b><br /><i>To ensure the two systems are in sync and to avoid further escalating issues, please change the active subscripion in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" immediately.</i><br/><b>Suggested course of action:</b><br />(1) First, <a href='https://account.authorize.net/'>log in to Authorize.Net</a> then go to the <a href='https://account.authorize.net/UI/themes/anet/ARB/SubscriptionSearch.aspx'>Subscription Search</a> (if link doesn't work just go the Authorize.Net home page, click on 'Recurring Billing' under tools on the left, then click on 'Search ARB Subscriptions' under Search & Reports)<br />(2) Copy and paste the following Authorize.Net Subscription ID into the subscription search box: {1}. The information here may help provide you additional information you may need in resolving the problem.<br />(3) After finding the details about this subscription, you must decide how to handle it. Our recommendation would be to find the matching subscription in " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " and edit it by entering a new payment method (or canceling it altogether). Once completed, this should re-sync the two systems.<br />(4) If you need further assistance, contact " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " support.", bad, cancel.SubscriptionId, !(string.IsNullOrEmpty(cancel.FirstName) && string.IsNullOrEmpty(cancel.LastName)) ? " for" : "", " " + cancel.FirstName, " " + cancel.LastName, " ($" + cancel.Amount.ToString() + ")");
                        }
                    }


                    // The main body is complete here. After this it is only extended with the
                    // missing-locally buffer and wrapped in a header.
                    var data = sb.ToString();
                    
                    // Appends the "missing in JalmeVo" entries after the refund, settlement,
                    // expiring-card and canceled/suspended entries.
                    data += missing_in_jalmevo;
                    // The issue header wraps the body and repeats the donor and gateway totals
                    // already shown in Sections 2 and 3. The body goes in as a format argument, so
                    // braces inside names or descriptions are not parsed as placeholders.
                    if (ddp_count > 0)
                    {
                        // {1} is ddp_err_txt, which is empty when there were no declines. The
                        // summary then starts directly with the local and gateway subscription
                        // totals.
                        data = string.Format(@"<p>{0} Issues were found between " + Galsanex.Common.Lib.RebrandingConfig.SystemName + @" and Authorize.Net.  See the audits below for errors and fix them immediately!<br/><br /><div><b>Summary:</b></div><br />{1} {2} {3}</p>
                        <h1><b style='color: blue'>Before You Get Started:</b></h1><p>Here's an important tip: solve the issues below in order by section.<ul><li>You may notice three sections below: 1. Unresolved Declined Payments, 2. Audit from JalmeVo side, 3. Audit from Authorize.net side. If you do not see one of the sections, there may not be any issues in that section.</li><li>For the best results, resolve items in Section 1 before items in Section 2 then resolve items in Section 2 before items in Section 3. Doing this will have a trickle down effect because some issues you resolve in an earlier section will fix issues in a later section.</li><li>After resolving all items in one section, (e.g., after resolving everyting in Section 1) go into JalmeVo then go to the Donations Table and click on the 'Perform Daily Authnet' button at the top. This will trigger a new email alert to be sent to you. It should now show all items in that section as resolved. Move on to the next section and repeat the process until all three sections have no more issues.</li></p>{4}", bad, ddp_err_txt, don_msg, authnet_msg, data);
                    }
                    else
                    {
                        // The no-issues header still carries the full body, so the active
                        // subscription listings appear even when everything matches.
                        data = string.Format(@"<p>{0} There were no issues found; " + Galsanex.Common.Lib.RebrandingConfig.SystemName + " and Authorize.Net systems' subscriptions are in sync.<br/><span style='font-size: 18px; font-weight: bold'>Did You Know?</span><br /><span>JalmeVo has a setting that can disable this alert email when no issues are found. This way, you'll only receive an alert email when/if we detect a problem. You need Super Admin permissions to adjust these settings (if you lack these permissions, contact your main JalmeVo admin at the school so they can adjust these settings for you.) Go to System > Settings > Client Settings > Donations. Now, uncheck the option titled \"Only send 'Authorize.net Nightly Reconcile' alert email if errors are found\"</span><br />{1}<br/>{2}<br/></p>{3}", good, don_msg, authnet_msg, data);

                    }
                    // The subject depends only on ddp_count, with the same threshold as the header
                    // above.
                    string subject = "Report (No Issues Found, Open to learn how to disable this when no issues are found)";
                    if (ddp_count > 0)
                        subject = "URGENT: JALMEVO/" + RebrandingConfig.PaymentGatewayCompanyName + " Out Of Sync!  New Detailed Report Inside, Resolve ASAP";


                    // SendAlerts receives the issue count along with the subject and body. Its
                    // result is merged into the one returned.
                    result += AuthNetNightlySubscriptionsAlert.SendAlerts(subject, data, ddp_count);

                    // Only a failure from sending the alert reaches this log. Exceptions thrown
                    // earlier go to the catch below instead.
                    if (!result.WasSuccessful)
                    {
                        // The merged result, which holds whatever messages SendAlerts returned, is
                        // written to the system log.
                        SystemLog.App.LogResults("Trying to Actualize Donation From Template from Authorize.Net Transaction", result);
                    }
                }
                catch (Exception e)
                {
                    // Errors while logging the exception are swallowed too, so the method always
                    // returns its result rather than throwing.
                    try { SystemLog.App.Exception(e); }
                    catch { }
                }
                return result;
            }

            /// <summary>
            /// The gateway's default range of settled and failed transactions: each is checked
            /// against the recurring gifts and invoices, then the reconcile report is sent.
            /// </summary>
            public static ValidationResultCollection PerformDailyAuthNetTasks()
            {
                return PerformAuthNetTasks(null, null);
            }

            /// <summary>
            /// Each preset range ends at the client's current time and starts a fixed span earlier.
            /// AddMonths clamps to the target month's length, so a run on the 31st starts on the
            /// last day of a shorter month six months back.
            /// </summary>
            public static ValidationResultCollection PerformAuthNetTasksForPastSixMonths()
            {
                // ClientNow is called once for each end, so begin and end come from two separate
                // readings of the clock.
                return PerformAuthNetTasks(ClientSettingsHelper.ClientNow().AddMonths(-6), ClientSettingsHelper.ClientNow());
            }

            public static ValidationResultCollection PerformAuthNetTasksForPastOneYear()
            {
                // AddYears(-1) on a leap day lands on the 28th of February of the year before.
                return PerformAuthNetTasks(ClientSettingsHelper.ClientNow().AddYears(-1), ClientSettingsHelper.ClientNow());
            }

            public static ValidationResultCollection PerformAuthNetTasksForPastTwoYears()
            {
                // This uses the same pattern as the one-year preset, with a two-year span back
                // from the client's current time.
                return PerformAuthNetTasks(ClientSettingsHelper.ClientNow().AddYears(-2), ClientSettingsHelper.ClientNow());
            }

            public static ValidationResultCollection PerformAuthNetTasksForPastThreeYears()
            {
                // This is the widest preset. A wider range can return more settled transactions,
                // and each one is checked individually before the report is built.
                return PerformAuthNetTasks(ClientSettingsHelper.ClientNow().AddYears(-3), ClientSettingsHelper.ClientNow());
            }

            /// <summary>
            /// Every wrapper above passes either both dates null or both set.
            /// </summary>
            private static ValidationResultCollection PerformAuthNetTasks(DateTime? begin, DateTime? end)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;
                // The out parameter assigns this list, which is then handed to the report. The
                // refund block therefore reflects this call's date range.
                List<RefundShape> refunds;
                var settled = SubscriptionActions.GetSettled(begin, end, out refunds);
                // A null settled list skips the per-transaction checks, but the report is still
                // built and sent.
                if (settled != null)
                    foreach (var t in settled)
                        result += CheckSettledPaymentFromAuthNet(t.TransactionId, t.SubscriptionId, t.DateSubmitted, t.Type, t.Amount,
                            t.Unsuccessful, t.Status, t.IsReturnedECheck, t.InvoiceNumber, t.Description);
                // Nothing in this method catches exceptions. An exception from a transaction check
                // propagates out before this call, so no report is sent for that run.
                result += SendAuthnetReconcileEmailReport(refunds);
                // The caller receives every transaction-check result merged with the report
                // result.
                return result;
            }

        }
    }
}
