/*
 * Serves a donation summary report for each donor profile, in its full variant, as a report
 * datasource. Validate and GetRawData each build a new DonationSummaryByDonorProfileQueryVersion2.
 * GetRawData fills a report parameter object from the incoming dictionary, turns on
 * LoadAdditionalData, copies the selected IDs and up to four filter configs onto the query, and
 * returns the rows the query produces. The identity methods return a fixed GUID, title and view
 * type. The properties declare the columns, and each Formatted property is derived from its
 * decimal on every read.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using JalmeVo.APIs.Reports.Development;
using System.Data.Linq.SqlClient;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// The class passes itself as the third type argument to the base. Its columns fall into
    /// groups: profile details, in-range totals, lifetime totals, and the largest, first and last
    /// gifts.
    /// </summary>
    public class DonationSummaryByDonorProfileExpensiveQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile, DonationSummaryByDonorProfileQueryVersion2, DonationSummaryByDonorProfileExpensiveQueryWrapperVersion2>
    {
        #region prototypes
        
            /// <summary>
            /// Validation goes to a new query instance that is never run, so the parameter rules
            /// come from the query class, the same class GetRawData runs.
            /// </summary>
            public override ValidationResultCollection Validate(ParameterDictionary p)
        {
            var query = new DonationSummaryByDonorProfileQueryVersion2();
            return query.ValidateParameters(p);
        }

        public override List<DonationSummaryByDonorProfileQueryVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            var paramBuilder = new DonationSummaryByDonorProfileReport.Parameters();

            // Load the flat report parameters out of the Parameter dictionary
            paramBuilder.ApplyDictionary(Parameters);
            // The other donor-profile wrapper never sets this flag. It is set only here, after the
            // flat values are applied, and it is what separates this full (slow) datasource from
            // the plain one.
            paramBuilder.LoadAdditionalData = true;

            // A nested dictionary stored under ReportParameters is applied after the flat values,
            // so a key present in both is applied twice and the nested value comes last. When the
            // entry is missing, GetValueOr returns null and this step is skipped.
            var reportParams = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (reportParams != null)
                paramBuilder.ApplyDictionary(reportParams);

            // instantiate the query object
            var query = new DonationSummaryByDonorProfileQueryVersion2();

            // set the ids
            query.SelectedIDs = Selected;

            // Filters come from the dictionary that AttachFilters returns, not from Parameters
            // directly. They must be on the query before Run is called further down.
            var finalizedParameters = DevExpressReportChooser.AttachFilters(Parameters);

            // Only the four filter keys are copied, and every other key is ignored. Each as cast
            // gives null when the value has a different type, so a mistyped entry leaves that
            // filter null instead of throwing. Dictionary keys are unique, so each filter is
            // assigned at most once.
            foreach (var key in finalizedParameters.Keys)
            {
                if (key == "PrimarySystemFilter")
                {
                    query.PrimarySystemFilter = (finalizedParameters[key] as ReportSystemFilterConfig);
                }
                else if (key == "PrimaryCustomFilter")
                {
                    query.PrimaryCustomFilter = (finalizedParameters[key] as ReportCustomFilterConfig);
                }
                else if (key == "SecondarySystemFilter")
                {
                    query.SecondarySystemFilter = (finalizedParameters[key] as ReportSystemFilterConfig);
                }
                else if (key == "SecondaryCustomFilter")
                {
                    query.SecondaryCustomFilter = (finalizedParameters[key] as ReportCustomFilterConfig);
                }
            }

            // run the query
            List<DonationSummaryByDonorProfileQueryVersion2> queryResults = query.Run(paramBuilder);

            return queryResults;
        }

        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            // The value is constant for this class. The two donor-profile wrappers differ here, in
            // their titles and in the LoadAdditionalData flag.
            return new Guid("2AE4A331-F3C0-4359-932A-2EEF19721B3F");
        }

        public override string DatasourceTitle()
        {
            return "Donation Summary by Donor Profile: Full (Slow)";
        }

        public override string MetaDataParentPropertyName()
        {
            // Returns null, so no metadata parent property is named. Metadata is reached through
            // ExplicitMetaDataListPropertyName and MetaDatas instead.
            return null;
        }
        #endregion

        /// <summary>
        /// The getter always returns "MetaDatas", while the setter forwards to the base. A value
        /// assigned here therefore never changes what this getter returns.
        /// </summary>
        public override string ExplicitMetaDataListPropertyName { get => "MetaDatas"; set => base.ExplicitMetaDataListPropertyName = value; }
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }

        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string MembersInDonorProfile { get; set; }

        public string DonorType { get; set; }

        public string DonorProfileGreeting { get; set; }
        /// <summary>
        /// The address appears twice: once combined, and once split into lines, city, region,
        /// postal code and country. All of them are plain settable strings.
        /// </summary>
        public string DonorProfileDefaultAddress { get; set; }
        public string DonorProfileDefaultAddressLine1 { get; set; }
        public string DonorProfileDefaultAddressLine2 { get; set; }
        public string DonorProfileDefaultAddressCity { get; set; }
        public string DonorProfileDefaultAddressRegion { get; set; }
        public string DonorProfileDefaultAddressPostalCode { get; set; }
        public string DonorProfileDefaultAddressCountry { get; set; }
        public string DonorProfileDefaultEmailAddress { get; set; }
        public string DonorProfileDefaultPhone { get; set; }

        public string DonorProfileNotes { get; set; }
        public string DonorRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }

        /// <summary>
        /// Both date properties are recomputed from the client's current time on each read and are
        /// never stored.
        /// </summary>
        public string CurrentDate { get => Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowShortFormatted(); }
        public string CurrentDateLong { get => Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowLongFormatted(); }

        public string TermsAndProgramsEnrolled { get; set; }


        /// <summary>
        /// These are the in-range totals. Each money value has a Formatted twin below that calls
        /// ToMoneyString on it when read.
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

        public string AmountDonatedInDateRangeFormatted
        {
            get => AmountDonatedInDateRange.ToMoneyString();
        }
        public string AverageDonationInDateRangeFormatted
        {
            get => AverageDonationInDateRange.ToMoneyString();
        }
        public string AmountPaidInDateRangeFormatted
        {
            get => AmountPaidInDateRange.ToMoneyString();
        }
        public string PledgeAmountPaidInDateRangeFormatted
        {
            get => PledgeAmountPaidInDateRange.ToMoneyString();
        }
        public string PledgeAmountRemainingInDateRangeFormatted
        {
            get => PledgeAmountRemainingInDateRange.ToMoneyString();
        }
        public string AmountMatchedInDateRangeFormatted
        {
            get => AmountMatchedInDateRange.ToMoneyString();
        }
        public string AmountResponsibleInDateRangeFormatted
        {
            get => AmountResponsibleInDateRange.ToMoneyString();
        }

        /// <summary>
        /// The Total formatted properties read the Lifetime values. For example,
        /// AmountDonatedTotalFormatted formats AmountDonatedLifetime, so the names of a raw column
        /// and its formatted column do not match.
        /// </summary>
        public string AmountDonatedTotalFormatted
        {
            get => AmountDonatedLifetime.ToMoneyString();
        }
        public string AverageDonationTotalFormatted
        {
            get => AverageDonationLifetime.ToMoneyString();
        }
        public string AmountPaidTotalFormatted
        {
            get => AmountPaidLifetime.ToMoneyString();
        }
        public string PledgeAmountPaidTotalFormatted
        {
            get => PledgeAmountPaidLifetime.ToMoneyString();
        }
        public string PledgeAmountRemainingTotalFormatted
        {
            get => PledgeAmountRemainingLifetime.ToMoneyString();
        }
        public string AmountMatchedTotalFormatted
        {
            get => AmountMatchedLifetime.ToMoneyString();
        }
        public string AmountResponsibleTotalFormatted
        {
            get => AmountResponsibleLifetime.ToMoneyString();
        }

        [IsMoney]
        public decimal LargestDonationInDateRange { get; set; }
        public string LargestDonationInDateRangeFormatted
        {
            get => LargestDonationInDateRange.ToMoneyString();
        }
        /// <summary>
        /// The dates of the largest, first and last gifts are stored as strings, so they are shown
        /// as given and not formatted here.
        /// </summary>
        public string DateOfLargestDonationInDateRange { get; set; }
        [IsMoney]
        public decimal LargestDonationLifetime { get; set; }
        public string LargestDonationLifetimeFormatted
        {
            get => LargestDonationLifetime.ToMoneyString();
        }
        public string DateOfLargestDonationLifetime { get; set; }


        [IsMoney]
        public decimal LastGiftAmount { get; set; }

        /// <summary>
        /// Expression-bodied form with the same behavior as the block-bodied Formatted getters
        /// above.
        /// </summary>
        public string LastGiftAmountFormatted => LastGiftAmount.ToMoneyString();

        public string LastGiftDate { get; set; }

        [IsMoney]
        public decimal FirstGiftAmount { get; set; }

        public string FirstGiftAmountFormatted => FirstGiftAmount.ToMoneyString();

        public string FirstGiftDate { get; set; }



        public string FilterDescription { get; set; }
    }
}
