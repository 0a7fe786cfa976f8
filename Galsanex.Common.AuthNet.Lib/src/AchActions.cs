/*
 * Runs bank-account (eCheck) payments through the gateway returned by
 * AuthNetConfig.GetGateway(false). Authorize builds an eCheck authorization from the account
 * details and TransactionData, fitting the invoice number and description to the gateway's limits,
 * and returns the approval code. PriorAuthCapture captures an earlier authorization by its
 * transaction ID, and VoidAuth cancels one. AuthAndCapture chains the first two: it authorizes,
 * returns false when no approval code came back, and otherwise captures with the ID the
 * authorization produced. Results come back through return values and ref/out strings rather than
 * exceptions.
 */
using System;
using System.Linq;
using AuthorizeNet;

using Galsanex.Common.Lib;

namespace Galsanex.Common.AuthNet.Lib
{
	public class AchActions
	{
        public static string Authorize
		(   
            string BankName,
            string AccountType,
            string NameOnAccount,		
	        string RoutingNumber,
	        string AccountNumber,
	        decimal Amount,
	        string Description
            , TransactionData Data
	        , ref string TransactionID
	        , ref string ErrorMessage
        
        )
        {
            // Any account type containing "check" in any case, such as "Business Checking", maps
            // to Checking; every other value, including an unknown label, maps to Savings.
            var echkType = AccountType.ToLower().Contains("check") ? BankAccountType.Checking : BankAccountType.Savings;
            // The first space-separated word becomes the first name and the rest the last name:
            // "Mary Ann Smith" gives "Mary" and "Ann Smith". A null or one-word name leaves the
            // last name empty.
            var segmentedName = (NameOnAccount??"").Split(' ');
            var first = segmentedName[0];
            var last = segmentedName.Length>1 ? string.Join(" ",segmentedName.Skip(1).ToArray()) : "" ;

   
            // An invoice number longer than 20 characters is placed whole into the description and
            // cut to 17 characters plus "...", exactly 20. For a 25-character invoice, Description
            // becomes "<Description> Invoices: <all 25 chars>". The shortened Data.InvoiceNumber
            // is what later goes into request.InvoiceNum.
            if(Data.InvoiceNumber.Length>20)
            {
                Description = string.Format( "{1} Invoices: {0}", Data.InvoiceNumber, Description );
                Data.InvoiceNumber = Data.InvoiceNumber.Substring(0,20-3)+"...";
            }


            //	must be 255 chars or fewer
            if (Description.Length > 255)
                Description = Description.Substring(0, 255);

            
            var request = new EcheckAuthorizationRequest(
			     Amount,
			     RoutingNumber,
			     AccountNumber,
			     echkType,
			     BankName,
			     NameOnAccount,
			     null  // checkNum
		     );

            request.Email = Data.EmailAddress;
            request.EmailCustomer = "false";
            request.InvoiceNum = Data.InvoiceNumber;
            request.FirstName = first;
            request.LastName = last;
            request.SolutionID = AuthNetConfig.SolutionID; //	Required for our partnership with AuthorizeNet (also in Transaction.AnonymousIds.


            if (AuthNetConfig.TestMode)
                request.TestRequest = "TRUE";


		    var gateway = AuthNetConfig.GetGateway( false );	//	we assume ACH transactions always go through standard client anet settings.

            // This runs after the 255-character trim, so the fallback text only replaces an empty
            // description.
            if ( string.IsNullOrEmpty(Description) )
                Description = "Payment run thru " + RebrandingConfig.SystemName;


            var response = gateway.Send(request, Description);

            // The ID is copied out before the approval test, so a declined request still returns
            // whatever ID the gateway assigned.
            TransactionID = response.TransactionID;

		    if (response.Approved == true)
		    {
                ErrorMessage = null;
                TransactionID = response.TransactionID;
                return response.AuthorizationCode;
		    }
		    else
		    {
                ErrorMessage = response.Message;
                return "";
            }
        }


        public static string PriorAuthCapture
		(   
		    string TransactionID,
		    decimal Amount,
	        string Description
	        , TransactionData Data
	        , ref string error_message
        )
        {
            //	must be 255 chars or fewer
            if (Description != null && Description.Length > 255)
                Description = Description.Substring(0, 255);

            var request = new PriorAuthCaptureRequest(Amount, TransactionID);

            var gateway = AuthNetConfig.GetGateway( false );    //	This is safe for our system to do.

            var response = gateway.Send(request, Description);

            if (response.Approved == true)
            {
                error_message = null;
                return response.TransactionID;
            }
            else
            {
                error_message = response.Message;
                return "";
            }
        }



        public static bool VoidAuth( string TransactionID )
        {
            var request = new VoidRequest( TransactionID );

            var gateway = AuthNetConfig.GetGateway( false ); //	This is safe to do.


            var response = gateway.Send(request);

            return response.Approved == true;
        }




        public static bool AuthAndCapture
        (
		    string BankName,
		    string AccountType,
		    string NameOnAccount,		
		    string RoutingNumber,
		    string AccountNumber,
		    decimal Amount,
		    string Description
            , TransactionData Data

		    , out string TransactionID
		    , out string ErrorMessage

	    )
	    {
		    //	Authorize
		    string error_message = "";
		    TransactionID = null;
            var result_auth_code = Authorize
		    (
			    BankName,
			    AccountType,
			    NameOnAccount,
			    RoutingNumber,
			    AccountNumber,
			    Amount,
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
			    ,Description
			    ,Data
                , ref error_message
		    );

            // TransactionID now holds the capture's ID, or "" if the capture was not approved, and
            // any capture message replaces ErrorMessage. The method returns true either way once
            // authorization succeeded, so the capture outcome shows only in these two outputs.
            if (!string.IsNullOrEmpty(error_message))
            {
                ErrorMessage = error_message;
            }

		    return true;
	    }


    }
}
