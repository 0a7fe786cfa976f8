/*
 * Acts as the simple SYBUNT datasource over donor profiles, and the full SYBUNT wrapper also calls
 * its GetRawData. Validate hands the parameters to a new DonorProfileSYBUNTQueryVersion2.
 * GetRawData builds that query's typed parameters from the outer dictionary and an optional nested
 * ReportParameters one, then attaches the modifier and the selected IDs. It copies up to four
 * report filters from DevExpressReportChooser.AttachFilters and returns the rows Run produces. The
 * properties hold donor fields and date-range and lifetime giving figures, with ToMoneyString text
 * for the money values.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// Rows come back as DonorProfileSYBUNTQueryVersion2, the second type argument; the full SYBUNT
    /// wrapper copies those rows onto its own type.
    /// </summary>
    public class DonorProfileSYBUNTQueryWrapperVersion2 : GalsanexDatasourceBase<DonorProfile, DonorProfileSYBUNTQueryVersion2, DonorProfileSYBUNTQueryWrapperVersion2>
    {
        /// <summary>
        /// A fresh query instance is used only to run its ValidateParameters, whose result is
        /// returned unchanged.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection Validate(Galsanex.Common.Lib.ParameterDictionary parameters)
        {
            return new DonorProfileSYBUNTQueryVersion2().ValidateParameters(parameters);
        }

        #region IDatasource Members

        public override List<DonorProfileSYBUNTQueryVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {

            DonorProfileSYBUNTQueryVersion2.Parameters p = new DonorProfileSYBUNTQueryVersion2.Parameters();

            // LoadAdditionalData is not forced here and takes whatever value the dictionaries
            // carry, which is how the full SYBUNT wrapper switches it on by writing it into
            // Parameters first.
            p.ApplyDictionary(Parameters);

            // The nested dictionary is optional: a missing key yields null and skips the second
            // ApplyDictionary, and when present it is applied after the outer one.
            var ReportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);

            //if the report parameters are set, we need to push them up into this thing so we can use them.
            if (ReportParameters != null) p.ApplyDictionary(ReportParameters);

            // The modifier is set after both ApplyDictionary calls, so neither dictionary can
            // replace it.
            p.Modifier = modifier;
            DonorProfileSYBUNTQueryVersion2 q = new DonorProfileSYBUNTQueryVersion2();
            // Selected is assigned exactly as passed, null included, with no SelectAllDonations
            // check.
            q.SelectedIDs = Selected;



            // Only the four filter keys below are read, and other keys are ignored. A value of an
            // unexpected type becomes null through as rather than throwing.
            ParameterDictionary fs = DevExpressReportChooser.AttachFilters(Parameters);

            foreach (var key in fs.Keys)
            {
                //Filters
                if (key == "PrimarySystemFilter")
                {
                    q.PrimarySystemFilter = fs[key] as ReportSystemFilterConfig;
                }
                else if (key == "PrimaryCustomFilter")
                {
                    q.PrimaryCustomFilter = fs[key] as ReportCustomFilterConfig;
                }
                else if (key == "SecondarySystemFilter")
                {
                    q.SecondarySystemFilter = fs[key] as ReportSystemFilterConfig;
                }
                else if (key == "SecondaryCustomFilter")
                {
                    q.SecondaryCustomFilter = fs[key] as ReportCustomFilterConfig;
                }

            }

            // The selection and filters sit on q and everything else on p, so all of it must be in
            // place before Run.
            var results = q.Run(p);

            return results;

        }

        public override Type ViewName()
        {
            return typeof(DonorProfileView);
        }

        public override Guid DatasourceID()
        {
            // This identifier is distinct from the full SYBUNT wrapper's.
            return new Guid("E5B5F2DA-BB3C-46F1-B2FF-67F2A9298CF2");
        }

        public override string DatasourceTitle()
        {
            return "Donor Profile SYBUNT: Simple(FAST)";
        }

        public override string MetaDataParentPropertyName()
        {
            // Metadata is linked through DonorProfileID, the same name the full wrapper returns.
            return "DonorProfileID";
        }



        #region IDatasource Members

        public Guid DonorProfileID { get; set; }

        public string DonorProfileGivingName { get; set; }

        public string DonorType { get; set; }

        public string DonorProfileGreeting { get; set; }

        public string LastDonatedDate { get; set; }
        /// <summary>
        /// ToDateTimeNullable converts the stored text, and {0:d} prints the current culture's
        /// short date. A null result formats as an empty string.
        /// </summary>
        public string LastDonatedDateFormatted { get { return string.Format("{0:d}", LastDonatedDate.ToDateTimeNullable()); } }

        public string LastDonationType { get; set; }
        #endregion

        #region Calculated Values

        /// <summary>
        /// The current date is computed from ClientSettingsHelper on each read and never stored, so
        /// repeated reads can differ.
        /// </summary>
        public string CurrentDate { get { return Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowShortFormatted(); } }

        public string CurrentDateLong { get { return Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowLongFormatted(); } }


        public int NumberOfDonationsInDateRange { get; set; }

        /// <summary>
        /// The EachYear values are strings next to the numeric totals; this class only holds them.
        /// </summary>
        public string NumberOfDonationsEachYearInDateRange { get; set; }

        [IsMoney()]

        public decimal AmountDonatedInDateRange { get; set; }

        public string AmountDonatedEachYearInDateRange { get; set; }

        [IsMoney()]
        public decimal AverageDonationInDateRange { get; set; }

        [IsMoney()]
        public decimal AmountPaidInDateRange { get; set; }

        [IsMoney()]
        public decimal PledgeAmountPaidInDateRange { get; set; }

        [IsMoney()]
        public decimal PledgeAmountRemainingInDateRange { get; set; }

        [IsMoney()]
        public decimal AmountMatchedInDateRange { get; set; }

        [IsMoney()]
        public decimal AmountResponsibleInDateRange { get; set; }

        public int NumberOfDonationsLifetime { get; set; }

        [IsMoney()]
        public decimal AmountDonatedLifetime { get; set; }

        [IsMoney()]
        public decimal AverageDonationLifetime { get; set; }

        [IsMoney()]
        public decimal AmountPaidLifetime { get; set; }

        [IsMoney()]
        public decimal PledgeAmountPaidLifetime { get; set; }

        [IsMoney()]
        public decimal PledgeAmountRemainingLifetime { get; set; }

        [IsMoney()]
        public decimal AmountMatchedLifetime { get; set; }
        [IsMoney()]

        public decimal AmountResponsibleLifetime { get; set; }

        /// <summary>
        /// Every Formatted property is computed on read from its decimal through ToMoneyString and
        /// has no setter.
        /// </summary>
        public string AmountDonatedInDateRangeFormatted { get { return this.AmountDonatedInDateRange.ToMoneyString(); } }
        public string AverageDonationInDateRangeFormatted { get { return this.AverageDonationInDateRange.ToMoneyString(); } }
        public string AmountPaidInDateRangeFormatted { get { return this.AmountPaidInDateRange.ToMoneyString(); } }
        public string PledgeAmountPaidInDateRangeFormatted { get { return this.PledgeAmountPaidInDateRange.ToMoneyString(); } }
        public string PledgeAmountRemainingInDateRangeFormatted { get { return this.PledgeAmountRemainingInDateRange.ToMoneyString(); } }
        public string AmountMatchedInDateRangeFormatted { get { return this.AmountMatchedInDateRange.ToMoneyString(); } }
        public string AmountResponsibleInDateRangeFormatted { get { return this.AmountResponsibleInDateRange.ToMoneyString(); } }

        /// <summary>
        /// Total-named Formatted properties read the Lifetime values; no Total field exists, so a
        /// Lifetime rename must be carried into these getters.
        /// </summary>
        public string AmountDonatedTotalFormatted { get { return this.AmountDonatedLifetime.ToMoneyString(); } }
        public string AverageDonationTotalFormatted { get { return this.AverageDonationLifetime.ToMoneyString(); } }
        public string AmountPaidTotalFormatted { get { return this.AmountPaidLifetime.ToMoneyString(); } }
        public string PledgeAmountPaidTotalFormatted { get { return this.PledgeAmountPaidLifetime.ToMoneyString(); } }
        public string PledgeAmountRemainingTotalFormatted { get { return this.PledgeAmountRemainingLifetime.ToMoneyString(); } }
        public string AmountMatchedTotalFormatted { get { return this.AmountMatchedLifetime.ToMoneyString(); } }
        public string AmountResponsibleTotalFormatted { get { return this.AmountResponsibleLifetime.ToMoneyString(); } }

        [IsMoney()]
        public decimal LargestDonationInDateRange { get; set; }

        public string LargestDonationInDateRangeFormatted { get { return this.LargestDonationInDateRange.ToMoneyString(); } }

        /// <summary>
        /// Dates of the largest, last and first gifts are kept as strings with no formatted
        /// companion, unlike their IsMoney amounts.
        /// </summary>
        public string DateOfLargestDonationInDateRange { get; set; }

        [IsMoney()]
        public decimal LargestDonationLifetime { get; set; }

        public string LargestDonationLifetimeFormatted { get { return this.LargestDonationLifetime.ToMoneyString(); } }

        public string DateOfLargestDonationLifetime { get; set; }

        [IsMoney()]
        public decimal LastGiftAmount { get; set; }

        public string LastGiftAmountFormatted { get { return this.LastGiftAmount.ToMoneyString(); } }

        public string LastGiftDate { get; set; }

        [IsMoney()]
        public decimal FirstGiftAmount { get; set; }

        public string FirstGiftAmountFormatted { get { return this.FirstGiftAmount.ToMoneyString(); } }

        public string FirstGiftDate { get; set; }
        #endregion


        [DoNotExport()]
        public ParameterDictionary MetaDatas { get; set; }

        public string FilterDescription { get; set; }
        public string FilterOppositeDescription { get; set; }
        public string FilterOperatorDescription { get; set; }





        #endregion
    }
}
