/*
 * Declares a nullable Guid setting for the default academic year of the outstanding contract forms
 * widget, stored under a key ending in "superterm", with no default override.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class DefaultContractFormsSuperTermID:ClientSettingBase<Guid?,DefaultContractFormsSuperTermID>{
		public override string Title{get {return "Default Academic Year For Outstanding Contract Forms Widget";}}
		public override string Key{get { return "outstanding-contract-forms.defualt-superterm";}}
		public override string CategoryTitle{get{return "Enrollments";}}
	}
}
