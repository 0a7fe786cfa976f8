/*
 * Runs card payments and transaction lookups against Authorize.Net. Authorize sends an
 * authorize-only card request that carries the billing details from TransactionData and returns
 * the approval code. PriorAuthCapture captures that authorization by transaction ID and resends
 * the same details; AuthAndCapture chains the two. VoidAuth cancels a transaction either directly
 * or through a stored customer payment profile, and its UseJalmeVoAuthnet flag picks which
 * merchant configuration is used. GetTransactionDetails uses the API controllers, whose
 * environment and credentials are static settings on ApiOperationBase that it sets before every
 * request.
 */
using System;
using System.Linq;
using System.Web;

using Galsanex.Common;
using Galsanex.Common.Lib;


using AuthorizeNet;
using AuthorizeNet.Api.Controllers.Bases;
using AuthorizeNet.Api.Contracts.V1;
using AuthorizeNet.Api.Controllers;

namespace Galsanex.Common.AuthNet.Lib
{
    public class Actions
    {
        public static string Authorize
        (
            string CardNumber,
            string ExpirationMonthAndYear,
            decimal Amount,
            string CVV2,
            string Description
            , TransactionData Data

            , ref string TransactionID
            , ref string ErrorMessage

        )
        {
            // The final false keeps this an authorization without capture, which is left to
            // PriorAuthCapture. The description passed here is the caller's original; the adjusted
            // one goes to Send below.
            var request = new AuthorizationRequest(
                   CardNumber,
                   ExpirationMonthAndYear,
                   Amount,
                   Description,
                   false
               );

            request.CardCode = CVV2;
            request.Address = Data.AddressLine1And2;
            request.City = Data.City;
            request.State = Data.Region;
            request.Zip = Data.PostalCode;
            request.Country = Data.Country;
            request.Phone = Data.PhoneNumber;
            request.Email = Data.EmailAddress;
            request.FirstName = Data.FirstName;
            request.LastName = Data.LastName;
            request.EmailCustomer = "false";
            request.InvoiceNum = Data.InvoiceNumber;
            request.SolutionID = AuthNetConfig.SolutionID; //	Required for our partnership with AuthorizeNet (also in Transaction.AnonymousIds.


            // Unlike the ACH version, this trims request.InvoiceNum and leaves Data.InvoiceNumber
            // as the caller set it. A 23-character invoice becomes its first 17 characters plus
            // "...", and the full number is added to the description as "<Description> Invoices:
            // <invoice>".
            if (request.InvoiceNum.Length > 20)
            {
                Description = string.Format( "{1} Invoices: {0}", request.InvoiceNum, Description );
                request.InvoiceNum = request.InvoiceNum.Substring(0,20-3)+"...";
            }


            //	must be 255 chars or fewer
            if (Description.Length > 255)
                Description = Description.Substring(0, 255);


            var gateway = AuthNetConfig.GetGateway(false);

            // This runs after the trim, so the fallback text replaces only an empty description.
            if ( string.IsNullOrEmpty(Description) )
                Description = "Payment run thru " + RebrandingConfig.SystemName;

            var response = gateway.Send(request, Description  );


            // It is set before the approval test, so a declined attempt still returns the
            // gateway's transaction ID.
            TransactionID = response.TransactionID;

            if (response.Approved == true)
            {
                ErrorMessage = null;
                TransactionID = response.TransactionID;
                return response.AuthorizationCode;
            }
            else
            {
                ErrorMessage = response.Message;  //	This is the best guess at what they want: the AVS and CVV2 are not authorization failures, but still prevent us from using the transaction.
                return "";
            }
        }


        public static string PriorAuthCapture
        (
            string TransactionID,
            decimal Amount,
            string CVV2,
            string Description
            , TransactionData Data
            , ref string ErrorMessage
        )
        {
            // The capture repeats the card code and billing fields from the authorization. A long
            // invoice is only shortened to 17 characters plus "..."; unlike Authorize, the full
            // number is not moved into the description.
            var request = new PriorAuthCaptureRequest(Amount, TransactionID);

            request.CardCode = CVV2;
            request.Address = Data.AddressLine1And2;
            request.City = Data.City;
            request.State = Data.Region;
            request.Zip = Data.PostalCode;
            request.Country = Data.Country;
            request.Phone = Data.PhoneNumber;
            request.Email = Data.EmailAddress;
            request.FirstName = Data.FirstName;
            request.LastName = Data.LastName;
            request.InvoiceNum = Data.InvoiceNumber;
            if (request.InvoiceNum != null && request.InvoiceNum.Length > 20)
                request.InvoiceNum = request.InvoiceNum.Substring(0,20-3)+"...";
            request.SolutionID = AuthNetConfig.SolutionID; //	Required for our partnership with AuthorizeNet (also in Transaction.AnonymousIds.


            //	must be 255 chars or fewer
            if (Description != null && Description.Length > 255)
                Description = Description.Substring(0, 255);

            //	Must be the same user that did the authorization - cannot switch users when capturing.
            var gateway = AuthNetConfig.GetGateway( false );    //	Client's Authnet if one is used.

            if ( string.IsNullOrEmpty(Description) )
                Description = "Payment run thru " + RebrandingConfig.SystemName;

            var response = gateway.Send(request, Description  );

            if (response.Approved == true)
            {
                ErrorMessage = null;
                return response.TransactionID;
            }
            else
            {
                ErrorMessage = response.Message;
                return "";
            }
        }



