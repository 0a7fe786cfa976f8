/*
 * Declares a nullable Guid setting for the default extended care payment plan policy, with no
 * default override, so the base default applies.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class DefaultExtendedCarePaymentPlanPolicy:ClientSettingBase<Guid?,DefaultExtendedCarePaymentPlanPolicy>{
		public override string Title{get{return "Default Extended Care Payment Plan Policy";}}
		public override string Key{get{return "extendedcare.default.paymentplanpolicy";}}
		public override string CategoryTitle{get{return "Extended Care";}}
	}
}
