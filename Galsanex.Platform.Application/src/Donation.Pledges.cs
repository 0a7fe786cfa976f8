/*
 * Manages the payment plan of pledge donations. AttachDonationPaymentScheduleForPledge rebuilds an
 * invoice's payment schedule by splitting the unpaid amount evenly across generated due dates, and
 * the change operations call it after they alter the donation. ChangePledge is the entry point. It
 * validates the request and treats the pledge as online or offline according to whether its
 * invoice has active payment subscriptions. It then dispatches to a convert, change-amount,
 * reschedule or cancel handler. The handlers below add each step's outcome to one
 * ValidationResultCollection and run a step only while earlier ones succeeded. Each writes a
 * DonationPledgeLog entry and completes its transaction scope only on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class Donation : GalsanexPlatformObject<Donation, tw_Donation>, IDonation, IFilterable, Galsanex.Common.Lib.Application.IUserAware<Donation.Full>
    {
        public partial class App : GalsanexCrudApplicationLogic<Donation, tw_Donation, Full, Guid, App>
        {
            // The names of the donation fields the views pass and read back.
            public const string COLUMN_DonationID = "DonationID", COLUMN_Amount = "Amount", COLUMN_DonatedOn = "DonatedOn", COLUMN_DonationType = "DonationType",
                COLUMN_GiftMatchingStatus = "GiftMatchingStatus", COLUMN_GiftMatchingDescription = "GiftMatchingDescription", COL_TRANS_UseMatchingGiftDonationID = "UseMatchingGiftDonationID";
            /// <summary>
            /// Replaces the unpaid payment schedule items of an invoice with new ones built from
            /// the pledge shape, and stores the shape's schedule settings on the donation. When the
            /// last flag is true (reconcile mode), items already marked Paid are kept and their
            /// amounts and dates are left out of the new schedule. AttachPayment and DonatedOn are
            /// not read by this body.
            /// </summary>
            public static ValidationResultCollection AttachDonationPaymentScheduleForPledge(Guid DonationID, Guid InvoiceID, IPledgeShape shape, bool AttachPayment, DateTime? DonatedOn, bool DontDeletePaidScheduleItemsAndCalculateAmountForReconcile)
            {
                // Deletions, schedule inserts and the donation update share this scope. Each early
                // return and each exception disposes it without Complete, so nothing is committed
                // in those cases.
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    var results = ValidationResultCollection.Success;
                    var donation = GetFull(DonationID);
                    // Loads the invoice's current schedule items. A null result is tolerated below
                    // and treated as "no existing items".
                    IEnumerable<PaymentSchedule.Full> existing = PaymentSchedule.App.GetByInvoiceIDWithStatusIntact(InvoiceID, null).PagedData;
                    var keepers = new List<PaymentSchedule.Full>();
                    if (existing != null)
                    {
                        foreach (PaymentSchedule.Full ps in existing)
                        {
                            // Only reconcile mode keeps paid items. In normal mode every existing
                            // item is deleted, paid or not.
                            if (DontDeletePaidScheduleItemsAndCalculateAmountForReconcile)
                            {
                                if (ps.Status == "Paid")
                                {
                                    // Kept items feed two later steps: their AmountDue is
                                    // subtracted from the amount to spread, and their due dates
                                    // are removed from the generated occurrences.
                                    keepers.Add(ps);
                                    continue;
                                }
                            }
                            PaymentSchedule.App.Delete(ps.PaymentScheduleID, true);
                        }
                    }

                    var DaysOfMonthList = new List<int>();
                    var DaysOfMonthError = false;
                    // The amount to spread is the pledge total minus the initial payment, with a
                    // missing value read as 0. Example: OneTimeAmount 1200 with
                    // PledgeInitialPaymentAmount 200 leaves 1000.
                    decimal AmountToUse = shape.OneTimeAmount.GetValueOrDefault();
                    decimal OnceAmount = AmountToUse;
                    decimal InitialAmount = shape.PledgeInitialPaymentAmount ?? 0M;
                    decimal LeftOver = OnceAmount - InitialAmount;
                    AmountToUse = LeftOver;
                    if (DontDeletePaidScheduleItemsAndCalculateAmountForReconcile)
                    {
                        // Subtracts what the kept paid items already cover. Sum over nullable
                        // decimals skips nulls and gives 0 for no items. Example: 1000 left with
                        // paid items of 150 and 150 leaves 700 to spread.
                        AmountToUse = AmountToUse - (keepers.Select(x => (decimal?)x.AmountDue)).Sum() ?? 0;
                        // In reconcile mode the invoice is reset to the full pledge total before
                        // the new items are added. A failure here returns before any schedule
                        // work, and the deletions above roll back.
                        results += Invoice.App.CancelAndChangeAmountForPledge(InvoiceID, OnceAmount);
                        if (results.WasSuccessful == false)
                        {
                            return results;
                        }
                    }
                    // When nothing remains to spread, the deletions are committed as they stand
                    // and the donation's schedule fields are left unchanged.
                    if (AmountToUse == 0)
                    {
                        ts.Complete();
                        return results;
                    }


                    // Validates the fields each schedule type needs and copies the chosen settings
                    // onto the donation, clearing the fields of the other type. All field errors
                    // are gathered before the first early return, so the caller sees every missing
                    // value at once.
                    switch (shape.PledgeScheduleType)
                    {
                        case "Periodic":
                        case "Simple":
                            if (String.IsNullOrEmpty(shape.PledgeEveryInterval)) results += ValidationResult.InvalidField("PledgeEveryInterval", "Please indicate the donation interval type for this pledge.");
                            if (shape.PledgeEveryCount == 0) results += ValidationResult.InvalidField("PledgeEveryCount", "The pledge donation interval must be greater than 0.");
                            if (String.IsNullOrEmpty(shape.PledgeForInterval)) results += ValidationResult.InvalidField("PledgeForInterval", "Please indicate how the pledge length interval for this pledge.");
                            if (shape.PledgeForCount == 0) results += ValidationResult.InvalidField("PledgeForCount", "The pledge's length interval cannot be 0.");
                            if (results.WasSuccessful == false) return results;
                            donation.DaysOfMonth = null;
                            donation.PledgeEveryInterval = shape.PledgeEveryInterval;
                            donation.PledgeEveryCount = shape.PledgeEveryCount;
                            donation.PledgeForInterval = shape.PledgeForInterval;
                            donation.PledgeForCount = shape.PledgeForCount;
                            break;
                        case "DaysOfMonth":
                            if (String.IsNullOrEmpty(shape.PledgeDaysOfMonth)) results += ValidationResult.InvalidField("PledgeDaysOfMonth", "Please indicate the days of the month to use.");
                            if (String.IsNullOrEmpty(shape.PledgeForInterval)) results += ValidationResult.InvalidField("PledgeForInterval", "Please indicate how the pledge length interval for this pledge.");
                            if (shape.PledgeForCount == 0) results += ValidationResult.InvalidField("PledgeForCount", "The pledge's length interval cannot be 0.");
                            if (String.IsNullOrEmpty(shape.PledgeDaysOfMonth) == false)
                            {
                                // Parses a comma list such as "1,15,20,15" into distinct days [1,
                                // 15, 20]; empty entries from ",," are dropped. Values are not
                                // range-checked here.
                                string[] pieces = shape.PledgeDaysOfMonth.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string piece in pieces)
                                {
                                    try
                                    {
                                        // Convert.ToInt16 throws on text such as "1st" or on
                                        // values outside the short range. That exception sets the
                                        // error flag and stops parsing the remaining pieces.
                                        short day = Convert.ToInt16(piece);
                                        if (DaysOfMonthList.Contains(day) == false)
                                            DaysOfMonthList.Add(day);
                                    }
                                    catch
                                    {
                                        DaysOfMonthError = true;
                                        break;
                                    }
                                }
                            }
                            if (DaysOfMonthError) results += ValidationResult.InvalidField("PledgeDaysOfMonth", "The Days of Month could not be translated into a list of days.  Please use the format: 1,15,20");
                            if (results.WasSuccessful == false) return results;

                            // The raw text is stored, not the parsed list, so duplicates in the
                            // input remain in the donation's DaysOfMonth.
                            donation.DaysOfMonth = shape.PledgeDaysOfMonth;
                            donation.PledgeEveryInterval = null;
                            donation.PledgeEveryCount = null;
                            donation.PledgeForInterval = shape.PledgeForInterval;
                            donation.PledgeForCount = shape.PledgeForCount;
                            break;
                        default:
                            // Throwing leaves the using block, so the scope is disposed without
                            // Complete and the deletions above are rolled back.
                            throw new Exception("The Pledge Schedule Type " + shape.PledgeScheduleType + " is not known!");
                    }
                    // Occurrences start at PledgeStartDate and follow the validated interval
                    // settings. Periodic schedules use the every/for counts, and days-of-month
                    // schedules use the parsed day list.
                    List<Occurrence> Receivables = null;
                    if (shape.PledgeScheduleType == "Periodic")
                        Receivables = Donation.App.GeneratePledgeOccurrences(shape.PledgeEveryInterval, shape.PledgeEveryCount, shape.PledgeForInterval, shape.PledgeForCount, shape.PledgeStartDate.ToDateTime(), null, null);
                    else if (shape.PledgeScheduleType == "DaysOfMonth")
                        Receivables = Donation.App.GeneratePledgeOccurrencesForDaysOfMonth(DaysOfMonthList, shape.PledgeForInterval, shape.PledgeForCount, shape.PledgeStartDate.ToDateTime(), null, null);
                    else
                        throw new Exception("Unknown Pledge Schedule Type was encountered! " + shape.PledgeScheduleType);
                    // Drops any occurrence whose formatted date equals the PaymentDueDate of a
                    // kept paid item, so a date already paid gets no second item. The match
                    // compares the ToProperString text of both dates.
                    Receivables = Receivables.Where(o => keepers.Where(x => x.PaymentDueDate == o.BeginDateTime.ToProperString()).Count() < 1).ToList();
                    if (Receivables != null && Receivables.Count > 0)
                    {
                        // Each remaining occurrence gets an equal share rounded to cents.
                        // Math.Round uses banker's rounding by default.
                        decimal price = Receivables.Count;
                        decimal pie = Math.Round(AmountToUse / price, 2);
                        //Need to make sure that this doesn't yield less that $1 on the low end.
                        if (pie < 1)
                        {
                            // Example: 15 spread over 20 occurrences gives 0.75, which is rejected
                            // here before any new item is written.
                            results.AddResult(ValidationResult.InvalidField("EveryCount", "Please enter Pledge Schedule information which yields an amount greater than $1 per " + shape.PledgeEveryInterval));
                            return results;
                        }
                        // The rounding remainder, which can be negative. Example: 100 over 3 gives
                        // pie 33.33 and frags 0.01. Example: 200 over 3 gives pie 66.67 and frags
                        // -0.01.
                        decimal frags = AmountToUse - (pie * price);
                        PaymentSchedule last = null;
                        foreach (Occurrence o in Receivables)
                        {
                            DateTime date = o.BeginDateTime;
                            // A date of DateTime.MinValue from the generator is replaced by the
                            // current time, so such an item falls due immediately.
                            if (date == DateTime.MinValue) date = DateTime.Now;
                            string ProperDueDate = date.ToProperString();
                            // Each occurrence becomes a new schedule item on the invoice. Its
                            // reminder lead time comes from the client setting
                            // PaymentReminderDays.
                            last = PaymentSchedule.App.NewWithInvoiceID(InvoiceID);
                            last.PaymentDueDate = ProperDueDate;
                            last.NotifyDaysBefore = ClientSettings.PaymentReminderDays.GetValue();
                            last.AmountDue = pie;
                            results += PaymentSchedule.App.Update(last);
                        }
                        // The last item absorbs the remainder, so the items add up exactly to
                        // AmountToUse. In the 100-over-3 example the items are 33.33, 33.33 and
                        // 33.34.
                        last.AmountDue += frags;
                        results += PaymentSchedule.App.Update(last);
                    }
                    //For every date, make another Financial.PaymentSchedule attached to this donation.
                    //Each of those new entities should have the "DueDate" set appropriately.
                    if (results.WasSuccessful)
                    {
                        // The donation's schedule settings are saved only after all schedule items
                        // were written successfully.
                        results += Update(donation);
                    }
                    if (results.WasSuccessful)
                        ts.Complete();
                    return results;
                }
            }

            /// <summary>
            /// Builds a short text for how a donation is paid, or returns null when there are no
            /// payment options or the mode and type are not matched below.
            /// </summary>
            public static string GetPaymentDescriptionFromShape(IDonationShape shape)
            {
                if (shape?.PaymentOptions != null)
                {
                    var p = shape.PaymentOptions;
                    if (p.PaymentMode == "AuthorizeNet")
                    {
                        if (p.OnlinePaymentType == "eCheck")
                        {
                            return $"eCheck {p.eCheckTypeOfAccount} account for {p.eCheckNameOnAccount}";
                        }
                        else if (p.OnlinePaymentType == "Credit Card")
                        {
                            string CardNumber = p.CardNumber ?? "";
                            // Takes the last four characters of the card number. Example: a
                            // 16-digit number yields its final 4 digits. For a number shorter than
                            // four characters the index clamps to 0 instead of going negative.
                            int index = CardNumber.Length - 4;
                            if (index < 0)
                                index = 0;
                            CardNumber = CardNumber.SubstringForgiving(index, 4);
                            return $"Credit Card for {p.NameOnCard} ending in {CardNumber}";
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Runs shape validation before opening the transaction, so an invalid request touches
            /// nothing. Confirmed is passed to the convert-to-offline and cancel handlers. While it
            /// is null they return a confirmation prompt instead of making changes.
            /// </summary>
            public static ValidationResultCollection ChangePledge(ChangePledgeShape shape, bool? Confirmed)
            {
                var result = shape.Validate();
                if (result.WasSuccessful == false) return result;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var old = GetFull(shape.DonationID);
                    // Every handler below dereferences InvoiceID, so a pledge without an invoice
                    // is rejected here by throwing.
                    if (!old.InvoiceID.HasValue) throw new Exception("This pledge cannot be changed because it does not have an Invoice attached.");
                    decimal Remaining = old.Amount - (old.AmountPaid ?? 0M);
                    // The online/offline decision decides which choice field of the shape is read:
                    // ChangePledgeOfflineChoice or ChangePledgeOnlineChoice.
                    bool IsOffline = Donation.App.IsOffline(old.InvoiceID.Value);
                    if (IsOffline)
                    {
                        if (shape.ChangePledgeOfflineChoice == "Convert")
                        {
                            result += ConvertOfflinePledgeToOnline(old.DonationID, shape.RequireNewSchedule, shape, shape.RequireNewEmail, shape.EmailForGoingAutomatic, shape.PaymentOptions);
                        }
                        else if (shape.ChangePledgeOfflineChoice == "Amount")
                        {
                            // OneTimeAmount.Value throws if the shape carries no amount. The
                            // online branch uses GetValueOrDefault and passes 0 instead.
                            result += ChangeAmountForOfflinePledgeAndReschedule(old.DonationID, shape.OneTimeAmount.Value);
                        }
                        else if (shape.ChangePledgeOfflineChoice == "Reschedule")
                        {
                            result += RescheduleOfflinePledge(old.DonationID, shape);
                        }
                        else if (shape.ChangePledgeOfflineChoice == "Cancel")
                        {
                            // A choice that matches none of the listed values adds nothing to the
                            // result. The scope then completes with only the validation outcome
                            // and no data change.
                            result += CancelRemaingForOfflinePledge(old.DonationID, Confirmed);
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        //Online
                        if (shape.ChangePledgeOnlineChoice == "Convert")
                        {
                            result += ConvertOnlinePledgeToOffline(old.DonationID, Confirmed);
                        }
                        else if (shape.ChangePledgeOnlineChoice == "Amount")
                        {
                            result += ChangeAmountForOnlinePledgeAndReschedule(old.DonationID, shape.OneTimeAmount.GetValueOrDefault(), shape.PaymentOptions);
                        }
                        else if (shape.ChangePledgeOnlineChoice == "Reschedule")
                        {
                            result += RescheduleOnlinePledge(old.DonationID, shape, shape.PaymentOptions);
                        }
                        else if (shape.ChangePledgeOnlineChoice == "Cancel")
                        {
                            result += CancelRemaingForOnlinePledge(old.DonationID, Confirmed);
                        }
                        else
                        {
                        }
                    }
                    // The handlers open their own scopes inside this one. Work is committed only
                    // when this outer scope also completes.
                    if (result.WasSuccessful)
                    {
                        scope.Complete();
                    }
                }
                return result;
            }

            /// <summary>
            /// A pledge counts as offline when its invoice has no active payment subscription. A
            /// null list and an empty list both count.
            /// </summary>
            public static bool IsOffline(Guid InvoiceID)
            {
                var subscriptions = PaymentSubscription.App.GetActiveFor(InvoiceID);
                return subscriptions == null || subscriptions.Count == 0;
            }

            /// <summary>
            /// All confirmation-style handlers follow the same three-way pattern. A null Confirmed
            /// returns a message at the Canceled warning level asking the user to confirm. False
            /// returns success with no change. True performs the work.
            /// </summary>
            static ValidationResultCollection ConvertOnlinePledgeToOffline(Guid DonationID, bool? Confirmed)
            {
                var result = ValidationResultCollection.Success;
                if (!Confirmed.HasValue)
                {
                    result += new ValidationResult() { Message = "Are you sure you want to cancel the remainder of this pledge?  Online Automatic Payments for this pledge will also be canceled.", ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Canceled };
                    return result;
                }
                else if (Confirmed.Value == false)
                {
                    return result;
                }
                else if (Confirmed.Value == true)
                {
                    using (var scope = TransactionHelper.NewReadCommitted())
                    {
                        var old = Donation.App.Get(DonationID);
                        // Cancels the invoice's subscriptions. The amount, the schedule items and
                        // the donation type are not changed by this handler.
                        result += PaymentSubscription.App.CancelAllSubscriptions(old.InvoiceID.Value);
                        if (result.WasSuccessful)
                        {
                            // The log entry records the same amount as old and new, because
                            // converting to offline does not change the amount.
                            result += DonationPledgeLog.App.QuickAdd(DonationID, $"Converted the pledge from an Online Automatic Payments pledge to Offline Payments.  All Subscriptions were canceled.", old.Amount, old.Amount);
                        }
                        if (result.WasSuccessful)
                        {
                            scope.Complete();
                        }
                        return result;
                    }
                }
                return result;
            }

            /// <summary>
            /// Offline cancellation: after confirmation, the pledge is closed at what has been paid
            /// so far and the change is logged.
            /// </summary>
            static ValidationResultCollection CancelRemaingForOfflinePledge(Guid DonationID, bool? Confirmed)
            {
                var result = ValidationResultCollection.Success;
                if (!Confirmed.HasValue)
                {
                    result += new ValidationResult() { Message = "Are you sure you want to cancel the remainder of this pledge?", ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Canceled };
                    return result;
                }
                else if (Confirmed.Value == false)
                {
                    return result;
                }
                else if (Confirmed.Value == true)
                {
                    using (var scope = TransactionHelper.NewReadCommitted())
                    {
                        decimal OldAmount, NewAmount;
                        // CancelRemainderOfPledge sets both out values before it saves anything,
                        // so the log below receives the amounts from before and after the
                        // cancellation.
                        result += CancelRemainderOfPledge(DonationID, out OldAmount, out NewAmount);
                        if (result.WasSuccessful)
                        {
                            result += DonationPledgeLog.App.QuickAdd(DonationID, $"Canceled the remainder of this pledge.", OldAmount, NewAmount);
                        }
                        if (result.WasSuccessful)
                        {
                            scope.Complete();
                        }
                        return result;
                    }
                }
                return result;
            }

            /// <summary>
            /// Online cancellation runs the same steps as the offline variant. The subscription
            /// cancellation inside CancelRemainderOfPledge is what stops future automatic payments.
            /// </summary>
            static ValidationResultCollection CancelRemaingForOnlinePledge(Guid DonationID, bool? Confirmed)
            {
                var result = ValidationResultCollection.Success;
                if (!Confirmed.HasValue)
                {
                    result += new ValidationResult() { Message = "Are you sure you want to cancel the remainder of this pledge?", ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Canceled };
                    return result;
                }
                else if (Confirmed.Value == false)
                {
                    return result;
                }
                else if (Confirmed.Value == true)
                {
                    using (var scope = TransactionHelper.NewReadCommitted())
                    {
                        decimal OldAmount, NewAmount;
                        result += CancelRemainderOfPledge(DonationID, out OldAmount, out NewAmount);
                        if (result.WasSuccessful)
                        {
                            result += DonationPledgeLog.App.QuickAdd(DonationID, $"Canceled the remainder of this pledge.", OldAmount, NewAmount);
                        }
                        if (result.WasSuccessful)
                        {
                            scope.Complete();
                        }
                        return result;
                    }
                }
                return result;
            }

            /// <summary>
            /// Marks a fully paid open pledge as a "Completed Pledge".
            /// </summary>
            public static ValidationResultCollection CompletePledge(Guid DonationID)
            {
                // Nothing here checks the paid amount. Callers compare AmountPaid with Amount
                // before calling this.
                var donation = Get(DonationID);
                donation.DonationType = "Completed Pledge";
                return Update(donation);
            }

            /// <summary>
            /// Stores on the donation how it is paid online (payment type, name on the card or
            /// bank account, account type).
            /// </summary>
            static ValidationResultCollection ApplyOnlinePaymentInfoToDonationAndUpdate(Guid DonationID, PaymentOptionsShape payment)
            {
                // Copies only the descriptive payment fields from the payment options onto the
                // donation. CardNumber is not stored.
                var donation = Get(DonationID);
                donation.OnlinePaymentType = payment.OnlinePaymentType;
                donation.CreditCardNameOnCard = payment.NameOnCard;
                donation.eCheckNameOnAccount = payment.eCheckNameOnAccount;
                donation.eCheckTypeOfAccount = payment.eCheckTypeOfAccount;
                return Update(donation);
            }

            /// <summary>
            /// Shrinks the pledge to what has been paid and closes it. Example: a 1000 pledge with
            /// 400 paid gets Amount 400 and type Completed Pledge, returns OldAmount 1000 and
            /// NewAmount 400, and resets the invoice to 400. The steps run in order (donation,
            /// invoice, subscriptions), each only if the earlier ones succeeded. The method opens
            /// no scope of its own, so callers wrap it in one.
            /// </summary>
            static ValidationResultCollection CancelRemainderOfPledge(Guid DonationID, out decimal OldAmount, out decimal NewAmount)
            {
                var result = ValidationResultCollection.Success;
                var old = GetFull(DonationID);
                // A pledge with nothing paid is closed at 0.
                decimal NewAmountPending = old.AmountPaid ?? 0M;
                decimal OldAmountPending = old.Amount;
                old.Amount = NewAmountPending;
                old.DonationType = "Completed Pledge";
                OldAmount = OldAmountPending;
                NewAmount = NewAmountPending;
                result += Update(old);
                if (result.WasSuccessful)
                {
                    result += Invoice.App.CancelAndChangeAmountForPledge(old.InvoiceID.Value, NewAmountPending);
                }
                if (result.WasSuccessful)
                {
                    result += PaymentSubscription.App.CancelAllSubscriptions(old.InvoiceID.Value);
                }
                return result;
            }

            static ValidationResultCollection ChangeAmountForOfflinePledgeAndReschedule(Guid DonationID, decimal NewAmount)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;
                    var old = GetFull(DonationID);
                    decimal OldAmount = old.Amount;
                    // Rejects a new amount equal to the amount paid and points to the cancel
                    // choice instead. When AmountPaid is null the lifted comparison is false, so
                    // nothing is rejected.
                    if (NewAmount == old.AmountPaid)
                    {
                        result.AddResult(new ValidationResult() { Message = string.Format("Please indicate a value greater than {0:C2}.  If you wish to cancel the remainder of the Pledge, use the \"Cancel the remainder and close the pledge\" choice instead.", old.AmountPaid), ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning });
                        return result;
                    }
                    old.Amount = NewAmount;
                    result += Update(old);
                    if (result.WasSuccessful)
                    {
                        // The reconcile shape is built from the donation after its amount was
                        // updated. The schedule rebuild in reconcile mode then keeps paid items
                        // and spreads only the rest.
                        ChangePledgeShape shape = ChangePledgeShape.CreateForReconcile(NewAmount, old);

                        result += AttachDonationPaymentScheduleForPledge(old.DonationID, old.InvoiceID.Value, shape, false, shape.PledgeStartDate.ToDateTimeNullable(), true);
                    }
                    if (result.WasSuccessful)
                    {
                        result += DonationPledgeLog.App.QuickAdd(DonationID, $"Changed the Amount of the Pledge.", OldAmount, old.Amount);
                    }
                    if (result.WasSuccessful)
                    {
                        // Re-reads the donation after the updates. If the stored paid amount now
                        // equals the amount, the pledge is closed. A null AmountPaid never equals
                        // Amount.
                        var check = GetFull(DonationID);
                        var AmountPaid = check.AmountPaid;
                        var Amount = check.Amount;
                        if (AmountPaid == Amount)
                        {
                            result += CompletePledge(DonationID);
                            if (result.WasSuccessful)
                            {
                                // The closing message replaces the result's message only when the
                                // completion itself succeeded.
                                result.Message = "The Open Pledge has been converted to a Completed Pledge.";
                            }
                        }
                    }
                    if (result.WasSuccessful)
                    {
                        scope.Complete();
                    }
                    return result;
                }
            }

            /// <summary>
            /// Online amount change: the same steps as the offline version, plus realigning the
            /// payment subscriptions with the new schedule and storing the payment details. It has
            /// no check against the amount paid.
            /// </summary>
            static ValidationResultCollection ChangeAmountForOnlinePledgeAndReschedule(Guid DonationID, decimal NewAmount, PaymentOptionsShape payment)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;
                    var old = GetFull(DonationID);
                    decimal OldAmount = old.Amount;
                    old.Amount = NewAmount;
                    result += Update(old);
                    // The shape is built before the update's outcome is checked, but it is used
                    // only in steps guarded by success.
                    ChangePledgeShape shape = ChangePledgeShape.CreateForReconcile(NewAmount, old);
                    if (result.WasSuccessful)
                    {
                        result += AttachDonationPaymentScheduleForPledge(old.DonationID, old.InvoiceID.Value, shape, false, shape.PledgeStartDate.ToDateTimeNullable(), true);
                    }
                    if (result.WasSuccessful)
                    {
                        // Subscriptions are realigned only after the schedule items were rebuilt,
                        // using the same shape and start date, so both describe the same plan.
                        result += ReconcileSubscriptionsToPledge(old.DonorProfileID, old.InvoiceID.Value, shape.OneTimeAmount.Value, shape, payment, false, shape.PledgeStartDate.ToDateTimeNullable(), true);
                    }
                    if (result.WasSuccessful)
                    {
                        result += ApplyOnlinePaymentInfoToDonationAndUpdate(old.DonationID, payment);
                    }
                    if (result.WasSuccessful)
                    {
                        result += DonationPledgeLog.App.QuickAdd(DonationID, $"Changed the Amount of the Pledge and payment schedule items.", OldAmount, old.Amount);
                    }
                    if (result.WasSuccessful)
                    {
                        var check = GetFull(DonationID);
                        var AmountPaid = check.AmountPaid;
                        var Amount = check.Amount;
                        if (AmountPaid == Amount)
                        {
                            result += CompletePledge(DonationID);
                            if (result.WasSuccessful)
                            {
                                result.Message = "The Open Pledge has been converted to a Completed Pledge.";
                            }
                        }
                    }
                    if (result.WasSuccessful)
                    {
                        scope.Complete();
                    }
                    return result;
                }
            }

            static ValidationResultCollection ConvertOfflinePledgeToOnline(
                Guid DonationID, bool RequireNewSchedule, IPledgeShape NewScheduleShape,
                bool RequireNewEmail, string EmailForGoingAutomatic, PaymentOptionsShape payment)
            {
                // Converts an offline pledge to automatic payments. Optionally it records an email
                // for the donor first, and optionally it applies a new schedule. The amount stays
                // as stored unless the new schedule supplies one.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;
                    var old = GetFull(DonationID);
                    if (RequireNewEmail)
                    {
                        //Validate Email is OK.. do something so that we can get one.
                        if (String.IsNullOrEmpty(EmailForGoingAutomatic))
                        {
                            // A missing email is rejected before anything is written. The early
                            // return disposes the scope without committing.
                            result.AddResult(nameof(EmailForGoingAutomatic), "Please provide an email address.  This is required by the Automatic Payment billing provider.");
                            return result;
                        }
                        // Stops here if the email could not be added, before any subscription is
                        // set up.
                        result += DonorProfile.App.AddEmailToDefaultMemberIfNone(old.DonorProfileID, EmailForGoingAutomatic);
                        if (!result.WasSuccessful) return result;
                    }
                    //Make an updated shape to pass.
                    ChangePledgeShape PaymentScheduleShape = ChangePledgeShape.CreateForReconcile(old.Amount, old);
                    if (RequireNewSchedule)
                    {
                        PaymentScheduleShape.OneTimeAmount = NewScheduleShape.OneTimeAmount;
                        PaymentScheduleShape.PledgeStartDate = NewScheduleShape.PledgeStartDate;
                        PaymentScheduleShape.PledgeScheduleType = NewScheduleShape.PledgeScheduleType;
                        PaymentScheduleShape.PledgeDaysOfMonth = NewScheduleShape.PledgeDaysOfMonth;
                        PaymentScheduleShape.PledgeEveryCount = NewScheduleShape.PledgeEveryCount;
                        PaymentScheduleShape.PledgeEveryInterval = NewScheduleShape.PledgeEveryInterval;
                        PaymentScheduleShape.PledgeForCount = NewScheduleShape.PledgeForCount;
                        PaymentScheduleShape.PledgeForInterval = NewScheduleShape.PledgeForInterval;
                        // With a new schedule, the online reschedule does the rescheduling work.
                        // Otherwise the existing schedule is kept and only subscriptions and
                        // payment details are set up below.
                        result += RescheduleOnlinePledge(DonationID, PaymentScheduleShape, payment);
                    }
                    else
                    {
                        if (result.WasSuccessful)
                        {
                            // Subscriptions are created from the pledge's current amount and
                            // schedule, starting at the shape's start date.
                            result += ReconcileSubscriptionsToPledge(old.DonorProfileID, old.InvoiceID.Value, old.Amount, PaymentScheduleShape, payment, false, PaymentScheduleShape.PledgeStartDate.ToDateTimeNullable(), true);
                        }
                        if (result.WasSuccessful)
                        {
                            result += ApplyOnlinePaymentInfoToDonationAndUpdate(old.DonationID, payment);
                        }
                    }
                    if (result.WasSuccessful)
                    {
                        // The log records the stored amount as both old and new, because
                        // converting itself does not change the amount.
                        result += DonationPledgeLog.App.QuickAdd(DonationID, $"Converted the pledge from an Offline Payments pledge to Automatic Payments made via Authorize.net.", old.Amount, old.Amount);
                    }
                    if (result.WasSuccessful)
                    {
                        scope.Complete();
                    }
                    return result;
                }
            }

            /// <summary>
            /// Moves an offline pledge to a new schedule starting at the shape's start date. It may
            /// also change the amount, and it then rebuilds the unpaid schedule items in reconcile
            /// mode.
            /// </summary>
            static ValidationResultCollection RescheduleOfflinePledge(Guid DonationID, IPledgeShape shape)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;
                    var donation = GetFull(DonationID);
                    decimal OldAmount = donation.Amount;
                    // The donation's DonatedOn follows the new start date.
                    donation.DonatedOn = shape.PledgeStartDate;
                    // The amount changes only when one is given and it differs. Otherwise the
                    // stored amount is kept, and the schedule is rebuilt from it.
                    if ((shape.OneTimeAmount.HasValue && shape.OneTimeAmount != donation.Amount))
                    {
                        donation.Amount = shape.OneTimeAmount.Value;
                    }
                    // Writes the resulting amount back into the caller's shape.
                    // AttachDonationPaymentScheduleForPledge reads OneTimeAmount from it, so
                    // without this a shape lacking an amount would spread 0.
                    shape.OneTimeAmount = donation.Amount;
                    result += Update(donation);
                    if (result.WasSuccessful)
                    {
                        // Reconcile mode keeps paid items and spreads only the unpaid rest over
                        // the new dates.
                        result += AttachDonationPaymentScheduleForPledge(donation.DonationID, donation.InvoiceID.Value, shape, false, shape.PledgeStartDate.ToDateTimeNullable(), true);
                    }
                    if (result.WasSuccessful)
                    {
                        // Logs the amount before and after. They are equal when the shape gave no
                        // amount or the same amount.
                        result += DonationPledgeLog.App.QuickAdd(donation.DonationID, $"Rescheduled the Pledge's remaining amount.", OldAmount, shape.OneTimeAmount.GetValueOrDefault());
                    }
                    if (result.WasSuccessful)
                    {
                        scope.Complete();
                    }
                    return result;
                }
            }

        }
    }
}
