// Stand-in for the AuthorizeNet SDK's customer-profile gateway (a billing service): it keeps no
// profiles, so profile requests fail and charges through a profile are declined. Written from
// the callers in Galsanex.Common.AuthNet.Lib.
using System;
using System.Collections.Generic;

namespace AuthorizeNet
{
    public enum EcheckType { WEB }

    public class Address
    {
        public string First { get; set; }
        public string Last { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
    }

    public class BankAccount
    {
        public string accountNumber { get; set; }
        public BankAccountType accountType { get; set; }
        public string bankName { get; set; }
        public EcheckType echeckType { get; set; }
        public string nameOnAccount { get; set; }
        public string routingNumber { get; set; }
    }

    public class PaymentProfile
    {
        public string ProfileID { get; set; }
        public Address BillingAddress { get; set; }
        public string CardNumber { get; set; }
        public string CardCode { get; set; }
        public string CardExpiration { get; set; }
        public BankAccount eCheckBankAccount { get; set; }
    }

    public class Customer
    {
        public string ProfileID { get; set; }
        public string Email { get; set; }
        public List<PaymentProfile> PaymentProfiles { get; set; } = new List<PaymentProfile>();
    }

    public class Order
    {
        public Order(string customerProfileId, string paymentProfileId, string shippingAddressProfileId)
        {
            CustomerProfileID = customerProfileId;
            PaymentProfileID = paymentProfileId;
            ShippingAddressProfileID = shippingAddressProfileId;
        }
        public string CustomerProfileID { get; set; }
        public string PaymentProfileID { get; set; }
        public decimal Amount { get; set; }
        public string InvoiceNumber { get; set; }
        public string Description { get; set; }
        public string CardCode { get; set; }
        public string ExtraOptions { get; set; }
        public string ID { get; set; }
        public string PONumber { get; set; }
        public bool? RecurringBilling { get; set; }
        public decimal SalesTaxAmount { get; set; }
        public string SalesTaxName { get; set; }
        public string ShippingAddressProfileID { get; set; }
        public decimal ShippingAmount { get; set; }
        public string ShippingName { get; set; }
        public bool? TaxExempt { get; set; }
    }

    public class CustomerGateway
    {
        public const string DeclinedMessage = "The payment gateway declined the customer profile request.";

        /// <summary>
        /// Credentials and mode are ignored and no connection is made, unlike the SDK gateway,
        /// which uses them for each request.
        /// </summary>
        public CustomerGateway(string apiLogin, string transactionKey, ServiceMode mode)
        {
        }

        /// <summary>
        /// Always an empty array here, whereas the SDK lists the merchant's stored profile IDs.
        /// </summary>
        public string[] GetCustomerIDs()
        {
            return new string[0];
        }

        public Customer GetCustomer(string profileId)
        {
            throw new InvalidOperationException(DeclinedMessage);
        }

        public Customer CreateCustomer(string email, string description, string merchantCustomerId)
        {
            throw new InvalidOperationException(DeclinedMessage);
        }

        /// <summary>
        /// This method and the delete and update methods below return false without sending
        /// anything, where the SDK sends the request and reports its result.
        /// </summary>
        public bool DeleteCustomer(string profileId)
        {
            return false;
        }

        public bool DeletePaymentProfile(string customerProfileId, string paymentProfileId)
        {
            return false;
        }

        public bool UpdatePaymentProfile(string customerProfileId, PaymentProfile profile)
        {
            return false;
        }

        public string AddCreditCard(string customerProfileId, string cardNumber, int expirationMonth, int expirationYear, string cardCode, Address billingAddress)
        {
            throw new InvalidOperationException(DeclinedMessage);
        }

        public string AddECheckBankAccount(string customerProfileId, BankAccountType accountType, string routingNumber, string accountNumber, string nameOnAccount, string bankName, EcheckType echeckType, Address billingAddress)
        {
            throw new InvalidOperationException(DeclinedMessage);
        }

        /// <summary>
        /// Authorize, PriorAuthCapture and Void ignore their arguments and return a new declined
        /// response, while the SDK sends them to the gateway.
        /// </summary>
        public GatewayResponse Authorize(Order order)
        {
            return GatewayResponse.Declined();
        }

        public GatewayResponse PriorAuthCapture(string transactionId, decimal amount)
        {
            return GatewayResponse.Declined();
        }

        public GatewayResponse Void(string customerProfileId, string paymentProfileId, string transactionId)
        {
            return GatewayResponse.Declined();
        }
    }
}
