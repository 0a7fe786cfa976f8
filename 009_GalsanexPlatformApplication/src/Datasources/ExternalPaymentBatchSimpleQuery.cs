using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// One row per settlement batch, as the batch grid lists them (the base reads the view's grid
    /// rows; a selection keeps the selected batches).
    /// </summary>
    public class ExternalPaymentBatchSimpleQuery : GalsanexDatasourceBase<ExternalPaymentBatch, ExternalPaymentBatchSimpleQuery, ExternalPaymentBatchSimpleQuery>
    {
        public override Type ViewName()
        {
            return typeof(ExternalPaymentBatchView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("421F83C6-44FB-4D9F-B272-7D298BDEC9B3");
        }

        public override string DatasourceTitle()
        {
            return "Payment Batches";
        }

        public override string MetaDataParentPropertyName()
        {
            return "ExternalPaymentBatchID";
        }

        public Guid ExternalPaymentBatchID { get; set; }
        public string BatchIdentification { get; set; }
        public DateTime SettlementDateTime { get; set; }
        public string SettlementStatus { get; set; }
        public string PaymentMethod { get; set; }
        public decimal Amount { get; set; }
        public string AmountType { get; set; }
        public string ExternalSystemCode { get; set; }
        public string Notes { get; set; }
    }
}
