/*
 * Declares a nullable Guid setting for the default term of the enrollment counts widget; its key
 * begins with "donations." while its category is Enrollments, so search by the exact key.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class DefaultTermForEnrollmentCountsWidget:ClientSettingBase<Guid?,DefaultTermForEnrollmentCountsWidget>{
		public override string Title{get{return "Default Term for Enrollment Counts Widget";}}
		public override string Key{get{return "donations.default-term-for-enrollment-counts-widget";}}
		public override string CategoryTitle{get{return "Enrollments";}}
	}
}
