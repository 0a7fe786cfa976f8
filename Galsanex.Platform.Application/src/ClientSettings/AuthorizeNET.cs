/*
 * Declares two boolean settings in the Authorize.NET Alerts category, one for alerts about
 * subscriptions that are missing on this side and one that limits alerts to errors.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo:ClientSettingBase<bool,AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo>{
		public override string Title{get{return "Alert me When Authorize.NET Finds a Subscription Missing in JalmeVo";}}
		public override string Key{get{return "authnet.alert.missing.in.jalmevo";}}
		public override string CategoryTitle{get{return "Authorize.NET Alerts";}}
		public override string DefaultValueForDatabase{get{return "true";}}
	}

	/// <summary>
	/// Defaults to "false", so alerts start out not limited to errors.
	/// </summary>
	public class AuthNetAlertOnErrorOnly:ClientSettingBase<bool,AuthNetAlertOnErrorOnly>{
		public override string Title{get{return "AuthNet Alert on Error Only";}}
		public override string Key{get{return "authnet.alert.error.only";}}
		public override string CategoryTitle{get{return "Authorize.NET Alerts";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}
}
