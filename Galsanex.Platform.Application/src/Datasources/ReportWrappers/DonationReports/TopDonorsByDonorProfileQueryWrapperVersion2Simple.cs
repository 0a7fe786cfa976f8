/*
 * Adapts TopDonorsByDonorProfileQueryVersion2 into a lighter donor-profile datasource. It has
 * fewer donor fields than its Complex sibling and leaves LoadAdditionalData alone. Validate hands
 * the caller's dictionary to a new query's ValidateParameters. GetRawData follows the same steps
 * as the Complex wrapper: it applies the top-level dictionary, then the nested "ReportParameters"
 * dictionary, then sets the modifier and selected IDs. It copies the four filter configs and
 * returns query.Run's rows. The remaining overrides return constant identity values.
 */
namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
	using System;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Validation;

	/// <summary>
	/// The generic arguments match the Complex wrapper except for the self type, so both wrappers
	/// wrap the same query and entity.
	/// </summary>
	public class TopDonorsByDonorProfileQueryWrapperVersion2Simple : GalsanexDatasourceBase<DonorProfile, Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2, TopDonorsByDonorProfileQueryWrapperVersion2Simple>
	{
		public override ValidationResultCollection Validate(ParameterDictionary parameters)
		{
			// A throwaway query instance is built only to validate, and its result collection is
			// returned unchanged.
			return new Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2().ValidateParameters(parameters);
		}

		/// <summary>
		/// Unlike the Complex wrapper, no LoadAdditionalData flag is set here, so the query runs
		/// with whatever the two dictionaries or the Parameters constructor leave.
		/// </summary>
		public override System.Collections.Generic.List<Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, System.Collections.Generic.List<Guid> Selected)
		{
			Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2.Parameters parameters = new Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2.Parameters();
			// Applied before the nested dictionary, so entries under "ReportParameters" can
			// overlay these.
			parameters.ApplyDictionary(Parameters);

			// A dictionary under the key “ReportParameters” is also “applied” to the report parameters,
			// after the top-level dictionary of parameters.
			System.Collections.Generic.Dictionary<string, object> reportParameters = Parameters.GetValueOr("ReportParameters", (System.Collections.Generic.Dictionary<string, object>)null);
			// A missing "ReportParameters" key yields the null fallback, and the second apply is
			// skipped.
			if (reportParameters != null)
				parameters.ApplyDictionary(reportParameters);

			// Set last, so the passed modifier replaces any modifier value from either dictionary.
			parameters.Modifier = modifier;
			Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2 query = new Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2();
			query.SelectedIDs = Selected;

			// Only the four known filter keys below are copied onto the query; the others are
			// ignored.
			ParameterDictionary passedFilters = Galsanex.Platform.Application.Views.DevExpressReportChooser.AttachFilters(Parameters);
			foreach (string key in passedFilters.Keys)
			{
				if (key == "PrimarySystemFilter")
				{
					// The "as" cast gives null when the stored object is not a
					// ReportSystemFilterConfig.
					query.PrimarySystemFilter = passedFilters[key] as ReportSystemFilterConfig;
				}
				else if (key == "PrimaryCustomFilter")
				{
					query.PrimaryCustomFilter = passedFilters[key] as ReportCustomFilterConfig;
				}
				else if (key == "SecondarySystemFilter")
				{
					query.SecondarySystemFilter = passedFilters[key] as ReportSystemFilterConfig;
				}
				else if (key == "SecondaryCustomFilter")
				{
					query.SecondaryCustomFilter = passedFilters[key] as ReportCustomFilterConfig;
				}
			}

			// A filter key that is not present leaves that query filter at its default.
			return query.Run(parameters);
		}

		public override Type ViewName()
		{
			return typeof(Galsanex.Platform.Application.Views.DonorProfileView);
		}

		/// <summary>
		/// A constant ID, distinct from the Complex wrapper's, is built fresh on every call.
		/// </summary>
		public override Guid DatasourceID()
		{
			return new Guid("BC4110AC-42D3-49C0-A42C-EE1E869896AF");
		}

		public override string DatasourceTitle()
		{
			return "Top Donors by Donor Profile (Version 2, Simple)";
		}

		/// <summary>
		/// Null leaves this wrapper without a named metadata parent property, and no MetaDatas list
		/// is declared here either.
		/// </summary>
		public override string MetaDataParentPropertyName()
		{
			return null;
		}

		/// <summary>
		/// Defaults to Guid.Empty until it is populated.
		/// </summary>
		public System.Guid DonorProfileID { get; set; } = Guid.Empty;
		public string DonorProfileGivingName { get; set; }
		/// <summary>
		/// The donor contact, address, notes, tag and enrollment fields of the Complex wrapper are
		/// not declared here.
		/// </summary>
		public string DonorType { get; set; }
		/// <summary>
		/// Read live from client settings on every access, so the value is never stored.
		/// </summary>
		public string CurrentDate { get { return Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowShortFormatted(); } }
		public string CurrentDateLong { get { return Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowLongFormatted(); } }
		public int Rank { get; set; } = 0;
		public int NumberOfDonationsInDateRange { get; set; } = 0;
		[Galsanex.Common.Lib.IsMoney()]
		public decimal AmountDonatedInDateRange { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal AverageDonationInDateRange { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal AmountPaidInDateRange { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal PledgeAmountPaidInDateRange { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal PledgeAmountRemainingInDateRange { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal AmountMatchedInDateRange { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal AmountResponsibleInDateRange { get; set; }
		public int NumberOfDonationsLifetime { get; set; } = 0;
		[Galsanex.Common.Lib.IsMoney()]
		public decimal AmountDonatedLifetime { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal AverageDonationLifetime { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal AmountPaidLifetime { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal PledgeAmountPaidLifetime { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal PledgeAmountRemainingLifetime { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal AmountMatchedLifetime { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal AmountResponsibleLifetime { get; set; }
		/// <summary>
		/// Each formatted string is recomputed from its decimal on every read through
		/// ToMoneyString.
		/// </summary>
		public string AmountDonatedInDateRangeFormatted { get { return AmountDonatedInDateRange.ToMoneyString(); } }
		public string AverageDonationInDateRangeFormatted { get { return AverageDonationInDateRange.ToMoneyString(); } }
		public string AmountPaidInDateRangeFormatted { get { return AmountPaidInDateRange.ToMoneyString(); } }
		public string PledgeAmountPaidInDateRangeFormatted { get { return PledgeAmountPaidInDateRange.ToMoneyString(); } }
		public string PledgeAmountRemainingInDateRangeFormatted { get { return PledgeAmountRemainingInDateRange.ToMoneyString(); } }
		public string AmountMatchedInDateRangeFormatted { get { return AmountMatchedInDateRange.ToMoneyString(); } }
		public string AmountResponsibleInDateRangeFormatted { get { return AmountResponsibleInDateRange.ToMoneyString(); } }
		/// <summary>
		/// These Total properties format the Lifetime amounts, so for example
		/// AmountDonatedTotalFormatted shows AmountDonatedLifetime.
		/// </summary>
		public string AmountDonatedTotalFormatted { get { return AmountDonatedLifetime.ToMoneyString(); } }
		public string AverageDonationTotalFormatted { get { return AverageDonationLifetime.ToMoneyString(); } }
		public string AmountPaidTotalFormatted { get { return AmountPaidLifetime.ToMoneyString(); } }
		public string PledgeAmountPaidTotalFormatted { get { return PledgeAmountPaidLifetime.ToMoneyString(); } }
		public string PledgeAmountRemainingTotalFormatted { get { return PledgeAmountRemainingLifetime.ToMoneyString(); } }
		public string AmountMatchedTotalFormatted { get { return AmountMatchedLifetime.ToMoneyString(); } }
		public string AmountResponsibleTotalFormatted { get { return AmountResponsibleLifetime.ToMoneyString(); } }
		/// <summary>
		/// The largest-donation dates, like the first and last gift dates, are held as strings,
		/// while the amounts are decimals marked IsMoney.
		/// </summary>
		[Galsanex.Common.Lib.IsMoney()]
		public decimal LargestDonationInDateRange { get; set; }
		public string LargestDonationInDateRangeFormatted { get { return LargestDonationInDateRange.ToMoneyString(); } }
		public string DateOfLargestDonationInDateRange { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal LargestDonationLifetime { get; set; }
		public string LargestDonationLifetimeFormatted { get { return LargestDonationLifetime.ToMoneyString(); } }
		public string DateOfLargestDonationLifetime { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal LastGiftAmount { get; set; }
		public string LastGiftAmountFormatted { get { return LastGiftAmount.ToMoneyString(); } }
		public string LastGiftDate { get; set; }
		[Galsanex.Common.Lib.IsMoney()]
		public decimal FirstGiftAmount { get; set; }
		public string FirstGiftAmountFormatted { get { return FirstGiftAmount.ToMoneyString(); } }
		public string FirstGiftDate { get; set; }
		/// <summary>
		/// A plain string with no default, left null unless something assigns it.
		/// </summary>
		public string FilterDescription { get; set; }
	}
}
