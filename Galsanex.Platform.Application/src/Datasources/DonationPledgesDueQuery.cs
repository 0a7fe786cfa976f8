/*
 * Defines a datasource for pledge payments that are due, and the class is its own row type.
 * GetRawData passes only the selected IDs to DonationPayment.GetPledgePaymentsDue, with every
 * other argument null and the last flag false, and returns that call's current page. The other
 * overrides return a fixed view type, GUID, title and no metadata parent property. The internal
 * IDs are marked DoNotExport, and the other properties hold invoice, schedule, billing and
 * donation details for each row.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Datasources
{
    public class DonationPledgesDueQuery : GalsanexDatasourceBase<Donation, DonationPledgesDueQuery, DonationPledgesDueQuery>
    {

        public override List<DonationPledgesDueQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // Parameters and modifier are not used, so filters and sorting supplied by the caller
            // have no effect on this query; only Selected narrows the result.
            var res=DonationPayment.GetPledgePaymentsDue(Selected, null, null, null, null, null, null, null, null, false);
            // Only PagedData is returned, and any paging totals on the result are dropped.
            return res.PagedData;
        }

        public override Type ViewName()
        {
            return typeof(Views.DonationView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("10CF0DBF-1EA3-4B5E-9EB9-FE5584DC7B27");
        }

        public override string DatasourceTitle()
        {
            return "Pledge Payments Due";
        }
        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        /// <summary>
        /// The donation, schedule and invoice GUIDs are marked DoNotExport; InvoiceNumber and
        /// InvoiceDate below carry the matching readable values.
        /// </summary>
        [DoNotExport]
        public Guid DonationID { get; set; }
        [DoNotExport]
        public Guid PaymentScheduleID { get; set; }
        [DoNotExport]
        public Guid InvoiceID { get; set; }

        public string InvoiceNumber { get; set; }
        public string InvoiceDate { get; set; }

        public string ActualGivingName { get; set; }
        public string DonorProfile { get; set; }
        /// <summary>
        /// Schedule, invoice and remaining amounts are plain decimals, not nullable, so a missing
        /// value shows up as zero rather than as empty.
        /// </summary>
        public decimal PaymentScheduleAmountDue { get; set; }
        public string OwnerDescription { get; set; }
        public string Status  { get; set; }
        public decimal InvoiceAmount { get; set; }
        public bool InvoicePaidToDate  { get; set; }
        public decimal InvoiceAmountDue  { get; set; }
        public string PaymentDueDate  { get; set; }
        public decimal AmountRemaining { get; set; }
        public string InvoiceBillingName { get; set; }
        public string InvoiceBillingAddress { get; set; }
        public string InvoiceBillingEmail { get; set; }
        public string Campaign { get; set; }
        public string Appeal { get; set; }
        public string Fund { get; set; }
        public string Notes { get; set; }
        public decimal DonationAmount { get; set; }
        public string ParentTitle { get; set; }
        public string DonatedOn { get; set; }
        /// <summary>
        /// Unlike DonationID, this GUID is nullable, so a row can have no campaign.
        /// </summary>
        public Guid? DonationCampaignID{ get; set;    }

    }
}
