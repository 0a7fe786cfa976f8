/*
 * Works out the money side of lead contracts. It spreads an amount due later across the items of
 * each payment schedule, totals a contract's line items into subtotal, discounts and final total,
 * and splits one lead's contract into two contracts by percentage. The two static pricing methods
 * write amounts, percentages and display text back into the schedule and line objects they are
 * given, as well as returning them. SplitExistingForUI runs inside one read-committed transaction
 * scope. It validates its inputs and resets signatories, then creates the second contract, gives
 * each contract a percentage split adjustment and divides the existing dollar lines between them;
 * it commits only if both new totals together stay within 2 of the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Validation;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    public partial class LeadContract : GalsanexPlatformObject<LeadContract, tw_LeadContract>, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<LeadContract, tw_LeadContract, LeadContract.Full, Guid, LeadContract.App>
        {
            /// <summary>
            /// This is a bit of a hack.  We try to distribute amounts across the payment schedule equally.  But at the end will just pop any remainder on the last payment.
            /// </summary>
            public static List<LeadContractPaymentSchedule.Full> PopulatePaymentSchedules(List<LeadContractPaymentSchedule.Full> PaymentSchedules, decimal AmountDueLater, Guid LeadContractID, Guid? SelectedLeadContractPaymentScheduleID, decimal AmountDueToday, decimal DueWithFirst)
            {
                var tuitioninsurancedate = GetTuitionInsuranceDueDateFor(LeadContractID);

                // Only active schedules are priced, plus the selected one even when it is
                // inactive, in Order; this filtered list is what the method returns, so inactive
                // schedules that are not selected are dropped from the result.
                var schedules = PaymentSchedules.OrderBy(x => x.Order).Where(x => x.Active || (SelectedLeadContractPaymentScheduleID != null && SelectedLeadContractPaymentScheduleID == x.LeadContractPaymentScheduleID)).ToList();

                foreach (var schedule in schedules)
                {
                    // A schedule with no items has nothing to spread the amount over and is
                    // returned untouched.
                    if (schedule.Items == null || schedule.Items.Count == 0)
                        continue;

                    // Worked value: AmountDueLater 1000 with no schedule override and DueWithFirst
                    // 100 leaves 900 to spread; a nonzero AmountDueLaterForThisPaymentSchedule
                    // replaces the 1000.
                    decimal totalforschedule = AmountDueLater;

                    if (schedule.AmountDueLaterForThisPaymentSchedule != 0)
                        totalforschedule = schedule.AmountDueLaterForThisPaymentSchedule;

                    // DueWithFirst is held out of the spread and added back whole to the
                    // earliest-dated item after the item loop, so it is never divided, rounded or
                    // corrected.
                    totalforschedule = totalforschedule - DueWithFirst;

                    // Even share used by items without a percentage; for example 900 over 3 items
                    // gives 300 each.
                    var amount = (totalforschedule / schedule.Items.Count).RoundForMoney();

                    // Running total of amounts already assigned in this schedule, so the last item
                    // can take exactly what is left.
                    decimal alreadyusedonprorated = 0;
                    int index = 0;
                    int indexOfLastItem = schedule.Items.Count - 1;


                    // Percent left over after the items that carry an explicit percentage; for
                    // example items at 50 and 20 leave 30. A total above 100 is rejected rather
                    // than producing negative shares.
                    var percentage = 100 - schedule.Items.Where(x => x.Percentage != null).Sum(x => x.Percentage.Value);
                    if (percentage < 0)
                        throw new Exception("Payment schedule percentage allocation is greater than 100%");

                    // The leftover percent is shared equally among items with no percentage, but
                    // only when the schedule mixes both kinds; for example 30 left over two unset
                    // items gives 15 each. If no item has a percentage this stays 0 and every item
                    // uses the even share.
                    decimal prorateditemspercentage = 0;
                    if (schedule.Items.Where(x => x.Percentage == null).Count() != 0 && schedule.Items.Where(x => x.Percentage != null).Count() > 0)
                        prorateditemspercentage = percentage / schedule.Items.Where(x => x.Percentage == null).Count();   
                    

                    foreach (var item in schedule.Items)
                    {
                        decimal finalamountfortheitem = amount;

                        // An item with an explicit percentage takes that share of the schedule
                        // total; for example 25 percent of 900 is 225.
                        if (item.Percentage != null)
                        {
                            finalamountfortheitem = (totalforschedule * (item.Percentage.Value / 100)).RoundForMoney();
                        }
                        else if (item.Percentage == null && prorateditemspercentage != 0)
                        {
                            finalamountfortheitem = (totalforschedule * (prorateditemspercentage / 100)).RoundForMoney();

                            // The prorated percent is written back onto the item, so the returned
                            // item reports it as its own percentage.
                            item.Percentage = prorateditemspercentage;
                        }

                        // The last item in list order takes the total minus everything assigned so
                        // far, whatever its own share was; if 100 over three items gives shares of
                        // 33.33, the last becomes 100 - 66.66 = 33.34.
                        if (index == indexOfLastItem)
                        {
                            var computed = totalforschedule - alreadyusedonprorated - finalamountfortheitem;
                            finalamountfortheitem = finalamountfortheitem + computed;
                        }

                        var rounding = schedule.RoundToNearest;

                        // RoundToNearest snaps positive amounts to a multiple of itself, and
                        // decimal Math.Round sends midpoints to the even value. With 10, a share
                        // near 33.67 becomes 30. Because the last item is rounded after taking the
                        // remainder, the schedule sum can drift; the correction below handles
                        // that.
                        if (rounding > 0 && finalamountfortheitem > 0)
                        {
                            finalamountfortheitem = Math.Round(finalamountfortheitem / rounding) * rounding;

                        }

                        item.Amount = finalamountfortheitem;

                        // Accumulates the already-rounded amount, so the remainder given to the
                        // last item reflects rounding applied to the earlier ones.
                        alreadyusedonprorated = alreadyusedonprorated + finalamountfortheitem;

                        index++;

                        if (!string.IsNullOrEmpty(item.DueDate))
                        {
                            // The due date text is parsed with Convert.ToDateTime under the
                            // current culture and shown as a short date; text that cannot be
                            // parsed throws here.
                            item.DueDateFormatted = string.Format("{0:d}", Convert.ToDateTime(item.DueDate));
                        }
                    }

                    // Adjust the roundings to make sure the right amount is actually due.  It probably should only be off by 1, but this also handles sums greater than one
                    var computeddue = schedule.Items.Select(x => x.Amount).Sum();

                    // Worked case: total 101, three items, RoundToNearest 10. The first two round
                    // to 30, and the last takes 41, which rounds to 40. The sum is 100, so the
                    // delta is -1.
                    if (computeddue != totalforschedule)
                    {
                        var computeddelta = computeddue - totalforschedule;

                        // Works on a copy so that reversing it, to walk from the back, does not
                        // reorder schedule.Items; the second reverse restores the original order
                        // before it is assigned back.
                        var newitems = new List<LeadContractPaymentScheduleItem.Full>(schedule.Items);

                        if (computeddelta < 0)
                        {

                            newitems.Reverse();

                            // A shortfall is added starting from the last item; in the 101 example
                            // the last item's 40 plus the delta of -1 is not negative, so it
                            // becomes 41 and the loop stops.
                            foreach(var item in newitems)
                            {
                                if (item.Amount + computeddelta < 0)
                                {
                                    computeddelta = computeddelta + item.Amount;
                                    item.Amount = 0;

                                }
                                else
                                {
                                    item.Amount = item.Amount - computeddelta;
                                    break;
                                }
                            }

                            newitems.Reverse();
                            schedule.Items = newitems;
                        }
                        else if (computeddelta > 0)
                        {
                            // An excess comes off the last item in list order; total 99 with
                            // rounding 10 gives 30, 30 and 40, and the last becomes 39.
                            schedule.Items.Last().Amount = schedule.Items.Last().Amount - computeddelta;
                        }
                    }

                    // Items are sorted by their DueDate text only after amounts are settled, so
                    // the remainder and the corrections above follow the incoming list order, not
                    // date order.
                    schedule.Items = schedule.Items.OrderBy(x => x.DueDate).ToList();
                    // The held-back DueWithFirst goes onto the first item after the sort, the one
                    // whose DueDate text sorts lowest.
                    if (DueWithFirst > 0)
                        schedule.Items.First().Amount = schedule.Items.First().Amount + DueWithFirst;
                }


                return schedules;
            }

            /// <summary>
            /// Totals contract line items in two passes. Dollar lines first build the charge
            /// subtotal and the dollar discounts; percentage lines are then priced on that
            /// subtotal, or on UseThisSubtotalInsteadForDiscounts when it is given. It returns only
            /// lines whose type is in Types, with titles, AmountDisplay and Total filled in, and
            /// reports subtotal, discounts and finaltotal (subtotal minus discounts) through the
            /// out parameters.
            /// </summary>
            public static List<LeadContractLineItem.Full> OrderAndExtractTotalInfo(List<LeadContractLineItem.Full> AllLineItems, Dictionary<string, int> Types, out decimal subtotal, out decimal discounts, out decimal finaltotal, decimal? UseThisSubtotalInsteadForDiscounts = null, bool TheseAreSplits = false, List<LeadContractLineItem.Full> FamilyLineItems = null)
            {
                // Types maps each line item type code to its sort position; lines whose type is
                // not in the map are left out of both the result and the totals. Ties sort by
                // Title.
                var lineitems = AllLineItems.Where(x => Types.Keys.Contains(x.LineItemType)).OrderBy(x => Types[x.LineItemType]).ThenBy(x => x.Title).ToList();

                decimal rawsubtotal = 0;
                decimal rawdiscounts = 0;

                foreach (var lineitem in lineitems)
                {
                    var type = LeadContractLineItemTypeBase.Get(lineitem.LineItemType);
                    lineitem.LineItemTypeFullTitle = type.Title;
                    lineitem.LineItemTypeTitle = type.Abbreviation ?? type.Title;

                    decimal perfamilyamountpaid = 0;         

                    // A line whose type appears among FamilyLineItems marked PerFamily is flagged
                    // PerFamilyPaid and skipped, so it adds to no total, and the percentage pass
                    // below ignores it too.
                    if (FamilyLineItems != null && FamilyLineItems.Count > 0)
                    {
                        if (FamilyLineItems.Where(x => x.LineItemType == lineitem.LineItemType && x.PerFamily).Count() > 0)
                        {
                            lineitem.PerFamilyPaid = true;
                            continue;
                        }
                    }

                    if (lineitem.DollarAmount != null)
                    {
                        var amount = lineitem.DollarAmount.Value;

                        lineitem.AmountDisplay = string.Format("{0:C2}", amount);

                        // The inclusion check reduces to "not optional, or opted in"; an optional
                        // line that is not opted in still gets Total and display text but adds
                        // nothing to the subtotal.
                        if (lineitem.BehaviorType == "Charge")
                        {
                            if (!lineitem.Optional || (lineitem.Optional && lineitem.OptedIn))
                                rawsubtotal = rawsubtotal + amount;

                            lineitem.Total = amount;
                        }
                        else if (lineitem.BehaviorType == "Discount")
                        {
                            if (!lineitem.Optional || (lineitem.Optional && lineitem.OptedIn))
                            {
                                rawdiscounts = rawdiscounts + amount;
                            }

                            if (perfamilyamountpaid != 0)
                                lineitem.AmountDisplay = string.Format("({0}, Per Family Amount: {1:C2})", lineitem.AmountDisplay, perfamilyamountpaid);
                            else
                                lineitem.AmountDisplay = string.Format("({0})", lineitem.AmountDisplay);

                            // Discounts carry a negative Total and parentheses in AmountDisplay,
                            // while rawdiscounts keeps them positive so that finaltotal subtracts
                            // them. Lines of any other BehaviorType, such as "Adjustment", get
                            // display text only and count toward no total.
                            lineitem.Total = -amount;
                        }
                    }

                }

                subtotal = rawsubtotal;
                decimal percentagecharges = 0;
                decimal percentagediscounts = 0;

                // Percentage lines are priced on dollar charges only, so percentages never
                // compound on each other; a base of 1000 with a 10% charge and a 5% discount gives
                // subtotal 1100, discounts 50 and finaltotal 1050.
                var percentagebasedtotal = UseThisSubtotalInsteadForDiscounts ?? subtotal;

                foreach(var lineitem in lineitems.Where(x => !x.PerFamilyPaid))
                {
                    if (lineitem.Percentage != null)
                    {
                        // With TheseAreSplits the stored percentage is shown and applied as its
                        // complement; for example 40 becomes 60.
                        decimal p = TheseAreSplits ? 100 - lineitem.Percentage.Value : lineitem.Percentage.Value;

                        lineitem.AmountDisplay = string.Format("{0:#0.00}%", p);

                        if (lineitem.BehaviorType == "Charge")
                        {
                            if (!lineitem.Optional || (lineitem.Optional && lineitem.OptedIn))
                                percentagecharges = percentagecharges + p;

                            // Each line's Total is rounded on its own, while the sums below round
                            // the combined percentage once, so the line Totals can differ from
                            // subtotal or discounts by a cent.
                            lineitem.Total = (percentagebasedtotal * p / 100).RoundForMoney();
                        }
                        else if (lineitem.BehaviorType == "Discount")
                        {
                            if (!lineitem.Optional || (lineitem.Optional && lineitem.OptedIn))
                                percentagediscounts = percentagediscounts + p;

                            lineitem.AmountDisplay = string.Format("({0})", lineitem.AmountDisplay);

                            lineitem.Total = (percentagebasedtotal * p / -100).RoundForMoney();
                        }
                    }
                }

                discounts = rawdiscounts;
                // Percentage discounts are summed as percents and applied in one step; 10% and 5%
                // on a base of 1000 add 150 to the dollar discounts.
                if (percentagediscounts > 0)
                    discounts = discounts + (percentagebasedtotal * percentagediscounts / 100).RoundForMoney();

                if (percentagecharges > 0)
                    subtotal = subtotal + (percentagebasedtotal * percentagecharges / 100).RoundForMoney();

                finaltotal = subtotal - discounts;

                return lineitems;
            }

            /// <summary>
            /// Splits the lead's single contract into two: the existing contract stays as the
            /// first, and a new one becomes the second. Validation problems come back in the
            /// result, while overlapping signers, a missing accounting item or a person key that is
            /// not a Guid throw instead. Any return or throw before scope.Complete leaves
            /// everything done here uncommitted.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection SplitExistingForUI(Guid LeadID, string FirstDueDate, int? FirstSplitAmount, Guid? FirstResponsiblePersonID, string SecondDueDate, int? SecondSplitAmount, Guid? SecondResponsiblePersonID, string SelectedRelatedPersonsSecondContract, string SelectedRelatedPersonsFirstContract)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;

                    ValidateParameter.EnsureGuidIsNotEmpty<LeadContract.App>(LeadID, "LeadID", "CreateForUI", true);

                    // A contract that already has its responsible person keeps it as the first
                    // one: the split form's picker lists only unassigned guardians, so it never
                    // sends that person back.
                    FirstResponsiblePersonID = FirstResponsiblePersonID ?? GetSingleForLead(LeadID)?.ResponsiblePersonID;

                    // Each missing value adds its own message, so the caller sees every problem at
                    // once before anything is read or written.
                    if (FirstResponsiblePersonID == null)
                    {
                        result.AddResult("FirstResponsiblePersonID", "Please indicate the Guardian responsible for the First Contract.");

                    }

                    if (SecondResponsiblePersonID == null)
                    {
                        result.AddResult("SecondResponsiblePersonID", "Please indicate the Guardian responsible for the Second Contract.");
                    }

                    if (FirstSplitAmount == null)
                    {
                        result.AddResult("FirstSplitAmount", "Please indicate the split amount for the First Contract");
                    }

                    if (SecondSplitAmount == null)
                    {
                        result.AddResult("SecondSplitAmount", "Please indicate the split amount for the Second Contract");
                    }

                    if (FirstSplitAmount != null && SecondSplitAmount != null)
                    {
                        var total = FirstSplitAmount.Value + SecondSplitAmount.Value;
                        // Split amounts are whole percents that must total exactly 100, such as 60
                        // and 40; 60 and 50 reports 110.
                        if (total != 100)
                        {
                            result.AddResult("Percentage", string.Format("The Split Amounts for both contracts must add up to exactly 100.  They currently add up to {0}.", total));
                        }
                    }

                    // Returning here also keeps the later .Value reads on the responsible person
                    // IDs and split amounts from running on nulls.
                    if (!result.WasSuccessful)
                        return result;

                    var firstrequired = new ParameterDictionary();
                    var secondrequired = new ParameterDictionary();
                    List<Guid> firstrequiredids = new List<Guid>();
                    List<Guid> secondrequiredids = new List<Guid>();
                    if (!string.IsNullOrEmpty(SelectedRelatedPersonsFirstContract))
                    {
                        // The keys of each JSON object are person IDs; new Guid throws on a key
                        // that is not in Guid format.
                        firstrequired = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<ParameterDictionary>(SelectedRelatedPersonsFirstContract);
                        firstrequiredids = firstrequired.Keys.Select(x => new Guid(x)).ToList();
                    }

                    if (!string.IsNullOrEmpty(SelectedRelatedPersonsSecondContract))
                    {
                        secondrequired = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<ParameterDictionary>(SelectedRelatedPersonsSecondContract);
                        secondrequiredids = secondrequired.Keys.Select(x => new Guid(x)).ToList();

                        // The overlap check sits inside this block because, with no second list,
                        // there is nothing to overlap.
                        if (firstrequiredids.Intersect(secondrequiredids).Any())
                        {
                            throw new Exception("Error: Each person may sign only one contract. Check the required signatures for both contracts and make sure each person is assigned to only one contract; no person may be assigned to both contracts.");
                        }
                    }

                    // A responsible person may not also be a required signer on the other
                    // contract; the .Value reads are guarded by the validation return above.
                    if (firstrequiredids.Contains(SecondResponsiblePersonID.Value))
                    {
                        throw new Exception("Error: Each person may sign only one contract. The 'Responsible Person' on the second contract is in the list of required signatures for the first contract. Remove them from that list or select another 'Responsible Person' for the second contract.");
                    }
                    if (secondrequiredids.Contains(FirstResponsiblePersonID.Value))
                    {
                        throw new Exception("Error: Each person may sign only one contract. The 'Responsible Person' on the first contract is in the list of required signatures for the second contract. Remove them from that list or select another 'Responsible Person' for the first contract.");
                    }
                    // FIRST LETS MAKE SURE THERE IS ONLY 1 CONTRACT FOR THE LEAD/APPLICANT

                    var leadcontracts = GetByLeadID(LeadID, null).PagedData;

                    if (leadcontracts != null && leadcontracts.Count > 1)
                    {
                        result.AddResult("Invalid Split", "This contract has already been split. Multiple splits are not allowed.");
                    }

                    if (!result.WasSuccessful)
                        return result;

                    var leadcontract = GetByLeadID(LeadID, null).FirstOrDefault();


                    // A contract with no responsible person takes FirstResponsiblePersonID and is
                    // saved first, because the signatory reconcile below reads
                    // ResponsiblePersonID.Value.
                    if (leadcontract.ResponsiblePersonID == null)
                    {
                        leadcontract.ResponsiblePersonID = FirstResponsiblePersonID;

                        result += Update(leadcontract);
                    }





                    // NOW LETS MOVE THE EXPENSES FROM THAT FIRST CONTRACT INTO THE SECOND CONTRACT

                    var allexpensesonoldcontract = LeadContractLineItem.App.GetByParentID(leadcontract.LeadContractID, null);



                    // The pre-split AmountDueLater is kept so that, after the split, the two
                    // contracts together can be checked against it.
                    var totalsforoldcontract = GetLeadContractSummary(leadcontract.LeadContractID);

                    var oldamount = totalsforoldcontract.AmountDueLater;

                    

                    // DELETE THE SIGNATLORIES AND SAVE THE FIRST CONTRACT'S PRPs TO THE FIRST CONTRACT'S META DATA
                    if (leadcontract.MultiPartFormInstanceID != null)
                    {
                        // All signatories on the first contract's form instance are deleted,
                        // rebuilt from the first contract's selection, and then reconciled with
                        // its responsible person.
                        var assignedsignatories = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceID(leadcontract.MultiPartFormInstanceID.Value, null);

                        foreach (var assignedsignatory in assignedsignatories)
                            MultiPartFormInstanceJoinPerson.App.Delete(assignedsignatory, Confirmed: true);

                        result += MultiPartFormInstanceJoinPerson.App.AddSignatoriesFromParameterDictionary(leadcontract.MultiPartFormInstanceID.Value, SelectedRelatedPersonsFirstContract);

                        result += MultiPartFormInstanceJoinPerson.App.ReconcileSignatoryByMultiPartFormInstanceIDAndPersonID(leadcontract.MultiPartFormInstanceID.Value, leadcontract.ResponsiblePersonID.Value);
                    }

                    if (result.WasSuccessful && !string.IsNullOrEmpty(SelectedRelatedPersonsFirstContract))
                    {
                        // The first contract's selection is stored as metadata under
                        // "SelectedRelatedPersonsFirstContract".
                        MetaDataValue.App.QuickAddTextValue(leadcontract.LeadContractID, leadcontract.GetSystemClassId(), "SelectedRelatedPersonsFirstContract", SelectedRelatedPersonsFirstContract);
                    }




                    // NOW LETS ADD THE SECOND CONATRACT

                    var newcontract = GalsanexCrudApplicationLogicBase<LeadContract, tw_LeadContract, LeadContract.Full, LeadContract.App>.New();
                    // The second contract gets the second due date and responsible person, is
                    // dated with the client's current time and is released to parents; its
                    // LeadContractID is the parent for the lines added below.
                    newcontract.LeadID = LeadID;
                    newcontract.DueDateOverride = SecondDueDate;
                    newcontract.ResponsiblePersonID = SecondResponsiblePersonID;
                    newcontract.DateOfContract = ClientSettingsHelper.ClientNow().ToProperString();
                    newcontract.ReleaseToParents = true;
                    // Create the Child Lead Contract

                    result += Update(newcontract);

                    // Returning here skips scope.Complete, so nothing from this method is
                    // committed.
                    if (!result.WasSuccessful)
                        return result;

                    if (result.WasSuccessful && !string.IsNullOrEmpty(SelectedRelatedPersonsSecondContract))
                    {
                        // The second contract's selection is stored under a different key,
                        // "LeadContractRelatedPersonsSecondContract".
                        MetaDataValue.App.QuickAddTextValue(newcontract.LeadContractID, newcontract.GetSystemClassId(), "LeadContractRelatedPersonsSecondContract", SelectedRelatedPersonsSecondContract);
                    }


                    var secondcontractleadcontractid = newcontract.LeadContractID;

                    // Both split adjustments post to the accounting item for the
                    // "tuition.adjustment.split" invoice line type; without that item the split
                    // cannot go on and throws.
                    var accountingitem = Galsanex.Platform.Application.AccountingItem.App.GetByInvoiceLineItemType("tuition.adjustment.split", null).PagedData.FirstOrDefault();

                    if (accountingitem == null)
                    {
                        throw new Exception("Invoice Accounting Items are not set up, could not find an adjustment item");
                    }

                    // create split adjustment for first new contract
                    var firstadjustment = LeadContractLineItem.App.New();
                    firstadjustment.ParentID = leadcontract.LeadContractID;
                    firstadjustment.ParentSystemClassID = new LeadContract().GetSystemClassId();
                    firstadjustment.LineItemType = new SplitContractAdjustmentLeadContractLineItemType().Code;
                    firstadjustment.BehaviorType = "Adjustment";
                    firstadjustment.AccountingItemID = accountingitem.AccountingItemID;
                    firstadjustment.AccountingClassID = accountingitem.DefaultAccountingClassID;
                    firstadjustment.AllowDiscount = false;
                    firstadjustment.Optional = false;
                    // The split adjustment is a percentage line that is neither discountable nor
                    // optional; a 60 split is titled "Split Contract Adjustment (60%)".
                    firstadjustment.Percentage = FirstSplitAmount;
                    firstadjustment.Title = string.Format("Split Contract Adjustment ({0}%)", FirstSplitAmount);

                    result += GalsanexCrudApplicationLogic<LeadContractLineItem, tw_LeadContractLineItem, LeadContractLineItem.Full, Guid, LeadContractLineItem.App>.Update(firstadjustment);

                    // NOW create a corresponding one for the sceond split

                    var secondadjustment = LeadContractLineItem.App.New();
                    secondadjustment.ParentID = secondcontractleadcontractid;
                    secondadjustment.ParentSystemClassID = new LeadContract().GetSystemClassId();
                    secondadjustment.LineItemType = new SplitContractAdjustmentLeadContractLineItemType().Code;
                    secondadjustment.BehaviorType = "Adjustment";
                    secondadjustment.AccountingItemID = accountingitem.AccountingItemID;
                    secondadjustment.AccountingClassID = accountingitem.DefaultAccountingClassID;
                    secondadjustment.AllowDiscount = false;
                    secondadjustment.Optional = false;
                    // The second contract's adjustment mirrors the first with the second
                    // percentage, so the two adjustments total 100.
                    secondadjustment.Percentage = SecondSplitAmount;
                    secondadjustment.Title = string.Format("Split Contract Adjustment ({0}%)", SecondSplitAmount);

                    result += GalsanexCrudApplicationLogic<LeadContractLineItem, tw_LeadContractLineItem, LeadContractLineItem.Full, Guid, LeadContractLineItem.App>.Update(secondadjustment);

                    // Each line read from the first contract gets a copy on the second contract.
                    // Percentage lines keep the same percentage on both contracts; dollar lines
                    // are divided below.
                    foreach (var oldadjustment in allexpensesonoldcontract)
                    {
                        var newadjustment = LeadContractLineItem.App.New();
                        newadjustment.AllowDiscount = oldadjustment.AllowDiscount;
                        newadjustment.Percentage = oldadjustment.Percentage;
                        newadjustment.DollarAmount = oldadjustment.DollarAmount;
                        newadjustment.BehaviorType = oldadjustment.BehaviorType;
                        newadjustment.OptedIn = oldadjustment.OptedIn;
                        newadjustment.Optional = oldadjustment.Optional;
                        newadjustment.ParentID = oldadjustment.ParentID;
                        newadjustment.ParentSystemClassID = oldadjustment.ParentSystemClassID;
                        newadjustment.Title = oldadjustment.Title;

                        // Replaces the parent copied above, so the copy belongs to the second
                        // contract.
                        newadjustment.ParentID = secondcontractleadcontractid;
                        newadjustment.LineItemType = oldadjustment.LineItemType;
                        newadjustment.AccountingClassID = oldadjustment.AccountingClassID;
                        newadjustment.AccountingItemID = oldadjustment.AccountingItemID;
                        newadjustment.PerFamily = oldadjustment.PerFamily;
                        newadjustment.ExcludeFromTuitionSubtotal = oldadjustment.ExcludeFromTuitionSubtotal;
                        newadjustment.BeginDate = oldadjustment.BeginDate;
                        newadjustment.EndDate = oldadjustment.EndDate;

                        if (oldadjustment.DollarAmount != null)
                        {
                            // Each product is that contract's share in cents, the amount times a
                            // whole percent, so dividing by 100 later gives the share.
                            var firstamt = (oldadjustment.DollarAmount.Value * FirstSplitAmount.Value);
                            var secondamt = (oldadjustment.DollarAmount.Value * SecondSplitAmount.Value);

                            // Because the percents total 100, a money amount with at most two
                            // decimals gives products whose fractional parts add to a whole
                            // number, so both are whole or both are fractional. For example,
                            // 100.01 at 50/50 gives 5000.50 each; the first rounds up to 5001 and
                            // the second down to 5000, giving 50.01 and 50.00, still 100.01
                            // together.
                            if (firstamt % 1 != 0 && secondamt % 1 != 0) // avoid fractions of a penny on either contract
                            {
                                if (firstamt > 0)
                                    firstamt = Math.Floor(firstamt) + 1;
                                else
                                    firstamt = Math.Floor(firstamt) - 1;

                                secondamt = Math.Floor(secondamt);
                            }


                            firstamt = firstamt / 100;
                            secondamt = secondamt / 100;

                            // The first contract's line is lowered to its share in place, and the
                            // copy on the second contract carries the rest.
                            oldadjustment.DollarAmount = firstamt;
                            newadjustment.DollarAmount = secondamt;

                        }

                        // The copy is saved before the original is updated; a failure in either
                        // returns without completing the scope.
                        result += GalsanexCrudApplicationLogic<LeadContractLineItem, tw_LeadContractLineItem, LeadContractLineItem.Full, Guid, LeadContractLineItem.App>.Update(newadjustment);

                        if (!result.WasSuccessful)
                            return result;

                        result += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Galsanex.Platform.Application.LeadContractLineItem, Galsanex.Platform.Application.Data.tw_LeadContractLineItem, Galsanex.Platform.Application.LeadContractLineItem.Full, Guid, LeadContractLineItem.App>.Update(oldadjustment);

                        if (!result.WasSuccessful)
                            return result;

                    }

                    // Totals are recalculated for both contracts after all lines are saved, then
                    // compared with the pre-split amount.
                    var recheckfirstcontract = GetLeadContractSummary(leadcontract.LeadContractID);
                    var firstamount = recheckfirstcontract.AmountDueLater;

                    var recheckfirstcontract2 = GetLeadContractSummary(newcontract.LeadContractID);
                    var secondamount = recheckfirstcontract2.AmountDueLater;

                    if (secondamount + firstamount != oldamount)
                    {
                        var diff = (secondamount + firstamount) - oldamount;

                        // A difference of more than 2 fails the split; a smaller difference keeps
                        // it and only sets a warning message.
                        if (Math.Abs(diff) > 2)
                        {
                            result.AddResult("Error With Split", "An Error occured while splitting the contract.");
                        }
                        else
                            result.Message = "Due to rounding the overall value of both contracts is off by less than 2 cents. Please review line items using Preview Contract and resolve any issues.";
                    }

                    if (result.WasSuccessful)
                    {
                        // Only a fully successful result commits the scope; any recorded error
                        // leaves every change made by this method uncommitted.
                        scope.Complete();
                    }

                    return result;
                }

            }
        }

    }




}
