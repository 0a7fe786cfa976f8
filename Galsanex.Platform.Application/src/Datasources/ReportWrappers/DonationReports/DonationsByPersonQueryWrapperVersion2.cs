/*
 * Wraps DonationsByPersonQueryVersion2 as the basic by-person report datasource, with PersonView
 * as its view type. GetRawData fills a fresh Parameters object from the standard dictionary and
 * then from any nested ReportParameters dictionary. It then hands the caller's selected IDs and
 * any recognized filters to a new query and returns that query's Run result. Validate checks
 * parameters through a separate query instance. The money properties are read-only strings derived
 * from their decimal partners on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization.Json;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
	#region Donations by Person 2
	/// <summary>
	/// The lighter of the two wrappers over DonationsByPersonQueryVersion2. It leaves
	/// LoadAdditionalData to the parameter dictionaries and exposes only the basic donor and
	/// donation columns.
	/// </summary>
	public class DonationsByPersonQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, DonationsByPersonQueryVersion2, DonationsByPersonQueryWrapperVersion2>
	{
		
		public Guid DonationID { get; set; }
		public string DonationType { get; set; }
		public string GivingName { get; set; }
		public string DonatedOn { get; set; }
		public decimal Amount { get; set; }
		/// <summary>
		/// Recomputed from Amount on every read, so it cannot drift from the number; the other
		/// ...Formatted properties work the same way.
		/// </summary>
		public string AmountFormatted { get { return Amount.ToMoneyString(); } }
		public decimal AmountPaid { get; set; }
		public string AmountPaidFormatted { get { return AmountPaid.ToMoneyString(); } }
		public decimal AmountRemaining { get; set; }
		public string AmountRemainingFormatted { get { return AmountRemaining.ToMoneyString(); } }

		public string CreditType { get; set; }
		
		public Guid PersonID { get; set; }
		public string DonorFirstname { get; set; }
		public string DonorLastname { get; set; }
		public string DonorCompany { get; set; }
		
		public Guid DonorProfileID { get; set; }
		public string DonorProfileGivingName { get; set; }
		public string InKindDescription { get; set; }
		public decimal? InKindPerceivedValue { get; set; }
		/// <summary>
		/// InKindPerceivedValue is nullable, so this relies on a ToMoneyString that accepts
		/// decimal?.
		/// </summary>
		public string InKindPerceivedValueFormatted { get { return InKindPerceivedValue.ToMoneyString(); } }
		public decimal? InKindFairMarketValue { get; set; }
		public string InKindFairMarketValueFormatted { get { return InKindFairMarketValue.ToMoneyString(); } }
		public string DonationTemplate { get; set; }
		public string PersonalizedNote { get; set; }
		public string InHonorOf { get; set; }
		public string InMemoryOf { get; set; }
		public string FundTitle { get; set; }
		public string FundCode { get; set; }
		public decimal FundAmount { get; set; }
		public decimal FundRaised { get; set; }
		public string AppealTitle { get; set; }
		public string AppealCode { get; set; }
		public decimal AppealAmount { get; set; }
		public decimal AppealRaised { get; set; }
		public string CampaignTitle { get; set; }
		public string CampaignCode { get; set; }
		public decimal CampaignAmount { get; set; }
		public decimal CampaignRaised { get; set; }
		public string LastPaymentDate { get; set; }
		public decimal LastPaymentAmount { get; set; }
		public string LastPaymentAmountFormatted { get { return LastPaymentAmount.ToMoneyString(); } }
		public string LastPaymentType { get; set; }
		
		public string FilterDescription { get; set; }
		
		/// <summary>
		/// Marked DoNotExport and named by ExplicitMetaDataListPropertyName, which must keep
		/// returning this exact name.
		/// </summary>
		[DoNotExport]
		public List<MetaDataValue> MetaDatas { get; set; }
		
		public override Galsanex.Common.Lib.Validation.ValidationResultCollection Validate( ParameterDictionary p )
        {
			// get the parameter dictionaries
			DonationsByPersonQueryVersion2 d = new DonationsByPersonQueryVersion2();
			return d.ValidateParameters(p);
        }
		
		public override List<DonationsByPersonQueryVersion2> GetRawData( ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected )
		{
			// create an instantiation of the parameters
			DonationsByPersonQueryVersion2.Parameters p = new DonationsByPersonQueryVersion2.Parameters();
			// get the standard ones
			p.ApplyDictionary(Parameters);
			// ReportParameters are applied after the standard dictionary, so wherever both supply
			// a parameter that ApplyDictionary assigns, the report-specific value is applied last.
			var reportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
			if (reportParameters!= null)
				p.ApplyDictionary(reportParameters);
			// create the query
			DonationsByPersonQueryVersion2 query = new DonationsByPersonQueryVersion2();
			// Selected is passed through unchanged, even when it is null; there is no select-all
			// comparison here.
			query.SelectedIDs = Selected;
			// Only four filter keys are recognized and any others are skipped. Because of `as`, a
			// value of the wrong type becomes null and overwrites that filter on the query.
			var withfilter = DevExpressReportChooser.AttachFilters(Parameters);
			foreach (string k in withfilter.Keys)
			{
				if (k == "PrimarySystemFilter")
					query.PrimarySystemFilter = withfilter[k] as ReportSystemFilterConfig;
				else if (k == "PrimaryCustomFilter")
					query.PrimaryCustomFilter = withfilter[k] as ReportCustomFilterConfig;
				else if (k == "SecondarySystemFilter")
					query.SecondarySystemFilter = withfilter[k] as ReportSystemFilterConfig;
				else if (k == "SecondaryCustomFilter")
					query.SecondaryCustomFilter = withfilter[k] as ReportCustomFilterConfig;
			}
			// return the query itself
			return query.Run(p);
		}

		public override Type ViewName()
		{
			// Returns PersonView, while the full wrapper over the same query type returns
			// DonationView.
			return typeof( PersonView );
		}
		public override Guid DatasourceID()
		{
			return new Guid("77BECEB4-BA9D-4394-BB44-A4E0B830D1D7");
		}
		public override string DatasourceTitle()
		{
			return "Donations by Person: Basic";
		}
		
		public override string MetaDataParentPropertyName()
		{
			return null;
		}
		
		/// <summary>
		/// The getter ignores anything assigned, and the setter only reaches the base, so this
		/// always reads "MetaDatas".
		/// </summary>
		public override string ExplicitMetaDataListPropertyName { 
			get { return "MetaDatas"; }
			set { base.ExplicitMetaDataListPropertyName = value; }
		}
	}
	#endregion
}
