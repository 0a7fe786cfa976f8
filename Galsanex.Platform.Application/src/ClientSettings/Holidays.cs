/*
 * Declares two boolean settings for the Canadian holidays Victoria Day and Civic Holiday, each
 * defaulting to "false", so neither starts enabled. Both keys share the "holidays." prefix.
 */
namespace Galsanex.Platform.Application.ClientSettings{
	public class HolidayVictoriaDayBool:ClientSettingBase<bool,HolidayVictoriaDayBool>{
		public override string Title{get{return "Enable Victoria Day (Canada) Holiday";}}
		public override string Key{get{return "holidays.victoriaday";}}
		public override string CategoryTitle{get{return "Holidays";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}

	public class HolidayCivicHolidayBool:ClientSettingBase<bool,HolidayCivicHolidayBool>{
		public override string Title{get{return "Enable Civic (Canada) Holiday";}}
		public override string Key{get{return "holidays.civicholiday";}}
		public override string CategoryTitle{get{return "Holidays";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}
}
