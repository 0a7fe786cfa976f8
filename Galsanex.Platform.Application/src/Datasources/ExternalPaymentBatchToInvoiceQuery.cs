/*
 * Walks from each payment batch through its transaction details and the payment applications of
 * each transaction to the invoices paid. This is done in a single LINQ to SQL query, and each
 * transaction-invoice pair becomes one row. The optional selection narrows the batches before the
 * joins run. The rows are materialized inside the data context's using block, and the base Run
 * maps them onto this same type. Both amount columns carry IsMoney, so the CSV and string exports
 * format them to two decimal places.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// One row per invoice payment settled in an external payment batch: the batch's transactions,
    /// their payments and the invoices those payments were applied to. Selected holds batch IDs.
    /// </summary>
    public class ExternalPaymentBatchToInvoiceQuery : GalsanexDatasourceBase<ExternalPaymentBatch, ExternalPaymentBatchToInvoiceQuery, ExternalPaymentBatchToInvoiceQuery>
    {
        public Guid ExternalPaymentBatchID { get; set; }
        public string BatchIdentification { get; set; }
        public DateTime SettlementDateTime { get; set; }
        public string ExternalTransactionID { get; set; }
        public string TransactionType { get; set; }
        /// <summary>
        /// Taken from the transaction, so it repeats on every invoice row of that transaction. A
        /// transaction settling 100 and applied as 60 and 40 gives two rows, each with
        /// SettledAmount 100, and with AppliedAmount 60 and 40.
        /// </summary>
        [IsMoney]
        public decimal SettledAmount { get; set; }
        public Guid InvoiceID { get; set; }
        public string InvoiceNumber { get; set; }
        public string OwnerDescription { get; set; }
        [IsMoney]
        public decimal AppliedAmount { get; set; }

        public override List<ExternalPaymentBatchToInvoiceQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            using (PlatformDataContext dc = (PlatformDataContext)(new ExternalPaymentBatch()).GetDataContext())
            {
                var batches = dc.GetTable<tw_ExternalPaymentBatch>().AsQueryable();
                if (Selected != null)
                    batches = batches.Where(b => Selected.Contains(b.ExternalPaymentBatchID));
                // The inner joins drop batches without transactions and transactions with no
                // PaymentID or no invoice application; the Guid? casts let the nullable columns
                // join the non-null keys. Within one settlement time, InvoiceNumber sorts as text,
                // so "10" comes before "9".
                return (from b in batches
                        join t in dc.GetTable<tw_TransactionDetail>() on (Guid?)b.ExternalPaymentBatchID equals t.ExternalPaymentBatchID
                        join pai in dc.GetTable<tw_PaymentAppliedToInvoice>() on t.PaymentID equals (Guid?)pai.PaymentID
                        join i in dc.GetTable<tw_Invoice>() on pai.InvoiceID equals i.InvoiceID
                        orderby b.SettlementDateTime descending, i.InvoiceNumber
                        select new ExternalPaymentBatchToInvoiceQuery
                        {
                            ExternalPaymentBatchID = b.ExternalPaymentBatchID,
                            BatchIdentification = b.BatchIdentification,
                            SettlementDateTime = b.SettlementDateTime,
                            ExternalTransactionID = t.ExternalTransactionID,
                            TransactionType = t.TransactionType,
                            SettledAmount = t.SettledAmount,
                            InvoiceID = i.InvoiceID,
                            InvoiceNumber = i.InvoiceNumber,
                            OwnerDescription = i.OwnerDescription,
                            AppliedAmount = pai.Amount
                        }).ToList();
            }
        }

        public override Type ViewName()
        {
            return typeof(ExternalPaymentBatchView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("0092A8F1-15BA-469C-B5DD-E42FB21560D0");
        }

        public override string DatasourceTitle()
        {
            return "External Payment Batch to Invoices";
        }

        /// <summary>
        /// Several rows can share one batch ID, so that batch's stored metadata repeats on each of
        /// them in the exports.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return "ExternalPaymentBatchID";
        }
    }
}
