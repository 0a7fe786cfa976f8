/*
 * Declares three string donation settings holding the question text for the public donation
 * appeal, campaign and fund choices. Each default is a full prompt sentence, question mark
 * included, so changing a default changes the wording itself.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class DonationPublicAppealLabel:ClientSettingBase<string,DonationPublicAppealLabel>{
		public override string Title{get{return "Public Donation Appeal Label";}}
		public override string Key{get{return "donation.public.appeal.label";}}
		public override string CategoryTitle{get{return "Donations";}}
		/// <summary>
		/// This default tells donors to leave the answer blank when nothing applies, as the fund
		/// label does for no preference; the campaign label asks for a selection instead.
		/// </summary>
		public override string DefaultValueForDatabase{get{return "Which of the following prompted your donation today (if none, leave blank)?";}}
	}

	public class DonationPublicCampaignLabel:ClientSettingBase<string,DonationPublicCampaignLabel>{
		public override string Title{get{return "Public Donation Campaign Label";}}
		public override string Key{get{return "donation.public.campaign.label";}}
		public override string CategoryTitle{get{return "Donations";}}
		public override string DefaultValueForDatabase{get{return "What campaign are you donating to today? Please select an option below.";}}
	}

	public class DonationPublicFundLabel:ClientSettingBase<string,DonationPublicFundLabel>{
		public override string Title{get{return "Public Donation Fund Label";}}
		public override string Key{get{return "donation.public.fund.label";}}
		public override string CategoryTitle{get{return "Donations";}}
		public override string DefaultValueForDatabase{get{return "How would you like us to allocate these funds (leave blank if no preference)?";}}
	}
}
