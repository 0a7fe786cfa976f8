// Stand-in for the AuthorizeNet SDK's API contract types (AuthorizeNet.Api.Contracts.V1): plain
// request/response shapes with only the fields that Galsanex.Common.AuthNet.Lib and Galsanex.Platform.Application read or set.
using System;

namespace AuthorizeNet.Api.Contracts.V1
{
    public enum messageTypeEnum { Ok, Error }

    public enum ItemChoiceType { transactionKey }

    public enum ARBGetSubscriptionListSearchTypeEnum
    {
        cardExpiringThisMonth,
        subscriptionActive,
        subscriptionExpiringThisMonth,
        subscriptionInactive,
    }

    public enum ARBSubscriptionStatusEnum { active, expired, suspended, canceled, terminated }

    public class merchantAuthenticationType
    {
        public string name { get; set; }
        public ItemChoiceType ItemElementName { get; set; }
        public object Item { get; set; }
    }

    public class messagesTypeMessage
    {
        public string code { get; set; }
        public string text { get; set; }
    }

    public class messagesType
    {
        public messageTypeEnum resultCode { get; set; }
        public messagesTypeMessage[] message { get; set; }
    }

    /// <summary>
    /// Empty in this stub; the SDK's request base carries merchantAuthentication and refId, which
    /// its controllers fill in and send.
    /// </summary>
    public class ANetApiRequest
    {
    }

    /// <summary>
    /// Only messages here; the SDK's response base also carries refId and sessionToken.
    /// </summary>
    public class ANetApiResponse
    {
        public messagesType messages { get; set; }
    }

    // ---- transaction details

    public class getTransactionDetailsRequest : ANetApiRequest
    {
        public string transId { get; set; }
    }

    public class getTransactionDetailsResponse : ANetApiResponse
    {
        public transactionDetailsType transaction { get; set; }
    }

    public class creditCardMaskedType
    {
        public string cardNumber { get; set; }
        public string cardType { get; set; }
    }

    public class bankAccountMaskedType
    {
        public BankAccountType accountType { get; set; }
        public string bankName { get; set; }
        public string nameOnAccount { get; set; }
    }

    public class paymentMaskedType
    {
        /// <summary>A creditCardMaskedType or a bankAccountMaskedType.</summary>
        public object Item { get; set; }
    }

    public class customerAddressType
    {
        public string firstName { get; set; }
        public string lastName { get; set; }
    }

    public class orderExType
    {
        public string invoiceNumber { get; set; }
    }

    public class returnedItemType
    {
        public string code { get; set; }
        public string description { get; set; }
    }

    public class transactionDetailsType
    {
        public string transId { get; set; }
        public string refTransId { get; set; }
        public DateTime submitTimeUTC { get; set; }
        public DateTime submitTimeLocal { get; set; }
        public string transactionType { get; set; }
        public string transactionStatus { get; set; }
        public int responseCode { get; set; }
        public int responseReasonCode { get; set; }
        public string responseReasonDescription { get; set; }
        public string authCode { get; set; }
        public string AVSResponse { get; set; }
        public string cardCodeResponse { get; set; }
        public string CAVVResponse { get; set; }
        public decimal requestedAmount { get; set; }
        public decimal authAmount { get; set; }
        public decimal settleAmount { get; set; }
        public batchDetailsType batch { get; set; }
        public orderExType order { get; set; }
        public paymentMaskedType payment { get; set; }
        public customerAddressType billTo { get; set; }
        public returnedItemType[] returnedItems { get; set; }
        public customerProfileIdType profile { get; set; }
    }

    public class customerProfileIdType
    {
        public string customerProfileId { get; set; }
        public string customerPaymentProfileId { get; set; }
    }

    // ---- settled batches and their transactions

    public class getSettledBatchListRequest : ANetApiRequest
    {
        public DateTime firstSettlementDate { get; set; }
        public DateTime lastSettlementDate { get; set; }
        public bool includeStatistics { get; set; }
    }

