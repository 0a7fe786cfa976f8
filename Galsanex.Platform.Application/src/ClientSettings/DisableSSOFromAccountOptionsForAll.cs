
/*
 * Declares a boolean portal setting for disabling SSO login from portal account options, plus a
 * static shortcut that reads its value.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class DisableSSOFromAccountOptionsForAll:ClientSettingBase<bool, DisableSSOFromAccountOptionsForAll>{
		public override string Title{get{return "Disable SSO Login from account options for Portals";}}
		public override string Key{get{return "disable.portal.sso";}}
		public override string CategoryTitle{get{return "Portal";}}

		/// <summary>
		/// Calls the static GetValue of the base generic closed over this class, so callers need no
		/// instance and no type arguments; no other setting here has such a helper.
		/// </summary>
		public static bool GetMyValueEasy(){
			return ClientSettingBase<bool, DisableSSOFromAccountOptionsForAll>.GetValue();
		}
	}
}
