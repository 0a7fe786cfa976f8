/*
 * Holds the plain data shapes for gateway payments, batches and settled transactions, and a static
 * helper that creates, reads, updates and cancels recurring subscriptions on Authorize.Net and
 * collects settled transactions. Create, cancel and change calls, and the settled-transaction
 * scan, go through gateway objects obtained from AuthNetConfig, with card or eCheck details copied
 * from CreditCardInfo or eCheckInfo. Single-subscription reads and list reads use the SDK
 * controllers instead, which first set the process-wide static RunEnvironment and
 * MerchantAuthentication on ApiOperationBase. Create, cancel and change calls report trouble
 * through a ref or out error string. The controller-based reads throw on an error response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AuthorizeNet;
using AuthorizeNet.Api.Controllers;
using AuthorizeNet.Api.Contracts.V1;
using AuthorizeNet.Api.Controllers.Bases;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib;

namespace Galsanex.Common.AuthNet.Lib
{
    /// <summary>
    /// Bank details for an eCheck payment. CreateSubscription and ChangePaymentInfo tell an eCheck
    /// apart from a card by the runtime type of the object they are passed.
    /// </summary>
    public class eCheckInfo
    {
        public decimal Amount { get; set; }
        public string RoutingNumber { get; set; }
        /// <summary>
        /// Mapped case-insensitively: any value containing "check" becomes the checking type, and
        /// anything else, including null, becomes savings.
        /// </summary>
        public string AccountType { get; set; } //Checking or Savings
        public string AccountNumber { get; set; }
        /// <summary>
        /// Split at the first space into first and last name for the billing address, and also sent
        /// whole as the bank account's name on account.
        /// </summary>
        public string NameOnAccount { get; set; } //will be split into first and last name
        public string BankName { get; set; }
    }

    /// <summary>
    /// Card details for a card payment. They are copied field by field onto a subscription create
    /// or update request.
    /// </summary>
    public class CreditCardInfo
    {
        public string NameOnCard { get; set; }
        public string CardNumber { get; set; }
        public string CVV2 { get; set; }
        /// <summary>
        /// Nullable here, but both expiry values must be set when the card is used, because the
        /// subscription methods read .Value. A missing one throws, and the enclosing catch reports
        /// that throw as the error message.
        /// </summary>
        public int? ExpiryMonth { get; set; }
        public int? ExpiryYear { get; set; }
    }


    /// <summary>
    /// One settlement batch together with its statistics and transactions. ResultCode,
    /// ResponseCode, Message and Error let the same object also carry the outcome of the call that
    /// filled it.
    /// </summary>
    public class Batch
    {
        public string BatchID { get; set; }
        public DateTime SettlementTimeUTC { get; set; }
        public DateTime SettlementTimeLocal { get; set; }
        public string SettlementState { get; set; }
        public string PaymentMethod { get; set; }
        public string MarketType { get; set; }
        public string Product { get; set; }
        public List<BatchStatistic> Statistics { get; set; }
        public List<TransactionDetails> Transactions { get; set; }

        public string ResultCode { get; set; }
        public string ResponseCode { get; set; }
        public string Message { get; set; }
        public bool Error { get; set; }
    }

    /// <summary>
    /// A set of batches between two settlement dates, plus a result and error block shaped like the
    /// one on Batch.
    /// </summary>
    public class BatchListResponse
    {
        public List<Batch> Batches { get; set; }
        public DateTime FirstSettlementDate { get; set; }
        public DateTime LastSettlementDate { get; set; }
        public bool UseJalmeVoAuthnet { get; set; }

        public string ResultCode { get; set; }
        public string ResponseCode { get; set; }
        public string Message { get; set; }
        public bool Error { get; set; }
    }

    /// <summary>
    /// Per-account-type totals for a batch, flattened from the SDK's batchStatisticType.
    /// </summary>
    public class BatchStatistic 
    {
        /// <summary>
        /// Copies each SDK statistic one to one, casting each amount to decimal. A null stat throws
        /// on the first read.
        /// </summary>
        public BatchStatistic(batchStatisticType stat)
        {
            this.AccountType = stat.accountType;
            this.ChargeAmount = (decimal)stat.chargeAmount;
            this.ChargeCount = stat.chargeCount;
            this.RefundAmount = (decimal)stat.refundAmount;
            this.RefundCount = stat.refundCount;
            this.VoidCount = stat.voidCount;
            this.ErrorCount = stat.errorCount;
            this.ReturnedItemAmount = (decimal)stat.returnedItemAmount;
            this.ChargebackAmount = (decimal)stat.chargebackAmount;
            this.ChargebackCount = stat.chargebackCount;
            this.CorrectionNoticeCount = stat.correctionNoticeCount;
            this.ChargeChargeBackAmount = (decimal)stat.chargeChargeBackAmount;
            this.ChargeChargeBackCount = stat.chargeChargeBackCount;
            this.RefundChargeBackAmount = (decimal)stat.refundChargeBackAmount;
            this.RefundChargeBackCount = stat.refundChargeBackCount;
            this.ChargeReturnedItemsAmount = (decimal)stat.chargeReturnedItemsAmount;
            this.ChargeReturnedItemsCount = stat.chargeReturnedItemsCount;
            this.RefundReturnedItemsAmount = (decimal)stat.refundReturnedItemsAmount;
            this.RefundReturnedItemsCount = stat.refundReturnedItemsCount;
           
        }
        public string AccountType { get; set; }
        public decimal ChargeAmount { get; set; }
        public int ChargeCount { get; set; }
        public decimal RefundAmount { get; set; }
        public int RefundCount { get; set; }
        public int VoidCount { get; set; }
        public int ErrorCount { get; set; }
        public decimal ReturnedItemAmount { get; set; }
        public decimal ChargebackAmount { get; set; }
        public int ChargebackCount { get; set; }
        public int CorrectionNoticeCount { get; set; }
        public decimal ChargeChargeBackAmount { get; set; }
        public int ChargeChargeBackCount { get; set; }
        public decimal RefundChargeBackAmount { get; set; }
        public int RefundChargeBackCount { get; set; }
        public decimal ChargeReturnedItemsAmount { get; set; }
        public int ChargeReturnedItemsCount { get; set; }
        public decimal RefundReturnedItemsAmount { get; set; }
        public int RefundReturnedItemsCount { get; set; }
    }


    /// <summary>
    /// A flattened transaction summary. The parameterless constructor leaves every field at its
    /// default so callers can fill it by hand, for example to return only Error and Message.
    /// </summary>
    public class TransactionDetails
    {
        public TransactionDetails()
        {

        }
       
        /// <summary>
        /// Copies the summary fields of the SDK's transactionSummaryType directly. The parameter
        /// must not be null.
        /// </summary>
        public TransactionDetails(transactionSummaryType Summary)
        {
            this.TransactionID = Summary.transId;
            this.SettleAmount = Summary.settleAmount;
            this.SubmitTimeUTC = Summary.submitTimeUTC;
            this.SubmitTimeLocal = Summary.submitTimeLocal;
            this.TransactionStatus = Summary.transactionStatus;
            this.InvoiceNumber = Summary.invoiceNumber;
            this.Firstname = Summary.firstName;
            this.Lastname = Summary.lastName;
            this.HasReturnedItems = Summary.hasReturnedItems;
            this.MarketType = Summary.marketType;
            this.Product = Summary.product;
        }

        public string TransactionID { get; set; }
        public decimal SettleAmount { get; set; }
        public DateTime SubmitTimeUTC { get; set; }
        public DateTime SubmitTimeLocal { get; set; }
        public string TransactionStatus { get; set; }
        public string InvoiceNumber { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public bool HasReturnedItems { get; set; }

        public string MarketType { get; set; }
        public string Product { get; set; }

        public bool Error { get; set; }
        public string Message { get; set; }

        public bool IsJalmeVoAuthnet { get; set; }
    }

    /// <summary>
    /// Schedule for a new or changed subscription, read by CreateSubscription and ChangeSchedule.
    /// </summary>
    public class RecurInfo
    {
        /// <summary>
        /// Kept as text and turned into a DateTime with the ToDateTime extension when a request is
        /// built. That date becomes the subscription's start.
        /// </summary>
        public string StartDate { get; set; }
        /// <summary>
        /// CreateSubscription multiplies the factory's billing interval by this value.
        /// ChangeSchedule does not read it.
        /// </summary>
        public int Length { get; set; }
        /// <summary>
        /// Compared exactly with the Weekly, Monthly and Yearly constants. Any other value,
        /// including a difference only in letter case, leaves the request null.
        /// </summary>
        public string Unit { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// When null, CreateSubscription uses 9999 occurrences.
        /// </summary>
        public int? TotalOccurrences { get; set; }
    }

    public class SavedPaymentInfo
    {
        public string PaymentProfileID  { get; set; }
        public string CustomerProfileID { get; set; }
    }

    /// <summary>
    /// One row of the result of GetSettled, built either from a subscription transaction or from a
    /// failed transaction.
    /// </summary>
    public class SettledAuthNetTransaction
    {
        public string SubscriptionId { get; set; }
        public string TransactionId { get; set; }
        public decimal Amount { get; set; }
        public string DateSubmitted { get; set; }
        public string DateSettled { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// For subscription rows, true for every status other than settledSuccessfully, refunds
        /// included. For rows from the failure lists it is always true.
        /// </summary>
        public bool Unsuccessful { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// True only when the status is returnedItem.
        /// </summary>
        public bool IsReturnedECheck { get; set; }
        public string InvoiceNumber { get; set; }

        // the first and last name representing the card holder used in the API transation
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; } // this is either Individual or Organization Name in NetSuite

        /// <summary>
        /// Set only on rows from the failure lists: the gateway's response reason, or the status
        /// when there is no reason.
        /// </summary>
        public string Description { get; set; }
    }

    /// <summary>
    /// One subscription from the gateway's subscription list.
    /// </summary>
    public class SubscriptionStatus
    {
        public string SubscriptionId { get; set; }
        public string Status { get; set; }
        public decimal Amount { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    /// <summary>
    /// One subscription read directly from the gateway.
    /// </summary>
    public class SubscriptionInfo
    {
        public string SubscriptionId { get; set; }
        public string Status { get; set; }
        public int TotalOccurrences { get; set; }
    }

    /// <summary>
    /// Static operations on gateway subscriptions and settled transactions. It holds no instance
    /// state, but the controller-based methods write shared static SDK settings on every call.
    /// </summary>
    public class SubscriptionActions
    {
        /// <summary>
        /// Accepted values of RecurInfo.Unit. Each one picks which SubscriptionRequest factory is
        /// used.
        /// </summary>
        public const
        string
            Weekly = "Weekly"
        ,   Monthly = "Monthly"
        ,   Yearly = "Yearly"
        ;
        #region addendum
        /// <summary>
        /// Valid values
        /// settledSuccessfully
        /// declined
        /// expired
        /// failedReview
        /// settlementError
        /// pendingSettlement
        /// </summary>
        private const string _success_code = "settledSuccessfully";
        private const string _pending_settlement = "pendingSettlement";
        private const string _refund_settlement = "refundSettledSuccessfully";

        /// <summary>
        /// Transaction status strings that GetSettled compares exactly, with letter case
        /// significant, against each transaction's Status.
        /// </summary>
        private const string _returned_item = "returnedItem";
        private const string _refund_settled_successfully = "refundSettledSuccessfully";
        private const string _refund_pending_settlement = "refundPendingSettlement";
        private const string _expired = "expired";
        private const string _voided = "voided";
        private const string _declined = "declined";
        private const string _failed_review = "failedReview";
        private const string _settlement_error = "settlementError";


        /// <summary>
        /// Each member takes the integer value of the matching SDK search type, so casting between
        /// this enum and ARBGetSubscriptionListSearchTypeEnum keeps the meaning.
        /// </summary>
        public enum SubscriptionStatusFilter
        {
            /// <summary>
            ///     Retrieves a list of subscriptions for which the card expiry date is due to occur in the current month. If no subscriptions are found, no results field appears in the response.
            /// </summary>
            cardExpiringThisMonth = (int)ARBGetSubscriptionListSearchTypeEnum.cardExpiringThisMonth,
            /// <summary>
            ///     Searches for active subscriptions. Same behavior as subscriptionInactive if status not specified in the request, in other words, would return active subscriptions by default.
            /// </summary>
            subscriptionActive = (int)ARBGetSubscriptionListSearchTypeEnum.subscriptionActive,
            /// <summary>
            /// Returns all subscriptions with an end date in the current month.
            /// </summary>
            subscriptionExpiringThisMonth = (int)ARBGetSubscriptionListSearchTypeEnum.subscriptionExpiringThisMonth,
            /// <summary>
            ///     Retrieves a list of subscriptions for all subscriptions that are inactive or expired in the specified time period. Since submitting the request would return active subscriptions by default in both the API and the SOAP API, you can specify an inactive status filter. The status filter is expected for all search types, with the default being active status.
            /// </summary>
            subscriptionInactive = (int)ARBGetSubscriptionListSearchTypeEnum.subscriptionInactive
        }
        /// <summary>
        /// Fetches the raw subscription list response without setting a search type, so the request
        /// goes out with the default value of the searchType field. The response is returned as is,
        /// with no status check.
        /// </summary>
        public static ARBGetSubscriptionListResponse GetSubscriptionListTest()
        {
            // RunEnvironment is static on ApiOperationBase, so this choice applies to every
            // controller run in the process until another call sets it again.
            if (AuthNetConfig.TestMode)
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.SANDBOX;
            else
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.PRODUCTION;

            // The credentials must be in place before the controller executes. Like
            // RunEnvironment, they are shared static state.
            ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType()
            {
                name = AuthNetConfig.ApiLogin,
                ItemElementName = ItemChoiceType.transactionKey,
                Item = AuthNetConfig.TransactionKey,
            };

            // No paging or sorting is set, so the gateway's defaults apply.
            var request = new ARBGetSubscriptionListRequest();
            
            var controller = new ARBGetSubscriptionListController(request);
            controller.Execute();

            return controller.GetApiResponse();
        }

       
        #endregion addendum

        /// <summary>
        /// Builds and submits a new subscription from a RecurInfo schedule and a card or eCheck.
        /// The new id comes back through SubscriptionId. On success the method returns an empty
        /// string. On most failures it also returns an empty string, with ErrorMessage set. It
        /// returns null only when AuthNetConfig.DerivePropertyName maps the error message to a
        /// non-empty code, and that code is then placed in ErrorMessage.
        /// </summary>
        public static string CreateSubscription(ref string SubscriptionId, ref string ErrorMessage, string Description, string EmailAddress, RecurInfo recur, AVSInfo avs, object PaymentObject)
        {

            // Both ref outputs are cleared first, so callers can test them for empty after the
            // call, whichever path was taken.
            ErrorMessage = "";
       
            SubscriptionId = "";
            try
            {
                // The payment object's runtime type decides the payment kind. An object of any
                // other type gives the "provide either a card or echeck" message, and no request
                // is sent.
                var card = PaymentObject as CreditCardInfo;
                var bank = PaymentObject as eCheckInfo;
                if (card == null && bank == null)
                    ErrorMessage = "Please provide either a card or echeck.";

                if (String.IsNullOrEmpty(ErrorMessage))
                {
                    // Narrowed to short, so the value must fit in short's range to arrive
                    // unchanged. For example, TotalOccurrences of 12 becomes 12, and null becomes
                    // 9999.
                    short occurrences = (short)(recur.TotalOccurrences ?? 9999); //arbitrarily LARGE number if it's not set
                    var desc = "Recurring Gift";
                    // The frequency factory is chosen from Unit. If no constant matches, the
                    // request is null, the next line throws, and the catch turns that into the
                    // error message.
                    var request =
                         recur.Unit == Weekly ? SubscriptionRequest.CreateWeekly(EmailAddress, desc, recur.Amount, occurrences)
                        : recur.Unit == Monthly ? SubscriptionRequest.CreateMonthly(EmailAddress, desc, recur.Amount, occurrences)
                        : recur.Unit == Yearly ? SubscriptionRequest.CreateAnnual(EmailAddress, desc, recur.Amount, occurrences)
                        : null;
                    // Scales the factory's interval by Length. For example, with a factory
                    // interval of 1 and Length 3, the interval becomes 3, so a Monthly unit bills
                    // every three months.
                    request.BillingInterval = (short)(request.BillingInterval * Convert.ToInt32(recur.Length));

                    var Firstname = "";
                    var Lastname = "";
                    // The first and last name come from the card's or the account's single name
                    // field, and only they fill the address when no AVS data applies.
                    DeriveNames(out Firstname, out Lastname, card, bank);

                    request.StartsOn = (recur.StartDate).ToDateTime(); //that means that supplied start date is the anniversary of this subscription
                    var addr = new Address()
                    {
                        First = Firstname,
                        Last = Lastname,
                    };
                    // How much billing address is sent depends on the AVS level: "zipcode" sends
                    // only the postal code, "address" sends city, region, country, postal code and
                    // first street line, and any other level sends only the names.
                    if (avs != null)
                    {
                        if (avs.AVSLevel == "zipcode")
                        {
                            addr.Zip = avs.BillingPostalCode;
                        }
                        else if (avs.AVSLevel == "address")
                        {
                            addr.City = avs.BillingCity;
                            addr.State = avs.BillingRegion;
                            addr.Country = avs.BillingCountryCode;
                            addr.Zip = avs.BillingPostalCode;
                            addr.Street = avs.BillingAddressLine1;
                        }
                    }
                    request.BillingAddress = addr;
                    if (card != null)
                    {
                        request.CardNumber = card.CardNumber;
                        request.CardCode = card.CVV2;
                        // Throws if either expiry value is null. The catch below reports that
                        // throw.
                        request.CardExpirationMonth = card.ExpiryMonth.Value;
                        request.CardExpirationYear = card.ExpiryYear.Value;
                    }
                    else if (bank != null)
                    {
                        // The eCheck type is always WEB here.
                        request.eCheckBankAccount = new BankAccount()
                        {
                            accountNumber = bank.AccountNumber,
                            accountType = bank.AccountType != null && bank.AccountType.ToLower().Contains("check") ? BankAccountType.checking : BankAccountType.savings, //valid values: checking, businessChecking, savings
                            bankName = bank.BankName,
                            echeckType = EcheckType.WEB, //allowed values: WEB
                            nameOnAccount = bank.NameOnAccount,
                            routingNumber = bank.RoutingNumber
                        };
                    }

                    // When no description is given, a default naming the system from
                    // RebrandingConfig is used.
                    if (string.IsNullOrEmpty(Description)) Description = string.Format("Subscription Created via {0}", RebrandingConfig.SystemName);

                    request.Description = Description;
                    // The false argument is passed the same way in every gateway call in this
                    // class.
                    var gateway = AuthNetConfig.GetSubscriptionGateway(false);
                    var response = gateway.CreateSubscription(request);
                    // Reached only if the gateway call did not throw. SubscriptionId then holds
                    // the id from the gateway's response.
                    SubscriptionId = response.SubscriptionID;
                }
            }
            catch (Exception ex)
            {
                // Every failure, whether from validation, from a null dereference or from the
                // gateway, lands here with its exception text as the message.
                ErrorMessage = ex.Message;
                // If the error text maps to a non-empty code, that code replaces the message and
                // the method returns null. Otherwise code is empty and is built up below.
                var code = AuthNetConfig.DerivePropertyName(ErrorMessage);
                if (!string.IsNullOrEmpty(code) )
                {
                    ErrorMessage = code;
                    return null;
                }

                // These two routing-number texts, and the account-length text below, are matched
                // as whole substrings, so a change in the gateway's wording stops the match.
                if (ErrorMessage.Contains("Error processing request: E00013 - Bank Routing Number is invalid.") || ErrorMessage.Contains("Error processing request: E00016 - Bank Routing Number must be a numeric value"))
                {
                    code += "The Routing Number provided is invalid.<br/>";
                }
                if (ErrorMessage.Contains("Error processing request: E00015 - Bank Account Number must be at least 5 characters in length"))
                {
                    code += "The Account Number is invalid.<br/>";
                }
                
                // When either known bank error matched, the friendly text, ending in an HTML line
                // break, replaces the raw exception message. Otherwise the raw message stays.
                if (!string.IsNullOrEmpty(code)) ErrorMessage = code;

            }

            // Both success and the handled failures end here with an empty string. Callers must
            // check ErrorMessage or SubscriptionId to tell them apart.
            return "";
        }

        /// <summary>
        /// Splits the card's name, or else the account's name, at its first space. Both outputs are
        /// null when there is no name.
        /// </summary>
        private static void DeriveNames(out string Firstname, out string Lastname, CreditCardInfo card, eCheckInfo echeck)
        {
            // Card wins over eCheck when both are given, which the callers' "as" casts cannot
            // produce at the same time.
            var name = card != null ? card.NameOnCard : echeck != null ? echeck.NameOnAccount : null;
            Firstname = null; Lastname = null;
            if (string.IsNullOrEmpty(name)) return;
            // For example, "A B C" gives first name "A" and last name "B C". Trim removes the
            // leading space that Substring(index) keeps.
            var index = name.IndexOf(" ");
            if (index > -1)
            {
                Firstname = name.Substring(0, index).Trim();
                Lastname = name.Substring(index).Trim();
            }
            else
            {
                // A name with no space is used for both parts. For example, "Smith" gives "Smith"
                // and "Smith".
                Firstname = name;
                Lastname = name;
            }

        }


        /// <summary>
        /// Cancels through the gateway and returns its result. If the call throws and the message
        /// contains either of the two listed codes, the cancel counts as done: the result is true
        /// and the error message is null.
        /// </summary>
        public static bool CancelSubscription(string SubscriptionId, ref string ErrorMessage)
        {

            var gateway = AuthNetConfig.GetSubscriptionGateway(false);
            try
            {
                ErrorMessage = null;
                return gateway.CancelSubscription(SubscriptionId);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                // Any other exception yields false, with the exception text left in ErrorMessage.
                if (ErrorMessage.Contains("E00035") || ErrorMessage.Contains("E00038"))
                {
                    ErrorMessage = null;
                    return true;
                    //cannot cancel because it is already cancelled or expired
                }
                return false;
            }
        }
        
        /// <summary>
        /// Reads one subscription through the SDK controller. It returns its status and total
        /// occurrences, throws with the first gateway message on an error, and returns null when
        /// the call succeeds but carries no subscription.
        /// </summary>
        public static SubscriptionInfo GetSubscription(string subscriptionId)
        {
            if (AuthNetConfig.TestMode)
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.SANDBOX;
            else
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.PRODUCTION;

            ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType()
            {
                name = AuthNetConfig.ApiLogin,
                ItemElementName = ItemChoiceType.transactionKey,
                Item = AuthNetConfig.TransactionKey,
            };

            // The returned SubscriptionId is this input value, not a value read back from the
            // response.
            var request = new ARBGetSubscriptionRequest() { subscriptionId = subscriptionId };
            var controller = new ARBGetSubscriptionController(request);
            controller.Execute();

            ARBGetSubscriptionResponse response = controller.GetApiResponse();
            // The Ok path still needs subscription and paymentSchedule to be present. A missing
            // subscription falls through to the null return.
            if (response != null && response.messages.resultCode == messageTypeEnum.Ok)
            {
                if (response.subscription != null)
                {
                    var x = response.subscription;
                    return new SubscriptionInfo()
                    {
                        SubscriptionId = subscriptionId,
                        Status = x.status.ToString(),
                        TotalOccurrences = x.paymentSchedule.totalOccurrences

                    };
                }
            }
            else if (response != null)
            {
                // Only the first message's code and text go into the exception. With no messages,
                // nothing is thrown and the method returns null.
                if (response.messages.message.Length > 0)
                {
                    throw new Exception("Error: " + response.messages.message[0].code + "  " +
                                               response.messages.message[0].text);
                }
            }
            else
            {
                // A null API response means the controller's error response is consulted instead,
                // and its first message is thrown in the same format.
                var errorResponse = controller.GetErrorResponse();
                if (errorResponse.messages.message.Length > 0)
                {
                    throw new Exception("Error: " + errorResponse.messages.message[0].code + "  " +
                                               errorResponse.messages.message[0].text);
                }
            }
            // Reached when the result was Ok but had no subscription, or when an error came back
            // with an empty message list.
            return null;
           
        }

        /// <summary>
        /// Sends an update that carries only the id and the new amount on a fresh request. The
        /// gateway's boolean result is returned, or false with the exception text when the call
        /// throws.
        /// </summary>
        public static bool ChangeAmount(string SubscriptionId, decimal Amount, out string ErrorMessage)
        {
            var gateway = AuthNetConfig.GetSubscriptionGateway(false);
            try
            {
                ErrorMessage = null;
                // Starting from CreateNew means only the fields set here are filled in on the
                // update.
                var request = SubscriptionRequest.CreateNew();
                request.SubscriptionID = SubscriptionId;
                request.Amount = Amount;
                return gateway.UpdateSubscription(request);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Replaces the payment method and amount of an existing subscription. The card or eCheck
        /// handling and the name splitting match CreateSubscription, but no AVS address is sent.
        /// </summary>
        public static bool ChangePaymentInfo(string SubscriptionId, out string ErrorMessage, decimal Amount, object PaymentObject)
        {
            var gateway = AuthNetConfig.GetSubscriptionGateway(false);
            try
            {
                var card = PaymentObject as CreditCardInfo;
                var bank = PaymentObject as eCheckInfo;
                ErrorMessage = null;
                var request = SubscriptionRequest.CreateNew();
                request.SubscriptionID = SubscriptionId;
                request.Amount = Amount;

                var Firstname = "";
                var Lastname = "";
                DeriveNames(out Firstname, out Lastname, card, bank);

                // The billing address carries only the names derived from the payment object. For
                // any other object type both names are null and no payment fields are set.
                request.BillingAddress = new Address()
                {
                    First = Firstname,
                    Last = Lastname
                };
                if (card != null)
                {
                    request.CardNumber = card.CardNumber;
                    request.CardCode = card.CVV2;
                    request.CardExpirationMonth = card.ExpiryMonth.Value;
                    request.CardExpirationYear = card.ExpiryYear.Value;
                }
                else if (bank != null)
                {
                    request.eCheckBankAccount = new BankAccount()
                    {
                        accountNumber = bank.AccountNumber,
                        accountType = bank.AccountType != null && bank.AccountType.ToLower().Contains("check") ? BankAccountType.checking : BankAccountType.savings, //valid values: checking, businessChecking, savings
                        bankName = bank.BankName,
                        echeckType = EcheckType.WEB, //allowed values: WEB
                        nameOnAccount = bank.NameOnAccount,
                        routingNumber = bank.RoutingNumber
                    };
                }

                return gateway.UpdateSubscription(request);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Replaces the frequency and start date of an existing subscription. Unlike
        /// CreateSubscription, it does not scale the interval by Length or pass an occurrence count
        /// to the factory.
        /// </summary>
        public static bool ChangeSchedule(string SubscriptionId, out string ErrorMessage, string EmailAddress, RecurInfo recur)
        {
            var gateway = AuthNetConfig.GetSubscriptionGateway(false);
            try
            {
                ErrorMessage = null;

                var desc = "Recurring Gift";
                // An unmatched Unit makes the request null. The next line then throws, and the
                // method returns false with the exception text.
                var request = recur.Unit == Weekly ? SubscriptionRequest.CreateWeekly(EmailAddress, desc, recur.Amount)
                    : recur.Unit == Monthly ? SubscriptionRequest.CreateMonthly(EmailAddress, desc, recur.Amount)
                    : recur.Unit == Yearly ? SubscriptionRequest.CreateAnnual(EmailAddress, desc, recur.Amount)
                    : null;
                request.SubscriptionID = SubscriptionId;
                request.StartsOn = recur.StartDate.ToDateTime(); //that means that supplied start date is the anniversary of this subscription

                return gateway.UpdateSubscription(request); ;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Convenience overload that scans the gateway's default settled-batch range. The list
        /// assigned to refund_shape is replaced by the one the other overload creates.
        /// </summary>
        public static List<SettledAuthNetTransaction> GetSettled(ref List<RefundShape> refund_shape)
        {
            refund_shape = new List<RefundShape>();
            return GetSettled(null, null, out refund_shape);
           
        }

        /// <summary>
        /// Merges subscription transactions from settled batches with failed transactions from
        /// settled batches and from the unsettled list. Refunded subscription transactions are also
        /// reported through refund_shape. The method returns null only when both the settled batch
        /// list and the unsettled list are null.
        /// </summary>
        public static List<SettledAuthNetTransaction> GetSettled(DateTime? begin, DateTime? end, out List<RefundShape> refund_shape)
        {
            refund_shape = new List<RefundShape>();
            var payments = new List<SettledAuthNetTransaction>();
            var rgateway = AuthNetConfig.GetReportingGateway(false);
            // The unsettled list is fetched on every call, whatever the date range.
            var unsettled_batch = rgateway.GetUnsettledTransactionList();
            // The date range is used only when both ends are given. If only one is set, the
            // gateway's default batch list is requested.
            var batch = begin != null && end != null ? rgateway.GetSettledBatchList(begin.Value, end.Value) : rgateway.GetSettledBatchList(); 

            if (batch == null && unsettled_batch == null)
            {
                return null;
            }

            if (batch !=null )
            {
                foreach (var item in batch)
                {
                    // Each batch costs one more gateway call to fetch its transactions. A null
                    // list for a batch is skipped.
                    var list = rgateway.GetTransactionList(item.ID);
                    if (list != null)
                        foreach (var transaction in list)
                        {
                            if (transaction.Subscription != null)
                            {
                                // Pending subscription transactions are left out entirely, so they
                                // show up neither as payments nor as refunds.
                                if (transaction.Status == _pending_settlement)
                                {
                                    continue;
                                }
                                // A settled refund adds a RefundShape and still falls through to
                                // the payment row below, so it appears in both lists.
                                if (transaction.Status == _refund_settled_successfully)
                                    // refunded successfully
                                {
                                    RefundShape sp = new RefundShape();
                                    sp.description = "For Person: " + transaction.FirstName + " " + transaction.LastName;
                                    sp.SubscriptionId = transaction.Subscription.ID.ToString();
                                    refund_shape.Add(sp);
                                }
                                // For example, a status of declined gives Unsuccessful true and
                                // IsReturnedECheck false, while returnedItem gives true for both.
                                payments.Add(new SettledAuthNetTransaction()
                                {
                                    Amount = transaction.SettleAmount,
                                    DateSubmitted = transaction.DateSubmitted.ToProperString(),
                                    SubscriptionId = transaction.Subscription.ID.ToString(),
                                    TransactionId = transaction.TransactionID,
                                    Status = transaction.Status,
                                    Unsuccessful = transaction.Status != _success_code,
                                    Type = transaction.CardType,
                                    IsReturnedECheck = transaction.Status == _returned_item,
                                    InvoiceNumber = transaction.InvoiceNumber,
                                });
                            }
                            else
                            {
                                // Transactions without a subscription are kept only when their
                                // status is one of these five failures. Successful and refunded
                                // ones are dropped.
                                if (transaction.Status == _returned_item ||
                                    transaction.Status == _expired ||
                                    transaction.Status == _declined ||
                                    transaction.Status == _failed_review ||
                                    transaction.Status == _settlement_error)
                                {
                                    payments.Add(new SettledAuthNetTransaction()
                                    {
                                        Amount = transaction.SettleAmount,
                                        DateSubmitted = transaction.DateSubmitted.ToProperString(),
                                        SubscriptionId = transaction.Subscription == null ? null : transaction.Subscription.ID.ToString(),
                                        TransactionId = transaction.TransactionID,
                                        Status = transaction.Status,
                                        Unsuccessful = true,
                                        Type = transaction.CardType,
                                        IsReturnedECheck = transaction.Status == _returned_item,
                                        InvoiceNumber = transaction.InvoiceNumber,
                                        Description = transaction.ResponseReason == null ? transaction.Status : transaction.ResponseReason
                                    });
                                }
                            }

                        }
                }
            }

            // The unsettled list goes through the same five-status filter as transactions without
            // a subscription, but here it is applied whether or not the transaction has a
            // subscription.
            if (unsettled_batch != null)
            {
                foreach (var transaction in unsettled_batch)
                {
                    if (transaction.Status == _returned_item ||
                        transaction.Status == _expired ||
                        transaction.Status == _declined ||
                        transaction.Status == _failed_review ||
                        transaction.Status == _settlement_error)
                    {
                        payments.Add(new SettledAuthNetTransaction()
                        {
                            Amount = transaction.SettleAmount,
                            DateSubmitted = transaction.DateSubmitted.ToProperString(),
                            SubscriptionId = transaction.Subscription == null ? null : transaction.Subscription.ID.ToString(),
                            TransactionId = transaction.TransactionID,
                            Status = transaction.Status,
                            Unsuccessful = true,
                            Type = transaction.CardType,
                            IsReturnedECheck = transaction.Status == _returned_item,
                            InvoiceNumber = transaction.InvoiceNumber,
                            Description = transaction.ResponseReason == null ? transaction.Status : transaction.ResponseReason
                        });
                    }

                }
            }
            return payments;
        }

        /// <summary>
        /// Each of these wrappers passes one SDK search type to GetListOfSubscriptions.
        /// </summary>
        public static List<SubscriptionStatus> GetListOfActiveSubscriptions()
        {
            return GetListOfSubscriptions(ARBGetSubscriptionListSearchTypeEnum.subscriptionActive);
        }
        public static List<SubscriptionStatus> GetListOfInactiveSubscriptions()
        {
            return GetListOfSubscriptions(ARBGetSubscriptionListSearchTypeEnum.subscriptionInactive);
        }

        public static List<SubscriptionStatus> GetListOfExpiringSubscriptions()
        {
            return GetListOfSubscriptions(ARBGetSubscriptionListSearchTypeEnum.subscriptionExpiringThisMonth);
        }

        public static List<SubscriptionStatus> GetListOfExpiringCards()
        {
            return GetListOfSubscriptions(ARBGetSubscriptionListSearchTypeEnum.cardExpiringThisMonth);
        }

        /// <summary>
        /// Lists subscriptions for one search type through the SDK controller. It returns the
        /// mapped list on success, throws with the first gateway message on an error, and returns
        /// null when the response is null or the call succeeds with no details.
        /// </summary>
        private static List<SubscriptionStatus> GetListOfSubscriptions(ARBGetSubscriptionListSearchTypeEnum StatusFilter)
        {
            string apiLogin = AuthNetConfig.ApiLogin;
            string transactionKey = AuthNetConfig.TransactionKey;

            if (AuthNetConfig.TestMode)
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.SANDBOX;
            else
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.PRODUCTION;

            // define the merchant information (authentication / transaction id)
            ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType()
            {
                name = apiLogin,
                ItemElementName = ItemChoiceType.transactionKey,
                Item = transactionKey,
            };

            // Only the search type is set, so paging and sorting are left at their defaults.
            var request = new ARBGetSubscriptionListRequest() 
            {
                searchType = StatusFilter,
            }; //just get the list, no paging for now

            var controller = new ARBGetSubscriptionListController(request);
            controller.Execute();

            ARBGetSubscriptionListResponse response = controller.GetApiResponse();

            if (response != null && response.messages.resultCode == messageTypeEnum.Ok)
            {
                if (response != null && response.messages.message != null && response.subscriptionDetails != null)
                {
                    // Only id, status and amount are mapped. FirstName and LastName stay null.
                    return response.subscriptionDetails.Select(x => {
                        var values = new SubscriptionStatus()
                        {
                            SubscriptionId = x.id.ToString(),
                            Status = x.status.ToString(),
                            Amount = x.amount,
                        };
                        return values;
                    }).ToList();
                    
                }
            }
            else if (response != null)
            {
                // The message array is indexed at [0] without a length check, unlike
                // GetSubscription.
                throw new Exception("GetListOfSubscriptions Error: " + response.messages.message[0].code + "  " +
                                           response.messages.message[0].text);
            }
            // A null API response also ends here, without consulting the controller's error
            // response.
            return null;
        }

    }


    /// <summary>
    /// A refunded subscription transaction as GetSettled reports it. Only description and
    /// SubscriptionId are filled there, and description takes the form "For Person: " followed by
    /// first and last name.
    /// </summary>
    public class RefundShape
    {
        public String description;
        public Guid paymentid;
        public string SubscriptionId;
        public string FirstName;
        public string LastName;
    }

}
