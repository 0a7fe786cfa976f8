/*
 * Declares a string enrollments setting for the default enrollment type on contract forms; it
 * defaults to the text "Both".
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class DefaultNewOrReenrollmentForContracts:ClientSettingBase<string,DefaultNewOrReenrollmentForContracts>{
		public override string Title{get {return "Default Enrollment Type for Contract Forms";}}
		public override string Key{get{return "contract-forms.default-enrollment";}}
		public override string CategoryTitle{get{return "Enrollments";}}
		public override string DefaultValueForDatabase{get{return "Both";}}
	}
}
