/*
 * Wraps Authorize.Net customer-profile operations as static methods, each taking a boolean that
 * picks one of two merchant accounts: false for the client account and true for the JalmeVo
 * account. Most methods get a gateway from AuthNetConfig.GetCustomerGateway and make one or more
 * calls through it, while CreateProfileFromTransactionId uses the SDK controller API instead.
 * Methods that create profiles record each new ID in a CustomerProfileTransaction passed by
 * reference, and CancelTransaction later reads those IDs to delete what was created. Charging is
 * split into two steps: AuthorizePaymentToCustomerProfile reports a transaction ID, and Finalize
 * then captures it.
 */
using AuthorizeNet;
using AuthorizeNet.Api.Contracts.V1;
using AuthorizeNet.Api.Controllers;
using AuthorizeNet.Api.Controllers.Bases;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Common.AuthNet.Lib
{
    public class CustomerProfileActions
    {
        public static List<string> CreateProfileFromTransactionId(string TransationId, bool UseJalmeVoAuthnet)
        {
            // The environment and merchant credentials are static members of ApiOperationBase.
            // Setting them here therefore affects every later SDK controller call in the process,
            // not just this request. TestMode selects the sandbox.
            if (AuthNetConfig.TestMode)
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.SANDBOX;
            else
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.PRODUCTION;

            if (UseJalmeVoAuthnet)
            {
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType
                {
                    name = AuthNetConfigJalmeVo.ApiLogin,
                    ItemElementName = ItemChoiceType.transactionKey,
                    Item = AuthNetConfigJalmeVo.TransactionKey
                };
            }
            else
            {
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType
                {
                    name = AuthNetConfig.ApiLogin,
                    ItemElementName = ItemChoiceType.transactionKey,
                    Item = AuthNetConfig.TransactionKey
                };
            }

            customerProfileBaseType customerProfile = new customerProfileBaseType
            {
                merchantCustomerId = "123212",
                email = "sample.customer@mail.example",
                description = "This is a sample customer profile"
            };

            createCustomerProfileFromTransactionRequest request = new createCustomerProfileFromTransactionRequest{ transId = TransationId, customer = customerProfile };

            // Execute sends the request, and GetApiResponse returns the parsed reply, whose
            // customerPaymentProfileIdList becomes the returned list of payment profile IDs.
            createCustomerProfileFromTransactionController controller = new createCustomerProfileFromTransactionController(request);
            controller.Execute();

            createCustomerProfileResponse response = controller.GetApiResponse();
            return response.customerPaymentProfileIdList.ToList();
        }

        /// <summary>
        /// Fetches all profile IDs first, then loads each customer with a separate gateway call, so
        /// the number of requests grows with the number of profiles. The returned emails follow the
        /// order of the IDs.
        /// </summary>
        public static List<string> GetAllCustomers(bool UseJalmeVoAuthnet)
        {
            var output = new List<string>();
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmeVoAuthnet);
            var cIDs = gw.GetCustomerIDs();
            var customers = new List<Customer>();
            foreach (var id in cIDs)
            {
                customers.Add(gw.GetCustomer(id));
            }
            foreach (var customer in customers)
            {
                output.Add(customer.Email);
            }
            return output;
        }

        /// <summary>
        /// Returns the profile exactly as the gateway for the chosen account loads it;
        /// GetCustomerProfile below does the same.
        /// </summary>
        public static AuthorizeNet.Customer GetCustomer(string CustomerProfileID, bool UseJalmeVoAuthnet)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmeVoAuthnet);
            return gw.GetCustomer(CustomerProfileID);
        }


        /// <summary>
        /// Undoes what a profile setup recorded. Payment profiles are deleted before customer
        /// profiles, and within each pair the client account goes before JalmeVo. Each step has its
        /// own try block, so one failed deletion does not stop the rest. The returned text
        /// describes the rollback steps taken. A null transaction, or one with no recorded IDs,
        /// returns an empty string.
        /// </summary>
        public static string CancelTransaction(CustomerProfileTransaction CIM_Transaction)
        {
            var ErrorMessage = "";
            if (CIM_Transaction == null) return ErrorMessage;
            if (!string.IsNullOrEmpty(CIM_Transaction.PaymentProflieID))
            {
                try
                {
                    ErrorMessage = string.Format("Rolling back payment profile on client authnet. ");
                    // Passing false targets the client account; the JalmeVo steps below pass true.
                    RemovePaymentProfile(CIM_Transaction.PaymentProfile_CustomerProfileID, CIM_Transaction.PaymentProflieID, false);
                }
                catch (Exception ex)
                {
                    ErrorMessage = string.Format("Exception Occured: {0}. ", ex.Message);
                }
            }
            if (!string.IsNullOrEmpty(CIM_Transaction.JalmeVoPaymentProfileID))
            {
                try
                {
                    ErrorMessage = string.Format("{0}Rolling back payment profile on JalmeVo authnet. ", ErrorMessage);
                    RemovePaymentProfile(CIM_Transaction.JalmeVoPaymentProfile_CustomerProfileID, CIM_Transaction.JalmeVoPaymentProfileID, true);
                }
                catch (Exception ex)
                {
                    ErrorMessage = string.Format("Exception Occured: {0}. ", ex.Message);
                }
            }
            if (!string.IsNullOrEmpty(CIM_Transaction.CustomerProfileID))
            {
                try
                {
                    ErrorMessage = string.Format("{0}Rolling back customer profile on client authnet. ", ErrorMessage);
                    RemoveProfile(CIM_Transaction.CustomerProfileID, false);
                }
                catch (Exception ex)
                {
                    ErrorMessage = string.Format("Exception Occured: {0}. ", ex.Message);
                }
            }
            if (!string.IsNullOrEmpty(CIM_Transaction.JalmeVoCustomerProfileID))
            {
                try
                {
                    ErrorMessage = string.Format("{0}Rolling back customer profile on JalmeVo authnet. ", ErrorMessage);
                    RemoveProfile(CIM_Transaction.JalmeVoCustomerProfileID, true);
                }
                catch (Exception ex)
                {
                    ErrorMessage = string.Format("Exception Occured: {0}. ", ex.Message);
                }
            }
            return ErrorMessage;
        }

        /// <summary>
        /// Creates the profile on the chosen account and stores its ID in the matching slot of
        /// CIM_Transaction, so CancelTransaction can delete it later.
        /// </summary>
        public static string CreateNewCustomer(ref CustomerProfileTransaction CIM_Transaction, string Email, string Description, string CustomerID, bool UseJalmevoAuthnet, string ClientDomain)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmevoAuthnet);
            var customer = gw.CreateCustomer(Email, Description, CustomerID);
            if (UseJalmevoAuthnet)
            {
                CIM_Transaction.JalmeVoCustomerProfileID = customer.ProfileID;
                Description = Description + " " + ClientDomain;
            }
            else
                CIM_Transaction.CustomerProfileID = customer.ProfileID;
            // Polls for the new profile up to 10 times and stops at the first fetch that returns a
            // customer. Each fetch that throws is added to CIM_Transaction.Result and followed by
            // a 500 ms pause, so the waiting adds up to about 5 seconds at most. The ID is
            // returned whether or not any fetch succeeded.
            for (var i = 0; i < 10; i++)
            {

                Customer cust = null;
                try
                {
                    cust = gw.GetCustomer(customer.ProfileID);
                }
                catch (Exception ex)
                {
                    CIM_Transaction.Result.Add(ex);
                    System.Threading.Thread.Sleep(500);
                }
                if (cust != null)
                {
                    break;
                }
            }
            return customer.ProfileID;
        }

        /// <summary>
        /// Returns the gateway's delete result. Exceptions from the gateway reach the caller, and
        /// CancelTransaction catches them.
        /// </summary>
        public static bool RemoveProfile(string ProfileID, bool UseJalmevoAuthnet)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmevoAuthnet);
            return gw.DeleteCustomer(ProfileID);
        }

        /// <summary>
        /// Deletes only when the customer ID is listed on the account and the loaded customer has a
        /// payment profile with that ID. Otherwise nothing is deleted and true is returned, so a
        /// profile that is already gone counts as removed. Listing every customer ID first adds a
        /// full listing call to each removal.
        /// </summary>
        public static bool RemovePaymentProfile(string CustomerProfileID, string PaymentProfileID, bool UseJalmevoAuthnet)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmevoAuthnet);
            var cust_ids = gw.GetCustomerIDs();
            if (cust_ids.Contains(CustomerProfileID))
            {
                var cust = gw.GetCustomer(CustomerProfileID);
                if (cust != null)
                {
                    if (cust.PaymentProfiles.Where(x => x.ProfileID == PaymentProfileID).Count() > 0)
                    {
                        return gw.DeletePaymentProfile(CustomerProfileID, PaymentProfileID);
                    }
                }
            }
            return true;
        }

        public static AuthorizeNet.Customer GetCustomerProfile(string CustomerProfileID, bool UseJalmevoAuthnet)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmevoAuthnet);
            return gw.GetCustomer(CustomerProfileID);
        }

        /// <summary>
        /// Loads the customer and picks the payment profile with the matching ID. It rewrites that
        /// profile's card code, its expiration and, when Data is given, its billing address, then
        /// sends it back through UpdatePaymentProfile.
        /// </summary>
        public static bool UpdateExistingCard(string CustomerProfileID, string PaymentProfileID, string CVV2, string ExpiryMonth, string ExpiryYear, TransactionData Data = null, bool UseJalmevoAuthnet = false)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmevoAuthnet);
            var cust = gw.GetCustomer(CustomerProfileID);
            var pro = cust.PaymentProfiles.Where(x => x.ProfileID == PaymentProfileID).FirstOrDefault();

            if (Data != null)
                pro.BillingAddress = Data.AsAuthNetAddress();
            
            pro.CardCode = CVV2;
            // The MMYY value is built by hand because the 00 format has no effect on string
            // arguments. Month "3" becomes "03", and the year takes characters 2 and 3, so it
            // needs at least four characters: "2027" gives "27", and the result is "0327".
            pro.CardExpiration = string.Format("{0:00}{1:00}", (ExpiryMonth.Length == 1 ? "0" + ExpiryMonth : ExpiryMonth), ExpiryYear.Substring(2, 2));
            return gw.UpdatePaymentProfile(CustomerProfileID, pro);
        }
    
        public static string AddCreditCardToCustomer(ref CustomerProfileTransaction CIM_Transaction, string CustomerProfileID, string CardNumber, int ExpirationMonth, int ExpirationYear, string CardCode, TransactionData Data, bool UseJalmevoAuthnet)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmevoAuthnet);
            // Dashes and spaces are stripped so that a grouped card number reaches the gateway as
            // digits only.
            CardNumber = CardNumber.Replace("-", "");
            CardNumber = CardNumber.Replace(" ", "");
            // A null Data sends no billing address. The returned payment profile ID is stored
            // together with its customer profile ID in the slot for the chosen account, which
            // gives CancelTransaction both IDs it needs for the deletion.
            string out_str = gw.AddCreditCard(CustomerProfileID, CardNumber, ExpirationMonth, ExpirationYear, CardCode, Data == null ? null : Data.AsAuthNetAddress());
            if (UseJalmevoAuthnet)
            {
                CIM_Transaction.JalmeVoPaymentProfileID = out_str;
                CIM_Transaction.JalmeVoPaymentProfile_CustomerProfileID = CustomerProfileID;
            }
            else
            {
                CIM_Transaction.PaymentProflieID = out_str;
                CIM_Transaction.PaymentProfile_CustomerProfileID = CustomerProfileID;
            }
            return out_str;
        }
        
        /// <summary>
        /// Replaces the card number, expiration and card code on the matching payment profile, plus
        /// the billing address when Data is given.
        /// </summary>
        public static bool UpdateCreditCard(string CustomerProfileID, string PaymentProfileID, string CardNumber, int ExpirationMonth, int ExpirationYear, string CardCode, TransactionData Data, bool UseJalmevoAuthnet)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmevoAuthnet);
            CardNumber = CardNumber.Replace("-", "");
            CardNumber = CardNumber.Replace(" ", "");

            var cust = gw.GetCustomer(CustomerProfileID);
            var payment = cust.PaymentProfiles.Where(x => x.ProfileID == PaymentProfileID).FirstOrDefault();

            payment.CardNumber = CardNumber;
            // Here the month is an int, so 00 pads it: month 3 and year 2027 give "03" and "27",
            // making "0327". The year must print with at least four digits.
            payment.CardExpiration = string.Format("{0:00}{1:00}", ExpirationMonth, ExpirationYear.ToString().Substring(2, 2));
            payment.CardCode = CardCode;
            if (Data != null)
            {
                payment.BillingAddress = Data.AsAuthNetAddress();
            }
            return gw.UpdatePaymentProfile(CustomerProfileID, payment);
        }
    
        public static bool UpdateBankAccount(string CustomerProfileID, string PaymentProfileID, string NameOnAccount, string RoutingNumber, string AccountNumber, string AccountType, bool UseJalmeVoAuthnet = false)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmeVoAuthnet);

            var cust = gw.GetCustomer(CustomerProfileID);
            var payment = cust.PaymentProfiles.Where(x => x.ProfileID == PaymentProfileID).FirstOrDefault();

            // Unlike the card updates, this method raises an exception when no payment profile
            // matches.
            if (payment == null)
                throw new Exception("Unable to find payment profile in Authorize.NET. Contact Support");

            // A null or empty name keeps the stored name, while the routing number, account number
            // and account type are always overwritten.
            if (!string.IsNullOrEmpty(NameOnAccount))
                payment.eCheckBankAccount.nameOnAccount = NameOnAccount;
            payment.eCheckBankAccount.routingNumber = RoutingNumber;
            payment.eCheckBankAccount.accountNumber = AccountNumber;
            // AccountType must match a BankAccountType member name exactly, since this Enum.Parse
            // overload is case-sensitive; anything else throws an ArgumentException.
            payment.eCheckBankAccount.accountType = (BankAccountType)Enum.Parse(typeof(BankAccountType), AccountType);

            return gw.UpdatePaymentProfile(CustomerProfileID, payment);
        }

        public static string AddeCheckToCustomer(ref CustomerProfileTransaction CIM_Transaction, string CustomerProfileID, string AccountType, string BankRoutingNumber, string BankAccountNumber, string PersonNameOnAccount, string BankName, TransactionData Data, bool UseJalmevoAuthnet)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmevoAuthnet);

            BankRoutingNumber = BankRoutingNumber.Replace("-", "");
            BankRoutingNumber = BankRoutingNumber.Replace(" ", "");

            BankAccountNumber = BankAccountNumber.Replace("-", "");
            BankAccountNumber = BankAccountNumber.Replace(" ", "");

            // Names longer than 22 characters are cut to their first 22: a 30-character name keeps
            // characters 0 to 21, and a name of exactly 22 passes unchanged.
            if (PersonNameOnAccount.Length >= 22)
                PersonNameOnAccount = PersonNameOnAccount.Substring(0, 22);

            // The account is added with the WEB eCheck type and a billing address built from Data,
            // and the new payment profile ID is recorded below in the same way as for cards.
            string out_str = gw.AddECheckBankAccount(CustomerProfileID, (BankAccountType)Enum.Parse(typeof(BankAccountType), AccountType), BankRoutingNumber, BankAccountNumber, PersonNameOnAccount, BankName, EcheckType.WEB, Data.AsAuthNetAddress() );
            if (UseJalmevoAuthnet)
            {
                CIM_Transaction.JalmeVoPaymentProfileID = out_str;
                CIM_Transaction.JalmeVoPaymentProfile_CustomerProfileID = CustomerProfileID;
            }
            else
            {
                CIM_Transaction.PaymentProflieID = out_str;
                CIM_Transaction.PaymentProfile_CustomerProfileID = CustomerProfileID;
            }
            return out_str;
        }

        /// <summary>
        /// Authorizes a charge on the stored payment profile without capturing it. The transaction
        /// ID is written to the ref parameter whether or not the charge is approved. On approval,
        /// ErrorMessage is cleared and the authorization code is returned; otherwise ErrorMessage
        /// takes the gateway message and an empty string is returned.
        /// </summary>
        public static string AuthorizePaymentToCustomerProfile(string CustomerProfileID, string PaymentProfileID, decimal Amount, ref string TransactionID, ref string ErrorMessage, string Description, string InvoiceNumber, bool UseJalmevoAuthnet)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmevoAuthnet);
            var order = new Order(CustomerProfileID, PaymentProfileID, "");
            order.Amount = Amount;
            // An invoice string longer than 20 characters is copied in full into the description
            // and shortened to 17 characters plus "...", so a 25-character invoice list becomes a
            // 20-character invoice number. Shorter values pass unchanged. InvoiceNumber and
            // Description must not be null, since both have their Length read.
            if (InvoiceNumber.Length > 20)
            {
                Description = string.Format("{1} Invoices: {0}", InvoiceNumber, Description);
                order.InvoiceNumber = InvoiceNumber.Substring(0, 17) + "...";
            }
            else
                order.InvoiceNumber = InvoiceNumber;
            // The description, including any invoice list added above, is capped at 255
            // characters.
            if (Description.Length > 255)
                Description = Description.Substring(0, 255);
            
            order.Description = Description;
            order.CardCode = "";
            order.ExtraOptions = "";
            order.ID = "";
            order.PONumber = "";
            order.RecurringBilling = null;
            order.SalesTaxAmount = 0M;
            order.SalesTaxName = "";
            order.ShippingAddressProfileID = "";
            order.ShippingAmount = 0M;
            order.ShippingName = "";
            order.TaxExempt = null;
            

            var res = gw.Authorize(order);
            TransactionID = res.TransactionID;
            if (res.Approved)
            {
                ErrorMessage = null;
                TransactionID = res.TransactionID;
                return res.AuthorizationCode;
            }
            else
            {
                ErrorMessage = res.Message;
                return "";
            }
        }

        /// <summary>
        /// Captures a previously authorized transaction for Amount. On approval it clears
        /// ErrorMessage and returns the capture's transaction ID; otherwise it returns an empty
        /// string and sets ErrorMessage to the gateway message.
        /// </summary>
        public static string Finalize(string TransactionID, decimal Amount, ref string ErrorMessage, bool UseJalmevoAuthnet)
        {
            var gw = AuthNetConfig.GetCustomerGateway(UseJalmevoAuthnet);
            var res = gw.PriorAuthCapture(TransactionID, Amount);
            if (res.Approved)
            {
                ErrorMessage = null;
                return res.TransactionID;
            }
            else
            {
                ErrorMessage = res.Message;
                return "";
            }
        }
    }
}
