/*
 * Builds the readable lines that describe which filters a donation report was run with. Two
 * GetAllParts entry points exist: one takes single fund, campaign and appeal IDs, and the other
 * takes serialized ID sets plus lists to look titles up in. Both call the same helpers in a fixed
 * order and join their results. Each helper returns its own list, which is empty when its filter
 * is unset or unrecognized, so the caller gets lines only for active filters. No state is shared
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
	public static class FilterDescriptionHelper
	{
		#region Single-GUID
		
		/// <summary>The same lines without the primary and secondary filter parts.</summary>
		public static List<string> GetAllParts(Guid? FundID, Guid? CampaignID, Guid? AppealID, String InKindChoice, String AnonymousDonationChoice, String DonationType, String CreditType, DateTime? DonatedOnBeginDate, DateTime? DonatedOnEndDate)
		{
			// Passing null for all six primary and secondary arguments makes that helper add
			// nothing, and leaving the amount bounds at their defaults means no amount line is
			// produced either.
			return GetAllParts(FundID, CampaignID, AppealID, InKindChoice, AnonymousDonationChoice, DonationType, CreditType, DonatedOnBeginDate, DonatedOnEndDate, null, null, null, null, null, null);
		}
		
		public static List<string> GetAllParts(Guid? FundID, Guid? CampaignID, Guid? AppealID, String InKindChoice, String AnonymousDonationChoice, String DonationType, String CreditType, DateTime? DonatedOnBeginDate, DateTime? DonatedOnEndDate,
			String PrimaryName, ReportCustomFilterConfig PrimaryCustomFilter, ReportSystemFilterConfig PrimarySystemFilter,
			String SecondaryName, ReportCustomFilterConfig SecondaryCustomFilter, ReportSystemFilterConfig SecondarySystemFilter,
			Decimal? MinimumDonationAmount = null, Decimal? MaximumDonationAmount = null)
		{	
			var ret = new List<string>();
			
			// The order of these AddRange calls is the order the lines appear in the report
			// description, with primary and secondary filter lines always first.
			ret.AddRange(GetPartsForPrimaryAndSecondaryFilters(PrimaryName, PrimaryCustomFilter, PrimarySystemFilter, SecondaryName, SecondaryCustomFilter, SecondarySystemFilter));
			ret.AddRange(GetPartsForSingleFACs(FundID, CampaignID, AppealID));
			ret.AddRange(GetPartsForInKindAndAnon(InKindChoice, AnonymousDonationChoice));
			ret.AddRange(GetPartForDonationType(DonationType));
			ret.AddRange(GetPartForCreditType(CreditType));
			ret.AddRange(GetPartsForDonatedBetween(DonatedOnBeginDate, DonatedOnEndDate));
			ret.AddRange(GetPartsForDonationAmountBetween(MinimumDonationAmount, MaximumDonationAmount));

			return ret;
		}
		
		#endregion
		
		#region Multi-GUID
		
		public static List<string> GetAllParts(String FundID, List<Fund.Full> Funds, String CampaignID, List<DonationCampaign.Full> Campaigns, String AppealID, List<DonationAppeal.Full> Appeals, String InKindChoice, String AnonymousDonationChoice, String DonationType, String CreditType, DateTime? DonatedOnBeginDate, DateTime? DonatedOnEndDate,
			String PrimaryName, ReportCustomFilterConfig PrimaryCustomFilter, ReportSystemFilterConfig PrimarySystemFilter,
			String SecondaryName, ReportCustomFilterConfig SecondaryCustomFilter, ReportSystemFilterConfig SecondarySystemFilter,
			Decimal? MinimumDonationAmount = null, Decimal? MaximumDonationAmount = null)
		{	
			var ret = new List<string>();
			
			ret.AddRange(GetPartsForPrimaryAndSecondaryFilters(PrimaryName, PrimaryCustomFilter, PrimarySystemFilter, SecondaryName, SecondaryCustomFilter, SecondarySystemFilter));
			ret.AddRange(GetPartsForMultipleFACs(FundID, Funds, CampaignID, Campaigns, AppealID, Appeals));
			ret.AddRange(GetPartsForInKindAndAnon(InKindChoice, AnonymousDonationChoice));
			ret.AddRange(GetPartForDonationType(DonationType));
			ret.AddRange(GetPartForCreditType(CreditType));
			ret.AddRange(GetPartsForDonatedBetween(DonatedOnBeginDate, DonatedOnEndDate));
			ret.AddRange(GetPartsForDonationAmountBetween(MinimumDonationAmount, MaximumDonationAmount));

			return ret;
		}
		
		#endregion
		
		#region Helpers
		public static List<string> GetPartsForSingleFACs(Guid? FundID, Guid? CampaignID, Guid? AppealID)
		{
			var ret = new List<string>();

			// Each ID that is set costs one lookup through the generic CRUD logic, and the loaded
			// record's Title is what the line shows.
			if (FundID.HasValue)
			{
				Fund FoundFund = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Fund, tw_Fund, Fund.Full, Guid, Fund.App>.Get(FundID.Value);
				ret.Add(String.Format("Fund is {0}", FoundFund.Title));
			}
			if (CampaignID.HasValue)
			{
				DonationCampaign FoundCampaign = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<DonationCampaign, tw_DonationCampaign, DonationCampaign.Full, Guid, DonationCampaign.App>.Get(CampaignID.Value);
				ret.Add(String.Format("Campaign is {0}", FoundCampaign.Title));
			}
			if (AppealID.HasValue)
			{
				DonationAppeal FoundAppeal = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<DonationAppeal, tw_DonationAppeal, DonationAppeal.Full, Guid, DonationAppeal.App>.Get(AppealID.Value);
				ret.Add(String.Format("Appeal is {0}", FoundAppeal.Title));
			}
			
			return ret;
		}
		
		public static List<string> GetPartsForMultipleFACs(String FundID, List<Fund.Full> Funds, String CampaignID, List<DonationCampaign.Full> Campaigns, String AppealID, List<DonationAppeal.Full> Appeals)
		{
			var ret = new List<string>();
		
			JavaScriptSerializer SerializerObject = new JavaScriptSerializer();
			
			if (!String.IsNullOrEmpty(FundID))
			{
				// The string is parsed as a JSON object whose keys are the selected IDs, and the
				// values are never read. An empty object adds no line for funds.
				ParameterDictionary FundIDs = SerializerObject.Deserialize<ParameterDictionary>(FundID);
				if (FundIDs.Count > 0)
				{
					// The "ANY" key takes precedence, so {"ANY":1,"<guid>":1} yields only "Any
					// Fund" and the other keys are ignored.
					if (FundIDs.ContainsKey("ANY")) ret.Add("Any Fund");
					else
					{
						// Every key other than "ANY" must parse as a Guid, otherwise the Guid
						// constructor throws FormatException. The Select is lazy, so the keys are
						// parsed again for each fund that Contains checks.
						var FundGuids = FundIDs.Keys.Select(x => new Guid(x));
						
						// Titles come out in the order of the Funds list, not the order of the
						// selected IDs. IDs with no matching fund are dropped, so if nothing
						// matches the line reads "Funds included: " with an empty list.
						var FoundFundTitles = Funds.Where(x => FundGuids.Contains(x.FundID)).Select(x => x.Title);
						
						ret.Add(String.Format("Funds included: {0}", String.Join(", ", FoundFundTitles)));
					}
				}
			}
			if (!String.IsNullOrEmpty(CampaignID))
			{
				ParameterDictionary CampaignIDs = SerializerObject.Deserialize<ParameterDictionary>(CampaignID);
				if (CampaignIDs.Count > 0)
				{
					// Campaigns follow the same rules as funds: "ANY" wins, and the other keys are
					// parsed as Guids and matched against the supplied list.
					if (CampaignIDs.ContainsKey("ANY")) ret.Add("Any Campaign");
					else
					{
						var CampaignGuids = CampaignIDs.Keys.Select(x => new Guid(x));
						
						var FoundCampaignTitles = Campaigns.Where(x => CampaignGuids.Contains(x.DonationCampaignID)).Select(x => x.Title);
						
						ret.Add(String.Format("Campaigns included: {0}", String.Join(", ", FoundCampaignTitles)));
					}
				}
			}
			if (!String.IsNullOrEmpty(AppealID))
			{
				ParameterDictionary AppealIDs = SerializerObject.Deserialize<ParameterDictionary>(AppealID);
				if (AppealIDs.Count > 0)
				{
					// Appeals follow the same rules, matching on DonationAppealID.
					if (AppealIDs.ContainsKey("ANY")) ret.Add("Any Appeal");
					else
					{
						var AppealGuids = AppealIDs.Keys.Select(x => new Guid(x));
						
						var FoundAppealTitles = Appeals.Where(x => AppealGuids.Contains(x.DonationAppealID)).Select(x => x.Title);
						
						ret.Add(String.Format("Appeals included: {0}", String.Join(", ", FoundAppealTitles)));
					}
				}
			}
			
			return ret;
		}
		
		public static List<string> GetPartsForInKindAndAnon(String InKindChoice, String AnonymousDonationChoice)
		{
			var ret = new List<string>();
			
			// Comparisons are exact and case-sensitive, so any value other than "Exclude" or
			// "Only", including null, adds no line for that choice.
			if (InKindChoice == "Exclude")
			{
				ret.Add("In-Kind Gifts are excluded");
			}
			else if (InKindChoice == "Only")
			{
				ret.Add("Must be an In-Kind Gift");
			}
			
			if (AnonymousDonationChoice == "Exclude")
			{
				ret.Add("Anonymous Donations are excluded");
			}
			else if (AnonymousDonationChoice == "Only")
			{
				ret.Add("Must be an Anonymous Donations");
			}
			
			return ret;
		}
		
		public static List<string> GetPartForDonationType(String DonationType)
		{
			var ret = new List<string>();
			
			// Each recognized code maps to exactly one line. A null or unrecognized type returns
			// an empty list.
			if (DonationType == "AmountDonated")
			{
				ret.Add("All Donations");
			}
			else if (DonationType == "AllPaid")
			{
				ret.Add("All Paid Donations");
			}
			else if (DonationType == "OnetimeGift")
			{
				ret.Add("One-time Gifts only");
			}
			else if (DonationType == "RecurGift")
			{
				ret.Add("Gifts made from Recurring Gift only");
			}
			else if (DonationType == "AllPledges")
			{
				ret.Add("All Pledges");
			}
			else if (DonationType == "CompletedPledges")
			{
				ret.Add("Completed Pledges only");
			}
			else if (DonationType == "OpenPledges")
			{
				ret.Add("Open Pledges only");
			}
			
			return ret;
		}
		
		public static List<string> GetPartForCreditType(String CreditType)
		{
			var ret = new List<string>();
			
			// As with donation type, only these three exact codes produce a line, and anything
			// else yields nothing.
			if (CreditType == "HardCredit")
			{
				ret.Add("Hard Credit only");
			}
			else if (CreditType == "SoftCredit")
			{
				ret.Add("Soft Credit only");
			}
			else if (CreditType == "Both")
			{
				ret.Add("Hard and Soft Credit included");
			}
			
			return ret;
		}
		
		public static List<string> GetPartsForDonatedBetween(DateTime? DonatedOnBeginDate, DateTime? DonatedOnEndDate)
		{
			// DateTime.MinValue is mapped to null before conversion, so it counts as unset just
			// like a null date. The date then goes through ToProperString and back through
			// ToDateTime for formatting.
			var SDonatedOnBeginDate = (DonatedOnBeginDate == DateTime.MinValue ? null : DonatedOnBeginDate).ToProperString();
			var SDonatedOnEndDate = (DonatedOnEndDate == DateTime.MinValue ? null : DonatedOnEndDate).ToProperString();
			
			var ret = new List<string>();
			// Begin only gives "Donated After <begin>". End only gives "Donated Before <end>".
			// When both are set, the begin block adds nothing and the end block adds a single
			// "Donated Between" line. With neither set, the list is empty. The {0:d} format is the
			// current culture's short date.
			if (!String.IsNullOrEmpty(SDonatedOnBeginDate))
			{
				if (String.IsNullOrEmpty(SDonatedOnEndDate)) ret.Add(String.Format("Donated After {0:d}", SDonatedOnBeginDate.ToDateTime()));
			}
			if (!String.IsNullOrEmpty(SDonatedOnEndDate))
			{
				if (String.IsNullOrEmpty(SDonatedOnBeginDate)) ret.Add(String.Format("Donated Before {0:d}", SDonatedOnEndDate.ToDateTime()));
				else ret.Add(String.Format("Donated Between {0:d} and {1:d}", SDonatedOnBeginDate.ToDateTime(), SDonatedOnEndDate.ToDateTime()));
			}
			
			return ret;
		}
		
		public static List<string> GetPartsForDonationAmountBetween(Decimal? MinimumDonatedAmount, Decimal? MaximumDonatedAmount)
		{
			var ret = new List<string>();
			
			if (MinimumDonatedAmount.HasValue)
			{
				// {0:C2} is current-culture currency with two decimals. For example, a minimum of
				// 100 and a maximum of 500 under en-US gives "Donated Amount At Least $100.00 and
				// Less Than $500.00".
				var Desc = String.Format("Donated Amount At Least {0:C2}", MinimumDonatedAmount);
				if (MaximumDonatedAmount.HasValue) Desc += String.Format(" and Less Than {0:C2}", MaximumDonatedAmount);
				
				ret.Add(Desc);
			}
			else if (MaximumDonatedAmount.HasValue) ret.Add(String.Format("Donated Amount Less Than {0:C2}", MaximumDonatedAmount));
			
			return ret;
		}
		
		public static List<string> GetPartsForPrimaryAndSecondaryFilters(String PrimaryName, ReportCustomFilterConfig PrimaryCustomFilter, ReportSystemFilterConfig PrimarySystemFilter,
			String SecondaryName, ReportCustomFilterConfig SecondaryCustomFilter, ReportSystemFilterConfig SecondarySystemFilter)
		{
			var ret = new List<string>();
			
			// Each non-null config adds one line using its Description, prefixed with the matching
			// name, so at most four lines are produced. Within each of primary and secondary, the
			// custom line comes before the system line, and a null name formats as an empty
			// prefix.
			if (PrimaryCustomFilter != null) ret.Add(String.Format("{0} custom filter: {1}", PrimaryName, PrimaryCustomFilter.Description));
			if (PrimarySystemFilter != null) ret.Add(String.Format("{0} system filter: {1}", PrimaryName, PrimarySystemFilter.Description));
			if (SecondaryCustomFilter != null) ret.Add(String.Format("{0} custom filter: {1}", SecondaryName, SecondaryCustomFilter.Description));
			if (SecondarySystemFilter != null) ret.Add(String.Format("{0} system filter: {1}", SecondaryName, SecondarySystemFilter.Description));
			
			return ret;
		}
		
		#endregion
	}
}
