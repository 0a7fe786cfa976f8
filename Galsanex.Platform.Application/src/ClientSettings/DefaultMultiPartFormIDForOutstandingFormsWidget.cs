/*
 * Declares a nullable Guid setting for the default form of the outstanding multi-part forms
 * widget, using the base default.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class DefaultMultiPartFormIDForOutstandingFormsWidget:ClientSettingBase<Guid?,DefaultMultiPartFormIDForOutstandingFormsWidget>{
		public override string Title{get{return "Default Form for Outstanding MPF Forms Widget";}}
		public override string Key{get{return "outstandingmpfformswidget.defaultform";}}
		public override string CategoryTitle{get{return "Enrollments";}}
	}
}
