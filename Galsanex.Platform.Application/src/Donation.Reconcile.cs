/*
 * Prepares donation data for saving: it fills in or creates the donor person, their contact
 * records and the donor profile behind a donation shape, and it rebuilds the payment subscriptions
 * that pay off a pledge invoice. ReconcileParentAndProfileForShape works in stages: it first
 * checks that an existing parent or a giving name is present, then adds any required contact
 * records to an existing profile's parent, then creates a Person when no parent is given, and
 * finally resolves or attaches the DonorProfile. Each stage stops and returns the collected
 * validation results at the first failure, and the shape itself is updated along the way.
 * ReconcileSubscriptionsToPledge cancels the invoice's subscriptions, recomputes per-payment
 * amounts from the pledge schedule and creates new subscriptions inside one transaction scope. It
 * uses DetermineLastPledgePaymentDate to place a final payment that carries the rounding
 * remainder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Security.Permissions;
using System.Transactions;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
  public partial class Donation : GalsanexPlatformObject<Donation, tw_Donation>, IDonation, IFilterable, IUserAware<Donation.Full>
  {
    public partial class App : GalsanexCrudApplicationLogic<Donation,tw_Donation,Donation.Full,System.Guid,App>
    {

      /// <summary>
      /// Returns null for a null shape, otherwise a result collection; callers must check
      /// WasSuccessful before using the shape. On success the shape's ParentID,
      /// ParentSystemClassID, DonorProfileID and GivingName may have been set or replaced by this
      /// method.
      /// </summary>
      private static ValidationResultCollection ReconcileParentAndProfileForShape( ref IDonationShape Shape )
      {
        if( Shape == null )
          return null;

        var rtn = ValidationResultCollection.Success;

        // With no parent there is nothing to attach the donation to, so the only way forward is
        // the person-creation path below, which needs a giving name; without one the method fails
        // at once.
        if( ( Shape.ParentID == null || Shape.ParentID == Guid.Empty ) && string.IsNullOrEmpty( Shape.GivingName ) )
        {
          rtn.AddResult( "GivingName", "Please provide a Giving Name." );
          return rtn;
        }

        // Only public donation shapes are subject to the required-address, phone and email client
        // settings; for any other shape the three required flags below are false, so no contact
        // records are added in this block.
        var Public = ( Shape is PublicDonationShape );
        // This block runs only for a shape that already names both a parent and a donor profile.
        if( Shape.ParentID != null && Shape.ParentID != Guid.Empty && Shape.DonorProfileID != null )
        {
          // Contact records are added to the parent of the profile's default member join
          // (prf.ParentID), which is not necessarily Shape.ParentID; if no default member exists
          // the whole block is skipped.
          var prf = DonorProfileJoin.App.GetDefaultMember( Shape.DonorProfileID.Value );

          if( prf != null )
          {
            var reqInfo = Public && ClientSettingBase<bool, DonationPublicRequiredAddress>.GetValue();
            var addr = AddressJoin.App.GetDefaultForParent( prf.ParentID );
            // An address is created only when the parent has no default address and the setting
            // requires one; an existing default address is left as it is.
            if( addr == null && reqInfo )
            {
              Address addrRec = Address.App.New();
              addrRec.Address1 = Shape.AddressLine1;
              addrRec.City = Shape.City;
              addrRec.Region = Shape.Region;
              addrRec.PostalCode = Shape.PostalCode;
              addrRec.CountryCode = Shape.CountryCode;

              // All five address fields are checked before any save, so the caller gets every
              // missing field at once rather than one per attempt.
              if( string.IsNullOrEmpty( Shape.AddressLine1 ) )
                rtn += ValidationResult.InvalidField( "Address1", "Cannot be empty." );
              if( string.IsNullOrEmpty( Shape.City ) )
                rtn += ValidationResult.InvalidField( "City", "Cannot be empty." );
              if( string.IsNullOrEmpty( Shape.Region ) )
                rtn += ValidationResult.InvalidField( "Region", "Cannot be empty." );
              if( string.IsNullOrEmpty( Shape.CountryCode ) )
                rtn += ValidationResult.InvalidField( "CountryCode", "Cannot be empty." );
              if( string.IsNullOrEmpty( Shape.PostalCode ) )
                rtn += ValidationResult.InvalidField( "PostalCode", "Cannot be empty." );

              if( !rtn.WasSuccessful )
                return rtn;

              // Address saves send the record's fields plus the __IGNORE_SIMILARITY key as a
              // parameter dictionary, whereas the phone saves below instead catch FoundSimilar and
              // reuse the matched record.
              ParameterDictionary ht = new ParameterDictionary( addrRec.AsDictionary() );
              ht["__IGNORE_SIMILARITY"] = true;
              rtn += Address.App.Update( addrRec.AddressID, ht );
              if( !rtn.WasSuccessful )
                return rtn;

              // The new address is linked to the profile's parent, passing true as the last
              // argument; the new-person address join further down passes false.
              rtn += AddressJoin.App.AddTo( addrRec.AddressID, prf.ParentID, prf.ParentSystemClassID, true );
              if( !rtn.WasSuccessful )
                return rtn;
            }

            var phonereq = Public && ClientSettingBase<bool, DonationPublicRequiredPhone>.GetValue();
            var phone = PhoneNumberJoin.App.GetDefaultForParent( prf.ParentID );
            if( phone == null && phonereq )
            {
              var phoneNum = PhoneNumber.App.New();
              phoneNum.Number = Shape.PhoneNumberText;
              try
              {
                // If Update throws FoundSimilar, the += never runs, so rtn keeps its earlier state
                // and the existing similar number is linked instead of a new one.
                rtn += PhoneNumber.App.Update( phoneNum );
              }
              catch( FoundSimilar f )
              {
                phoneNum = f.SimilarObject as PhoneNumber;
              }

              if( !rtn.WasSuccessful )
                return rtn;

              // The as-cast yields null when the similar object is not a PhoneNumber, in which
              // case no join is created and no error is recorded.
              if( phoneNum != null && rtn.WasSuccessful )
              {
                rtn += PhoneNumberJoin.App.AddTo( phoneNum.PhoneNumberID, prf.ParentID, prf.ParentSystemClassID, true );

                if( !rtn.WasSuccessful )
                  return rtn;
              }
            }

            var emailreq = Public && ClientSettingBase<bool, DonationPublicRequiredEmailAddress>.GetValue();
            var email = EmailAddress.App.GetDefaultForParent( prf.ParentID );
            if( email == null && emailreq )
            {
              // EmailAddress.App.AddTo takes the raw text from the shape and links it to the
              // profile's parent in one call.
              rtn += EmailAddress.App.AddTo( Shape.EmailAddressText, prf.ParentID, prf.ParentSystemClassID, true );
              if( !rtn.WasSuccessful )
                return rtn;
            }
          }
        }

        Guid? addrID = null;
        Guid? emailID = null;
        Guid? phoneID = null;
        // Person creation only happens when no parent was given; because of the early return
        // above, GivingName is always non-empty when this point is reached with no parent.
        if( Shape.ParentID == Guid.Empty || Shape.ParentID == null )
        {
          //  we've got to create a person...by god!.
          if( !string.IsNullOrEmpty( Shape.GivingName ) )
          {
            //  don't bother if we don't have a giving name.
            Person person = Person.App.New();
            person.Firstname = Shape.DonorFirstName;
            person.Lastname = Shape.DonorLastName;

            // First and last name are both checked before returning, so both errors can be
            // reported together.
            if( string.IsNullOrEmpty( person.Firstname ) )
              rtn.AddResult( "DonorFirstName", "Please provide the Donor's First Name." );

            if( string.IsNullOrEmpty( person.Lastname ) )
              rtn.AddResult( "DonorLastName", "Please provide the Donor's Last Name." );

            if( !rtn.WasSuccessful )
              return rtn;

            // If the person fails to save, no contact records are created and the method returns
            // at the check that follows this block.
            rtn += Person.App.Update( person );
            if( rtn.WasSuccessful )
            {
              // Assigning the new person as the parent is what lets the profile step below safely
              // use ParentID.Value and ParentSystemClassID.Value.
              Shape.ParentID = person.PersonID;
              Shape.ParentSystemClassID = person.GetSystemClassId();

              Address addr = null;
              // For a new person an address is optional: it is attempted only when a first address
              // line or a city is supplied, and then all five fields are required. For example, a
              // city with an empty line one returns an Address1 error.
              if( !string.IsNullOrEmpty( Shape.AddressLine1 ) || !string.IsNullOrEmpty( Shape.City ) )
              {
                addr = Address.App.New();
                addr.Address1 = Shape.AddressLine1;
                addr.City = Shape.City;
                addr.Region = Shape.Region;
                addr.PostalCode = Shape.PostalCode;
                addr.CountryCode = Shape.CountryCode;

                if( string.IsNullOrEmpty( Shape.AddressLine1 ) )
                  rtn += ValidationResult.InvalidField( "Address1", "Cannot be empty." );
                if( string.IsNullOrEmpty( Shape.City ) )
                  rtn += ValidationResult.InvalidField( "City", "Cannot be empty." );
                if( string.IsNullOrEmpty( Shape.Region ) )
                  rtn += ValidationResult.InvalidField( "Region", "Cannot be empty." );
                if( string.IsNullOrEmpty( Shape.CountryCode ) )
                  rtn += ValidationResult.InvalidField( "CountryCode", "Cannot be empty." );
                if( string.IsNullOrEmpty( Shape.PostalCode ) )
                  rtn += ValidationResult.InvalidField( "PostalCode", "Cannot be empty." );

                if( !rtn.WasSuccessful )
                  return rtn;

                ParameterDictionary ht = new ParameterDictionary( addr.AsDictionary() );
                ht["__IGNORE_SIMILARITY"] = true;

                rtn += Address.App.Update( addr.AddressID, ht );
              }

              if( !rtn.WasSuccessful )
                return rtn;

              if( addr != null && rtn.WasSuccessful )
              {
                rtn += AddressJoin.App.AddTo( addr.AddressID, person.PersonID, person.GetSystemClassId(), false );

                if( rtn.WasSuccessful )
                  addrID = addr.AddressID;
              }

              // Phone and email are optional for a new person and are skipped when their text is
              // empty.
              if( rtn.WasSuccessful && !string.IsNullOrEmpty( Shape.PhoneNumberText ) )
              {
                var phone = PhoneNumber.App.New();
                phone.Number = Shape.PhoneNumberText;
                try
                {
                  rtn += PhoneNumber.App.Update( phone );
                }
                catch( FoundSimilar f )
                {
                  phone = f.SimilarObject as PhoneNumber;
                }

                if( phone != null && rtn.WasSuccessful )
                {
                  rtn += PhoneNumberJoin.App.AddTo( phone.PhoneNumberID, person.PersonID, person.GetSystemClassId(), true );
                  if( rtn.WasSuccessful )
                    phoneID = phone.PhoneNumberID;
                }
              }

              if( rtn.WasSuccessful && !string.IsNullOrEmpty( Shape.EmailAddressText ) )
              {
                rtn += EmailAddress.App.AddTo( Shape.EmailAddressText, person.PersonID, person.GetSystemClassId(), true );
                if( rtn.WasSuccessful )
                {
                  // AddTo returns only validation results, so the new email record is read back by
                  // person and text to obtain its ID.
                  var email = EmailAddress.App.Get( person.PersonID, person.GetSystemClassId(), Shape.EmailAddressText );
                  emailID = email.EmailAddressID;
                }
              }
            }
          }
        }

        if( !rtn.WasSuccessful )
          return rtn;

        if( Shape.ParentID == Guid.Empty || Shape.ParentID == null )
        {
          if( addrID != null && ( !string.IsNullOrEmpty( Shape.AddressLine1 ) || !string.IsNullOrEmpty( Shape.City ) || !string.IsNullOrEmpty( Shape.Region ) || !string.IsNullOrEmpty( Shape.PostalCode ) ) )
          {
            var addr = Address.App.Get( addrID.Value );
            if( addr.Address1 != Shape.AddressLine1 || addr.City != Shape.City || addr.Region != Shape.Region || addr.PostalCode != Shape.PostalCode )
            {
              Address addrRec = Address.App.New();
              addrRec.Address1 = Shape.AddressLine1;
              addrRec.City = Shape.City;
              addrRec.Region = Shape.Region;
              addrRec.PostalCode = Shape.PostalCode;
              addrRec.CountryCode = Shape.CountryCode;

              if( string.IsNullOrEmpty( Shape.AddressLine1 ) )
                rtn += ValidationResult.InvalidField( "Address1", "Cannot be empty." );
              if( string.IsNullOrEmpty( Shape.City ) )
                rtn += ValidationResult.InvalidField( "City", "Cannot be empty." );
              if( string.IsNullOrEmpty( Shape.Region ) )
                rtn += ValidationResult.InvalidField( "Region", "Cannot be empty." );
              if( string.IsNullOrEmpty( Shape.CountryCode ) )
                rtn += ValidationResult.InvalidField( "CountryCode", "Cannot be empty." );
              if( string.IsNullOrEmpty( Shape.PostalCode ) )
                rtn += ValidationResult.InvalidField( "PostalCode", "Cannot be empty." );

              if( !rtn.WasSuccessful )
                return rtn;

              ParameterDictionary ht = new ParameterDictionary( addrRec.AsDictionary() );
              ht["__IGNORE_SIMILARITY"] = true;
              rtn += Address.App.Update( addrRec.AddressID, ht );
              addrID = addrRec.AddressID;
            }
          }

          if( rtn.WasSuccessful && phoneID != null && !string.IsNullOrEmpty( Shape.PhoneNumberText ) )
          {
            var phone = PhoneNumber.App.Get( phoneID.Value );
            if( phone.Number != Shape.PhoneNumberText )
            {
              var phoneRec = PhoneNumber.App.New();
              phoneRec.Number = Shape.PhoneNumberText;
              ParameterDictionary dict = new ParameterDictionary( phoneRec.AsDictionary() );
              dict["__IGNORE_SIMILARITY"] = true;

              rtn += PhoneNumber.App.Update( phoneRec.PhoneNumberID, dict );
              if( rtn.WasSuccessful )
                phoneID = phoneRec.PhoneNumberID;
            }
          }
        }

        if( !rtn.WasSuccessful )
          return rtn;

        // With no profile ID, a profile is fetched or created for the parent; otherwise the given
        // profile is checked against the parent's profile joins.
        if( Shape.DonorProfileID == null ||
          Shape.DonorProfileID == Guid.Empty )
        {
          // Relies on ParentID and ParentSystemClassID both having values here, either from the
          // caller or from the person created above.
          var ret = DonorProfile.App.GetOrCreateFor( Shape.ParentID.Value, Shape.ParentSystemClassID.Value );
          if( ret != null )
          {
            Shape.DonorProfileID = ret.DonorProfileID;
            if( !string.IsNullOrEmpty( Shape.GivingName ) )
            {
              // A supplied giving name is written to the profile as CalculatedGivingName and
              // saved.
              ret.CalculatedGivingName = Shape.GivingName;
              rtn += DonorProfile.App.Update( ret );
            }
          }
        }
        else
        {
          //  Otherwise check to make sure that our passed in DonorProfile is attached to the aforementioned parent.
          var profiles = DonorProfileJoin.App.GetByParentID( Shape.ParentID.Value );
          // Linear scan of the parent's profile joins; a join is only created when none of them
          // points at the given profile, so repeated calls do not add duplicate joins.
          var contains = false;
          foreach( var prof in profiles )
            if( prof.DonorProfileID == Shape.DonorProfileID )
            {
              contains = true;
              break;
            }

          if( !contains )
          {
            DonorProfileJoin join = DonorProfileJoin.App.NewWithDonorProfileID( Shape.DonorProfileID.Value );
            join.ParentID = Shape.ParentID.Value;
            join.ParentSystemClassID = Shape.ParentSystemClassID.Value;
            rtn += DonorProfileJoin.App.Update( join );
          }
        }

        // When the caller gave no giving name, the shape takes the profile's ActualGivingName so
        // later steps always have one if a profile exists.
        if( string.IsNullOrEmpty( Shape.GivingName ) && Shape.DonorProfileID != null && Shape.DonorProfileID != Guid.Empty )
        {
          var prof = DonorProfile.App.GetFull( Shape.DonorProfileID.Value );
          if( prof != null )
            Shape.GivingName = prof.ActualGivingName;
        }

        return rtn;
      }

      /// <summary>
      /// Replaces all subscriptions on the invoice with a fresh set that pays the remaining pledge
      /// amount. The optional flag makes the new schedule follow the invoice's unpaid schedule
      /// entries and subtract what has already been paid.
      /// </summary>
      public static ValidationResultCollection ReconcileSubscriptionsToPledge( System.Guid DonorProfileID, System.Guid InvoiceID, decimal Amount, IPledgeShape shape, PaymentOptionsShape payment, bool AttachPayment, System.DateTime? DonatedOn, bool LookForAlreadyPaidAmountsAndImitateThePaymentSchedule )
      {
        // Every cancel and create below shares this scope, and Complete is called only on the
        // offline path or when every step succeeded.
        using( var scope = TransactionHelper.NewReadCommitted() )
        {
          var rtn = ValidationResultCollection.Success;
          // Existing subscriptions are cancelled first in every case, so an Offline payment mode
          // ends with no active subscriptions on the invoice.
          rtn += PaymentSubscription.App.CancelAllSubscriptions( InvoiceID );

          if( payment.PaymentMode == "Offline" )
          {
            scope.Complete();
            return rtn;
          }

          string startDate = shape.PledgeStartDate;
          string recurInterval = "";
          int recurCount = 0;
          int occurrences = 0;

          // Turns the pledge schedule into the recurrence interval, the recurrence count and the
          // number of occurrences used below.
          PaymentSubscription.App.ConvertFromPledgeToSubscription( shape.PledgeStartDate.ToDateTime(), shape.PledgeScheduleType,
            shape.PledgeEveryInterval, shape.PledgeEveryCount, shape.PledgeForInterval, shape.PledgeForCount, shape.PledgeDaysOfMonth,
            out recurInterval, out recurCount, out occurrences );

          decimal? fromSchedulePaid = null;
          string fromSchedulePaidDate = "";
          bool usedPayment = false;

          // The invoice's schedule entries are loaded whether or not the flag is set, but they are
          // used only when it is.
          var schedule = PaymentSchedule.App.GetByInvoiceIDWithStatusIntact( InvoiceID ).PagedData;
          if( LookForAlreadyPaidAmountsAndImitateThePaymentSchedule )
          {
            var paied = PaymentAppliedToInvoice.App.GetTotalAppliedToInvoice( InvoiceID );

            // Example: Amount 300 with 120 already applied leaves 180. If the earliest non-Paid
            // entry is due 100 with 20 applied, 80 goes to its own one-off subscription and 100
            // remains for the rest.
            if( paied > 0 )
            {
              Amount -= paied;
              var scheduleOrdered = from x in schedule orderby x.PaymentDueDate select x;
              var paidSched = from x in scheduleOrdered where x.Status != "Paid" select x;
              var firstUnpaid = paidSched.FirstOrDefault();
              var secondUnpaid = paidSched.Skip( 1 ).FirstOrDefault();

              // A null AmountAppliedTo compares as not greater than zero, so only a partly paid
              // entry is split off. The regular schedule then starts at the second unpaid entry's
              // due date.
              if( firstUnpaid != null && firstUnpaid.AmountAppliedTo > 0 )
              {
                fromSchedulePaid = firstUnpaid.AmountDue - firstUnpaid.AmountAppliedTo.Value;
                fromSchedulePaidDate = firstUnpaid.PaymentDueDate;
                Amount -= ( decimal )fromSchedulePaid;
                usedPayment = true;

                if( secondUnpaid != null )
                {
                  startDate = secondUnpaid.PaymentDueDate;
                }
              }
            }
          }

          // When the flag is set, the count of non-Paid schedule entries replaces the occurrence
          // count from the pledge even if nothing was paid, less one for an entry already split
          // off.
          if( LookForAlreadyPaidAmountsAndImitateThePaymentSchedule )
          {
            var totalCount = ( from x in schedule where x.Status != "Paid" select x ).Count();
            if( usedPayment )
              totalCount--;

            occurrences = totalCount;
          }
          //  Each occurrence gets the amount divided evenly and rounded to two places.
          //  If rounding leaves a remainder, the last occurrence is split off and gets the remainder added to it.
          var perAmount = occurrences > 0 ? Convert.ToDecimal( TextHelper.FormatDecimalToTwoPlaces( Amount / occurrences ) ) : 0m;
          // Zero occurrences yield zero for both the per-payment amount and the remainder, so no
          // regular subscription is created.
          var remains = occurrences > 0 ? Amount - ( perAmount * occurrences ) : 0m;

          if( remains != 0 )
            occurrences--;

          // The subscription is parented to the invoice. The same shape object is reused and
          // modified for the one-off subscriptions below, so the order of these steps matters.
          RecurringGiftShape sub = new RecurringGiftShape
          {
            ParentID = InvoiceID,
            ParentSystemClassID = ( new Invoice() ).GetSystemClassId(),
            StartDate = startDate,
            RecurType = shape.PledgeScheduleType,
            RecurEveryCount = recurCount,
            RecurEveryInterval = recurInterval,
            TotalOccurrences = occurrences,
            DaysOfMonth = shape.PledgeDaysOfMonth,
            PaymentOptions = payment,
            Amount = perAmount,
            DonorProfileID = DonorProfileID
          };

          if( occurrences > 0 || remains != 0 )
            rtn += PaymentSubscription.App.CreateAllSubscriptionsForParentFromShape( InvoiceID, ( new Invoice() ).GetSystemClassId(), sub );
          if( rtn.WasSuccessful )
          {
            // The outstanding part of a partly paid schedule entry becomes a single payment on
            // that entry's due date.
            if( LookForAlreadyPaidAmountsAndImitateThePaymentSchedule && fromSchedulePaid != null && fromSchedulePaid.Value != 0 )
            {
              sub.StartDate = fromSchedulePaidDate;
              sub.RecurType = "Periodic";
              sub.RecurEveryCount = 1;
              sub.RecurEveryInterval = "Monthly";
              sub.TotalOccurrences = 1;
              sub.Amount = fromSchedulePaid.Value;

              rtn += PaymentSubscription.App.CreateAllSubscriptionsForParentFromShape( InvoiceID, ( new Invoice() ).GetSystemClassId(), sub );
            }
          }

          if( rtn.WasSuccessful )
          {
            if( remains != 0 )
            {
              // The remainder payment is dated at the last occurrence of the pledge's own
              // schedule, which starts from the shape's start date rather than from the adjusted
              // start date.
              sub.StartDate = DetermineLastPledgePaymentDate( shape );
              sub.RecurType = "Periodic";
              sub.RecurEveryCount = 1;
              sub.RecurEveryInterval = "Monthly";
              sub.TotalOccurrences = 1;
              sub.Amount = perAmount + remains;

              rtn += PaymentSubscription.App.CreateAllSubscriptionsForParentFromShape( InvoiceID, ( new Invoice() ).GetSystemClassId(), sub );
            }
          }

          if( rtn.WasSuccessful )
            scope.Complete();

          return rtn;
        }
      }

      /// <summary>
      /// Returns the last occurrence date of a Periodic or DaysOfMonth pledge as a string, and null
      /// for any other schedule type. A start date that converts to null is replaced by the current
      /// UTC time.
      /// </summary>
      private static string DetermineLastPledgePaymentDate( IPledgeShape shape )
      {
        List<Occurrence> coll = null;
        if( shape.PledgeScheduleType == "Periodic" )
        {
          coll = GeneratePledgeOccurrences( shape.PledgeEveryInterval, shape.PledgeEveryCount, shape.PledgeForInterval, shape.PledgeForCount,
                shape.PledgeStartDate.ToDateTimeNullable() ?? DateTime.UtcNow );

          if( coll != null )
          {
            return coll.Last().BeginDateTime.ToProperString();
          }
        }
        else if( shape.PledgeScheduleType == "DaysOfMonth" )
        {
          string err = "";
          // Days-of-month text is parsed into tokens before occurrences are generated for those
          // days over the pledge's duration.
          var toks = PaymentSubscription.App.ParseDaysOfMonthInput( out err, shape.PledgeDaysOfMonth ).ToList();

          coll = GeneratePledgeOccurrencesForDaysOfMonth( toks, shape.PledgeForInterval,
            shape.PledgeForCount, shape.PledgeStartDate.ToDateTimeNullable() ?? DateTime.UtcNow );

          if( coll != null )
          {
            return coll.Last().BeginDateTime.ToProperString();
          }
        }

        // A null result reaches the caller as the remainder subscription's start date.
        return null;
      }
    }
  }
}
