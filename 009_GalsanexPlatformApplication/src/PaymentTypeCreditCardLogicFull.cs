using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public partial class PaymentTypeCreditCard
    {
        /// <summary>
        /// A card payment with what is needed to charge it: the full card number, CVV and expiry
        /// and the billing name and address. Only the stored fields of PaymentTypeCreditCard are
        /// saved.
        /// </summary>
        [XmlType("PaymentTypeCreditCardFull", Namespace = "https://schemas.example/PaymentTypeCreditCardFull")]
        public class Full : PaymentTypeCreditCard, IExtend<PaymentTypeCreditCard, Full>
        {
            public Full() : base() { }
            public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

            [DataField]
            [NiceName("Payment")]
            public string PaymentTitle { get; set; }

            public string CardNumber { get; set; }
            public string CVV { get; set; }
            public int? ExpiryMonth { get; set; }
            public int? ExpiryYear { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string BillingAddress { get; set; }
            public string BillingCity { get; set; }
            public string BillingRegion { get; set; }
            public string BillingPostalCode { get; set; }
            public string BillingCountryCode { get; set; }
        }
    }
}
