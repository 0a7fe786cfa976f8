/*
 * Dispatches every request under the /api path to one endpoint handler, but only after Basic
 * authentication passes. ProcessRequest calls ApiHelper.CheckSecurity first; when that check fails
 * it has already written a 403 status and a message, so this class writes nothing more. On success
 * it strips "/api/" from the execution path, lowercases the rest and matches it against the
 * EndPoints constants. It then builds a new handler and passes it the same HttpContext, so that
 * handler reads the request body and writes the response itself.
 */
using System;
using System.Web;

namespace Galsanex.Platform.Web.Api
{
    public class ApiHandler : IHttpHandler
    {
        /// <summary>
        /// Holds the lowercase path segments that select a handler. The path is lowercased before
        /// the switch, so a constant with any capital letter could never match. Adding an endpoint
        /// means adding a constant here and a case below.
        /// </summary>
        public class EndPoints
        {
            public const string accountingclasses = "accountingclasses";
            public const string accountingitems = "accountingitems";
            public const string checkcredentials = "checkcredentials";
            public const string createaccountingclasses = "createaccountingclasses";
            public const string createaccountingitems = "createaccountingitems";
            public const string createintegrationmappings = "createintegrationmappings";
            public const string creditmemos = "creditmemos";
            public const string customers = "customers";
            public const string deposits = "deposits";
            public const string integrationmappings = "integrationmappings";
            public const string invoices = "invoices";
            public const string journalentries = "journalentries";
            public const string payments = "payments";
            public const string results = "results";
            public const string transactiondetails = "transactiondetails";
        }

        /// <summary>
        /// Example: a request to /api/Invoices becomes "Invoices", then "invoices", and is served
        /// by GetInvoices. Replace removes every "/api/" in the path. Anything left over, such as
        /// the trailing slash in "invoices/", makes the value miss every constant, so it falls to
        /// the default case.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {

            HttpRequest request = context.Request;
            HttpResponse response = context.Response;

            // CheckSecurity writes its own 403 status and message on failure, which is why there
            // is no else branch.
            bool passed = ApiHelper.CheckSecurity(context, response);
            
            if (passed)
            {
                // check the url and send to a page appropriate to the URL
                string url = request.CurrentExecutionFilePath.Replace("/api/", "");

                // Each case constructs a new handler for this request and none is kept between
                // requests, in line with this class's IsReusable returning false.
                IHttpHandler handler;

                // select the appropriate handler
                switch (url.ToLower())
                {
                    case EndPoints.checkcredentials:
                        handler = new CheckCredentials();
                        handler.ProcessRequest(context);
                        break;

                    case EndPoints.accountingitems:
                        handler = new GetAccountingItems();
                        handler.ProcessRequest(context);
                        break;

                    case EndPoints.accountingclasses:
                        handler = new GetAccountingClasses();
                        handler.ProcessRequest(context);
                        break;

                    case EndPoints.customers:
                        handler = new GetCustomers();
                        handler.ProcessRequest(context);
                        break;

                    case EndPoints.invoices:
                        handler = new GetInvoices();
                        handler.ProcessRequest(context);
                        break;

                    case EndPoints.creditmemos:
                        handler = new GetCreditMemos();
                        handler.ProcessRequest(context);
                        break;

                    case EndPoints.payments:
                        handler = new GetPayments();
                        handler.ProcessRequest(context);
                        break;

                    case EndPoints.journalentries:
                        handler = new GetJournalEntries();
                        handler.ProcessRequest(context);
                        break;
                    case EndPoints.deposits:
                        handler = new GetDeposits();
                        handler.ProcessRequest(context);
                        break;
                    case EndPoints.transactiondetails:
                        handler = new GetTransactionDetails();
                        handler.ProcessRequest(context);
                        break;

                    case EndPoints.createaccountingitems:
                        handler = new CreateAccountingItems();
                        handler.ProcessRequest(context);
                        break;
                    case EndPoints.integrationmappings:
                        handler = new GetIntegrationMappings();
                        handler.ProcessRequest(context);
                        break;
                    case EndPoints.createintegrationmappings:
                        handler = new CreateIntegrationMappings();
                        handler.ProcessRequest(context);
                        break;
                    case EndPoints.createaccountingclasses:
                        handler = new CreateAccountingClasses();
                        handler.ProcessRequest(context);
                        break;
                    case EndPoints.results:
                        handler = new IndicateSyncResult();
                        handler.ProcessRequest(context);
                        break;

                    // Any path that matches no constant goes to GetUnknown with the same context.
                    default:
                        handler = new GetUnknown();
                        handler.ProcessRequest(context);
                        break;
                }

            }
            
        }

        /// <summary>
        /// Returning false tells ASP.NET not to reuse this instance for another request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
