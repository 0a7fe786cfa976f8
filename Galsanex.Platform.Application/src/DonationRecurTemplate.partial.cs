/*
 * Turns recurring-gift templates into display text and into real donations or payments.
 * GetRecurDescription and GetPaymentDescription read a template's Full view to build a schedule
 * phrase and an HTML payment summary. The payment summary unpacks stored offline payment JSON
 * through GetPaymentObjectForOffline. CheckSettledPaymentFromAuthNet handles a gateway settlement:
 * returned eChecks and declines go to DeclinedPayment, and other payments are recorded on the
 * subscription's parent, which is either a recurring gift or an invoice's donation. Transactions
 * already recorded are skipped. The two Actualize methods create a donation for one schedule row
 * in a read-committed transaction, link the row to it, and may send a confirmation email only
 * after commit.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Script.Serialization;
using System.Transactions;

namespace Galsanex.Platform.Application
{
  public partial class DonationRecurTemplate
      : GalsanexPlatformObject<DonationRecurTemplate, tw_DonationRecurTemplate>
      , IDonation
      , ITitleExpression<tw_DonationRecurTemplate>
  {

    public partial class App :
        GalsanexCrudApplicationLogic<DonationRecurTemplate, tw_DonationRecurTemplate, DonationRecurTemplate.Full, Guid, App>
    {

      /// <summary>
      /// Builds a human-readable schedule phrase, for example RecurEveryCount 1 with "Weekly" and a
      /// Monday start gives "Weekly on Monday", and count 3 gives "Every 3 Weeks on Monday". An
      /// unknown RecurType, a missing count or interval, an unknown interval, or day input that
      /// cannot be parsed all give an empty string rather than an error.
      /// </summary>
      public static string GetRecurDescription(DonationRecurTemplate.Full full)
      {
        string description;
        if (full.RecurType == "Periodic")
        {
          // The weekday, day of month and month/day shown in the phrase all come from the start
          // date, so the phrase describes the anchor date rather than the next occurrence.
          var startDt = Convert.ToDateTime(full.StartDate);
          if (full.RecurEveryCount.HasValue && !string.IsNullOrEmpty(full.RecurEveryInterval))
          {
            // The suffix and prefix work together: a count of 1 gives "Weekly", "Monthly" or
            // "Yearly" with no prefix, and any other count gives the plural word with an "Every N
            // " prefix.
            var s = full.RecurEveryCount == 1 ? "ly" : "s";
            var everyStr = full.RecurEveryCount == 1 ? "" : $"Every {full.RecurEveryCount} ";
            if (full.RecurEveryInterval == "Weekly")
            {
              description = $"{everyStr}Week{s} on {Enum.GetName(typeof(DayOfWeek), startDt.DayOfWeek)}";
            }
            else if (full.RecurEveryInterval == "Monthly")
            {
              var onThe = DateTimeHelper.GetDayth(startDt.Day);
              description = $"{everyStr}Month{s} on the {onThe}";
            }
            else if (full.RecurEveryInterval == "Yearly")
            {
              // The "m" format is the culture's month/day pattern, so the year is left out, for
              // example "March 5" under en-US.
              description = $"{everyStr}Year{s} on {startDt:m}";
            }
            else
            {
              description = "";
            }
          }
          else
          {
            description = "";
          }
        }
        else if (full.RecurType == "DaysOfMonth")
        {
          // The parser's error message is not used here; a null result simply yields an empty
          // description.
          string errorMessage = "";
          var days = PaymentSubscription.App.ParseDaysOfMonthInput(out errorMessage, full.DaysOfMonth);
          if (days != null)
          {
            var onDays = "";
            int cnt = 0;
            // Days are sorted before they are joined, and cnt counts positions in the sorted
            // order. For days {28, 1, 15}: position 0 gets ", ", position 1 (Length - 2) gets "
            // and ", and the last gets nothing, giving "1st, 15th and 28th" style text from
            // GetDayth. A single day gets no separator because Length - 2 is -1.
            foreach (var dayOfMonth in days.OrderBy(x => x))
            {
              var onThe = $"{DateTimeHelper.GetDayth(dayOfMonth)}";
              onDays +=
                $"{onThe}{(cnt == days.Length - 2 ? " and " : cnt < days.Length - 2 ? ", " : "")}";
              cnt++;
            }
            description = $"Monthly on the {onDays}";
          }
          else
          {
            description = "";
          }
        }
        else
        {
          description = "";
        }

        return description;
      }

      /// <summary>
      /// Returns an HTML fragment for offline (hands-on) payments, and plain text for online card
      /// or eCheck payments. Card is checked before eCheck, so a template with both a card name and
      /// an account name is shown as a card. If neither is set the result is empty.
      /// </summary>
      public static string GetPaymentDescription(DonationRecurTemplate.Full full)
      {
        if (full.OfflinePayments)
        {
          string payDesc =
              "<span style=\"color:Red\">Hands-On Payments <span class='help-button' data-rel='popover' data-trigger='hover' data-content='Hands-On Payments are payments that are not processed via Authorize.Net and so require some hands-on attention to settle. For example, payments processed from payroll deductions, payments recieved via physical check or cash, and payments processed by some other third-party processor like Paypal are considered hands-on because after they are processed or received, you or someone on your team must go into JalmeVo and log those payments in the system so that JalmeVo can help you keep track of them. This will also assist your team since logging these payments into JalmeVo will keep pledges and recurring gifts up to date.<br /><br /><strong>TIP:</strong> You may enter these payments here or, better yet, use the \"Log Hands-On Donation Payments\" tool, which lists in one convenient location all hands-on payments due to make it easier to settle them quicker.' title='' >?</span></span><br/>";
          // The Automatic/Manual sub-label depends only on AutomaticExternalPayments; the detail
          // lines added below then depend on the stored payment object's type.
          if (full.AutomaticExternalPayments)
            payDesc +=
                "<span style=\"font-size: 0.9em\">(installments paid with 'Automatic Recurring Payments') <span class='help-button' data-rel='popover' data-trigger='hover' data-content='Automatic Recurring Payments are a form of Hands-On payments used to pay recurring gift installments when the payment method for each installment does not vary. Payroll deductions are a good example of this since each installment is deducted from the same account each time and nothing changes (usually). When a recurring gift is set to be paid via Automatic Recurring Payments, you are unable to vary anything about the payment used to pay each installment. This makes it faster to settle these kinds of gifts, but it limits your ability to change the method of payment for any installment. An example of a payment method that is NOT considered an \"Automatic Recurring Payment\" is when each installment of a recurring gift is paid by physical check because while it is true that each installment is paid using a check and that may not change, something else does still in fact change for each installment, namely the check number. Thus, if any recurring gift requires you to enter something unique for each installment, it is best to switch the payments to \"Manual Recurring Payments\" rather than \"Automatic Recurring Payments.\" You may change the installment payment method at any time (in fact you can change back and forth between them as needed), so do not worry if you are initially unsure, just set the method that seems best initially and then change it later if necessary.' title='' >?</span></span><br/>";
          else
            payDesc +=
                "<span style=\"font-size: 0.9em\">(installments paid with 'Manual Recurring Payments') <span class='help-button' data-rel='popover' data-trigger='hover' data-content='Manual Recurring Payments are a form of Hands-On payments used to pay recurring gift installments when the payment method for each installment may vary. If a donor has submitted a recurring gift but has decided to send you their payment on their own for each installment, then it may be best to use the Manual Recurring Payment method. Some forms of payment should be considered Manual Recurring Payments even if they are fairly consistent each installment. A good example of this is when a donor chooses to pay each installment via physical check. While it is true that each installment may be paid consistently and invariably via check and so that does not change, something else does still in fact change for each installment, namely the check number. If you do not care about storing the check number for each installment, then we recommend converting the payments to \"Automatic Recurring Payments\" instead. We also recommend that method if the installments for the recurring gift are being paid via any other means that does not vary in any way between installments. If, however, the recurring gift requires you to enter something unique for each installment, it is best to leave it set to \"Manual Recurring Payments.\" You may change the installment payment method at any time (in fact you can change back and forth between them as needed), so do not worry if you are initially unsure, just set the method that seems best initially and then change it later if necessary.' title='' >?</span></span><br/>";
          // The object comes from the stored JSON, so a null or unrecognised payload reaches the
          // final else and adds the "No further payment information" text.
          var offlinePaymentObject = GetPaymentObjectForOffline(full.OfflinePaymentInfo);
          if (offlinePaymentObject is PaymentTypeCreditCard)
          {
            var paymentCC = (offlinePaymentObject as PaymentTypeCreditCard);
            // Payment values taken from the stored object are HTML-encoded before they go into the
            // markup. Empty optional fields drop their whole labelled line.
            payDesc += $"<b style='color: #666'>Paid by Offline Credit Card.</b>{(string.IsNullOrEmpty(paymentCC.NameOnCard) ? "" : $"<br/><b style='color: #666'>Name on card:</b> {System.Net.WebUtility.HtmlEncode(paymentCC.NameOnCard)}")}{(string.IsNullOrEmpty(paymentCC.LastFour) ? "" : $"<br/><b style='color: #666'>Last four of card:</b> {System.Net.WebUtility.HtmlEncode(paymentCC.LastFour)}")}";
          }
          else if (offlinePaymentObject is PaymentTypeOther)
          {
            var paymentOther = (offlinePaymentObject as PaymentTypeOther);
            payDesc += $"<b style='color: #666'>Paid by Other Payment Type:</b> {System.Net.WebUtility.HtmlEncode(Convert.ToString(paymentOther.OtherPaymentType))}{(string.IsNullOrEmpty(paymentOther.Name) ? "" : $"<br/><b style='color: #666'>Name on payment:</b> {System.Net.WebUtility.HtmlEncode(paymentOther.Name)}")}{(string.IsNullOrEmpty(paymentOther.AccountNumber) ? "" : $"<br/><b style='color: #666'>Account number on payment:</b> {System.Net.WebUtility.HtmlEncode(paymentOther.AccountNumber)}")}{(string.IsNullOrEmpty(paymentOther.Note)
                ? ""
                : $"<br/><b style='color: #666'>Note on payment:</b> {System.Net.WebUtility.HtmlEncode(paymentOther.Note)}")}";
          }
          else if (offlinePaymentObject is PaymentTypeCash)
          {
            var paymentCash = (offlinePaymentObject as PaymentTypeCash);
            // With automatic payments the cash and check branches add only a short "Paid by" line
            // and leave out the per-installment details such as names or check numbers.
            if (full.AutomaticExternalPayments)
              payDesc += $"Paid by Cash.";
            else
              payDesc += $"<b style='color: #666'>Paid by Cash.</b>{(string.IsNullOrEmpty(paymentCash.GivenByName) ? "" : $"<br/><b style='color: #666'>Cash given by:</b> {System.Net.WebUtility.HtmlEncode(paymentCash.GivenByName)}")}{(string.IsNullOrEmpty(paymentCash.TakenByName) ? "" : $"<br/><b style='color: #666'>Cash taken by:</b> {System.Net.WebUtility.HtmlEncode(paymentCash.TakenByName)}")}";
          }
          else if (offlinePaymentObject is PaymentTypeCheck)
          {
            var paymentCheck = (offlinePaymentObject as PaymentTypeCheck);
            if (full.AutomaticExternalPayments)
              payDesc += $"Paid by Check.";
            else
              payDesc += $"Paid by Check.<br/>Name: {System.Net.WebUtility.HtmlEncode(Convert.ToString(paymentCheck.NameOnCheck))}, Check Number: {System.Net.WebUtility.HtmlEncode(Convert.ToString(paymentCheck.CheckNumber))}";
          }
          else
          {
            payDesc += "No further payment information provided.";
          }
          return payDesc;
        }
        else if (!string.IsNullOrEmpty(full.NameOnCard))
        {
          // Online payments are identified by whichever name field on the template is filled in,
          // not by any stored payment object.
          return $"Online credit card for {full.NameOnCard} (ending in {full.LastFourOnCard})";
        }
        else if (!string.IsNullOrEmpty(full.NameOnAccount))
        {
          return $"Online eCheck on {full.BankName} {full.TypeOfAccount}";
        }
        return "";
      }

      /// <summary>
      /// The allowlist of types that GetPaymentObjectForOffline will instantiate from the type name
      /// stored in the JSON. A name outside it yields null instead of an object.
      /// </summary>
      private static readonly Type[] OfflinePaymentObjectTypes =
      {
        typeof(PaymentTypeCreditCard), typeof(PaymentTypeOther), typeof(PaymentTypeCash), typeof(PaymentTypeCheck)
      };

      /// <summary>
      /// Expects JSON of the form {"Type": assembly-qualified or resolvable type name, "Item":
      /// {property values}}. A null or empty input returns null. A missing "Type" or "Item" key
      /// makes the dictionary indexer throw KeyNotFoundException.
      /// </summary>
      public static object GetPaymentObjectForOffline(string OfflinePaymentInfo)
      {
        if (!string.IsNullOrEmpty(OfflinePaymentInfo))
        {
          var serializer = new JavaScriptSerializer();
          var offlinePaymentResults = serializer.Deserialize<Dictionary<string, object>>(OfflinePaymentInfo);
          if (offlinePaymentResults != null)
          {
            // Type.GetType returns null for a name it cannot resolve, which the next check turns
            // into a null result.
            var paymentObjectType = Type.GetType(offlinePaymentResults["Type"] as string);
            if (paymentObjectType == null || !OfflinePaymentObjectTypes.Contains(paymentObjectType))
              return null;
            var paymentObject = Activator.CreateInstance(paymentObjectType);
            var dict = offlinePaymentResults["Item"] as Dictionary<String, Object>;
            // ApplyDictionary fills the new instance from the "Item" key/value pairs, which is how
            // the concrete payment fields get populated.
            paymentObject.ApplyDictionary(dict);
            return paymentObject;
          }
        }
        return null;
      }

      /// <summary>
      /// Records a settled gateway transaction against the platform. The branches are checked in
      /// order: a returned eCheck takes priority over the Unsuccess flag, and only a successful,
      /// non-returned payment creates a donation or payment. Exceptions from the decline and return
      /// handlers are added to the returned collection instead of being thrown.
      /// </summary>
      public static ValidationResultCollection CheckSettledPaymentFromAuthNet(string TransactionId,
          string SubscriptionId, string PaymentDate, string PaymentType, decimal SettledAmount,
          bool Unsuccess, string Status, bool IsReturnedECheck, string InvoiceNumber, string Description)
      {
        var results = ValidationResultCollection.Success;

        if (IsReturnedECheck)
        {
          try
          {
            results += DeclinedPayment.App.DoReturnedECheck(TransactionId, InvoiceNumber, SettledAmount, Description);
          }
          catch (Exception ex)
          {
            results.Add(ex);
          }
        }
        else if (Unsuccess)
        {
          try
          {
            results += DeclinedPayment.App.DoDecline(TransactionId, SubscriptionId, PaymentDate, PaymentType, SettledAmount);
          }
          catch (Exception ex)
          {
            results.Add(ex);
          }
        }
        else
        {
          // A successful payment is matched to its subscription, and the subscription's
          // ParentSystemClassID chooses between a recurring-gift parent and an invoice parent. An
          // unknown subscription or another parent class returns success without recording
          // anything.
          var subscription = PaymentSubscription.App.GetBySubscriptionId(SubscriptionId);
          if (subscription != null)
          {
            if (subscription.ParentSystemClassID == new DonationRecurTemplate().GetSystemClassId())
            {
              //recurring gift
              var existDonation = Donation.App.GetByTransactionId(TransactionId);
              // This is an idempotency guard: if a donation already carries this TransactionId, a
              // repeated notification for the same settlement returns success without creating a
              // duplicate installment.
              if (existDonation != null) return results;

              var recurTemplate = App.Get(subscription.ParentID);
              // The gateway payment is recorded as an "Offline" payment carrying the gateway
              // TransactionId, because the money has already been collected and must not be
              // charged again.
              PaymentOptionsShape payShape =
                  new PaymentOptionsShape() {PaymentMode = "Offline", TransactionId = TransactionId};

              // A non-empty card name marks the template as card-paid; otherwise its bank account
              // fields are copied as an eCheck.
              if (!string.IsNullOrEmpty(recurTemplate.NameOnCard))
              {
                payShape.OfflinePaymentType = "Offline Credit Card";
                payShape.OfflineLastFourOnCreditCard = recurTemplate.LastFourOnCard;
                payShape.OfflineNameOnCard = recurTemplate.NameOnCard;
              }
              else
              {
                payShape.OfflinePaymentType = "Offline eCheck";
                payShape.eCheckNameOnAccount = recurTemplate.NameOnAccount;
                payShape.eCheckTypeOfAccount = recurTemplate.TypeOfAccount;
              }

              IDonationShape donationShape = Donation.App.StartNewShapeFromRecurTemplate(subscription.ParentID, SettledAmount);
              donationShape.PaymentOptions = payShape;
              // This exception is not caught in this method, so a template whose donor has no
              // derivable giving name makes the whole call throw to the caller.
              if (string.IsNullOrEmpty(donationShape.GivingName))
              {
                throw new Exception(
                    $"Unable to derive a Giving Name when trying to actualize a Recurring Gift.  The TransactionId was {TransactionId} and the subscriptionId was {SubscriptionId}");
              }

              donationShape.DescriptionForAuthnet = $"Installment from Recurring Gift paid by {donationShape.GivingName}";
              results +=
                  Donation.App.CreateNewPayNowGiftForRecur(
                      recurTemplate.DonationRecurTemplateID, donationShape, TransactionId, PaymentDate);
            }
            else if (subscription.ParentSystemClassID == new Invoice().GetSystemClassId())
            {
              //invoice
              var existPayment = Payment.App.GetByTransactionId(TransactionId);
              // This is the same duplicate guard as the recurring branch, here checked against
              // existing payments rather than donations.
              if (existPayment != null) return results;

              var donation = Donation.App.GetForInvoice(subscription.ParentID);
              PaymentOptionsShape payShape =
                  new PaymentOptionsShape() {PaymentMode = "Offline", TransactionId = TransactionId};

              if (!string.IsNullOrEmpty(donation.CreditCardNameOnCard))
              {
                payShape.OfflinePaymentType = "Offline Credit Card";
                payShape.OfflineLastFourOnCreditCard = donation.CreditCardLastFour;
                payShape.OfflineNameOnCard = donation.CreditCardNameOnCard;
              }
              else
              {
                payShape.OfflinePaymentType = "Offline eCheck";
                payShape.eCheckNameOnAccount = donation.eCheckNameOnAccount;
                payShape.eCheckTypeOfAccount = donation.eCheckTypeOfAccount;
              }

              // The note is built up step by step, adding the campaign, appeal and fund titles, in
              // that order, only for the IDs that are set on the invoice's donation.
              string notes = $"Payment run through {RebrandingConfig.SystemName} for: Donation (Recurring Gift)";
              if (donation.DonationCampaignID.HasValue)
                notes = $" {notes}. Donation Campaign: {donation.DonationCampaignTitle}";
              if (donation.DonationAppealID.HasValue)
                notes = $" {notes}. Donation Appeal: {donation.DonationAppealTitle}";
              if (donation.FundID.HasValue)
                notes = $" {notes}. Donation Fund: {donation.FundTitle}";
              // The settled amount is applied to the invoice's existing pledge donation rather
              // than creating a new donation.
              results += Donation.App.ApplyOfflinePaymentToPledge(donation.DonationID, SettledAmount, payShape,
                  PaymentDate, false, notes);
            }
          }
        }
        return results;
      }

      /// <summary>
      /// Creates the donation for one schedule row from a shape the caller has already filled. Only
      /// an empty OverrideDonatedOnDate is replaced with the schedule date; PaymentDate is always
      /// overwritten. A schedule row that is already linked throws inside the transaction, so
      /// nothing is committed.
      /// </summary>
      public static ValidationResultCollection ActualizeDonationForScheduleFromShape(
              Guid DonationRecurTemplateScheduleID, bool SendConfirmationEmail,
              AdminDonationShape Shape)
      {
        var results = ValidationResultCollection.Success;

        Guid? donationIDToEmail = null;

        using (var ts = TransactionHelper.NewReadCommitted())
        {
          var schedule = DonationRecurTemplateSchedule.App.Get(DonationRecurTemplateScheduleID);
          if (schedule.DonationID != null)
            throw new Exception("The donation recur schedule is already tied to a donation and cannot be actualized again!");

          Shape.PaymentDate = schedule.ScheduleDate;
          if (string.IsNullOrEmpty(Shape.OverrideDonatedOnDate))
            Shape.OverrideDonatedOnDate = schedule.ScheduleDate;
          // This flag is set on the shape before saving; SaveNewDonationFromShape is then expected
          // to return the new ID under "DonationID" in results.Data, which the next step reads.
          Shape.UseExistingDonationID = true;

          results += Donation.App.SaveNewDonationFromShape(Shape);

          if (results.WasSuccessful)
          {
            // The schedule row is linked to the new donation in the same transaction. Without this
            // link, a later call could actualize the same row again.
            schedule.DonationID = (results.Data as ParameterDictionary).GetValueOr<Guid?>("DonationID", null).Value;
            results += DonationRecurTemplateSchedule.App.Update(schedule);
            donationIDToEmail = schedule.DonationID;
          }

          // Complete is called only when both the save and the schedule update succeeded;
          // otherwise disposing the scope rolls back both together.
          if (results.WasSuccessful)
          {
            ts.Complete();
          }
        }

        // The email is sent only after the transaction scope has ended, so it never goes out for a
        // donation that was rolled back. Its results and any exception are discarded, so email
        // problems never change the returned results.
        if (results.WasSuccessful && donationIDToEmail.HasValue && SendConfirmationEmail)
        {
          //send email
          try
          {
            var emailTemplateID = ClientSettings.DonationRecurringGiftActualizeConfirmationEmailTemplateID.GetValue();
            ValidationResultCollection emailResults = Donation.App.SendPaymentMadeConfirmationEmailForDonation(donationIDToEmail.Value, emailTemplateID);
          }
          catch (Exception)
          {
            //ignore, it probably just isnt configured
          }
          
        }


        return results;
      }

      /// <summary>
      /// Builds the donation shape from the schedule row itself, copies the recurring template's
      /// note, honour and tracking fields into it, and then saves and links it in the same way as
      /// ActualizeDonationForScheduleFromShape. Non-null appeal, campaign and fund arguments
      /// override the template's values, for example passing only FundID keeps the template's
      /// campaign and appeal. Unlike the shape-based variant, the donated-on date is always set to
      /// the schedule date.
      /// </summary>
      public static ValidationResultCollection ActualizeDonationForSchedule(Guid DonationRecurTemplateScheduleID, bool SendConfirmationEmail, Guid? DonationAppealID = null, Guid? DonationCampaignID = null, Guid? FundID = null)
      {
        var results = ValidationResultCollection.Success;

        Guid? donationIDToEmail = null;

        using (var ts = TransactionHelper.NewReadCommitted())
        {
          var schedule = DonationRecurTemplateSchedule.App.Get(DonationRecurTemplateScheduleID);
          if (schedule.DonationID != null)
            throw new Exception("The donation recur schedule is already tied to a donation and cannot be actualized again!");

          var shape = Donation.App.StartShapeForDonationTemplateRecurSchedule(DonationRecurTemplateScheduleID);
          // When the schedule shape has no template ID, no template fields are copied, and the
          // shape is saved with the builder's defaults.
          if (shape.DonationRecurTemplateID != null)
          {
            var recurTemplate = DonationRecurTemplate.App.Get(shape.DonationRecurTemplateID.Value);
            shape.InMemoryOf = recurTemplate.InMemoryOf;
            shape.InHonorOf = recurTemplate.InHonorOf;
            shape.PersonalizedNote = recurTemplate.PersonalizedNote;
            shape.DonorsNote = recurTemplate.DonorsNote;
            shape.Note = recurTemplate.Note;
            shape.SolicitorPersonID = recurTemplate.SolicitorPersonID;
            shape.DonateAnonymously = recurTemplate.DonateAnonymously;
            shape.DonationCampaignID = DonationCampaignID ?? recurTemplate.DonationCampaignID;
            shape.DonationAppealID = DonationAppealID ?? recurTemplate.DonationAppealID;
            shape.FundID = FundID ?? recurTemplate.FundID;
            shape.TrackingData = recurTemplate.TrackingData;
          }
          shape.PaymentDate = schedule.ScheduleDate;
          shape.OverrideDonatedOnDate = schedule.ScheduleDate;
          // The gateway description is built after the template fields have been copied, so it
          // uses the GivingName that the shape builder produced.
          shape.DescriptionForAuthnet = $"Installment from Recurring Gift paid by {shape.GivingName}";

          results += Donation.App.SaveNewDonationFromShape(shape);

          if (results.WasSuccessful)
          {
            // As in the shape-based variant, a missing "DonationID" in results.Data would make
            // .Value throw, and the throw inside the scope rolls back the transaction.
            schedule.DonationID = (results.Data as ParameterDictionary).GetValueOr<Guid?>("DonationID", null).Value;
            results += DonationRecurTemplateSchedule.App.Update(schedule);
            donationIDToEmail = schedule.DonationID;
          }

          if (results.WasSuccessful)
          {
            ts.Complete();
          }
        }

        if (results.WasSuccessful && donationIDToEmail.HasValue && SendConfirmationEmail)
        {
          //send email
          try
          {
            var emailTemplateID = ClientSettings.DonationRecurringGiftActualizeConfirmationEmailTemplateID.GetValue();
            ValidationResultCollection emailResults = Donation.App.SendPaymentMadeConfirmationEmailForDonation(donationIDToEmail.Value, emailTemplateID);
          }
          catch (Exception)
          {
            //ignore, it probably just isnt configured
          }
          
        }


        // The returned collection reports the save and link steps only; the result of the
        // confirmation email is not included.
        return results;
      }

    }

  }
}
