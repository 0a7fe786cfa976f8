// Stand-in for the AuthorizeNet SDK's API controllers (AuthorizeNet.Api.Controllers and .Bases):
// no request reaches a gateway; Execute answers each one with an error result (resultCode Error
// and one message), the failure that the callers in Galsanex.Common.AuthNet.Lib and Galsanex.Platform.Application already handle.
using AuthorizeNet.Api.Contracts.V1;

namespace AuthorizeNet.Api.Controllers.Bases
{
    public class ApiOperationBase<TQ, TS>
        where TQ : ANetApiRequest
        where TS : ANetApiResponse, new()
    {
        public const string DeclinedCode = "declined";
        public const string DeclinedText = "The payment gateway declined the request.";

        /// <summary>Environment and credentials shared by every controller (set by the callers).</summary>
        public static AuthorizeNet.Environment RunEnvironment { get; set; }
        public static merchantAuthenticationType MerchantAuthentication { get; set; }

        readonly TQ _request;
        TS _response;

        public ApiOperationBase(TQ request)
        {
            _request = request;
        }

        /// <summary>
        /// Never sends the request and never uses RunEnvironment or MerchantAuthentication: each
        /// call builds a fresh response with resultCode Error and one declined message, where the
        /// SDK posts to the gateway and returns its answer.
        /// </summary>
        public void Execute()
        {
            _response = new TS
            {
                messages = new messagesType
                {
                    resultCode = messageTypeEnum.Error,
                    message = new[] { new messagesTypeMessage { code = DeclinedCode, text = DeclinedText } },
                },
            };
        }

        public TS GetApiResponse()
        {
            return _response;
        }

        public ANetApiResponse GetErrorResponse()
        {
            return _response;
        }
    }
}

namespace AuthorizeNet.Api.Controllers
{
    using AuthorizeNet.Api.Controllers.Bases;

    public class getTransactionDetailsController : ApiOperationBase<getTransactionDetailsRequest, getTransactionDetailsResponse>
    {
        public getTransactionDetailsController(getTransactionDetailsRequest request) : base(request) { }
    }

    public class getSettledBatchListController : ApiOperationBase<getSettledBatchListRequest, getSettledBatchListResponse>
    {
        public getSettledBatchListController(getSettledBatchListRequest request) : base(request) { }
    }

    public class getTransactionListController : ApiOperationBase<getTransactionListRequest, getTransactionListResponse>
    {
        public getTransactionListController(getTransactionListRequest request) : base(request) { }
    }

    public class getMerchantDetailsController : ApiOperationBase<getMerchantDetailsRequest, getMerchantDetailsResponse>
    {
        public getMerchantDetailsController(getMerchantDetailsRequest request) : base(request) { }
    }

    public class createCustomerProfileFromTransactionController : ApiOperationBase<createCustomerProfileFromTransactionRequest, createCustomerProfileResponse>
    {
        public createCustomerProfileFromTransactionController(createCustomerProfileFromTransactionRequest request) : base(request) { }
    }

    public class ARBGetSubscriptionListController : ApiOperationBase<ARBGetSubscriptionListRequest, ARBGetSubscriptionListResponse>
    {
        public ARBGetSubscriptionListController(ARBGetSubscriptionListRequest request) : base(request) { }
    }

    public class ARBGetSubscriptionController : ApiOperationBase<ARBGetSubscriptionRequest, ARBGetSubscriptionResponse>
    {
        public ARBGetSubscriptionController(ARBGetSubscriptionRequest request) : base(request) { }
    }
}
