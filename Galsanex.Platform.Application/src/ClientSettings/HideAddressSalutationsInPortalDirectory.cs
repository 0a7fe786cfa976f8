/*
 * Declares a boolean portal setting that hides address salutations in the portal directory; its
 * key mixes dots and an underscore.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class HideAddressSalutationsInPortalDirectory:ClientSettingBase<bool,HideAddressSalutationsInPortalDirectory>{
		public override string Title{get{return "Hide Address Salutations School Directory In Portal";}}
		public override string Key{get{return "hide.directory_salutations.portal";}}
		public override string CategoryTitle{get{return "Portal";}}
	}
}
