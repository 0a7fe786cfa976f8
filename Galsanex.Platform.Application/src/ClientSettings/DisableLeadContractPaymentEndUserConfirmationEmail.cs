/*
 * Declares a boolean leads setting that, per its title, disables the end-user confirmation email
 * for lead contract payments; its default is "true".
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class DisableLeadContractPaymentEndUserConfirmationEmail:ClientSettingBase<bool,DisableLeadContractPaymentEndUserConfirmationEmail>{
		public override string Title{get{return "Disable Lead Contract Payment End User Confirmation Email";}}
		public override string Key{get{return "leadcontract.disable.enduser.email";}}
		public override string CategoryTitle{get{return "Leads";}}
		public override string DefaultValueForDatabase{get{return "true";}}
	}
}
