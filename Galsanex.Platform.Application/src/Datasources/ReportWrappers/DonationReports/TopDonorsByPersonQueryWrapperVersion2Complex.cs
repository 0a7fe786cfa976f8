/*
 * Supplies data for the complex top-donors-by-person report. GetRawData turns the caller's
 * parameter dictionary, a query modifier and a list of selected IDs into a
 * TopDonorsByPersonQueryVersion2.Parameters object and a query, then returns whatever the query's
 * Run produces. The parameters are layered in a fixed order: the outer dictionary, then a forced
 * LoadAdditionalData flag, then any nested ReportParameters dictionary, then the modifier. Filters
 * from DevExpressReportChooser are copied onto the query before it runs. The rest of the class
 * identifies the datasource and declares properties for donor identity, address, contact,
 * enrollment text, rank, counts and money amounts, with each money amount paired with a read-only
 * formatted string.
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
    public class TopDonorsByPersonQueryWrapperVersion2Complex : GalsanexDatasourceBase<Person, TopDonorsByPersonQueryVersion2,  TopDonorsByPersonQueryWrapperVersion2Complex>
    {        
        
        #region report datasource interfaces
        //this is where your data comes from
        public override List<TopDonorsByPersonQueryVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // A new Parameters object is built on every call, so nothing carries over between
            // report runs. The outer dictionary is applied to it first.
            TopDonorsByPersonQueryVersion2.Parameters rp = new TopDonorsByPersonQueryVersion2.Parameters();
            rp.ApplyDictionary(Parameters);

            // This is set after the outer dictionary, so no outer entry decides it, but before the
            // nested ReportParameters dictionary is applied. The Simple wrapper never sets this
            // flag.
            rp.LoadAdditionalData = true;

            // An optional nested dictionary is read from the ReportParameters key with null as the
            // fallback. When it is absent, the null check skips the second ApplyDictionary call
            // and only the outer values apply.
            var reportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if(reportParameters != null) rp.ApplyDictionary(reportParameters);

            // This is assigned after both dictionaries, so the modifier passed in is the final
            // value on rp, whatever the dictionaries held.
            rp.Modifier = modifier;

            var query = new TopDonorsByPersonQueryVersion2();

            // Selected goes straight to SelectedIDs. This method does not check it for null or
            // empty.
            query.SelectedIDs = Selected;

            //store filters from dev-ex report chooser
            var filterParams = DevExpressReportChooser.AttachFilters(Parameters);

            // Only the four named keys are used, and any other key is ignored. Each as cast gives
            // null instead of throwing when the value has another type, so a mistyped entry clears
            // that filter on the query.
            foreach (var key in filterParams.Keys)
            {
                if (key == "PrimarySystemFilter") query.PrimarySystemFilter = filterParams[key] as ReportSystemFilterConfig;
                else if (key == "PrimaryCustomFilter") query.PrimaryCustomFilter = filterParams[key] as ReportCustomFilterConfig;
                else if (key == "SecondarySystemFilter") query.SecondarySystemFilter = filterParams[key] as ReportSystemFilterConfig;
                else if (key == "SecondaryCustomFilter") query.SecondaryCustomFilter = filterParams[key] as ReportCustomFilterConfig;
            }

            // The list from Run is returned as is, with no further filtering or sorting here.
            var results = query.Run(rp);

            return results;
        }
        #endregion
        
        #region report wrapper interface

        
        /// <summary>
        /// The view is PersonView, the same view type the Simple wrapper returns.
        /// </summary>
        public override Type ViewName()
        {
            return typeof(PersonView);
        }

        /// <summary>
        /// A Guid is parsed from the same fixed string on each call, so the value never changes
        /// between calls. It differs from the Simple wrapper's identifier.
        /// </summary>
        public override Guid DatasourceID()
        {
            return new Guid("B5AB169C-6FB5-4E8F-A361-19A388158ABC");
        }

        public override string DatasourceTitle()
        {
            return "Top Donors by Person (Version 2, Complex)";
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
        public string DonorAddressGreeting { get; set; } 
        public string DonorFullAddress { get; set; } 
        public string DonorAddressLine1 { get; set; } 
        public string DonorAddressLine2 { get; set; } 
        public string DonorAddressCity { get; set; } 
        public string DonorAddressRegion { get; set; } 
        public string DonorAddressPostalCode { get; set; } 
        public string DonorAddressCountry { get; set; } 
        public string DonorEmailAddress { get; set; } 
        public string DonorPhone { get; set; } 
        public string ClassOf { get; set; } 
        public string AdmissionRecordGraduationDate { get; set; } 
        public string AlumnusRecordGraduationDate { get; set; } 
        public string DonorRoles { get; set; } 
        public string DonorTags { get; set; } 
        public string CurrentProgramsOfWards { get; set; } 
        public string CurrentlyEnrolledPrograms { get; set; } 
        public string TermsAndProgramsEnrolled { get; set; } 
        /// <summary>
        /// The date is not stored. Each read asks ClientSettingsHelper for the client's current
        /// time, so two reads can give different text.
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
        /// Money values are plain decimals marked IsMoney. The Formatted properties below run
        /// ToMoneyString on each read, so they always reflect the current decimal.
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
        /// The Total names read the Lifetime values: AmountDonatedTotalFormatted formats
        /// AmountDonatedLifetime, and so on through AmountResponsibleTotalFormatted.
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
        /// The date properties here are plain strings, so this class does no date parsing or
        /// formatting on them.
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
