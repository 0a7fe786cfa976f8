/*
 * Returns transaction details as JSON through TransactionDetail.App.SearchInvoiceMiscApi. The body
 * is read, deserialized with unknown members ignored, copied into Parameters and checked by
 * Validate, which can end the request. A Help flag returns help text. Any other request passes the
 * common search options plus OnlyCreditMemos.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.Api
{
    public class GetTransactionDetails : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            var response = context.Response;

            response.ContentType = "application/json";

            Parameters parameters = null;
            
            try
            {
                string body;
                var inputStream = context.Request.InputStream;
                using (var inputStreamReader = new System.IO.StreamReader(inputStream))
                {
                    body = inputStreamReader.ReadToEnd();
                }
                // Unknown members in the body are skipped rather than rejected.
                parameters = new Parameters(JsonConvert.DeserializeObject<Parameters>(body, new JsonSerializerSettings
                {
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                }));

                if (!parameters.Validate(context)) return;
            }
            catch (Exception)
            {
                throw;
            }

            // GetValueOrDefault treats a missing Help as false.
            if (parameters.Help.GetValueOrDefault())
            {
                ApiHelper.SendResults(response, parameters.HelpText());
            }
            else
            {
                // There are no date checks here; the search runs with whatever Validate let
                // through.
                var results = TransactionDetail.App.SearchInvoiceMiscApi(parameters.Modifier, parameters.IntegrationCode, parameters.IncludeSynched, parameters.ShowOnlyChanged, parameters.OnlyCreditMemos);
                ApiHelper.SendResults(response, results);
            }
        }

        public bool IsReusable { get { return false; } }

        public class Parameters : ApiGetParameters<TransactionDetail>
        {
            public Parameters() { }

            public Parameters(Parameters obj) : base(obj)
            {
            }

            #region Properties

            /// <summary>
            /// Shares the base's _ObjectID field with the generic object id.
            /// </summary>
            [ApiHelpText(HelpText = "Alternative to ObjectID if you aren't feeling too generic")]
            public Guid? TransactionDetailID { get { return _ObjectID; } set { _ObjectID = value; } }

            /// <summary>
            /// Nullable, so an omitted value reaches SearchInvoiceMiscApi as null, which the help
            /// text gives a meaning separate from true and false.
            /// </summary>
            [ApiHelpText(HelpText = "True: Only show credit memos, False: Show Credit Memos and Invoices. Null: Show Only Invoices")]
            public bool? OnlyCreditMemos { get; set; }
            #endregion
        }
    }
}
