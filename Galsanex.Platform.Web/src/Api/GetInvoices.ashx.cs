/*
 * Searches invoices and returns them as JSON. The body is read, deserialized and copied into
 * Parameters and checked by Validate, and a Help flag returns help text instead. Otherwise
 * StartDate and EndDate, when present, must parse as dates or their messages are sent back in
 * place of results. Valid requests go to Invoice.App.SearchApi with the date strings passed on
 * unconverted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.Api
{
    public class GetInvoices : IHttpHandler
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

                // A false result ends the request before the help or search branch.
                if (!parameters.Validate(context)) { return; }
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
                // Holds messages for dates that fail to parse; empty or missing dates add none.
                var errors = new List<string>();

                if (!string.IsNullOrEmpty(parameters.StartDate))
                {
                    DateTime test;
                    // TryParse follows the current culture, so any readable date form passes. Only
                    // the parse result is checked, and the parsed value in test is discarded.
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

                // Any bad date stops the search, and the messages are the whole response.
                if (errors != null && errors.Count > 0)
                {
                    ApiHelper.SendResults(response, errors);
                }
                else
                {
                    // The dates go on as the caller's strings, not as the parsed values, and the
                    // fifth and sixth arguments are fixed at true and false. InvoiceTypeCode may
                    // be null because it has no default, and IncludePaymentStatusInformation is
                    // false when omitted.
                    var results = Invoice.App.SearchApi(parameters.Modifier, parameters.IntegrationCode, parameters.IncludeSynched, parameters.ShowOnlyChanged, true, false, parameters.StartDate, parameters.EndDate, parameters.InvoiceTypeCode, parameters.OnlyMisc, parameters.IncludePaymentStatusInformation);
                    ApiHelper.SendResults(response, results);
                }
            }
        }

        public bool IsReusable { get { return false; } }

        public class Parameters : ApiGetParameters<Invoice>
        {
            public Parameters(){}

            public Parameters(Parameters obj) : base(obj)
            {
            }

            #region Properties

            [ApiHelpText(HelpText = "Alternative to Generic ObjectID")]
            public Guid? InvoiceID { get { return _ObjectID; } set { _ObjectID = value; } }

            [ApiHelpText(HelpText = "When specified, only invoices whose due date is at or after this date will be returned")]
            public string StartDate { get; set; }
            [ApiHelpText(HelpText = "When specified, only invoices whose due date is at or before this date will be returned")]
            public string EndDate { get; set; }

            [ApiHelpText(HelpText = "Valid Values: 'Client', 'JalmeVo', 'Client Unknown', 'Client All', 'All'", PickListType = typeof(InvoiceTypeCodePickList))]
            public string InvoiceTypeCode { get; set; }

            /// <summary>
            /// Nullable, so an omitted OnlyMisc reaches SearchApi as null, which is distinct from
            /// an explicit false.
            /// </summary>
            [ApiHelpText(HelpText = "True: Only show 'MISC' invoices, aka invoices assigned to the UKNONWN FamilyID. False: Do not Show 'MISC' family invoices. Null: Show all invoices. NOTE: If a transaction reconcile has not been run on an unknown transaction ID it will not have an invoice to be returned from this endpoint.")]
            public bool? OnlyMisc { get; set; }

            /// <summary>
            /// A plain bool, so leaving it out of the body means false.
            /// </summary>
            [ApiHelpText(HelpText = "True: Includes things like Balance, Total Paid, Amount Remiaining. False: Does not include these values for a performance increase.")]
            public bool IncludePaymentStatusInformation { get; set; }

            #endregion
        }
    }
}
