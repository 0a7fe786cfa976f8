/*
 * Exposes DonationsByPersonQueryVersion2 as the full by-person report datasource, with
 * DonationView as its view type. Besides the basic donation columns, it carries address, contact,
 * payment-method, adjustment and enrollment fields for both the person and the donor profile.
 * GetRawData forces LoadAdditionalData on, applies the standard dictionary and then any nested
 * ReportParameters, and passes the selected IDs and recognized filters to a new query before
 * running it. Validate uses a separate query instance, and the ...Formatted properties recompute
 * money strings from their decimal partners on each read.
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
	/// Shares DonationsByPersonQueryVersion2 with the basic by-person wrapper. This one differs by
	/// its extra row fields, by forcing LoadAdditionalData on and by using DonationView as its
	/// view.
	/// </summary>
	public class DonationsByPersonExpensiveQueryWrapperVersion2 : GalsanexDatasourceBase<Donation, DonationsByPersonQueryVersion2, DonationsByPersonExpensiveQueryWrapperVersion2>
	{
		
		public Guid DonationID { get; set; }
		public string DonationType { get; set; }
		public string GivingName { get; set; }
		public string DonatedOn { get; set; }
		public decimal Amount { get; set; }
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
		/// <summary>
		/// Address and contact columns for the individual person; the DonorProfile group below
		/// repeats the same set for the donor profile.
		/// </summary>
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

		public Guid DonorProfileID { get; set; }
		public string MembersInDonorProfile { get; set; }
		public string DonorType { get; set; }
		public string DonorProfileGivingName { get; set; }
		public string DonorProfileAddressGreeting { get; set; }
		public string DonorProfileFullAddress { get; set; }
		public string DonorProfileAddressLine1 { get; set; }
		public string DonorProfileAddressLine2 { get; set; }
		public string DonorProfileAddressCity { get; set; }
		public string DonorProfileAddressRegion { get; set; }
		public string DonorProfileAddressPostalCode { get; set; }
		public string DonorProfileAddressCountry { get; set; }
		public string DonorProfileEmailAddress { get; set; }
		public string DonorProfilePhone { get; set; }
		
		public string InKindDescription { get; set; }
		public decimal? InKindPerceivedValue { get; set; }
		/// <summary>
		/// InKindPerceivedValue is nullable, so the decimal? overload of ToMoneyString is used,
		/// with no null check here.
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

		/// <summary>
		/// Payment-method details are kept as plain strings and have no formatted counterparts.
		/// </summary>
		public string LastFourOnCard { get; set; }
		public string NameOnCard { get; set; }
		public string NameOnCheck { get; set; }
		public string CheckNumber { get; set; }

		public string AdjustmentReasons { get; set; }
		public string AdjustmentApprovedByOther { get; set; }
		public string AdjustmentComments { get; set; }


		public string OtherPaymentType { get; set; }
		public string OtherPaymentName { get; set; }
		public string OtherPaymentAccountNumber { get; set; }
		public string OtherPaymentNote { get; set; }

		public string CashTakenByName { get; set; }
		public string CashGivenByName { get; set; }

		public string ECheckNameOnAccount { get; set; }
		public string ECheckAccountType { get; set; }
		public string ECheckBankName { get; set; }

		public string Notes { get; set; }
		public string ClassOf { get; set; }
		public string AdmissionRecordGraduationDate { get; set; }
		public string AlumnusRecordGraduationDate { get; set; }

		/// <summary>
		/// Roles, tags and programs are single strings, so any multiple values reach this row
		/// already combined into one string.
		/// </summary>
		public string DonorRoles { get; set; }
		public string DonorSubRoles { get; set; }
		public string DonorTags { get; set; }
		public string CurrentProgramsOfWards { get; set; }
		public string CurrentlyEnrolledPrograms { get; set; }
		public string TermsAndProgramsEnrolled { get; set; }

		public string FilterDescription { get; set; }

		/// <summary>
		/// Marked DoNotExport and named by ExplicitMetaDataListPropertyName, whose getter must keep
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
			// force it
			p.LoadAdditionalData = true;
			// LoadAdditionalData is set after the standard dictionary, so no value there can turn
			// it off. ReportParameters are applied after that assignment and come last.
			var reportParameters = Parameters.GetValueOr<Dictionary<string, object>>("ReportParameters", null);
			if (reportParameters!= null)
				p.ApplyDictionary(reportParameters);
			// create the query
			DonationsByPersonQueryVersion2 query = new DonationsByPersonQueryVersion2();
			// There is no SelectAllDonations check here, unlike the donor-profile wrapper, so
			// Selected is passed straight through, null included.
			query.SelectedIDs = Selected;
			// Only the four filter keys below are recognized. Because of `as`, a value of the
			// wrong type becomes null and overwrites that filter on the query.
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
			// Returns DonationView, whereas the basic by-person wrapper returns PersonView over
			// the same query type.
			return typeof( DonationView );
		}
		public override Guid DatasourceID()
		{
			// A fixed GUID that differs from the basic wrapper's, so the two datasources sharing
			// one query type have distinct IDs as well as distinct titles.
			return new Guid("8DE11E19-07E9-42F9-A0E4-4BD74CA2CD4A");
		}
		public override string DatasourceTitle()
		{
			return "Donations by Person: Full";
		}
		
		/// <summary>
		/// Any value set is stored on the base but ignored here, so this getter always returns
		/// "MetaDatas".
		/// </summary>
		public override string ExplicitMetaDataListPropertyName { 
			get { return "MetaDatas"; }
			set { base.ExplicitMetaDataListPropertyName = value; }
		}
		
		public override string MetaDataParentPropertyName()
		{
			return null;
		}

	}
	#endregion

}