    public class getSettledBatchListResponse : ANetApiResponse
    {
        public batchDetailsType[] batchList { get; set; }
    }

    public class batchDetailsType
    {
        public string batchId { get; set; }
        public DateTime settlementTimeUTC { get; set; }
        public string settlementState { get; set; }
        public string paymentMethod { get; set; }
        public batchStatisticType[] statistics { get; set; }
    }

    public class batchStatisticType
    {
        public string accountType { get; set; }
        public decimal chargeAmount { get; set; }
        public int chargeCount { get; set; }
        public decimal refundAmount { get; set; }
        public int refundCount { get; set; }
        public int voidCount { get; set; }
        public int declineCount { get; set; }
        public int errorCount { get; set; }
        public decimal returnedItemAmount { get; set; }
        public decimal chargebackAmount { get; set; }
        public int chargebackCount { get; set; }
        public int correctionNoticeCount { get; set; }
        public decimal chargeChargeBackAmount { get; set; }
        public int chargeChargeBackCount { get; set; }
        public decimal refundChargeBackAmount { get; set; }
        public int refundChargeBackCount { get; set; }
        public decimal chargeReturnedItemsAmount { get; set; }
        public int chargeReturnedItemsCount { get; set; }
        public decimal refundReturnedItemsAmount { get; set; }
        public int refundReturnedItemsCount { get; set; }
    }

    public class getTransactionListRequest : ANetApiRequest
    {
        public string batchId { get; set; }
    }

    public class getTransactionListResponse : ANetApiResponse
    {
        public transactionSummaryType[] transactions { get; set; }
    }

    public class transactionSummaryType
    {
        public string transId { get; set; }
        public DateTime submitTimeUTC { get; set; }
        public DateTime submitTimeLocal { get; set; }
        public string transactionStatus { get; set; }
        public string invoiceNumber { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public decimal settleAmount { get; set; }
        public bool hasReturnedItems { get; set; }
        public string marketType { get; set; }
        public string product { get; set; }
    }

    // ---- merchant, customer profile, subscriptions

    public class getMerchantDetailsRequest : ANetApiRequest
    {
    }

    /// <summary>
    /// Empty in this stub, whereas the SDK's response returns the merchant's details, such as
    /// merchantName.
    /// </summary>
    public class getMerchantDetailsResponse : ANetApiResponse
    {
    }

    public class customerProfileBaseType
    {
        public string merchantCustomerId { get; set; }
        public string email { get; set; }
        public string description { get; set; }
    }

    public class createCustomerProfileFromTransactionRequest : ANetApiRequest
    {
        public string transId { get; set; }
        public customerProfileBaseType customer { get; set; }
    }

    public class createCustomerProfileResponse : ANetApiResponse
    {
        public string[] customerPaymentProfileIdList { get; set; }
    }

    public class ARBGetSubscriptionListRequest : ANetApiRequest
    {
        public ARBGetSubscriptionListSearchTypeEnum searchType { get; set; }
    }

    public class SubscriptionDetail
    {
        public int id { get; set; }
        public ARBSubscriptionStatusEnum status { get; set; }
        public decimal amount { get; set; }
    }

    public class ARBGetSubscriptionListResponse : ANetApiResponse
    {
        public SubscriptionDetail[] subscriptionDetails { get; set; }
    }

    public class paymentScheduleType
    {
        public short totalOccurrences { get; set; }
    }

    public class ARBSubscriptionMaskedType
    {
        public ARBSubscriptionStatusEnum status { get; set; }
        public paymentScheduleType paymentSchedule { get; set; }
    }

    public class ARBGetSubscriptionRequest : ANetApiRequest
    {
        public string subscriptionId { get; set; }
    }

    public class ARBGetSubscriptionResponse : ANetApiResponse
    {
        public ARBSubscriptionMaskedType subscription { get; set; }
    }
}
