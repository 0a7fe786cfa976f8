/*
 * Exposes the donation summary by person query as a datasource over the person view, under the
 * plain title. It is the lighter counterpart of
 * DonationSummaryByPersonExpensiveQueryWrapperVersion2. GetRawData maps the caller's parameters,
 * then any nested ReportParameters dictionary, onto the report input, and attaches the selected
 * IDs and up to four filter configs to a fresh query. It returns the rows from Run and leaves
 * LoadAdditionalData as the dictionaries set it. The properties describe one person's giving:
 * name, company, email, in-range and lifetime totals, and formatted money strings.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// This class uses the same generic arguments as the expensive wrapper, with this class as the
    /// self type, so its rows are the same query type.
    /// </summary>
    public class DonationSummaryByPersonQueryWrapperVersion2 : GalsanexDatasourceBase<Person, Reporting.ReportDatasources.DonationReports.DonationSummaryByPersonQueryVersion2, DonationSummaryByPersonQueryWrapperVersion2>
    {
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection Validate(Galsanex.Common.Lib.ParameterDictionary p)
        {
            Reporting.ReportDatasources.DonationReports.DonationSummaryByPersonQueryVersion2 ds = new Reporting.ReportDatasources.DonationReports.DonationSummaryByPersonQueryVersion2();
            // A throwaway query object validates p. The wrapper holds no state that validation
            // would need.
            return ds.ValidateParameters(p);
        }

        public override List<Reporting.ReportDatasources.DonationReports.DonationSummaryByPersonQueryVersion2> GetRawData(Galsanex.Common.Lib.ParameterDictionary Parameters, Galsanex.Common.Lib.QueryModifier modifier, List<Guid> Selected)
        {
            JalmeVo.APIs.Reports.Development.DonationSummaryByPersonReport.Parameters Input = new JalmeVo.APIs.Reports.Development.DonationSummaryByPersonReport.Parameters();
            // The second ApplyDictionary call below runs on the same input after this one, so the
            // nested dictionary is applied last.
            Input.ApplyDictionary(Parameters);
            // A missing ReportParameters key falls back to the null default, and the second pass
            // is then skipped.
            Dictionary<string, object> reportParameters = Parameters.GetValueOr("ReportParameters", (Dictionary<string, object>)null);
            if (reportParameters != null)
            {
                Input.ApplyDictionary(reportParameters);
            }
            // Unlike the expensive wrapper, this wrapper never sets LoadAdditionalData before the
            // query is built.
            Reporting.ReportDatasources.DonationReports.DonationSummaryByPersonQueryVersion2 ds = new Reporting.ReportDatasources.DonationReports.DonationSummaryByPersonQueryVersion2();
            ds.SelectedIDs = Selected;
            // omit when not devexpress
            Galsanex.Common.Lib.ParameterDictionary p = Galsanex.Platform.Application.Views.DevExpressReportChooser.AttachFilters(Parameters);
            // Each key is compared to a filter property name produced by nameof, so renaming a
            // filter property changes which key is read. Keys that match none of the four names
            // are ignored.
            foreach (string k in p.Keys)
            {
                if (k == nameof(ds.PrimarySystemFilter))
                {
                    // The as cast gives null for a value of the wrong type, so a mistyped entry
                    // sets the filter to null without throwing; the same rule applies to the other
                    // three branches.
                    ds.PrimarySystemFilter = p[k] as ReportSystemFilterConfig;
                }
                else if (k == nameof(ds.PrimaryCustomFilter))
                {
                    ds.PrimaryCustomFilter = p[k] as ReportCustomFilterConfig;
                }
                else if (k == nameof(ds.SecondarySystemFilter))
                {
                    ds.SecondarySystemFilter = p[k] as ReportSystemFilterConfig;
                }
                else if (k == nameof(ds.SecondaryCustomFilter))
                {
                    ds.SecondaryCustomFilter = p[k] as ReportCustomFilterConfig;
                }

            }
            // end when not devexpress
            var qr = ds.Run(Input);
            // The query rows are returned unchanged, with no conversion into this wrapper type.
            return qr;
        }

        public override Type ViewName()
        {
            // The view type matches Person, the first generic argument.
            return typeof(Views.PersonView);
        }

        public override Guid DatasourceID()
        {
            // This constant Guid identifies this datasource and is distinct from the expensive
            // wrapper's ID, so the two stay separate datasources.
            return new Guid("FC18CE0B-E258-4B10-AA9A-90EC7FF1C674");
        }

        public override string DatasourceTitle()
        {
            return "Donation Summary by Person";
        }

        public override string MetaDataParentPropertyName()
        {
            // Both metadata overrides return fixed values that do not depend on the parameters.
            return null;
        }

        public override bool DontGetMetaDataForMe()
        {
            return true;
        }

        //Input
        public Guid PersonID { get; set; }

        /// <summary>
        /// This marker excludes the donation list from export, while the scalar summary fields
        /// around it carry no such marker.
        /// </summary>
        [Galsanex.Common.Admin.Views.DoNotExport]
        public List<Donation.Full> Donations { get; set; }

        // basic person data for the person.
        public string DonorFirstname { get; set; }
        public string DonorLastname { get; set; }
        public string DonorCompany { get; set; }
        /// <summary>
        /// The donor section stops here. Address, phone, graduation, role, tag and program fields
        /// appear only in the expensive wrapper.
        /// </summary>
        public string DonorEmailAddress { get; set; }

        //Utility
        public string CurrentDate
        {
            // This value is read fresh on each access from ClientSettingsHelper and has no setter.
            // CurrentDateLong below does the same with the long format.
            get { return Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowShortFormatted(); }
        }

        public string CurrentDateLong
        {
            get { return Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowLongFormatted(); }
        }


        // Reported statics. Here are the summary calulations for the selected date range.
        public int NumberOfDonationsInDateRange { get; set; }
        /// <summary>
        /// Each IsMoney decimal here has a matching read-only Formatted string further down; the
        /// int counts have none.
        /// </summary>
        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountDonatedInDateRange { get; set; }
        [Galsanex.Common.Lib.IsMoney]
        public decimal AverageDonationInDateRange { get; set; }
        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountPaidInDateRange { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal PledgeAmountPaidInDateRange { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal PledgeAmountRemainingInDateRange { get; set; }
        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountMatchedInDateRange { get; set; }
        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountResponsibleInDateRange { get; set; }

        /// <summary>
        /// These lifetime figures mirror the in-range block above, and their formatted strings are
        /// named with Total.
        /// </summary>
        public int NumberOfDonationsLifetime { get; set; }
        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountDonatedLifetime { get; set; }
        [Galsanex.Common.Lib.IsMoney]
        public decimal AverageDonationLifetime { get; set; }
        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountPaidLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal PledgeAmountPaidLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal PledgeAmountRemainingLifetime { get; set; }
        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountMatchedLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountResponsibleLifetime { get; set; }

        // formated
        public string AmountDonatedInDateRangeFormatted { get { return this.AmountDonatedInDateRange.ToMoneyString(); } }
        /// <summary>
        /// Each formatted getter converts its decimal with ToMoneyString on every read, so the text
        /// always follows the decimal's current value.
        /// </summary>
        public string AverageDonationInDateRangeFormatted { get { return this.AverageDonationInDateRange.ToMoneyString(); } }
        public string AmountPaidInDateRangeFormatted { get { return this.AmountPaidInDateRange.ToMoneyString(); } }

        public string PledgeAmountPaidInDateRangeFormatted { get { return this.PledgeAmountPaidInDateRange.ToMoneyString(); } }

        public string PledgeAmountRemainingInDateRangeFormatted { get { return this.PledgeAmountRemainingInDateRange.ToMoneyString(); } }
        public string AmountMatchedInDateRangeFormatted { get { return this.AmountMatchedInDateRange.ToMoneyString(); } }
        public string AmountResponsibleInDateRangeFormatted { get { return this.AmountResponsibleInDateRange.ToMoneyString(); } }

        /// <summary>
        /// The Total strings read the Lifetime decimals, for example AmountPaidTotalFormatted reads
        /// AmountPaidLifetime.
        /// </summary>
        public string AmountDonatedTotalFormatted { get { return this.AmountDonatedLifetime.ToMoneyString(); } }
        public string AverageDonationTotalFormatted { get { return this.AverageDonationLifetime.ToMoneyString(); } }
        public string AmountPaidTotalFormatted { get { return this.AmountPaidLifetime.ToMoneyString(); } }

        public string PledgeAmountPaidTotalFormatted { get { return this.PledgeAmountPaidLifetime.ToMoneyString(); } }

        public string PledgeAmountRemainingTotalFormatted { get { return this.PledgeAmountRemainingLifetime.ToMoneyString(); } }
        public string AmountMatchedTotalFormatted { get { return this.AmountMatchedLifetime.ToMoneyString(); } }
        public string AmountResponsibleTotalFormatted { get { return this.AmountResponsibleLifetime.ToMoneyString(); } }

        [Galsanex.Common.Lib.IsMoney]
        public decimal LargestDonationInDateRange { get; set; }
        public string LargestDonationInDateRangeFormatted { get { return this.LargestDonationInDateRange.ToMoneyString(); } }
        public string DateOfLargestDonationInDateRange { get; set; }//formatted in short.

        [Galsanex.Common.Lib.IsMoney]
        public decimal LargestDonationLifetime { get; set; }
        public string LargestDonationLifetimeFormatted { get { return this.LargestDonationLifetime.ToMoneyString(); } }
        public string DateOfLargestDonationLifetime { get; set; }//formatted in short.

        /// <summary>
        /// The gift and largest-donation dates are plain strings, so they are shown exactly as they
        /// were assigned.
        /// </summary>
        [Galsanex.Common.Lib.IsMoney]
        public decimal LastGiftAmount { get; set; }
        public string LastGiftAmountFormatted { get { return this.LastGiftAmount.ToMoneyString(); } }
        public string LastGiftDate { get; set; }//formatted in short.

        [Galsanex.Common.Lib.IsMoney]
        public decimal FirstGiftAmount { get; set; }
        public string FirstGiftAmountFormatted { get { return this.FirstGiftAmount.ToMoneyString(); } }
        public string FirstGiftDate { get; set; }//formatted in short.

        /// <summary>
        /// Nothing in this class writes FilterDescription; it holds whatever text is assigned to
        /// it.
        /// </summary>
        public string FilterDescription { get; set; }
    }

}
