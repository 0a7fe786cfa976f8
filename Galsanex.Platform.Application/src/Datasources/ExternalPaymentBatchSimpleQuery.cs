/*
 * Reads external payment batches straight from their table with LINQ to SQL, bypassing the view's
 * GRID method, and projects each batch into this type, newest settlement first. The base Run maps
 * the rows onto this same type. Because Amount carries IsMoney, the CSV and string exports format
 * it to two decimal places.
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
    /// One row per external payment (settlement) batch. Selected holds batch IDs.
    /// </summary>
    public class ExternalPaymentBatchSimpleQuery : GalsanexDatasourceBase<ExternalPaymentBatch, ExternalPaymentBatchSimpleQuery, ExternalPaymentBatchSimpleQuery>
    {
        public Guid ExternalPaymentBatchID { get; set; }
        public string BatchIdentification { get; set; }
        public DateTime SettlementDateTime { get; set; }
        public string SettlementStatus { get; set; }
        public string PaymentMethod { get; set; }
        [IsMoney]
        public decimal Amount { get; set; }
        public string AmountType { get; set; }
        public string ExternalSystemCode { get; set; }

        public override List<ExternalPaymentBatchSimpleQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            using (PlatformDataContext dc = (PlatformDataContext)(new ExternalPaymentBatch()).GetDataContext())
            {
                // AsQueryable types the variable as IQueryable, so the filtered query below can be
                // assigned back to it.
                var batches = dc.GetTable<tw_ExternalPaymentBatch>().AsQueryable();
                // Null keeps all batches; an empty list keeps none.
                if (Selected != null)
                    batches = batches.Where(b => Selected.Contains(b.ExternalPaymentBatchID));
                // ToList runs the query while the data context is still open; batches with equal
                // SettlementDateTime get no further order.
                return batches.OrderByDescending(b => b.SettlementDateTime)
                    .Select(b => new ExternalPaymentBatchSimpleQuery
                    {
                        ExternalPaymentBatchID = b.ExternalPaymentBatchID,
                        BatchIdentification = b.BatchIdentification,
                        SettlementDateTime = b.SettlementDateTime,
                        SettlementStatus = b.SettlementStatus,
                        PaymentMethod = b.PaymentMethod,
                        Amount = b.Amount,
                        AmountType = b.AmountType,
                        ExternalSystemCode = b.ExternalSystemCode
                    }).ToList();
            }
        }

        public override Type ViewName()
        {
            // FixupForDatasources creates this view to adjust searches, so it needs a public
            // parameterless constructor.
            return typeof(ExternalPaymentBatchView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("B63E0A2E-A76D-4036-B6EE-556A4E36A8AB");
        }

        public override string DatasourceTitle()
        {
            return "External Payment Batches";
        }

        /// <summary>
        /// The exports read this Guid from each row to look up that batch's stored metadata.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return "ExternalPaymentBatchID";
        }
    }
}
