/*
 * Declares a nullable Guid emails setting that names the account used for end-user donation notice
 * emails, using the base default.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class EndUserDonationNotificationEmailAccountID:ClientSettingBase<Guid?,EndUserDonationNotificationEmailAccountID>{
		public override string Title{get{return "User Notice Email Account for Donations";}}
		public override string Key{get{return "email.enduseraccount.fordonations";}}
		public override string CategoryTitle{get{return "Emails";}}
	}
	
}
