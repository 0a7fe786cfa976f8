/*
 * Declares a string gradebook filter setting whose stored default is the word "Hide", filed under
 * the Dashboard category.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class DefaultFilterForGradebook:ClientSettingBase<string,DefaultFilterForGradebook>{
		public override string Title{get{return "Deafult Filter for Gradebook";}}
		public override string Key{get{return "default-filter.gradebook";}}
		public override string CategoryTitle{get{return "Dashboard";}}
		public override string DefaultValueForDatabase{get{return "Hide";}}
	}
}
