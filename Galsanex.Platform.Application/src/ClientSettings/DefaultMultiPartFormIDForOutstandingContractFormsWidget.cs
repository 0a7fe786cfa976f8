/*
 * Declares a nullable Guid setting for the default contract of the outstanding contract forms
 * widget; its key shares the "outstandingcontractformswidget." prefix with the program group
 * setting.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class DefaultMultiPartFormIDForOutstandingContractFormsWidget:ClientSettingBase<Guid?,DefaultMultiPartFormIDForOutstandingContractFormsWidget>{
		public override string Title{get{return "Default Contract for Outstanding Contract Forms Widget";}}
		public override string Key{get{return "outstandingcontractformswidget.defaultcontract";}}
		public override string CategoryTitle{get{return "Enrollments";}}
	}
}
