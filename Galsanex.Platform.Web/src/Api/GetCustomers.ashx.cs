/*
 * Returns family records as JSON to an API caller. The body is read to the end, deserialized into
 * Parameters and copied, and then Validate gates the request. A Help flag returns generated help
 * text. Any other request goes to Family.App.SearchApi with the common search options plus the
 * IsClient filter.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.Api
{
    public class GetCustomers : IHttpHandler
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
                // Members in the body that Parameters lacks are skipped instead of failing
                // deserialization, and the result is then passed to the copy constructor.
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

            if (parameters.Help.GetValueOrDefault())
            {
                ApiHelper.SendResults(response, parameters.HelpText());
            }
            else
            {
                var results = Family.App.SearchApi(parameters.Modifier, parameters.IntegrationCode, parameters.IncludeSynched, parameters.ShowOnlyChanged, parameters.IsClient);
                ApiHelper.SendResults(response, results);
            }
        }

        public bool IsReusable { get { return false; } }

        public class Parameters : ApiGetParameters<Family>
        {
            public Parameters(){}

            public Parameters(Parameters obj) : base(obj)
            {
            }

            #region Properties

            /// <summary>
            /// Not nullable and defaults to false, so a body that omits IsClient sends false to
            /// SearchApi; a bool leaves no value for asking for both kinds at once.
            /// </summary>
            [ApiHelpText(HelpText = "True: Show only families marked as 'IsClient = true', False: Show only families marked as 'IsClient = false'.")]
            public bool IsClient { get; set; } = false;

            /// <summary>
            /// Shares the base's _ObjectID field with the generic object id.
            /// </summary>
            [ApiHelpText(HelpText = "Alternative to Generic ObjectID")]
            public Guid? FamilyID { get { return _ObjectID; } set { _ObjectID = value; } }

            #endregion
        }
    }
}
