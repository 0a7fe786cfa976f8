/*
 * Computes the pricing summary a lead contract is quoted with. It loads the contract, lead and
 * family, keeps the contract's line items whose date range covers today, and totals them into
 * split-contract, tuition, insurance and fee sections. A first totalling pass into a copy yields
 * the balance that payment-schedule percentages and fees apply to. The selected schedule's fee or
 * discount is then appended as line items, and a second pass fills the returned summary. Each
 * schedule then gets display strings, and the selected one adds due-with-contract invoice lines,
 * rolled-up missed installments and plan fees.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Web.Security;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class LeadContract : GalsanexPlatformObject<LeadContract, tw_LeadContract>, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<LeadContract, Galsanex.Platform.Application.Data.tw_LeadContract, Full, System.Guid, App>
        {
            /// <summary>
            /// Builds the summary in two passes over the same filtered line items. The first pass
            /// writes into a separate copy, initial, only to derive the balance that schedule
            /// percentages and fees are applied to. The second pass writes into summary, which is
            /// what is returned. The current clock is read at many points, so every "due today"
            /// decision uses the server's local date at the moment of that call.
            /// </summary>
            public static LeadContractSummary GetLeadContractSummary(System.Guid LeadContractID)
            {
                // An empty Guid is rejected here, before any of the lookups below run.
                ValidateParameter.EnsureGuidIsNotEmpty<App>(LeadContractID, "LeadContractID", "GetLeadContractSummary", true);

                // The quote pass fills this object and it is returned; the preliminary pass works
                // on a copy made from it further down.
                var summary = new LeadContractSummary();

                var lead_contract = LeadContract.App.Get(LeadContractID);
                // ResponsiblePersonID is nullable. When it is empty, the family lookup, the family
                // line items and the whole per-schedule display block further down are skipped.
                summary.ResponsiblePersonID = lead_contract.ResponsiblePersonID;

                // The lead supplies the names shown on the summary and its SuperTermID, which
                // scopes both the family line items and the applicable payment schedules.
                var lead = Lead.App.Get(lead_contract.LeadID);

                summary.LeadFirstname = lead.Firstname;
                summary.LeadLastname = lead.Lastname;
                summary.LeadID = lead_contract.LeadID;
                summary.LeadContractID = lead_contract.LeadContractID;

                // Starts as an empty list rather than null, so the per-family Where checks below
                // work even when there is no responsible person or no family.
                var family_elps = new List<LeadContractLineItem.Full>();

                Family.Full family = null;

                if (lead_contract.ResponsiblePersonID.HasValue)
                {
                    // A family found by responsible person is preferred. Only when none is
                    // returned does the code fall back to
                    // GetOrCreateFamilyForLeadWithClaimedContract with the lead and responsible
                    // person.
                    family = Family.App.GetForResponsiblePerson(lead_contract.ResponsiblePersonID.Value);

                    if (family == null)
                    {
                        family = Family.App.GetOrCreateFamilyForLeadWithClaimedContract(lead.LeadID, lead_contract.ResponsiblePersonID.Value);
                    }

                    // The fallback may still return null; in that case FamilyID stays unset and
                    // family_elps stays empty.
                    if (family != null)
                    {
                        summary.FamilyID = family.FamilyID;

                        // The family's line items for the same super term are used later to decide
                        // whether a per-family deposit, fee or insurance counts as already
                        // invoiced, which produces the notes added in the quote pass.
                        family_elps = LeadContractLineItem.App.GetForFamilyAndSuperTerm(family.FamilyID, lead.SuperTermID, LeadContractID);
                    }
                }

                // Both initial values are overwritten. The out call below assigns both, and
                // tuition_due_date is then replaced again by the tuition-insurance due date for
                // this contract, which is the value later used for TuitionInsuranceDueDate.
                var deposit_due_date = DateTime.Now.ToProperString();

                var tuition_due_date = DateTime.Now.ToProperString();

                GetDefaultContractDueDatesFor(lead_contract.LeadID, out deposit_due_date, out tuition_due_date);

                tuition_due_date = GetTuitionInsuranceDueDateFor(summary.LeadContractID);

                var payment_schedules = LeadContractPaymentSchedule.App.GetApplicableForLead(lead.LeadID, lead.SuperTermID);

                // Schedules are first populated with zero amounts so their items and settings are
                // available for picking the contract's schedule. They are populated again near the
                // end, once the real balance and amount due with the contract are known.
                payment_schedules = PopulatePaymentSchedules(payment_schedules, 0, lead_contract.LeadContractID, lead_contract.LeadContractPaymentScheduleID, 0, 0);

                var amount_to_use_in_payment_schedule_calcs = 0M;

                // PagedData is held as a list, which matters because the synthetic
                // payment-schedule fee and discount items are appended to it later with Add.
                var all_elps = LeadContractLineItem.App.GetByParentID(LeadContractID).PagedData;

                //remove one-time fees or charges if they are outside the date range
                all_elps = all_elps.Where(x => (string.IsNullOrEmpty(x.BeginDate) || x.BeginDate.ToDateTime().Date <= DateTime.Now.Date) && (string.IsNullOrEmpty(x.EndDate) || x.EndDate.ToDateTime().Date >= DateTime.Now.Date)).ToList();

                // Stays null when the contract has no schedule id, or when the id is not among the
                // applicable schedules. Every selected-schedule step below is then skipped, and
                // summary.PayingAllToday stays false.
                LeadContractPaymentSchedule.Full selected_payment_schedule = null;

                if (payment_schedules != null && payment_schedules.Count > 0)
                {
                    // The schedules are exposed on the summary sorted by their Order value; this
                    // list is what the second PopulatePaymentSchedules call later receives.
                    summary.PaymentSchedules = payment_schedules.OrderBy(x => x.Order).ToList();

                    if (lead_contract.LeadContractPaymentScheduleID.HasValue)
                    {
                        // Matches the contract's stored schedule id; if several schedules shared
                        // that id, only the first would be selected.
                        selected_payment_schedule = payment_schedules.Where(x => x.LeadContractPaymentScheduleID == lead_contract.LeadContractPaymentScheduleID.Value).ToList().FirstOrDefault();

                        if (selected_payment_schedule != null)
                        {
                            selected_payment_schedule.IsSelectedPaymentSchedule = true;
                            summary.LeadContractPaymentScheduleID = selected_payment_schedule.LeadContractPaymentScheduleID;
                            summary.LeadContractPaymentScheduleTitle = selected_payment_schedule.Title;


                            if (selected_payment_schedule.RequireTuitionInsurance)
                            {
                                // When the selected schedule requires tuition insurance, every
                                // tuition-insurance item is made non-optional. This happens before
                                // either totalling pass reads the items.
                                foreach (var elp in all_elps.Where(x => x.LineItemType == new TuitionInsuranceLeadContractLineItemType().Code))
                                {
                                    elp.Optional = false;
                                }
                            }
                        }
                    }
                }

                var initial = new LeadContractSummary();

                // Copies the identifiers, family id and selected-schedule fields set so far; the
                // sections computed next go only into initial.
                initial.CopyProperties(summary);

                if (all_elps != null)
                {
                    // split contract 
                    decimal splits; decimal split_disc; decimal split_total;

                    // Each section call takes the items, a type-code map, three outs (subtotal,
                    // discounts, total), a base amount or null, a flag and the family items. The
                    // split-contract call is the only one passing true, and its totals are not
                    // used.
                    var split_types = new Dictionary<string, int>() { { LeadContractLineItemTypeBase.GetSplitContractType().Code, 1 } };

                    initial.SplitContractSection = OrderAndExtractTotalInfo(all_elps, split_types, out splits, out split_disc, out split_total, null, true, family_elps);


                    // tuitions subtotal/discounts/total
                    decimal subtotal; decimal discounts; decimal total;

                    var subtotal_types = LeadContractLineItemTypeBase.GetTuitionSectionTypes();

                    // Tuition is split on ExcludeFromTuitionSubtotal. Items not excluded form the
                    // intermediate section with no base amount, and its total then becomes the
                    // base passed when totalling the excluded items.
                    initial.TuitionIntermediateSection = OrderAndExtractTotalInfo(all_elps.Where(x => !x.ExcludeFromTuitionSubtotal).ToList(), subtotal_types, out subtotal, out discounts, out total, null, false, family_elps);
                    initial.TuitionIntermediateSubtotal = subtotal;
                    initial.TuitionIntermediateDiscounts = discounts;
                    initial.TuitionIntermediateTotal = total;


                    var tuition_additional_section_types = LeadContractLineItemTypeBase.GetTuitionSectionTypes();

                    decimal tuition_subtotal; decimal tuition_discounts; decimal tuition_total;

                    initial.TuitionSection = OrderAndExtractTotalInfo(all_elps.Where(x => x.ExcludeFromTuitionSubtotal).ToList(), tuition_additional_section_types, out tuition_subtotal, out tuition_discounts, out tuition_total, total, false, family_elps);
                    initial.TuitionSubtotal = tuition_subtotal;
                    initial.TuitionDiscounts = tuition_discounts;
                    // TuitionTotal combines both tuition parts. For example, an intermediate total
                    // of 10,000 plus an excluded-section total of 500 gives 10,500, which is then
                    // the base passed for insurance and fees and the base for a percentage
                    // deposit.
                    tuition_total += total;
                    initial.TuitionTotal = tuition_total;



                    // tuition insurance subtotal/discounts/total
                    var tuition_insurance_types = new Dictionary<string, int>() { { LeadContractLineItemTypeBase.GetTuitionInsuranceType().Code, 1 } };

                    decimal tuition_insurance_subtotal; decimal tuition_insurance_discounts; decimal tuition_insurance_total;

                    // The insurance section is built from all filtered items, keyed by the single
                    // tuition-insurance type code, with the combined tuition total as its base.
                    initial.TuitionInsuranceSection = OrderAndExtractTotalInfo(all_elps, tuition_insurance_types, out tuition_insurance_subtotal, out tuition_insurance_discounts, out tuition_insurance_total, tuition_total, false, family_elps);
                    initial.TuitionInsuranceSubtotal = tuition_insurance_subtotal;
                    initial.TuitionInsuranceDiscounts = tuition_insurance_discounts;
                    initial.TuitionInsuranceTotal = tuition_insurance_total;


                    // fees subtotal/discounts/total
                    var fee_types = LeadContractLineItemTypeBase.GetFeeTypes();

                    decimal fee_subtotal; decimal fee_discounts; decimal fee_total;

                    // Fees use the same combined tuition total as their base amount.
                    initial.FeesSection = OrderAndExtractTotalInfo(all_elps, fee_types, out fee_subtotal, out fee_discounts, out fee_total, tuition_total, false, family_elps);
                    initial.FeesSubtotal = fee_subtotal;
                    initial.FeesDiscounts = fee_discounts;
                    initial.FeesTotal = fee_total;


                    // FeesNotDueWithContract starts at the whole fee total. Each fee due with the
                    // deposit is moved out of it into fees_due_with_contract, so the two always
                    // add up to fee_total.
                    initial.FeesNotDueWithContract = fee_total;

                    var fees_due_with_contract = 0M;

                    if (initial.FeesSection != null)
                    {
                        var fee_due_with_deposit_type = new FeeDueWithDepositLeadContractLineItemType().Code;

                        foreach (var fee in initial.FeesSection)
                        {
                            if (fee.LineItemType == fee_due_with_deposit_type)
                            {
                                // This reads as "mandatory or opted in". Optional fees the family
                                // did not opt into stay in FeesNotDueWithContract.
                                if (!fee.Optional || (fee.Optional && fee.OptedIn))
                                {
                                    fees_due_with_contract += fee.Total;

                                    initial.FeesNotDueWithContract -= fee.Total;
                                }
                            }
                        }
                    }

                    initial.FeesDueWithContract = fees_due_with_contract;


                    // For example, tuition 10,500, fees 300 and insurance 200 give 11,000.
                    var total_of_everything_except_payment_schedule_fee = tuition_total + fee_total + tuition_insurance_total;

                    var deposit_amount = 0M;


                    // always display contract deposit
                    LeadContractLineItemTypeBase contract_deposit_type = LeadContractLineItemTypeBase.GetContractDepositType();

                    // Only the first contract-deposit item is used for the deposit amount; any
                    // further ones are ignored.
                    var deposit = all_elps.Where(x => x.LineItemType == contract_deposit_type.Code).FirstOrDefault();

                    if (deposit != null)
                    {
                        // In this pass, a per-family deposit counts as already paid only when the
                        // family's matching item belongs to a different invoice than this
                        // contract's. The quote pass below drops that invoice condition.
                        if (family_elps.Where(x => x.PerFamily && x.LineItemType == deposit.LineItemType && x.PerFamilyInvoiceID != lead_contract.InvoiceID).Count() > 0 && deposit.PerFamily)
                        {
                            deposit_amount = 0M;

                            deposit.PerFamilyPaid = true;
                        }
                        else if (!deposit.Optional || (deposit.Optional && deposit.OptedIn))
                        {
                            // A fixed dollar amount takes precedence over a percentage. If neither
                            // is set, the deposit amount stays 0.
                            if (deposit.DollarAmount.HasValue)
                            {
                                deposit_amount = deposit.DollarAmount.Value;

                                initial.ContractDepositDescription = string.Format("({0:C2})", deposit.DollarAmount.Value);
                            }
                            else if (deposit.Percentage.HasValue)
                            {
                                // The percentage is applied to the combined tuition total and
                                // rounded for money. For example, 10% of 10,500 gives 1,050.00 and
                                // the description "(10%)".
                                deposit_amount = (tuition_total * deposit.Percentage.Value / 100M).RoundForMoney();

                                initial.ContractDepositDescription = string.Format("({0}%)", deposit.Percentage.Value);
                            }
                        }

                        // The deposit item is attached even when it contributes nothing, which is
                        // why the schedule calculations test ContractDeposit for null rather than
                        // testing the amount.
                        initial.ContractDeposit = deposit;
                    }


                    // all of the accumulation is done on the open portion of it
                    var amount_due_with_contract = fees_due_with_contract + deposit_amount;

                    var grand_total = total_of_everything_except_payment_schedule_fee;

                    // Continuing the example, a 1,050 deposit plus 100 of fees due with the
                    // deposit gives 1,150 due with the contract and 9,850 due later.
                    var amount_due_later = grand_total - amount_due_with_contract;

                    initial.Total = grand_total;
                    initial.ContractDepositTotal = deposit_amount;
                    initial.AmountDueWithContract = amount_due_with_contract;
                    initial.AmountDueLater = amount_due_later;


                    amount_to_use_in_payment_schedule_calcs = initial.AmountDueLater;

                    // The base for schedule percentages and fees is the later balance with
                    // insurance taken out when there is any. With the figures above and 200 of
                    // insurance, the base is 9,650.
                    if (initial.TuitionInsuranceTotal > 0)
                    {
                        amount_to_use_in_payment_schedule_calcs = initial.AmountDueLater - initial.TuitionInsuranceTotal;

                        // The insurance due date is recorded on the copy only when there is
                        // insurance to charge.
                        initial.TuitionInsuranceDueDate = tuition_due_date;
                    }
                }

                // Each applicable schedule gets its own surcharge or discount from
                // PercentageAmount. The string in PercentageAppliedTo picks the base; a value
                // matching none of the four leaves CalculatedPercentageAmount as populated
                // earlier.
                foreach (var payment_schedule in payment_schedules)
                {
                    if (payment_schedule.PercentageAmount.HasValue)
                    {
                        if (payment_schedule.PercentageAppliedTo == "Tuition Balance")
                        {
                            var deposit_amt = 0M;

                            // For "Tuition Balance", only a fixed-dollar deposit is subtracted; a
                            // percentage deposit counts as 0 here.
                            if (initial.ContractDeposit != null && initial.ContractDeposit.DollarAmount.HasValue)
                            {
                                deposit_amt = initial.ContractDeposit.DollarAmount.GetValueOrDefault();
                            }

                            // For example, 2% with a tuition total of 10,500 and a 1,000 dollar
                            // deposit gives 0.02 × 9,500 = 190.
                            payment_schedule.CalculatedPercentageAmount = (payment_schedule.PercentageAmount.Value / 100M) * (initial.TuitionTotal - deposit_amt);
                        }
                        else if (payment_schedule.PercentageAppliedTo == "Tuition Subtotal")
                        {
                            payment_schedule.CalculatedPercentageAmount = (payment_schedule.PercentageAmount.Value / 100M) * initial.TuitionTotal;
                        }
                        else if (payment_schedule.PercentageAppliedTo == "Invoice Total Balance")
                        {
                            // "Invoice Total Balance" uses the preliminary total minus the
                            // computed deposit amount, so percentage deposits are subtracted here,
                            // unlike for "Tuition Balance".
                            payment_schedule.CalculatedPercentageAmount = (payment_schedule.PercentageAmount.Value / 100M) * (initial.Total - initial.ContractDepositTotal);
                        }
                        else if (payment_schedule.PercentageAppliedTo == "Invoice Total")
                        {
                            payment_schedule.CalculatedPercentageAmount = (payment_schedule.PercentageAmount.Value / 100M) * initial.Total;
                        }

                        // The schedule's later amount is the shared base plus its own percentage
                        // charge plus its flat FeeAmount. Schedules without a PercentageAmount are
                        // not updated in this loop.
                        payment_schedule.AmountDueLaterForThisPaymentSchedule = amount_to_use_in_payment_schedule_calcs + payment_schedule.CalculatedPercentageAmount;

                        if (payment_schedule.FeeAmount.HasValue)
                        {
                            payment_schedule.AmountDueLaterForThisPaymentSchedule += payment_schedule.FeeAmount.Value;
                        }
                    }
                }

                // The selected schedule is recomputed the same way. Its charges are then split by
                // sign: positive values are summed as a payment plan fee, and negative ones as a
                // discount, across both the percentage and flat parts.
                if (selected_payment_schedule != null)
                {
                    var payment_plan_fee = 0M;

                    var payment_schedule_discount = 0M;

                    if (selected_payment_schedule.PercentageAmount.HasValue)
                    {
                        if (selected_payment_schedule.PercentageAppliedTo == "Tuition Balance")
                        {
                            var deposit_amt = 0M;

                            if (initial.ContractDeposit != null && initial.ContractDeposit.DollarAmount.HasValue)
                            {
                                deposit_amt = initial.ContractDeposit.DollarAmount.GetValueOrDefault();
                            }

                            selected_payment_schedule.CalculatedPercentageAmount = selected_payment_schedule.PercentageAmount.Value / 100M * (initial.TuitionTotal - deposit_amt);
                        }
                        else if (selected_payment_schedule.PercentageAppliedTo == "Tuition Subtotal")
                        {
                            selected_payment_schedule.CalculatedPercentageAmount = selected_payment_schedule.PercentageAmount.Value / 100M * initial.TuitionTotal;
                        }
                        else if (selected_payment_schedule.PercentageAppliedTo == "Invoice Total Balance")
                        {
                            selected_payment_schedule.CalculatedPercentageAmount = selected_payment_schedule.PercentageAmount.Value / 100M * (initial.Total - initial.ContractDepositTotal);
                        }
                        else if (selected_payment_schedule.PercentageAppliedTo == "Invoice Total")
                        {
                            selected_payment_schedule.CalculatedPercentageAmount = selected_payment_schedule.PercentageAmount.Value / 100M * initial.Total;
                        }


                        // For example, a percentage charge of 190 and a FeeAmount of -50 give
                        // payment_plan_fee 190 and payment_schedule_discount -50, so both line
                        // items below are added.
                        if (selected_payment_schedule.CalculatedPercentageAmount > 0)
                            payment_plan_fee += selected_payment_schedule.CalculatedPercentageAmount;
                        else if (selected_payment_schedule.CalculatedPercentageAmount < 0)
                            payment_schedule_discount += selected_payment_schedule.CalculatedPercentageAmount;
                    }

                    if (selected_payment_schedule.FeeAmount.HasValue)
                    {
                        if (selected_payment_schedule.FeeAmount > 0M)
                            payment_plan_fee += selected_payment_schedule.FeeAmount.Value;
                        else if (selected_payment_schedule.FeeAmount < 0M)
                            payment_schedule_discount += selected_payment_schedule.FeeAmount.Value;
                    }

                    // Unlike the loop above, this sets the later amount even when PercentageAmount
                    // is null, using whatever CalculatedPercentageAmount already holds.
                    selected_payment_schedule.AmountDueLaterForThisPaymentSchedule = amount_to_use_in_payment_schedule_calcs + selected_payment_schedule.CalculatedPercentageAmount;

                    if (selected_payment_schedule.FeeAmount.HasValue)
                    {
                        selected_payment_schedule.AmountDueLaterForThisPaymentSchedule = selected_payment_schedule.AmountDueLaterForThisPaymentSchedule + selected_payment_schedule.FeeAmount.Value;
                    }

                    if (payment_plan_fee != 0M)
                    {
                        // Takes the default accounting item for the "tuition.payment.schedule.fee"
                        // line type. Its ids are read directly, so the fee line depends on such a
                        // default item being found.
                        var payment_plan_fee_accounting_item = AccountingItem.App.GetByInvoiceLineItemType("tuition.payment.schedule.fee", null).Where(x => x.Default).FirstOrDefault();

                        // The fee becomes a mandatory, opted-in charge in all_elps. The quote pass
                        // below can then count it in whichever section's type codes include
                        // PaymentScheduleFee.
                        all_elps.Add(new LeadContractLineItem.Full()
                        {
                            Title = "Payment Schedule Fee",
                            BehaviorType = "Charge",
                            Optional = false,
                            OptedIn = true,
                            AllowDiscount = false,
                            DollarAmount = payment_plan_fee,
                            Percentage = null,
                            LineItemType = new PaymentScheduleFee().Code,
                            AccountingItemID = payment_plan_fee_accounting_item.AccountingItemID,
                            AccountingClassID = payment_plan_fee_accounting_item.DefaultAccountingClassID
                        });
                    }

                    if (payment_schedule_discount != 0M)
                    {
                        var payment_schedule_discount_accounting_item = AccountingItem.App.GetByInvoiceLineItemType("tuition.discount.other", null).Where(x => x.Default).FirstOrDefault();

                        // The discount is stored as a positive DollarAmount with BehaviorType
                        // "Discount"; the sign flip turns -50 into 50.
                        all_elps.Add(new LeadContractLineItem.Full()
                        {
                            Title = "Payment Schedule Discount",
                            BehaviorType = "Discount",
                            Optional = false,
                            OptedIn = true,
                            AllowDiscount = true,
                            DollarAmount = payment_schedule_discount * -1M,
                            Percentage = null,
                            LineItemType = new PaymentScheduleDiscount().Code,
                            AccountingItemID = payment_schedule_discount_accounting_item.AccountingItemID,
                            AccountingClassID = payment_schedule_discount_accounting_item.DefaultAccountingClassID
                        });
                    }
                }


                // These hold the two alternative outcomes, paying everything now versus paying
                // over time. The quote pass fills both, and PayingAllToday picks which one lands
                // on summary, while the display loop reads them directly. They stay 0 when
                // all_elps is null.
                var invoice_grand_total__paying_all_today = 0M;

                var invoice_grand_total__not_paying_all_today__total = 0M;

                var invoice_grand_total__paying_all_today__deposit = 0M;

                var invoice_grand_total__paying_all_today__insurance_due_later = 0M;

                var invoice_grand_total__paying_all_today__amount_due_later = 0M;

                var invoice_grand_total__not_paying_all_today__deposit = 0M;

                var invoice_grand_total__not_paying_all_today__amount_due_with_contract = 0M;

                var invoice_grand_total__not_paying_all_today__amount_due_later = 0M;


                var summary_notes = new List<string>();

                // Filled from fees due with the first payment and passed to
                // PopulatePaymentSchedules. Unlike fees due with the deposit, these fees are not
                // moved out of FeesNotDueWithContract.
                var fees_due_with_first_payment = 0M;


                // The quote pass repeats the section and deposit logic on summary, now over
                // all_elps including any synthetic schedule fee and discount. It also records
                // notes and the invoice lines due with the contract.
                if (all_elps != null)
                {
                    #region quote

                    // split contract 
                    decimal splits; decimal split_disc; decimal split_total;

                    var split_types = new Dictionary<string, int>() { { LeadContractLineItemTypeBase.GetSplitContractType().Code, 1 } };

                    // The split-contract section is rebuilt here for the returned summary, again
                    // with the flag set to true and its totals unused.
                    summary.SplitContractSection = OrderAndExtractTotalInfo(all_elps, split_types, out splits, out split_disc, out split_total, null, true, family_elps);


                    // tuitions subtotal/discounts/total
                    decimal subtotal; decimal discounts; decimal total;

                    var subtotal_types = LeadContractLineItemTypeBase.GetTuitionSectionTypes();

                    summary.TuitionIntermediateSection = OrderAndExtractTotalInfo(all_elps.Where(x => !x.ExcludeFromTuitionSubtotal).ToList(), subtotal_types, out subtotal, out discounts, out total, null, false, family_elps);
                    summary.TuitionIntermediateSubtotal = subtotal;
                    summary.TuitionIntermediateDiscounts = discounts;
                    summary.TuitionIntermediateTotal = total;


                    var tuition_additional_section_types = LeadContractLineItemTypeBase.GetTuitionSectionTypes();

                    decimal tuition_subtotal; decimal tuition_discounts; decimal tuition_total;

                    // As in the first pass, the excluded tuition items are totalled against the
                    // intermediate total, and the two totals are added together into TuitionTotal.
                    summary.TuitionSection = OrderAndExtractTotalInfo(all_elps.Where(x => x.ExcludeFromTuitionSubtotal).ToList(), tuition_additional_section_types, out tuition_subtotal, out tuition_discounts, out tuition_total, total, false, family_elps);
                    summary.TuitionSubtotal = tuition_subtotal;
                    summary.TuitionDiscounts = tuition_discounts;
                    tuition_total += total;
                    summary.TuitionTotal = tuition_total;



                    // tuition insurance subtotal/discounts/total
                    var tuition_insurance_types = new Dictionary<string, int>() { { LeadContractLineItemTypeBase.GetTuitionInsuranceType().Code, 1 } };

                    decimal tuition_insurance_subtotal; decimal tuition_insurance_discounts; decimal tuition_insurance_total;

                    summary.TuitionInsuranceSection = OrderAndExtractTotalInfo(all_elps, tuition_insurance_types, out tuition_insurance_subtotal, out tuition_insurance_discounts, out tuition_insurance_total, tuition_total, false, family_elps);
                    summary.TuitionInsuranceSubtotal = tuition_insurance_subtotal;
                    summary.TuitionInsuranceDiscounts = tuition_insurance_discounts;
                    summary.TuitionInsuranceTotal = tuition_insurance_total;

                    // Set here from the insurance due date fetched at the top, whether or not the
                    // insurance total is zero.
                    summary.TuitionInsuranceDueDate = tuition_due_date;

                    // Reads PerFamilyPaid on the returned section items to note per-family
                    // insurance already invoiced; the fee section is handled the same way below.
                    foreach (var tuition_insurance in summary.TuitionInsuranceSection.Where(x => x.PerFamilyPaid))
                    {
                        summary_notes.Add(string.Format("Per Family Tuition Insurance \"{0}\" already Invoiced", tuition_insurance.Title));
                    }


                    // fees subtotal/discounts/total
                    var fee_types = LeadContractLineItemTypeBase.GetFeeTypes();

                    decimal fee_subtotal; decimal fee_discounts; decimal fee_total;

                    // The fee total computed here also becomes the starting value of
                    // FeesNotDueWithContract a few lines below.
                    summary.FeesSection = OrderAndExtractTotalInfo(all_elps, fee_types, out fee_subtotal, out fee_discounts, out fee_total, tuition_total, false, family_elps);
                    summary.FeesSubtotal = fee_subtotal;
                    summary.FeesDiscounts = fee_discounts;
                    summary.FeesTotal = fee_total;

                    foreach (var fee in summary.FeesSection.Where(x => x.PerFamilyPaid))
                    {
                        summary_notes.Add(string.Format("Per Family Fee \"{0}\" already Invoiced", fee.Title));
                    }

                    summary.FeesNotDueWithContract = fee_total;

                    // True when the selected schedule has no installments, or when every
                    // installment's DueDate compares at or before today's ToProperString text
                    // under string.Compare. With no selected schedule, it stays false.
                    summary.PayingAllToday = false;

                    if (selected_payment_schedule != null)
                    {
                        if (selected_payment_schedule.Items == null || selected_payment_schedule.Items.Count == 0)
                            summary.PayingAllToday = true;
                        else if (selected_payment_schedule.Items.Where(x => string.Compare(x.DueDate, DateTime.Now.ToProperString()) <= 0).Count() == selected_payment_schedule.Items.Count)
                            summary.PayingAllToday = true;
                    }

                    var fees_due_with_contract = 0M;

                    if (summary.FeesSection != null)
                    {
                        var fee_due_with_deposit_type = new FeeDueWithDepositLeadContractLineItemType().Code;

                        var fee_due_with_first_payment = new FeeDueWithFirstPaymentLineItemType().Code;

                        foreach (var fee in summary.FeesSection)
                        {
                            // Fees due with the deposit that are not already paid per family get a
                            // title tag, added only once because of the Contains check. They are
                            // moved into fees_due_with_contract and out of FeesNotDueWithContract.
                            // Each also adds a one-quantity invoice line at the fee total to
                            // DueWithContractLineItems, which is created on first use.
                            if (fee.LineItemType == fee_due_with_deposit_type)
                            {
                                if (!fee.Optional || (fee.Optional && fee.OptedIn))
                                {
                                    if (!fee.PerFamilyPaid)
                                    {
                                        if (!fee.Title.Contains("(Due with Contract)"))
                                            fee.Title = fee.Title + " (Due with Contract)";

                                        fees_due_with_contract += fee.Total;

                                        summary.FeesNotDueWithContract -= fee.Total;

                                        if (summary.DueWithContractLineItems == null) summary.DueWithContractLineItems = new List<InvoiceLineItem.Full>();

                                        summary.DueWithContractLineItems.Add(new InvoiceLineItem.Full { Description = fee.Title, Quantity = 1, Rate = fee.Total, TotalAmount = 1 * fee.Total, AccountingItemID = fee.AccountingItemID, AccountingClassID = fee.AccountingClassID, AccountingClassTitle = fee.AccountingClassTitle, AccountingItemTitle = fee.AccountingItemTitle });
                                    }
                                }
                            }

                            // Fees due with the first payment are tagged the same way but only
                            // summed; they reach the schedules through
                            // fees_due_with_first_payment.
                            if (fee.LineItemType == fee_due_with_first_payment)
                            {
                                if (!fee.Optional || (fee.Optional && fee.OptedIn))
                                {
                                    if (!fee.PerFamilyPaid)
                                    {
                                        if (!fee.Title.Contains("(Due with First Payment)"))
                                            fee.Title = fee.Title + " (Due with First Payment)";

                                        fees_due_with_first_payment += fee.Total;
                                    }
                                }
                            }
                        }
                    }

                    summary.FeesDueWithContract = fees_due_with_contract;


                    var total_of_everything_except_payment_schedule_fee = tuition_total + fee_total + tuition_insurance_total;

                    var deposit_amount = 0M;

                    // always display contract deposit
                    LeadContractLineItemTypeBase contract_deposit_type = LeadContractLineItemTypeBase.GetContractDepositType();

                    // As in the first pass, only the first contract-deposit item is considered.
                    var deposit = all_elps.Where(x => x.LineItemType == contract_deposit_type.Code).FirstOrDefault();

                    if (deposit != null)
                    {
                        // Here any per-family deposit in the family's items counts as already
                        // invoiced, whichever invoice it belongs to. The deposit then contributes
                        // 0 and gets a note instead of an invoice line.
                        if (family_elps.Where(x => x.PerFamily && x.LineItemType == deposit.LineItemType).Count() > 0 && deposit.PerFamily)
                        {
                            deposit_amount = 0M;

                            summary_notes.Add(string.Format("Per Family Contract Deposit \"{0}\" already invoiced", deposit.Title));

                            deposit.PerFamilyPaid = true;
                        }
                        else if (!deposit.Optional || (deposit.Optional && deposit.OptedIn))
                        {
                            if (deposit.DollarAmount.HasValue)
                            {
                                deposit_amount = deposit.DollarAmount.Value;

                                summary.ContractDepositDescription = string.Format("({0:C2})", deposit.DollarAmount.Value);
                            }
                            else if (deposit.Percentage.HasValue)
                            {
                                // Same percentage rule as the first pass, but the base is the
                                // tuition total recomputed after the synthetic schedule items were
                                // added.
                                deposit_amount = (tuition_total * deposit.Percentage.Value / 100M).RoundForMoney();

                                summary.ContractDepositDescription = string.Format("({0}%)", deposit.Percentage.Value);
                            }

                            if (summary.DueWithContractLineItems == null) summary.DueWithContractLineItems = new List<InvoiceLineItem.Full>();

                            // The deposit line is added for a mandatory or opted-in deposit even
                            // when neither amount is set; its rate is then 0.
                            summary.DueWithContractLineItems.Add(new InvoiceLineItem.Full { Description = deposit.Title, Quantity = 1, Rate = deposit_amount, TotalAmount = 1 * deposit_amount, AccountingItemID = deposit.AccountingItemID, AccountingClassID = deposit.AccountingClassID, AccountingClassTitle = deposit.AccountingClassTitle, AccountingItemTitle = deposit.AccountingItemTitle, LineItemType = deposit.LineItemType });
                        }

                        summary.ContractDeposit = deposit;
                    }


                    // all of the accumulation is done on the open portion of it
                    var amount_due_with_contract = fees_due_with_contract + deposit_amount;

                    // This pass adds summary.PaymentScheduleAmount to the total, which the
                    // preliminary pass did not.
                    var grand_total = total_of_everything_except_payment_schedule_fee + summary.PaymentScheduleAmount;

                    var amount_due_later = grand_total - amount_due_with_contract;


                    invoice_grand_total__not_paying_all_today__total = grand_total;

                    invoice_grand_total__not_paying_all_today__deposit = deposit_amount;

                    invoice_grand_total__not_paying_all_today__amount_due_with_contract = amount_due_with_contract;

                    invoice_grand_total__not_paying_all_today__amount_due_later = amount_due_later;

                    invoice_grand_total__paying_all_today = grand_total;

                    invoice_grand_total__paying_all_today__deposit = 0M;

                    // When paying everything now, insurance is taken out of the amount due now.
                    // For example, a grand total of 11,190 with 200 of insurance gives 10,990;
                    // nothing is left due later or counted as deposit.
                    invoice_grand_total__paying_all_today__insurance_due_later = grand_total - tuition_insurance_total;

                    invoice_grand_total__paying_all_today__amount_due_later = 0M;

                    // whether its open or closed, assign the instance variables
                    if (summary.PayingAllToday)
                    {
                        summary.Total = invoice_grand_total__paying_all_today;

                        summary.ContractDepositTotal = invoice_grand_total__paying_all_today__deposit;

                        // The deposit is being paid as well and should be part of amountduewithcontract
                        summary.AmountDueWithContract = invoice_grand_total__paying_all_today__insurance_due_later;

                        summary.AmountDueLater = invoice_grand_total__paying_all_today__amount_due_later;
                    }
                    else
                    {
                        // When paying over time, the figures are the deposit plus due-with-deposit
                        // fees now, and the rest of the grand total later.
                        summary.Total = invoice_grand_total__not_paying_all_today__total;

                        summary.ContractDepositTotal = invoice_grand_total__not_paying_all_today__deposit;

                        summary.AmountDueWithContract = invoice_grand_total__not_paying_all_today__amount_due_with_contract;

                        summary.AmountDueLater = invoice_grand_total__not_paying_all_today__amount_due_later;
                    }

                    #endregion
                }


                if (summary.PaymentSchedules != null && summary.PaymentSchedules.Count > 0)
                {
                    // The second call passes the real base, the amount due with the contract and
                    // the first-payment fees. Its result replaces the sorted list, so the display
                    // loop and the selected-schedule lookup below work on the returned list.
                    summary.PaymentSchedules = PopulatePaymentSchedules(summary.PaymentSchedules, amount_to_use_in_payment_schedule_calcs, LeadContractID, lead_contract.LeadContractPaymentScheduleID, summary.AmountDueWithContract, fees_due_with_first_payment);
                }

                // Stored on the summary because the display strings below read it back from there.
                summary.AmountToUseInPaymentScheduleCalcs = amount_to_use_in_payment_schedule_calcs;


                // Read once. It switches both the per-schedule "Due Today" display and the makeup
                // rollup on the selected schedule.
                var rollup_missed_payments_in_deposit = ClientSettingBase<bool, ClientSettings.RollupMissedPaymentSchedulesInDeposit>.GetValue();

                // Display strings are built only when the contract has a responsible person;
                // otherwise the schedules are returned without them.
                if (lead_contract.ResponsiblePersonID.HasValue)
                {
                    if (summary.PaymentSchedules != null)
                    {
                        List<PaymentPlan.Full> family_existing_payment_plans = null;

                        if (family != null)
                        {
                            // Existing family payment plans are loaded only when a family was
                            // found; otherwise no plan can match a policy and plan fees apply in
                            // full.
                            family_existing_payment_plans = PaymentPlan.App.GetByFamilyID(family.FamilyID).PagedData;
                        }


                        foreach (var sched in summary.PaymentSchedules)
                        {
                            // Same rule as summary.PayingAllToday, but evaluated for each
                            // schedule. When it is false, Items is non-null and holds at least one
                            // installment due after today, which the sums below rely on.
                            sched.PayingAllToday = false;

                            if (sched.Items == null || sched.Items.Count == 0)
                                sched.PayingAllToday = true;
                            else if (sched.Items.Where(x => string.Compare(x.DueDate, DateTime.Now.ToProperString()) <= 0).Count() == sched.Items.Count)
                                sched.PayingAllToday = true;

                            decimal payment_plan_policy_fee_amount = 0;

                            // The combined signed charge for this schedule. A positive value shows
                            // as a fee, a negative value shows as a discount with the sign
                            // dropped, and zero leaves DisplayScheduleFee unset.
                            var payment_plan_fee_amount = sched.CalculatedPercentageAmount + sched.FeeAmount.GetValueOrDefault();

                            if (payment_plan_fee_amount > 0)
                                sched.DisplayScheduleFee = string.Format("Schedule Fee: {0:C2}", payment_plan_fee_amount);
                            else if (payment_plan_fee_amount < 0)
                                sched.DisplayScheduleFee = string.Format("Discount for Schedule Choice: ({0:C2})", payment_plan_fee_amount * -1M);


                            if (sched.PaymentPlanPolicy != null)
                            {
                                // For a policy collected per plan, the fee is the flat fee plus
                                // its percentage of the full amount, meaning due later plus due
                                // with the contract. For example, 25 plus 3% of 10,000 gives 325.
                                if (sched.PaymentPlanPolicy.CollectionPer == "Plan")
                                {
                                    PaymentPlan.Full plan_with_this_policy_attached = null;

                                    if (family_existing_payment_plans != null)
                                    {
                                        // Looks for a family plan already using this schedule's
                                        // policy.
                                        plan_with_this_policy_attached = family_existing_payment_plans.Where(x => x.PaymentPlanPolicyID == sched.PaymentPlanPolicyID).FirstOrDefault();
                                    }


                                    // Uses +=, so the amount accumulates onto whatever the
                                    // schedule object already holds. It is added whether or not an
                                    // existing plan matched.
                                    sched.PaymentPlanPolicyCollectionAmount += sched.PaymentPlanPolicy.CollectionTransactionFlatFee + sched.PaymentPlanPolicy.CollectionTransactionPercentage.GetValueOrDefault() / 100 * (summary.AmountDueLater + summary.AmountDueWithContract);

                                    if (plan_with_this_policy_attached == null)
                                    {
                                        payment_plan_policy_fee_amount += sched.PaymentPlanPolicy.CollectionTransactionFlatFee;

                                        payment_plan_policy_fee_amount += sched.PaymentPlanPolicy.CollectionTransactionPercentage.GetValueOrDefault() / 100 * (summary.AmountDueLater + summary.AmountDueWithContract);
                                    }
                                    else
                                    {
                                        // With a matching existing plan, the plan is linked and
                                        // the fee stays 0; the selected-schedule step later checks
                                        // MatchingPaymentPlan for the same reason.
                                        sched.MatchingPaymentPlan = plan_with_this_policy_attached;
                                    }
                                }
                            }


                            // Evaluation order matters here: the fee can only be positive if
                            // PaymentPlanPolicy was non-null above, so CollectionCode is read only
                            // in that case. Fees the user does not pay are reset to 0 so they stay
                            // out of the displayed totals.
                            if (payment_plan_policy_fee_amount > 0 && PaymentPlanPolicyCollectionCodePickList.IsUserPaysCollectionCode(sched.PaymentPlanPolicy.CollectionCode))
                            {
                                sched.DisplayPlanFee = string.Format("Plan Fee: {0:C2}", payment_plan_policy_fee_amount);
                            }
                            else
                            {
                                payment_plan_policy_fee_amount = 0M;
                            }


                            if (!sched.PayingAllToday)
                            {
                                // With rollup on, installments already due are added to Due Today
                                // and taken off Pay Later. Both sums run before the deposit
                                // installment is inserted at index 0, so that inserted item is not
                                // counted in them.
                                if (rollup_missed_payments_in_deposit)
                                {
                                    if (invoice_grand_total__not_paying_all_today__amount_due_with_contract > 0)
                                    {
                                        sched.DisplayDeposit = string.Format("Deposit: {0:C2}", invoice_grand_total__not_paying_all_today__amount_due_with_contract);
                                    }

                                    sched.DisplayGrandTotal = string.Format("<strong>Grand Total: {0:C2}</strong>",
                                        invoice_grand_total__not_paying_all_today__amount_due_with_contract + summary.AmountToUseInPaymentScheduleCalcs + payment_plan_policy_fee_amount + payment_plan_fee_amount);

                                    sched.DisplayDueToday = string.Format("<strong>Due Today: {0:C2}</strong>", invoice_grand_total__not_paying_all_today__amount_due_with_contract + payment_plan_policy_fee_amount + sched.Items.Where(x => string.Compare(x.DueDate, DateTime.Now.ToProperString()) <= 0).Sum(x => x.Amount));

                                    sched.DisplayDueLater = string.Format("<strong>Pay Later: {0:C2}</strong>", (summary.AmountToUseInPaymentScheduleCalcs + payment_plan_fee_amount - sched.Items.Where(x => string.Compare(x.DueDate, DateTime.Now.ToProperString()) <= 0).Sum(x => x.Amount)));

                                    if (sched.Items == null)
                                        sched.Items = new List<LeadContractPaymentScheduleItem.Full>();

                                    // Each schedule not paid in full today gets a leading
                                    // installment for the amount due with the contract. It is
                                    // dated today and flagged, so later sums can skip it.
                                    sched.Items.InsertAt(0, new LeadContractPaymentScheduleItem.Full { Amount = summary.AmountDueWithContract, DueDate = DateTime.Now.ToProperString(), DueDateFormatted = string.Format("{0:d}", Convert.ToDateTime(DateTime.Now.ToProperString())), IsPaymentScheduleItemForContractDepositPayment = true });
                                }
                                else
                                {
                                    if (invoice_grand_total__not_paying_all_today__amount_due_with_contract > 0)
                                    {
                                        sched.DisplayDeposit = string.Format("Deposit: {0:C2}", invoice_grand_total__not_paying_all_today__amount_due_with_contract);
                                    }

                                    sched.DisplayGrandTotal = string.Format("<strong>Grand Total: {0:C2}</strong>",
                                        invoice_grand_total__not_paying_all_today__amount_due_with_contract + summary.AmountToUseInPaymentScheduleCalcs + payment_plan_policy_fee_amount + payment_plan_fee_amount);

                                    // Without rollup, Due Today is just the deposit amount plus
                                    // any plan fee, and Pay Later is the base plus the schedule
                                    // charge.
                                    sched.DisplayDueToday = string.Format("<strong>Due Today: {0:C2}</strong>", invoice_grand_total__not_paying_all_today__amount_due_with_contract + payment_plan_policy_fee_amount);

                                    sched.DisplayDueLater = string.Format("<strong>Pay Later: {0:C2}</strong>", (summary.AmountToUseInPaymentScheduleCalcs + payment_plan_fee_amount));

                                    if (sched.Items == null)
                                        sched.Items = new List<LeadContractPaymentScheduleItem.Full>();

                                    sched.Items.InsertAt(0, new LeadContractPaymentScheduleItem.Full { Amount = summary.AmountDueWithContract, DueDate = DateTime.Now.ToProperString(), DueDateFormatted = string.Format("{0:d}", Convert.ToDateTime(DateTime.Now.ToProperString())), IsPaymentScheduleItemForContractDepositPayment = true });
                                }
                            }
                            else
                            {
                                sched.DisplayDeposit = null;

                                // Paying in full shows no deposit and no later amount. Insurance
                                // is left out of both totals, and the schedule charge appears only
                                // in the grand total.
                                sched.DisplayGrandTotal = string.Format("<strong>Grand Total: {0:C2}</strong>", invoice_grand_total__paying_all_today - summary.TuitionInsuranceTotal + (payment_plan_policy_fee_amount) + payment_plan_fee_amount);

                                sched.DisplayDueToday = string.Format("<strong>Due Today: {0:C2}</strong>", invoice_grand_total__paying_all_today__insurance_due_later + (payment_plan_policy_fee_amount));

                                sched.DisplayDueLater = null;
                            }
                        }
                    }
                }


                if (selected_payment_schedule != null)
                {
                    if (!string.IsNullOrEmpty(selected_payment_schedule.TuitionInsuranceDueDateOverride))
                    {
                        // Only when the selected schedule has an override is the insurance due
                        // date reassigned, using the value fetched at the top.
                        summary.TuitionInsuranceDueDate = tuition_due_date;
                    }

                    // Insurance already due, meaning dated now or earlier, is charged with the
                    // contract as its own line under the default "tuition.insurance" accounting
                    // item. Without such an item, nothing is added and an exception is logged
                    // rather than thrown.
                    if (summary.TuitionInsuranceTotal > 0M && !string.IsNullOrEmpty(summary.TuitionInsuranceDueDate) && summary.TuitionInsuranceDueDate.ToDateTime() <= DateTime.Now)
                    {
                        var accounting_item = AccountingItem.App.GetByInvoiceLineItemType("tuition.insurance", null).PagedData.Where(x => x.Default).FirstOrDefault();

                        if (accounting_item != null)
                        {
                            if (summary.DueWithContractLineItems == null) summary.DueWithContractLineItems = new List<InvoiceLineItem.Full>();

                            summary.DueWithContractLineItems.Add(new InvoiceLineItem.Full { Description = "Tuition Insurance", Quantity = 1, Rate = summary.TuitionInsuranceTotal, TotalAmount = 1 * summary.TuitionInsuranceTotal, AccountingItemID = accounting_item.AccountingItemID, AccountingClassID = accounting_item.DefaultAccountingClassID, AccountingClassTitle = accounting_item.DefaultAccountingClassTitle, AccountingItemTitle = accounting_item.Title, LineItemType = "tuition.insurance" });
                        }
                        else
                        {
                            Galsanex.Platform.Application.SystemLog.App.LogException(new Exception("Missing Tuition Insurance Accounting Item"));
                        }
                    }


                    // Rollup on the selected schedule runs only when not paying in full.
                    // Installments due today or earlier, except the flagged deposit installment,
                    // are moved into the amount due with the contract and listed as makeup lines,
                    // with Rate 1 and the amount carried in Quantity.
                    if (rollup_missed_payments_in_deposit && !summary.PayingAllToday)
                    {
                        if (selected_payment_schedule.Items.Where(x => string.Compare(x.DueDate, DateTime.Now.ToProperString()) <= 0).Count() > 0)
                        {
                            var makeup_amount = selected_payment_schedule.Items.Where(x => string.Compare(x.DueDate, DateTime.Now.ToProperString()) <= 0 && !x.IsPaymentScheduleItemForContractDepositPayment).Sum(x => x.Amount);

                            summary.AmountDueWithContract += makeup_amount;

                            summary.AmountDueLater -= makeup_amount;

                            if (summary.DueWithContractLineItems == null) summary.DueWithContractLineItems = new List<InvoiceLineItem.Full>();

                            summary.DueWithContractLineItems.AddRange(selected_payment_schedule.Items.Where(x => string.Compare(x.DueDate, DateTime.Now.ToProperString()) <= 0 && !x.IsPaymentScheduleItemForContractDepositPayment).Select(x => new InvoiceLineItem.Full { Description = string.Format("Makeup Payment {0:d}", x.DueDate), Rate = 1, Quantity = x.Amount }).ToList());
                        }

                        // Strictly past installments are summed into the earliest installment
                        // dated today or later. If no such open installment exists, nothing is
                        // rolled up or removed.
                        var makeup_items = selected_payment_schedule.Items.Where(x => string.Compare(x.DueDate, DateTime.Now.ToProperString()) < 0).ToList();

                        if (makeup_items != null && makeup_items.Count > 0)
                        {
                            var earliest_open_item = selected_payment_schedule.Items.Where(x => string.Compare(x.DueDate, DateTime.Now.ToProperString()) >= 0).OrderBy(x => x.DueDate).FirstOrDefault();

                            if (earliest_open_item != null)
                            {
                                // rolling up the missed amounts into the earliest open item
                                earliest_open_item.Amount += makeup_items.Sum(x => x.Amount);

                                // The missed installments are copied into MakeupItems before
                                // RemoveBy runs, because the removal leaves nothing for this
                                // filter to find.
                                selected_payment_schedule.MakeupItems = new List<LeadContractPaymentScheduleItem.Full>(selected_payment_schedule.Items.Where(x => string.Compare(x.DueDate, DateTime.Now.ToProperString()) < 0).ToList());

                                //!!!!!!!!! side effect: removing the missing plan installments so they won't be charged in this payment. DO NOT MOVE!!!!!!!!
                                selected_payment_schedule.Items.RemoveBy(x => string.Compare(x.DueDate, DateTime.Now.ToProperString()) < 0);
                            }
                        }
                    }


                    // A list of every schedule in summary.PaymentSchedules with the selected id,
                    // normally holding one element.
                    summary.SelectedPaymentSchedule = summary.PaymentSchedules.Where(x => x.LeadContractPaymentScheduleID == selected_payment_schedule.LeadContractPaymentScheduleID).ToList();

                    if (selected_payment_schedule.PaymentPlanPolicy != null)
                    {
                        summary.PaymentPlanPolicy = selected_payment_schedule.PaymentPlanPolicy;

                        // A separate payment plan fee is billed with the contract only when the
                        // user pays collection and no existing family plan matched. Its percentage
                        // applies to amount_to_use_in_payment_schedule_calcs, not to the full
                        // amount used in the display. For example, 25 flat plus 3% of 9,650 gives
                        // 314.50.
                        if (PaymentPlanPolicyCollectionCodePickList.IsUserPaysCollectionCode(selected_payment_schedule.PaymentPlanPolicy.CollectionCode) && selected_payment_schedule.MatchingPaymentPlan == null)
                        {
                            var jalmevo_due_with_contract = 0M;

                            if (selected_payment_schedule.PaymentPlanPolicy.CollectionTransactionFlatFee > 0M)
                                jalmevo_due_with_contract += selected_payment_schedule.PaymentPlanPolicy.CollectionTransactionFlatFee;

                            if (selected_payment_schedule.PaymentPlanPolicy.CollectionTransactionPercentage.HasValue && selected_payment_schedule.PaymentPlanPolicy.CollectionTransactionPercentage.Value > 0M)
                                jalmevo_due_with_contract += (selected_payment_schedule.PaymentPlanPolicy.CollectionTransactionPercentage.Value / 100M) * amount_to_use_in_payment_schedule_calcs;

                            if (jalmevo_due_with_contract > 0)
                            {
                                // The line is added only for a positive fee, but
                                // AmountDueWithContractToJalmeVo is assigned below even when the
                                // fee is 0.
                                summary.JalmeVoDueWithContractLineItems.Add(new InvoiceLineItem.Full { Description = "Payment Plan Fee", Rate = jalmevo_due_with_contract, Quantity = 1, TotalAmount = jalmevo_due_with_contract * 1 });
                            }

                            summary.AmountDueWithContractToJalmeVo = jalmevo_due_with_contract;
                        }

                        if (selected_payment_schedule.PaymentPlanPolicy.AddsProcessingCharge)
                        {
                            // The public fee note is exposed only for policies that add a
                            // processing charge.
                            summary.PaymentPlanPolicyFeeNotePublic = selected_payment_schedule.PaymentPlanPolicy.FeeNotePublic;
                        }
                    }
                }


                // Notes are joined with an HTML line break, matching the HTML markup in the
                // display strings. With no notes, SummaryNotes is left unset.
                if (summary_notes != null && summary_notes.Count > 0)
                    summary.SummaryNotes = String.Join("<br/>", summary_notes);


                return summary;
            }
        }
    }
}
