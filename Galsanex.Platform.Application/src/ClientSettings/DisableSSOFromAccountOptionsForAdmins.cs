
/*
 * Declares a boolean portal setting for disabling SSO login from account options for admins, with
 * no default override.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class DisableSSOFromAccountOptionsForAdmins:ClientSettingBase<bool,DisableSSOFromAccountOptionsForAdmins>{
		public override string Title{get{return "Disable SSO Login from account options for admins";}}
		public override string Key{get{return "disable.admin.sso";}}
		public override string CategoryTitle{get{return "Portal";}}
	}
}
