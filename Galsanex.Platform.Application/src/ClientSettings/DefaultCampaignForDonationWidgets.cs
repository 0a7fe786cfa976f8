/*
 * Declares a nullable Guid setting that names the default donation campaign for donation widgets;
 * it has no default override, so it can hold no campaign.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class DefaultCampaignForDonationWidgets:ClientSettingBase<Guid?,DefaultCampaignForDonationWidgets>{
		public override string Title{get{return "Default Donation Campaign For Donation Widgets";}}
		public override string Key{get{return "donations.default-campaign-for-widgets";}}
		public override string CategoryTitle{get{return "Donations";}}
	}
}
