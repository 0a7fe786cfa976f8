using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// One row per invoice a batch's payments were applied to: batch, transaction, payment and
    /// invoice. Payments are matched to the batch's transactions by transaction id (as the sync
    /// API does). The batches are the selected ones, else those the batch grid lists.
    /// </summary>
    public class ExternalPaymentBatchToInvoiceQuery : GalsanexDatasourceBase<ExternalPaymentBatch, ExternalPaymentBatchToInvoiceQuery, ExternalPaymentBatchToInvoiceQuery>
    {
        public override List<ExternalPaymentBatchToInvoiceQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            var batchIDs = Selected ?? (new ExternalPaymentBatchSimpleQuery().GetRawData(Parameters, modifier, null) ?? new List<ExternalPaymentBatchSimpleQuery>())
                .Select(x => x.ExternalPaymentBatchID).ToList();

            using (var ctx = new ExternalPaymentBatch().GetDataContext() as PlatformDataContext)
            {
                var q = from b in ctx.tw_ExternalPaymentBatches
                        where batchIDs.Contains(b.ExternalPaymentBatchID)
                        join d in ctx.tw_TransactionDetails on (Guid?)b.ExternalPaymentBatchID equals d.ExternalPaymentBatchID
                        join p in ctx.tw_Payments on d.ExternalTransactionID equals p.TransactionId
                        join a in ctx.tw_PaymentAppliedToInvoices on p.PaymentID equals a.PaymentID
                        join i in ctx.tw_Invoices on a.InvoiceID equals i.InvoiceID
                        orderby b.SettlementDateTime, b.BatchIdentification, i.InvoiceNumber
                        select new ExternalPaymentBatchToInvoiceQuery
                        {
                            ExternalPaymentBatchID = b.ExternalPaymentBatchID,
                            BatchIdentification = b.BatchIdentification,
                            SettlementDateTime = b.SettlementDateTime,
                            PaymentMethod = b.PaymentMethod,
                            AmountType = b.AmountType,
                            ExternalTransactionID = d.ExternalTransactionID,
                            SettledAmount = d.SettledAmount,
                            PaymentID = p.PaymentID,
                            PaymentDate = p.PaymentDate,
                            PaymentAmount = p.Amount,
                            InvoiceID = i.InvoiceID,
                            InvoiceNumber = i.InvoiceNumber,
                            InvoiceDate = i.InvoiceDate,
                            InvoiceAmount = i.Amount,
                            AppliedAmount = a.Amount,
                        };
                return q.ToList();
            }
        }

        public override Type ViewName()
        {
            return typeof(ExternalPaymentBatchView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("FEF60004-A5C4-406E-82E3-E84AA5097E0A");
        }

        public override string DatasourceTitle()
        {
            return "Payment Batches to Invoices";
        }

        public override string MetaDataParentPropertyName()
        {
            return "ExternalPaymentBatchID";
        }

        public Guid ExternalPaymentBatchID { get; set; }
        public string BatchIdentification { get; set; }
        public DateTime SettlementDateTime { get; set; }
        public string PaymentMethod { get; set; }
        public string AmountType { get; set; }
        public string ExternalTransactionID { get; set; }
        public decimal SettledAmount { get; set; }
        public Guid PaymentID { get; set; }
        public string PaymentDate { get; set; }
        public decimal PaymentAmount { get; set; }
        public Guid InvoiceID { get; set; }
        public string InvoiceNumber { get; set; }
        public string InvoiceDate { get; set; }
        public decimal InvoiceAmount { get; set; }
        public decimal AppliedAmount { get; set; }
    }
}