        public static bool VoidAuth(string TransactionID, string CustomerProfileID, string PaymentProfileID, bool UseJalmeVoAuthnet )
        {
            // With no customer profile, the void goes through the plain gateway by transaction ID.
            // With one, the customer-profile gateway voids it using the profile, payment profile
            // and transaction IDs. Both paths take credentials chosen by UseJalmeVoAuthnet and
            // return true only on approval.
            if (string.IsNullOrEmpty(CustomerProfileID))
            {
                var request = new AuthorizeNet.VoidRequest( TransactionID );

                var gateway = AuthNetConfig.GetGateway(UseJalmeVoAuthnet); //	This is safe to do.

                var response = gateway.Send( request );
                return response.Approved == true;
            }
            else
            {
                var AnVoidRequest = new AuthorizeNet.VoidRequest(TransactionID);
                var AnCustomerGateway = AuthNetConfig.GetCustomerGateway(UseJalmeVoAuthnet); //	This is safe to do.
                var AnCustomerVoidResponse = AnCustomerGateway.Void(CustomerProfileID, PaymentProfileID, TransactionID);
                return AnCustomerVoidResponse.Approved == true;
            }
        }

        public static bool AuthAndCapture
        (
            string CardNumber,
            string ExpirationMonthAndYear,
            decimal Amount,
            string CVV2,
            string Description
            , TransactionData Data

            , out string TransactionID
            , out string ErrorMessage

        )
        {

            //	Authorize
            string error_message = "";
            TransactionID = null;
            // Authorize writes TransactionID and error_message through ref. ErrorMessage takes the
            // authorization message first, so a declined card returns false with that text.
            var result_auth_code = Authorize
            (
                CardNumber,
                ExpirationMonthAndYear,
                Amount,
                CVV2,
                Description,
                Data,
                ref TransactionID,
                ref error_message
            );

            ErrorMessage = error_message;

            if (string.IsNullOrEmpty(result_auth_code))
            {
                return false;
            }


            //	Capture
            TransactionID = PriorAuthCapture
            (
                TransactionID
                ,Amount
                ,CVV2
                ,Description
                ,Data
                , ref error_message
            );

            // TransactionID now holds the capture ID, or "" if the capture was not approved, and
            // any capture message replaces ErrorMessage. The method returns true in both cases
            // once authorization succeeded.
            if (!string.IsNullOrEmpty(error_message))
            {
                ErrorMessage = error_message;
            }



            return true;
        }



        public static AuthNetTransactionDetails GetTransactionDetails(string TransactionID, bool UseJalmeVoAuthnet)
        {
            // RunEnvironment and MerchantAuthentication are static on ApiOperationBase and are
            // read when the controller executes, so both are set on every call. TestMode picks
            // sandbox or production, and the flag picks the JalmeVo or client login and key.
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

            var response = controller.GetApiResponse();

            // There are four outcomes: an Ok response with a transaction gives a filled wrapper
            // tagged with the account used; Ok without a transaction gives null; a non-Ok response
            // gives a wrapper with Error set; no response at all gives null.
            if (response != null && response.messages.resultCode == messageTypeEnum.Ok)
            {
                if (response.transaction == null)
                {
                    return null;
                }
                else
                {
                    //	Created a wrapper object to hold this form to minimize 
                    //	repeated casting on the consumer's end, e.g., .AccountNumber over ((transactionDetailsType) response.transaction).payment.Item).AccountNumber....
                    var transaction = new AuthNetTransactionDetails(response.transaction);
                    transaction.IsJalmeVoAuthnet = UseJalmeVoAuthnet;
                    return transaction;


                }
            }
            else if (response != null)
            {
                

                var error = new AuthNetTransactionDetails();
                error.Error = true;
                // Only the first gateway message is reported. For transaction 123 on the client
                // account, the text reads "Error: <code> <text> TransactionID: 123 System:
                // Client".
                error.ErrorMessage = string.Format("Error: {0} {1} TransactionID: {2} System: {3}", response.messages.message[0].code , response.messages.message[0].text, TransactionID, UseJalmeVoAuthnet ? "JalmeVo" : "Client");

                
                return error;
            }


            return null;
        }
    }
}
