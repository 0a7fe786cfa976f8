/*
 * Defines a datasource for donation payments. GetRawData looks up a method named "Search" on
 * DonationPayment at runtime, stores the selected IDs and the query modifier in the caller's
 * parameter dictionary, invokes the method with that dictionary, and returns the current page of
 * results. The other overrides return fixed values: a view type, a constant GUID, a display title
 * and no metadata parent property name. The public properties list the columns of a donation
 * payment row.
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
    public class DonationPaymentsQuery : GalsanexDatasourceBase<Donation, DonationPayment, DonationPaymentsQuery>
        {

         public override List<DonationPayment> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // The method is found by type and name at runtime, so renaming the Search method on
            // DonationPayment breaks this lookup without a compile error.
            var _method = MethodConfiguration.MethodInvoke(typeof(DonationPayment), "Search");
            // These two assignments change the dictionary the caller passed in and replace any
            // earlier values under these keys, so the caller sees both keys after the call.
            Parameters["PaymentAppliedToInvoiceIDs"] = Selected;
            Parameters["modifier"] = modifier;
            // The Search method must return a PagedResult<DonationPayment>; for any other result
            // the as-cast gives null and reading PagedData below throws.
            var res = _method.Invoke(Parameters) as PagedResult<DonationPayment>;

            // Only the current page is returned; any paging totals on the result are dropped.
            return res.PagedData;
        }

        public override Type ViewName()
        {
            return typeof(Views.DonationView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("3247C4BB-0BFD-476E-9DC3-8B9DE67754CE");
        }

        public override string DatasourceTitle()
        {
            return "Donation Payments";
        }

        public override string MetaDataParentPropertyName()
        {
            // Null means no property name is given as a metadata parent.
            return null;
        }

        public Guid DonationID{ get; set; }
        public string DonationType  { get; set; }
        public string PaymentDate { get; set; }
        public string DonorTitle  { get; set; }
        public string PaymentType  { get; set; }
        public decimal? Amount  { get; set; }
        public string DonorProfileTitle  { get; set; }
        public Guid? FundID{ get; set;    }
        public string FundTitle    { get; set; }
        public Guid? DonationCampaignID   { get; set; }
        public string DonationCampaignTitle    { get; set; }
        public Guid? DonationAppealID    { get; set; }
        public string DonationAppealTitle { get; set; }
        public string InvoicesAppliedTo { get; set; }


    }

}
