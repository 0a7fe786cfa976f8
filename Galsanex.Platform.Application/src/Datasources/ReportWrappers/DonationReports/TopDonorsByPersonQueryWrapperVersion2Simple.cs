/*
 * Supplies data for the simple top-donors-by-person report. Validate and GetRawData each create
 * their own TopDonorsByPersonQueryVersion2. Validate only checks the parameter dictionary.
 * GetRawData layers the outer dictionary, any nested ReportParameters dictionary and the modifier
 * into a Parameters object, attaches the report chooser's filters to the query and returns the
 * query's results. The remaining members identify the datasource and declare a narrower set of
 * properties than the complex wrapper: donor name and company, rank, counts and money amounts,
 * each paired with a read-only formatted string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    public class TopDonorsByPersonQueryWrapperVersion2Simple : GalsanexDatasourceBase<Person, TopDonorsByPersonQueryVersion2,  TopDonorsByPersonQueryWrapperVersion2Simple>
    {                       
        #region report datasource interfaces
        /// <summary>
        /// Validation uses a throwaway query instance, so it shares no state with the query
        /// GetRawData creates later. The collection from ValidateParameters is returned unchanged.
        /// </summary>
        public override ValidationResultCollection Validate(ParameterDictionary parameters)
        {
            return new TopDonorsByPersonQueryVersion2().ValidateParameters(parameters);
        }

        //this is where your data comes from
        public override List<TopDonorsByPersonQueryVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // Unlike the complex wrapper, this method never sets LoadAdditionalData. It keeps
            // whatever the Parameters default or the two dictionaries give it.
            TopDonorsByPersonQueryVersion2.Parameters rp = new TopDonorsByPersonQueryVersion2.Parameters();
            rp.ApplyDictionary(Parameters);

            // The nested ReportParameters dictionary is applied second, so for a key present in
            // both dictionaries it is the later application. When it is absent, the null check
            // skips it.
            var reportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if(reportParameters != null) rp.ApplyDictionary(reportParameters);

            // The modifier is set after both dictionaries so the one passed in is the final value.
            rp.Modifier = modifier;

            var query = new TopDonorsByPersonQueryVersion2();

            // Selected is handed to the query without any null or empty check.
            query.SelectedIDs = Selected;

            //store filters from dev-ex report chooser
            var filterParams = DevExpressReportChooser.AttachFilters(Parameters);

            // Only PrimarySystemFilter, PrimaryCustomFilter, SecondarySystemFilter and
            // SecondaryCustomFilter are copied, and other keys are ignored. A value of the wrong
            // type becomes null through the as cast instead of throwing.
            foreach (var key in filterParams.Keys)
            {
                if (key == "PrimarySystemFilter") query.PrimarySystemFilter = filterParams[key] as ReportSystemFilterConfig;
                else if (key == "PrimaryCustomFilter") query.PrimaryCustomFilter = filterParams[key] as ReportCustomFilterConfig;
                else if (key == "SecondarySystemFilter") query.SecondarySystemFilter = filterParams[key] as ReportSystemFilterConfig;
                else if (key == "SecondaryCustomFilter") query.SecondaryCustomFilter = filterParams[key] as ReportCustomFilterConfig;
            }

            // The query's list is returned as is, with no further filtering or sorting in this
            // wrapper.
            var results = query.Run(rp);

            return results;
        }
        #endregion
        
        #region report wrapper interface

        
        public override Type ViewName()
        {
            return typeof(PersonView);
        }

        /// <summary>
        /// A Guid is parsed from the same fixed string on each call. It differs from the complex
        /// wrapper's identifier.
        /// </summary>
        public override Guid DatasourceID()
        {
            return new Guid("E66703A8-675E-4625-9A05-0B46761E60BB");
        }

        public override string DatasourceTitle()
        {
            return "Top Donors by Person (Version 2, Simple)";
        }

        public override string MetaDataParentPropertyName()
        {
            return null;
        }
        #endregion

        public Guid PersonID { get; set; } 
        public string DonorFirstname { get; set; } 
        public string DonorLastname { get; set; } 
        public string DonorCompany { get; set; }
        /// <summary>
        /// The date is computed on every read from the client's current time, so it is never
        /// stored.
        /// </summary>
        public string CurrentDate
        {
            get
            {
                return
                    Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowShortFormatted();
            }
        }


        public string CurrentDateLong
        {
            get
            {
                return
                    Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowLongFormatted();
            }
        }
        public int Rank { get; set; }
        public int NumberOfDonationsInDateRange { get; set; }
        /// <summary>
        /// Each money decimal carries IsMoney and has a matching Formatted property further down
        /// that calls ToMoneyString on every read.
        /// </summary>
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
        public string AmountDonatedInDateRangeFormatted { get { return AmountDonatedInDateRange.ToMoneyString(); } }
        public string AverageDonationInDateRangeFormatted { get { return AverageDonationInDateRange.ToMoneyString(); } }
        public string AmountPaidInDateRangeFormatted { get { return AmountPaidInDateRange.ToMoneyString(); } }
        public string PledgeAmountPaidInDateRangeFormatted { get { return PledgeAmountPaidInDateRange.ToMoneyString(); } }
        public string PledgeAmountRemainingInDateRangeFormatted { get { return PledgeAmountRemainingInDateRange.ToMoneyString(); } }
        public string AmountMatchedInDateRangeFormatted { get { return AmountMatchedInDateRange.ToMoneyString(); } }
        public string AmountResponsibleInDateRangeFormatted { get { return AmountResponsibleInDateRange.ToMoneyString(); } }
        /// <summary>
        /// The Total names read the Lifetime values: for example, AmountDonatedTotalFormatted
        /// formats AmountDonatedLifetime.
        /// </summary>
        public string AmountDonatedTotalFormatted { get { return AmountDonatedLifetime.ToMoneyString(); } }
        public string AverageDonationTotalFormatted { get { return AverageDonationLifetime.ToMoneyString(); } }
        public string AmountPaidTotalFormatted { get { return AmountPaidLifetime.ToMoneyString(); } }
        public string PledgeAmountPaidTotalFormatted { get { return PledgeAmountPaidLifetime.ToMoneyString(); } }
        public string PledgeAmountRemainingTotalFormatted { get { return PledgeAmountRemainingLifetime.ToMoneyString(); } }
        public string AmountMatchedTotalFormatted { get { return AmountMatchedLifetime.ToMoneyString(); } }
        public string AmountResponsibleTotalFormatted { get { return AmountResponsibleLifetime.ToMoneyString(); } }
        [IsMoney]
        public decimal LargestDonationInDateRange { get; set; }
        public string LargestDonationInDateRangeFormatted { get { return LargestDonationInDateRange.ToMoneyString(); } }
        /// <summary>
        /// The dates of the largest, last and first gifts are plain strings, so this class does no
        /// date conversion on them.
        /// </summary>
        public string DateOfLargestDonationInDateRange { get; set; } 
        [IsMoney]
        public decimal LargestDonationLifetime { get; set; }
        public string LargestDonationLifetimeFormatted { get { return LargestDonationLifetime.ToMoneyString(); } }
        public string DateOfLargestDonationLifetime { get; set; } 
        [IsMoney]
        public decimal LastGiftAmount { get; set; }
        public string LastGiftAmountFormatted { get { return LastGiftAmount.ToMoneyString(); } }
        public string LastGiftDate { get; set; } 
        [IsMoney]
        public decimal FirstGiftAmount { get; set; }
        public string FirstGiftAmountFormatted { get { return FirstGiftAmount.ToMoneyString(); } }
        public string FirstGiftDate { get; set; } 
        public string FilterDescription { get; set; }
    }
}
