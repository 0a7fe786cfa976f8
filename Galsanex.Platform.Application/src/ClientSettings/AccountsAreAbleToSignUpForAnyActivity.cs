
/*
 * Declares two boolean client settings for extended care signups, each a subclass of
 * ClientSettingBase that names itself as the second type argument and supplies a title, key,
 * category and a stored default written as text.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved:ClientSettingBase<bool,AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved>{
		public override string Title{get{return "Allow Portal Users To Sign Up For Any Extended Care Session Even Unapproved";}}
		public override string Key{get{return "extended.care.universal.signups";}}
		public override string CategoryTitle{get{return "Extended Care Signups";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}

	/// <summary>
	/// Shares the category of the setting above but has the opposite default, "true" against
	/// "false", so this is the only one of the two that starts on.
	/// </summary>
	public class AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved:ClientSettingBase<bool,AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved>{
		public override string Title{get{return "Allow Portal Users To Sign Up For Any Extended Care Session That Is Auto-Approved";}}
		public override string Key{get{return "extended.care.autoapproved.signups";}}
		public override string CategoryTitle{get{return "Extended Care Signups";}}
		public override string DefaultValueForDatabase{get{return "true";}}
	}
}
