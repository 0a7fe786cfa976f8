/*
 * Serves an accounting item search as JSON. It reads the whole request body, deserializes it into
 * Parameters, copies that through the copy constructor and lets Validate decide whether to
 * continue. A true Help flag sends the parameter help text instead of data. Otherwise the
 * modifier, integration code and sync flags go to AccountingItem.App.SearchApi, and the results
 * are written by ApiHelper.SendResults.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.Api
{
    public class GetAccountingItems : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            var response = context.Response;

            // Set before any parsing, so whatever is written later, help text included, goes out
            // labelled as JSON.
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
                parameters = new Parameters(JsonConvert.DeserializeObject<Parameters>(body, new JsonSerializerSettings
                {
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                }));

                // When Validate reports false, the handler returns at once and sends no results of
                // its own.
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
                try
                {
                    var results = AccountingItem.App.SearchApi(parameters.Modifier, parameters.IntegrationCode, parameters.IncludeSynched, parameters.ShowOnlyChanged);
                    ApiHelper.SendResults(response, results);
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        public bool IsReusable { get { return false; } }

        public class Parameters : ApiGetParameters<AccountingItem>
        {
            public Parameters() { }

            public Parameters(Parameters obj) : base(obj)
            {
            }

            #region Properties

            /// <summary>
            /// Reads and writes the base's _ObjectID field, so this name and the generic object id
            /// hold one value.
            /// </summary>
            [ApiHelpText(HelpText = "Alternative to Generic ObjectID")]
            public Guid? AccountingItemID { get { return _ObjectID; } set { _ObjectID = value; } }

            #endregion
        }
    }
}
