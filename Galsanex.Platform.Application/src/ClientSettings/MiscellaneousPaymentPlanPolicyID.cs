/*
 * Declares a nullable Guid setting naming the miscellaneous payment plan policy, in the Payment
 * Plans category.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	public class MiscellaneousPaymentPlanPolicyID:ClientSettingBase<Guid?,MiscellaneousPaymentPlanPolicyID>{
		public override string Title{get{return "Miscellaneous Payment Plan Policy";}}
		public override string Key{get{return "misc.payment.plan.policy";}}
		public override string CategoryTitle{get{return "Payment Plans";}}
	}
}
