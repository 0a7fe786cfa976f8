/*
 * Each test calls Actions, AchActions or SubscriptionActions. Where a test needs it, it sets the
 * static Gateway.Responder to a lambda that answers according to the request type and keeps what
 * was sent in sent or sentDescription. xUnit makes a new instance for each test and disposes it
 * afterwards, so Dispose resets Responder to null and one test's responder never answers the next
 * test. The card flow shows up as an AuthorizationRequest followed by a PriorAuthCaptureRequest
 * for the capture.
 */
using System;
using AuthorizeNet;
using Galsanex.Common.AuthNet.Lib;
using Xunit;

namespace Galsanex.Tests.AuthNet
{
    /// <summary>
    /// Card and eCheck payments through Galsanex.Common.AuthNet.Lib's actions. The gateway is the AuthorizeNet stand-in:
    /// it declines unless a test sets Gateway.Responder, which also shows what was sent.
    /// </summary>
    public class AuthNetTests : IDisposable
    {
        GatewayRequest sent;
        string sentDescription;

        public void Dispose()
        {
            Gateway.Responder = null;
        }

        /// <summary>
        /// Used as a responder: it keeps the request and its description, then declines, so tests
        /// check what was sent rather than what came back.
        /// </summary>
        GatewayResponse Record(GatewayRequest request, string description)
        {
            sent = request;
            sentDescription = description;
            return GatewayResponse.Declined();
        }

        [Fact]
        public void DeclinedCardChargeReportsTheGatewayMessage()
        {
            string transactionId, error;
            // No responder is set, so every request is declined; the charge fails and the error is
            // the decline message.
            var paid = Actions.AuthAndCapture("4111111111111111", "122030", 25m, "123", "Tuition",
                new TransactionData { InvoiceNumber = "1001" }, out transactionId, out error);

            Assert.False(paid);
            Assert.Equal(GatewayResponse.DeclinedMessage, error);
        }

        [Fact]
        public void ApprovedAuthorizationCountsAsPaidEvenWhenTheCaptureIsDeclined()
        {
            // Only the authorization is approved. The test expects the charge to count as paid
            // with an empty transaction id while still reporting the capture's decline message.
            Gateway.Responder = (request, description) => request is AuthorizationRequest
                ? new GatewayResponse { Approved = true, TransactionID = "T1", AuthorizationCode = "A1" }
                : GatewayResponse.Declined();

            string transactionId, error;
            var paid = Actions.AuthAndCapture("4111111111111111", "122030", 25m, "123", "Tuition",
                new TransactionData { InvoiceNumber = "1001" }, out transactionId, out error);

            Assert.True(paid);
            Assert.Equal("", transactionId);
            Assert.Equal(GatewayResponse.DeclinedMessage, error);
        }

        [Fact]
        public void CardCaptureSendsTheShortenedInvoiceNumber()
        {
            Gateway.Responder = (request, description) =>
            {
                if (request is AuthorizationRequest) return new GatewayResponse { Approved = true, TransactionID = "T1", AuthorizationCode = "A1" };
                sent = request;
                return new GatewayResponse { Approved = true, TransactionID = "T2" };
            };

            string transactionId, error;
            // The 24-character list "1001,1002,1003,1004,1005" is expected to be cut to its first
            // 17 characters plus "...", which gives the 20-character "1001,1002,1003,10...".
            Actions.AuthAndCapture("4111111111111111", "122030", 25m, "123", "Tuition",
                new TransactionData { InvoiceNumber = "1001,1002,1003,1004,1005" }, out transactionId, out error);

            Assert.IsType<PriorAuthCaptureRequest>(sent);
            Assert.Equal("1001,1002,1003,10...", sent.InvoiceNum);
        }

        [Fact]
        public void ECheckCaptureSendsTheDescriptionCutTo255Characters()
        {
            Gateway.Responder = (request, description) =>
            {
                if (request is EcheckAuthorizationRequest) return new GatewayResponse { Approved = true, TransactionID = "T1", AuthorizationCode = "A1" };
                sentDescription = description;
                return new GatewayResponse { Approved = true, TransactionID = "T2" };
            };

            string transactionId, error;
            // The responder records the description only on the capture, which is expected to
            // receive 255 of the 300 characters.
            AchActions.AuthAndCapture("Bank", "Checking", "Mary Lee", "011000015", "12345678", 40m, new string('x', 300),
                new TransactionData { InvoiceNumber = "2001" }, out transactionId, out error);

            Assert.Equal(255, sentDescription.Length);
        }

