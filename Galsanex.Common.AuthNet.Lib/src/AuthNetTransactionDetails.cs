/*
 * Flattens an Authorize.Net transactionDetailsType into a plain object with the same fields,
 * reducing the card code, CAVV and AVS results to single characters. The parameterless constructor
 * leaves every field at its default for callers to fill in, and neither constructor sets Error,
 * ErrorMessage or IsJalmeVoAuthnet.
 */
using AuthorizeNet.Api.Contracts.V1;
using System;

namespace Galsanex.Common.AuthNet.Lib
{
    public class AuthNetTransactionDetails
    {
        public AuthNetTransactionDetails()
        { }

        public AuthNetTransactionDetails(AuthorizeNet.Api.Contracts.V1.transactionDetailsType Details)
        {
            TransacationID = Details.transId;
            SettleAmount = Details.settleAmount;
            SubmitTimeUTC = Details.submitTimeUTC;
            SubmitTimeLocal = Details.submitTimeLocal;
            TransactionType = Details.transactionType;
            TransactionStatus = Details.transactionStatus;
            ResponseCode = Details.responseCode;
            ResponseReasonCode = Details.responseReasonCode;
            ResponseReasonDescription = Details.responseReasonDescription;
            AuthAmount = Details.authAmount;
            AuthCode = Details.authCode;
            // Only the first character of each response string is kept, and a null or empty string
            // becomes a space: a response "M" gives 'M' and a missing one gives ' '. Longer codes
            // lose everything after their first character.
            CardCodeResponse = string.IsNullOrEmpty(Details.cardCodeResponse) ? ' ' : Details.cardCodeResponse[0];
            CAVVResponse = string.IsNullOrEmpty(Details.CAVVResponse) ? ' ' : Details.CAVVResponse[0];
            AVSResponse = string.IsNullOrEmpty(Details.AVSResponse) ? ' ' : Details.AVSResponse[0];
            RequestedAmount = Details.requestedAmount;

        }


        public string TransacationID { get; set; }
        public decimal SettleAmount { get; set; }
        public DateTime SubmitTimeUTC { get; set; }
        public DateTime SubmitTimeLocal { get; set; }
        public string TransactionType { get; set; }
        public string TransactionStatus { get; set; }
        public int ResponseCode { get; set; }
        public int ResponseReasonCode { get; set; }
        public string ResponseReasonDescription { get; set; }
        public decimal AuthAmount { get; set; }
        public string AuthCode { get; set; }
        public char CardCodeResponse { get; set; }
        public char CAVVResponse { get; set; }
        public char AVSResponse { get; set; }
        public decimal RequestedAmount { get; set; }
        public bool Error { get; set; }
        public string ErrorMessage { get; set; }
        public bool IsJalmeVoAuthnet { get; set; }
    }
}
