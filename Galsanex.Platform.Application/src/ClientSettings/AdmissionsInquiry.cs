
/*
 * Holds three dashboard settings for the admissions and inquiry widgets section: whether it starts
 * collapsed, its order number and its heading text, each with a default written as a string.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class AdmissionsInquirySectionIsCollapsedByDefault:ClientSettingBase<bool, AdmissionsInquirySectionIsCollapsedByDefault>{
		public override string Title{get{return "Admissions & Inquiries Widgets Section Is Collapsed By Default";}}
		public override string Key{get{return "admissions-widgets.collapse-default";}}
		public override string CategoryTitle{get{return "Dashboard";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}

	/// <summary>
	/// The default "40" is text even though the value type is int; the donations and enrollment
	/// order settings use 20 and 50.
	/// </summary>
	public class AdmissionsInquiryWidgetsOrder:ClientSettingBase<int,AdmissionsInquiryWidgetsOrder>{
		public override string Title{get{return "Admissions Inquiry Widgets Order";}}
		public override string Key{get{return "dashboard.order.admissions";}}
		public override string CategoryTitle{get{return "Admissions";}}
		public override string DefaultValueForDatabase{get{return "40";}}
	}

	/// <summary>
	/// Its default is the heading wording itself rather than a flag or a number.
	/// </summary>
	public class AdmissionsInquiryWidgetsSectionTitle:ClientSettingBase<string, AdmissionsInquiryWidgetsSectionTitle>{
		public override string Title{get{return "Admissions & Inquiries Widgets Section Title";}}
		public override string Key{get{return "admissions-widgets-section.title";}}
		public override string CategoryTitle{get{return "Dashboard";}}
		public override string DefaultValueForDatabase{get{return "Admission and Inquiry Widgets";}}
	}
}
