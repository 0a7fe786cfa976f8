/*
 * Adapts the shared TopDonorsByDonorProfileQueryVersion2 report query into a datasource keyed to
 * donor profiles, in its fuller variant. GetRawData builds a Parameters object from the caller's
 * dictionary and then from an optional nested "ReportParameters" dictionary. It turns on
 * LoadAdditionalData, attaches the QueryModifier and selected IDs, copies up to four filter
 * configs into the query, and returns the query's own rows. The other overrides return fixed
 * identity values for the datasource: its view type, a constant ID, a title and the metadata
 * property names. The long property list declares the donor, giving and metadata fields this
 * wrapper exposes.
 */
namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
	using System;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Validation;

	/// <summary>
	/// The third generic argument is this class itself, so the base class is typed to this exact
	/// wrapper.
	/// </summary>
	public class TopDonorsByDonorProfileQueryWrapperVersion2Complex : GalsanexDatasourceBase<DonorProfile, Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2, TopDonorsByDonorProfileQueryWrapperVersion2Complex>
	{
		/// <summary>
		/// Builds a fresh Parameters object and a fresh query on every call, so nothing carries
		/// over between runs; the rows come straight from query.Run.
		/// </summary>
		public override System.Collections.Generic.List<Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, System.Collections.Generic.List<Guid> Selected)
		{
			Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2.Parameters parameters = new Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2.Parameters();
			// The top-level dictionary is applied first so the nested dictionary below can overlay
			// it.
			parameters.ApplyDictionary(Parameters);
			// Set after the top-level dictionary is applied, so whatever that dictionary gave this
			// flag is replaced by true; the Simple wrapper never sets it.
			parameters.LoadAdditionalData = true;

			// A dictionary under the key “ReportParameters” is also “applied” to the report parameters,
			// after the top-level dictionary of parameters.
			System.Collections.Generic.Dictionary<string, object> reportParameters = Parameters.GetValueOr("ReportParameters", (System.Collections.Generic.Dictionary<string, object>)null);
			// When the key is missing, GetValueOr returns the null fallback and only the top-level
			// values stand.
			if (reportParameters != null)
				parameters.ApplyDictionary(reportParameters);

			// Assigned after both dictionaries, so the modifier passed in always wins over any
			// dictionary entry.
			parameters.Modifier = modifier;
			Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2 query = new Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports.TopDonorsByDonorProfileQueryVersion2();
			query.SelectedIDs = Selected;

			// Only the four filter keys tested below reach the query; every other key
			// AttachFilters returns is ignored.
			ParameterDictionary passedFilters = Galsanex.Platform.Application.Views.DevExpressReportChooser.AttachFilters(Parameters);
			foreach (string key in passedFilters.Keys)
			{
				if (key == "PrimarySystemFilter")
				{
					// The "as" cast leaves the filter null when the value is of another type,
					// rather than throwing.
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

			// A filter whose key is absent keeps the query's own default, because the loop only
			// assigns keys it finds.
			return query.Run(parameters);
		}

		/// <summary>
		/// Tells the base class to use DonorProfileView, which matches the DonorProfile entity type
		/// argument.
		/// </summary>
		public override Type ViewName()
		{
			return typeof(Galsanex.Platform.Application.Views.DonorProfileView);
		}

		/// <summary>
		/// A new Guid from the same constant string on every call, so the ID is stable; it differs
		/// from the Simple wrapper's ID.
		/// </summary>
		public override Guid DatasourceID()
		{
			return new Guid("63785804-51D6-445F-8071-46A961C8A435");
		}

		public override string DatasourceTitle()
		{
			return "Top Donors by Donor Profile (Version 2, Complex)";
		}

		/// <summary>
		/// Null means no parent property is named for metadata lookup.
		/// </summary>
		public override string MetaDataParentPropertyName()
		{
			return null;
		}

		/// <summary>
		/// The getter always names the MetaDatas property declared below.
		/// </summary>
		public override string ExplicitMetaDataListPropertyName
		{
			get
			{
				return "MetaDatas";
			}
			set
			{
				// The setter passes values on to the base class, but the getter above never reads
				// them back, so reads still return "MetaDatas".
				base.ExplicitMetaDataListPropertyName = value;
			}
		}
		/// <summary>
		/// Holds metadata values for the row, and is marked DoNotExport so that exports leave it
		/// out.
		/// </summary>
		[Galsanex.Common.Admin.Views.DoNotExport]
		public System.Collections.Generic.List<MetaDataValue> MetaDatas { get; set; }

		/// <summary>
		/// Guid.Empty until a value is assigned, so an unset row can be told apart from a real
		/// profile ID.
		/// </summary>
		public System.Guid DonorProfileID { get; set; } = Guid.Empty;
		public string DonorProfileGivingName { get; set; }
		public string MembersInDonorProfile { get; set; }
		public string DonorType { get; set; }
		public string DonorProfileGreeting { get; set; }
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
		public string DonorTags { get; set; }
		public string CurrentProgramsOfWards { get; set; }
		public string CurrentlyEnrolledPrograms { get; set; }
		public string TermsAndProgramsEnrolled { get; set; }
		/// <summary>
		/// Computed on each read from the client's clock and format settings, so two reads can
		/// differ across midnight.
		/// </summary>
		public string CurrentDate { get { return Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowShortFormatted(); } }
		public string CurrentDateLong { get { return Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNowLongFormatted(); } }
		/// <summary>
		/// Rank and the donation counts start at 0 rather than being left unset.
		/// </summary>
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
		/// Each Formatted property calls ToMoneyString on its decimal at read time, so it always
		/// matches the current amount.
		/// </summary>
		public string AmountDonatedInDateRangeFormatted { get { return AmountDonatedInDateRange.ToMoneyString(); } }
		public string AverageDonationInDateRangeFormatted { get { return AverageDonationInDateRange.ToMoneyString(); } }
		public string AmountPaidInDateRangeFormatted { get { return AmountPaidInDateRange.ToMoneyString(); } }
		public string PledgeAmountPaidInDateRangeFormatted { get { return PledgeAmountPaidInDateRange.ToMoneyString(); } }
		public string PledgeAmountRemainingInDateRangeFormatted { get { return PledgeAmountRemainingInDateRange.ToMoneyString(); } }
		public string AmountMatchedInDateRangeFormatted { get { return AmountMatchedInDateRange.ToMoneyString(); } }
		public string AmountResponsibleInDateRangeFormatted { get { return AmountResponsibleInDateRange.ToMoneyString(); } }
		/// <summary>
		/// Lifetime amounts are formatted under their Lifetime names here, while the Simple wrapper
		/// exposes the same values under Total names.
		/// </summary>
		public string AmountDonatedLifetimeFormatted { get { return AmountDonatedLifetime.ToMoneyString(); } }
		public string AverageDonationLifetimeFormatted { get { return AverageDonationLifetime.ToMoneyString(); } }
		public string AmountPaidLifetimeFormatted { get { return AmountPaidLifetime.ToMoneyString(); } }
		public string PledgeAmountPaidLifetimeFormatted { get { return PledgeAmountPaidLifetime.ToMoneyString(); } }
		public string PledgeAmountRemainingLifetimeFormatted { get { return PledgeAmountRemainingLifetime.ToMoneyString(); } }
		public string AmountMatchedLifetimeFormatted { get { return AmountMatchedLifetime.ToMoneyString(); } }
		public string AmountResponsibleLifetimeFormatted { get { return AmountResponsibleLifetime.ToMoneyString(); } }
		/// <summary>
		/// The largest, last and first gift amounts each come with a formatted twin, while their
		/// dates are held as plain strings.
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
		public string FilterDescription { get; set; }
	}
}
