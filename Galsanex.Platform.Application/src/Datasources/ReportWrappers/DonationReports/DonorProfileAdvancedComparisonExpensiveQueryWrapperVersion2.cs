/*
 * Produces the "Full" rows of the donor profile advanced comparison report by reusing the basic
 * comparison wrapper instead of running its own query. GetRawData sets LoadAdditionalData in the
 * shared parameter dictionary, lets DonorProfileAdvancedComparisonQueryWrapperVersion2 build and
 * run the query, and copies each returned row into an instance of this class. The class is its own
 * row type, so the properties below are the columns a report bound to this datasource can show.
 * The read-only Formatted properties are derived from the decimal amounts each time they are read.
 * Metadata is located through ExplicitMetaDataListPropertyName rather than through a parent ID
 * property.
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
    /// This class is both the second and the third generic argument, so one type serves as the
    /// datasource and as the row type that GetRawData returns.
    /// </summary>
    public class DonorProfileAdvancedComparisonExpensiveQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile, DonorProfileAdvancedComparisonExpensiveQueryWrapperVersion2, DonorProfileAdvancedComparisonExpensiveQueryWrapperVersion2>
    {
        /// <summary>
        /// The result has one row per raw row, in the same order as the basic wrapper returns them;
        /// an empty raw list gives an empty list.
        /// </summary>
        public override List<DonorProfileAdvancedComparisonExpensiveQueryWrapperVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // This writes into the caller's dictionary, not a copy, so the flag is still set after
            // this call returns. It must be set before the delegate call, because the basic
            // wrapper passes this same dictionary to ApplyDictionary and AttachFilters.
            Parameters["LoadAdditionalData"] = true;
            DonorProfileAdvancedComparisonQueryWrapperVersion2 q = new DonorProfileAdvancedComparisonQueryWrapperVersion2();
            // The raw rows are of the query type DonorProfileAdvancedComparisonQueryVersion2, not
            // of this class, which is why the loop below converts them.
            var rawData = q.GetRawData(Parameters, modifier, Selected);
            List<DonorProfileAdvancedComparisonExpensiveQueryWrapperVersion2> newList = new List<DonorProfileAdvancedComparisonExpensiveQueryWrapperVersion2>();
            foreach (var rawItem in rawData)
            {
                DonorProfileAdvancedComparisonExpensiveQueryWrapperVersion2 newItem = new DonorProfileAdvancedComparisonExpensiveQueryWrapperVersion2();
                // Fills the new row from the raw row through CopyProperties. Getter-only members
                // such as CurrentDate and the Formatted strings have no setter to fill, so they
                // are computed when read.
                newItem.CopyProperties(rawItem);
                newList.Add(newItem);
            }
            return newList;
        }

        /// <summary>
        /// All three wrappers in this document return this same view type.
        /// </summary>
        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        /// <summary>
        /// Returns the same fixed GUID on every call. It differs from the basic wrapper's ID, so
        /// the two datasources stay distinct.
        /// </summary>
        public override Guid DatasourceID()
        {
            return new Guid("43944106-BB73-4C40-9196-CEE8EC73B395");
        }

        /// <summary>
        /// The "Full" suffix sets this title apart from the basic wrapper's "Basic" title wherever
        /// both are listed.
        /// </summary>
        public override string DatasourceTitle()
        {
            return "Donor Profile Advanced Comparison: Full";
        }

        /// <summary>
        /// Returns null, unlike the basic and LYBUNT wrappers, which return "DonorProfileID".
        /// Metadata for these rows is named through ExplicitMetaDataListPropertyName below instead.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return null;
        }

        /// <summary>
        /// Always reports "MetaDatas", the List&lt;MetaDataValue&gt; property on this class. The
        /// setter discards any value, so assigning another name leaves the getter unchanged.
        /// </summary>
        public override string ExplicitMetaDataListPropertyName
        {
            get
            {
                return "MetaDatas";
            }

            set
            {

            }
        }

        /// <summary>
        /// Row key. The basic wrapper names this property as its metadata parent, while this class
        /// returns null for that.
        /// </summary>
        public Guid DonorProfileID { get; set; }

        public string DonorProfileGivingName { get; set; }

        public string MembersInDonorProfile { get; set; }

        public string DonorType { get; set; }

        public string DonorProfileGreeting { get; set; }

        public string DonorProfileDefaultAddress { get; set; }
        public string DonorProfileDefaultAddressLine1 { get; set; }
        public string DonorProfileDefaultAddressLine2 { get; set; }
        public string DonorProfileDefaultAddressCity { get; set; }
        public string DonorProfileDefaultAddressRegion { get; set; }
        public string DonorProfileDefaultAddressPostalCode { get; set; }
        public string DonorProfileDefaultAddressCountry { get; set; }
        public string DonorProfileDefaultEmailAddress { get; set; }
        public string DonorProfileDefaultPhoneNumber { get; set; }

        public string DonorProfileNotes { get; set; }
        public string DonorRoles { get; set; }
        public string DonorSubRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }

        /// <summary>
        /// Computed from client settings at each read and never stored, so every row shows the time
        /// it is read, not the time of the query.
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
        /// InDateRange figures pair with Lifetime figures of the same name stem, for example
        /// AmountDonatedInDateRange with AmountDonatedLifetime.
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
        /// Each Formatted property is read-only and is rebuilt from its decimal through
        /// ToMoneyString on every read.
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
        /// The Total names format the Lifetime fields. AmountDonatedTotalFormatted reads
        /// AmountDonatedLifetime, and the same holds for the six that follow.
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
        /// Held as a string rather than a DateTime, with no Formatted counterpart, so this class
        /// applies no date formatting to it.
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
        /// This is the list named by ExplicitMetaDataListPropertyName above; renaming this property
        /// without changing that getter breaks the link.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }

        /// <summary>
        /// The three Filter descriptions are plain settable strings with no logic in this class.
        /// </summary>
        public string FilterDescription { get; set; }

        public string FilterOppositeDescription { get; set; }

        public string FilterOperatorDescription { get; set; }
    }
}
