using Galsanex.Common.AuthNet.Lib;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// What an authorize-only save hands back so the authorization can later be captured
    /// (Payment.App.FinalizeAuthnetTransaction) or released (VoidAuthnetTransaction): the
    /// gateway transaction, the amount, and the one payment method it was made with.
    /// </summary>
    public class FinalizeAuthNetTransactionPayload
    {
        public string TransactionId { get; set; }
        public decimal Amount { get; set; }
        public TransactionData TxData { get; set; }
        public string AuthorizationCode { get; set; }
        /// <summary>The capture goes to the account that holds the authorization.</summary>
        public bool UseJalmeVoAuthnet { get; set; }

        public PaymentTypeCreditCard.Full Card { get; set; }
        public PaymentTypeAch.Full Ach { get; set; }
        public PaymentTypeExternal.Full External { get; set; }
    }
}
