/*
 * Form shape for a recurring gift that copies its own settings onto a separate
 * DonationRecurTemplate passed in by the caller. ApplyRecurChangesToRecur copies the schedule. One
 * of the two payment methods then copies the payment details, clearing the fields of the other
 * payment mode. The offline path sets OfflinePayments on this object before it serializes, so
 * SerializePaymentOptionsForOffline passes its gate. The Derive methods look up the donor
 * profile's current email, address and phone record IDs through DonorProfile.App.
 */
using System;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.AuthNet.Lib;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// This class is both used as a shape but also provide special functions to make the various recurring form functions work.
    /// </summary>
    public class RecurringGiftShape : DonationRecurTemplate
    {
        public PaymentOptionsShape PaymentOptions { get; set; }

        public ParameterDictionary MetaDatas { get; set; }


        /// <summary>
        /// Returns the ID of the email record that DonorProfile.App returns for this profile, or
        /// null when that lookup returns nothing; the next two methods do the same for address and
        /// phone.
        /// </summary>
        public Guid? DeriveEmailAddressID()
        {
            Guid? donorProfileID = DonorProfileID;
            var emailAddress = DonorProfile.App.GetActualEmailAddress(donorProfileID.GetValueOrDefault());
            if (emailAddress != null) return emailAddress.EmailAddressID;
            return null;
        }

        public Guid? DeriveAddressID()
        {
            Guid? donorProfileID = DonorProfileID;
            var fullAddress = DonorProfile.App.GetActualAddress(donorProfileID.GetValueOrDefault());
            if (fullAddress != null) return fullAddress.AddressID;
            return null;
        }

        public Guid? DerivePhoneNumberID()
        {
            Guid? donorProfileID = DonorProfileID;
            var phoneNumber = DonorProfile.App.GetActualPhoneNumber(donorProfileID.GetValueOrDefault());
            if (phoneNumber != null) return phoneNumber.PhoneNumberID;
            return null;
        }

        public string SerializePaymentOptionsForOffline()
        {
            // Proceeds only in offline mode, shown either by the inherited flag or by PaymentMode
            // "Offline", and only when a payment object exists; otherwise it returns null.
            if (OfflinePayments || PaymentOptions?.PaymentMode == "Offline")
            {
                if (PaymentOptions != null)
                {
                    object paymentObject = PaymentOptions.GetPaymentObject();
                    if (paymentObject != null)
                    {
                        // Stores the object's full type name next to it, so a reader of the JSON
                        // can tell which concrete payment type the Item holds.
                        string outValue = SimpleJSON.SerializeWithNullIntact(new { Type = paymentObject.GetType().GetFullName(), Item = paymentObject });
                        return outValue;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Nulls the schedule fields of the other recur type, so tpl never keeps both a periodic
        /// and a days-of-month schedule. Any other RecurType value leaves those fields unchanged.
        /// </summary>
        public DonationRecurTemplate ApplyRecurChangesToRecur(DonationRecurTemplate tpl)
        {
           
            tpl.RecurType = this.RecurType;
            if (this.RecurType == "Periodic")
            {
                tpl.DaysOfMonth = null;
                tpl.RecurEveryCount = this.RecurEveryCount;
                tpl.RecurEveryInterval = this.RecurEveryInterval;
                tpl.TotalOccurrences = this.TotalOccurrences;
            }
            else if (this.RecurType == "DaysOfMonth")
            {
                tpl.DaysOfMonth = this.DaysOfMonth;
                tpl.RecurEveryCount = null;
                tpl.RecurEveryInterval = null;
                tpl.TotalOccurrences = null;
            }
            return tpl;
        }

        public DonationRecurTemplate ApplyOnlinePaymentChangesToRecur(DonationRecurTemplate tpl)
        {
            // PaymentOptions is dereferenced without a check, so this method needs it to be set.
            PaymentOptionsShape po = this.PaymentOptions;
            tpl.OfflinePayments = false;
            tpl.OfflinePaymentInfo = null;
            tpl.AutomaticExternalPayments = false;
            object paymentObject = po.GetPaymentObject();
            if (po.OnlinePaymentType == "Credit Card" && paymentObject is CreditCardInfo)
            {
                CreditCardInfo cci = paymentObject as CreditCardInfo;
                // For example, a card number ending "...1111" stores "1111"; an empty or null
                // number stores null.
                tpl.LastFourOnCard = !string.IsNullOrEmpty(cci.CardNumber) ? cci.CardNumber.SubstringForgiving(cci.CardNumber.Length - 4, 4) : null;
                tpl.NameOnCard = cci.NameOnCard;
                tpl.NameOnAccount = null;
                tpl.BankName = null;
                tpl.TypeOfAccount = null;
            }
            else if (po.OnlinePaymentType == "eCheck" && paymentObject is eCheckInfo)
            {
                eCheckInfo eci = paymentObject as eCheckInfo;
                tpl.LastFourOnCard = null;
                tpl.NameOnCard = null;
                tpl.NameOnAccount = eci.NameOnAccount;
                tpl.BankName = eci.BankName;
                tpl.TypeOfAccount = eci.AccountType;
            }
            return tpl;
        }

        public DonationRecurTemplate ApplyOfflinePaymentChangesToRecur(DonationRecurTemplate tpl)
        {
            PaymentOptionsShape po = this.PaymentOptions;
            tpl.NameOnAccount = null;
            tpl.BankName = null;
            tpl.TypeOfAccount = null;
            tpl.LastFourOnCard = null;
            tpl.NameOnCard = null;
            // Setting the flag first makes the offline gate in SerializePaymentOptionsForOffline
            // pass whatever PaymentMode holds. OfflinePaymentInfo is then null only when
            // PaymentOptions or its payment object is null. This also changes this shape, not just
            // tpl.
            this.OfflinePayments = true;
            string jsonPaymentOptions = SerializePaymentOptionsForOffline();
            tpl.OfflinePaymentInfo = jsonPaymentOptions;
            tpl.OfflinePayments = true;
            tpl.AutomaticExternalPayments = this.AutomaticExternalPayments;
            return tpl;
        }

    }
}
