/*
 * Creates accounting items sent in a JSON POST body. The body is deserialized into Parameters, and
 * a true Help flag returns help text. Any other body sends the item list, the integration code,
 * the event fields and the request's host address to IntegrationMapping.App.CreateFromApi, and the
 * validation collection it returns is written back as JSON.
 */
using System;
using System.Collections.Generic;
using JalmeVo.Integrations;
using Galsanex.Common.Lib.Validation;
using System.Web;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.Api
{
    public class CreateAccountingItems : System.Web.IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            HttpResponse response = context.Response;
            response.ContentType = "application/json";

            // get the paramters from the body of the post
            Parameters params1 = null;
            try
            {
                System.IO.StreamReader s = new System.IO.StreamReader(context.Request.InputStream);
                string json = s.ReadToEnd();
                // Extra JSON members are ignored, but AccountingItems is Required.Always, so a
                // body that lacks it throws inside Json.NET. The bare rethrow lets that exception
                // escape the handler with no 403 reply written.
                params1 = Newtonsoft.Json.JsonConvert.DeserializeObject<Parameters>(json, new Newtonsoft.Json.JsonSerializerSettings() { MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore });

            }
            catch (Exception)
            {

                throw;
            }

            // check the paramters
            if (params1.Help.GetValueOrDefault())
            {
                ApiHelper.SendResults(response, params1.HelpText());
                return;
            }
            else
            {
                // AccountingItem.ApiResult and AccountingItem.App tell the shared CreateFromApi
                // which result and app types to use, and the last argument is the name
                // "AccountingItemID".
                ValidationResultCollection vrc = Galsanex.Platform.Application.IntegrationMapping.App.CreateFromApi<AccountingItem.ApiResult, Galsanex.Platform.Application.AccountingItem.App>(params1.AccountingItems, params1.IntegrationCode, params1.EventNote,  params1.OccurredVia, params1.OccurredViaNamespace, params1.OccurredViaVersion, context.Request.UserHostAddress, "AccountingItemID");
                ApiHelper.SendResults(response, vrc);
                return;
            }
        }


        public bool IsReusable
        {
            get { return false; }
        }

        /// <summary>
        /// The list is the only member added here; the common request fields come from
        /// ApiSetParameters through both constructors.
        /// </summary>
        public class Parameters : ApiSetParameters<Galsanex.Platform.Application.AccountingItem> 
        {
            public Parameters() { }
            public Parameters(Parameters obj) : base(obj){ }

            [Newtonsoft.Json.JsonProperty(Required = Newtonsoft.Json.Required.Always), ApiHelpText(HelpText = "List of AccountingItem.ApiResults to be created in JalmeVo")]
            public List<Galsanex.Platform.Application.AccountingItem.ApiResult> AccountingItems { get; set; }

        }
    }
}
