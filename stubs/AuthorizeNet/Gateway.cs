// Stand-in for the AuthorizeNet SDK's card/eCheck gateway (a billing service): every request is
// answered as declined unless a test sets Gateway.Responder. Written from the callers in
// Galsanex.Common.AuthNet.Lib.
using System;

namespace AuthorizeNet
{
    public enum ServiceMode { Test, Live }

    /// <summary>
    /// An enum here; in the SDK, Environment is a class whose static SANDBOX and PRODUCTION
    /// instances hold the endpoint URLs.
    /// </summary>
    public enum Environment { SANDBOX, PRODUCTION }

    public enum BankAccountType
    {
        Checking,
        Savings,
        checking = Checking,
        savings = Savings,
    }

    /// <summary>Fields sent with a gateway request.</summary>
    public abstract class GatewayRequest
    {
        public string CardCode { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailCustomer { get; set; }
        public string InvoiceNum { get; set; }
        public string SolutionID { get; set; }
        public string TestRequest { get; set; }
        public decimal Amount { get; set; }
        public string TransactionID { get; set; }
    }

    public class AuthorizationRequest : GatewayRequest
    {
        public AuthorizationRequest(string cardNumber, string expirationMonthAndYear, decimal amount, string description, bool includeCapture)
        {
            CardNumber = cardNumber;
            ExpirationMonthAndYear = expirationMonthAndYear;
            Amount = amount;
            Description = description;
            IncludeCapture = includeCapture;
        }
        public string CardNumber { get; set; }
        public string ExpirationMonthAndYear { get; set; }
        public string Description { get; set; }
        public bool IncludeCapture { get; set; }
    }

    public class PriorAuthCaptureRequest : GatewayRequest
    {
        public PriorAuthCaptureRequest(decimal amount, string transactionId)
        {
            Amount = amount;
            TransactionID = transactionId;
        }
    }

    public class VoidRequest : GatewayRequest
    {
        public VoidRequest(string transactionId)
        {
            TransactionID = transactionId;
        }
    }

    public class EcheckAuthorizationRequest : GatewayRequest
    {
        public EcheckAuthorizationRequest(decimal amount, string routingNumber, string accountNumber, BankAccountType accountType, string bankName, string nameOnAccount, string checkNumber)
        {
            Amount = amount;
            RoutingNumber = routingNumber;
            AccountNumber = accountNumber;
            AccountType = accountType;
            BankName = bankName;
            NameOnAccount = nameOnAccount;
            CheckNumber = checkNumber;
        }
        public string RoutingNumber { get; set; }
        public string AccountNumber { get; set; }
        public BankAccountType AccountType { get; set; }
        public string BankName { get; set; }
        public string NameOnAccount { get; set; }
        public string CheckNumber { get; set; }
    }

    public class GatewayResponse
    {
        public bool Approved { get; set; }
        public string TransactionID { get; set; }
        public string AuthorizationCode { get; set; }
        public string Message { get; set; }

        public const string DeclinedMessage = "This transaction has been declined.";

        public static GatewayResponse Declined()
        {
            return new GatewayResponse { Approved = false, AuthorizationCode = "", Message = DeclinedMessage };
        }
    }

    public class Gateway
    {
        /// <summary>
        /// Answers a sent request (request, description). Null, the default: every request is
        /// declined. Set only by a test's own call.
        /// </summary>
        public static Func<GatewayRequest, string, GatewayResponse> Responder { get; set; }

        /// <summary>
        /// Login, key and test mode are ignored, as no connection is made.
        /// </summary>
        public Gateway(string apiLogin, string transactionKey, bool testMode)
        {
        }

        /// <summary>
        /// Posts nothing: without a Responder each call returns a new declined response, where the
        /// SDK posts the request and parses the reply.
        /// </summary>
        public GatewayResponse Send(GatewayRequest request, string description)
        {
            var responder = Responder;
            return responder == null ? GatewayResponse.Declined() : responder(request, description);
        }

        public GatewayResponse Send(GatewayRequest request)
        {
            return Send(request, null);
        }
    }
}
