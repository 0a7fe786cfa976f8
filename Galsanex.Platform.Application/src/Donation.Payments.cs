/*
 * Holds the donation logic's payment and display helpers. It unlinks thank-you records, describes
 * how a gift was paid, lists recent recurring gifts, and sends public-donation emails and alerts.
 * It also records offline pledge payments and builds donation and admin shapes. Updates, including
 * those from RemoveFromThankYou and UpdateWithMetaData, pass through the Update override at the
 * end, which runs the base CRUD update and then reconciles metadata values. The admin shape
 * builders are layered: the invoice-and-payments builder is extended by the payment and
 * missed-payment variants, which add form defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
  public partial class Donation : GalsanexPlatformObject<Donation,Data.tw_Donation>, IDonation, IFilterable, IUserAware<Donation.Full>
  {
    public partial class App : GalsanexCrudApplicationLogic<Donation, Data.tw_Donation, Full, Guid, App>
    {
      /// <summary>
      /// Clears each of the donation's four thank-you links that equals ThankYouID and leaves the
      /// others alone. For example, if InitialThankYouID and YearEndThankYouID both hold
      /// ThankYouID, both become null in a single update. Both IDs must be non-empty guids. A
      /// donation that does not exist returns Success and changes nothing.
      /// </summary>
      public static ValidationResultCollection RemoveFromThankYou(Guid ThankYouID, Guid DonationID)
      {
        ValidateParameter.EnsureGuidIsNotEmpty<App>(ThankYouID, "ThankYouID", "RemoveFromThankYou");
        ValidateParameter.EnsureGuidIsNotEmpty<App>(DonationID, "DonationID", "RemoveFromThankYou");
        var d = Get(DonationID);
        if (d != null)
        {
          // Each comparison is independent, so one thank-you used in several slots is cleared from
          // all of them. When nothing matches, the dictionary stays empty and Update still runs.
          var p = new ParameterDictionary();
          if (d.InitialThankYouID == ThankYouID)
            p["InitialThankYouID"] = null;
          if (d.PledgeCompleteThankYouID == ThankYouID)
            p["PledgeCompleteThankYouID"] = null;
          if (d.YearEndThankYouID == ThankYouID)
            p["YearEndThankYouID"] = null;
          if (d.RecurringGiftThankYouID == ThankYouID)
            p["RecurringGiftThankYouID"] = null;
          // This resolves to this class's Update, which reconciles metadata only when a
          // "MetaDatas" key is present, so here it acts as a plain field update.
          return Update(d.DonationID, p);
        }
        return ValidationResultCollection.Success;
      }
      /// <summary>
      /// Builds a one-sentence text describing how the gift was paid, using the payments applied to
      /// the donation's invoice. Only the case of exactly one payment is described in detail. No
      /// invoice, zero payments and several payments each return a fixed message. The amount shown
      /// is the donation's Amount, not the payment's amount.
      /// </summary>
      public static string GetGiftPaymentDescription(Guid DonationID)
      {
        var donation = GetFull(DonationID);
        if (donation != null)
        {
          #region Description
          // The date printed is the donation's DonatedOn, not the date the payment was taken.
          var givingDate = donation.DonatedOn;
          
          if (!donation.InvoiceID.HasValue)
            return "No complete payments have been made for this gift yet.";
          var payments = PaymentAppliedToInvoice.App.GetByInvoiceID(donation.InvoiceID.Value);
          if (payments != null && payments.TotalRecords == 1)
          {
            var payment = Payment.App.Get(payments.PagedData[0].PaymentID);
            if (payment != null)
            {
              // The type is matched by exact string. When a known type has no detail row,
              // execution breaks out of the switch and ends at "Unable to determine.".
              switch (payment.PaymentType)
              {
                case "Check":
                  var paymentTypeCheck = PaymentTypeCheck.App.GetByPaymentID(payment.PaymentID, null);
                  if (paymentTypeCheck != null && paymentTypeCheck.TotalRecords > 0)
                  {
                    // C2 formats currency to two decimals in the current culture, and g gives the
                    // short date and time. For example, Amount 25 prints as "$25.00" under en-US.
                    return string.Format("Paid {0:C2} on {1:g} by Check from {2} #{3}.", donation.Amount, givingDate,
                      paymentTypeCheck.PagedData[0].NameOnCheck, paymentTypeCheck.PagedData[0].CheckNumber);
                  }
                  break;
                case "Credit Card":
                  var paymentTypeCreditCard = PaymentTypeCreditCard.App.GetByPaymentID(payment.PaymentID, null);
                  if (paymentTypeCreditCard != null && paymentTypeCreditCard.TotalRecords > 0)
                  {
                    return string.Format("Paid {0:C2} on {1:g} with a Credit Card from {2} ({3}).", donation.Amount, givingDate,
                      paymentTypeCreditCard.PagedData[0].NameOnCard, paymentTypeCreditCard.PagedData[0].LastFour);
                  }
                  break;
                case "Other":
                  var paymentTypeOther = PaymentTypeOther.App.GetByPaymentID(payment.PaymentID, null);
                  if (paymentTypeOther != null && paymentTypeOther.TotalRecords > 0)
                  {
                    var paymentOtherFull = paymentTypeOther.FirstOrDefault();
                    return string.Format("Paid {0:C2} on {1:g} with {2}.", donation.Amount, givingDate,
                      paymentOtherFull.OtherPaymentType);
                  }
                  break;
                case "Cash":
                  var paymentTypeCash = PaymentTypeCash.App.GetByPaymentID(payment.PaymentID, null);
                  if (paymentTypeCash != null && paymentTypeCash.TotalRecords > 0)
                  {
                    return string.Format("Paid {0:C2} on {1:g} with Cash", donation.Amount, givingDate);
                  }
                  break;
                // Any type other than the four listed, or any difference in spelling or case, gets
                // this message with the raw type appended.
                default:
                  return "Unable to determine because an unknown PaymentType was provided: " + payment.PaymentType;
              }
            }
          }
          else
          {
            // Reached when the invoice has zero applied payments or more than one.
            if (payments.TotalRecords != 1)
            {
              if (payments.TotalRecords == 0)
                return "No complete payments have been made for this gift yet.";
              else
                return "More than one payment was made to this gift.  See the invoice for detail.";
            }
          }
          #endregion Description
        }
        // Reached when the donation is missing, the single payment row is missing, or the matching
        // type-detail lookup returns no rows.
        return "Unable to determine."; //NOT SUPPOSED TO HAPPEN
      }
      /// <summary>
      /// Returns at most Count donations generated from the recurring template, newest DonatedOn
      /// first, projected to ID, amount and date.
      /// </summary>
      public static List<RecentRecurDonation> GetLatestForRecurTemplate(Guid DonationRecurTemplateID, int Count)
      {
        using (var dataContext = NewDataContext)
        {
          IQueryable<RecentRecurDonation> q =
            from x in search_query(dataContext)
              .Where(x => x.DonationRecurTemplateID == DonationRecurTemplateID)
                .OrderByDescending(x => x.DonatedOn).Take (Count)
            select new RecentRecurDonation() {
            DonationID = x.DonationID,
            Amount = x.Amount,
            DonatedOn = x.DonatedOn,
            };
          // The query is deferred and runs here. This call must stay inside the using block,
          // because after the data context is disposed the query could not be executed.
          return q.ToList();
        }
      }
      /// <summary>
      /// Runs after a public donation is submitted. It sends the donor a confirmation email chosen
      /// from the donation template by give option and schedule, and fires the submitted-donation
      /// alerts. When no one is logged in, it also alerts about donor profiles that may duplicate
      /// the donor's. CheckID is required. CheckSystemClassID must have a value whenever an email
      /// is sent, and shape.DonorProfileID must have one for anonymous visitors. The
      /// donation-specific email account falls back to the general one, and if neither is set the
      /// method throws before anything is sent.
      /// </summary>
      public static ValidationResultCollection SendPublicAlertsFor(Guid? CheckID, Int32? CheckSystemClassID, PublicDonationShape shape, Boolean IsGiftMatching)
      {
        if (!CheckID.HasValue)
          throw new Exception("A null CheckID was provided to SendPublicAlertsFor");
        var result = ValidationResultCollection.Success;
        #region Confirmation Email
        var endUserEmailAccountID = ClientSettingBase<Guid?,EndUserDonationNotificationEmailAccountID>.GetValue() ?? ClientSettingBase<Guid?, EndUserNotificationEmailAccountID>.GetValue();
        if (!endUserEmailAccountID.HasValue)
          throw new Exception("The end-user email account is not set.  Please set this account.");
        var didSendEmail = false;
        // The template email and PublicDonationSubmittedAlert both sit inside this block, so
        // neither runs when the shape has no DonationTemplateID.
        if (shape.DonationTemplateID.HasValue)
        {
          #region Check Setting First
          Guid? email = null;
          var dt = DonationTemplate.App.Get(shape.DonationTemplateID.Value);
          if (dt != null)
          {
            // Template choice works as follows. "Recur" uses the recurring-created email. "Once"
            // with Future, OnlineInstallments or PaySomeNowAndInstallmentsOffline uses the
            // pledge-created email. "Once" with PayNow uses the one-time gift email. Any other
            // combination leaves email null, and nothing is sent.
            if (shape.GiveOption == "Recur")
            {
              email = dt.RecurGiftCreatedConfirmationEmailTemplateID;
            }
            else if(shape.GiveOption == "Once")
            {
              if (shape.GiveOncePaymentScheduleChoice == "Future"
                || shape.GiveOncePaymentScheduleChoice == "OnlineInstallments"
                || shape.GiveOncePaymentScheduleChoice == "PaySomeNowAndInstallmentsOffline")
              {
                email = dt.PledgeCreatedConfirmationEmailTemplateID;
              }
              else if (shape.GiveOncePaymentScheduleChoice == "PayNow")
              {
                email = dt.OneTimeGiftConfirmationEmailTemplateID;
              }
            }
          }
          if (email.HasValue)
          {
            // The ?? operator falls back only on null. So an empty EmailAddressText yields "",
            // which fails the check below, and no email is sent even when EmailAddressTitle holds
            // an address.
            var toEmailAddress = shape.EmailAddressText ?? shape.EmailAddressTitle;
            if (!string.IsNullOrEmpty(toEmailAddress))
            {
              // CheckID is passed as both the parent and the select ID.
              result += ConfirmationEmailTemplate.App.SendConfirmationEmailForSuccessfulPublicDonation(
                            ConfirmationEmailTemplateID: email.Value,
                            EmailAccountID: endUserEmailAccountID.Value,
                            ParentID: CheckID.Value,
                            ParentSystemClassID: CheckSystemClassID.Value,
                            EmailAddress: toEmailAddress,
                            SelectID: CheckID.Value,
                            AppendGiftMatchingInstructions: IsGiftMatching);
              // At this point result holds only this send's outcome, so didSendEmail records
              // whether the send itself succeeded.
              if (result.WasSuccessful)
                didSendEmail = true;
            }
          }
            #endregion Check Setting First
            // Alert failures are logged and swallowed. They do not affect the returned result and
            // do not stop the duplicate-profile check.
            try
            {
              PublicDonationSubmittedAlert.SendAlerts(CheckID.Value);
            }
            catch (Exception ex)
            {
              SystemLog.App.LogException(ex);
            }
          }
          // The duplicate check runs only for anonymous submissions.
          var p = Person.App.GetLoggedInPerson();
          if (p == null)
          {
            var dps = DonorProfile.App.CheckForDuplicatesFor(shape.DonorProfileID.Value);
            if (dps != null && dps.Count > 0)
            {
              var fulls = new List<DonorProfile.Full>();
              // At most ten possible duplicates are loaded in full and passed to the alert.
              foreach (var dp in dps.Take(10))
                fulls.Add(DonorProfile.App.GetFull(dp.DonorProfileID));
              MatchingDonorProfileAlert.SendAlerts(CheckID.Value, fulls);
            }
          }
          // The message is set only when an email actually went out and every step added to result
          // succeeded.
          if (result.WasSuccessful && didSendEmail)
          {
            result.Message = "A confirmation email has been sent.";
          }
          #endregion Confirmation Email
          
          return result;
        }//END Send Public Alerts For
      
      /// <summary>
      /// Records an offline payment (check, cash, offline card or eCheck, other) of Amount on the
      /// pledge's invoice, completes the pledge when it is then paid in full, and sends the pledge
      /// payment confirmation email when asked.
      /// </summary>
      public static ValidationResultCollection ApplyOfflinePaymentToPledge(Guid DonationID, decimal Amount, PaymentOptionsShape Payment, string PaymentDate, bool SendConfirmationEmail, string Description)
      {
        var result = ValidationResultCollection.Success;
        var donation = GetFull(DonationID);
        // Without a donation or an invoice, an error is returned and no payment is recorded.
        if (donation == null || !donation.InvoiceID.HasValue)
        {
          result.AddResult("DonationID", "The pledge has no invoice to apply the payment to.");
          return result;
        }
        // A null Payment becomes an offline shape with no type, which is recorded below as "Other"
        // with empty detail fields.
        Payment = Payment ?? new PaymentOptionsShape { PaymentMode = "Offline" };
        string type = Payment.OfflinePaymentType ?? "";
        PaymentTypeCheck byCheck = null;
        PaymentTypeCreditCard.Full byCard = null;
        PaymentTypeCash byCash = null;
        PaymentTypeOther byOther = null;
        PaymentTypeAch.Full byAch = null;
        string paymentType;
        // The type is found by substring, tested in the order shown, and the first match wins.
        // Strings that match none of the tests are recorded as "Other". Only the detail object for
        // the chosen type is non-null.
        if (type.Contains("Check"))
        {
          paymentType = "Check";
          byCheck = new PaymentTypeCheck { CheckNumber = Payment.CheckNumber, NameOnCheck = Payment.NameOnCheck };
        }
        else if (type.Contains("Cash"))
        {
          paymentType = "Cash";
          byCash = new PaymentTypeCash { GivenByName = Payment.GivenByName, TakenByName = Payment.TakenByName };
        }
        else if (type.Contains("Credit Card"))
        {
          paymentType = "Credit Card";
          byCard = new PaymentTypeCreditCard.Full { LastFour = Payment.OfflineLastFourOnCreditCard, NameOnCard = Payment.OfflineNameOnCard };
        }
        else if (type.Contains("eCheck"))
        {
          paymentType = "eCheck";
          byAch = new PaymentTypeAch.Full { NameOnAccount = Payment.eCheckNameOnAccount, AccountType = Payment.eCheckTypeOfAccount, BankName = Payment.eCheckBankName };
        }
        else
        {
          paymentType = "Other";
          byOther = new PaymentTypeOther { OtherPaymentType = Payment.OtherType, AccountNumber = Payment.OtherAccountNumber, Name = Payment.OtherName };
        }

        // Applying the payment and completing the pledge share one read-committed scope. Complete
        // is called only when every step inside it succeeded.
        using (var scope = TransactionHelper.NewReadCommitted())
        {
          FinalizeAuthNetTransactionPayload payload;
          // The class name is fully qualified because the Payment parameter hides it. A null or
          // unparseable PaymentDate falls back to DateTime.Now.
          result += Galsanex.Platform.Application.Payment.App.ApplyNewPaymentToInvoice(out payload, Amount, donation.InvoiceID.Value, DonationID, donation.GetSystemClassId(),
            paymentType, byCheck, byCard, byCash, byOther, null, byAch, PaymentDate.ToDateTimeNullable() ?? DateTime.Now, Payment.TransactionId, Description, null, null, null, true);
          // The donation is reloaded so that AmountPaid includes the payment just applied. For
          // example, with Amount 500 and 450 already paid, a payment of 50 brings the total to
          // 500, which is at least 500, so the pledge is completed. An overpayment also completes
          // it.
          if (result.WasSuccessful && donation.DonationType == "Open Pledge")
          {
            var check = GetFull(DonationID);
            if (check.AmountPaid >= check.Amount)
              result += CompletePledge(DonationID);
          }
          if (result.WasSuccessful)
            scope.Complete();
        }

        // The email is sent after the scope has closed, so a failed send cannot undo the payment.
        // It is still added to result and marks the result unsuccessful. When the pledge-payment
        // template setting is null, nothing is sent.
        if (result.WasSuccessful && SendConfirmationEmail)
          result += SendPaymentMadeConfirmationEmailForDonation(DonationID, ClientSettingBase<Guid?, DonationPledgePaymentConfirmationEmailTemplateID>.GetValue());
        return result;
      }

      /// <summary>
      /// Emails the donor (the donor profile's email address) the confirmation template for a
      /// payment made on the donation. Without a template or an address nothing is sent.
      /// </summary>
      public static ValidationResultCollection SendPaymentMadeConfirmationEmailForDonation(Guid DonationID, Guid? ConfirmationEmailTemplateID)
      {
        var result = ValidationResultCollection.Success;
        // The template is checked before the email account, so a missing template returns success
        // even when no account is configured.
        if (!ConfirmationEmailTemplateID.HasValue)
          return result;
        var endUserEmailAccountID = ClientSettingBase<Guid?, EndUserDonationNotificationEmailAccountID>.GetValue() ?? ClientSettingBase<Guid?, EndUserNotificationEmailAccountID>.GetValue();
        if (!endUserEmailAccountID.HasValue)
          throw new Exception("The end-user email account is not set.  Please set this account.");
        // The donation must exist, because its DonorProfileID is read directly.
        var donation = Get(DonationID);
        var email = DonorProfile.App.GetActualEmailAddress(donation.DonorProfileID);
        if (email == null || string.IsNullOrEmpty(email.Email))
          return result;
        // DonationID serves as both the parent and the select ID of the email.
        return ConfirmationEmailTemplate.App.SendConfirmationEmail(ConfirmationEmailTemplateID.Value, endUserEmailAccountID.Value, DonationID, donation.GetSystemClassId(), email.Email, DonationID);
      }

      /// <summary>
      /// Turns every field of the donation into a change set and adds the metadata values so that
      /// Update reconciles them. It can drop Amount so that the stored amount is kept, and it
      /// passes InsertOnlyByDonationID through as an extra change key.
      /// </summary>
      public static ValidationResultCollection UpdateWithMetaData(Donation donation,
        ParameterDictionary MetaDatas,
        Boolean IgnoreAmount,
        Boolean InsertOnlyByDonationID
        )
      {
        var changes = new ParameterDictionary(donation);
        changes["MetaDatas"] = MetaDatas;
        if (IgnoreAmount && changes.ContainsKey("Amount"))
          changes.Remove("Amount");
        changes["InsertOnlyByDonationID"] = InsertOnlyByDonationID;
        #region Update
        return Donation.App.Update(donation.DonationID, changes);
        #endregion
      }
      /// <summary>
      /// Returns a new, unsaved donation prefilled from the template. The template's giving levels
      /// are sorted by Order and given HTML display text. A synthetic "Other" level is appended and
      /// preselected. A missing template yields a blank donation. A template with no levels gets
      /// neither the Other option nor a preselected level.
      /// </summary>
      public static Donation.Full NewForDonationTemplate(Guid DonationTemplateID)
      {
        var temp = DonationTemplate.App.Get(DonationTemplateID);
        var d = Donation.App.GetNewFull();
        if (temp != null)
        {
          d.DonationTemplateID = temp.DonationTemplateID;
          d.DonationAppealID = temp.DonationAppealID;
          d.DonationCampaignID = temp.DonationCampaignID;
          d.FundID = temp.FundID;
          d.MetaDataGroupID = temp.MetaDataGroupID;
          d.DonationTemplateID = DonationTemplateID;
          var gives = DonationTemplateGivingLevel.App.GetByDonationTemplateID(DonationTemplateID);
          if (gives != null && gives.Count > 0)
          {
            d.GivingLevels = gives.OrderBy(x => x.Order).ToList();
            foreach (var g in d.GivingLevels)
              g.DisplayText = string.Format("<h3>{0:C2}</h3>{1}", g.Amount, g.Title);
            // This guid exists only on the returned object and matches no stored giving level. A
            // selection equal to it therefore means the donor chose Other.
            var id = Guid.NewGuid();
            d.GivingLevels.Add(new DonationTemplateGivingLevel.Full() {
              DisplayText = "<h3 class='tw-giving-levels-other-h3'>Other</h3> (specify below)",
              DonationTemplateGivingLevelID = id
            });
            d.DonationTemplateGivingLevelID = id;
          }
        }
        return d;
      }
      /// <summary>
      /// Wraps the base New, with any Additionals passed through, in a Full.
      /// </summary>
      public static Donation.Full GetNewFull(ParameterDictionary Additionals = null)
      {
        var d = new Donation.Full(New(Additionals));
        return d;
      }
      public static PublicDonationShape GetNewPublicDonationShapeWithDonorProfileReconcile(Guid ? DonationTemplateID)
      {
        var shape = PublicDonationShape.New(null, DonationTemplateID, true);
        return shape;
      }
      /// <summary>
      /// Builds an admin shape from the donation's titles and the donor profile's actual name,
      /// address, email and phone titles, plus the profile's member joins. The donation and the
      /// profile must both exist.
      /// </summary>
      public static AdminDonationShape GetDonorProfileInformationForDonation(Guid DonationID)
      {
        var donation = GetFull(DonationID);
        var donorProfile = DonorProfile.App.GetFull(donation.DonorProfileID);
        var shape = new AdminDonationShape();
        shape.DonationID = donation.DonationID;
        shape.ParentTitle = donation.SearchName;
        shape.ParentSystemClassTitle = donation.ParentSystemClassTitle;
        shape.DonorProfileID = donation.DonorProfileID;
        shape.DonorProfileTitle = donorProfile.ActualGivingName;
        shape.AddressTitle = donorProfile.ActualAddressTitle;
        shape.EmailAddressTitle = donorProfile.ActualEmailAddressTitle;
        shape.PhoneNumberTitle = donorProfile.ActualPhoneNumberTitle;
        var members = DonorProfileJoin.App.GetByDonorProfileID(donation.DonorProfileID).PagedData;
        if (members != null)
        {
          // Descending order on a boolean puts the default member first. The remaining members
          // follow alphabetically by ParentTitle.
          members = members.OrderByDescending(x => x.Default).ThenBy(x => x.ParentTitle).ToList();
        }
        shape.Members = members;
        return shape;
      }
      /// <summary>
      /// Works like the donation variant above but reads a recurring template. The shape carries
      /// DonationRecurTemplateID rather than DonationID.
      /// </summary>
      public static AdminDonationShape GetDonorProfileInformationForDonationRecurTemplate(Guid DonationRecurTemplateID)
      {
        var template = DonationRecurTemplate.App.GetFull(DonationRecurTemplateID);
        var donorProfile = DonorProfile.App.GetFull(template.DonorProfileID);
        var shape = new AdminDonationShape();
        shape.DonationRecurTemplateID = DonationRecurTemplateID;
        shape.ParentTitle = template.GivingName;
        shape.ParentSystemClassTitle = template.ParentSystemClassTitle;
        shape.DonorProfileID = template.DonorProfileID;
        shape.DonorProfileTitle = donorProfile.ActualGivingName;
        shape.AddressTitle = donorProfile.ActualAddressTitle;
        shape.EmailAddressTitle = donorProfile.ActualEmailAddressTitle;
        shape.PhoneNumberTitle = donorProfile.ActualPhoneNumberTitle;
        var members = DonorProfileJoin.App.GetByDonorProfileID(template.DonorProfileID).PagedData;
        if (members != null)
        {
          members = members.OrderByDescending(x => x.Default).ThenBy(x => x.ParentTitle).ToList();
        }
        shape.Members = members;
        return shape;
      }
      /// <summary>
      /// Prepares the record-payment form. Both email flags are true only when the pledge-payment
      /// template setting has a value, and the date defaults to the client's current time. The
      /// suggested amount is the overdue amount when the pledge is overdue, otherwise the next
      /// scheduled amount.
      /// </summary>
      public static AdminDonationShape GetExistingDonationAsAdminShapeWithPaymentsForPayment(Guid DonationID)
      {
        var shape = GetExistingDonationAsAdminShapeWithPayments(DonationID);
        var EnabledSystemNotifyScheduledPayment = ClientSettingBase<Guid?, DonationPledgePaymentConfirmationEmailTemplateID>.GetValue();
        shape.SendConfirmationEmail = EnabledSystemNotifyScheduledPayment.HasValue;
        shape.HasConfirmationEmail = EnabledSystemNotifyScheduledPayment.HasValue;
        shape.PaymentDate = ClientSettingsHelper.ClientNow().ToProperString();
        if (shape.Overdue)
          shape.ApplyPledgeAmount = shape.OverdueAmount;
        else
          shape.ApplyPledgeAmount = shape.NextPaymentAmount;
        return shape;
      }
      /// <summary>
      /// Treats the declined payment's ParentID as an invoice ID and prepares the form to repay it.
      /// The amount is prefilled with the declined amount. Returns null when the declined payment
      /// or its donation cannot be found.
      /// </summary>
      public static AdminDonationShape GetExistingDonationAsAdminShapeWithPaymentsForMissedPayment(Guid DeclinedPaymentID)
      {
        var declined = DeclinedPayment.App.Get(DeclinedPaymentID);
        if (declined == null)
          return null;
        var donation = GetByInvoiceID(declined.ParentID).PagedData.FirstOrDefault();
        if (donation == null)
          return null;
        var shape = GetExistingDonationAsAdminShapeWithPayments(donation.DonationID);
        var EnabledSystemNotifyScheduledPayment = ClientSettingBase<Guid?, DonationPledgePaymentConfirmationEmailTemplateID>.GetValue();
        shape.SendConfirmationEmail = EnabledSystemNotifyScheduledPayment.HasValue;
        shape.HasConfirmationEmail = EnabledSystemNotifyScheduledPayment.HasValue;
        shape.PaymentDate = ClientSettingsHelper.ClientNow().ToProperString();
        shape.ApplyPledgeAmount = declined.Amount;
        shape.DeclinedPaymentID = DeclinedPaymentID;
        return shape;
      }
      /// <summary>
      /// Adds the invoice's latest payment, schedule and due-status details to the basic admin
      /// shape. It then appends each declined payment as a failed entry. A failed entry can be paid
      /// only when it has no PaymentID and the invoice currently accepts payments.
      /// </summary>
      public static AdminDonationShape GetExistingDonationAsAdminShapeWithPayments(Guid DonationID)
      {
        var shape = GetExistingDonationAsAdminShape(DonationID);
        var donation = Donation.App.Get(DonationID);
        if (donation.InvoiceID.HasValue)
        {
          var info = Invoice.App.GetLatestInfo(donation.InvoiceID.Value);
          shape.Payments = info.Payments;
          shape.PaymentSchedules = info.PaymentSchedules;
          shape.Overdue = info.Overdue;
          shape.OverdueAmount = info.OverdueAmount;
          shape.NextPaymentAmount = info.NextPaymentAmount;
          shape.NextPaymentDate = info.NextPaymentDate;
          shape.DueToday = info.DueToday;
          var declineds = DeclinedPayment.App.GetByParentID(donation.InvoiceID.Value).PagedData;
          if (declineds != null)
          {
            foreach (var d in declineds)
            {
              shape.Payments.Add(new PaymentAppliedToInvoice.Full() {
                PaymentDate = d.PaymentDate,
                Amount = d.Amount,
                PaymentTitle = d.PaymentDescription,
                Failure = true,
                CanPay = (!d.PaymentID.HasValue && info.CanMakePayment),
                DeclinedPaymentID = d.DeclinedPaymentID,
                PaymentResolved = d.Resolved,
              });
            }
            // Declined entries were appended at the end, so the list is re-sorted with the newest
            // first. This re-sort happens only when declined payments were returned.
            shape.Payments = shape.Payments.OrderByDescending(x => x.PaymentDate).ToList();
          }
        }
        return shape;
      }
      
      public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
      {
        var result = GalsanexCrudApplicationLogic<Donation, Data.tw_Donation, Donation.Full, Guid, App>.Update(PrimaryKeyID, Changes);
        // An absent "MetaDatas" key leaves the stored metadata untouched. A present key, even an
        // empty one, triggers reconciliation.
        var metadatas = Changes.ContainsKey("MetaDatas") ? new ParameterDictionary(Changes["MetaDatas"]) : null;
        if (result.WasSuccessful && metadatas != null)//Not set is not the same as remove
        {//Changes may not be all fields
          // This object is built only from Changes, so reconciliation happens only when the caller
          // includes MetaDataGroupID among the changes.
          var fullGifting = new Donation.Full();
          fullGifting.ApplyDictionary(Changes);
          if (fullGifting.MetaDataGroupID.HasValue)
          {
            // When Changes has no "IsPublic" entry, validation treats the update as public.
            var isPublic = Changes.GetValueOr("IsPublic", true);
            result += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID,
              new Donation().GetSystemClassId(),
              fullGifting,
              fullGifting.MetaDataGroupID.Value,
              metadatas,
              isPublic);
          }
        }
        // On success, Data carries the donation's key for the caller.
        if (result.WasSuccessful)
          result.Data = PrimaryKeyID;
        return result;
      }
    }
  }
  
}
