/*
 * Acts as the report datasource for the basic LYBUNT donor profile report. Validate and GetRawData
 * each create their own DonorProfileLYBUNTQueryVersion2: one checks the parameters and the other
 * runs the query. GetRawData builds the query's parameter object from the incoming dictionary and
 * its optional nested "ReportParameters" dictionary, then sets the modifier. It copies the
 * selected IDs and up to four filter configs onto the query and returns the rows the query
 * produces. The fixed ID, title, view type and parent property name describe the datasource to its
 * base class. The properties below are report fields, and the Formatted and current-date ones are
 * computed each time they are read.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using System.Data.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    public class DonorProfileLYBUNTQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile, DonorProfileLYBUNTQueryVersion2, DonorProfileLYBUNTQueryWrapperVersion2>
    {
        /// <summary>
        /// Uses a fresh query instance, so it shares no state with the instance GetRawData creates,
        /// and it sees neither the selection nor the filters.
        /// </summary>
        public override ValidationResultCollection Validate(ParameterDictionary parameters)
        {
            DonorProfileLYBUNTQueryVersion2 internalDatasource = new DonorProfileLYBUNTQueryVersion2();
            return internalDatasource.ValidateParameters(parameters);
        }        
        public override List<DonorProfileLYBUNTQueryVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // Top-level values are applied first and the nested "ReportParameters" values after
            // them, so the nested set is applied last. When that key is absent, GetValueOr returns
            // null and the second step is skipped.
            DonorProfileLYBUNTQueryVersion2.Parameters qParameters = new DonorProfileLYBUNTQueryVersion2.Parameters();
            qParameters.ApplyDictionary(Parameters);
            var userParams = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (userParams != null)
                qParameters.ApplyDictionary(userParams);
            // Assigned after both dictionaries, so the modifier passed in is the one the query
            // runs with, whatever the dictionaries held.
            qParameters.Modifier = modifier;

            DonorProfileLYBUNTQueryVersion2 qDS = new DonorProfileLYBUNTQueryVersion2();
            qDS.SelectedIDs = Selected;
            // Only the four filter keys below are read from the dictionary AttachFilters returns,
            // and any other key falls through the switch. Each cast uses as, so a value of another
            // type sets that filter to null instead of throwing. A key that is absent leaves that
            // filter property untouched by this method.
            ParameterDictionary under2 = DevExpressReportChooser.AttachFilters(Parameters);
            foreach (string str in under2.Keys)
            {
                switch (str)
                {
                    case "PrimarySystemFilter":
                        {
                            qDS.PrimarySystemFilter = under2[str] as ReportSystemFilterConfig;
                            break;
                        }
                    case "PrimaryCustomFilter":
                        {
                            qDS.PrimaryCustomFilter = under2[str] as ReportCustomFilterConfig;
                            break;
                        }
                    case "SecondarySystemFilter":
                        {
                            qDS.SecondarySystemFilter = under2[str] as ReportSystemFilterConfig;
                            break;
                        }                    
                    case "SecondaryCustomFilter":
                        {
                            qDS.SecondaryCustomFilter = under2[str] as ReportCustomFilterConfig;
                            break;
                        }
                }
            }
            // Run receives only qParameters, while the selection and filters travel on qDS itself,
            // which is why they are assigned before this call.
            return qDS.Run(qParameters);
        }

        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            // The Guid is parsed from the same literal on each call, so every call returns an
            // equal value.
            return new Guid("556B2007-8F8E-469A-8BA8-8F88137C0342");
        }

        public override string DatasourceTitle()
        {
            return "Donor Profile LYBUNT: Basic";
        }

        public override string MetaDataParentPropertyName()
        {
            // This string must match the DonorProfileID property below, and as a plain string it
            // will not follow a rename.
            return "DonorProfileID";
        }

        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string DonorType { get; set; }
        public string DonorProfileGreeting { get; set; }
		public string LastDonatedDate { get; set; }
		/// <summary>
		/// Reparsed on every read: the stored string goes through ToDateTimeNullable and then the
		/// current culture's {0:d} short-date pattern, and a null result formats as an empty
		/// string.
		/// </summary>
		public string LastDonatedDateFormatted { get { return string.Format("{0:d}", LastDonatedDate.ToDateTimeNullable()); } }
		public string LastDonationType { get; set; }
        /// <summary>
        /// Both current-date properties read the client clock through ClientSettingsHelper on each
        /// access, so nothing is stored and two reads may differ.
        /// </summary>
        public string CurrentDate { get { return ClientSettingsHelper.ClientNowShortFormatted(); } }
        public string CurrentDateLong { get { return ClientSettingsHelper.ClientNowLongFormatted(); } }
        public int NumberOfDonationsInDateRange { get; set; }

        [IsMoney] public decimal AmountDonatedInDateRange { get; set; }
        [IsMoney] public decimal AverageDonationInDateRange { get; set; }
        [IsMoney] public decimal AmountPaidInDateRange { get; set; }
		[IsMoney] public decimal PledgeAmountPaidInDateRange { get; set; }
		[IsMoney] public decimal PledgeAmountRemainingInDateRange { get; set; }
		[IsMoney] public decimal AmountMatchedInDateRange { get; set; }
        [IsMoney] public decimal AmountResponsibleInDateRange { get; set; }

        public int NumberOfDonationsLifetime { get; set; }
        [IsMoney] public decimal AmountDonatedLifetime { get; set; }
        [IsMoney] public decimal AverageDonationLifetime { get; set; }
        [IsMoney] public decimal AmountPaidLifetime { get; set; }
		[IsMoney] public decimal PledgeAmountPaidLifetime { get; set; }
		[IsMoney] public decimal PledgeAmountRemainingLifetime { get; set; }
		[IsMoney] public decimal AmountMatchedLifetime { get; set; }
        [IsMoney] public decimal AmountResponsibleLifetime { get; set; }

        /// <summary>
        /// Each Formatted property converts its decimal with ToMoneyString on every read, so
        /// setting the decimal is enough to change the text.
        /// </summary>
        public string AmountDonatedInDateRangeFormatted { get { return AmountDonatedInDateRange.ToMoneyString(); } }
        public string AverageDonationInDateRangeFormatted { get { return AverageDonationInDateRange.ToMoneyString(); } }
        public string AmountPaidInDateRangeFormatted { get { return AmountPaidInDateRange.ToMoneyString(); } }
		public string PledgeAmountPaidInDateRangeFormatted { get { return PledgeAmountPaidInDateRange.ToMoneyString(); } }
		public string PledgeAmountRemainingInDateRangeFormatted { get { return PledgeAmountRemainingInDateRange.ToMoneyString(); } }
		public string AmountMatchedInDateRangeFormatted { get { return AmountMatchedInDateRange.ToMoneyString(); } }
        public string AmountResponsibleInDateRangeFormatted { get { return AmountResponsibleInDateRange.ToMoneyString(); } }

        /// <summary>
        /// The Total names format the Lifetime amounts, for example AmountDonatedTotalFormatted
        /// shows AmountDonatedLifetime.
        /// </summary>
        public string AmountDonatedTotalFormatted { get { return AmountDonatedLifetime.ToMoneyString(); } }
        public string AverageDonationTotalFormatted { get { return AverageDonationLifetime.ToMoneyString(); } }
		public string AmountPaidTotalFormatted { get { return AmountPaidLifetime.ToMoneyString(); } }
		public string PledgeAmountPaidTotalFormatted { get { return PledgeAmountPaidLifetime.ToMoneyString(); } }
		public string PledgeAmountRemainingTotalFormatted { get { return PledgeAmountRemainingLifetime.ToMoneyString(); } }
		public string AmountMatchedTotalFormatted { get { return AmountMatchedLifetime.ToMoneyString(); } }
        public string AmountResponsibleTotalFormatted { get { return AmountResponsibleLifetime.ToMoneyString(); } }

        [IsMoney] public decimal LargestDonationInDateRange { get; set; }
        public string LargestDonationInDateRangeFormatted { get { return LargestDonationInDateRange.ToMoneyString(); } }
        /// <summary>
        /// Kept as a raw string, unlike LastDonatedDate, so no date formatting is applied to it.
        /// </summary>
        public string DateOfLargestDonationInDateRange { get; set; }
        
        [IsMoney] public decimal LargestDonationLifetime { get; set; }
        public string LargestDonationLifetimeFormatted { get { return LargestDonationLifetime.ToMoneyString(); } }
        public string DateOfLargestDonationLifetime { get; set; }

        [IsMoney] public decimal LastGiftAmount { get; set; }
		public string LastGiftAmountFormatted { get { return LastGiftAmount.ToMoneyString(); } }
		public string LastGiftDate { get; set; }
		[IsMoney] public decimal FirstGiftAmount { get; set; }
		public string FirstGiftAmountFormatted { get { return FirstGiftAmount.ToMoneyString(); } }
		public string FirstGiftDate { get; set; }
        /// <summary>
        /// This is the only member marked DoNotExport, and it holds a ParameterDictionary rather
        /// than a scalar report value.
        /// </summary>
        [DoNotExport]
        public ParameterDictionary MetaDatas { get; set; }
        /// <summary>
        /// The three filter description strings are plain settable fields, and nothing in this
        /// class assigns them.
        /// </summary>
        public string FilterDescription { get; set; }
        public string FilterOppositeDescription { get; set; }
        public string FilterOperatorDescription { get; set; }
    }
}
