/*
 * Declares a nullable Guid setting for the default program group of the outstanding contract forms
 * widget, keyed beside that widget's default contract setting.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class DefaultOutstandingContractsFormProgramGroupID:ClientSettingBase<Guid?,DefaultOutstandingContractsFormProgramGroupID>{
		public override string Title{get{return "Default Program Group for Outstanding Contract Forms Widget";}}
		public override string Key{get{return "outstandingcontractformswidget.defaultprogramgroup";}}
		public override string CategoryTitle{get{return "Enrollments";}}
	}
}
