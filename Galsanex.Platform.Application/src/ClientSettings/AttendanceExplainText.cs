/*
 * Declares a string attendance setting with no default override, so it keeps whatever default
 * ClientSettingBase defines.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class AttendanceExplainText:ClientSettingBase<string,AttendanceExplainText>{
		public override string Title{get{return "Attendance Explain Text";}}
		public override string Key{get{return "text.explain.attendance";}}
		public override string CategoryTitle{get{return "Attendance";}}
	}
}
