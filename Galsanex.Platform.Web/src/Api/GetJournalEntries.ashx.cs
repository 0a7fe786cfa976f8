/*
 * Returns payment records as JSON through the journal entry path of Payment.App.SearchApi. After
 * Parameters is deserialized and copied, a non-empty Search string is added to the modifier
 * against ParentTitle before Validate runs. Help requests get help text. Other requests have
 * StartDate and EndDate checked by TryParse, and then either a list of date messages or the search
 * results is sent.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.Api
{
    public class GetJournalEntries : IHttpHandler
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
                parameters = new Parameters(JsonConvert.DeserializeObject<Parameters>(body, new JsonSerializerSettings
                {
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                }));

                // Added before Validate and before the search, so the ParentTitle filter travels
                // inside parameters.Modifier rather than as its own argument; an empty or null
                // Search adds nothing.
                if (!string.IsNullOrEmpty(parameters.Search)) parameters.Modifier.AddSearch("ParentTitle",parameters.Search);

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
                // Holds one message per unparseable date, so both can be reported together.
                var errors = new List<string>();

                if (!string.IsNullOrEmpty(parameters.StartDate))
                {
                    DateTime test;
                    // Checks only that the string parses under the current culture. The parsed
                    // value is dropped, and the string itself is what SearchApi receives.
                    if (!DateTime.TryParse(parameters.StartDate, out test))
                    {
                        errors.Add("StartDate '" + parameters.StartDate + "' is invalid, please provide a date in the format YYYY-MM-DD.");
                    }
                }

                if (!string.IsNullOrEmpty(parameters.EndDate))
                {
                    DateTime test;
                    if (!DateTime.TryParse(parameters.EndDate, out test))
                    {
                        errors.Add("EndDate '" + parameters.EndDate + "' is invalid, please provide a date in the format YYYY-MM-DD.");
                    }
                }

                if (errors != null && errors.Count > 0)
                {
                    // Bad dates stop the search, and the messages are sent instead.
                    ApiHelper.SendResults(response, errors);
                }
                else
                {
                    // This is the same SearchApi call as GetPayments makes; the only difference is
                    // the ninth argument, true here and false there. InvoiceTypeCode is 'Client
                    // All' when the body omits it.
                    var results = Payment.App.SearchApi(parameters.Modifier, parameters.IntegrationCode, parameters.IncludeSynched, parameters.ShowOnlyChanged, parameters.ShowMisc, parameters.IncludeDebris, parameters.OnlyRerun, parameters.InvoiceTypeCode, true, parameters.StartDate, parameters.EndDate);
                    ApiHelper.SendResults(response, results);
                }
            }
        }

        public bool IsReusable { get { return false; } }

        public class Parameters : ApiGetParameters<Payment>
        {
            /// <summary>
            /// Sits outside the Properties region but behaves like the other members. The
            /// initializer applies because Json.NET builds the object with the parameterless
            /// constructor and only overwrites members present in the body.
            /// </summary>
            [ApiHelpText(HelpText = "Invoice Types to match. Default is 'Client All'")]
            public string InvoiceTypeCode { get; set; } = "Client All";

            public Parameters(){}

            public Parameters(Parameters obj) : base(obj)
            {
            }

            #region Properties

            /// <summary>
            /// Shares the base's _ObjectID field with the generic object id.
            /// </summary>
            [ApiHelpText(HelpText = "Alternative to ObjectID if you aren't feeling too generic")]
            public Guid? PaymentID { get { return _ObjectID; } set { _ObjectID = value; } }

            /// <summary>
            /// Nullable, so true, false and null each reach SearchApi as distinct choices.
            /// </summary>
            [ApiHelpText(HelpText = "True: Only show payments associated with the 'Unknown' Family (Misc). False: Do not show any payments associated with the 'Unknown' Family (Misc). Null: Return all")]
            public bool? ShowMisc { get; set; }

            [ApiHelpText(HelpText = "True: Shows Debris Transaction Details")]
            public bool IncludeDebris { get; set; }

            [ApiHelpText(HelpText = "True: Returns only payments that have been re-run. False: Exclude these. Null: Ignore, show all")]
            public bool? OnlyRerun { get; set; }

            [ApiHelpText(HelpText = "When specified, only journal entries whose date is at or after this date will be returned")]
            public string StartDate { get; set; }
            [ApiHelpText(HelpText = "When specified, only journal entries whose date is at or before this date will be returned")]
            public string EndDate { get; set; }

            #endregion
        }
    }
}
