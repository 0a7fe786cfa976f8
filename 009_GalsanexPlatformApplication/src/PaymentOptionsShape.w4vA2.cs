namespace Galsanex.Platform.Application
{
    public partial class PaymentOptionsShape
    {
        /// <summary>
        /// The second street line of the billing address (the payment profile forms post it beside
        /// BillingAddressLine1).
        /// </summary>
        public string BillingAddressLine2 { get; set; }
    }
}
