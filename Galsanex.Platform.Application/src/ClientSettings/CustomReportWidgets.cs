/*
 * Declares four numbered, nullable Guid settings for custom leads report widgets, whose keys
 * differ only in the trailing digit, 1 to 4. With no default override they use the base class
 * default, and the nullable type lets a slot hold no Guid at all.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class CustomLeadsReportWidget1:ClientSettingBase<Guid?,CustomLeadsReportWidget1>{
		public override string Title{get{return "Custom Leads Report Widget 1";}}
		public override string Key{get{return"leads.custom.report.1";}}
		public override string CategoryTitle{get{return "Custom Leads Report Widgets";}}
	}

	/// <summary>
	/// Follows the same pattern as widget 1; in all four classes the number in the title matches
	/// the key's trailing digit.
	/// </summary>
	public class CustomLeadsReportWidget2:ClientSettingBase<Guid?,CustomLeadsReportWidget2>{
		public override string Title{get{return "Custom Leads Report Widget 2";}}
		public override string Key{get{return"leads.custom.report.2";}}
		public override string CategoryTitle{get{return "Custom Leads Report Widgets";}}
	}

	public class CustomLeadsReportWidget3:ClientSettingBase<Guid?,CustomLeadsReportWidget3>{
		public override string Title{get{return "Custom Leads Report Widget 3";}}
		public override string Key{get{return"leads.custom.report.3";}}
		public override string CategoryTitle{get{return "Custom Leads Report Widgets";}}
	}

	public class CustomLeadsReportWidget4:ClientSettingBase<Guid?,CustomLeadsReportWidget4>{
		public override string Title{get{return "Custom Leads Report Widget 4";}}
		public override string Key{get{return"leads.custom.report.4";}}
		public override string CategoryTitle{get{return "Custom Leads Report Widgets";}}
	}

}
