using System;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// How a payment is to be made, as the payment options forms (UnifiedPaymentItemsView) fill
    /// it in. PaymentMode is "AuthorizeNet" (online: OnlinePaymentType "Credit Card", "eCheck" or a
    /// saved method through ExternalPaymentProfileID) or "Offline" (OfflinePaymentType: check,
    /// cash, other, offline card or eCheck).
    /// </summary>
    public partial class PaymentOptionsShape
    {
        public decimal UnappliedAccountCredit { get; set; }
        public bool UseAccountCredit { get; set; }
        public decimal CreditToUseAmount { get; set; }

        /// <summary>
        /// Unset, it follows OnlinePaymentType as the payment forms' reaction sets it: a card, eCheck
        /// or saved method is "AuthorizeNet" (the public online-only form sends only OnlinePaymentType).
        /// </summary>
        public string PaymentMode
        {
            get { return _PaymentMode ?? (OnlinePaymentType == "Credit Card" || OnlinePaymentType == "eCheck" || OnlinePaymentType == "Saved Payment Method" ? "AuthorizeNet" : null); }
            set { _PaymentMode = value; }
        }
        string _PaymentMode;
        public string OfflinePaymentType { get; set; }
        public string OnlinePaymentType { get; set; }

        public string eCheckBankName { get; set; }
        public string eCheckTypeOfAccount { get; set; }
        public string eCheckNameOnAccount { get; set; }
        public string eCheckRoutingNumber { get; set; }
        public string eCheckRoutingNumberVerify { get; set; }
        public string eCheckAccountNumber { get; set; }
        public string eCheckAccountNumberVerify { get; set; }

        public string OfflineNameOnCard { get; set; }
        public string OfflineLastFourOnCreditCard { get; set; }
        public string CheckNumber { get; set; }
        public string NameOnCheck { get; set; }
        public string OtherType { get; set; }
        public string OtherName { get; set; }
        public string OtherAccountNumber { get; set; }
        public string OtherNote { get; set; }
        public string GivenByName { get; set; }
        public string TakenByName { get; set; }
        public string TransactionId { get; set; }

        public string CardNumber { get; set; }
        public string NameOnCard { get; set; }
        public string CVV2 { get; set; }
        public int? ExpiryMonth { get; set; }
        public int? ExpiryYear { get; set; }
        public string AVSLevel { get; set; }

        public string BillingCountryCode { get; set; }
        public string BillingAddressLine1 { get; set; }
        /// <summary>
        /// The same value as BillingAddressLine1.
        /// </summary>
        public string BillingAddressLine { get { return BillingAddressLine1; } set { BillingAddressLine1 = value; } }
        public string BillingCity { get; set; }
        public string BillingRegion { get; set; }
        public string BillingPostalCode { get; set; }
        public bool BillingSameAsMailing { get; set; }

        public Guid? ExternalPaymentProfileID { get; set; }
        public string ExternalPaymentProfileTitle { get; set; }
        public string PaymentProfileID { get; set; }
        public string CustomerProfileID { get; set; }
        public bool SavePaymentMethodForLater { get; set; }
        public string Nickname { get; set; }
        public bool AutoPayment { get; set; }
        public Guid? PaymentPlanPolicyID { get; set; }

        /// <summary>The ways of paying offered on the form (label and value).</summary>
        public System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem> PaymentModeOptions { get; set; }
        /// <summary>Hides the "save this payment method" choice.</summary>
        public bool DisableSavePaymentMethodForLater { get; set; }
        /// <summary>The part of the account credit used toward this payment.</summary>
        public decimal CreditThatWasApplied { get; set; }
        public System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem> PaymentTypesAvailable { get; set; }
        public string PayByCheckText { get; set; }
        public string BillingAddressLine2 { get; set; }
        public Guid? PaymentPlanID { get; set; }
        public bool HasPaymentPlan { get; set; }

        /// <summary>Processing fees of the payment policy per way of paying, with their summaries.</summary>
        public decimal CreditCardFlatFee { get; set; }
        public decimal CreditCardPercentage { get; set; }
        public decimal CreditCardPercentageAmount { get; set; }
        public string CCFeeSummary { get; set; }
        public decimal ACHFlatFee { get; set; }
        public decimal ACHPercentage { get; set; }
        public decimal ACHPercentageAmount { get; set; }
        public string ACHFeeSummary { get; set; }
        public decimal OfflineFlatFee { get; set; }
        public decimal OfflinePercentage { get; set; }
        public decimal OfflinePercentageAmount { get; set; }
        public string OfflineFeeSummary { get; set; }

        /// <summary>
        /// Presets the way of paying from a recurring donation: offline when it is paid offline,
        /// else the card or the bank account (eCheck) it is charged to.
        /// </summary>
        public void ApplyDonationRecurTemplate(DonationRecurTemplate drt)
        {
            if (drt == null) return;
            if (drt.OfflinePayments)
            {
                PaymentMode = "Offline";
                OtherNote = drt.OfflinePaymentInfo;
            }
            else if (!String.IsNullOrEmpty(drt.LastFourOnCard))
            {
                PaymentMode = "AuthorizeNet";
                OnlinePaymentType = "Credit Card";
                NameOnCard = drt.NameOnCard;
            }
            else if (!String.IsNullOrEmpty(drt.NameOnAccount))
            {
                PaymentMode = "AuthorizeNet";
                OnlinePaymentType = "eCheck";
                eCheckNameOnAccount = drt.NameOnAccount;
                eCheckBankName = drt.BankName;
                eCheckTypeOfAccount = drt.TypeOfAccount;
            }
        }

        bool IsOnline { get { return PaymentMode == "AuthorizeNet"; } }
        bool IsOnlineCard { get { return IsOnline && OnlinePaymentType == "Credit Card"; } }
        bool IsOnlineECheck { get { return IsOnline && OnlinePaymentType == "eCheck"; } }

        /// <summary>
        /// The fields the chosen way of paying needs: card number, name, CVV2 and expiry for a
        /// card; bank, account type, name, and routing and account numbers that match their
        /// verify fields for an eCheck; the offline payment type offline.
        /// </summary>
        public ValidationResultCollection Validate()
        {
            var ret = ValidationResultCollection.Success;

            if (string.IsNullOrEmpty(PaymentMode))
            {
                ret.AddResult("PaymentMode", "Select how to pay");
                return ret;
            }

            if (IsOnlineCard)
            {
                if (string.IsNullOrEmpty(CardNumber)) ret.AddResult("CardNumber", "Card number is required");
                if (string.IsNullOrEmpty(NameOnCard)) ret.AddResult("NameOnCard", "Name on card is required");
                if (string.IsNullOrEmpty(CVV2)) ret.AddResult("CVV2", "CVV2 is required");
                if (!ExpiryMonth.HasValue) ret.AddResult("ExpiryMonth", "Expiration month is required");
                if (!ExpiryYear.HasValue) ret.AddResult("ExpiryYear", "Expiration year is required");
            }
            else if (IsOnlineECheck)
            {
                if (string.IsNullOrEmpty(eCheckBankName)) ret.AddResult("eCheckBankName", "Bank name is required");
                if (string.IsNullOrEmpty(eCheckTypeOfAccount)) ret.AddResult("eCheckTypeOfAccount", "Type of account is required");
                if (string.IsNullOrEmpty(eCheckNameOnAccount)) ret.AddResult("eCheckNameOnAccount", "Name on account is required");
                if (string.IsNullOrEmpty(eCheckRoutingNumber)) ret.AddResult("eCheckRoutingNumber", "Routing number is required");
                else if (eCheckRoutingNumber != eCheckRoutingNumberVerify) ret.AddResult("eCheckRoutingNumberVerify", "The routing numbers do not match");
                if (string.IsNullOrEmpty(eCheckAccountNumber)) ret.AddResult("eCheckAccountNumber", "Account number is required");
                else if (eCheckAccountNumber != eCheckAccountNumberVerify) ret.AddResult("eCheckAccountNumberVerify", "The account numbers do not match");
            }
            else if (PaymentMode == "Offline")
            {
                if (string.IsNullOrEmpty(OfflinePaymentType)) ret.AddResult("OfflinePaymentType", "Select the type of payment");
            }

            return ret;
        }

        /// <summary>
        /// What the payment is made with: a CreditCardInfo or eCheckInfo online; offline, the
        /// payment type of the offline payment (check, cash, card or other, as
        /// DonationRecurTemplate.App.GetPaymentObjectForOffline reads it). Null when nothing is chosen.
        /// </summary>
        public object GetPaymentObject()
        {
            if (IsOnlineCard)
                return new CreditCardInfo { NameOnCard = NameOnCard, CardNumber = CardNumber, CVV2 = CVV2, ExpiryMonth = ExpiryMonth, ExpiryYear = ExpiryYear };
            if (IsOnlineECheck)
                return new eCheckInfo { RoutingNumber = eCheckRoutingNumber, AccountNumber = eCheckAccountNumber, AccountType = eCheckTypeOfAccount, NameOnAccount = eCheckNameOnAccount, BankName = eCheckBankName };
            if (PaymentMode == "Offline" && !string.IsNullOrEmpty(OfflinePaymentType))
            {
                if (OfflinePaymentType.Contains("Check"))
                    return new PaymentTypeCheck { CheckNumber = CheckNumber, NameOnCheck = NameOnCheck };
                if (OfflinePaymentType.Contains("Cash"))
                    return new PaymentTypeCash { GivenByName = GivenByName, TakenByName = TakenByName };
                if (OfflinePaymentType.Contains("Credit Card"))
                    return new PaymentTypeCreditCard { LastFour = OfflineLastFourOnCreditCard, NameOnCard = OfflineNameOnCard };
                return new PaymentTypeOther { OtherPaymentType = OtherType, AccountNumber = OtherAccountNumber, Name = OtherName, Note = OtherNote };
            }
            return null;
        }

        /// <summary>
        /// The card to charge when paying online by card, else null.
        /// </summary>
        public PaymentTypeCreditCard.Full AsPaymentTypeCreditCardFull
        {
            get
            {
                if (!IsOnlineCard) return null;
                var names = DeriveBillingFirstAndLast();
                return new PaymentTypeCreditCard.Full
                {
                    NameOnCard = NameOnCard,
                    CardNumber = CardNumber,
                    CVV2 = CVV2,
                    ExpiryMonth = ExpiryMonth,
                    ExpiryYear = ExpiryYear,
                    LastFour = !string.IsNullOrEmpty(CardNumber) && CardNumber.Length >= 4 ? CardNumber.Substring(CardNumber.Length - 4) : CardNumber,
                    FirstName = names.Item1,
                    LastName = names.Item2,
                    BillingAddress1 = BillingAddressLine1,
                    BillingCity = BillingCity,
                    BillingRegion = BillingRegion,
                    BillingPostalCode = BillingPostalCode,
                    BillingCountryCode = BillingCountryCode
                };
            }
        }

        /// <summary>
        /// The bank account to debit when paying online by eCheck, else null.
        /// </summary>
        public PaymentTypeAch.Full AsOnlineECheck
        {
            get
            {
                if (!IsOnlineECheck) return null;
                return new PaymentTypeAch.Full
                {
                    BankName = eCheckBankName,
                    AccountType = eCheckTypeOfAccount,
                    NameOnAccount = eCheckNameOnAccount,
                    RoutingNumber = eCheckRoutingNumber,
                    AccountNumber = eCheckAccountNumber
                };
            }
        }

        /// <summary>
        /// The saved payment method to charge when paying online with one, else null.
        /// </summary>
        public PaymentTypeExternal.Full AsPaymentTypeExternalFull
        {
            get
            {
                if (!IsOnline || !ExternalPaymentProfileID.HasValue) return null;
                return new PaymentTypeExternal.Full
                {
                    ExternalPaymentProfileID = ExternalPaymentProfileID.Value,
                    ExternalPaymentProfileTitle = ExternalPaymentProfileTitle,
                    PaymentProfileID = PaymentProfileID,
                    CustomerProfileID = CustomerProfileID
                };
            }
        }

        /// <summary>
        /// First and last name from the name on the card (or, for an eCheck, on the account): the
        /// first word, then the rest. Empty strings when no name was given.
        /// </summary>
        public Tuple<string, string> DeriveBillingFirstAndLast()
        {
            string name = (IsOnlineECheck ? eCheckNameOnAccount : NameOnCard) ?? "";
            name = name.Trim();
            int space = name.IndexOf(' ');
            if (space < 0)
                return Tuple.Create(name, "");
            return Tuple.Create(name.Substring(0, space), name.Substring(space + 1).Trim());
        }
    }
}
