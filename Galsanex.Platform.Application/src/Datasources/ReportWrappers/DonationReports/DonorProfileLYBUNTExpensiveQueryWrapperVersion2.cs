/*
 * Produces the "Full" rows of the donor profile LYBUNT report by delegating to
 * DonorProfileLYBUNTQueryWrapperVersion2 and re-wrapping its rows. GetRawData sets
 * LoadAdditionalData in the shared parameter dictionary, takes the rows the LYBUNT wrapper
 * returns, and copies each into a new instance of this class in the same order. The class is both
 * the datasource and the row type. Its properties are the columns, covering profile, address and
 * enrolment details as well as in-range and lifetime giving figures, with Formatted strings
 * derived when read. Metadata is tied to rows through DonorProfileID.
 */
namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    using System;
    using System.Collections.Generic;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Platform.Application.Views;
    using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

    /// <summary>
    /// Passing this class as both row-related generic arguments lets GetRawData return its own
    /// instances.
    /// </summary>
    public class DonorProfileLYBUNTExpensiveQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile,DonorProfileLYBUNTExpensiveQueryWrapperVersion2, DonorProfileLYBUNTExpensiveQueryWrapperVersion2>
    {
        /// <summary>
        /// Returns one output row per raw row, in the same order; no raw rows gives an empty list.
        /// </summary>
        public override List<DonorProfileLYBUNTExpensiveQueryWrapperVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // Sets the flag on the caller's dictionary before delegating, so the LYBUNT wrapper
            // receives it along with every other parameter. The flag is still set after this
            // method returns.
            Parameters["LoadAdditionalData"] = true;

            DonorProfileLYBUNTQueryWrapperVersion2 q = new DonorProfileLYBUNTQueryWrapperVersion2();
            // The rows come back typed by the LYBUNT wrapper, which is why each one is copied into
            // this class below.
            var rawData = q.GetRawData(Parameters, modifier, Selected);
            List<DonorProfileLYBUNTExpensiveQueryWrapperVersion2> newList = new List<DonorProfileLYBUNTExpensiveQueryWrapperVersion2>();
            foreach (var rawItem in rawData)
            {
                DonorProfileLYBUNTExpensiveQueryWrapperVersion2 newItem = new DonorProfileLYBUNTExpensiveQueryWrapperVersion2();
                // CopyProperties fills the new row from the raw row. Getter-only members such as
                // CurrentDate and the Formatted strings have no setter to fill and are computed
                // when read.
                newItem.CopyProperties(rawItem);
                newList.Add(newItem);
            }
            return newList;
        }

        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        /// <summary>
        /// Returns the same fixed GUID on every call; it differs from both advanced comparison
        /// wrappers' IDs.
        /// </summary>
        public override Guid DatasourceID()
        {
            return new Guid("6501A7DA-3A83-48A9-93CA-5545F75DFE63");
        }

        public override string DatasourceTitle()
        {
            return "Donor Profile LYBUNT: Full";
        }

        /// <summary>
        /// Names DonorProfileID below as the metadata parent. Unlike the advanced comparison Full
        /// wrapper, this class has no ExplicitMetaDataListPropertyName override.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return "DonorProfileID";
        }

        public Guid DonorProfileID { get; set; }

        public string DonorProfileGivingName { get; set; }

        public string DonorType { get; set; }

        public string DonorProfileGreeting { get; set; }

        public string LastDonatedDate { get; set; }

        /// <summary>
        /// Uses the short date pattern "d" of the current culture and drops the time. A null result
        /// from ToDateTimeNullable formats as an empty string.
        /// </summary>
        public string LastDonatedDateFormatted
        {
            get { return string.Format("{0:d}", LastDonatedDate.ToDateTimeNullable()); }
        }

        public string LastDonationType { get; set; }

        public string MembersInDonorProfile { get; set; }

        /// <summary>
        /// The address is kept whole here and also split into parts in the six fields that follow.
        /// </summary>
        public string DonorProfileDefaultAddress { get; set; }
        public string DonorProfileDefaultAddressLine1 { get; set; }
        public string DonorProfileDefaultAddressLine2 { get; set; }
        public string DonorProfileDefaultAddressCity { get; set; }
        public string DonorProfileDefaultAddressRegion { get; set; }
        public string DonorProfileDefaultAddressPostalCode { get; set; }
        public string DonorProfileDefaultAddressCountry { get; set; }
        public string DonorProfileDefaultEmailAddress { get; set; }
        public string DonorProfileDefaultPhoneNumber { get; set; }

        /// <summary>
        /// The notes, roles, tags and program fields are plain strings with no logic in this class.
        /// </summary>
        public string DonorProfileNotes { get; set; }
        public string DonorRoles { get; set; }
        public string DonorSubRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }

        /// <summary>
        /// Computed from client settings at each read and never stored, so it shows the time the
        /// row is read.
        /// </summary>
        public string CurrentDate
        {
            get { return Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowShortFormatted(); }
        }

        public string CurrentDateLong
        {
            get { return Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowLongFormatted(); }
        }

        /// <summary>
        /// InDateRange and Lifetime figures pair by name stem, for example
        /// NumberOfDonationsInDateRange with NumberOfDonationsLifetime.
        /// </summary>
        public int NumberOfDonationsInDateRange { get; set; }

        [IsMoney]
        public decimal AmountDonatedInDateRange { get; set; }

        [IsMoney]
        public decimal AverageDonationInDateRange { get; set; }

        [IsMoney]
        public decimal AmountPaidInDateRange { get; set; }

        [IsMoney]
        public decimal PledgeAmountPaidInDateRange { get; set; }

        [IsMoney]
        public decimal PledgeAmountRemainingInDateRange { get; set; }

        [IsMoney]
        public decimal AmountMatchedInDateRange { get; set; }

        [IsMoney]
        public decimal AmountResponsibleInDateRange { get; set; }

        public int NumberOfDonationsLifetime { get; set; }

        [IsMoney]
        public decimal AmountDonatedLifetime { get; set; }

        [IsMoney]
        public decimal AverageDonationLifetime { get; set; }

        [IsMoney]
        public decimal AmountPaidLifetime { get; set; }

        [IsMoney]
        public decimal PledgeAmountPaidLifetime { get; set; }

        [IsMoney]
        public decimal PledgeAmountRemainingLifetime { get; set; }

        [IsMoney]
        public decimal AmountMatchedLifetime { get; set; }

        [IsMoney]
        public decimal AmountResponsibleLifetime { get; set; }

        /// <summary>
        /// Each Formatted property from here on is read-only and is rebuilt from its decimal by
        /// ToMoneyString at every read.
        /// </summary>
        public string AmountDonatedInDateRangeFormatted
        {
            get { return AmountDonatedInDateRange.ToMoneyString(); }
        }

        public string AverageDonationInDateRangeFormatted
        {
            get { return AverageDonationInDateRange.ToMoneyString(); }
        }

        public string AmountPaidInDateRangeFormatted
        {
            get { return AmountPaidInDateRange.ToMoneyString(); }
        }

        public string PledgeAmountPaidInDateRangeFormatted
        {
            get { return PledgeAmountPaidInDateRange.ToMoneyString(); }
        }

        public string PledgeAmountRemainingInDateRangeFormatted
        {
            get { return PledgeAmountRemainingInDateRange.ToMoneyString(); }
        }

        public string AmountMatchedInDateRangeFormatted
        {
            get { return AmountMatchedInDateRange.ToMoneyString(); }
        }

        public string AmountResponsibleInDateRangeFormatted
        {
            get { return AmountResponsibleInDateRange.ToMoneyString(); }
        }

        /// <summary>
        /// The Total names read the Lifetime fields, so for example AmountPaidTotalFormatted
        /// formats AmountPaidLifetime.
        /// </summary>
        public string AmountDonatedTotalFormatted
        {
            get { return AmountDonatedLifetime.ToMoneyString(); }
        }

        public string AverageDonationTotalFormatted
        {
            get { return AverageDonationLifetime.ToMoneyString(); }
        }

        public string AmountPaidTotalFormatted
        {
            get { return AmountPaidLifetime.ToMoneyString(); }
        }

        public string PledgeAmountPaidTotalFormatted
        {
            get { return PledgeAmountPaidLifetime.ToMoneyString(); }
        }

        public string PledgeAmountRemainingTotalFormatted
        {
            get { return PledgeAmountRemainingLifetime.ToMoneyString(); }
        }

        public string AmountMatchedTotalFormatted
        {
            get { return AmountMatchedLifetime.ToMoneyString(); }
        }

        public string AmountResponsibleTotalFormatted
        {
            get { return AmountResponsibleLifetime.ToMoneyString(); }
        }

        [IsMoney]
        public decimal LargestDonationInDateRange { get; set; }

        public string LargestDonationInDateRangeFormatted
        {
            get { return LargestDonationInDateRange.ToMoneyString(); }
        }

        /// <summary>
        /// Kept as a string with no Formatted counterpart, unlike LastDonatedDate; LastGiftDate and
        /// FirstGiftDate below are the same.
        /// </summary>
        public string DateOfLargestDonationInDateRange { get; set; }

        [IsMoney]
        public decimal LargestDonationLifetime { get; set; }

        public string LargestDonationLifetimeFormatted
        {
            get { return LargestDonationLifetime.ToMoneyString(); }
        }

        public string DateOfLargestDonationLifetime { get; set; }

        [IsMoney]
        public decimal LastGiftAmount { get; set; }

        public string LastGiftAmountFormatted
        {
            get { return LastGiftAmount.ToMoneyString(); }
        }

        public string LastGiftDate { get; set; }

        [IsMoney]
        public decimal FirstGiftAmount { get; set; }

        public string FirstGiftAmountFormatted
        {
            get { return FirstGiftAmount.ToMoneyString(); }
        }

        public string FirstGiftDate { get; set; }

        /// <summary>
        /// MetaDataParentPropertyName points to DonorProfileID, not to this list.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }

        public string FilterDescription { get; set; }

        public string FilterOppositeDescription { get; set; }

        public string FilterOperatorDescription { get; set; }
    }
}
