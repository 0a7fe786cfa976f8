using System;
using AuthorizeNet.Api.Controllers.Bases;
using AuthorizeNet.Api.Contracts.V1;
using AuthorizeNet.Api.Controllers;

namespace Galsanex.Common.AuthNet.Lib
{
    /// <summary>
    /// Reporting calls that return raw SDK responses without checking them; callers must check
    /// resultCode themselves.
    /// </summary>
    public class TransactionReportingActions
    {
        /// <summary>
        /// Both settlement dates are passed to the gateway unchanged. Statistics are requested so
        /// each batch includes its totals.
        /// </summary>
        public static getSettledBatchListResponse GetBatchDetails(DateTime FirstSettlementDate, DateTime LastSettlementDate, bool UseJalmeVoAuthnet)
        {

            // Each call sets the shared static environment and credentials again before it runs,
            // because another call may have changed them.
            if (AuthNetConfig.TestMode)
                //set the environment
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.SANDBOX;
            else
                //set the environment
            ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.PRODUCTION;

            // The JalmeVo flag chooses which merchant's batches are listed. Batch IDs are only
            // valid with the same account.
            if (UseJalmeVoAuthnet)
            {
                // define the merchant information (authentication / transaction id)
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType()
                {
                    name = AuthNetConfigJalmeVo.ApiLogin,
                    ItemElementName = ItemChoiceType.transactionKey,
                    Item = AuthNetConfigJalmeVo.TransactionKey
                };
            }
            else
            {
                // define the merchant information (authentication / transaction id)
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType()
                {
                    name = AuthNetConfig.ApiLogin,
                    ItemElementName = ItemChoiceType.transactionKey,
                    Item = AuthNetConfig.TransactionKey
                }; 
            }

            var getRequest = new getSettledBatchListRequest 
            { 
                firstSettlementDate = FirstSettlementDate,
                lastSettlementDate = LastSettlementDate,
                includeStatistics = true
            };

            // instantiate the controller that will call the service
            var controller = new getSettledBatchListController(getRequest);

            // make the API Request
            controller.Execute();

            getSettledBatchListResponse response = controller.GetApiResponse();

            return response;
        }
    
        
        
        
        
        /// <summary>
        /// Pass the same UseJalmeVoAuthnet value that was used to get BatchID; a batch ID from one
        /// account is not found under the other.
        /// </summary>
        public static getTransactionListResponse GetTransactionListForBatch(String BatchID, bool UseJalmeVoAuthnet)
        {
            if (AuthNetConfig.TestMode)
                //set the environment
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.SANDBOX;
            else
                //set the environment
            ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.PRODUCTION;


            if (UseJalmeVoAuthnet)
            {
                // define the merchant information (authentication / transaction id)
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType()
                {
                    name = AuthNetConfigJalmeVo.ApiLogin,
                    ItemElementName = ItemChoiceType.transactionKey,
                    Item = AuthNetConfigJalmeVo.TransactionKey
                };
            }
            else
            {
                // define the merchant information (authentication / transaction id)
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType()
                {
                    name = AuthNetConfig.ApiLogin,
                    ItemElementName = ItemChoiceType.transactionKey,
                    Item = AuthNetConfig.TransactionKey
                };
            }


            var getRequest = new getTransactionListRequest
            {
                batchId = BatchID
            };

            // instantiate the controller that will call the service
            var controller = new getTransactionListController (getRequest);

            // make the API Request
            controller.Execute();

            // May be null or hold an error result code; it is returned unchanged.
            getTransactionListResponse response = controller.GetApiResponse();

            return response;
        }
    
        
        
        
        /// <summary>
        /// Raw form of Actions.GetTransactionDetails, with no wrapping and no error handling.
        /// </summary>
        public static getTransactionDetailsResponse  GetTransactionDetails(string TransactionID, bool UseJalmeVoAuthnet)
        {
            if (AuthNetConfig.TestMode)
                //set the environment
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.SANDBOX;
            else
                //set the environment
            ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.PRODUCTION;


            if (UseJalmeVoAuthnet)
            {
                // define the merchant information (authentication / transaction id)
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType()
                {
                    name = AuthNetConfigJalmeVo.ApiLogin,
                    ItemElementName = ItemChoiceType.transactionKey,
                    Item = AuthNetConfigJalmeVo.TransactionKey
                };
            }
            else
            {
                // define the merchant information (authentication / transaction id)
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType()
                {
                    name = AuthNetConfig.ApiLogin,
                    ItemElementName = ItemChoiceType.transactionKey,
                    Item = AuthNetConfig.TransactionKey
                };
            }


            var getRequest = new getTransactionDetailsRequest
            { 
                transId = TransactionID
            };

            // instantiate the controller that will call the service
            var controller = new getTransactionDetailsController(getRequest);
            
            // make the API Request
            controller.Execute();

            //  Process response.
            var response = controller.GetApiResponse();

            return response;
        }
    }
}
