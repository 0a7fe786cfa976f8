/*
 * Supplies donation rows for one donor profile by reusing DonationFullQuery. When no rows are
 * selected, GetRawData narrows that query by writing a DonorProfileID column filter into the
 * "Modifiers" parameter. When rows are selected, it passes the selection through and leaves the
 * parameters as they are. Each result row is copied into an instance of this class, whose public
 * properties DatasourceHelper.GetColumnsFor reads as the exportable columns.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
namespace Galsanex.Platform.Application.Datasources {
    /// <summary>
    /// Instances serve both as the datasource and as its row type, so GetRawData returns a list of
    /// this same class.
    /// </summary>
    public class DonorProfileDonationsFromDonationsGridQuery : GalsanexDatasourceBase<DonorProfile, DonorProfileDonationsFromDonationsGridQuery, DonorProfileDonationsFromDonationsGridQuery> {
        public override List<DonorProfileDonationsFromDonationsGridQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected) {
            Guid? DonorProfileID = Parameters.GetValueOr<Guid?>("DonorProfileID", null);
            // A missing DonorProfileID reads as null. With no selected IDs either, there is
            // nothing to scope the query to, so null is returned instead of every donation.
            if (DonorProfileID == null && (Selected == null || Selected.Count == 0)) return null;
            // Selected IDs take priority: when any are given, the donor profile ID is not applied
            // as a filter.
            if (Selected == null || Selected.Count == 0) { //then we basically just get them all and apply a filter on the donor profile id.
                // Starts from the caller's filter configuration so its other column filters are
                // kept. A missing configuration, or a missing filter list, is replaced by an empty
                // one.
                QueryModifierConfiguration qconfig = Parameters.GetValueOr<QueryModifierConfiguration>("Modifiers", null);
                if (qconfig == null) qconfig = new QueryModifierConfiguration();
                qconfig.ColumnFilters = qconfig.ColumnFilters ?? new List<ColumnFilter>();
                // An existing DonorProfileID filter is overwritten, not duplicated; a filter value
                // "A" becomes the requested profile's ID, and only the first such filter changes.
                // DonorProfileID is non-null here because of the earlier return.
                var filter = qconfig.ColumnFilters.Where(x => x.PropertyName == "DonorProfileID").FirstOrDefault();
                if (filter != null) filter.Value = "" + DonorProfileID.Value;
                else {
                    qconfig.ColumnFilters.Add(new ColumnFilter {
                        PropertyName = "DonorProfileID",
                        Type = "string",
                        Value = "" + DonorProfileID.Value,
                    });
                }
                // Writes the configuration back into the caller's dictionary, so the caller's
                // Parameters keep the added filter after this call.
                Parameters["Modifiers"] = qconfig;
            }
            var query = new DonationFullQuery();
            // DonationFullQuery runs the query itself; CopyProperties then fills each new row from
            // a result row.
            var DonationQueryResult = query.Run(Parameters, Selected);
            var Result = DonationQueryResult.Select(x => {
                var newRecord = new DonorProfileDonationsFromDonationsGridQuery();
                newRecord.CopyProperties(x);
                return newRecord;
            }).ToList();

            return Result;
        }
        public override Type ViewName() {
            return typeof(DonationView);
        }
        public override Guid DatasourceID() {
            // GetDatasource finds this class by this fixed ID, so it must stay unique among all
            // datasources and unchanged for existing callers.
            return new Guid("5B5E51A6-1D38-4758-A568-14AA5067799A");
        }
        public override string DatasourceTitle() {
            return "Donations for Donor Profile";
        }
        public override string MetaDataParentPropertyName() {
            return "DonationID";
        }
        /// <summary>
        /// Each public property below is a possible export column, matched by exact name to an
        /// ExportMapColumn's SourceName, so renaming one breaks maps that use the old name.
        /// </summary>
        public Guid DonationID { get; set; }
        public Guid DonorProfileID { get; set; }
        public string PersonIDs { get; set; }
        public string DonationType { get; set; }
        public decimal AmountDonated { get; set; }
        public string AmountDonatedFormatted { get; set; }
        public decimal? PledgeAmountPaid { get; set; }
        public string PledgeAmountPaidFormatted { get; set; }
        public decimal? PledgeRemainingAmount { get; set; }
        public string PledgeRemainingAmountFormatted { get; set; }
        public string DonatedOn { get; set; }
        public string DonatedOnLong { get; set; }
        public string DonatedOnShort { get; set; }
        public string DonationTemplate { get; set; }
        /// <summary>
        /// DoNotExport removes this property from GetColumnsFor, so it stays on the row but never
        /// becomes an export column; the campaign, fund and appeal ID properties below work the
        /// same way.
        /// </summary>
        [DoNotExport]
        public int ParentSystemClassID { get; set; }
        public Guid ParentID { get; set; }
        public string ParentTitle { get; set; }
        public string ParentType { get; set; }
        public string PersonFirstName { get; set; }
        public string PersonLastName { get; set; }
        public string CompanyName { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string DonorProfileGreeting { get; set; }
        public string DonorProfileAddressLine1 { get; set; }
        public string DonorProfileAddressLine2 { get; set; }
        public string DonorProfileCity { get; set; }
        public string DonorProfileRegion { get; set; }
        public string DonorProfilePostalCode { get; set; }
        public string DonorProfileCountryCode { get; set; }
        public string DonorProfileEmailAddressTitle { get; set; }
        public string DonorProfilePhoneNumberTitle { get; set; }
        public string MembersInDonorProfile { get; set; }
        public string CurrentProgramOfWards { get; set; }
        public string Roles { get; set; }
        public string MemberTags { get; set; }
        public string AddressSalutationFirstname { get; set; }
        public string AddressSalutationLastname { get; set; }
        public string AddressFamilySalutation { get; set; }
        public string AddressTitle { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailAddress { get; set; }
        [DoNotExport]
        public Guid? DonationCampaignID { get; set; }
        public string Campaign { get; set; }
        public string CampaignCode { get; set; }
        public decimal? CampaignGoalAmount { get; set; }
        public string CampaignGoalAmountFormatted { get; set; }
        public decimal? CampaignRaised { get; set; }
        public string CampaignRaisedFormatted { get; set; }
        [DoNotExport]
        public Guid? FundID { get; set; }
        public string Fund { get; set; }
        public string FundCode { get; set; }
        public decimal? FundGoalAmount { get; set; }
        public string FundGoalAmountFormatted { get; set; }
        public decimal? FundRaised { get; set; }
        public string FundRaisedFormatted { get; set; }
        [DoNotExport]
        public Guid? DonationAppealID { get; set; }
        public string Appeal { get; set; }
        public string AppealCode { get; set; }
        public decimal? AppealGoalAmount { get; set; }
        public string AppealGoalAmountFormatted { get; set; }
        public decimal? AppealRaised { get; set; }
        public string AppealRaisedFormatted { get; set; }
        public string LastPaymentMethod { get; set; }
        public string LastPaymentDate { get; set; }
        public string LastPaymentNumber { get; set; }
        public decimal? LastPaymentAmount { get; set; }
        public string LastPaymentAmountFormatted { get; set; }
        public string LastFourOnCreditCard { get; set; }
        public string NameOnCard { get; set; }
        public string CheckNumber { get; set; }
        public string NameOnCheck { get; set; }
        public string AdjustmentReason { get; set; }
        public string AdjustmentApprovedByOther { get; set; }
        public string AdjustmentComments { get; set; }
        public string OtherPaymentType { get; set; }
        public string OtherPaymentName { get; set; }
        public string OtherPaymentAccountNumber { get; set; }
        public string OtherPaymentNote { get; set; }
        public string CashTakenFrom { get; set; }
        public string CashGivenTo { get; set; }
        public string PersonalizedNote { get; set; }
        public string InHonorOf { get; set; }
        public string InMemoryOf { get; set; }
        public bool InKind { get; set; }
        public string Notes { get; set; }
    }
}
