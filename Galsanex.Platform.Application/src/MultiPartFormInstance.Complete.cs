/*
 * Prepares a multi-part form instance for its final stage in three steps. It renders each page
 * item to HTML, appending a signature page when the form requires one and dropping pages that
 * render nothing. It builds the fee breakdown shown before payment, applying a credit, a
 * processing fee for the chosen payment method and an optional donation. It completes the instance
 * by recording the responsible person's signature and saving it. Once the save succeeds, it
 * advances the linked lead's statuses through either the contract path or the application path.
 * Each method mutates the object it returns and merges sub-results into one validation collection.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using JalmeVo.Common;
using System.Web;
using System.Transactions;
using Galsanex.Common.Excel.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormInstance : GalsanexPlatformObject<MultiPartFormInstance, tw_MultiPartFormInstance>
    {
        public new partial class App : GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, Full, Guid, App>
        {
            /// <summary>
            /// Works on the passed instance in place and returns that same object, or null for a
            /// null input, so callers may ignore the return value.
            /// </summary>
            public static Full FillInHtml(Full Instance)
            {
                if (Instance == null)
                    return null;

                // Whether a signature page is needed comes from the form definition, not from the
                // instance.
                var mpf = MultiPartForm.App.Get(Instance.MultiPartFormID);
                if (mpf.RequireSignature)
                {
                    // A null page list is replaced so the signature page can be appended; it is
                    // added last, after every configured page.
                    Instance.Pages = Instance.Pages ?? new List<MultiPartFormPage.Full>();
                    // The synthetic page holds one item whose type is the signature summary view;
                    // it goes through the same rendering loop below, so it is kept only if that
                    // view emits output.
                    Instance.Pages.Add(new MultiPartFormPage.Full()
                    {
                        Title = "Signature(s) Required",
                        MultiPartFormInstanceID = Instance.MultiPartFormInstanceID,
                        PageItems = new List<MultiPartFormPageItem.Full>()
                        {
                            new MultiPartFormPageItem.Full()
                            {
                                // Empty lists are given so the item passes collections rather than
                                // null into EmitOutput like any stored item.
                                Datas = new List<MultiPartFormInstanceData>(),
                                PageItemDatas = new List<MultiPartFormPageItemData>(), 
                                MPFBaseID = new SignatureSummaryMPFView().MPFBaseID,
                                MultiPartFormInstanceID = Instance.MultiPartFormInstanceID
                            }
                        }
                    });
                }
                // Surviving pages collect into a new list that replaces Instance.Pages at the end;
                // pages not added here disappear from the result.
                var valid_pages = new List<MultiPartFormPage.Full>();
                foreach (var page in Instance.Pages ?? new List<MultiPartFormPage.Full>())
                {
                    // A page with no item list is skipped entirely and never added to the
                    // surviving pages.
                    if (page.PageItems == null)
                        continue;

                    // Set once any item on this page renders; it decides whether the page is kept.
                    bool has_items = false;
                    var page_items = new List<MultiPartFormPageItem.Full>();
                    foreach (var item in page.PageItems)
                    {
                        try
                        {
                            // The renderer is resolved from the item's MPFBaseID and given the
                            // item id, the instance id and both data lists.
                            var page_item = MPFHelper.GetType(item.MPFBaseID);
                            var output = page_item.EmitOutput(item.MultiPartFormPageItemID, Instance.MultiPartFormInstanceID, item.Datas, item.PageItemDatas);
                            // A null output drops this item from the page without marking the page
                            // as having content.
                            if (output == null)
                                continue;

                            // The rendered HTML and the renderer's UsesVerified flag are copied
                            // onto the item, which is then kept.
                            item.Html = output.Html;
                            item.ShowVerified = page_item.UsesVerified;
                            page_items.Add(item);
                            has_items = true;
                        }
                        catch (Exception ex)
                        {
                            // An exception from lookup or rendering drops only this item; the loop
                            // continues with the remaining items and pages.
                            var m = ex.Message;
                        }
                    }
                    // The page keeps only the rendered items, in their original order.
                    page.PageItems = page_items;
                    // Example: a page of three items where one throws and one returns null keeps
                    // one item and stays; if all three fail, the page is dropped.
                    if (has_items)
                        valid_pages.Add(page);
                }
                // If there were no pages and no signature page, this leaves an empty list rather
                // than null.
                Instance.Pages = valid_pages;

                return Instance;
            }

            /// <summary>
            /// This function exists because the GetFeeStructure() function needs a lot more detail in validation,
            /// so we just grab the resulting fee structure from that and make a few small changes for use on the
            /// final form display in the CompleteContract view/stage
            /// </summary>
            /// <param name="MultiPartFormInstanceID"></param>
            /// <param name="AgreedOnly"></param>
            /// <param name="choice"></param>
            /// <param name="payment_options"></param>
            /// <param name="can_help"></param>
            /// <param name="IWantToHelpCoverCosts"></param>
            /// <param name="AmountToDonate"></param>
            /// <param name="CreditAmount"></param>
            /// <returns></returns>
            public static MultiPartFormFeeStructure GetFeeStrucutreFinalFormDisplay(Guid MultiPartFormInstanceID, bool AgreedOnly, string choice, ParameterDictionary payment_options, bool can_help, bool IWantToHelpCoverCosts, decimal AmountToDonate, decimal CreditAmount)
            {
                // Every later step edits this returned structure in place.
                var retval = GetFeeStructure(MultiPartFormInstanceID, AgreedOnly);

                // Credit and processing fees apply only to a positive total; the donation step
                // below runs either way.
                if (retval.TotalAmount > 0)
                {
                    // The credit is capped at the total. Example: a total of 500 with a credit of
                    // 700 applies 500, while a credit of 200 applies 200.
                    var credit_to_apply = CreditAmount > retval.TotalAmount ? retval.TotalAmount : CreditAmount;

                    // Without a payment plan policy no fee or breakdown lines are added, but the
                    // applied credit is still recorded below.
                    if (retval.PaymentPlanPolicy != null)
                    {
                        // For a saved method, choice is replaced by that profile's TypeOfPayment,
                        // so the fee branch below matches the real payment type.
                        if (choice == "Saved Payment Method" && payment_options.ContainsKey("ExternalPaymentProfileID"))
                        {
                            var external_profile_id = payment_options.GetValueOr<Guid?>("ExternalPaymentProfileID", null);
                            if (external_profile_id.HasValue)
                            {
                                var extprofile = ExternalPaymentProfile.App.Get(external_profile_id.Value);
                                choice = extprofile.TypeOfPayment;
                            }
                        }
                        // A selected payment plan with its own external profile overrides choice
                        // again; it runs second, so it wins when both apply.
                        if (payment_options.ContainsKey("HasPaymentPlan") && payment_options.GetValueOr<bool>("HasPaymentPlan", false))
                        {
                            var payment_plan_id = payment_options.GetValueOr<Guid?>("PaymentPlanID", null);
                            if (payment_plan_id.HasValue)
                            {
                                var payment_plan = PaymentPlan.App.Get(payment_plan_id.Value);
                                if (payment_plan.ExternalPaymentProfileID.HasValue)
                                {
                                    var extprofile = ExternalPaymentProfile.App.Get(payment_plan.ExternalPaymentProfileID.Value);
                                    choice = extprofile.TypeOfPayment;
                                }
                            }
                        }

                        // Because the credit is capped at a positive total, this balance is never
                        // negative.
                        var total_amount_after_credit_applied = retval.TotalAmount - credit_to_apply;
                        // Example: a total of 500 with a credit of 200 adds Sub-Total $500.00,
                        // Applied Credit -$200.00 and Balance $300.00, formatted with the current
                        // culture's currency.
                        if (CreditAmount > 0)
                        {
                            retval.ContractDetails.Add(new PickListItem("Sub-Total", string.Format("{0:C2}", retval.TotalAmount)));
                            retval.ContractDetails.Add(new PickListItem("Applied Credit", string.Format("-{0:C2}", credit_to_apply)));
                            retval.ContractDetails.Add(new PickListItem("Balance", string.Format("{0:C2}", total_amount_after_credit_applied)));
                        }

                        // Fees are charged on the balance, so a total fully covered by credit adds
                        // no processing fee.
                        if (total_amount_after_credit_applied > 0)
                        {
                            // choice is compared as an exact string; any other value adds no fee.
                            if (choice == "eCheck")
                            {
                                // Only the percentage part is rounded, and the flat fee is added
                                // after it. A null percentage counts as zero. Example: 2.5% of 300
                                // is 7.50, plus a 1.00 flat fee gives 8.50.
                                var new_amount = retval.PaymentPlanPolicy.ACHFlatFee + (retval.PaymentPlanPolicy.ACHPercentage.GetValueOrDefault() / 100 * total_amount_after_credit_applied).RoundForMoney();

                                // The fee is kept separately and added to ContractAmount, not
                                // TotalAmount, and the display string is rebuilt from the new sum.
                                retval.ProcessingFeeAmount = new_amount;
                                retval.ContractAmount += new_amount;
                                retval.ContractAmountDisplay = string.Format("{0:C2}", retval.ContractAmount);

                                // The label depends on which parts are non-zero: both parts, flat
                                // only (no rates shown) or percentage only. When both are zero, no
                                // line is added.
                                if (retval.PaymentPlanPolicy.ACHFlatFee != 0 && retval.PaymentPlanPolicy.ACHPercentage != null && retval.PaymentPlanPolicy.ACHPercentage > 0)
                                {
                                    retval.ContractDetails.Add(new PickListItem(string.Format("eCheck/ACH Processing ({0}% + {1:C2})", retval.PaymentPlanPolicy.ACHPercentage.Value, retval.PaymentPlanPolicy.ACHFlatFee), string.Format("{0:C2}", new_amount)));
                                }
                                else if (retval.PaymentPlanPolicy.ACHFlatFee != 0)
                                    retval.ContractDetails.Add(new PickListItem(string.Format("eCheck/ACH Processing", retval.PaymentPlanPolicy.ACHFlatFee), string.Format("{0:C2}", new_amount)));
                                else if (retval.PaymentPlanPolicy.ACHPercentage != null && retval.PaymentPlanPolicy.ACHPercentage > 0)
                                    retval.ContractDetails.Add(new PickListItem(string.Format("eCheck/ACH Processing ({0}%)", retval.PaymentPlanPolicy.ACHPercentage.Value), string.Format("{0:C2}", new_amount)));
                            }
                            else if (choice == "Credit Card")
                            {
                                // Same formula and labelling as the eCheck branch, using the
                                // credit card fee fields.
                                var new_amount = retval.PaymentPlanPolicy.CreditCardFlatFee + (retval.PaymentPlanPolicy.CreditCardPercentage.GetValueOrDefault() / 100 * total_amount_after_credit_applied).RoundForMoney();

                                retval.ProcessingFeeAmount = new_amount;
                                retval.ContractAmount += new_amount;
                                retval.ContractAmountDisplay = string.Format("{0:C2}", retval.ContractAmount);

                                if (retval.PaymentPlanPolicy.CreditCardFlatFee != 0 && retval.PaymentPlanPolicy.CreditCardPercentage != null && retval.PaymentPlanPolicy.CreditCardPercentage > 0)
                                {
                                    retval.ContractDetails.Add(new PickListItem(
                                        string.Format("Credit Card Processing ({0}% + {1:C2})", retval.PaymentPlanPolicy.CreditCardPercentage.Value, retval.PaymentPlanPolicy.CreditCardFlatFee),
                                        string.Format("{0:C2}", new_amount)));
                                }
                                else if (retval.PaymentPlanPolicy.CreditCardFlatFee != 0)
                                    retval.ContractDetails.Add(new PickListItem(
                                        string.Format("Credit Card Processing", retval.PaymentPlanPolicy.CreditCardFlatFee),
                                        string.Format("{0:C2}", new_amount)));
                                else if (retval.PaymentPlanPolicy.CreditCardPercentage != null && retval.PaymentPlanPolicy.CreditCardPercentage > 0)
                                    retval.ContractDetails.Add(new PickListItem(string.Format("Credit Card Processing ({0}%)", retval.PaymentPlanPolicy.CreditCardPercentage.Value), string.Format("{0:C2}", new_amount)));
                            }
                            else if (choice == "Check")
                            {
                                // A "Check" choice is charged with the offline fee fields, using
                                // the same formula.
                                var new_amount = retval.PaymentPlanPolicy.OfflineFlatFee + (retval.PaymentPlanPolicy.OfflinePercentage.GetValueOrDefault() / 100 * total_amount_after_credit_applied).RoundForMoney();

                                retval.ProcessingFeeAmount = new_amount;
                                retval.ContractAmount += new_amount;
                                retval.ContractAmountDisplay = string.Format("{0:C2}", retval.ContractAmount);

                                if (retval.PaymentPlanPolicy.OfflineFlatFee != 0 && retval.PaymentPlanPolicy.OfflinePercentage != null && retval.PaymentPlanPolicy.OfflinePercentage > 0)
                                {
                                    retval.ContractDetails.Add(
                                        new PickListItem(
                                            $"Offline Payment Processing ({retval.PaymentPlanPolicy.OfflinePercentage.Value}% + {retval.PaymentPlanPolicy.OfflineFlatFee:C2})",
                                            string.Format("{0:C2}", new_amount)));
                                }
                                else if (retval.PaymentPlanPolicy.OfflineFlatFee != 0)
                                {
                                    retval.ContractDetails.Add(
                                        new PickListItem("Offline Payment Processing", string.Format("{0:C2}", new_amount)));
                                }
                                else if (retval.PaymentPlanPolicy.OfflinePercentage != null && retval.PaymentPlanPolicy.OfflinePercentage > 0)
                                {
                                    retval.ContractDetails.Add(
                                        new PickListItem(
                                            $"Offline Payment Processing ({retval.PaymentPlanPolicy.OfflinePercentage}%)", string.Format("{0:C2}", new_amount)));
                                }
                            }
                        }
                    }

                    // The credit field is set only when a positive credit was applied; this
                    // happens even when there is no payment plan policy.
                    if (credit_to_apply > 0)
                    {
                        retval.CreditAmount = credit_to_apply;
                    }
                }

                // The donation needs both flags. It is added to MPFAmount, not ContractAmount,
                // exactly as passed, with no rounding or cap.
                if (can_help && IWantToHelpCoverCosts)
                {
                    var new_amount = AmountToDonate;

                    retval.MPFAmount += new_amount;
                    retval.MPFAmountDisplay = string.Format("{0:C2}", retval.MPFAmount);
                    retval.MPFDetails.Add(new PickListItem("Help Us Cover Costs Donation", string.Format("{0:C2}", new_amount)));
                }

                return retval;
            }

            /// <summary>
            /// Throws unless a person is logged in. Otherwise it records the signature, saves the
            /// instance and, only if everything so far succeeded, updates the linked lead.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection Complete(Guid MultiPartFormInstanceID, string ResponsiblePersonSignature, DateTime? ResponsiblePersonSignatureDate, bool ResponsiblePersonSignatureIsOffline)
            {
                // The person is used only as a gate; it is not passed to any later step.
                var current_person = Galsanex.Platform.Application.Person.App.GetLoggedInPerson();

                if (current_person == null)
                    throw new Exception("You must be logged-in AND have a Person tied to your login to use this function!");

                // Each step's result is merged with +=, so one failure anywhere leaves results
                // unsuccessful.
                var results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                var Instance = MultiPartFormInstance.App.Get(MultiPartFormInstanceID);

                // Only the first linked contract is signed here; every linked contract is handled
                // later in the loop.
                var contract = LeadContract.App.GetByMultiPartFormInstanceID(Instance.MultiPartFormInstanceID).FirstOrDefault();
                if (contract != null)
                {
                    // Null ids on the contract are passed as Guid.Empty, and the date is converted
                    // to the string form used for storage.
                    results += MultiPartFormInstanceJoinPerson.App.ReconcileSignatoryAndSign(contract.MultiPartFormInstanceID.HasValue ? contract.MultiPartFormInstanceID.Value : Guid.Empty,
                                                                                     contract.ResponsiblePersonID.HasValue ? contract.ResponsiblePersonID.Value : Guid.Empty,
                                                                                     ResponsiblePersonSignature,
                                                                                     ResponsiblePersonSignatureDate.ToProperString(),
                                                                                     ResponsiblePersonSignatureIsOffline);

                    // Inside this branch the contract is non-null, so completion depends only on
                    // whether every required signature is done.
                    var contract_complete = contract != null ? LeadContract.App.CheckIfContractHasRequiredSignaturesAndAllCompleted(contract.LeadContractID) : false;

                    // CompletedOn is cleared to null while signatures are outstanding, so an
                    // instance can leave the completed state.
                    Instance.CompletedOn = contract != null && contract_complete ? ClientSettings.ClientSettingsHelper.ClientNow().ToProperString() : null;
                    Instance.Signature = ResponsiblePersonSignature;
                    // An offline signature stores an empty date string, which differs from the
                    // null stored when an online signature has no date.
                    if (ResponsiblePersonSignatureIsOffline)
                        Instance.SignatureDate = ""; // just because we have to remove there being one now
                    else
                        Instance.SignatureDate = !ResponsiblePersonSignatureDate.HasValue ? null : ResponsiblePersonSignatureDate.ToProperString();
                }
                else
                {
                    // Without a contract, the instance completes at once using client-local time
                    // and skips signature reconciliation.
                    Instance.CompletedOn = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();
                    Instance.Signature = ResponsiblePersonSignature;
                    Instance.SignatureDate = !ResponsiblePersonSignatureDate.HasValue ? null : ResponsiblePersonSignatureDate.ToProperString();
                }

                // The save runs even when signing failed, but its result is merged before the
                // success check below.
                results += MultiPartFormInstance.App.Update(Instance);

                // Lead updates happen only when signing and saving both succeeded.
                if (results.WasSuccessful)
                {
                    // Contracts are loaded again after the save, and every one of them is
                    // processed, not just the first.
                    var leadcontracts = LeadContract.App.GetByMultiPartFormInstanceID(Instance.MultiPartFormInstanceID).PagedData;
                    if (leadcontracts != null && leadcontracts.Count > 0)
                    {
                        // The lead status is set once for the instance, before the loop over its
                        // contracts.
                        results += Lead.App.SetStatusIfContractCompleteFromMPFInstance(MultiPartFormInstanceID);

                        foreach (var leadcontract in leadcontracts)
                        {
                            // Create/Save Family Claimed Contract stuff
                            if (leadcontract.ResponsiblePersonID.HasValue)
                            {
                                // Called for its get-or-create effect; contracts without a
                                // responsible person skip it.
                                var family = Family.App.GetOrCreateFamilyForLeadWithClaimedContract(leadcontract.LeadID, leadcontract.ResponsiblePersonID.Value);
                            }

                            // With tuition management on, each lead must resolve a term from its
                            // own TermID or the client's current term. If neither exists, a
                            // failure is recorded and the loop goes on.
                            if (ClientSettingBase<bool, ClientSettings.EnableTuitionManagement>.GetValue())
                            {

                                var lead = Lead.App.GetFullForEnroll(leadcontract.LeadID);

                                if (lead != null)
                                {
                                    var term_id = lead.TermID ?? ClientSettingBase<Guid?, ClientSettings.CurrentTerm>.GetValue();
                                    if (term_id == null)
                                    {
                                        results.AddResult("", $"Unable to determine Term to enroll Lead: {lead.Firstname} {lead.Lastname}");
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        // With no contract, the first lead application linked to the instance
                        // drives the status changes.
                        var leadapps = LeadApplication.App.GetByMultiPartFormInstanceID(Instance.MultiPartFormInstanceID).PagedData;
                        if (leadapps != null && leadapps.Count > 0)
                        {
                            var leadapp = leadapps.FirstOrDefault();
                            var slogs = LeadStatusLog.App.GetByLeadID(leadapp.LeadID).PagedData;

                            // The latest status is found by BeginDate, with Created breaking ties.
                            var lead_last_slog = slogs.OrderByDescending(x => x.BeginDate).ThenByDescending(x => x.Created).FirstOrDefault();

                            var iq_complete = new InquiryCompletedLeadStatus();
                            var app_dec = new ApplicationDecisionInProgressLeadStatus();
                            var app_complete = new ApplicationSubmittedLeadStatus();

                            // Each phase branch acts only while its latest status is neither
                            // Completed nor Skipped. From initial contact, it closes that phase
                            // and skips inquiry.
                            if (lead_last_slog.LeadPhaseCode == "initial.contact" && (lead_last_slog.LeadStatusTypeTitle != "Completed" && lead_last_slog.LeadStatusTypeTitle != "Skipped"))
                            {
                                var ic_complete = new InitialContactCompletedLeadStatus();
                                var iq_skipped = new InquirySkippedLeadStatus();

                                results += ic_complete.Enter(leadapp.LeadID);
                                results += iq_skipped.Enter(leadapp.LeadID);
                            }
                            else if (lead_last_slog.LeadPhaseCode == "inquiry" && (lead_last_slog.LeadStatusTypeTitle != "Completed" && lead_last_slog.LeadStatusTypeTitle != "Skipped"))
                            {
                                // In inquiry, a lead marked as a failed application is reactivated
                                // first, then the inquiry is marked completed.
                                if (lead_last_slog.LeadStatusCode == "application.failed.notcompletedorreturned")
                                    results += Lead.App.Reactive(leadapp.LeadID);
                                results += iq_complete.Enter(leadapp.LeadID);
                            }
                            else if (lead_last_slog.LeadPhaseCode == "application" && (lead_last_slog.LeadStatusTypeTitle != "Completed" && lead_last_slog.LeadStatusTypeTitle != "Skipped"))
                            {
                                // In the application phase, a Failed or Withdrawn lead is only
                                // reactivated; the submitted status is entered below.
                                if (lead_last_slog.LeadStatusTypeTitle == "Failed" || lead_last_slog.LeadStatusTypeTitle == "Withdrawn")
                                    results += Lead.App.Reactive(leadapp.LeadID);
                            }
                            else if (lead_last_slog.LeadPhaseCode == "application.decision" && (lead_last_slog.LeadStatusTypeTitle != "Completed" && lead_last_slog.LeadStatusTypeTitle != "Skipped"))
                            {
                                // In the decision phase, a Failed or Withdrawn lead is reactivated
                                // and put back into decision-in-progress, and an On Hold lead
                                // moves straight into it.
                                if (lead_last_slog.LeadStatusTypeTitle == "Failed" || lead_last_slog.LeadStatusTypeTitle == "Withdrawn")
                                {
                                    results += Lead.App.Reactive(leadapp.LeadID);
                                    results += app_dec.Enter(leadapp.LeadID);
                                }
                                if (lead_last_slog.LeadStatusTypeTitle == "On Hold")
                                    results += app_dec.Enter(leadapp.LeadID);
                            }

                            // This runs after any branch. Example: a phase order of 300 or less
                            // enters the application-submitted status, while 400 leaves the status
                            // as is.
                            if (!(lead_last_slog.LeadPhaseOrder > 300))
                                results += app_complete.Enter(leadapp.LeadID);
                        }
                    }
                }

                // Apart from the login check, failures come back in this collection rather than as
                // exceptions, so callers must check WasSuccessful.
                return results;
            }
        }
    }
}
