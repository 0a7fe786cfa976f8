
/*
 * Declares a boolean setting in the lowercase "admin" category that enables tuition management,
 * with a default of "false".
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class EnableTuitionManagement:ClientSettingBase<bool,EnableTuitionManagement>{
		public override string Title{get {return "Enable Tuition Management";}}
		public override string Key{get {return "ebable.tuition.management";}}
		public override string CategoryTitle{get{return "admin";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}
}
