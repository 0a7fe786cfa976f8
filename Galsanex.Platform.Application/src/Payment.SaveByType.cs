/*
 * Saves a payment together with one method-specific detail row (eCheck, stored customer profile,
 * card, cash or other) inside a read-committed TransactionScope. The eCheck and profile saves, and
 * the card saves when Authorize.Net is configured, also authorize the amount without capturing it.
 * Each save updates the payment first, then copies its PaymentID onto the detail row, then calls
 * the gateway where one is used. The scope is completed only when every step succeeded, so a
 * failure at any point leaves neither row written. A successful authorization fills an out
 * FinalizeAuthNetTransactionPayload, which FinalizeAuthnetTransaction later captures or
 * VoidAuthnetTransaction releases; both of those log their outcome.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using System.Transactions;
using Galsanex.Common.AuthNet.Lib;

namespace Galsanex.Platform.Application
{
	public partial class Payment : GalsanexPlatformObject<Payment, tw_Payment>, IFilterable
    {
		public partial class App : GalsanexCrudApplicationLogic<Payment, tw_Payment, Payment.Full, Guid, Payment.App>
        {
            /// <summary>
            /// Saves the payment and its eCheck record, then authorizes the amount without
            /// capturing it. The rows commit only when the authorization succeeds. On success the
            /// out payload carries what FinalizeAuthnetTransaction needs to capture the
            /// authorization, or VoidAuthnetTransaction needs to release it.
            /// </summary>
            public static ValidationResultCollection SaveWithAchAuthorizeOnly(Payment payment, PaymentTypeAch.Full ach, Guid OwnerID, string InvoiceNumber, out FinalizeAuthNetTransactionPayload FinalizePayload, string Description)
            {
                FinalizePayload = null;
                     // The configuration and null checks throw rather than return a result, and
                     // run before the transaction opens.
                     if (!AuthNetConfig.HasAuthorizeNET)
            {
                throw new Exception("eCheck Payments cannot be made (Authorize.Net is not setup).");
            }
                if (payment == null) throw new Exception("Cannot save a payment when the payment is NULL!");
                if (ach == null) throw new Exception("Cannot save a payment with eCheck when the ACH record is NULL!");

                // Starts as a success result. Each blank field below adds a result keyed by that
                // field's name, so a record missing both routing and account numbers comes back
                // with two messages, each tied to its input.
                var results = ValidationResultCollection.Success;
                if (string.IsNullOrEmpty(ach.RoutingNumber)) results.AddResult("RoutingNumber", "Please provide a routing number.");
                if (string.IsNullOrEmpty(ach.AccountNumber)) results.AddResult("AccountNumber", "Please provide an account number.");
                if (string.IsNullOrEmpty(ach.BankName)) results.AddResult("BankName", "Please provide the name of the bank for this account.");
                if (string.IsNullOrEmpty(ach.NameOnAccount)) results.AddResult("NameOnAccount", "Please provide the name of the person on this account.");
                if (string.IsNullOrEmpty(ach.AccountType)) results.AddResult("AccountType", "Please indicate the type of account.");
                // All missing eCheck fields are reported together before anything is written.
                if (!results.WasSuccessful) return results;

                try
                {
                    // The scope opens only after the field checks, so a record with missing fields
                    // touches no data at all.
                    using (var ts = TransactionHelper.NewReadCommitted())
                    {
                        #region because ach references payment, we have to verify the payment is created first.
                        // The payment is written first. Its PaymentID is copied onto the ACH row
                        // only after this update reports success.
                        results += App.Update(payment);
                        if (results.WasSuccessful)
                        {
							// A new key is generated on every call, replacing any PaymentTypeAchID
							// the record arrived with.
							ach.PaymentTypeAchID = Guid.NewGuid();
                            ach.PaymentID = payment.PaymentID;
                            results += PaymentTypeAch.App.Update(ach);
                            if (results.WasSuccessful == false) return results;
                        }
                        // This second check covers a failed payment update, where the block above
                        // is skipped entirely.
                        if (results.WasSuccessful == false) return results;
                        #endregion

                        #region setup transaction data.
                        // Only the invoice number, email and phone go into the transaction data.
                        // The account holder's name and bank details travel as separate arguments
                        // to the authorization.
                        var td = new TransactionData { InvoiceNumber = InvoiceNumber };

                        // Email and phone are optional; the owner's defaults are sent only when
                        // present.
                        var email = EmailAddress.App.GetDefaultForParent(OwnerID);
                        if (email != null) td.EmailAddress = email.Email;

                        var phone = PhoneNumberJoin.App.GetDefaultForParent(OwnerID);
                        if (phone != null) td.PhoneNumber = phone.Number;
                        #endregion

                        #region We now have name and address, lets do our authorization.
                        // Both strings are passed by ref and filled by the gateway call: TxId with
                        // the transaction to capture or void later, AuthnetError with any failure
                        // text.
                        var AuthnetError = "";
                        var TxId = "";
                        if (string.IsNullOrEmpty(Description))
                            Description = string.Format("Payment run thru {0}. Invoice Number: {1}", RebrandingConfig.SystemName, InvoiceNumber);
                        // payment.Amount.Value throws when Amount is null; the catch below turns
                        // that into an exception result.
                        var ret = AchActions.Authorize(
                                               ach.BankName,
                                               ach.AccountType,
                                               ach.NameOnAccount,
                                               ach.RoutingNumber,
                                               ach.AccountNumber,
                                               payment.Amount,
                                               Description,
                                               td,
                                               ref TxId,
                                               ref AuthnetError
                                            );
                        // A non-empty error message is what marks the authorization as failed.
                        if (string.IsNullOrEmpty(AuthnetError) == false)
                        {
                            // The gateway's message is filed under AccountNumber, so it is
                            // reported against the account number field.
                            results.AddResult("AccountNumber", AuthnetError);
                            return results;
                        }
						
						// The payload is built only after a clean authorization; every earlier
						// exit leaves it null, as set at the top.
						FinalizePayload = new FinalizeAuthNetTransactionPayload
                        {
                            TransactionId = TxId,
                            Ach = ach,
                            TxData = td,
                            Amount = payment.Amount
                        };

                        // Leaving the using block without Complete rolls back both rows, so every
                        // early return above, a gateway error included, leaves no payment saved.
                        if (results.WasSuccessful) ts.Complete();
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    // The exception message replaces any earlier results; the card saves append it
                    // instead.
                    results = ValidationResultCollection.CreateException(ex.Message);
                }
					
                // A success result here means the rows were committed and FinalizePayload holds
                // the authorization to capture or void.
                return results;
            }
            /// <summary>
            /// Same flow as the eCheck save, but the amount is authorized against a stored customer
            /// payment profile instead of bank details. UseJalmeVoAuthnet on the External record
            /// picks which pair of profile IDs, and which account, the authorization goes to. The
            /// configuration and null checks throw; a missing ExternalPaymentProfileID comes back
            /// as a result.
            /// </summary>
            public static ValidationResultCollection SaveWithExternalAuthorizeOnly(Payment payment, PaymentTypeExternal.Full External, out FinalizeAuthNetTransactionPayload FinalizePayload, string InvoiceNumber, string Description)
            {
                FinalizePayload = null;
                     if (!AuthNetConfig.HasAuthorizeNET)
            {
                throw new Exception("eCheck Payments cannot be made (Authorize.Net is not setup).");
            }
                if (payment == null) throw new Exception("Cannot save a payment when the payment is NULL!");
                if (External == null) throw new Exception("Cannot save a payment with eCheck when the ACH record is NULL!");

                var results = ValidationResultCollection.Success;
                // Guid.Empty stands for no profile chosen.
                if (External.ExternalPaymentProfileID == Guid.Empty) results.AddResult("Payment Profile", "Please provide an External Payment Profile");
                // Returning here happens before the scope opens, so an empty profile key writes
                // nothing.
                if (!results.WasSuccessful) return results;

                try
                {
                    using (var ts = TransactionHelper.NewReadCommitted())
                    {
                        #region because ach references payment, we have to verify the payment is created first.
                        results += App.Update(payment);
                        if (results.WasSuccessful)
                        {
							// A fresh key on every call, as in the eCheck save, with the payment's
							// key copied only after the payment saved.
							External.PaymentTypeExternalID = Guid.NewGuid();
                            External.PaymentID = payment.PaymentID;
                            results += PaymentTypeExternal.App.Update(External);
                            if (results.WasSuccessful == false) return results;
                        }
                        // Catches a failed payment update, for which the block above never runs.
                        if (results.WasSuccessful == false) return results;
                        #endregion

                        var AuthnetError = "";
                        var TxId = "";

                        // Declared without a value because each branch of the if below assigns it.
                        string AuthorizationCode;
                        // The profile IDs and the account flag must belong to the same account.
                        // The flag is also stored in the payload so finalize and void reach that
                        // account.
                        if (External.UseJalmeVoAuthnet)
                            AuthorizationCode = CustomerProfileActions.AuthorizePaymentToCustomerProfile(
                                                External.JalmeVoCustomerProfileID,
                                                External.JalmeVoPaymentProfileID,
                                                payment.Amount,
                                                ref TxId, ref AuthnetError,
                                                Description,
                                                InvoiceNumber,
                                                true);
                        else
                            AuthorizationCode = CustomerProfileActions.AuthorizePaymentToCustomerProfile(
                                                External.CustomerProfileID,
                                                External.PaymentProfileID,
                                                payment.Amount,
                                                ref TxId, ref AuthnetError,
                                                Description,
                                                InvoiceNumber,
                                                false);
                        // As with eCheck, only the error text decides failure, and returning
                        // before Complete rolls back both rows.
                        if (string.IsNullOrEmpty(AuthnetError) == false)
                        {
                            results.AddResult("AccountNumber", AuthnetError);
                            return results;
                        }

                        // The authorization code is handed back with the transaction ID.
                        FinalizePayload = new FinalizeAuthNetTransactionPayload
                        {
                            TransactionId = TxId,
                            External = External,
                            Amount = payment.Amount,
                            UseJalmeVoAuthnet = External.UseJalmeVoAuthnet,
                            AuthorizationCode = AuthorizationCode
                        };

                        // Completing comes last, after the payload exists, so a committed save
                        // always has an authorization to finalize or void.
                        if (results.WasSuccessful) ts.Complete();
                    }
                }
                catch (Exception ex)
                {
                    results = ValidationResultCollection.CreateException(ex.Message);
                }

                return results;
            }
            /// <summary>
            /// Releases an authorization that will not be captured. A null payload does nothing and
            /// returns success, but is still logged.
            /// </summary>
            public static ValidationResultCollection VoidAuthnetTransaction(FinalizeAuthNetTransactionPayload payload)
            {
                // Starts as success, so a null payload, or a void the gateway accepts, returns
                // success.
                ValidationResultCollection result = ValidationResultCollection.Success;

                if (payload != null)
                {
                    // Card and eCheck payloads send null profile IDs; an External payload sends
                    // the profile pair from the account chosen at authorization.
                    bool voided = Actions.VoidAuth(payload.TransactionId, payload.External == null ? null :  payload.UseJalmeVoAuthnet ? payload.External.JalmeVoCustomerProfileID : payload.External.CustomerProfileID, payload.External == null ? null : payload.UseJalmeVoAuthnet ? payload.External.JalmeVoPaymentProfileID : payload.External.PaymentProfileID, payload.UseJalmeVoAuthnet);

                    // A refused void adds an error with an empty key, so it is not tied to any
                    // input field.
                    if (voided == false) result.AddResult("", "Error while trying to void payload");
                }

                // Logging runs whatever the outcome. With a null payload the text reads "Authnet
                // Transaction () Voided", since concatenating a null string adds nothing.
                SystemLog.App.LogResults("Authnet Transaction ("+ (payload == null ? null : payload.TransactionId) + ") Voided", result);
                return result;
            }
            /// <summary>
            /// Returns the most recently created payment applied to the invoice, or null when none
            /// is. FirstOrDefault runs the query inside the using block, before the context is
            /// disposed.
            /// </summary>
            public static Full GetLatestAppliedToInvoice(Guid InvoiceID)
            {
                // A fresh context is made for this one query; the using block disposes it on
                // return.
                using(var dc = NewDataContext)
                {
                    // The join keeps only payments that have an application row for this invoice,
                    // and sorting by Created descending puts the newest first.
                    var q = from p in App.search_query(dc)
                            join ap in dc.tw_PaymentAppliedToInvoices on p.PaymentID equals ap.PaymentID
                            where ap.InvoiceID == InvoiceID
                            orderby p.Created descending
                            select p;

                    return q.FirstOrDefault();
                }
            }
            /// <summary>
            /// Captures an authorization made by one of the AuthorizeOnly saves. Card wins over
            /// Ach, and Ach over External, so a payload should carry only one of them. A null
            /// payload throws at the first check; gateway errors and exceptions come back as
            /// results and are always logged.
            /// </summary>
            public static ValidationResultCollection FinalizeAuthnetTransaction(FinalizeAuthNetTransactionPayload payload)
            {
                // This guard throws outside the try, so it reaches the caller instead of becoming
                // a result.
                if (payload.Card == null && payload.Ach == null && payload.External == null)  throw new Exception("Cannot finalize a payment when Card, Ach, and External are NULL!");

                // Starts as success. A gateway error or an exception below is added to it rather
                // than replacing it.
                ValidationResultCollection result = ValidationResultCollection.Success;

                // Every gateway call sits inside this try, so a thrown error still reaches the log
                // below.
                try
                {
                    string AuthnetError = null;
                    
                    if (payload.Card != null)
                    {
						// The card's CVV2 from the payload is sent again with the capture.
						Actions.PriorAuthCapture(payload.TransactionId, payload.Amount, payload.Card.CVV2, "Payment run thru " + RebrandingConfig.SystemName, payload.TxData, ref AuthnetError);

                    }
                    else if(payload.Ach != null)
                    {
                        // The eCheck capture reuses the transaction data stored at authorization
                        // but sends no CVV2 and no account details.
                        AchActions.PriorAuthCapture(payload.TransactionId, payload.Amount, "eCheck thru " + RebrandingConfig.SystemName, payload.TxData, ref AuthnetError);
                    }
                    else if(payload.External != null)
                    {
                        // Passes the same account flag used at authorization, so the capture goes
                        // to the account that holds the authorization.
                        CustomerProfileActions.Finalize(payload.TransactionId, payload.Amount, ref AuthnetError, payload.UseJalmeVoAuthnet);
                    }
                    
                    // Any gateway error message marks the capture as failed, even without an
                    // exception.
                    if (string.IsNullOrEmpty(AuthnetError) == false)
                    {
                        // The gateway message is filed under the PaymentError key.
                        result.AddResult("PaymentError", AuthnetError);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is added to result, unlike the save methods, which swap in a
                    // fresh exception result.
                    result.Add(ex);
                }

                // Logged on every path that gets past the guard, gateway errors and caught
                // exceptions included.
                SystemLog.App.LogResults("Authnet Transaction (" + payload.TransactionId + ") Captured/Finalized", result);
                return result;
            }
            /// <summary>
            /// Authorizes a card payment using the email and phone passed in. A null payment or
            /// card is reported in the result rather than thrown, unlike the overload that looks
            /// details up by owner.
            /// </summary>
            public static ValidationResultCollection SaveWithCardAuthorizeOnly(Payment payment, PaymentTypeCreditCard.Full card, string EmailAddress, string PhoneNumber, string InvoiceNumber, out FinalizeAuthNetTransactionPayload FinalizePayload, string Description)
            {
                var result = ValidationResultCollection.Success;
                FinalizePayload = null;

                if (payment == null)
                {
                    // An empty key means the message is not attached to a particular field.
                    result.AddResult("", "Cannot save a payment when the payment is NULL!");
                }
                if (card == null)
                {
                    result.AddResult("", "Cannot save a payment with Card when the card is NULL!");
                }

                // Both null checks run before this, so when both arguments are null the result
                // carries both messages and nothing is attempted.
                if (result.WasSuccessful)
                {
                    // The try wraps the whole save, so an exception from the database, from the
                    // gateway call or from the scope committing becomes a result.
                    try
                    {
                        // A card with its last four digits but no number was processed outside
                        // this system; it is saved but never sent to the gateway.
                        bool IsAnExternalProcessedCard = !string.IsNullOrEmpty(card.LastFour) && string.IsNullOrEmpty(card.CardNumber);

                        using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                        {
                            // The payment is saved first; the card row needs the key it ends up
                            // with.
                            result += App.Update(payment);
                            if (result.WasSuccessful == false) return result;

                            if (result.WasSuccessful)
                            {
                                #region handle CardNumber
                                // LastFour is taken from the full number: 1234567890 gives 7890,
                                // and a number shorter than four digits, such as 12, is kept
                                // whole. The external-card flag was computed before this, from the
                                // LastFour the caller passed.
                                if (!string.IsNullOrEmpty(card.CardNumber))
                                    card.LastFour = (card.CardNumber.Length < 4) ? card.CardNumber : card.CardNumber.Substring(card.CardNumber.Length - 4, 4);
                                #endregion
								
                                card.PaymentID = payment.PaymentID;
                                
								// A failed card save returns without Complete, so the payment
								// update is rolled back with it.
								result += PaymentTypeCreditCard.App.Update(card);
								if (result.WasSuccessful == false) return result;
                            }

                            // When Authorize.Net is not configured, or the card was processed
                            // externally, only the rows are saved and committed. FinalizePayload
                            // then stays null, meaning nothing to capture.
                            if (AuthNetConfig.HasAuthorizeNET && !IsAnExternalProcessedCard)
                            {
                                // The gateway gets "Unknown" in place of a missing name.
                                var firstname = !string.IsNullOrEmpty(card.FirstName) ? card.FirstName : "Unknown";
                                var lastname = !string.IsNullOrEmpty(card.LastName) ? card.LastName : "Unknown";

                                #region So the profile doesn't have a billing address attached, lets get the defaults, and apply them to the transaction

                                // Names and invoice number go in first; billing address, email and
                                // phone are added below depending on the AVS level and what was
                                // supplied.
                                var td = new TransactionData { FirstName = firstname, LastName = lastname, InvoiceNumber = InvoiceNumber };

                                #region setting billing data
                                // With the AVS level at "address" a billing street line is
                                // required; "zipcode" requires only the postal code; any other
                                // level sends no billing address.
                                if (AuthNetConfig.AVSLevel == "address")
                                {
                                    if (!string.IsNullOrEmpty(card.BillingAddress1))
                                    {
                                        // The card holds a single street line, so the second
                                        // address line is sent as null.
                                        td.ApplyAddress(card.BillingAddress1, null, card.BillingCity, card.BillingRegion, card.BillingPostalCode, card.BillingCountryCode, firstname, lastname);
                                    }
                                    else
                                    {
                                        // This overload has no fallback for a missing street line:
                                        // the save stops and, since Complete is skipped, the
                                        // payment and card rows are rolled back.
                                        result.AddResult("", "No Address Specified");
                                        return result;
                                    }
                                }
                                else if (AuthNetConfig.AVSLevel == "zipcode")
                                {
                                    if (!string.IsNullOrEmpty(card.BillingPostalCode))
                                    {
                                        // At the zipcode level only the postal code is sent, with
                                        // no street, city or region.
                                        td.PostalCode = card.BillingPostalCode;
                                    }
                                    else
                                    {
                                        // The message is keyed to BillingPostalCode; returning
                                        // here also rolls back both rows.
                                        result.AddResult("BillingPostalCode", "Please provide a Billing Zip Code.");
                                        return result;
                                    }
                                }
                                #endregion

                                // Empty email or phone strings are left out of the transaction
                                // data.
                                if (!string.IsNullOrEmpty(EmailAddress))
                                {
                                    td.EmailAddress = EmailAddress;
                                }
                                if (!string.IsNullOrEmpty(PhoneNumber))
                                {
                                    td.PhoneNumber = PhoneNumber;
                                }
                                #endregion

                                #region We now have name and address, lets do our authorization.
                                var AuthnetError = "";
                                var TxId = "";
                                if (string.IsNullOrEmpty(Description))
                                {
                                    // With no names on the card this reads "Payment run thru" plus
                                    // the system name plus "for Unknown Unknown".
                                    Description = "Payment run thru " + RebrandingConfig.SystemName + " for " + firstname + " " + lastname;
                                }

                                // The expiry sent is built by AuthNetConfig.BuildDate from the
                                // card's month and year, and CVV2 goes with the authorization.
                                var res = Actions.Authorize(
                                                       card.CardNumber,
                                                       AuthNetConfig.BuildDate(card.ExpiryMonth, card.ExpiryYear),
                                                       payment.Amount,
                                                       card.CVV2,
                                                       Description,
                                                       td,
                                                       ref TxId,
                                                       ref AuthnetError
                                                    );

                                if (string.IsNullOrEmpty(AuthnetError) == false)
                                {
                                    // Gateway errors are filed under CardNumber, so a decline
                                    // shows against the card number field.
                                    result.AddResult("CardNumber", AuthnetError);
                                    return result;
                                }
                                // The payload keeps the card and the transaction data built above,
                                // which FinalizeAuthnetTransaction reuses at capture time.
                                FinalizePayload = new FinalizeAuthNetTransactionPayload
                                {
                                    TransactionId = TxId,
                                    Card = card,
                                    TxData = td,
                                    Amount = payment.Amount
                                };
                            }

                            if (result.WasSuccessful)
                            {
                                // Completing here keeps the rows only once any required
                                // authorization has gone through.
                                ts.Complete();
                            }
                            else
                            {
                                // Clears the payload so a failed save never hands back an
                                // authorization to capture.
                                FinalizePayload = null;
                            }
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        result += ValidationResultCollection.CreateException(ex.Message);
                    }
                }

                return result;
            }
            /// <summary>
            /// Same flow as the overload above, but names, email, phone and a fallback address come
            /// from the owner's records.
            /// </summary>
            public static ValidationResultCollection SaveWithCardAuthorizeOnly(Payment payment, PaymentTypeCreditCard.Full card, Guid OwnerID, string InvoiceNumber, out FinalizeAuthNetTransactionPayload FinalizePayload, string Description)
            {
                FinalizePayload = null;

                if (payment == null) throw new Exception("Cannot save a payment when the payment is NULL!");
                if (card == null) throw new Exception("Cannot save a payment with Card when the card is NULL!");

                var results = ValidationResultCollection.Success;
                try
                {
                    // Computed before LastFour is filled from CardNumber below, so it reflects the
                    // card as passed in.
                    bool IsAnExternalProcessedCard = !string.IsNullOrEmpty(card.LastFour) && string.IsNullOrEmpty(card.CardNumber);

                    using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                    {
                        results += App.Update(payment);
                        if (results.WasSuccessful == false) return results;

                        #region handle CardNumber processor is off
                        if (results.WasSuccessful)
                        {
							if (!string.IsNullOrEmpty(card.CardNumber))
                            	card.LastFour = (card.CardNumber.Length < 4) ? card.CardNumber : card.CardNumber.Substring(card.CardNumber.Length - 4, 4);
                            card.PaymentID = payment.PaymentID;
                            // Saves the card through the generic base class's static Update, with
                            // the credit card type arguments spelled out.
                            results += Common.Lib.Application.GalsanexCrudApplicationLogic<PaymentTypeCreditCard, tw_PaymentTypeCreditCard, PaymentTypeCreditCard.Full, Guid, PaymentTypeCreditCard.App>.Update(card);
                            if (results.WasSuccessful == false) return results;
                        }
                        #endregion

                        if (AuthNetConfig.HasAuthorizeNET && !IsAnExternalProcessedCard)
                        {
                            #region So the profile doesn't have a billing address attached, lets get the defaults, and apply them to the transaction
                            // These may stay null or empty: this overload has no "Unknown"
                            // fallback, so the gateway can receive empty names when neither the
                            // card nor the owner supplies one.
                            var firstname = card.FirstName;
                            var lastname = card.LastName;

                            // Splits the name on single spaces, so "Jo Ann Lee" gives first name
                            // "Jo" and last name "Ann Lee". A single word leaves the last name as
                            // the card had it.
                            if (string.IsNullOrEmpty(firstname) && !string.IsNullOrEmpty(card.NameOnCard))
                            {
                                var names = card.NameOnCard.Split(' ');
                                firstname = names[0];
                                if (names.Length > 1) lastname = string.Join(" ", names.Skip(1).ToList());
                            }
                            else
                            {
                                // This branch also runs when the card already has a first name, so
                                // a Person record found for the owner replaces both card names. A
                                // Company supplies only the first name, from its title.
                                var p = Person.App.Get(OwnerID);
                                // A Person found for OwnerID replaces both names, even with null
                                // values; only when no Person exists is a Company looked up.
                                if (p != null)
                                {
                                    firstname = p.Firstname;
                                    lastname = p.Lastname;
                                }
                                else
                                {
                                    var c = Company.App.Get(OwnerID);
                                    if (c != null)
                                        firstname = c.Title;
                                }
                            }
                            var td = new TransactionData { FirstName = firstname, LastName = lastname, InvoiceNumber = InvoiceNumber };

                            #region setting billing data
                            // Unlike the overload above, a missing billing street falls back to
                            // the owner's default address. Authorization still proceeds when the
                            // owner has none.
                            if (AuthNetConfig.AVSLevel == "address")
                            {
                                if (!string.IsNullOrEmpty(card.BillingAddress1))
                                {
                                    td.ApplyAddress(card.BillingAddress1, null, card.BillingCity, card.BillingRegion, card.BillingPostalCode, card.BillingCountryCode, firstname, lastname);
                                }
                                else
                                {
                                    var address = AddressJoin.App.GetDefaultForParent(OwnerID);
                                    if (address != null)
                                    {
                                        // The owner's address has a second line, so Address2 is
                                        // sent here, unlike the card's own address.
                                        td.ApplyAddress(address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode, firstname, lastname);
                                    }
                                }
                            }
                            else if (AuthNetConfig.AVSLevel == "zipcode")
                            {
                                if (!string.IsNullOrEmpty(card.BillingPostalCode))
                                {
                                    td.PostalCode = card.BillingPostalCode;
                                }
                                else
                                {
                                    // At the zipcode level the owner's address is not consulted: a
                                    // missing postal code stops the save and rolls back both rows.
                                    results.AddResult("BillingPostalCode", "Please provide a Billing Zip Code.");
                                    return results;
                                }
                            }
                            #endregion


                            // Email and phone come from the owner's default records rather than
                            // from arguments; either may be absent and is then not sent.
                            var email = EmailAddress.App.GetDefaultForParent(OwnerID);
                            if (email != null)
                            {
                                td.EmailAddress = email.Email;
                            }

                            var phone = PhoneNumberJoin.App.GetDefaultForParent(OwnerID);
                            if (phone != null)
                            {
                                td.PhoneNumber = phone.Number;
                            }
                            #endregion

                            #region We now have name and address, lets do our authorization.
                            var AuthnetError = "";
                            var TxId = "";
                            // For example, a card with first name Jo and last name Lee gives
                            // "Payment run thru", the system name, then "for Jo Lee"; empty names
                            // leave blanks in the text.
                            if (string.IsNullOrEmpty(Description))
                                Description = string.Format("Payment run thru {0} for {1} {2}", RebrandingConfig.SystemName, firstname, lastname);

                            var res = Actions.Authorize(
                                                   card.CardNumber,
                                                   AuthNetConfig.BuildDate(card.ExpiryMonth, card.ExpiryYear),
                                                   payment.Amount,
                                                   card.CVV2,
                                                   Description,
                                                   td,
                                                   ref TxId,
                                                   ref AuthnetError
                                                );

                            // As in the other overload, a gateway error is keyed to CardNumber and
                            // returning skips Complete, rolling back both rows.
                            if (string.IsNullOrEmpty(AuthnetError) == false)
                            {
                                results.AddResult("CardNumber", AuthnetError);
                                return results;
                            }
                            #endregion
							
							 FinalizePayload = new FinalizeAuthNetTransactionPayload
                            {
                                TransactionId = TxId,
                                Card = card,
                                TxData = td,
                                Amount = payment.Amount
                            };
                        }

                        if (results.WasSuccessful)
                        {
                            ts.Complete();
                        }
                        else
                        {
                            FinalizePayload = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    results += ValidationResultCollection.CreateException(ex.Message);
                }

                return results;
            }
            /// <summary>
            /// Saves the payment and card records only, with no gateway call, for a card whose
            /// transaction already exists.
            /// </summary>
            public static ValidationResultCollection SaveWithCardExistingTransaction(Payment payment, PaymentTypeCreditCard.Full card, Guid OwnerID, string InvoiceNumber, string Description)
            {
                if (payment == null) throw new Exception("Cannot save a payment when the payment is NULL!");
                if (card == null) throw new Exception("Cannot save a payment with Card when the card is NULL!");

                var results = ValidationResultCollection.Success;
                try
                {
                    bool IsAnExternalProcessedCard = !string.IsNullOrEmpty(card.LastFour) && string.IsNullOrEmpty(card.CardNumber);

                    using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                    {
                        // The payment is saved first, then the card row with the payment's key; no
                        // gateway call is made whatever the card holds.
                        results += App.Update(payment);
                        if (results.WasSuccessful == false) return results;

                        #region handle CardNumber processor is off
                        if (results.WasSuccessful)
                        {
							if (!string.IsNullOrEmpty(card.CardNumber))
                            	card.LastFour = (card.CardNumber.Length < 4) ? card.CardNumber : card.CardNumber.Substring(card.CardNumber.Length - 4, 4);
                            card.PaymentID = payment.PaymentID;
                            // No early return follows this update; the Complete check below is
                            // what keeps a failed card save from committing the payment.
                            results += Common.Lib.Application.GalsanexCrudApplicationLogic<PaymentTypeCreditCard, tw_PaymentTypeCreditCard, PaymentTypeCreditCard.Full, Guid, PaymentTypeCreditCard.App>.Update(card);
                        }
                        #endregion

                        if (results.WasSuccessful) ts.Complete();
                    }
                }
                catch (Exception ex)
                {
                    results += ValidationResultCollection.CreateException(ex.Message);
                }

                return results;
            }
            /// <summary>
            /// Saves the payment and its cash record in one transaction, so either both commit or
            /// neither does.
            /// </summary>
            public static ValidationResultCollection SaveWithCash(Payment payment, PaymentTypeCash cash)
            {
                if (payment == null) throw new Exception("Cannot save a payment when the payment is NULL!");
                if (cash == null) throw new Exception("Cannot save a payment with Cash when the cash is NULL!");

                var results = ValidationResultCollection.Success;

                try
                {
                    // Both updates share this scope, and the cash row is attempted only after the
                    // payment saved.
                    using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                    {
                        results += App.Update(payment);
                        if (results.WasSuccessful)
                        {
							// Null names are stored as empty text rather than null.
							cash.GivenByName = cash.GivenByName ?? "";
							cash.TakenByName = cash.TakenByName ?? "";
							// The key is copied after the payment update succeeded, so the cash
							// row points at the saved payment.
							cash.PaymentID = payment.PaymentID;
                            results += PaymentTypeCash.App.Update(cash);
                        }

                        // A failure in either update leaves the scope uncompleted, so neither row
                        // is written.
                        if (results.WasSuccessful) ts.Complete();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one raised when the scope commits on dispose,
                    // replaces the results with a single exception result.
                    results = ValidationResultCollection.CreateException(ex.Message);
                }

                return results;
            }
            /// <summary>
            /// Saves the payment and its "other" record in one transaction, so either both commit
            /// or neither does.
            /// </summary>
            public static ValidationResultCollection SaveWithOther(Payment payment, PaymentTypeOther other)
            {
                if (payment == null) throw new Exception("Cannot save a payment when the payment is NULL!");
                if (other == null) throw new Exception("Cannot save a payment with Card when the card is NULL!");

                var results = ValidationResultCollection.Success;

                try
                {
                    // Same shape as the cash save: payment first, then the other row with the
                    // payment's key, committed only if both succeed.
                    using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                    {
                        results += App.Update(payment);
						if (results.WasSuccessful)
                        {
                            other.PaymentID = payment.PaymentID;
                            // The Complete check below reads the combined results, so a failure
                            // here also undoes the payment update.
                            results += PaymentTypeOther.App.Update(other);
                        }
                        if (results.WasSuccessful) ts.Complete();
                    }
                }
                catch (Exception ex)
                {
                    // Results gathered so far are discarded in favour of the exception message.
                    results = ValidationResultCollection.CreateException(ex.Message);
                }

                return results;
            }
        }
    }
}