        [Fact]
        public void LongInvoiceListMovesIntoTheDescriptionBeforeTheCardIsSent()
        {
            Gateway.Responder = Record;
            string transactionId = null, error = null;

            // Authorize sends a single request, which Record keeps: a shortened invoice number,
            // and the description with " Invoices: " and the full list appended.
            Actions.Authorize("4111111111111111", "122030", 25m, "123", "Tuition",
                new TransactionData { InvoiceNumber = "1001,1002,1003,1004,1005" }, ref transactionId, ref error);

            Assert.Equal("1001,1002,1003,10...", sent.InvoiceNum);
            Assert.Equal("Tuition Invoices: 1001,1002,1003,1004,1005", sentDescription);
        }

        [Theory]
        [InlineData("Business Checking", BankAccountType.Checking)]
        [InlineData("Savings", BankAccountType.Savings)]
        public void ECheckSplitsTheNameMapsTheAccountTypeAndShortensTheInvoice(string accountType, BankAccountType expected)
        {
            Gateway.Responder = Record;
            var data = new TransactionData { InvoiceNumber = "2001,2002,2003,2004,2005" };
            string transactionId = null, error = null;

            // The name is expected to split at its first space ("Mary" and "Ann Lee"), and
            // "Business Checking" to map to Checking. The TransactionData passed in is expected to
            // hold the shortened invoice number afterwards. Record declines, so the code is empty
            // and the error is the decline message.
            var code = AchActions.Authorize("Bank", accountType, "Mary Ann Lee", "011000015", "12345678", 40m, "Fees",
                data, ref transactionId, ref error);

            var echeck = (EcheckAuthorizationRequest)sent;
            Assert.Equal(expected, echeck.AccountType);
            Assert.Equal("Mary", echeck.FirstName);
            Assert.Equal("Ann Lee", echeck.LastName);
            Assert.Equal("2001,2002,2003,20...", data.InvoiceNumber);
            Assert.Equal("Fees Invoices: 2001,2002,2003,2004,2005", sentDescription);
            Assert.Equal("", code);
            Assert.Equal(GatewayResponse.DeclinedMessage, error);
        }

        [Fact]
        public void SubscriptionIsRefusedWithoutPaymentAndDeclinedCreationIsReported()
        {
            var recur = new RecurInfo { Unit = SubscriptionActions.Monthly, Length = 1, Amount = 50m, StartDate = "2030-01-01" };
            string subscriptionId = null, error = null;

            // The last argument is a plain string, neither card nor eCheck, so creation is refused
            // with the message before anything else happens.
            SubscriptionActions.CreateSubscription(ref subscriptionId, ref error, "Gift", "a@b.example", recur, null, "no card");
            Assert.Equal("Please provide either a card or echeck.", error);

            var card = new CreditCardInfo { NameOnCard = "Ann Lee", CardNumber = "4111111111111111", CVV2 = "123", ExpiryMonth = 12, ExpiryYear = 2030 };
            // With a card, creation goes to the subscription gateway. Its decline leaves
            // subscriptionId empty and reports SubscriptionGateway.DeclinedMessage.
            SubscriptionActions.CreateSubscription(ref subscriptionId, ref error, "Gift", "a@b.example", recur, null, card);
            Assert.Equal("", subscriptionId);
            Assert.Equal(SubscriptionGateway.DeclinedMessage, error);
        }

        [Fact]
        public void FailedTransactionLookupNamesTheTransactionAndAccount()
        {
            // No responder is set, so the lookup fails, and its message is expected to end with
            // the transaction id and "System: Client".
            var details = Actions.GetTransactionDetails("123", false);

            Assert.True(details.Error);
            Assert.EndsWith("TransactionID: 123 System: Client", details.ErrorMessage);
        }
    }
}
