/*
 * Acts as the basic donor profile recency datasource and is also the inner step of the full
 * recency datasource, which calls its GetRawData and copies the rows. Validate hands the
 * parameters to a new DonorProfileRecencyQueryVersion2. GetRawData creates another query and fills
 * its parameter object from the incoming dictionary, then from the optional "ReportParameters"
 * dictionary. It then sets the modifier, the selection and any of four filter configs, and returns
 * what Run produces. The fixed ID, title, view and parent property name describe the datasource to
 * its base class. The properties below are the report fields, some of them computed on read.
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
    public class DonorProfileRecencyQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile, DonorProfileRecencyQueryVersion2, DonorProfileRecencyQueryWrapperVersion2>
    {
        /// <summary>
        /// Validation runs on its own query instance and shares nothing with GetRawData, so it does
        /// not see the filters or the selection.
        /// </summary>
        public override ValidationResultCollection Validate(ParameterDictionary parameters)
        {
            DonorProfileRecencyQueryVersion2 internalDatasource = new DonorProfileRecencyQueryVersion2();
            return internalDatasource.ValidateParameters(parameters);
        }        
        public override List<DonorProfileRecencyQueryVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // Order matters: top-level values go in first and the nested "ReportParameters" values
            // after them, so the nested set is applied last. Keys such as "LoadAdditionalData",
            // written by the full recency wrapper, arrive through this same top-level dictionary.
            DonorProfileRecencyQueryVersion2.Parameters qParameters = new DonorProfileRecencyQueryVersion2.Parameters();
            qParameters.ApplyDictionary(Parameters);
            var userParams = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
            if (userParams != null)
                qParameters.ApplyDictionary(userParams);
            // Set after both dictionaries, so the caller's modifier replaces any modifier value
            // they carried.
            qParameters.Modifier = modifier;

            DonorProfileRecencyQueryVersion2 qDS = new DonorProfileRecencyQueryVersion2();
            qDS.SelectedIDs = Selected;
            // Scans the dictionary from AttachFilters for four known keys, and other keys pass
            // through the switch without effect. A value of the wrong type becomes null through
            // as, and an absent key leaves that filter property unset by this method.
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
            // The selection and filters ride on qDS rather than on qParameters, which is why they
            // are assigned before Run.
            return qDS.Run(qParameters);
        }

        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            // Returns the same Guid on every call, and the full recency datasource has its own,
            // different ID.
            return new Guid("0F025C8B-2586-4B67-AE57-CA1E4F650299");
        }

        public override string DatasourceTitle()
        {
            return "Donor Profile Recency: Basic";
        }

        public override string MetaDataParentPropertyName()
        {
            // This is a string copy of the DonorProfileID property name, so keep the two in step
            // on a rename.
            return "DonorProfileID";
        }

        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string DonorType { get; set; }
        public string DonorProfileGreeting { get; set; }
        public string LastDonatedDate { get; set; }
		public string MembersInDonorProfile { get; set; }
		/// <summary>
		/// It is declared after MembersInDonorProfile but depends only on LastDonatedDate. The
		/// {0:d} pattern gives the current culture's short date, and a null conversion result gives
		/// an empty string.
		/// </summary>
		public string LastDonatedDateFormatted { get { return string.Format("{0:d}", LastDonatedDate.ToDateTimeNullable()); } }
		public string LastDonationType { get; set; }
        /// <summary>
        /// Computed from the client clock each time it is read, so the value is never stored on the
        /// row.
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
        /// Each Formatted string is recomputed from its decimal through ToMoneyString, so setting
        /// the decimal is enough to change it.
        /// </summary>
        public string AmountDonatedInDateRangeFormatted { get { return AmountDonatedInDateRange.ToMoneyString(); } }
        public string AverageDonationInDateRangeFormatted { get { return AverageDonationInDateRange.ToMoneyString(); } }
        public string AmountPaidInDateRangeFormatted { get { return AmountPaidInDateRange.ToMoneyString(); } }
		public string PledgeAmountPaidInDateRangeFormatted { get { return PledgeAmountPaidInDateRange.ToMoneyString(); } }
		public string PledgeAmountRemainingInDateRangeFormatted { get { return PledgeAmountRemainingInDateRange.ToMoneyString(); } }
		public string AmountMatchedInDateRangeFormatted { get { return AmountMatchedInDateRange.ToMoneyString(); } }
        public string AmountResponsibleInDateRangeFormatted { get { return AmountResponsibleInDateRange.ToMoneyString(); } }

        /// <summary>
        /// The Total names map to the Lifetime values, for example AverageDonationTotalFormatted
        /// formats AverageDonationLifetime.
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
        /// The date fields here are raw strings, and unlike LastDonatedDate none of them has a
        /// formatted companion.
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
        /// DoNotExport is on this member alone, and the member is typed as a ParameterDictionary.
        /// </summary>
        [DoNotExport]
        public ParameterDictionary MetaDatas { get; set; }
        public string FilterDescription { get; set; }
        public string FilterOppositeDescription { get; set; }
        public string FilterOperatorDescription { get; set; }
    }
}
