/*
 * Extends PaymentTypeCreditCard with PaymentTitle and with plain card and billing properties,
 * filled from another object or an argument array through ApplicationCommon.Apply. Only
 * PaymentTitle carries the DataField attribute; the card and billing values do not.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class PaymentTypeCreditCard
    {
        /// <summary>
		/// A full representation of the PaymentTypeCreditCard object.
		/// </summary>
        [System.Xml.Serialization.XmlTypeAttribute("PaymentTypeCreditCardFull", Namespace = "https://schemas.example/schemas/PaymentTypeCreditCardFull")]
        public partial class Full : PaymentTypeCreditCard, IExtend<PaymentTypeCreditCard, PaymentTypeCreditCard.Full>
		{
		    public Full()
        	{
            }

            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

			[DataField(), NiceName("Payment")]
			public string PaymentTitle { get; set; }
			public string CardNumber { get; set; }
			public string CVV2 { get; set; }
			/// <summary>
			/// CVV is another name for CVV2, and reading or writing either uses the same value, so
			/// setting CVV to "123" also makes CVV2 "123".
			/// </summary>
			public string CVV { get { return CVV2; } set { CVV2 = value; } }
			/// <summary>
			/// Nullable, so an expiry month or year that is not given stays null rather than zero.
			/// </summary>
			public int? ExpiryMonth { get; set; }
			public int? ExpiryYear { get; set; }
			public string BillingCountryCode { get; set; }
			public string BillingAddress1 { get; set; }
			/// <summary>
			/// BillingAddress is likewise an alias of BillingAddress1.
			/// </summary>
			public string BillingAddress { get { return BillingAddress1; } set { BillingAddress1 = value; } }
			public string BillingCity { get; set; }
			public string BillingRegion { get; set; }
			public string BillingPostalCode { get; set; }
			public string FirstName { get; set; }
			public string LastName { get; set; }
        }
    }
}
