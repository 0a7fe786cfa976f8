/*
 * Exposes the donations-by-donor-profile query as a report datasource, with DonorProfileView as
 * its view type. GetRawData fills a fresh Parameters object from the caller's dictionary and then
 * from any nested ReportParameters dictionary. It then gives a new query the selected IDs and any
 * recognized filters and returns that query's Run result. Validate works through its own separate
 * query instance, so it does not depend on anything GetRawData has set. The ...Formatted
 * properties are read-only and rebuild a money string from their decimal partner on each read.
 */
using System;
using System.Linq;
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
	#region Donations by Donor Profile 2
	/// <summary>
	/// Passes itself as the third type argument of GalsanexDatasourceBase, alongside Donation and
	/// the query type whose rows GetRawData returns.
	/// </summary>
	public class DonationsByDonorProfileQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, DonationsByDonorProfileQueryVersion2, DonationsByDonorProfileQueryWrapperVersion2>
	{
		
		public Guid DonationID { get; set; }
		public string DonationType { get; set; }
		public decimal Amount { get; set; }
		/// <summary>
		/// Computed on every read from Amount, so it always matches the number; each ...Formatted
		/// property below follows the same pattern.
		/// </summary>
		public string AmountFormatted { get { return Amount.ToMoneyString(); } }
		public decimal AmountPaid { get; set; }
		public string AmountPaidFormatted { get { return AmountPaid.ToMoneyString(); } }
		public decimal AmountRemaining { get; set; }
		public string AmountRemainingFormatted { get { return AmountRemaining.ToMoneyString(); } }
		public string GivingName { get; set; }
		public string DonatedOn { get; set; }
		public string DonorType { get; set; }
		public Guid ParentID { get; set; }
		public string DonorFirstname { get; set; }
		public string DonorLastname { get; set; }
		public string DonorCompany { get; set; }
		public Guid DonorProfileID { get; set; }
		public string DonorProfileGivingName { get; set; }
		public string InKindDescription { get; set; }
		public decimal? InKindPerceivedValue { get; set; }
		/// <summary>
		/// InKindPerceivedValue is nullable, so this calls a ToMoneyString that accepts decimal?;
		/// no null check happens here.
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
		/// Marked DoNotExport and named by ExplicitMetaDataListPropertyName, whose getter must keep
		/// returning this exact property name.
		/// </summary>
		[DoNotExport]
		public List<MetaDataValue> MetaDatas { get; set; }
		
		public override Galsanex.Common.Lib.Validation.ValidationResultCollection Validate( ParameterDictionary p )
        {
			// get the parameter dictionaries
			DonationsByDonorProfileQueryVersion2 d = new DonationsByDonorProfileQueryVersion2();
			return d.ValidateParameters(p);
        }
		
		public override List<DonationsByDonorProfileQueryVersion2> GetRawData( ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected )
		{
			// create an instantiation of the parameters
			DonationsByDonorProfileQueryVersion2.Parameters p = new DonationsByDonorProfileQueryVersion2.Parameters();
			// get the standard ones
			p.ApplyDictionary(Parameters);
			
			// ReportParameters are applied after the standard dictionary, so wherever both supply
			// a parameter that ApplyDictionary assigns, the report-specific value is applied last.
			var reportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
			if (reportParameters!= null)
				p.ApplyDictionary(reportParameters);
			// create the query
			DonationsByDonorProfileQueryVersion2 query = new DonationsByDonorProfileQueryVersion2();
			
			// SelectAllDonations is only counted, never inspected. With 3 entries there and 3
			// selected IDs, SelectedIDs is left unset on the query, while 2 selected out of 3
			// passes those 2 IDs. If either list is null, Selected is assigned as is, even when it
			// is null.
			var allSelected = Parameters.GetValueOr<object[]>("SelectAllDonations", null);
			if (allSelected != null && Selected != null)
			{
				if (allSelected.Count() != Selected.Count())
					query.SelectedIDs = Selected;
			}
			else
				query.SelectedIDs = Selected;
			
			// Only these four keys are recognized and any others are ignored. Because of `as`, a
			// value of the wrong type becomes null and then overwrites that filter on the query.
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
			return typeof( DonorProfileView );
		}
		public override Guid DatasourceID()
		{
			return new Guid("8BEF3565-1856-4EE2-A2D5-0FD32F969163");
		}
		public override string DatasourceTitle()
		{
			return "Donations by Donor Profile: Basic";
		}
		
		public override string MetaDataParentPropertyName()
		{
			return null;
		}
		
		/// <summary>
		/// The getter ignores any assigned value. The setter only stores the value on the base, so
		/// reads through this override always return "MetaDatas".
		/// </summary>
		public override string ExplicitMetaDataListPropertyName { 
			get { return "MetaDatas"; }
			set { base.ExplicitMetaDataListPropertyName = value; }
		}

	}
	#endregion

}
