/*
 * Declares a boolean vaccines setting that enables the temporary and permanent exception options;
 * its default is "false", so those options start off.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class EnableTemporaryAndPermanentExceptionSettingsForVaccines:ClientSettingBase<bool,EnableTemporaryAndPermanentExceptionSettingsForVaccines>{
		public override string Title{get{return "Enable Temporary And Permanent Exception Settings For Vaccines";}}
		public override string Key{get{return "vaccines.temporary-permanent-exception-options";}}
		public override string CategoryTitle{get{return "Vaccines";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}
}
