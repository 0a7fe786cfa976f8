/*
 * Declares one boolean portal setting for assessment overrides, with its stored default given as
 * the text "true", so it starts enabled.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class AllowAssessmentOverride:ClientSettingBase<bool,AllowAssessmentOverride>{
		public override string Title{get{return "Allow Assessment Override";}}
		public override string Key{get{return "allow.assessment.override";}}
		public override string CategoryTitle{get{return "Portal";}}
		public override string DefaultValueForDatabase{get{return "true";}}
	}
}
