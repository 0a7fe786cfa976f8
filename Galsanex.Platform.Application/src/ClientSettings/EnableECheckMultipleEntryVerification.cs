/*
 * Declares a boolean payments setting that turns on multiple-entry verification for eChecks; its
 * default is "false", so it starts disabled.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class EnableECheckMultipleEntryVerification:ClientSettingBase<bool,EnableECheckMultipleEntryVerification>{
		public override string Title{get {return "Enable Multiple Entry Verification for eChecks";}}
		public override string Key{get{ return "echeck.multi.verification";}}
		public override string CategoryTitle{get {return "Payments";}}
		public override string DefaultValueForDatabase{get {return "false";}}
	}
}
