/*
 * Serves the plain donation summary report for each donor profile as a report datasource. Validate
 * and GetRawData each build a new DonationSummaryByDonorProfileQueryVersion2. GetRawData loads
 * report parameters from the flat dictionary and then from any nested ReportParameters entry,
 * copies the selected IDs and the primary and secondary filter configs onto the query, and returns
 * the rows from Run. Unlike the full wrapper, it never sets LoadAdditionalData and has no
 * metadata, address, tag, role or program columns.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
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
    /// The class names itself as the base's third type argument. Its columns are the donor
    /// identity, the in-range and lifetime totals, and the largest, first and last gifts.
    /// </summary>
    public class DonationSummaryByDonorProfileQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile, DonationSummaryByDonorProfileQueryVersion2, DonationSummaryByDonorProfileQueryWrapperVersion2>
    {
        #region prototypes
        
            /// <summary>
            /// The parameter rules are read from a new query instance that is never run, so
            /// validation and GetRawData use the same query class.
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

            // The nested ReportParameters dictionary is applied after the flat values, so for a
            // shared key the nested value is applied last. A missing entry gives null and is
            // skipped.
            var reportParams = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (reportParams != null)
                paramBuilder.ApplyDictionary(reportParams);

            // instantiate the query object
            var query = new DonationSummaryByDonorProfileQueryVersion2();

            // set the ids
            query.SelectedIDs = Selected;

            // Filters are taken from the dictionary that AttachFilters returns and are set on the
            // query before Run is called.
            var finalizedParameters = DevExpressReportChooser.AttachFilters(Parameters);

            // Only the four filter keys are copied. The as casts give null when a value has
            // another type, and any other key is ignored.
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
            // This is a fixed identifier that differs from the full wrapper's GUID, so the two are
            // separate datasources.
            return new Guid("32B0D413-1A87-4FE0-B638-E4DA7A0434E8");
        }

        public override string DatasourceTitle()
        {
            return "Donation Summary by Donor Profile";
        }

        public override string MetaDataParentPropertyName()
        {
            // Returns null, so no metadata parent property is named, and this class declares no
            // metadata list property.
            return null;
        }
        #endregion

        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }

        public string DonorType { get; set; }

        /// <summary>
        /// Both values are recomputed from the client's current time on each read and are never
        /// stored.
        /// </summary>
        public string CurrentDate { get => Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowShortFormatted(); }
        public string CurrentDateLong { get => Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowLongFormatted(); }

        /// <summary>
        /// These are the in-range totals. Each money value gets a Formatted property below that
        /// calls ToMoneyString when read.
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
        /// AmountDonatedTotalFormatted formats AmountDonatedLifetime.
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
        /// The dates of the largest, first and last gifts are stored as strings and are not
        /// formatted here.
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



        /// <summary>
        /// A plain settable string with no logic in this class.
        /// </summary>
        public string FilterDescription { get; set; }
    }
}
