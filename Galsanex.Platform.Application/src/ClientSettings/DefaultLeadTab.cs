/*
 * Declares a string leads setting naming the default lead tab; it defaults to "Status/Edit", and
 * the slash is part of the value.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class DefaultLeadTab:ClientSettingBase<string,DefaultLeadTab>{
		public override string Title{get {return "Default Lead Tab";}}
		public override string Key{get {return "default.lead.tab";}}
		public override string CategoryTitle{get{return "Leads";}}
		public override string DefaultValueForDatabase{get{return "Status/Edit";}}
	}	
}
