/*
 * Produces the full donor profile recency rows by reusing the basic recency wrapper. GetRawData
 * sets the "LoadAdditionalData" flag in the caller's dictionary, runs
 * DonorProfileRecencyQueryWrapperVersion2.GetRawData with the same arguments, and copies each
 * returned row into an instance of this class. This class is both the datasource and its own row
 * type, so the properties declared below are the targets CopyProperties fills. Besides the fields
 * it shares with the basic rows, it declares address, contact, notes, role, tag and program
 * fields. The ID, title, view type and parent property name are fixed values reported to the base
 * class.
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
    public class DonorProfileRecencyExpensiveQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile, DonorProfileRecencyExpensiveQueryWrapperVersion2, DonorProfileRecencyExpensiveQueryWrapperVersion2>
    {
        
        public override List<DonorProfileRecencyExpensiveQueryWrapperVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // This writes into the caller's dictionary, so the flag stays set after the method
            // returns. It is written before the inner call so that it is present when the inner
            // wrapper applies the dictionary to its query parameters.
            Parameters["LoadAdditionalData"] = true;
            // The inner wrapper does the parameter parsing, the filter attachment and the query
            // run, and the modifier and selection are passed straight through to it.
            DonorProfileRecencyQueryWrapperVersion2 wrapper = new DonorProfileRecencyQueryWrapperVersion2();
            var rows = wrapper.GetRawData(Parameters, modifier, Selected);
            var newRows = new List<DonorProfileRecencyExpensiveQueryWrapperVersion2>();
            // Builds one new row per returned row, in the same order, and an empty result gives an
            // empty list. The computed properties such as the Formatted strings need no copying,
            // because they derive from the copied values when read.
            foreach (var row in rows)
            {
                var newRow = new DonorProfileRecencyExpensiveQueryWrapperVersion2();
                newRow.CopyProperties(row);
                newRows.Add(newRow);
            }            
            return newRows;
        }

        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            // This ID differs from the basic recency datasource's ID, so the two remain separate
            // datasources even though this one delegates to the other.
            return new Guid("8F741EED-19D6-49E1-AEB1-5FE2F0846782");
        }

        public override string DatasourceTitle()
        {
            return "Donor Profile Recency: Full";
        }

        public override string MetaDataParentPropertyName()
        {
            // Names the DonorProfileID property below as a string, so a rename must update both.
            return "DonorProfileID";
        }

        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string DonorType { get; set; }
        public string DonorProfileGreeting { get; set; }
		public string LastDonatedDate { get; set; }
		/// <summary>
		/// Gives an empty string when converting LastDonatedDate yields null, and otherwise the
		/// current culture's short date.
		/// </summary>
		public string LastDonatedDateFormatted { get { return string.Format("{0:d}", LastDonatedDate.ToDateTimeNullable()); } }
		public string LastDonationType { get; set; }
		/// <summary>
		/// These address, contact, role, tag and program fields are plain strings with no
		/// formatting of their own, and the basic recency wrapper does not declare them.
		/// </summary>
		public string MembersInDonorProfile { get; set; }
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
        /// Both current-date values are evaluated from the client clock on each read and are never
        /// copied or stored.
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

        public string AmountDonatedInDateRangeFormatted { get { return AmountDonatedInDateRange.ToMoneyString(); } }
        public string AverageDonationInDateRangeFormatted { get { return AverageDonationInDateRange.ToMoneyString(); } }
        public string AmountPaidInDateRangeFormatted { get { return AmountPaidInDateRange.ToMoneyString(); } }
		public string PledgeAmountPaidInDateRangeFormatted { get { return PledgeAmountPaidInDateRange.ToMoneyString(); } }
		public string PledgeAmountRemainingInDateRangeFormatted { get { return PledgeAmountRemainingInDateRange.ToMoneyString(); } }
		public string AmountMatchedInDateRangeFormatted { get { return AmountMatchedInDateRange.ToMoneyString(); } }
        public string AmountResponsibleInDateRangeFormatted { get { return AmountResponsibleInDateRange.ToMoneyString(); } }

        /// <summary>
        /// Total here means Lifetime, so each of these formats the matching Lifetime decimal, for
        /// example AmountPaidTotalFormatted formats AmountPaidLifetime.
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
        /// This is the only member in this class marked DoNotExport.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }
        public string FilterDescription { get; set; }
        public string FilterOppositeDescription { get; set; }
        public string FilterOperatorDescription { get; set; }
    }
}
