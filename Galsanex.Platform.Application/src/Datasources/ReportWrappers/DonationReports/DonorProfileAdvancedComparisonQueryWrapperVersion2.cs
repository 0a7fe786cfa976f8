/*
 * Runs the donor profile advanced comparison query and serves its results as the "Basic"
 * datasource; it also validates parameters through that same query type. GetRawData turns the
 * incoming ParameterDictionary into a typed Parameters object, applies a nested "ReportParameters"
 * dictionary after the outer one, and attaches the query modifier. It then prepares a query
 * instance with the selected IDs and up to four filters taken from the dictionary that
 * AttachFilters returns, and calls Run with the parameters. The rows returned are of the query
 * type, not of this class. The properties declared here describe the row columns, with Formatted
 * strings derived from the stored values.
 */
namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    using System;
    using System.Collections.Generic;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Platform.Application.Views;
    using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application.Reporting.ReportDatasources;

    /// <summary>
    /// Unlike the two expensive wrappers, the second generic argument here is the query type, which
    /// is what GetRawData returns.
    /// </summary>
    public class DonorProfileAdvancedComparisonQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile, DonorProfileAdvancedComparisonQueryVersion2, DonorProfileAdvancedComparisonQueryWrapperVersion2>
    {
        /// <summary>
        /// Builds a fresh query only to call ValidateParameters, so validation uses no state from
        /// any earlier GetRawData call.
        /// </summary>
        public override ValidationResultCollection Validate(ParameterDictionary parameters)
        {
            DonorProfileAdvancedComparisonQueryVersion2 q = new DonorProfileAdvancedComparisonQueryVersion2();
            return q.ValidateParameters(parameters);
        }

        /// <summary>
        /// Two objects are built. q carries the parameter values and the modifier, while schema
        /// carries the selected IDs and filters and does the running.
        /// </summary>
        public override List<DonorProfileAdvancedComparisonQueryVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            DonorProfileAdvancedComparisonQueryVersion2.Parameters q = new DonorProfileAdvancedComparisonQueryVersion2.Parameters();
            // The whole outer dictionary is applied first, including entries the expensive
            // wrappers add before calling here, such as LoadAdditionalData.
            q.ApplyDictionary(Parameters);
            // A missing key yields null, and the nested dictionary is then skipped. When it is
            // present it is applied second, so its values are applied after the outer ones.
            Dictionary<string, object> reportParameters = Parameters.GetValueOr("ReportParameters", (Dictionary<string, object>)null);
            if (reportParameters != null) q.ApplyDictionary(reportParameters);
            // The modifier is passed through unchanged, null included.
            q.Modifier = modifier;
            DonorProfileAdvancedComparisonQueryVersion2 schema = new DonorProfileAdvancedComparisonQueryVersion2();

            // Selected is passed on without checks, so a null or empty list reaches the query as
            // it is.
            schema.SelectedIDs = Selected;

            // Filters are read from the dictionary that AttachFilters returns for Parameters, not
            // from Parameters directly.
            ParameterDictionary pd = Platform.Application.Views.DevExpressReportChooser.AttachFilters(Parameters);
            // Only the four keys below are used: a primary and a secondary filter, each with a
            // system and a custom form. Any other key is ignored, and each comparison is exact and
            // case-sensitive.
            foreach (var key in pd.Keys)
            {
                if (key == "PrimarySystemFilter")
                {
                    // The as cast yields null when the stored value has another type, so a value
                    // of the wrong type leaves this filter null instead of throwing.
                    schema.PrimarySystemFilter = pd[key] as ReportSystemFilterConfig;
                }
                else if (key == "PrimaryCustomFilter")
                {
                    schema.PrimaryCustomFilter = pd[key] as ReportCustomFilterConfig;
                }
                else if (key == "SecondarySystemFilter")
                {
                    schema.SecondarySystemFilter = pd[key] as ReportSystemFilterConfig;
                }
                else if (key == "SecondaryCustomFilter")
                {
                    schema.SecondaryCustomFilter = pd[key] as ReportCustomFilterConfig;
                }
            }

            // Run receives only the typed parameters, while the filters and selected IDs travel on
            // schema itself, so all of them must be set before this call.
            var newData = schema.Run(q);
            return newData;
        }

        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("8EF47E6C-F6C6-4F55-9950-8B76EDF4CE82");
        }

        public override string DatasourceTitle()
        {
            return "Donor Profile Advanced Comparison: Basic";
        }

        /// <summary>
        /// Names DonorProfileID below as the property that links a row to its metadata; renaming
        /// that property without changing this string breaks the link.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return "DonorProfileID";
        }

        public Guid DonorProfileID { get; set; }

        public string DonorProfileGivingName { get; set; }

        public string DonorType { get; set; }

        public string DonorProfileGreeting { get; set; }

        /// <summary>
        /// Stored as a string and parsed only when LastDonatedDateFormatted is read.
        /// </summary>
        public string LastDonatedDate { get; set; }

        /// <summary>
        /// Uses the standard short date pattern "d" of the current culture and drops the time. When
        /// ToDateTimeNullable gives null, string.Format writes an empty string.
        /// </summary>
        public string LastDonatedDateFormatted
        {
            get { return string.Format("{0:d}", LastDonatedDate.ToDateTimeNullable()); }
        }

        public string LastDonationType { get; set; }

        /// <summary>
        /// Computed from client settings at each read and never stored.
        /// </summary>
        public string CurrentDate
        {
            get { return Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowShortFormatted(); }
        }

        public string CurrentDateLong
        {
            get { return Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowLongFormatted(); }
        }

        public int NumberOfDonationsInDateRange { get; set; }

        /// <summary>
        /// The two EachYear values are strings kept beside the numeric totals, and this class does
        /// not format them.
        /// </summary>
        public string NumberOfDonationsEachYearInDateRange { get; set; }

        [IsMoney]
        public decimal AmountDonatedInDateRange { get; set; }

        public string AmountDonatedEachYearInDateRange { get; set; }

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
        /// The Total names format the Lifetime fields. AverageDonationTotalFormatted reads
        /// AverageDonationLifetime, and so on for the other six in this group.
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
        /// Held as a string with no Formatted property of its own, unlike LastDonatedDate.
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
