using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormInstance
    {
        public new partial class App : GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, Full, Guid, App>
        {
            /// <summary>
            /// Completes the form with its payment when tuition management is off: the same
            /// completion, invoices, donation, payment and report as CompleteWithPayment, but no
            /// family account credit is applied (the payment options offer that credit only under
            /// tuition management). postedBy is the person the donation is made for.
            /// </summary>
            public static ValidationResultCollection CompleteWithPaymentPreTM(Guid instanceID, string signature, PaymentOptionsShape payShape, bool donateExtraForFees, string givingName, decimal? amountToDonate, Guid? donorProfileID, Guid? postedBy, bool isOfflineSignature)
            {
                payShape.UseAccountCredit = false;
                return CompleteWithPayment(instanceID, signature, payShape, donateExtraForFees, givingName, amountToDonate, donorProfileID, postedBy, isOfflineSignature);
            }
        }
    }
}
