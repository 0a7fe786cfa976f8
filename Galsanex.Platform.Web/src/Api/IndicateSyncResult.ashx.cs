/*
 * Records the results of an external sync in bulk. The body is deserialized into Parameters. When
 * that yields an object, the security check supplies the tenant and a Help flag returns help text.
 * Otherwise the result list goes to IntegrationMapping.App.BulkSync together with the occurrence
 * details, the caller's host address and the event note. Any exception becomes a JSON object with
 * success false and the exception message.
 */
using System;
using System.Web;
using Newtonsoft.Json;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using static Galsanex.Platform.Application.IntegrationMapping;

namespace Galsanex.Platform.Web.Api
{
    public class IndicateSyncResult : IHttpHandler
    {
        #region Methods

        public void ProcessRequest(HttpContext context)
        {
            var response = context.Response;
            
            try
            {
                string body;
                var inputStream = context.Request.InputStream;
                using (var inputStreamReader = new System.IO.StreamReader(inputStream))
                {
                    body = inputStreamReader.ReadToEnd();
                }

                // No settings are given here, so Json.NET defaults apply; when deserialization
                // yields null, the if below is skipped and nothing is written.
                var parameters = JsonConvert.DeserializeObject<Parameters>(body);

                if (parameters!=null)
                {
                    string tenant = "";

                    #region Security Check

                    // Runs after parsing, so malformed JSON is reported through the catch even for
                    // a caller that would fail this check. The tenant comes back from the check
                    // and is passed to BulkSync.
                    if (!ApiHelper.CheckSecurity(context, response,out tenant)) { return; }

                    // Set only after the check passes; the catch path writes its JSON without
                    // setting this.
                    response.ContentType = "application/json";

                    #endregion

                    if (parameters.Help.GetValueOrDefault())
                    {
                        ApiHelper.SendResults(response, parameters.HelpText());
                        return;
                    }

                    var results = App.BulkSync(parameters.IndicateSyncResults, tenant, parameters.OccurredVia, parameters.OccurredViaNamespace, parameters.OccurredViaVersion, context.Request.UserHostAddress, parameters.EventNote);

                    ApiHelper.SendResults(response, results);
                }
            }
            catch (Exception ex)
            {
                var result = new
                {
                    success = false,
                    message = ex.Message
                };

                var json = JsonConvert.SerializeObject(result);
                
                response.Write(json);
                
            }
        }

        #endregion

        

        public bool IsReusable { get { return false; } }

        #region Helpers

        public class Parameters : ApiSetParameters
        {
            public Parameters()
            {
                IndicateSyncResults = new System.Collections.Generic.List<IndicateSyncResultParameters>();
            }

            #region Properties

            /// <summary>
            /// With Required.Always, Json.NET throws when this member is missing or null, and the
            /// catch turns that into a success false response carrying the serializer's message.
            /// </summary>
            [JsonProperty(Required = Required.Always)]
            [ApiHelpText(HelpText = "List of Results to be mapped in JalmeVo")]
            public System.Collections.Generic.List<IndicateSyncResultParameters> IndicateSyncResults { get; set; }

            #endregion

        }

        #endregion
    }
}
