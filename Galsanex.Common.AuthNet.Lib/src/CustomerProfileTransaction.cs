/*
 * Holds the customer and payment profile IDs created on the client and JalmeVo accounts during one
 * setup, so CustomerProfileActions.CancelTransaction can delete them. Result starts as Success and
 * collects exceptions from profile fetches.
 */
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.AuthNet.Lib
{
    public class CustomerProfileTransaction
    {
        public CustomerProfileTransaction()
        {
            this.Result = ValidationResultCollection.Success;
        }
        public string CustomerProfileID { get; set; }
        public string JalmeVoCustomerProfileID { get; set; }
        public string PaymentProflieID { get; set; }
        /// <summary>
        /// Each payment profile ID is stored with its customer profile ID, because removing a
        /// payment profile requires both.
        /// </summary>
        public string PaymentProfile_CustomerProfileID { get; set; }
        public string JalmeVoPaymentProfileID { get; set; }
        public string JalmeVoPaymentProfile_CustomerProfileID { get; set; }

        public ValidationResultCollection Result { get; set; }
    }
}
