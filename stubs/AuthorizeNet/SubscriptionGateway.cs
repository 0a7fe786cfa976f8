// Stand-in for the AuthorizeNet SDK's recurring-billing gateway (a billing service): it keeps no
// subscriptions, so creating one fails and updates/cancels answer false. Written from the callers
// in Galsanex.Common.AuthNet.Lib.
using System;

namespace AuthorizeNet
{
    public class SubscriptionRequest
    {
        public string SubscriptionID { get; set; }
        public string CustomerEmail { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }
        public short BillingCycles { get; set; }
        /// <summary>Days for a weekly plan, months for a monthly or annual one.</summary>
        public short BillingInterval { get; set; }
        public string BillingIntervalUnits { get; set; }
        public DateTime StartsOn { get; set; }
        public Address BillingAddress { get; set; }
        public string CardNumber { get; set; }
        public string CardCode { get; set; }
        public int CardExpirationMonth { get; set; }
        public int CardExpirationYear { get; set; }
        public BankAccount eCheckBankAccount { get; set; }

        public static SubscriptionRequest CreateNew()
        {
            return new SubscriptionRequest();
        }

        static SubscriptionRequest Create(string email, string description, decimal amount, short billingCycles, short interval, string units)
        {
            return new SubscriptionRequest
            {
                CustomerEmail = email,
                Description = description,
                Amount = amount,
                BillingCycles = billingCycles,
                BillingInterval = interval,
                BillingIntervalUnits = units,
                StartsOn = DateTime.Today,
            };
        }

        public static SubscriptionRequest CreateWeekly(string email, string description, decimal amount, short billingCycles = 9999)
        {
            return Create(email, description, amount, billingCycles, 7, "days");
        }

        public static SubscriptionRequest CreateMonthly(string email, string description, decimal amount, short billingCycles = 9999)
        {
            return Create(email, description, amount, billingCycles, 1, "months");
        }

        public static SubscriptionRequest CreateAnnual(string email, string description, decimal amount, short billingCycles = 9999)
        {
            return Create(email, description, amount, billingCycles, 12, "months");
        }
    }

    public class SubscriptionGateway
    {
        public const string DeclinedMessage = "The payment gateway declined the subscription request.";

        /// <summary>
        /// The login, key and mode are ignored; the SDK uses them to authenticate its requests to
        /// the test or live service.
        /// </summary>
        public SubscriptionGateway(string apiLogin, string transactionKey, ServiceMode mode)
        {
        }

        /// <summary>
        /// Always throws here, where the SDK sends the request and returns it with its new
        /// SubscriptionID; updates and cancels always give false.
        /// </summary>
        public SubscriptionRequest CreateSubscription(SubscriptionRequest request)
        {
            throw new InvalidOperationException(DeclinedMessage);
        }

        public bool UpdateSubscription(SubscriptionRequest request)
        {
            return false;
        }

        public bool CancelSubscription(string subscriptionId)
        {
            return false;
        }
    }
}
