// Stand-in for the AuthorizeNet SDK's transaction-reporting gateway (a billing service): it keeps
// no batches or transactions, so every list it reads is empty. Written from the callers in Galsanex.Common.AuthNet.Lib
// and Galsanex.Platform.Application.
using System;
using System.Collections.Generic;

namespace AuthorizeNet
{
    public class SettledBatch
    {
        public string ID { get; set; }
    }

    public class SubscriptionReference
    {
        public long ID { get; set; }
    }

    public class ReportedTransaction
    {
        public string TransactionID { get; set; }
        public string Status { get; set; }
        public decimal SettleAmount { get; set; }
        public DateTime DateSubmitted { get; set; }
        public string CardType { get; set; }
        public string InvoiceNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ResponseReason { get; set; }
        public SubscriptionReference Subscription { get; set; }
    }

    /// <summary>
    /// Ignores its credentials; each list method returns a new empty list without querying, unlike
    /// the SDK, which reads them from the reporting API.
    /// </summary>
    public class ReportingGateway
    {
        public ReportingGateway(string apiLogin, string transactionKey, ServiceMode mode)
        {
        }

        public List<ReportedTransaction> GetUnsettledTransactionList()
        {
            return new List<ReportedTransaction>();
        }

        public List<SettledBatch> GetSettledBatchList()
        {
            return new List<SettledBatch>();
        }

        public List<SettledBatch> GetSettledBatchList(DateTime from, DateTime to)
        {
            return new List<SettledBatch>();
        }

        public List<ReportedTransaction> GetTransactionList(string batchId)
        {
            return new List<ReportedTransaction>();
        }
    }
}
